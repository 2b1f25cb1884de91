/*
 * Volume settings window. Refresh copies the saved music and sound volumes onto the sliders.
 * Moving a slider writes the new value into GameProfile.Config and applies it through AudioManager
 * at once. The config is written to storage only when the window exits.
 */
using UnityEngine;
using UnityEngine.UI;

namespace FENDEZA
{
    public class wSound : Presenter<wSoundView>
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
            // One save on exit covers every slider move made while the window was open.
            GameProfile.SaveConfig();
        }

        public override void OnHide()
        {
        }

        public override void OnRefresh()
        {
            _view.SetSlider();
        }

        public override void OnShow()
        {
        }

        public override void OnUpdate()
        {
        }
    }

    public class wSoundView : View
    {
        private Button Btn_Mask;
        private Button Btn_DevInfo;
        private Slider Slider_Sound;
        private Slider Slider_Music;

        public override void Init(GameObject view)
        {
            base.Init(view);
            Btn_Mask = _view.transform.Find("Btn_Mask").GetComponent<Button>();
            Btn_DevInfo = _view.transform.Find("Btn_DevInfo").GetComponent<Button>();
            Slider_Sound = _view.transform.Find("Slider_Sound").GetComponent<Slider>();
            Slider_Music = _view.transform.Find("Slider_Music").GetComponent<Slider>();
            InitSound();
        }

        void InitSound()
        {
            SetWidgetEvent();
        }

        public void SetSlider()
        {
            // Setting Slider.value raises onValueChanged when the value differs, so this also runs
            // the change handlers and reapplies the same volumes.
            Slider_Music.value = (float)GameProfile.Config.musicVolume;
            Slider_Sound.value = (float)GameProfile.Config.soundVolume;
        }

        void SetWidgetEvent()
        {
            // The mask closes the window with no click sound; the info button opens a message box.
            Btn_Mask.onClick.AddListener(onExitClick);
            Btn_DevInfo.onClick.AddListener(onDevInfoClick);
            Slider_Sound.onValueChanged.AddListener(onSoundChanged);
            Slider_Music.onValueChanged.AddListener(onMusicChanged);
        }

        void onExitClick()
        {
            WindowsController.HideWin("wSound");
        }

        void onDevInfoClick()
        {
            AudioManager.PlayClickEffect();
            wMsg.ShowMsg("开发者信息", "示范游戏工作室");
        }

        void onSoundChanged(float volume)
        {
            // The change stays in memory until OnExit calls GameProfile.SaveConfig.
            GameProfile.Config.soundVolume = volume;
            AudioManager.SetSoundVolume();
        }

        void onMusicChanged(float volume)
        {
            GameProfile.Config.musicVolume = volume;
            AudioManager.SetMusicVolume();
        }
    }
}
