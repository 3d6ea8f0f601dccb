using UnityEngine;

public class fasongxiaoxi : MonoBehaviour {
	private CameraControl cameracontrol;
	// Use this for initialization
	void Start () {
		cameracontrol = CameraControl.GetInstance ();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	public void OnEnable(){
		// The first enable can run before Start and only fetches the instance.
		if(cameracontrol==null){
			cameracontrol = CameraControl.GetInstance ();
		}else
		cameracontrol.StopTrack ();
	}
	public void OnDisable(){
		// Assumes cameracontrol was set by OnEnable or Start.
		cameracontrol.WaitStartTrack();
	}
}
