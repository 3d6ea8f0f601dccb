using UnityEngine;
using cn.sharerec;

public class ShareRECControl : MonoBehaviour {
	private void Awake () {
		

	
	}
	private void Start (){
		
	}
	public void PlayVideo(){
		Debug.Log (ShareREC.IsAvailable ());
		// Recording starts only where ShareREC reports it is available. Otherwise the call does
		// nothing.
		if (ShareREC.IsAvailable ()) {
			Debug.Log ("playvdeio");
			ShareREC.StartRecorder();
			Debug.Log ("playvdeio-ok");
		}
	}
	public void StoreVideo(){
		
		// The stop handler is set before StopRecorder so that it is already attached when the
		// recorder reports it has stopped.
		ShareREC.OnRecorderStoppedHandler = new ShareREC.OnRecorderStopped (onStopped);
		ShareREC.StopRecorder();
		string path = "/storage/emulated/0/GaldaTia/file";
		Communication._meRecordSucess (path);
	}

	/// <summary>
	/// Runs after recording stops. It attaches the share-menu and return callbacks and adds a
	/// custom share platform.
	/// </summary>
	private void onStopped ()
	{
		// good to share!
		// set callback for OnReturnFromShare
		ShareREC.OnReturnFromShareHandler = new ShareREC.OnReturnFromShare (OnReturned);
		// set callback for shareMenu item selected
		ShareREC.OnPlatformSelectedHandler = new ShareREC.OnPlatformSelected (OnPlatformSelected);
		// we can add custom platform for share video
		ShareREC.AddCustomPlatform ("CustomPlatform");
	}

	private void OnReturned ()
	{
		Debug.Log("============== I am BACK!!!!");
	}

	private void OnPlatformSelected ( string name, MP4 mp4)
	{
		// get selected platform name.
		Debug.Log("menu \"" + name + "\" is selected");
		// get the absolute path of last record 
		Debug.Log("video path:" + mp4.getLocalPath());
	}


}
