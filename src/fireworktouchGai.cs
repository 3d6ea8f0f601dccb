/*
 * Turns clicks into spawned objects, but only while plane1 is active; OnEnable starts a coroutine
 * that activates plane1 after 8 seconds and shows a one-time tip keyed by a PlayerPrefs flag.
 * Update raycasts from the main camera through the cursor: a hit spawns one of seven fire prefabs
 * aimed at the hit point, and a miss spawns one of seven firework prefabs instead, both at
 * firework's position. A single counter drives both branches, and every spawn is parented under
 * plane1 and destroyed after 6 seconds.
 */
using UnityEngine;
using System.Collections;

public class fireworktouchGai : MonoBehaviour {

	/// <summary>
	/// Gate for input and parent of every spawn; Update ignores clicks while it is inactive.
	/// </summary>
	public GameObject plane1;
	/// <summary>
	/// Only its position is used, as the spawn point for both branches.
	/// </summary>
	public GameObject firework;
    public GameObject YanhuaTouch;

    /// <summary>
    /// fire n and firework n pair by index: fire n is spawned on a raycast hit and firework n on a
    /// miss, each when count equals n.
    /// </summary>
    public GameObject fire1;
    public GameObject firework1;
    public GameObject fire2;
    public GameObject firework2;
    public GameObject fire3;
    public GameObject firework3;
    public GameObject fire4;
    public GameObject firework4;
    public GameObject fire5;
    public GameObject firework5;
    public GameObject fire6;
    public GameObject firework6;
    public GameObject fire7;
    public GameObject firework7;
    /// <summary>
    /// Shared by both branches and never reset here, so the cycle carries across re-enables; e.g. a
    /// hit at count 7 wraps to 1 and spawns fire1, then a miss advances to 2 and spawns firework2.
    /// </summary>
    private int count ;

    private void OnEnable()
    {
        StartCoroutine(FireworkTouchStart());
    }

    IEnumerator FireworkTouchStart()
    {
        // Delay before input is accepted; if plane1 starts inactive, clicks in this window are
        // ignored.
        yield return new WaitForSeconds(8f);
        plane1.SetActive(true);
        // A missing key reads as 0, so the tip shows on first run only; CloseBG.myReset clears the
        // flag again.
        int tip = PlayerPrefs.GetInt("FirstYanhuaTouch");
        if (tip != 1)
        {
            YanhuaTouch.SetActive(true);
            PlayerPrefs.SetInt("FirstYanhuaTouch", 1);
        }
        
    }

	void Start () {
		
	}
	
	// Update is called once per frame
	void Update()
    {
		// activeSelf checks plane1's own flag, not its parents', so the gate follows the
		// coroutine's SetActive call directly.
		if(plane1.activeSelf && Input.GetMouseButtonDown(0))
		{
			RaycastHit hit;
			// Ray from the main camera through the cursor; Physics.Raycast with no distance or
			// mask tests colliders at any range on the default raycast layers.
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			if (Physics.Raycast(ray,out hit)) 
			{
				count++;
				// Keeps count in 1..7; the miss branch wraps the same way.
				if (count > 7) 
				{
					count = 1;
				}
				// Each case: instantiate fire n at firework's position, parent it to plane1,
				// attach fireworkmove with endMarker at the hit point, and destroy it after 6
				// seconds.
				switch (count) 
				{
					case 1:
                        GameObject fireClone1 = Instantiate(fire1, firework.transform.position,Quaternion.identity) as GameObject;
                        // Parenting under plane1 means deactivating plane1 also hides live spawns.
                        fireClone1.transform.parent = plane1.transform;
                        fireClone1.AddComponent<fireworkmove>();
                        fireClone1.GetComponent<fireworkmove>().endMarker = hit.point;
                        Destroy(fireClone1, 6f);
					break;
					case 2:
                        GameObject fireClone2 = Instantiate(fire2, firework.transform.position,Quaternion.identity) as GameObject;
                        fireClone2.transform.parent = plane1.transform;
                        fireClone2.AddComponent<fireworkmove>();
                        fireClone2.GetComponent<fireworkmove>().endMarker = hit.point;
                        Destroy(fireClone2, 6f);
					break;
					case 3:
                        GameObject fireClone3 = Instantiate(fire3, firework.transform.position, Quaternion.identity) as GameObject;
                        fireClone3.transform.parent = plane1.transform;
                        fireClone3.AddComponent<fireworkmove>();
                        fireClone3.GetComponent<fireworkmove>().endMarker = hit.point;
                        Destroy(fireClone3, 6f);
                        break;
					case 4:
                        GameObject fireClone4 = Instantiate(fire4, firework.transform.position, Quaternion.identity) as GameObject;
                        fireClone4.transform.parent = plane1.transform;
                        fireClone4.AddComponent<fireworkmove>();
                        fireClone4.GetComponent<fireworkmove>().endMarker = hit.point;
                        Destroy(fireClone4, 6f);
                        break;
					case 5:
                        GameObject fireClone5 = Instantiate(fire5, firework.transform.position, Quaternion.identity) as GameObject;
                        fireClone5.transform.parent = plane1.transform;
                        fireClone5.AddComponent<fireworkmove>();
                        fireClone5.GetComponent<fireworkmove>().endMarker = hit.point;
                        Destroy(fireClone5, 6f);
                        break;
					case 6:
                        GameObject fireClone6 = Instantiate(fire6, firework.transform.position, Quaternion.identity) as GameObject;
                        fireClone6.transform.parent = plane1.transform;
                        fireClone6.AddComponent<fireworkmove>();
                        fireClone6.GetComponent<fireworkmove>().endMarker = hit.point;
                        Destroy(fireClone6, 6f);
                        break;
					case 7:
                        GameObject fireClone7 = Instantiate(fire7, firework.transform.position, Quaternion.identity) as GameObject;
                        fireClone7.transform.parent = plane1.transform;
                        fireClone7.AddComponent<fireworkmove>();
						fireClone7.GetComponent<fireworkmove>().endMarker = hit.point;
                        Destroy(fireClone7, 6f);
                        break;

                    // Not reached, since count is 1..7 after the wrap.
                    default:
					break;
				}
				
			}
			else
			{
				// Miss branch: with no hit point there is no target, so no fireworkmove is
				// attached.
				count++;
				if (count > 7) 
				{
					count = 1;
				}
				switch (count) 
				{
					case 1:
                        GameObject fireplane = Instantiate(firework1, firework.transform.position,Quaternion.identity) as GameObject;
                        fireplane.transform.parent = plane1.transform;
                        // Explicit activation, so the clone is active even if the firework prefab
                        // was saved inactive.
                        fireplane.SetActive(true);
                        Destroy(fireplane, 6f);
					break;
					case 2:
                        GameObject fireplane1 = Instantiate(firework2, firework.transform.position,Quaternion.identity) as GameObject;
                        fireplane1.transform.parent = plane1.transform; 
                        fireplane1.SetActive(true);
                        Destroy(fireplane1, 6f);
                        break;
					case 3:
                        GameObject fireplane2 = Instantiate(firework3, firework.transform.position, Quaternion.identity) as GameObject;
                        fireplane2.transform.parent = plane1.transform;
                        fireplane2.SetActive(true);
                        Destroy(fireplane2, 6f);
                        break;
					case 4:
                        GameObject fireplane3 = Instantiate(firework4, firework.transform.position, Quaternion.identity) as GameObject;
                        fireplane3.transform.parent = plane1.transform;
                        fireplane3.SetActive(true);
                        Destroy(fireplane3, 6f);
                        break;
					case 5:
                        GameObject fireplane4 = Instantiate(firework5, firework.transform.position, Quaternion.identity) as GameObject;
                        fireplane4.transform.parent = plane1.transform;
                        fireplane4.SetActive(true);
                        Destroy(fireplane4, 6f);
                        break;
					case 6:
                        GameObject fireplane5 = Instantiate(firework6, firework.transform.position, Quaternion.identity) as GameObject;
                        fireplane5.transform.parent = plane1.transform;
                        fireplane5.SetActive(true);
                        Destroy(fireplane5, 6f);
                        break;
					case 7:
                        GameObject fireplane6 = Instantiate(firework7, firework.transform.position, Quaternion.identity) as GameObject;
                        fireplane6.transform.parent = plane1.transform;
                        fireplane6.SetActive(true);
                        Destroy(fireplane6, 6f);
                        break;
					// Not reached, for the same reason as in the hit branch.
					default:
					break;
				}
			}
		}
	}
}
