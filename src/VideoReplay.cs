/*
 * Collects video objects and restarts each of them from the start on request, reporting to
 * Communication whether any videos were registered.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using EasyAR;



public class VideoReplay : MonoBehaviour {
	private DateTime now;
	public List<GameObject> RePlayVideo;
	// Use this for initialization
	void Start () {
		// Replaces any list assigned in the Inspector, so videos pushed before Start are lost.
		RePlayVideo = new List<GameObject> ();
		now = System.DateTime.Now;
		Debug.LogError (now);
	}
	//加入视频
	public void PushVideo(GameObject video){
		RePlayVideo.Add (video);
	}
	//重放视频
	public void ReplayVideo(){
		if (RePlayVideo.Count == 0) {
			Communication.m_RePlayerFl ();
			return;
		}
		foreach (GameObject video in RePlayVideo) {
			VideoPlayerBaseBehaviour player = video.GetComponent<VideoPlayerBaseBehaviour> ();
			player.Seek (0);
			player.Play ();
		}
		Communication.m_RePlayerSec ();
	}
}
