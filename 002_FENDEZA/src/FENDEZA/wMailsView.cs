/*
 * View for the mail window. Init finds the exit button and wires it, and clicking it plays the
 * click sound and hides the wMails window rather than closing it.
 */
using UnityEngine;
using UnityEngine.UI;
namespace FENDEZA
{
    public class wMailsView : View
    {
        private Button Btn_Exit;
        public override void Init(GameObject view)
        {
            base.Init(view);
            Btn_Exit = _view.transform.Find("Btn_Exit").GetComponent<Button>();
            SetBtnEvent();

        }
        private void SetBtnEvent()
        {
            Btn_Exit.onClick.AddListener(OnExit);
        }
        private void OnExit()
        {
            AudioManager.PlayClickEffect();
            WindowsController.HideWin("wMails");
        }
    }
}
