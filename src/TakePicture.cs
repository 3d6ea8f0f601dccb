/*
 * Captures the whole screen as a JPEG, writes it to a fixed file path, and passes that path to one
 * of two static Communication calls, chosen by which public method started the capture.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class TakePicture : MonoBehaviour {
	private bool isWriting;
	private string MarksDirectory;
	public Camera camera1;
	private Rect rect;
	private AsyncOperation async_operation;
	public Communication communication;
	// Use this for initialization
	void Awake(){
		communication=GameObject.Find("Communication").GetComponent<Communication>();
	}
	void Start () {
		camera1 = Camera.main;
		
		MarksDirectory = Application.persistentDataPath;
	}

	public void TakePhto(){
	
		// The coroutine is started by its name string, so renaming take breaks this call without a
		// compile error.
		StartCoroutine ("take");
	}
	IEnumerator take()
	{
		// Waiting for end of frame lets ReadPixels copy the finished frame.
		yield return new WaitForEndOfFrame ();
		rect = new Rect(0, 0, Screen.width, Screen.height);
		Texture2D screenShot = new Texture2D((int)rect.width, (int)rect.height, TextureFormat.RGB24, false);
		screenShot.ReadPixels(rect,0,0);
		screenShot.Apply();
		
		byte[] bytes = screenShot.EncodeToJPG();
		
		
		// Only the encoded bytes are used after this, so the texture is released.
		Destroy (screenShot);
		
		string  imageName = "/image.jpg";
		// Both coroutines write this same file, so each capture replaces the last image.
		string path="/storage/emulated/0/GaldaTia/file"+imageName;

		System.IO.File.WriteAllBytes 
			(path,bytes);

		Debug.Log("截屏了一张图片:" + path);
		Communication._meTakePhtoSucess (path);

		
	}
	IEnumerator fenxtake()
	{
		yield return new WaitForEndOfFrame ();
		rect = new Rect(0, 0, Screen.width, Screen.height);
		Texture2D screenShot = new Texture2D((int)rect.width, (int)rect.height, TextureFormat.RGB24, false);
		screenShot.ReadPixels(rect,0,0);
		screenShot.Apply();
		
		byte[] bytes = screenShot.EncodeToJPG();
		
		
		Destroy (screenShot);

		string  imageName = "/image.jpg";
		string path="/storage/emulated/0/GaldaTia/file"+imageName;

		System.IO.File.WriteAllBytes 
			(path,bytes);
		
		Debug.Log("截屏了一张图片:" + path);
		Communication.fenxiang (path);
		
		
	}
	public void FenxiangTakePhto(){
		
		StartCoroutine ("fenxtake");
	}
}
