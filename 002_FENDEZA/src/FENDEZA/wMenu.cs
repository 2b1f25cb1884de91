/*
 * Presenter for the menu window. A refresh redraws the currency, and showing the window applies
 * the first-open setup when wCourtyardView.firstOpen is set. Each update tests left clicks against
 * the scene. The static PlayFirstAnim and SetCurrency forward to the shared view, and SetCurrency
 * returns quietly when no view exists yet.
 */
using UnityEngine;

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
            if (_view.WinState == WindowsState.Busy)
            {
                return;
            }
            // A left click casts a ray from the main camera through the cursor into 3D physics.
            // HideThree is called only when the collider hit is tagged "Background".
            if (Input.GetMouseButtonDown(0))
            {
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                if (Physics.Raycast(ray, out RaycastHit hit) && hit.collider.gameObject.transform.tag == "Background")
                {
                    _view.HideThree();
                }
            }
        }
        public static void PlayFirstAnim()
        {
            _view.PlayFirstAnim();
        }

        public static void SetCurrency()
        {
            if (_view == null)
            {
                return;
            }
            _view.SetCurrency();
        }
    }
}
