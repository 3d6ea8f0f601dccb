/*
 * Turns the main camera with the device gyroscope when one is present. Start enables the gyro and
 * picks a fixed base rotation from the screen orientation. Each Update writes the gyro-derived
 * rotation into a hidden DummyCamera object. LateUpdate then moves the real camera part of the way
 * toward that object, which smooths the motion.
 */
using UnityEngine;

public class GyroAvailable : MonoBehaviour {
	
	private bool m_GyroAvailable = false;
	private Camera m_ARCamera;
	private Quaternion m_CalibrationRot;
	private Quaternion m_FixedRot;
	private GameObject m_DummyCamera;
	
	/// <summary>
	/// A 180-degree turn about the z axis, applied after the gyro attitude.
	/// </summary>
	private Quaternion m_RightToLeftRot = new Quaternion(0f, 0f, 1f, 0f);
	
	private bool m_IsBackCamera = true;
	private ScreenOrientation m_CurOrientation = ScreenOrientation.Portrait;
	
	void Start()
	{
		m_ARCamera = Camera.main;
		
		m_DummyCamera = new GameObject("DummyCamera");
		
		CheckGyroSupport();
	}
	
	void Update()
	{
		if (m_GyroAvailable)
		{
			CalculateTargetRotationWithModel(m_DummyCamera.transform);
		}
	}
	
	void LateUpdate()
	{
		if (m_GyroAvailable)
		{
			CheckOrientation();
			
			// Each frame covers roughly 15% of the remaining gap, e.g. a 10-degree offset shrinks
			// to about 8.5 degrees after one frame, so the speed depends on frame rate. This class
			// never moves the dummy's position, so the camera is pulled toward where the dummy was
			// created.
			m_ARCamera.transform.position = Vector3.Lerp(m_ARCamera.transform.position, m_DummyCamera.transform.position, 0.15f);
			m_ARCamera.transform.rotation = Quaternion.Lerp(m_ARCamera.transform.rotation, m_DummyCamera.transform.rotation, 0.15f);
		}
	}
	
	private void CalculateTargetRotationWithModel(Transform target)
	{
		if (m_IsBackCamera)
		{
			target.transform.rotation = m_FixedRot * (Input.gyro.attitude * m_RightToLeftRot);
		}
		else
		{
			target.transform.rotation	= m_FixedRot * (Input.gyro.attitude * m_RightToLeftRot);
			// For a front camera, the forward axis is reversed while up is kept, which mirrors the
			// view direction.
			Vector3 reflectVec = -target.transform.forward;
			target.transform.rotation = Quaternion.LookRotation(reflectVec, target.transform.up);
		}
	}
	
	private void CheckOrientation()
	{
		// When gravity lies mostly along z, the device is near flat, so the last orientation is
		// kept.
		if (Mathf.Abs(Input.gyro.gravity.z) > 0.9f)
		{
			return;
		}
		
		ScreenOrientation tmpOri = ScreenOrientation.Unknown;
		// For example, gravity (0.2, -0.95, 0.1) has y dominant and negative, which gives Portrait
		// for the back camera.
		if (Mathf.Abs(Input.gyro.gravity.x) > Mathf.Abs(Input.gyro.gravity.y))
		{
			if (Input.gyro.gravity.x > 0)
			{
				tmpOri = ScreenOrientation.LandscapeRight;
			}
			else
			{
				tmpOri = ScreenOrientation.LandscapeLeft;
			}
		}
		else
		{
			if (Input.gyro.gravity.y > 0)
			{
				tmpOri = m_IsBackCamera ? ScreenOrientation.PortraitUpsideDown : ScreenOrientation.Portrait;
			}
			else
			{
				tmpOri = m_IsBackCamera ? ScreenOrientation.Portrait : ScreenOrientation.PortraitUpsideDown;
			}
		}
		
		m_CurOrientation = tmpOri;
	}
	
	private bool CheckGyroSupport()
	{
		m_GyroAvailable = SystemInfo.supportsGyroscope;
		if (m_GyroAvailable)
		{
			Input.gyro.enabled = true;
			SetupFixedRot();
		}
		
		return m_GyroAvailable;
	}
	
	private void SetupFixedRot()
	{
		switch (Screen.orientation)
		{
			// Every case keeps a 90-degree x tilt and differs only in yaw. Unknown and any other
			// value fall back to the Portrait rotation.
			case ScreenOrientation.LandscapeLeft:
				m_FixedRot = Quaternion.Euler(90f, 90f, 0f);
				break;
			case ScreenOrientation.LandscapeRight:
				m_FixedRot = Quaternion.Euler(90f, 270f, 0f);
				break;
			case ScreenOrientation.Portrait:
				m_FixedRot = Quaternion.Euler(90f, 180f, 0f);
				break;
			case ScreenOrientation.PortraitUpsideDown:
				m_FixedRot = Quaternion.Euler(90f, 0f, 0f);
				break;
			case ScreenOrientation.Unknown:
				m_FixedRot = Quaternion.Euler(90f, 180f, 0f);
				break;
			default:
				m_FixedRot = Quaternion.Euler(90f, 180f, 0f);
				break;
		}
	}
}
