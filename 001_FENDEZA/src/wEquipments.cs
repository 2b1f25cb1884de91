/*
 * Presenter for the equipment window: on show it fills the reserve panel and switches to trip mode
 * when the profile behavior is Trip, otherwise it fills the equipment slots. The static SetEqus
 * and SetMeal let other windows redraw the panels through the view.
 */
namespace FENDEZA
{
    public class wEquipments:Presenter<wEquipmentsView>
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
            EBehavior type = GameProfile.Profile.Behavior;
            if (type == EBehavior.Trip)
            {
                SetMeal();
                _view.IsTravel();
            }
            else
            {
                SetEqus();
            }
        }

        public override void OnUpdate()
        {
        }

        public static void SetEqus()
        {
            _view.SetEqus();
        }

        public static void SetMeal()
        {
            _view.SetMeal();
        }
    }
}
