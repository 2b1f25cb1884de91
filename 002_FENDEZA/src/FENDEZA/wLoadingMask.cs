/*
 * Presenter for the loading mask window. When shown, it brings its view to the front, registers
 * the end-of-animation event and plays the animation, whose end closes the window again; its other
 * hooks are empty.
 */
using UnityEngine;

namespace FENDEZA
{
    public class wLoadingMask : Presenter<wLoadingMaskView>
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

        }

        public override void OnShow()
        {
            _view.Top();
            // The end event is registered before playback starts.
            _view.SetAnim();
            _view.StartAnim();
        }
        public override void OnUpdate()
        {
            
        }

    }
}
