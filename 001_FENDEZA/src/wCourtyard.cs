/*
 * Presenter for the courtyard window. Each refresh opens the crop window, runs first-open setup or
 * shows a notice, and resets behaviours, NPCs and money. Every frame it forwards pointer presses
 * and releases that hit 3D colliders to the view.
 */
using UnityEngine;

namespace FENDEZA
{
    public class wCourtyard : Presenter<wCourtyardView>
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
            WindowsController.ShowWin("wCrop");
            if (wCourtyardView.firstOpen) {
                _view.SetFirstOpen();
            }
            // firstOpen is read again after SetFirstOpen, so if that call clears the flag, the
            // notice also shows on the same refresh.
            if (!wCourtyardView.firstOpen)
            {
                wNotice.ShowNotice();
            }

            _view.SetBehavior();
            _view.SetNpc();
            MoneyPlus.CalculateMoney();
        }

        public override void OnShow()
        {

        }

        public override void OnUpdate()
        {
            // No touch handling while the view is Busy.
            if (_view.WinState == WindowsState.Busy)
                return;
            if (Input.GetMouseButtonDown(0))
            {
                // Casts from the main camera through the pointer, and presses that hit no collider
                // are dropped. Down and up are tested separately, so they may land on different
                // objects.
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
    }
}
