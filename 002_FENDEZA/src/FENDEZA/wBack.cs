using UnityEngine;

namespace FENDEZA
{
    /// <summary>
    /// Presenter for the back button window. All behaviour lives in wBackView, and every lifecycle
    /// hook here is empty.
    /// </summary>
    public class wBack : Presenter<wBackView>
    {
        public wBack() { }
        /// <summary>
        /// 窗口启动时执行
        /// </summary>
        public override void Init() { }
        /// <summary>
        /// 窗口刷新时调用
        /// </summary>
        public override void OnRefresh() { }

        /// <summary>
        /// 窗口显示时执行
        /// </summary>
        public override void OnShow() { }

        /// <summary>
        /// 窗口隐藏时执行
        /// </summary>
        public override void OnHide() { }
        /// <summary>
        /// 窗口每帧更新时执行
        /// </summary>
        public override void OnUpdate() { }

        /// <summary>
        /// 窗口中断时执行
        /// </summary>
        public override void OnClose() { }

        /// <summary>
        /// 窗口退出时执行
        /// </summary>
        public override void OnExit() { }

        /// <summary>
        /// 销毁时执行
        /// </summary>
        public override void OnDestory()
        {
            // Keeps the base teardown, which is the only work this presenter does.
            base.OnDestory();
        }
    }
}
