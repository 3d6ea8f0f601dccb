/*
 * Fades this object's Image in, holds it, then fades it out, and starts over each time the object
 * is enabled: OnEnable zeroes alpha but keeps the RGB, Update raises alpha to 1, a coroutine waits
 * liuBaiTime, then Update lowers alpha until it drops below zero.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class AlphaAnim : MonoBehaviour {
    //渐变图片颜色alpha值
    public Image baiImage;
    private float alpha;
    private float image_a;
    private Color mColor;
    //是否可渐变
    private bool isPlay;
    //图片是否开始淡出
    private bool isAnim;
    //上一层渐变时长
    public float waitTime = 2f;
    //延时时间
    public float liuBaiTime = 1;
    void Awake()
    {
        baiImage = GetComponent<Image>();
    }
	void OnEnable()
    {
        mColor.r = baiImage.color.r;
        mColor.g = baiImage.color.g;
        mColor.b = baiImage.color.b;
        mColor.a = 0.0f;
        baiImage.color = mColor;
        isPlay = true;
        isAnim = false;
    }
	// Use this for initialization
	void Start () {
        // Per-second rate: a waitTime of 2 gives 0.5, so the fade-in at three times that rate
        // takes about 0.67 s and the fade-out takes about 2 s.
        alpha = 1/waitTime;
        isPlay = true;
        isAnim = false;
    }
	// Update is called once per frame
	void Update () {
        //当alpha>=0并且可以渐变时
        if (mColor.a>=0&&isPlay)
        {
            if(isAnim==true)
            {
                mColor.a -= alpha*Time.deltaTime;
                baiImage.color = mColor;
            }
            else
            {
                mColor.a += alpha * Time.deltaTime*3;
                if (mColor.a > 1)
                {
                    mColor.a = 1;
                    StartCoroutine(wait());
                }
                baiImage.color = mColor;
            }
        }
    }
    IEnumerator wait()
    {
        yield return new WaitForSeconds(liuBaiTime);
        isAnim = true;
    }
}
