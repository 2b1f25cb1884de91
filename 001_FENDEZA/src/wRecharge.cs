/*
 * Presenter for the recharge window: on refresh the view copies the recharge table into its own
 * list, and on show it writes those entries into the grid cells; the other lifecycle hooks do
 * nothing.
 */
using UnityEngine;

namespace FENDEZA
{
    /// <summary>
    /// 商店充值页面
    /// </summary>
    public class wRecharge : Presenter<wRechargeView>
    {
        public override void Init()
        {
            
        }

        public override void OnRefresh()
        {
            // Refills the view's local copy of the recharge data that SetGrod reads.
            _view.ReshRecharge();
        }

        public override void OnShow()
        {
            _view.SetGrod();
        }

        public override void OnExit()
        {
            
        }

        public override void OnHide()
        {
            
        }

        public override void OnClose()
        {
            
        }

        public override void OnUpdate()
        {
            
        }

        public override void OnDestory()
        {
            base.OnDestory();
        }
        
    }
}
