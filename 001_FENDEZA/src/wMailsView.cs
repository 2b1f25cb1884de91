/*
 * Mail window view whose exit button plays the click sound and hides the wMails window.
 */
using UnityEngine;
using UnityEngine.UI;

namespace FENDEZA
{
    /// <summary>
    /// 展示信件界面
    /// </summary>
    public class wMailsView : View
    {
        private Button Btn_Exit;

        public override void Init(GameObject view)
        {
            base.Init(view);
            Btn_Exit = _view.transform.Find("Btn_Exit").GetComponent<Button>();
            // The listener is added after the button is found, once for each Init call.
            SetBtnEvent();
        }

        /// <summary>
        /// 处理UI事件
        /// </summary>
        private void SetBtnEvent()
        {
            Btn_Exit.onClick.AddListener(OnExit);
        }

        //退出 显示主界面信件
        void OnExit()
        {
            AudioManager.PlayClickEffect();
            WindowsController.HideWin("wMails");
        }
    }
}
