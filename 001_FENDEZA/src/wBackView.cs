/*
 * Plays the logo animation when the back button is pressed. When that animation ends, it loads the
 * Courtyard scene with the album window queued to open there.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace FENDEZA
{
    public class wBackView  :View
    {
        private Button Btn_Back;
        private Animator Ani_BackLogo;

        public override void Init(GameObject view)
        {
            base.Init(view);
            Btn_Back = view.transform.Find("Btn_Back").GetComponent<Button>();
            Ani_BackLogo = view.transform.Find("Ani_BackLogo").GetComponent<Animator>();
            InitBack();
        }

        private void InitBack()
        {
            SetWidgetEvent();
            SetAniEvent();
        }

        private void SetWidgetEvent()
        {
            Btn_Back.onClick.AddListener(onBackClick);
        }
        /// <summary>
        /// Looks for the clip named after the animator object: the second underscore-separated part
        /// of its name plus "_Action", so an object named Ani_BackLogo looks for BackLogo_Action.
        /// It then hooks onAniEnd to the end of that clip.
        /// </summary>
        private void SetAniEvent()
        {
            AnimationClip[] clips = Ani_BackLogo.runtimeAnimatorController.animationClips;
            AnimationClip end = null;
            for (int i = 0; i < clips.Length; i++)
            {
                if (clips[i].name == Ani_BackLogo.name.Split('_')[1] +"_Action")
                    end = clips[i];
            }

            TAnim.SetAnimEndEvent(end, Ani_BackLogo.gameObject, onAniEnd, 1f, "AnimEnd");
        }

        private void onBackClick()
        {
            TAnim.SwitchActionAnim(Ani_BackLogo, Ani_BackLogo.name.Split('_')[1] + "_Action", false);
        }

        private void onAniEnd()
        {
            // Queues wAlbum as a default window of the Courtyard before loading; the load callback
            // removes it again so it does not stay in the list.
            WindowsInfo.AddDefaultWinBeforeMask(CourtyardInfo.DefaultWin, "wAlbum");
            ScenesManager.LoadingScene("Courtyard", true, (e) => {
                CourtyardInfo.DefaultWin.Remove("wAlbum");
                Debug.Log("Remove");
            });
        }
    }
}
