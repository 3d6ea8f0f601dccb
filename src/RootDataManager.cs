/*
 * Shared singleton holding lists of loaded asset bundles and objects.
 */
using System.Collections.Generic;
using UnityEngine;

//数据管理
public class RootDataManager : Singleton<RootDataManager> {

    public List<AssetBundle> assetbundle;
    public List<GameObject> assetobj = new List<GameObject>();
}
