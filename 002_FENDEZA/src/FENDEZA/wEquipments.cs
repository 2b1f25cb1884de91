/*
 * Presents the equipment window. OnShow picks the mode from the profile behavior: during a trip it
 * fills the meal slots and switches to the meals panel, otherwise it fills the equipment slots.
 * The static SetEqus and SetMeal pass the call on to the view.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
 
namespace FENDEZA
{
    public class wEquipments : Presenter<wEquipmentsView>
    {
        public wEquipments() { }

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
                SetEqus();
        }
        public override void OnUpdate()
        {
            
        }


        public static void  SetEqus()
        {
            _view.SetEqus();
        }

        public static void SetMeal()
        {
            _view.SetMeal();
        }


    }
}
