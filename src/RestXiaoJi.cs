/*
 * Handles restarting and starting a mini game. On start it caches its first child and registers
 * itself with the CameraControl, and each enable registers it again and pushes its clips as
 * background music. RestScene restarts by toggling that child off and on, and it also resets the
 * DataManager play state unless this object is named SiJiRoot. StartPlayGame creates the game
 * object once, reuses it after that, then hides this object's parent.
 */
using UnityEngine;

public class RestXiaoJi : MonoBehaviour {
    public GameObject xiaoJiKuPao;
    public GameObject xiaoJiPrefab;
    public CameraControl cameraControl;
    public SoundControl soundControl;
    public AudioClip[] clip;
    private GameObject xiaoji;
    // Use this for initialization

    void Awake () {
        xiaoji = null;
        soundControl = GameObject.Find("SoundControl").GetComponent<SoundControl>();
    }


    void Start () {
        cameraControl = GameObject.Find("CameraManager").GetComponent<CameraControl>();
        //缓存kupao节点   
        xiaoJiKuPao = transform.GetChild(0).gameObject;
        //交给摄像机控制
        cameraControl.SetRestValue(this);
 
    }

    void OnEnable()
    {
        // On the first enable Start has not yet run, so cameraControl may still be unset, and
        // registration then waits for Start.
        if (cameraControl!=null)
        {
            cameraControl.SetRestValue(this);
        }
        soundControl.pushBGM(clip);
    }

    // Update is called once per frame
    void Update () {
    }

    public void RestScene()
    {
        Debug.Log("14648");
        if (transform.name == "SiJiRoot")
        {
            Debug.Log("chongxinakaishi");
            xiaoJiKuPao.SetActive(false);
            xiaoJiKuPao.SetActive(true);
        }
        else
        {
            Singleton<DataManager>.Instance.isPlay2 = true;
            Singleton<DataManager>.Instance.isPlay = false;
            Singleton<DataManager>.Instance.score = 0;
            Singleton<DataManager>.Instance.count = 0;
            xiaoJiKuPao.SetActive(false);
            xiaoJiKuPao.SetActive(true);
        }

    }

    public void StartPlayGame()
    {
        if (xiaoji==null)
        {
            xiaoji = GameObject.Instantiate(xiaoJiPrefab);
        }
        else
        {
            xiaoji.SetActive(true);
        }
        Debug.Log(xiaoji.name);
        transform.parent.gameObject.SetActive(false);
    }
}
