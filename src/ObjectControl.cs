/*
 * Drives content loading for one image target. Start classifies the target by its object name, and
 * every Update calls LoadBundle and checks the screen orientation. LoadBundle starts one load per
 * enable cycle while the target has no children: video targets get a player prefab parented under
 * them, and every type starts a bundle download. Once children exist, one success message is sent
 * through Communication. OnEnable and OnDisable reset the isDown and fasong flags so that losing
 * and regaining the target retries a load that produced no children, and LoadFaild reuses OnEnable
 * for that reset.
 */
using System;
using UnityEngine;
using EasyAR;

/// <summary>
/// 挂在目标物体上的脚本，控制模型加载
/// </summary>
public class ObjectControl : MonoBehaviour
{
    // 当识别上目标，就加载模型，当识别丢失，停止加载模型
    // 加载模型的时候，一个状态是正在加载的状态，另一种状态是加载完成的状态。
    // 挂在目标物体上的脚本
    #region Data
    /// <summary>
    /// 目标对象的获取
    /// </summary>
    private EasyImageTargetBehaviour targetBehaviour;
    /// <summary>
    /// 相机脚本
    /// </summary>
    private CameraControl camer;
    /// <summary>
    /// 和外界通信的脚本
    /// </summary>
    private Communication comm;
    /// <summary>
    /// 控制模型的加载
    /// </summary>
    private bool isComplete = false;
    /// <summary>
    /// 模型的名字，根据他来获取对应的资源
    /// </summary>
    [HideInInspector]
    public string name = string.Empty;
    /// <summary>
    /// 存当前bundle的类型
    /// </summary>
    [HideInInspector]
    public BundleType bundleType;
    /// <summary>
    /// json的数据
    /// </summary>
    [HideInInspector]
    public My_JsonData jsonData = null;

    private bool ShowUI = false;

    /// <summary>
    /// 选择路径
    /// </summary>
    [HideInInspector]
    public string spPath = null;

    /// <summary>
    /// 控制是否加载模型
    /// </summary>
    [HideInInspector]
    public bool isReady = false;
    /// <summary>
    /// 控制只发送一次消息
    /// </summary>
    private bool fasong = false;
    /// <summary>
    /// 加载下载
    /// </summary>
    private BundleManager bundleManage;
    /// <summary>
    /// Shared download singleton, which is passed this gameObject with each bundle request.
    /// </summary>
    private DownLoadManager download;

    private GameObject augmenter = null;
    /// <summary>
    /// Found by the path root/ARCamera in Start; setState moves it only for targets whose name
    /// starts with siji.
    /// </summary>
    private GameObject arCamera = null;
    /// <summary>
    /// Last orientation applied by setState.
    /// </summary>
    private ScreenOrientation state;
    /// <summary>
    /// True while a load may begin; LoadBundle clears it when a load starts, and enable or disable
    /// set it back only if the target still has no children.
    /// </summary>
    private bool isDown = true;
    #endregion

    #region Function
    // Use this for initialization
    void     Start()
    {
        bundleManage = BundleManager.GetInstance();
        targetBehaviour = transform.GetComponent<EasyImageTargetBehaviour>();
        download = DownLoadManager.GetInstance();
        comm = Communication.GetInstance();
        camer = CameraControl.GetInstance();
        augmenter = GameObject.Find("Augmenter");
        // The name prefix picks the load path: ptvideo gives a normal video, tmvideo a transparent
        // side-by-side video, and any other name a plain bundle.
        if (transform.name.StartsWith("ptvideo"))
        {
            bundleType = BundleType.VIDEO_Normal;
        }
        else if (transform.name.StartsWith("tmvideo"))
        {
            bundleType = BundleType.VIDEO_TransparentSideBySide;
        }
        else
        {
            bundleType = BundleType.NONE;
        }
        arCamera = GameObject.Find("root/ARCamera");
        // Applies the starting orientation, so arCamera must already be found on the line above.
        setState(Screen.orientation);

    }

    /// <summary>
    /// 加载模型
    /// </summary>
    private void LoadBundle()
    {
        // Children count as loaded content, so a target that already holds content never starts
        // another download.
        if (transform.childCount == 0 && isDown == true && isComplete == false)//当目标物体的子物体等于0才启动加载模型
        {
            // Cleared first so that later frames skip this branch while the download runs.
            isDown = false;
            switch (bundleType)
            {
                case BundleType.VIDEO_Normal:
                    {

                        #region 加载视频
                        GameObject videObj = null; 
                        // A Resources prefab named exactly like the target is used when one
                        // exists; otherwise ptPlane is the fallback.
                        GameObject obj = Resources.Load(transform.name) as GameObject;
                        if (obj != null)
                        {
                            videObj = Instantiate(obj);
                        }
                        if (videObj==null)
                        {
                            videObj = Instantiate(Resources.Load("ptPlane") as GameObject);
                        }
                        // Parenting makes childCount nonzero, so the next frame takes the success
                        // branch below.
                        videObj.transform.parent = transform;
                        videObj.transform.localRotation = Quaternion.identity;
                        SetVideoNormal(videObj.GetComponent<VideoPlayerBehaviour>(), transform.name);

                        // The third dash-separated part names the bundle, so the name needs at
                        // least two dashes or the indexing throws. For example, ptvideo-a-b gives
                        // b, the file bAndroid and the path persistentDataPath/bAndroid.bundle.
                        string downName = transform.name.Split('-')[2];
                        string filename = downName + "Android";
                        string loadUrl = Application.persistentDataPath + "/" + filename + ".bundle";
                        download.StartDownBundle(filename, gameObject, loadUrl, downName);
                        Communication.Isvideo();
                        #endregion
                        break;
                    }
                // Same steps as the normal video case, with tmPlane as the fallback prefab.
                case BundleType.VIDEO_TransparentSideBySide:
                    {
                        #region 加载视频
                        GameObject tmvideoObj = null;
                        GameObject tmobj = Resources.Load(transform.name) as GameObject;
                        if (tmobj != null)
                        {
                            tmvideoObj = Instantiate(tmobj);
                        }
                        if (tmvideoObj == null)
                        {
                            tmvideoObj = Instantiate(Resources.Load("tmPlane") as GameObject);
                        }
                        tmvideoObj.transform.parent = transform;
                        tmvideoObj.transform.localRotation = Quaternion.identity;
                        SetVideoNormal(tmvideoObj.GetComponent<VideoPlayerBehaviour>(), transform.name);
                        string downName = transform.name.Split('-')[2];
                        string filename = downName + "Android";
                        string loadUrl = Application.persistentDataPath + "/" + filename + ".bundle";
                        download.StartDownBundle(filename, gameObject, loadUrl, downName);
                        Communication.Isvideo();
                        #endregion
                        break;
                    }

                case BundleType.NONE:
                    {
                        // Plain targets use their whole name, so a target named cube loads
                        // cubeAndroid.bundle from persistentDataPath.
                        string filename = transform.name + "Android";
                        string loadUrl = Application.persistentDataPath + "/" + filename + ".bundle";
                        download.StartDownBundle(filename, gameObject, loadUrl, transform.name);
                        Communication.Ismodel();
                        break;
                    }
            }
        }
        else if (transform.childCount > 0 && fasong == false)
        {
            //下载完成
            fasong = true;
            // Sent once per enable cycle; OnDisable clears fasong, so the message is sent again
            // after the target reappears.
            Communication.LoadSucess("ok");
        }
    }

    /// <summary>
    /// 设置普通视频的相关属性
    /// </summary>
    /// <param name="videoPlayer"></param>
    private void SetVideoNormal(VideoPlayerBehaviour videoPlayer, string name, VideoPlayer.VideoType type = VideoPlayer.VideoType.Normal)
    {
        // Builds a file URL ending in /name.mp4 under persistentDataPath, the same file LoadMP4
        // writes, with Storage set to Absolute to match a full path.
        string path = "file:///" + Application.persistentDataPath + "/" + name  + ".mp4";
        videoPlayer.Path = path;
        videoPlayer.VideoScaleMode = VideoPlayerBehaviour.ScaleMode.FullWidth;
        videoPlayer.VideoScaleFactorBase = 0.01f;
        videoPlayer.OpenWhenStart = true;
        videoPlayer.EnableAutoPlay = true;
        videoPlayer.Storage = StorageType.Absolute;

    }

    /// <summary>
    /// 失败下载后调用
    /// </summary>
    public void LoadFaild()
    {
        // OnEnable resets the flags when no child was created, so the next Update starts the
        // download again; it also re-registers this target with BundleManager.
        OnEnable();
        Communication.LoadFaile("faile");
    }

    public void LoadMP4(VideoPlayerBehaviour videoPlayer)
    {
        string downName = "http://videos.example/" + transform.name + ".mp4";
        // Saved under persistentDataPath with the target name, which is the path SetVideoNormal
        // gives the player.
        string filename = Application.persistentDataPath + "/" + transform.name + ".mp4";
        download.StartDownVideo(downName, filename, videoPlayer, true);
    }

    public void OnDestroy()
    {

        //释放数据
        targetBehaviour = null;
        comm = null;
        jsonData = null;
        #region 添加的
        // Frees assets that are no longer referenced once this target is gone, then forces a
        // collection.
        Resources.UnloadUnusedAssets();
        GC.Collect();
        #endregion
    }
    /// <summary>
    /// 唤醒时需要设置参数
    /// </summary>
    void OnEnable()
    {
        //如果子物体存在了，而且还是激活状态，那么就不用做任何操作，保留原状。
        if (transform.childCount == 0)
        {
            // With nothing loaded, the load flags return to their starting values so that
            // LoadBundle tries again.
            isDown = true;
            isComplete = false;
            ShowUI = false;
        }
        else if (transform.childCount > 0)//假如子物体的数量大于0
        {
            //遍历所有的子物体
            for (int i = 0; i < transform.childCount; i++)
            {
                transform.GetChild(i).gameObject.SetActive(true);
            }
        }

        #region//单纯加载一个模型的时候的方法
        // On the first enable Unity runs OnEnable before Start, so here the instance is only
        // fetched; later enables register this target as BundleManager's current object.
        if (bundleManage == null)
        {
            bundleManage = BundleManager.GetInstance();
        }
        else
        {
            bundleManage.curObj = null;
            bundleManage.setCurObj(gameObject);
        }
        #endregion

        #region//用于调用加载小剧资源
        // Targets whose name starts with siji also call Communication.xiaojj on every enable.
        if (transform.name.StartsWith("siji"))
        {
 
            Communication.xiaojj();
        }
        #endregion
    }

    /// <summary>
    /// 失活的时候做一些必要的操作，暂停下载
    /// </summary>
    public void OnDisable()
    {
        //当被强制性关闭时，结束所有运行中的协程,确保暂停
        StopAllCoroutines();

        // Flags reset only when no child exists, so loaded content is kept and not downloaded
        // again on the next enable.
        if (transform.childCount == 0)
        {
            isDown = true;
            isComplete = false;
            ShowUI = false;
        }
        
        fasong = false;

        System.GC.Collect();
    }
    #endregion
    void Update()
    {
        // Runs every frame; the isDown flag keeps LoadBundle from starting more than one load per
        // enable cycle.
        LoadBundle();
        setState(Screen.orientation);
    }

    private void setState(ScreenOrientation s)
    {
        // Returns early when the orientation is unchanged, so the camera is repositioned only when
        // it changes.
        if (state == s)
            return ;

        state = s;

        // Portrait and landscape use the same height and tilt and differ only in camera depth;
        // other orientations leave the camera where it is.
        if (state == ScreenOrientation.Portrait)
        {
            if (transform.name.StartsWith("siji"))
            {
                arCamera.transform.localPosition = new Vector3(0, 13.1f, -18.84f);
                arCamera.transform.localRotation = Quaternion.Euler(20f, 0, 0);
            }
        }
        else if (state == ScreenOrientation.LandscapeLeft|| state == ScreenOrientation.LandscapeRight)
        {
            if (transform.name.StartsWith("siji"))
            {
                arCamera.transform.localPosition = new Vector3(0, 13.1f, -12);
                arCamera.transform.localRotation = Quaternion.Euler(20f, 0, 0);
            }
        }
    }


    private void hengshu()
    {
        if(Screen.orientation == ScreenOrientation.Portrait)
        {
            arCamera.transform.localPosition = new Vector3(0, 14, 0);
            arCamera.transform.localRotation = Quaternion.Euler(90f, 0, 0);
        }else if(Screen.orientation == ScreenOrientation.LandscapeLeft || Screen.orientation == ScreenOrientation.LandscapeRight)
        {
            arCamera.transform.localPosition = new Vector3(0, 6.4f, 0);
            arCamera.transform.localRotation = Quaternion.Euler(90f, 0, 0);
        }
    }
}
