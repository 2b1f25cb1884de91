using UnityEngine;

/// <summary>
/// Window lifecycle states. NoStart is zero, so it is the default value.
/// </summary>
public enum WindowsState
{
    /// <summary>
    /// 没开
    /// </summary>
    NoStart,
    /// <summary>
    /// 打开
    /// </summary>
    Show,

    /// <summary>
    /// 关闭
    /// </summary>
    Close,

    /// <summary>
    /// 隐藏
    /// </summary>
    Hide,

    /// <summary>
    /// 忙碌
    /// </summary>
    Busy
}
