/*
 * Presents the crop window. OnShow sets up the first-launch fade while wCourtyardView.firstOpen is
 * still set, and OnRefresh passes plot 1 to Plant.SetCrop. The static PlayFirstAnim lets
 * wCourtyardView start this window's clip.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;


namespace FENDEZA
{
    public class wCrop : Presenter<wCropView>
    {
        public wCrop() { }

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
            Plant.SetCrop(1);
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
            
        }

        public static void PlayFirstAnim()
        {
            _view.PlayFirstAnim();
        }
    }
}
