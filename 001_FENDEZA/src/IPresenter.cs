using UnityEngine;

/// <summary>
/// Lifecycle contract for a presenter. OnStart runs once, and OnEnter runs on each entry.
/// </summary>
public interface IPresenter
{
    /// <summary>
    /// 只执行一次
    /// </summary>
    void OnStart();

    /// <summary>
    /// 进入执行
    /// </summary>
    void OnEnter();

    void OnLeave();

    void OnStop();

    void OnDestroy();

    void BindView(GameObject go);
}
