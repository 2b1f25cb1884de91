/*
 * Presenter for the photo picker: OnRefresh reloads the list of owned card IDs and OnShow fills
 * the grid slots from it.
 */
using UnityEngine;
using UnityEngine.UI;
namespace FENDEZA
{
    public class wPhoto : Presenter<wPhotoView>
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
            _view.GetData();
        }

        public override void OnShow()
        {
            _view.SetInit();
        }

        public override void OnUpdate()
        {

        }
    }
}
