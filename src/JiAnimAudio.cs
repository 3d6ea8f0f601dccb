/*
 * Sits on a character's first child: three methods each load one clip into the AudioSource and
 * play it, and FunPlayLunBoAnim resumes the parent's JiAnim cycle, which pauses itself after every
 * trigger.
 */
using UnityEngine;

public class JiAnimAudio : MonoBehaviour {

    public AudioClip mingJiao;
    public AudioClip paiChiBang;
    public AudioClip zhuoDan;
    AudioSource audioSou;

    JiAnim jiAnim;


	// Use this for initialization
	void Start () {

        audioSou = gameObject.GetComponent<AudioSource>();
        jiAnim = transform.parent.GetComponent<JiAnim>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    //动画的播放
    public void FunPlayLunBoAnim()
    {
        jiAnim.PlayJiAnimPlay();
    }

    //动画的声音
    public void FunMingJiao()
    {
        audioSou.clip = mingJiao;
        audioSou.Play();
    }
    public void FunPaiChiBang()
    {
        audioSou.clip = paiChiBang;
        audioSou.Play();
    }
    public void FunZhuoDan()
    {
        audioSou.clip = zhuoDan;
        audioSou.Play();
    }
}
