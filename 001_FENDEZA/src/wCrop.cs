/*
 * Presenter for the crop overlay window that forwards to wCropView: on show it prepares the
 * first-launch intro while wCourtyardView.firstOpen is set, on refresh it calls Plant.SetCrop(1),
 * and the static PlayFirstAnim lets the courtyard start the crop intro.
 */
namespace FENDEZA
{
    public class wCrop:Presenter<wCropView>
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
            Plant.SetCrop(1);
        }

        public override void OnShow()
        {
            //解决播放第一次出场动画时无法点击问题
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
