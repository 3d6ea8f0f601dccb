/*
 * Runs an idle cycle on the first child's Animator: after 5 seconds of enabled play it fires the
 * next of ToMingJiao, ToPaiChiBang and ToShuLiYuMao, then pauses until PlayJiAnimPlay resumes it.
 * StopJiAnimPlay pauses the cycle and restarts the countdown, which other components use to take
 * over the same Animator.
 */
using UnityEngine;

public class JiAnim : MonoBehaviour {

    float myWaitTime;//播放循环动画的时间
    int animNum;//使用TRIGGER切换动画，所以用整形来做判断
    Animator jiAnim;

    public bool isPlayAnim = true;
	// Use this for initialization
	void Start ()
    {
        myWaitTime = 5f;
        jiAnim = transform.GetChild(0).GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update ()
    {
        if(isPlayAnim)
        {
            myWaitTime -= Time.deltaTime;
            if(myWaitTime <= 0)
                AnimPlay();
        }
	}


    void AnimPlay()
    {
        isPlayAnim = false;
        myWaitTime = 5f;
        //the switch to anim
        switch (animNum)
        {
            case 0:
                jiAnim.SetTrigger("ToMingJiao");
                break;
            case 1:
                jiAnim.SetTrigger("ToPaiChiBang");
                break;
            case 2:
                jiAnim.SetTrigger("ToShuLiYuMao");
                break;
            default:
                Debug.LogError("鸡的三套循环动画出错了");
                break;
        }
        // Wraps after 2, so the order is 0, 1, 2, 0.
        animNum++;
        if(animNum > 2)
        {
            animNum = 0;
        }


    }

    public void StopJiAnimPlay()
    {
        isPlayAnim = false;
        myWaitTime = 5f;
    }

    public void PlayJiAnimPlay()
    {
        isPlayAnim = true;
    }
}
