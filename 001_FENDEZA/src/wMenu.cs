/*
 * Menu presenter. On show it runs the first-open setup when wCourtyardView.firstOpen is set, and
 * on refresh it redraws the currency. Each frame, a left click that hits a collider tagged
 * Background calls HideThree. The static methods reach the view through _view.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace FENDEZA
{
    public class wMenu : Presenter<wMenuView>
    {
        public override void Init()
        {
        }

        public override void OnClose()
        {
        }

        public override void OnDestory()
        {
            base.OnDestory();
        }

        public override void OnExit()
        {
        }

        public override void OnHide()
        {
        }

        public override void OnRefresh()
        {
            _view.SetCurrency();
        }


        public override void OnShow()
        {
            if (wCourtyardView.firstOpen)
            {
                _view.SetFirstOpen();
            }
        }

        public override void OnUpdate()
        {
            // Clicks are not handled while the window is busy.
            if (_view.WinState == WindowsState.Busy) return;


            if (Input.GetMouseButtonDown(0))
            {
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                RaycastHit hit;
                // Casts from the main camera through the mouse position, and Physics.Raycast only
                // hits 3D colliders.
                if (Physics.Raycast(ray, out hit))
                {
                    if (hit.collider.gameObject.transform.tag=="Background")
                        _view.HideThree();
                }
            }
        }

        public static void PlayFirstAnim()
        {
            _view.PlayFirstAnim();
        }
        
        /// <summary>
        /// 设置货币显示
        /// </summary>
        public static void SetCurrency()
        {
            // Returns quietly when no view exists yet.
            if (_view == null) return;
                _view.SetCurrency();
        }
    }
}
