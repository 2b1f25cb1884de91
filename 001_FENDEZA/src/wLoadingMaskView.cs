/*
 * Plays the mask's Animation and closes the wLoadingMask window when the clip ends.
 */
using UnityEngine;
using UnityEngine.UI;

namespace FENDEZA
{
    public class wLoadingMaskView : View
    {
        public CanvasGroup canvas;
        Animation ani;

        public override void Init(GameObject view)
        {
            base.Init(view);
            ani = _view.GetComponent<Animation>();
        }

        public void StartAnim()
        {
            ani.Play();
        }

        public void SetAnim()
        {
            // Registers AnimEnd to run at the clip's length, so SetAnim must be called before
            // StartAnim.
            TAnim.SetAnimEndEvent(ani, AnimEnd,ani.clip.length, "AnimEnd");
        }

        void AnimEnd()
        {
            WindowsController.CloseWin("wLoadingMask");
        }
    }
}
