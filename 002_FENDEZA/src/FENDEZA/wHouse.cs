/*
 * Presents the house window. OnShow and OnRefresh ask the view to set up behaviors and the NPC,
 * and both OnExit and OnDestory stop Radio. Each frame, OnUpdate turns left mouse button input
 * into raycasts and passes the hit object to the view's TouchDown, TouchUp or TouchHold.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
namespace FENDEZA
{
    public class wHouse : Presenter<wHouseView>
    {
        public wHouse() { }

        public override void Init()
        {
            
        }

        public override void OnClose()
        {
           
        }

        public override void OnDestory()
        {
            base.OnDestory();
            Radio.Stop();
        }

        public override void OnExit()
        {
            Radio.Stop();
        }

        public override void OnHide()
        {
           
        }

        public override void OnRefresh()
        {
            _view.InitBehavior();
            _view.SetNpc();
        }

        public override void OnShow()
        {
            _view.SetBehavior();
        }

        public override void OnUpdate()
        {
            // All touch handling is skipped while the view is Busy.
            if (_view.WinState == WindowsState.Busy)
                return;

            // Each of the three checks casts its own ray and does nothing when no collider is hit.
            // GetMouseButton is also true on the press frame, so one press can call TouchDown and
            // TouchHold for the same object.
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
            if (Input.GetMouseButton(0))
            {
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                RaycastHit hit;
                if (Physics.Raycast(ray, out hit))
                {
                    _view.TouchHold(hit.collider.gameObject);
                }
            }
        }
    }
}
