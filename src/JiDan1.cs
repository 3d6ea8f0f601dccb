/*
 * Controls a spawned object with legacy Animation. Every myWaitTime seconds it picks "RunXiaoJi"
 * or "ZhuoShiXiaoJi" at even odds and returns to "IdleXiaoJi" when either reaches 95%. While idle,
 * a click on a collider named "xiaoji 1(Clone)" plays "ShuoHuaXiaoJi" and requests a clip from
 * ClickXiaoJiAudio. isAnim gates clicks and isPlayRandomAnim gates random clips; both are cleared
 * while an action plays and set again by the finish check, IsAnim or StopShuoHuaAnim.
 */
using UnityEngine;

public class JiDan1 : MonoBehaviour {


    public GameObject xiaoJiEffect;

    public Animation anim;
    AudioSource audSour;
    public bool isAnim;
    float mytime;
    public float myWaitTime = 5f;

    public AudioClip clip;
    public AudioClip clipZhuFu;
    bool isAudio = true;

    ClickXiaoJiAudio xiaoJiAudio;

    bool isPlayRandomAnim = true;

	// Use this for initialization
	void Start () {
        anim = transform.GetComponent<Animation>();
        audSour = transform.GetComponent<AudioSource>();
        // The lookup is by path, so SijiChuChang/XiaoJiSource must exist when this starts.
        xiaoJiAudio = GameObject.Find("SijiChuChang/XiaoJiSource").GetComponent<ClickXiaoJiAudio>();

        clip = Resources.Load("xiaoji") as AudioClip;
        audSour.clip = clip;

        mytime = myWaitTime;

	}
	
	// Update is called once per frame
	void Update ()
    {
        if (Input.GetMouseButtonDown(0) && isAnim)
        {
            Vector3 mousePos = Input.mousePosition;
            Ray ray = Camera.main.ScreenPointToRay(mousePos);

            RaycastHit hitInfo;
            if (Physics.Raycast(ray, out hitInfo))
            {

                if (hitInfo.collider.name == "xiaoji 1(Clone)"){

                    Debug.Log("小鸡开始说话"+hitInfo.collider.name);
                    isPlayRandomAnim = false;
                    
                        anim.CrossFade("ShuoHuaXiaoJi",0.2f);

                        xiaoJiAudio.QieHuanAudio(GetComponent<JiDan2>());
                }
                
            }
        }


        if(anim.IsPlaying("RunXiaoJi") || anim.IsPlaying("ZhuoShiXiaoJi"))
        {
            // Runs only while a random clip plays; reaching 95% of either one reopens clicks and
            // random play.
            if(anim["RunXiaoJi"].normalizedTime >= 0.95f || anim["ZhuoShiXiaoJi"].normalizedTime >= 0.95f)
            {
                isAnim = true;
                isPlayRandomAnim = true;
                anim.CrossFade("IdleXiaoJi",0.2f);
            }
            else
            {
                isAnim = false;
            }
        }


        // The countdown runs every frame; if RandomAnim is blocked the timer still restarts, so
        // with 5 seconds the next try comes 5 seconds later.
        mytime -= Time.deltaTime;
        if (mytime <= 0)
        {
            RandomAnim();
            mytime = myWaitTime;
        }
	
	}


    void RandomAnim()
    {
        Debug.Log("进到小鸡的随机动画函数啦");
        if (isPlayRandomAnim)
        {
         isPlayRandomAnim = false;
        isAnim = false;//避免在播放动画的时候点小鸡
            // Random.value lies in 0 to 1, so each branch is taken about half the time.
            if(Random.value > 0.5f)
                {
                    Debug.Log("开始小鸡的跑动动画啦");
                        anim.CrossFade("RunXiaoJi",0.2f);
                }
            else
                {
                    Debug.Log("进到小鸡的啄食动画啦");
                    anim.CrossFade("ZhuoShiXiaoJi", 0.2f);
                }
        
        }
    }
        


    void IsAnim()
    {
        isAnim = true;
        anim.CrossFade("IdleXiaoJi",0.2f);
        Debug.Log("可以说话了");
    }

    void OnDisable()
    {
        Destroy(gameObject);
    }

    void ZhuFuYu()
    {
        audSour.clip = clipZhuFu;
        audSour.PlayOneShot(clipZhuFu);
    }

    public void StopShuoHuaAnim()
    {
            Debug.Log("说完了");
            isAnim = true;
            anim.CrossFade("IdleXiaoJi", 0.2f);
            isPlayRandomAnim = true;
            Debug.Log(isPlayRandomAnim);
    }
    void PlayEffect()
    {
        xiaoJiEffect.SetActive(true);
    }

}
