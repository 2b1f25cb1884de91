/*
 * Presenter for the message window: the static ShowMsg stores a title and text in the view and
 * opens the window, and OnRefresh copies the stored text into the labels.
 */
using UnityEngine;

namespace FENDEZA
{
    public class wMsg : Presenter<wMsgView>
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
            // Shows the title and text that the last ShowMsg call stored.
            _view.SetMsg();
        }


        public override void OnShow()
        {

        }

        public override void OnUpdate()
        {

        }

        public static void ShowMsg(string title, string content)
        {
            wMsgView.ShowMsg(title, content);
        }
    }
}
