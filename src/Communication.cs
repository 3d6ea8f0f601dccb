/*
 * Sends one-way notifications from Unity to the Android host. Each public static method opens the
 * ConnectUnityToAndroid Java class through AndroidJavaClass, calls one of its static methods by
 * name, and disposes the class handle when its using block ends. The component also keeps a static
 * Instance for lookup. Its Start sends the unityStarted notification, so Android hears from Unity
 * once this component starts. The methods differ only in the Java method name and in what they
 * pass: nothing, a caller-supplied string, or a single empty string. None of them return a value.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class Communication : MonoBehaviour
{
 	[DllImport("androidplugin",EntryPoint = "unityStarted")]private static extern void unityStarted();
	[DllImport("androidplugin", EntryPoint = "scanSucess")]private static extern void scanSucess();
	[DllImport("androidplugin", EntryPoint = "takePhotosSucess")]private static extern void takePhotosSucess(string path);
	[DllImport("androidplugin", EntryPoint = "recordSucess")]private static extern void recordSucess(string path);
	[DllImport ("androidplugin", EntryPoint = "OnFoundSucess")]private static extern void OnFoundSucess(string path);
	[DllImport ("androidplugin", EntryPoint = "DownLoadFaile")]private static extern void DownLoadFaile(string path);
	[DllImport ("androidplugin", EntryPoint = "DownLoadSucess")]private static extern void DownLoadSucess(string path);
	[DllImport ("androidplugin", EntryPoint = "LoadGame")]private static extern void LoadGame(string path);
	[DllImport ("androidplugin", EntryPoint = "fx")]	private static extern void fx(string path);
	[DllImport ("androidplugin", EntryPoint = "xiaojiji")]private static extern void xiaojiji();
	[DllImport ("androidplugin", EntryPoint = "OpenVideo")]private static extern void OpenVideo();
	[DllImport ("androidplugin", EntryPoint = "isVideo")]private static extern void isVideo();
	[DllImport ("androidplugin", EntryPoint = "ismodel")]private static extern void ismodel();
	[DllImport ("androidplugin", EntryPoint = "openf")]private static extern void openf();
	[DllImport ("androidplugin", EntryPoint = "nosiji")]private static extern void nosiji();
	[DllImport ("androidplugin", EntryPoint = "PlayVideo")]private static extern void PlayVideo();
	[DllImport ("androidplugin", EntryPoint = "PlaySound")]private static extern void PlaySound();
	[DllImport ("androidplugin", EntryPoint = "StopSound")]private static extern void StopSound();
	[DllImport ("androidplugin", EntryPoint = "loading")]private static extern void loading();
	[DllImport ("androidplugin", EntryPoint = "unloading")]private static extern void unloading();
	[DllImport ("androidplugin", EntryPoint = "RePlayerSec")]private static extern void RePlayerSec();
	[DllImport ("androidplugin", EntryPoint = "RePlayerFl")]private static extern void RePlayerFl();

	/// <summary>
	/// Awake sets this to the most recently woken instance; otherwise GetInstance fills it lazily.
	/// </summary>
	private static Communication Instance;
	/// <summary>
	/// The constructor is private, but Unity still creates the component itself when it is added to
	/// a GameObject.
	/// </summary>
	private Communication(){}

	/// <summary>
	/// Returns the cached Instance, or searches the scene with FindObjectOfType when it is null.
	/// The result is null if no active Communication exists.
	/// </summary>
	public static Communication GetInstance()
	{
		if (null == Instance)
		{
			Instance = (Communication)FindObjectOfType(typeof(Communication));
		}
		return Instance;
	}
		
	/// <summary>
	/// Awake runs before Start, so a GetInstance call from another component's Start finds this
	/// object without a search. A second Communication would overwrite the field.
	/// </summary>
	void Awake ()
	{
		Instance = this;
	}

	/// <summary>
	/// Sends the unityStarted notification once, before this component's first Update.
	/// </summary>
	public void Start()
	{
		_meUnityStarted ();
	}

	public static void m_RePlayerSec(){
		// Each call builds and disposes its own AndroidJavaClass, so no Java handle is kept
		// between calls and the class is looked up again every time.
		using (AndroidJavaClass jc = new AndroidJavaClass("com.jaltetro.sp.galdatiaAR.ConnectUnityToAndroid")) {
			jc.CallStatic ("RePlayerSec");
		}
	}

	public static void m_RePlayerFl(){
		using (AndroidJavaClass jc = new AndroidJavaClass("com.jaltetro.sp.galdatiaAR.ConnectUnityToAndroid")) {
			jc.CallStatic ("RePlayerFl");
		}
	}

	public static void m_loading()
	{
		using (AndroidJavaClass jc = new AndroidJavaClass("com.jaltetro.sp.galdatiaAR.ConnectUnityToAndroid")) {
			jc.CallStatic ("loading");
		}
	}

	public static void m_unloading()
	{
		using (AndroidJavaClass jc = new AndroidJavaClass("com.jaltetro.sp.galdatiaAR.ConnectUnityToAndroid")) {
			jc.CallStatic ("unloading");
		}
	}

	public static void m_PlaySound(){
		using (AndroidJavaClass jc = new AndroidJavaClass("com.jaltetro.sp.galdatiaAR.ConnectUnityToAndroid")) {
			jc.CallStatic ("PlaySound");
		}
	}

	public static void m_StopSound(){
		using (AndroidJavaClass jc = new AndroidJavaClass("com.jaltetro.sp.galdatiaAR.ConnectUnityToAndroid")) {
			jc.CallStatic ("StopSound");
		}
	}
		
	public static void m_nosiji(){
		using (AndroidJavaClass jc = new AndroidJavaClass("com.jaltetro.sp.galdatiaAR.ConnectUnityToAndroid")) {
			jc.CallStatic ("nosiji");
		}
	}

	public static void m_PlayVideo()
	{
		using (AndroidJavaClass jc = new AndroidJavaClass("com.jaltetro.sp.galdatiaAR.ConnectUnityToAndroid")) {
			// The m_ methods pass no arguments, so the Java side must expose parameterless static
			// methods with these names.
			jc.CallStatic ("PlayVideo");
		}
	}

	//unity启动成功通知安卓
	public static void _meUnityStarted()
	{
		Debug.LogError ("aaaaaaaaaaaaaaaaa");
		using(AndroidJavaClass jc = new AndroidJavaClass("com.jaltetro.sp.galdatiaAR.ConnectUnityToAndroid")){
			jc.CallStatic ("unityStarted");
		}
	}

	//扫描成功通知android
	public static void _meScanSucess(){
		using (AndroidJavaClass jc = new AndroidJavaClass("com.jaltetro.sp.galdatiaAR.ConnectUnityToAndroid")) {
			jc.CallStatic ("scanSucess");
		}
	}

	//图片截图成功通知安卓
	public static void _meTakePhtoSucess(string path){
		using (AndroidJavaClass jc = new AndroidJavaClass("com.jaltetro.sp.galdatiaAR.ConnectUnityToAndroid")) {
			// The path is wrapped in a one-element argument array, so the Java method is called
			// with a single string.
			jc.CallStatic ("takePhotosSucess",new object[]{path});
		}
	}

	//视频截图成功通知安卓
	public static void _meRecordSucess(string path){
		using (AndroidJavaClass jc = new AndroidJavaClass("com.jaltetro.sp.galdatiaAR.ConnectUnityToAndroid")) {
			jc.CallStatic ("recordSucess",new object[]{path});
		}
	}

	//资源打开失败
	public static void Openfaile()
	{
		using (AndroidJavaClass jc = new AndroidJavaClass("com.jaltetro.sp.galdatiaAR.ConnectUnityToAndroid")) {
			// Passes one empty string even though no data is sent, so openf is called with a
			// one-string signature. The same holds for ismodel, isVideo, OpenVideo and xiaojiji
			// below.
			jc.CallStatic ("openf",new object[]{ "" });
		}
	}
	//是3D模型
	public static void Ismodel()
	{
		using (AndroidJavaClass jc = new AndroidJavaClass("com.jaltetro.sp.galdatiaAR.ConnectUnityToAndroid")) {
			jc.CallStatic ("ismodel",new object[]{ "" });
		}
	}

	//是视频文件
	public static void Isvideo(){
		using (AndroidJavaClass jc = new AndroidJavaClass("com.jaltetro.sp.galdatiaAR.ConnectUnityToAndroid")) {
			jc.CallStatic ("isVideo",new object[]{ "" });
		}
	}

	//视频控制器出现
	public static void OpenSucc()
	{
		using (AndroidJavaClass jc = new AndroidJavaClass("com.jaltetro.sp.galdatiaAR.ConnectUnityToAndroid")) {
			jc.CallStatic ("OpenVideo",new object[]{ "" });
		}
	}
	//截屏倒计时完成
	public static void xiaojj()
	{
		using (AndroidJavaClass jc = new AndroidJavaClass("com.jaltetro.sp.galdatiaAR.ConnectUnityToAndroid")) {
			jc.CallStatic ("xiaojiji",new object[]{ "" });
		}
	}

	//截图分享
	public static void fenxiang(string path)
	{
		using (AndroidJavaClass jc = new AndroidJavaClass("com.jaltetro.sp.galdatiaAR.ConnectUnityToAndroid")) {
			// Forwards the caller's path unchanged to the Java fx method.
			jc.CallStatic ("fx",new object[]{ path });
		}
	}
	//加载失败
	public static void LoadFaile(string path)
	{
		using (AndroidJavaClass jc = new AndroidJavaClass("com.jaltetro.sp.galdatiaAR.ConnectUnityToAndroid")) {
			// DownLoadManager passes the literal "faile" here when the loaded target has no
			// EasyImageTargetBehaviour; the value is forwarded unchanged.
			jc.CallStatic ("DownLoadFaile",new object[]{ path });
		}
	}
	//加载成功
	public static void LoadSucess(string path)
	{
		using (AndroidJavaClass jc = new AndroidJavaClass("com.jaltetro.sp.galdatiaAR.ConnectUnityToAndroid")) {
			// DownLoadManager passes "OK" here after a loaded asset has been handed to
			// BundleManager.
			jc.CallStatic ("DownLoadSucess",new object[]{ path });
		}
	}

	//加载游戏场景
	public static void Loadgame(string path)
	{
		using (AndroidJavaClass jc = new AndroidJavaClass("com.jaltetro.sp.galdatiaAR.ConnectUnityToAndroid")) {
			jc.CallStatic ("LoadGame",new object[]{ path });
		}
	}

	//扫描到目标物
	public static void FoundSucess(string path)
	{
		using(AndroidJavaClass jc = new AndroidJavaClass("com.jaltetro.sp.galdatiaAR.ConnectUnityToAndroid")){
			jc.CallStatic("OnFoundSucess",new object[]{ path});
		}
	}
}
