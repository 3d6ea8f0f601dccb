/*
 * Switches the scene between a menu state and a state that shows one chosen item. Each of
 * TouchButton1–6 turns on the matchbox and its sound, shows one of Banger1–5 or Firework while
 * hiding the rest, and swaps ButtonAll for ButtonShow; TouchButton7 does the same for dianbianpao
 * but hides the matchbox. TouchButton8 and OnEnable go back to the menu: every item is hidden, the
 * bangers' Animators are frozen at speed 0 and the yihuochai scripts are turned off. OnEnable also
 * hands bb to SoundControl, which Awake looks up by name.
 */
using UnityEngine;
using System.Collections;

public class gamemanager : MonoBehaviour {
	//鞭炮对象
	public GameObject Banger1;
	public GameObject Banger2;
	public GameObject Banger3;
	public GameObject Banger4;
	public GameObject Banger5;
	/// <summary>
	/// Shown only by TouchButton7; every other handler and the reset hide it.
	/// </summary>
	public GameObject dianbianpao;
	public GameObject Firework;
	//火柴盒
	public GameObject Huochai;
	//火柴声音
	public GameObject huocaiAudio;
	//按钮
	public GameObject ButtonAll;
	/// <summary>
	/// ButtonShow is shown whenever an item is on display and hidden on reset, the opposite of
	/// ButtonAll.
	/// </summary>
	public GameObject ButtonShow;
	/// <summary>
	/// Shown only on the first enable ever, as recorded in PlayerPrefs.
	/// </summary>
	public GameObject ButtonTouch;
	//动画
	[SerializeField]
	private Animator airObj1;
	[SerializeField]
	private Animator airObj2;
	[SerializeField]
	private Animator airObj3;
	[SerializeField]
	private Animator airObj4;
	[SerializeField]
	private Animator airObj5;
	[SerializeField]
	private Animator airObj6;
	//背景音乐
	public AudioClip[] bb;
	//声音控制脚本
	private SoundControl sound;
	/// <summary>
	/// Awake runs before OnEnable, so sound is set by the time OnEnable uses it. GameObject.Find
	/// returns null if no active object is named SoundControl, and GetComponent then throws.
	/// </summary>
	void Awake()
	{
		//找到声音控制脚本
		sound = GameObject.Find("SoundControl").GetComponent<SoundControl>();
	}
	//第一个按钮点击事件
	public void TouchButton1()
	{

		// Choosing an item leaves exactly one of the seven display objects active, so switching
		// items never shows two at once.
		huocaiAudio.SetActive(true);
		Huochai.SetActive(true);
		Banger1.SetActive(true);
		Banger2.SetActive(false);
		Banger3.SetActive(false);
		Banger4.SetActive(false);
		Banger5.SetActive(false);
		Firework.SetActive(false);
		dianbianpao.SetActive(false);
		ButtonAll.SetActive(false);
		ButtonShow.SetActive(true);
	}
	//第二个按钮点击事件
	public void TouchButton2()
	{
		huocaiAudio.SetActive(true);
		Huochai.SetActive(true);
		Banger1.SetActive(false);
		Banger2.SetActive(true);
		Banger3.SetActive(false);
		Banger4.SetActive(false);
		Banger5.SetActive(false);
		Firework.SetActive(false);
		dianbianpao.SetActive(false);
		ButtonAll.SetActive(false);
		ButtonShow.SetActive(true);
	}
	//第三个按钮点击事件
	public void TouchButton3()
	{
		huocaiAudio.SetActive(true);
		Huochai.SetActive(true);
		Banger1.SetActive(false);
		Banger2.SetActive(false);
		Banger3.SetActive(true);
		Banger4.SetActive(false);
		Banger5.SetActive(false);
		Firework.SetActive(false);
		dianbianpao.SetActive(false);
		ButtonAll.SetActive(false);
		ButtonShow.SetActive(true);
	}
	//第四个按钮点击事件
	public void TouchButton4()
	{
		huocaiAudio.SetActive(true);
		Huochai.SetActive(true);
		Banger1.SetActive(false);
		Banger2.SetActive(false);
		Banger3.SetActive(false);
		Banger4.SetActive(true);
		Banger5.SetActive(false);
		Firework.SetActive(false);
		dianbianpao.SetActive(false);
		ButtonAll.SetActive(false);
		ButtonShow.SetActive(true);
	}
	//第五个按钮点击事件
	public void TouchButton5()
	{
		huocaiAudio.SetActive(true);
		Huochai.SetActive(true);
		Banger1.SetActive(false);
		Banger2.SetActive(false);
		Banger3.SetActive(false);
		Banger4.SetActive(false);
		Banger5.SetActive(true);
		Firework.SetActive(false);
		dianbianpao.SetActive(false);
		ButtonAll.SetActive(false);
		ButtonShow.SetActive(true);
	}
	//第六个按钮点击事件
	public void TouchButton6()
	{
		huocaiAudio.SetActive(true);
		Huochai.SetActive(true);
		Banger1.SetActive(false);
		Banger2.SetActive(false);
		Banger3.SetActive(false);
		Banger4.SetActive(false);
		Banger5.SetActive(false);
		Firework.SetActive(true);
		dianbianpao.SetActive(false);
		ButtonAll.SetActive(false);
		ButtonShow.SetActive(true);
	}
	//第七个按钮点击事件
	public void TouchButton7()
	{
		// Unlike TouchButton1–6, this hides the matchbox and leaves huocaiAudio untouched.
		Huochai.SetActive(false);
		Banger1.SetActive(false);
		Banger2.SetActive(false);
		Banger3.SetActive(false);
		Banger4.SetActive(false);
		Banger5.SetActive(false);
		Firework.SetActive(false);
		dianbianpao.SetActive(true);
		ButtonAll.SetActive(false);
		ButtonShow.SetActive(true);
    }
    //返回所按钮点击事件
    public void TouchButton8()
	{
		// Menu reset, also run by mouseDoubleClick on a double click. Banger1 and Banger2 carry
		// their Animator on the root, while Banger3–5 keep one on each of their first three
		// children. Speed 0 holds each animation still until yihuochai sets a speed on a lit fuse.
		ButtonAll.SetActive(true);
		Huochai.SetActive(false);
		Banger1.SetActive(false);
		Banger1.GetComponent<Animator>().speed = 0;
		Banger2.SetActive(false);
		Banger2.GetComponent<Animator>().speed = 0;
		Banger3.SetActive(false);
		Banger3.transform.GetChild(0).GetComponent<Animator>().speed = 0;
		Banger3.transform.GetChild(1).GetComponent<Animator>().speed = 0;
		Banger3.transform.GetChild(2).GetComponent<Animator>().speed = 0;
		Banger4.SetActive(false);
		Banger4.transform.GetChild(0).GetComponent<Animator>().speed = 0;
		Banger4.transform.GetChild(1).GetComponent<Animator>().speed = 0;
		Banger4.transform.GetChild(2).GetComponent<Animator>().speed = 0;
		Banger5.SetActive(false);
		Banger5.transform.GetChild(0).GetComponent<Animator>().speed = 0;
		Banger5.transform.GetChild(1).GetComponent<Animator>().speed = 0;
		Banger5.transform.GetChild(2).GetComponent<Animator>().speed = 0;
		Firework.SetActive(false);
		ButtonShow.SetActive(false);
		dianbianpao.SetActive(false);
		// Turning off yihuochai stops its per-frame match dragging; huochaiMoveActivate turns
		// these back on 1.5 s after it is enabled.
		Banger1.GetComponent<yihuochai>().enabled = false;
		Banger2.GetComponent<yihuochai>().enabled = false;
		Banger3.GetComponent<yihuochai>().enabled = false;
		Banger4.GetComponent<yihuochai>().enabled = false;
		Banger5.GetComponent<yihuochai>().enabled = false;
		Firework.GetComponent<yihuochai>().enabled = false;
	}
		//场景失活激活调用的方法
		void OnDisable() {
	}
		//场景激活时调用的方法
		void OnEnable() {
		//场景第一次打开时激活的标签
		int point = PlayerPrefs.GetInt("FirstButtonTouch");
		// GetInt returns 0 for a missing key, so only the very first enable shows ButtonTouch.
		// Storing 1 keeps it hidden on later enables and in later runs, because PlayerPrefs
		// persists.
		if(point != 1)
		{
			ButtonTouch.SetActive(true);
			PlayerPrefs.SetInt("FirstButtonTouch",1);
		}
		//打开游戏时激活音效脚本
		sound.pushBGM(bb);
		// Same reset as TouchButton8, so the scene always opens in the menu state.
		ButtonAll.SetActive(true);
			Huochai.SetActive(false);
		Banger1.SetActive(false);
		Banger1.GetComponent<Animator>().speed = 0;
		Banger2.SetActive(false);
		Banger2.GetComponent<Animator>().speed = 0;
		Banger3.SetActive(false);
		Banger3.transform.GetChild(0).GetComponent<Animator>().speed = 0;
		Banger3.transform.GetChild(1).GetComponent<Animator>().speed = 0;
		Banger3.transform.GetChild(2).GetComponent<Animator>().speed = 0;
		Banger4.SetActive(false);
		Banger4.transform.GetChild(0).GetComponent<Animator>().speed = 0;
		Banger4.transform.GetChild(1).GetComponent<Animator>().speed = 0;
		Banger4.transform.GetChild(2).GetComponent<Animator>().speed = 0;
		Banger5.SetActive(false);
		Banger5.transform.GetChild(0).GetComponent<Animator>().speed = 0;
		Banger5.transform.GetChild(1).GetComponent<Animator>().speed = 0;
		Banger5.transform.GetChild(2).GetComponent<Animator>().speed = 0;
		Firework.SetActive(false);
		ButtonShow.SetActive(false);
		dianbianpao.SetActive(false);
		Banger1.GetComponent<yihuochai>().enabled = false;
		Banger2.GetComponent<yihuochai>().enabled = false;
		Banger3.GetComponent<yihuochai>().enabled = false;
		Banger4.GetComponent<yihuochai>().enabled = false;
		Banger5.GetComponent<yihuochai>().enabled = false;
		Firework.GetComponent<yihuochai>().enabled = false;
	}
	IEnumerator myWait()
	{
		yield return new WaitForSeconds (0.2f);
		ButtonAll.SetActive(true);
		Huochai.SetActive(false);
		Banger1.SetActive(false);
		Banger2.SetActive(false);
		Banger3.SetActive(false);
		Banger4.SetActive(false);
		Banger5.SetActive(false);
		Firework.SetActive(false);
		ButtonShow.SetActive(false);
		dianbianpao.SetActive(false);
		Banger1.GetComponent<yihuochai>().enabled = false;
		Banger2.GetComponent<yihuochai>().enabled = false;
		Banger3.GetComponent<yihuochai>().enabled = false;
		Banger4.GetComponent<yihuochai>().enabled = false;
		Banger5.GetComponent<yihuochai>().enabled = false;
		Firework.GetComponent<yihuochai>().enabled = false;
	}

}
