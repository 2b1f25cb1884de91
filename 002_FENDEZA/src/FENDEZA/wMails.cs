/*
 * Presenter for the mail window. All its lifecycle hooks are empty apart from passing OnDestory to
 * the base, and the exit button is handled in wMailsView.
 */
using UnityEngine;

namespace FENDEZA
{
    public class wMails : Presenter<wMailsView>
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
