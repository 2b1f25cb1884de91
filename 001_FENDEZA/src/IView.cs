using UnityEngine;

/// <summary>
/// 视图代理接口
/// </summary>
public interface IView 
{
    /// <summary>
    /// Binds the view proxy to the scene GameObject it represents.
    /// </summary>
    void Init(GameObject view);
}
