/*
 * Presenter for the obtain window with no behaviour of its own; each hook is empty except
 * OnDestory, which only calls the base.
 */
using UnityEngine;

namespace FENDEZA
{
    public class wObtain : Presenter<wObtainView>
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

        }

        public override void OnUpdate()
        {

        }
    }

}
