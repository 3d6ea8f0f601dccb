using System;
using System.Collections.Generic;
using System.Net;
using System.Threading;
using UnityEngine;
using EasyAR;

/// <summary>
/// Tracks one worker thread per download and checks them each frame, dropping the ones whose
/// download has finished.
/// </summary>
public class ThreadTest : MonoBehaviour {
	private static ThreadTest Instance;
	//用来管理加载资源线程
	Dictionary<BundleThread, Thread> bundle; 
	Dictionary<VideoThread, Thread> video; 
	private ThreadTest(){
		
	}
	void Awake(){
		Instance = this;
	}
	public static ThreadTest GetInstance(){
		if (Instance == null) {
			Instance=(ThreadTest)FindObjectOfType(typeof(ThreadTest));
		}
		return Instance;
	}
	
	void Start () {
		bundle = new Dictionary<BundleThread, Thread>();
		video=new Dictionary<VideoThread, Thread>();
		
	}
	/// <summary>
	/// The thread only starts the download. WebClient then runs it asynchronously, and completion
	/// is reported through the done flag.
	/// </summary>
	public void LoadBundle(string _urls, string _localPath,Info info){
		BundleThread job = new BundleThread (_urls, _localPath,info);
		
		Thread thread = new Thread (job.DownLoad);
		thread.Start ();
		// The dictionaries are created in Start, so calls that come earlier find them null.
		bundle.Add (job, thread);
	}
	void Update () {
		if (bundle.Count > 0) {
			// Keys are copied first because entries cannot be removed from a dictionary while
			// enumerating it.
			BundleThread[] _key=new BundleThread[bundle.Count];
			bundle.Keys.CopyTo(_key,0);
			for(int i=0;i<bundle.Count;i++){
				if(bundle.ContainsKey(_key[i])){
				
				// done is set on a WebClient callback thread. The entry is removed here, on Unity's
				// main thread.
				if(_key[i].done){
					bundle[_key[i]].Abort();
					bundle.Remove(_key[i]);
					Debug.Log("guanbixiancheng");
				}
				}
			}
		}
		
		if (video.Count > 0) {
			VideoThread[] _key=new VideoThread[video.Count];
			video.Keys.CopyTo(_key,0);
			for(int i=0;i<video.Count;i++){
				if(video.ContainsKey(_key[i])){
					if(_key[i].done){
						video[_key[i]].Abort();
						video.Remove(_key[i]);
						Debug.Log("guanbixiancheng");
					}
				}
			}
		}

	}
	/// <summary>
	/// Same pattern as LoadBundle, for a video that starts once its file has been saved to
	/// _localPath.
	/// </summary>
	public void LoadVideo(string _urls, string _localPath, VideoPlayerBehaviour video ){
		VideoThread job = new VideoThread (_urls, _localPath,video);
		
		Thread thread = new Thread (job.DownLoad);
		thread.Start ();
		this.video.Add (job, thread);
	}
}
/// <summary>
/// 下载模型线程
/// </summary>
public class BundleThread{
	public string _url;
	public string _filePath;
	private DownLoadManager download;
	private Info info;
	/// <summary>
	/// Set on completion of any kind, so the thread is dropped whether or not the download worked.
	/// </summary>
	public bool done;//判断线程是否下载完成
	public BundleThread(string url,string filePath,Info info){
		_url = url;
		this._filePath = filePath;
		this.download = DownLoadManager.GetInstance();
		this.info = info;
		done = false;
		
	}
	public void DownLoad(){
		WebClient webclient = new WebClient ();
		webclient.DownloadProgressChanged += new DownloadProgressChangedEventHandler (c_DownloadProgressChanged);
		webclient.DownloadFileCompleted += new System.ComponentModel.AsyncCompletedEventHandler (c_AsyncCompletedEventHandler);
		// _url must be an absolute URI, since new Uri throws otherwise.
		webclient.DownloadFileAsync (new Uri (_url), _filePath);
	}

	void c_AsyncCompletedEventHandler(object sender,System.ComponentModel.AsyncCompletedEventArgs e)
	{
		// Runs on a WebClient thread. It only hands over the Info and sets flags for the main
		// thread to act on; a failed download is not handed over, and the file it left is removed.
		if (e.Error == null && !e.Cancelled) {
			download.finishedInfo=info;
			download.complte = true;
		} else {
			System.IO.File.Delete (_filePath);
		}
		done = true;
		UnityEngine.Debug.Log("xiaziawancheng");
	}
	void c_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
	{
		// ProgressPercentage ranges from 0 to 100.
		download.timejindu = e.ProgressPercentage;
		Debug.Log(e.ProgressPercentage);

	}
	void OnDestory(){
		_url = null;
		_filePath = null;
		download = null;

}
}
/// <summary>
/// 播放视频线程
/// </summary>
public class VideoThread{
	public string _url;
	public string _filePath;
	private VideoPlayerBehaviour _video;
	public bool done;//判断线程是否下载完成
	public VideoThread(string url,string filePath,VideoPlayerBehaviour video){
		_url = url;
		this._filePath = filePath;
		this._video = video;
		done = false;
		
	}
	public void DownLoad(){
		WebClient webclient = new WebClient ();
		webclient.DownloadProgressChanged += new DownloadProgressChangedEventHandler (c_DownloadProgressChanged);
		webclient.DownloadFileCompleted += new System.ComponentModel.AsyncCompletedEventHandler (c_AsyncCompletedEventHandler);
		webclient.DownloadFileAsync (new Uri (_url), _filePath);
	}
	
	void c_AsyncCompletedEventHandler(object sender,System.ComponentModel.AsyncCompletedEventArgs e)
	{
		// Playback is requested only through the startPlay flag, and only for a finished download.
		// No Unity call is made from this thread.
		if (e.Error == null && !e.Cancelled) {
			_video.startPlay=true;
		} else {
			System.IO.File.Delete (_filePath);
		}
		done = true;
		UnityEngine.Debug.Log("xiaziawancheng");
	}
	void c_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
	{
		Debug.Log(e.ProgressPercentage);
		
	}
	void OnDestory(){
		_url = null;
		_filePath = null;
		_video = null;
		
	}
}
