/*
 * Presenter of a mask window. On show it raises the view to the top, registers the animation end
 * event and plays the animation, and the view closes the window when the clip ends.
 */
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
            _view.SetAnim();
            _view.StartAnim();
        }

        public override void OnUpdate()
        {

        }
    
    }
}
