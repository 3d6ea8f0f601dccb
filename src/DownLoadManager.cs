/*
 * Loads asset bundles for AR image targets and downloads video files, showing progress in a UI
 * text. If a bundle's local file exists, the Load coroutine reads it straight from disk. Otherwise
 * the request goes to ThreadTest.LoadBundle, and Load starts on a later frame in which complte is
 * true and finishedInfo holds the request. Load hands the loaded GameObject asset to BundleManager
 * and reports the outcome to Android through Communication. Update also forces a garbage
 * collection about every ten seconds and redraws the progress text.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine.UI;
using EasyAR;

/// <summary>
/// Holds one bundle request: the name used to build the download address, the image target, the
/// local bundle path and the asset name inside the bundle.
/// </summary>
public class Info
{
	public string name;
	public GameObject obj;
	public string url;
	public string bundleName;
	public Info(string name,GameObject obj,string url,string bundleName)
	{
		this.name = name;
		this.obj = obj;
		this.bundleName = bundleName;
		this.url = url;
	}
}

public class DownLoadManager : MonoBehaviour
{

	private Communication comm;
	private BundleManager bundleManage;
	[HideInInspector]
	public Transform jindu;
	[HideInInspector]
	public bool ShowUI;
	private static DownLoadManager Instance;

	public GameObject CurrentImageTarget;

	private float time = 0;
	private bool loadbundle;
	private bool loadvideo;
	private ThreadTest thread;
	/// <summary>
	/// Every Load shares this single field, so the progress shown is that of the most recently
	/// started bundle read.
	/// </summary>
	private AssetBundleCreateRequest bundleRequest;
	/// <summary>
	/// Stores one coroutine per image target so StopDownBundle can stop that target's load.
	/// Starting again for the same GameObject replaces the entry.
	/// </summary>
	private Dictionary<GameObject, Coroutine> loads = new Dictionary<GameObject, Coroutine> ();

	/// <summary>
	/// When positive, this value is shown as-is, e.g. 37.5 displays as "37.5%"; Load resets it to
	/// 0.
	/// </summary>
	[HideInInspector]
	public float timejindu;
	/// <summary>
	/// Update polls this flag. When it is true, finishedInfo goes to startdown and the flag is
	/// cleared in the same frame.
	/// </summary>
	[HideInInspector]
	public bool complte;
	[HideInInspector]
	public Info finishedInfo;

	public string SeverUrl;

	private WWW www;

	private DownLoadManager(){}

	public static DownLoadManager GetInstance()
	{
		if (!Instance) {
			Instance = (DownLoadManager)FindObjectOfType (typeof(DownLoadManager));
		}
		return Instance;
	}

	void Awake () {
		Instance = this;
	}

	// Use this for initialization
	void Start () {
		comm = Communication.GetInstance ();
		bundleManage = BundleManager.GetInstance ();
		// The text is the first child of the first child of UIManager/UI1, and its parent is the
		// panel that is shown and hidden throughout.
		jindu = GameObject.Find ("UIManager/UI1").transform.GetChild (0).GetChild (0);
		if (jindu == null) {
			Debug.Log ("--------------------------------------------");
		}
		jindu.transform.parent.gameObject.SetActive (ShowUI);
		thread = ThreadTest.GetInstance ();
		bundleRequest = null;
		finishedInfo = null;
		timejindu = 0;
		www = null;
	}

	// Update is called once per frame
	void Update () {

		time += Time.deltaTime;
		// At 60 fps the counter passes 10 after roughly 601 frames, triggers a collection and
		// restarts from 0.
		if (time > 10) {
			System.GC.Collect ();
			time = 0;
		}
		if (complte) {
			startdown (finishedInfo);
			complte = false;
		}
		loading ();
	}

	void loading()
	{
		//bundle加载
		if (bundleManage.loading.activeSelf) {
			jindu.transform.parent.gameObject.SetActive (false);
			ShowUI = false;
			timejindu = 0;
		} else if (www!=null && !www.isDone) {
			if (!ShowUI) {
				jindu.transform.parent.gameObject.SetActive (true);
				ShowUI = true;
			}
			// A progress of 0.456 becomes (int)45.6 = 45, shown as "45%", because the cast
			// truncates rather than rounds.
			int a = (int)(www.progress * 100);
			jindu.GetComponent<Text> ().text = a + "%";
		} else if (timejindu >0) {
			if (!ShowUI) {
				jindu.transform.parent.gameObject.SetActive (true);
				ShowUI = true;
			}
			jindu.GetComponent<Text>().text = timejindu + "%";
		}else if(!bundleManage.loading.activeSelf && timejindu == 0 && (bundleRequest!=null && !bundleRequest.isDone)){
			if (!ShowUI) {
				jindu.transform.parent.gameObject.SetActive (true);
				ShowUI = true;
			}
			int a = (int)(bundleRequest.progress * 100);
			jindu.GetComponent<Text>().text = a + "%";
		}
	}

	public void StartDownBundle(string name,GameObject gameObj,string url,string bundleName)
	{
		Debug.Log("******hello World*****"+url);
		// A file at url means the bundle is already on disk. Otherwise the download address is
		// built from name, e.g. "cup" gives .../cup.bundle, and ThreadTest receives url along with
		// the Info.
		if(File.Exists(url)){
			loads[gameObj] = StartCoroutine (Load(name,gameObj,url,bundleName));
			Debug.Log("you~~~~~~");
		} else{
			string downUrl = "http://downloads.example/" + name+".bundle";
			Info info = new Info (name, gameObj, url, bundleName);
			thread.LoadBundle (downUrl,url, info);
			Debug.Log ("wu~~~~~~");
		}
	}

	public void startdown(Info info)
	{
		if (info != null) {
			// Load starts only if the target is still active. finishedInfo is cleared either way,
			// so a result for an inactive target is dropped.
			if (info.obj.activeSelf) {
				loads[info.obj] = StartCoroutine (Load (info.name, info.obj, info.url, info.bundleName));
			}
			finishedInfo = null;
		}
	}

	public void OnDestroy()
	{
		comm = null;
		bundleManage = null;
		jindu = null;
		ShowUI = false;
		Instance = null;
		time = 0;
		StopAllCoroutines();
	}

	/*
	 * web：是否是从网上下载
	 */
	public void StartDownVideo(string url,string filePath,VideoPlayerBehaviour video,bool web=true)
	{
		StartCoroutine(DoLoad(url,filePath,video,web));
	}

	public void StopDownBundle(string name,GameObject gameObj,string url,string bundleName)
	{
		if (loads.ContainsKey (gameObj)) {
			StopCoroutine (loads[gameObj]);
		}
		ShowUI = false;
		jindu.transform.parent.gameObject.SetActive (ShowUI);
	}

	public void StopDownVideo(string url,string filePath,VideoPlayerBehaviour video,bool web=true)
	{
		ShowUI = false;
		jindu.transform.parent.gameObject.SetActive (ShowUI);
	}

	#region Coroutine
	private IEnumerator DoLoad(string url,string filePath,VideoPlayerBehaviour video,bool web=true)
	{
		Resources.UnloadUnusedAssets();
		Debug.Log(@"videoUrl:"+url);
		www = new WWW(url);

		yield return www;

		if (www.error != null && www.error != "")
		{
			ShowUI = false;
			jindu.transform.parent.gameObject.SetActive (ShowUI);
			www.Dispose();
			www = null;
			yield break;
		}


		if (web)
		{
			Debug.LogError("SAVING DOWNLOAD  " + www.url + " to " + filePath);
			// The whole response is held in memory and written in one call, replacing any existing
			// file at filePath.
			File.WriteAllBytes(filePath,www.bytes);
			Debug.LogError("SAVING DONE  " + www.url + " to " + filePath);
			ShowUI = false;
			jindu.transform.parent.gameObject.SetActive (ShowUI);
			www.Dispose();
			www = null;
			if(video!=null)
			{
				video.Open();
			}
		}
		else
		{
			Debug.Log("SUCCESS CACHE LOAD OF " + www.url);
		}	}

	private IEnumerator Load(string name,GameObject gameObj,string url,string bundleName) {

		Resources.UnloadUnusedAssets();
		Debug.Log (url);
		bundleRequest = AssetBundle.LoadFromFileAsync (url);
		yield return bundleRequest;
		if (bundleRequest.isDone && bundleRequest.assetBundle != null) {
			timejindu = 0;
			if (jindu.transform.parent.gameObject.activeSelf) {
				jindu.transform.parent.gameObject.SetActive (false);
			}
			if (gameObj.activeSelf) {
				// Showing BundleManager's loading object makes loading() hide the progress panel
				// on the following frames while the asset loads.
				bundleManage.loading.SetActive (true);
			}
			bundleManage.pushName (gameObj.name);
			AssetBundleRequest request = bundleRequest.assetBundle.LoadAssetAsync (bundleName, typeof(GameObject));
			Debug.Log (bundleName);
			while (!request.isDone) {
				yield return null;
			}
			Debug.Log ("+++++++++++++++++++gameObj: " + gameObj);
			CurrentImageTarget = gameObj;
			//是否存在EasyImageTargetBehaviour
			EasyImageTargetBehaviour targetBehaviour = gameObj.GetComponent<EasyImageTargetBehaviour> ();
			if (!targetBehaviour) {
				Debug.Log ("faild~~~~~~~~~~~");
				// Unload(false) releases the bundle but keeps any assets already loaded from it.
				bundleRequest.assetBundle.Unload (false);
				Communication.LoadFaile ("faile");
			} else {
				ShowUI = false;
				jindu.transform.parent.gameObject.SetActive (false);
				bundleManage.pushObject (gameObj, request.asset, bundleRequest);
				Resources.UnloadUnusedAssets ();
				System.GC.Collect ();
				Communication.LoadSucess ("OK");
			}
		} else{
			Debug.LogError ("shibai~~~~~~~~");
		}
	}
	#endregion
}
