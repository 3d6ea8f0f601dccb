/*
 * Plays a video stored in the app's persistent data folder under this GameObject's name, and
 * downloads it over HTTP to that same path when opening fails. Awake subscribes to the base
 * class's ready, error and end events, and Start sets the path, hides the renderer and opens the
 * file. On ready, the video plays muted for one second, then pauses with volume restored and seeks
 * to 1. It then marks itself playable and tells the parent's Click component to show its UI.
 * PlayReady, called from outside, makes the video visible.
 */
using UnityEngine;
using System.Collections;
using System.IO;

namespace EasyAR
{
	public class VideoPlayerBehaviour1 : VideoPlayerBaseBehaviour {
		MeshRenderer render;
		[HideInInspector]
		public  bool isPlay=false;
		[HideInInspector]
		public  WWW www;
		[HideInInspector]
		public  bool DownOk = false;
		protected override void Awake ()
		{
			base.Awake ();
			VideoReadyEvent+=OnVideoReadyEvent;
			VideoErrorEvent+=OnVideoErrorEvent;
			VideoReachEndEvent+=OnVideoReachEndEvent; 
			OpenWhenStart = false;

		}
		
		protected override void Start()
		{
			base.Start ();
			Path = Application.persistentDataPath+"/"+this.name+".mp4";
			render = transform.GetComponent<MeshRenderer> ();
			// Stays hidden until PlayReady is called.
			render.enabled = false;
			www =null;
			Open ();
		}
		
		//当视频打开成功
		private void OnVideoReadyEvent(object sender, System.EventArgs e) {
			Play ();
			Volume = 0;
			Debug.Log ("easyar:"+this.name+"ReadyreadyOK");
			StartCoroutine (PlayVideo());
		}

		void Update(){
			base.Update ();

		}
		IEnumerator PlayVideo(){
			yield return new WaitForSeconds (1);
			Pause ();
			Volume = 1;
			Seek (1);
			isPlay = true;
			// Also set here, so a later error event does not start a download.
			DownOk = true;
			transform.parent.GetComponent<Click>().ShowUI =true;

		}
		//放在触发器就绪函数中触发
		public void PlayReady(){
			render.enabled = true;
			Debug.Log ("easyar:"+this.name+"readyOK");
		}
		//当视频打开失败
		private void OnVideoErrorEvent(object sender, System.EventArgs e) {
			isPlay = false;

			Debug.Log ("easyar:"+this.name+"Playfaild");
			// A missing or unreadable file leads here; it is downloaded once, and after a successful
			// download the file is opened again.
			if (!DownOk) {
				DownLoadMp4 ();
			}
		}
		//当视频播放结束
		private void OnVideoReachEndEvent(object sender, System.EventArgs e){

		}
		//下载视频
		void DownLoadMp4(){
			string filePath;
			string videoUrl ;
			filePath = Application.persistentDataPath+"/"+this.name+".mp4";
			videoUrl = "http://media-cdn.example/"+this.name+".mp4";
			StartCoroutine (DownLoad(videoUrl,filePath));
		}
		IEnumerator DownLoad(string url,string filePath){
			Resources.UnloadUnusedAssets ();
			Debug.Log ("easyar:videoUrl:"+url);
			Debug.Log ("easyar:filePath:"+filePath);
			www = new WWW (url);
			yield return www;
			// DownOk stays false on a failed request, so the next open error tries the download
			// again.
			if (!string.IsNullOrEmpty (www.error)) {
				Debug.LogError (www.error);
				www.Dispose ();
				www = null;
				yield break;
			}
			Debug.LogError ("easyar:SAVING DOWNLOAD  " + www.url + " to " + filePath);
			// This is the same path Start gave to Path, so the Open below reads the saved file.
			System.IO.File.WriteAllBytes (filePath, www.bytes);
			Debug.LogError ("easyar:SAVING DONE  " + www.url + " to " + filePath);
			DownOk = true;
			www.Dispose ();
			www = null;
			Open ();
		}
	}
}
