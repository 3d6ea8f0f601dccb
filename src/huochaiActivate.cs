/*
 * Returns the match rig to its start pose on every enable and disable: two Animators are frozen at
 * speed 0, a nested child is hidden and fixed local positions are restored. The first enable ever
 * also shows HuochaiTouch once, tracked in PlayerPrefs.
 */
using UnityEngine;

public class huochaiActivate : MonoBehaviour {
	//教学引导火柴初始化位置黄初始的旋转角度
	public GameObject HuochaiTouch;

	//被激活的时候火柴回到开始的位置
	void OnEnable(){
		transform.GetChild(0).GetChild(0).gameObject.GetComponent<Animator>().speed = 0;
		transform.GetChild(1).gameObject.GetComponent<Animator>().speed = 0;
		// yihuochai only moves the match while the child at this same path under its huochai
		// object is active.
		transform.GetChild(0).GetChild(0).GetChild(0).GetChild(0).gameObject.SetActive(false);
		transform.localPosition = new Vector3(13,30,-36.5f);
		transform.GetChild(0).localPosition = new Vector3(-1.8f,3,0);
		int point = PlayerPrefs.GetInt("FirstHuochaiTouch");
		if(point != 1)
		{
			HuochaiTouch.SetActive(true);
			PlayerPrefs.SetInt("FirstHuochaiTouch",1);
		}
	}
	//场景关闭的时候动画停止
	void OnDisable(){
		//火柴停在开始的位置
		transform.GetChild(0).GetChild(0).gameObject.GetComponent<Animator>().speed = 0;
		transform.GetChild(1).gameObject.GetComponent<Animator>().speed = 0;
		transform.GetChild(0).GetChild(0).GetChild(0).GetChild(0).gameObject.SetActive(false);
		transform.localPosition = new Vector3(13,30,-36.5f);
		transform.GetChild(0).localPosition = new Vector3(-1.8f,3,0);
	}
}
