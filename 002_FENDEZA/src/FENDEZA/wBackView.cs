/*
 * Provides a back button that plays the logo animation and, when the clip ends, returns to the
 * Courtyard scene with the album window queued. Init finds the button and the animator and
 * registers the clip's end event; the click only starts the clip, and onAniEnd does the scene
 * load.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace FENDEZA
{
    public class wBackView : View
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

        private void SetAniEvent()
        {
            AnimationClip[] clips = Ani_BackLogo.runtimeAnimatorController.animationClips;
            AnimationClip action = null;
            for (int i = 0; i < clips.Length; i++)
            {
                // The clip name is the text after the first underscore in the animator object's
                // name, plus _Action; for example, Ani_BackLogo gives BackLogo_Action. A name
                // without an underscore makes the index throw.
                if (clips[i].name == Ani_BackLogo.name.Split('_')[1] + "_Action")
                {
                    action = clips[i];
                }
            }

            TAnim.SetAnimEndEvent(action, Ani_BackLogo.gameObject, onAniEnd, 1f, "AnimEnd");
        }

        private void onBackClick()
        {
            TAnim.SwitchActionAnim(Ani_BackLogo, Ani_BackLogo.name.Split('_')[1] + "_Action", false);
        }

        private static Action<AsyncOperation> cs;

        private void onAniEnd()
        {
            // wAlbum is added to the courtyard's default windows before loading and removed again
            // in the load callback.
            WindowsInfo.AddDefaultWinBeforeMask(CourtyardInfo.DefaultWin, "wAlbum");
            ScenesManager.LoadingScene("Courtyard", true,(e)=> {
                CourtyardInfo.DefaultWin.Remove("wAlbum");
                Debug.Log("Remove");

            });
        }
    }
}
