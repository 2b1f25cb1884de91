/*
 * Plays the mask's Animation and closes the wLoadingMask window when the animation ends. SetAnim
 * has TAnim call AnimEnd at the clip's length, so it must run before StartAnim, as
 * wLoadingMask.OnShow does.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
namespace FENDEZA
{
    public class wLoadingMaskView : View
    {
        public CanvasGroup canvas;
        private Animation ani;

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
            TAnim.SetAnimEndEvent(ani, AnimEnd, ani.clip.length, "AnimEnd");
        }
        void AnimEnd()
        {
            //关闭窗口
            WindowsController.CloseWin("wLoadingMask");
        }
    }
}
