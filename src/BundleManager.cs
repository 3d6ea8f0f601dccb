/*
 * Keeps one scene instance reachable through GetInstance and tracks the names of targets still
 * loading. When a bundle's asset arrives, it clones the asset under the target, records the bundle
 * and the clone in RootDataManager, and hides the loading prompt.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 把加载好的资源放到识别目标上
/// </summary>
public class BundleManager : MonoBehaviour
{
	private static BundleManager Instance;
	/// <summary>
	/// 加载中的提示
	/// </summary>
	public GameObject loading;
	/// <summary>
	/// 当前识别到的目标
	/// </summary>
	[HideInInspector]
	public GameObject curObj;
	/// <summary>
	/// 正在加载的目标名字
	/// </summary>
	private List<string> names = new List<string>();

	private BundleManager(){}

	public static BundleManager GetInstance()
	{
		if (!Instance) {
			Instance = (BundleManager)FindObjectOfType (typeof(BundleManager));
		}
		return Instance;
	}

	void Awake () {
		Instance = this;
	}

	public void setCurObj(GameObject obj)
	{
		curObj = obj;
	}

	public void pushName(string name)
	{
		names.Add (name);
	}

	//资源加载完成，放到目标下面
	public void pushObject(GameObject target, Object asset, AssetBundleCreateRequest request)
	{
		GameObject obj = Instantiate (asset) as GameObject;
		obj.transform.SetParent (target.transform, false);
		RootDataManager data = Singleton<RootDataManager>.Instance;
		if (data.assetbundle == null) {
			data.assetbundle = new List<AssetBundle> ();
		}
		data.assetbundle.Add (request.assetBundle);
		data.assetobj.Add (obj);
		// Remove drops only the first matching entry, so a name pushed twice stays listed once.
		// The prompt is hidden whatever names remain.
		names.Remove (target.name);
		loading.SetActive (false);
	}
}
