/*
 * Presenter for the mail window. Every lifecycle hook is empty except OnDestory, which only calls
 * the base version.
 */
using UnityEngine.UI;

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
