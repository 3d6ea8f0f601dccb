/*
 * Controls a spawned object through its Animator. While idle, every myWaitTime seconds it plays
 * one of three run states in turn or, less often, "ZhuoShi". A click on its own collider plays
 * "ShuoHua" and asks the ClickXiaoJiAudio on "XiaoJiSource" for the next clip. StopShuoHuaAnim,
 * called when that clip ends or the audio object is busy, crossfades to "IdleXiao" and reopens
 * clicks and random play.
 */
using UnityEngine;

public class JiDan2 : MonoBehaviour {


    public GameObject xiaoJiEffect;

    public Animator anim;
    AudioSource audSour;

    public bool isAnim;
    float mytime;
    public float myWaitTime = 5f;

    public AudioClip clip;
    public AudioClip clipZhuFu;
    bool isAudio = true;

    ClickXiaoJiAudio xiaoJiAudio;

    int runAnimNum;

    bool isPlayRandomAnim = true;

	// Use this for initialization
	void Start () {
        anim = transform.GetComponent<Animator>();
        audSour = transform.GetComponent<AudioSource>();
        xiaoJiAudio = GameObject.Find("XiaoJiSource").GetComponent<ClickXiaoJiAudio>();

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
                // Comparing the hit object with this object makes each instance react only to
                // clicks on itself.
                if (hitInfo.collider.gameObject == this.gameObject)
                {
                    isPlayRandomAnim = false;

                        anim.CrossFade("ShuoHua",0.2f,0);

                        xiaoJiAudio.QieHuanAudio(GetComponent<JiDan2>());
                }
            }
        }


        // Only the base layer's current state is read; at 95% of a run or ZhuoShi state both flags
        // return.
        if(anim.GetCurrentAnimatorStateInfo(0).IsName("RunXiaoJi1") || anim.GetCurrentAnimatorStateInfo(0).IsName("RunXiaoJi2") || anim.GetCurrentAnimatorStateInfo(0).IsName("RunXiaoJi3") || anim.GetCurrentAnimatorStateInfo(0).IsName("ZhuoShi"))
        {
            if(anim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.95f)
            {
                isAnim = true;
                isPlayRandomAnim = true;
            }
            else
            {
                isAnim = false;               
            }
        }

        // Time spent talking or in a random state does not count down, because isPlayRandomAnim is
        // false then.
        if(isPlayRandomAnim)
        {
            mytime -= Time.deltaTime;
            if (mytime <= 0)
            {
                RandomAnim();
                mytime = myWaitTime;
            }
        }
	}


    void RandomAnim()
    {

        if (isPlayRandomAnim && isAnim)
        {

        isPlayRandomAnim = false;
        isAnim = false;//避免在播放动画的时候点小鸡
            // About 80% of picks are run states, cycling RunXiaoJi1, 2, 3 through runAnimNum; the
            // rest play ZhuoShi. Each starts at 10% of its length.
            if(Random.value > 0.2f)
                {
                switch (runAnimNum)
                {
                    case 0:
                        anim.Play("RunXiaoJi1",0,0.1f);//动画融合
                        break;
                    case 1:
                        anim.Play("RunXiaoJi2",0,0.1f);//动画融合
                        break;
                    case 2:
                        anim.Play("RunXiaoJi3",0,0.1f);//动画融合
                        break;

                    default:
                        Debug.LogError("小鸡跑动动画循环出错啦");
                        break;
                }
                    runAnimNum++;
                    if (runAnimNum > 2)
                        runAnimNum = 0;
                }
            else
                {
                    anim.Play("ZhuoShi", 0, 0.1f);
                }
        
        }
    }
        


    /// <summary>
    /// isAnim starts false, so no click or random clip starts until this method or a finished
    /// random state sets it.
    /// </summary>
    void IsAnim()
    {
        isAnim = true;
    }

    void OnDisable()
    {
        Destroy(gameObject);
    }

    /// <summary>
    /// clipZhuFu is assigned by ClickMoveNew only for the second spawned instance.
    /// </summary>
    void ZhuFuYu()
    {
        audSour.clip = clipZhuFu;
        audSour.PlayOneShot(clipZhuFu);
    }

    public void StopShuoHuaAnim()
    {
            isAnim = true;
            anim.CrossFade("IdleXiao",0.2f,0);
            isPlayRandomAnim = true;
    }
    void PlayEffect()
    {
        xiaoJiEffect.SetActive(true);
    }

}
