using UnityEngine;

/// <summary>
/// Shows the depth mask while enabled, and hides it when the event method is called.
/// </summary>
public class MujiEvent : MonoBehaviour
{
    public GameObject depthMask;

    // Use this for initialization
    void OnEnable()
    {
        depthMask.SetActive(true);
    }
    /// <summary>
    /// 动物消失时，关闭深度遮罩
    /// </summary>
    public void MuJiEvent()
    {
        depthMask.SetActive(false);
    }
}
