/*
 * Binds the sound window's controls: two sliders write volumes straight into GameProfile.Config
 * and have AudioManager apply them, the mask button hides the window and the info button opens a
 * message box.
 */
using UnityEngine;
using UnityEngine.UI;

namespace FENDEZA
{
    public class wSoundView : View
    {

        #region Data
        private Button Btn_Mask;
        private Button Btn_DevInfo;
        private Slider Slider_Sound;
        private Slider Slider_Music;
        #endregion

        public override void Init(GameObject view)
        {
            base.Init(view);
            Btn_Mask = _view.transform.Find("Btn_Mask").GetComponent<Button>();
            Btn_DevInfo = _view.transform.Find("Btn_DevInfo").GetComponent<Button>();
            Slider_Sound = _view.transform.Find("Slider_Sound").GetComponent<Slider>();
            Slider_Music = _view.transform.Find("Slider_Music").GetComponent<Slider>();
            InitSound();
        }

        private void InitSound()
        {
            SetWidgetEvent();
        }

        public void SetSlider()
        {
            // Setting Slider.value raises onValueChanged when the value differs, which runs
            // onMusicChanged or onSoundChanged and reapplies the same stored volume.
            Slider_Music.value = (float)GameProfile.Config.musicVolume;
            Slider_Sound.value = (float)GameProfile.Config.soundVolume;
        }

        private void SetWidgetEvent()
        {
            Btn_Mask.onClick.AddListener(onExitClick);
            Btn_DevInfo.onClick.AddListener(onDevInfoClick);
            Slider_Sound.onValueChanged.AddListener(onSoundChanged);
            Slider_Music.onValueChanged.AddListener(onMusicChanged);
        }

        private void onExitClick()
        {
            // Closing skips the click sound that the other buttons play.
            WindowsController.HideWin("wSound");
        }

        private void onDevInfoClick()
        {
            AudioManager.PlayClickEffect(null);
            // Shows a fixed developer-info message through wMsg.
            wMsg.ShowMsg("开发者信息", "星河游戏工作室");
        }

        private void onSoundChanged(float volume)
        {
            // Applied immediately but not saved here; wSound.OnExit calls SaveConfig.
            GameProfile.Config.soundVolume = volume;
            AudioManager.SetSoundVolume();
        }

        private void onMusicChanged(float volume)
        {
            GameProfile.Config.musicVolume = volume;
            AudioManager.SetMusicVolume();
        }
    }
}
