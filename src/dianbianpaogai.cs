/*
 * Spawns an object on every left mouse press while enabled, cycling through twenty prefabs in
 * fixed order and four spawn transforms in turn. OnEnable resets the cycle, shows a one-time tip
 * keyed by a PlayerPrefs flag, and creates a container instance. Update parents every spawn under
 * that container, and OnDisable destroys the container, which also removes any spawns still alive.
 * Each spawn gets a fireworkmove component whose endMarker is the cursor's world point.
 */
using UnityEngine;

public class dianbianpaogai : MonoBehaviour {

	/// <summary>
	/// Prefabs chosen by the click counter: DanGeBianPao n is used when count equals n, for n from
	/// 1 to 20.
	/// </summary>
	public GameObject DanGeBianPao1;
	public GameObject DanGeBianPao2;
	public GameObject DanGeBianPao3;
	public GameObject DanGeBianPao4;
	public GameObject DanGeBianPao5;
	public GameObject DanGeBianPao6;
    public GameObject DanGeBianPao7;
    public GameObject DanGeBianPao8;
    public GameObject DanGeBianPao9;
    public GameObject DanGeBianPao10;
    public GameObject DanGeBianPao11;
    public GameObject DanGeBianPao12;
    public GameObject DanGeBianPao13;
    public GameObject DanGeBianPao14;
    public GameObject DanGeBianPao15;
    public GameObject DanGeBianPao16;
    public GameObject DanGeBianPao17;
    public GameObject DanGeBianPao18;
    public GameObject DanGeBianPao19;
    public GameObject DanGeBianPao20;


    /// <summary>
    /// Spawn points used in rotation: counts 1, 5, 9, 13 and 17 use bianpaoPos1, counts 2, 6, 10,
    /// 14 and 18 use bianpaoPos2, and so on through bianpaoPos4.
    /// </summary>
    public Transform bianpaoPos1;
    public Transform bianpaoPos2;
    public Transform bianpaoPos3;
    public Transform bianpaoPos4;
    /// <summary>
    /// Tip object, activated only while the FirstBianpaoTouch flag is not yet 1.
    /// </summary>
    public GameObject BianpaoTouch;
    /// <summary>
    /// Prefab instantiated once per enable as the parent container for spawns.
    /// </summary>
    public GameObject dangebianpao;
    /// <summary>
    /// Container created in OnEnable and destroyed in OnDisable; Update relies on it existing
    /// before the first click.
    /// </summary>
    private GameObject Clone;
    /// <summary>
    /// Click counter, held in 1..20 once a click has been handled; 0 only right after OnEnable.
    /// </summary>
    private int count ;
    private void OnEnable()
    {
        // Restart the prefab cycle so the first click after enabling spawns DanGeBianPao1.
        count = 0;
        // GetInt returns 0 for a missing key, so on first run the tip shows and the flag is then
        // set to 1; CloseBG.myReset sets it back to 0.
        int a = PlayerPrefs.GetInt("FirstBianpaoTouch");
        if (a != 1)
        {
            BianpaoTouch.SetActive(true);
            PlayerPrefs.SetInt("FirstBianpaoTouch", 1);
        }
        // Created without a parent, at the prefab's own position; spawns attached to it keep their
        // world position, because assigning transform.parent preserves world placement.
        Clone = Instantiate(dangebianpao) as GameObject;
    }

	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Only the frame of the press counts, so holding the button spawns once.
		if(Input.GetMouseButtonDown(0))
		{
			// Jitter the four spawn points by up to one unit per click, pos1 and pos3 vertically,
			// pos2 and pos4 horizontally; each offset adds to the current position, so over many
			// clicks the points wander rather than staying within one unit of where they began.
			bianpaoPos1.position = new Vector3(bianpaoPos1.position.x,bianpaoPos1.position.y+Random.Range(-1f,1f),bianpaoPos1.position.z);
			bianpaoPos2.position = new Vector3(bianpaoPos2.position.x+Random.Range(-1f,1f),bianpaoPos2.position.y,bianpaoPos2.position.z);
			bianpaoPos3.position = new Vector3(bianpaoPos3.position.x,bianpaoPos3.position.y+Random.Range(-1f,1f),bianpaoPos3.position.z);
			bianpaoPos4.position = new Vector3(bianpaoPos4.position.x+Random.Range(-1f,1f),bianpaoPos4.position.y,bianpaoPos4.position.z);
            // Advance the cycle before choosing the prefab, so the first click uses count 1.
            count++;
            Vector3 mousePos = Input.mousePosition;
            // ScreenToWorldPoint treats z as distance from the camera, so the target lies 20 units
            // in front of the main camera, under the cursor.
            mousePos.z = 20;
            Vector3 worldPoint = Camera.main.ScreenToWorldPoint(mousePos);
            // Wrap after the twentieth spawn: count 20 becomes 21 on the next click and is reset
            // to 1, so DanGeBianPao1 at bianpaoPos1 follows DanGeBianPao20 at bianpaoPos4.
            if (count > 20) 
			{
				count = 1;
			}
			// Every case repeats one pattern: instantiate prefab n at the spawn point for n,
			// parent it under Clone, attach fireworkmove aimed at worldPoint, and destroy it after
			// 3 seconds. Example: count 6 gives DanGeBianPao6 at bianpaoPos2.
			switch (count) 
			{
				case 1:
                    GameObject fire = Instantiate(DanGeBianPao1, bianpaoPos1.position,Quaternion.identity) as GameObject;
                    // Parenting under Clone lets OnDisable remove this spawn early if the
                    // component is disabled before the 3-second timer ends.
                    fire.transform.parent = Clone.transform;
                    // Component added at runtime; endMarker is set right after, so it holds the
                    // click target captured this frame.
                    fire.AddComponent<fireworkmove>();
                    fire.GetComponent<fireworkmove>().endMarker = worldPoint;
                    Destroy(fire, 3f);
				break;
				case 2:
                    GameObject fire1 = Instantiate(DanGeBianPao2, bianpaoPos2.position, Quaternion.identity) as GameObject;
                    fire1.transform.parent = Clone.transform;
                    fire1.AddComponent<fireworkmove>();
                    fire1.GetComponent<fireworkmove>().endMarker = worldPoint;
                    Destroy(fire1, 3f);
                    break;
				case 3:
                    GameObject fire2 = Instantiate(DanGeBianPao3, bianpaoPos3.position, Quaternion.identity) as GameObject;
                    fire2.transform.parent = Clone.transform;
                    fire2.AddComponent<fireworkmove>();
                    fire2.GetComponent<fireworkmove>().endMarker = worldPoint;
                    Destroy(fire2, 3f);
                    break;
				case 4:
                    GameObject fire3 = Instantiate(DanGeBianPao4, bianpaoPos4.position, Quaternion.identity) as GameObject;
                    fire3.transform.parent = Clone.transform;
                    fire3.AddComponent<fireworkmove>();
                    fire3.GetComponent<fireworkmove>().endMarker = worldPoint;
                    Destroy(fire3, 3f);
                    break;
				case 5:
                    GameObject fire4 = Instantiate(DanGeBianPao5, bianpaoPos1.position, Quaternion.identity) as GameObject;
                    fire4.transform.parent = Clone.transform;
                    fire4.AddComponent<fireworkmove>();
                    fire4.GetComponent<fireworkmove>().endMarker = worldPoint;
                    Destroy(fire4, 3f);
                    break;
				case 6:
                    GameObject fire5 = Instantiate(DanGeBianPao6, bianpaoPos2.position, Quaternion.identity) as GameObject;
                    fire5.transform.parent = Clone.transform;
                    fire5.AddComponent<fireworkmove>();
                    fire5.GetComponent<fireworkmove>().endMarker = worldPoint;
                    Destroy(fire5, 3f);
                    break;
                case 7:
                    GameObject fire6 = Instantiate(DanGeBianPao7, bianpaoPos3.position, Quaternion.identity) as GameObject;
                    fire6.transform.parent = Clone.transform;
                    fire6.AddComponent<fireworkmove>();
                    fire6.GetComponent<fireworkmove>().endMarker = worldPoint;
                    Destroy(fire6, 3f);
                    break;
                case 8:
                    GameObject fire7 = Instantiate(DanGeBianPao8, bianpaoPos4.position, Quaternion.identity) as GameObject;
                    fire7.transform.parent = Clone.transform;
                    fire7.AddComponent<fireworkmove>();
                    fire7.GetComponent<fireworkmove>().endMarker = worldPoint;
                    Destroy(fire7, 3f);
                    break;
                case 9:
                    GameObject fire8 = Instantiate(DanGeBianPao9, bianpaoPos1.position, Quaternion.identity) as GameObject;
                    fire8.transform.parent = Clone.transform;
                    fire8.AddComponent<fireworkmove>();
                    fire8.GetComponent<fireworkmove>().endMarker = worldPoint;
                    Destroy(fire8, 3f);
                    break;
                case 10:
                    GameObject fire9 = Instantiate(DanGeBianPao10, bianpaoPos2.position, Quaternion.identity) as GameObject;
                    fire9.transform.parent = Clone.transform;
                    fire9.AddComponent<fireworkmove>();
                    fire9.GetComponent<fireworkmove>().endMarker = worldPoint;
                    Destroy(fire9, 3f);
                    break;
                case 11:
                    GameObject fire10 = Instantiate(DanGeBianPao11, bianpaoPos3.position, Quaternion.identity) as GameObject;
                    fire10.transform.parent = Clone.transform;
                    fire10.AddComponent<fireworkmove>();
                    fire10.GetComponent<fireworkmove>().endMarker = worldPoint;
                    Destroy(fire10, 3f);
                    break;
                case 12:
                    GameObject fire11 = Instantiate(DanGeBianPao12, bianpaoPos4.position, Quaternion.identity) as GameObject;
                    fire11.transform.parent = Clone.transform;
                    fire11.AddComponent<fireworkmove>();
                    fire11.GetComponent<fireworkmove>().endMarker = worldPoint;
                    Destroy(fire11, 3f);
                    break;
                case 13:
                    GameObject fire12 = Instantiate(DanGeBianPao13, bianpaoPos1.position, Quaternion.identity) as GameObject;
                    fire12.transform.parent = Clone.transform;
                    fire12.AddComponent<fireworkmove>();
                    fire12.GetComponent<fireworkmove>().endMarker = worldPoint;
                    Destroy(fire12, 3f);
                    break;
                case 14:
                    GameObject fire13 = Instantiate(DanGeBianPao14, bianpaoPos2.position, Quaternion.identity) as GameObject;
                    fire13.transform.parent = Clone.transform;
                    fire13.AddComponent<fireworkmove>();
                    fire13.GetComponent<fireworkmove>().endMarker = worldPoint;
                    Destroy(fire13, 3f);
                    break;
                case 15:
                    GameObject fire14 = Instantiate(DanGeBianPao15, bianpaoPos3.position, Quaternion.identity) as GameObject;
                    fire14.transform.parent = Clone.transform;
                    fire14.AddComponent<fireworkmove>();
                    fire14.GetComponent<fireworkmove>().endMarker = worldPoint;
                    Destroy(fire14, 3f);
                    break;
                case 16:
                    GameObject fire15 = Instantiate(DanGeBianPao16, bianpaoPos4.position, Quaternion.identity) as GameObject;
                    fire15.transform.parent = Clone.transform;
                    fire15.AddComponent<fireworkmove>();
                    fire15.GetComponent<fireworkmove>().endMarker = worldPoint;
                    Destroy(fire15, 3f);
                    break;
                case 17:
                    GameObject fire16 = Instantiate(DanGeBianPao17, bianpaoPos1.position, Quaternion.identity) as GameObject;
                    fire16.transform.parent = Clone.transform;
                    fire16.AddComponent<fireworkmove>();
                    fire16.GetComponent<fireworkmove>().endMarker = worldPoint;
                    Destroy(fire16, 3f);
                    break;
                case 18:
                    GameObject fire17 = Instantiate(DanGeBianPao18, bianpaoPos2.position, Quaternion.identity) as GameObject;
                    fire17.transform.parent = Clone.transform;
                    fire17.AddComponent<fireworkmove>();
                    fire17.GetComponent<fireworkmove>().endMarker = worldPoint;
                    Destroy(fire17, 3f);
                    break;
                case 19:
                    GameObject fire18 = Instantiate(DanGeBianPao19, bianpaoPos3.position, Quaternion.identity) as GameObject;
                    fire18.transform.parent = Clone.transform;
                    fire18.AddComponent<fireworkmove>();
                    fire18.GetComponent<fireworkmove>().endMarker = worldPoint;
                    Destroy(fire18, 3f);
                    break;
                case 20:
                    GameObject fire19 = Instantiate(DanGeBianPao20, bianpaoPos4.position, Quaternion.identity) as GameObject;
                    fire19.transform.parent = Clone.transform;
                    fire19.AddComponent<fireworkmove>();
                    fire19.GetComponent<fireworkmove>().endMarker = worldPoint;
                    Destroy(fire19, 3f);
                    break;

                // Not reached: count is always between 1 and 20 here.
                default:
				break;
			}

		}
	}

	private void OnDisable() 
	{
        // Destroying the container also destroys every spawn parented under it, so none outlive
        // the disable.
        Destroy(Clone);
    }

}
