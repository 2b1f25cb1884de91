/*
 * Presenter for the house window: showing places the current behavior, refreshing re-initializes
 * behavior and spawns the NPC, and leaving or destroying the window stops the radio. Each frame,
 * unless the view is Busy, a mouse press, release or hold casts a ray from the main camera through
 * the cursor and passes the nearest hit collider's object to the view's TouchDown, TouchUp or
 * TouchHold.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace FENDEZA
{
    public class wHouse:Presenter<wHouseView>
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
            if (_view.WinState == WindowsState.Busy)
                return;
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
            // GetMouseButton is true on every frame the button is held, including the press frame,
            // so TouchHold also runs on the frame TouchDown does.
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
