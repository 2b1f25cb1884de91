/*
 * Presenter for the sound settings window: refresh loads the stored volumes into the sliders, and
 * exit writes the config, so slider changes made meanwhile are persisted when the window closes.
 */
using UnityEngine;

namespace FENDEZA
{
    public class wSound : Presenter<wSoundView>
    {
        #region public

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
            GameProfile.SaveConfig();
        }

        public override void OnHide()
        {
            
        }

        public override void OnRefresh()
        {
            // The sliders follow the stored config each time the window refreshes.
            _view.SetSlider();
        }

        public override void OnShow()
        {
            
        }

        public override void OnUpdate()
        {
            
        }
        #endregion
    }
}
