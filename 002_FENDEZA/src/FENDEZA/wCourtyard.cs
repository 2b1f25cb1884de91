/*
 * Presenter for the courtyard window. Each refresh shows the wCrop window, runs either the
 * first-open setup or the notice, and then sets behaviours, NPCs and money. Every frame, it turns
 * mouse presses and releases into raycasts from the main camera and passes the hit collider's
 * object to the view's TouchDown or TouchUp, skipping input while the view is Busy.
 */
using UnityEngine;


namespace FENDEZA
{
    public class wCourtyard : Presenter<wCourtyardView>
    {
        public wCourtyard() { }
        /// <summary>
        /// 窗口启动时执行
        /// </summary>
        public override void Init() { }
        /// <summary>
        /// 窗口刷新时调用
        /// </summary>
        public override void OnRefresh()
        {
            WindowsController.ShowWin("wCrop");

            // firstOpen is read again after SetFirstOpen instead of using else, so the notice
            // check sees any change SetFirstOpen makes to it.
            if (wCourtyardView.firstOpen)
            {
                _view.SetFirstOpen();
            }

            if (!wCourtyardView.firstOpen)
            {
                wNotice.ShowNotice();
            }
            _view.SetBehavior();
            _view.SetNpc();
            MoneyPlus.CalculateMoney();
        }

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
        public override void OnUpdate()
        {
            if (_view.WinState == WindowsState.Busy)
            {
                return;
            }

            // Presses and releases are handled separately and may hit different objects; clicks
            // over no collider are ignored.
            if (Input.GetMouseButtonDown(0))
            {
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                RaycastHit hit;
                if (Physics.Raycast(ray, out hit))
                {
                    _view.TouchDown(hit.collider.gameObject);
                }
            }
            if (Input.GetMouseButtonUp(0))
            {
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                RaycastHit hit;
                if (Physics.Raycast(ray, out hit))
                {
                    _view.TouchUp(hit.collider.gameObject);
                }
            }
        }

        /// <summary>
        /// 窗口中断时执行
        /// </summary>
        public override void OnClose()
        { }

        /// <summary>
        /// 窗口退出时执行
        /// </summary>
        public override void OnExit()
        { }

        /// <summary>
        /// 销毁时执行
        /// </summary>
        public override void OnDestory()
        {
            base.OnDestory();
        }
    }
}
