using UnityEngine;

/// <summary>
/// UI窗口的功能接口：要求每个UI界面必须都实现这些接口
/// 调用函数顺序如下：
/// 第一步: 创建窗体（调用一次）
/// Init()
/// BindView()
/// 第二步: 刷新窗体（多次）
/// OnRefresh()
/// 第三步: 显示窗体（一次）
/// Show()
/// OnShow()
/// 第四步: 持续刷新窗体（多次）
/// OnUpdate()
/// 第五步: 窗体高层打断处理（多次）
/// OnHide()，OnShow()
/// 第六步: 隐藏窗体（多次）
/// Hide()
/// OnHide()
/// </summary>
public abstract class Windows_Base : MonoBehaviour
{
    /// <summary>
    /// Must run before any other call; until then every forwarded call does nothing.
    /// </summary>
    public abstract void InitPresenter(string windowName);  //创建成功
    public abstract void BindView();        //绑定游戏物体  

    /// <summary>
    /// 初始化窗体
    /// </summary>
    public abstract void Init();
    /// <summary>
    /// 刷新窗体
    /// </summary>
    public abstract void OnRefresh();

    /// <summary>
    /// 显示窗体: 打开UI过程
    /// </summary>
    public abstract void Show();
    /// <summary>
    /// 当窗体显示
    /// </summary>
    public abstract void OnShow();
    /// <summary>
    /// 持续刷新窗体
    /// </summary>
    public abstract void OnUpdate();
    public abstract void Close();
    /// <summary>
    /// 窗口关闭
    /// </summary>
    public abstract void OnClose();
    /// <summary>
    /// 隐藏窗体
    /// </summary>
    public abstract void Hide();
    /// <summary>
    /// 隐藏窗体完全（供窗体显示着,需要和其它窗体做图层交替 ）
    /// </summary>
    public abstract void OnHide();
    public abstract void OnExit();
    /// <summary>
    /// 当销毁
    /// </summary>
    public abstract void Destory();
}
