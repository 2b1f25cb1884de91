/*
 * Message window view: ShowMsg keeps the title and text in static fields and opens "wMsg", SetMsg
 * writes them into the two labels, and clicking the mask closes the window.
 */
using UnityEngine;
using UnityEngine.UI;

namespace FENDEZA
{
    public class wMsgView : View
    {
        Button Btn_Mask;
        public Text Txt_Title;
        public Text Txt_Content;
        public override void Init(GameObject view)
        {
            base.Init(view);
            Btn_Mask = _view.transform.Find("Btn_Mask").GetComponent<Button>();
            Txt_Title = _view.transform.Find("Msg/Txt_Title").GetComponent<Text>();
            Txt_Content = _view.transform.Find("Msg/Txt_Content").GetComponent<Text>();
            SetBtnEvent();
        }

        private void SetBtnEvent()
        {
            Btn_Mask.onClick.AddListener(onMaskClick);
        }

        /// <summary>
        /// These are static, so they are shared by every instance; they start empty and keep the
        /// last message until the next ShowMsg call.
        /// </summary>
        static string Title = "";
        static string Content = "";
        public static void ShowMsg(string title, string content)
        {
            // The text is stored before the window is opened, so it is already in place when
            // SetMsg runs.
            Title = title;
            Content = content;
            WindowsController.ShowWin("wMsg");
        }

        public void SetMsg()
        {
            Txt_Title.text = Title;
            Txt_Content.text = Content;
        }

        private void onMaskClick()
        {
            WindowsController.CloseWin("wMsg");
        }
    }
}
