/// <summary>
/// Every field is a string that defaults to empty rather than null, so it is never null unless
/// assigned null.
/// </summary>
public class My_JsonData  {
    /// <summary>
    /// 版本
    /// </summary>
    public string version = string.Empty;
    /// <summary>
    /// 模型或者视频
    /// </summary>
    public string loadType = string.Empty;
    /// <summary>
    /// 下载网址
    /// </summary>
    public string loadUrl = string.Empty;
    /// <summary>
    /// 模型Id
    /// </summary>
    public string loadId = string.Empty;
    /// <summary>
    /// 模型碰撞开关
    /// </summary>
    public string loadEnable = string.Empty;
    /// <summary>
    /// 纹理路径开关
    /// </summary>
    public string loadShow = string.Empty;

    public string loadGyr = string.Empty;   
}
