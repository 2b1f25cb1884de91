/*
 * Presenter for the recording overlay: showing it starts the view's fill coroutine on the
 * GameController singleton and starts Record, and exiting stops both. While the left mouse button
 * is held, each frame casts a ray from the main camera and passes the hit object to the view,
 * which switches between recording and cancelled states.
 */
using UnityEngine;

namespace FENDEZA
{
    public class wRecord : Presenter<wRecordView>
    {
        /// <summary>
        /// Handle of the running fill coroutine, needed to stop it on exit or destroy.
        /// </summary>
        Coroutine record;
        public override void Init()
        {
            
        }

        public override void OnRefresh()
        {
            _view.Refresh();
        }

        public override void OnShow()
        {
            record = QMonoSingleton<GameController>.I.StartCoroutine(_view.StartRecord());
            Record.Start();
        }

        public override void OnExit()
        {
            Record.Stop();
            // Also checks the singleton, since it may already be gone when the window is torn
            // down.
            if (record != null && QMonoSingleton<GameController>.I != null) QMonoSingleton<GameController>.I.StopCoroutine(record);
        }

        public override void OnHide()
        {

        }

        public override void OnClose()
        {

        }

        public override void OnUpdate()
        {
            if (Input.GetMouseButton(0))//鼠标左键点击事件，射线发射检测碰撞
            {
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);//鼠标点击后，由屏幕位置生成射线
                RaycastHit hit;
                if (Physics.Raycast(ray, out hit))//射线与碰撞体碰撞后返回碰撞信息给Hit
                {
                    _view.TouchHold(hit.collider.gameObject);
                }
            }
        }

        public override void OnDestory()
        {
            base.OnDestory();
            if (record != null && QMonoSingleton<GameController>.I != null) QMonoSingleton<GameController>.I.StopCoroutine(record);
        }
    }
}
