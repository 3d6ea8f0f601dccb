using UnityEngine;
using System.Collections;
using EasyAR;

/// <summary>
/// 挂在CameraManager上，控制识别的开启和暂停，以及前后摄像头
/// </summary>
public class CameraControl : MonoBehaviour
{
	private static CameraControl Instance;
	/// <summary>
	/// EasyAR的识别器
	/// </summary>
	public ImageTrackerBehaviour imageTracker;
	/// <summary>
	/// 0 is the front camera, 1 the back camera.
	/// </summary>
	[HideInInspector]
	public int BackCamera = 1;
	/// <summary>
	/// 场景的灯光，前置摄像头时翻转
	/// </summary>
	public GameObject light;
	/// <summary>
	/// Seconds to wait before tracking starts again.
	/// </summary>
	public float waitTime = 0.5f;
	private RestXiaoJi restXiaoJi;

	private CameraControl(){}

	public static CameraControl GetInstance()
	{
		if (!Instance) {
			Instance = (CameraControl)FindObjectOfType (typeof(CameraControl));
		}
		return Instance;
	}

	void Awake () {
		Instance = this;
	}

	//暂停识别
	public void StopTrack()
	{
		StopAllCoroutines ();
		imageTracker.StopTrack ();
	}

	//等待一会再开启识别
	public void WaitStartTrack()
	{
		StartCoroutine (StartTrack ());
	}

	private IEnumerator StartTrack()
	{
		yield return new WaitForSeconds (waitTime);
		imageTracker.StartTrack ();
	}

	public void SetRestValue(RestXiaoJi rest)
	{
		restXiaoJi = rest;
	}
}
