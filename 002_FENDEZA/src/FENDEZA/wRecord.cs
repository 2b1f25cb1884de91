/*
 * Runs a hold-to-record session. Showing the window starts the view's fill coroutine on
 * GameController.I together with Record, and exit or destroy stops them. While the window is
 * shown, each update in which the left mouse button is held casts a ray from the main camera and
 * hands the 3D collider it hits to the view.
 */
using UnityEngine;
namespace FENDEZA
{
    public class wRecord : Presenter<wRecordView>
    {
        private Coroutine record;

        public override void Init()
        {
        }

        public override void OnRefresh()
        {
            _view.Refresh();
        }

        public override void OnShow()
        {
            record = GameController.I.StartCoroutine(_view.StartRecord());
            Record.Start();
        }

        public override void OnExit()
        {
            Record.Stop();
            // GameController.I may already be gone during teardown, so it is checked before
            // stopping the coroutine.
            if (record != null && GameController.I != null)
            {
                GameController.I.StopCoroutine(record);
            }
        }

        public override void OnHide()
        {
        }

        public override void OnClose()
        {
        }

        public override void OnUpdate()
        {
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

        public override void OnDestory()
        {
            base.OnDestory();
            if (record != null && GameController.I != null)
            {
                GameController.I.StopCoroutine(record);
            }
        }
    }
}
