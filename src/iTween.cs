/*
 * Declares three enums: scene tracking states, bundle content types and tween kinds.
 */
using UnityEngine;

#region Enums
public enum SceneState
{
    Init,
    Found,
    Untracking
}
public enum BundleType
{
    NONE,
    VIDEO_Normal,
    VIDEO_TransparentSideBySide,
    GAME,
    MODEL
}

public enum iTweenFSMType
{
    all,
    move,
    rotate,
    scale,
    shake,
    position,
    value,
    look
}
#endregion
