using UnityEngine;
using System.Collections.Generic;
using System;



public class VideoReplay : MonoBehaviour {
	private DateTime now;
	public List<GameObject> RePlayVideo;
	// Use this for initialization
	void Start () {
		// Start replaces any list assigned in the Inspector with an empty one.
		RePlayVideo = new List<GameObject> ();
		now = System.DateTime.Now;
		Debug.LogError (now);
	}
	//加入视频
	public void PushVideo(GameObject video){
	}
	//重放视频
	public void ReplayVideo(){
	}
}
