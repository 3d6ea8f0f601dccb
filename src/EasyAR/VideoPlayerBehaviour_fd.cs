/*
 * Plays a looping video from an absolute path in the persistent data folder named after this
 * GameObject, and downloads the file over HTTP to that path when opening fails. Awake hooks the
 * base class events and sets storage and looping. Start sets the path, hides the renderer and
 * opens the file. On ready, the video plays muted for one second, then pauses with volume restored
 * and seeks to 1. Nothing in this class enables the renderer or sets isPlay.
 */
using UnityEngine;
using System.Collections;
using System.IO;

namespace EasyAR
{
	public class VideoPlayerBehaviour_fd : VideoPlayerBaseBehaviour {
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
			// Path below is a full file path, so storage is Absolute.
			Storage=StorageType.Absolute;
			EnableLoop =true;

		}
		
		protected override void Start()
		{
			base.Start ();
			Path = Application.persistentDataPath+"/"+this.name+".mp4";
			render = transform.GetComponent<MeshRenderer> ();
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
			// DownOk is not set here, so any later error event still starts a download.
			Seek (1);

		}
		//当视频打开失败
		private void OnVideoErrorEvent(object sender, System.EventArgs e) {
			Debug.Log ("easyar:"+this.name+"Playfaild");
			// A missing local file ends up here and triggers the download, once.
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
			// On failure DownOk stays false and Open is not called again.
			if (!string.IsNullOrEmpty (www.error)) {
				Debug.LogError (www.error);
				www.Dispose ();
				www = null;
				yield break;
			}
			Debug.LogError ("easyar:SAVING DOWNLOAD  " + www.url + " to " + filePath);
			System.IO.File.WriteAllBytes (filePath, www.bytes);
			Debug.LogError ("easyar:SAVING DONE  " + www.url + " to " + filePath);
			DownOk = true;
			www.Dispose ();
			www = null;
			Open ();
		}
	}
}
