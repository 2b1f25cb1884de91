/*
 * Presenter for the back-button window whose lifecycle hooks all do nothing; OnDestory only passes
 * on to the base class, and the behaviour lives in wBackView.
 */
using UnityEngine;

namespace FENDEZA
{
    public class wBack : Presenter<wBackView>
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
