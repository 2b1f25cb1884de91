/*
 * Creates and holds the persistent audio object: a listener, a looping music source and an effect
 * source, after which volume and preload setup runs in AudioManager. The component sets its own
 * singleton reference in Awake, through AudioInit.
 */
using UnityEngine;
using DG.Tweening;

namespace FENDEZA
{
    public class AudioController : QMonoSingleton<AudioController>
    {
        public AudioSource music;
        public AudioSource effect;
        public float nativeEffectVolume = 0f;
        private void Awake()
        {
            AudioInit();
        }

        void Start()
        {

        }

        /// <summary>
        /// 初始化检测。若此物体不存在则创建他。
        /// </summary>
        public static void CreateAudioController()
        {
            // The check is by object name only, so any object called _AudioController, whatever
            // its components, stops a second one from being made.
            if (GameObject.Find("_AudioController") != null)
            {
                return;
            }
            GameObject _AudioController = new GameObject();
            _AudioController.name = "_AudioController";
            _AudioController.AddComponent<AudioController>();
            _AudioController.AddComponent<DontDestroyOnLoad>();
        }
        /// <summary>
        /// 初始化
        /// </summary>
        void AudioInit()
        {
            I = this;
            gameObject.AddComponent<AudioListener>();
            music = this.gameObject.AddComponent<AudioSource>();
            music.playOnAwake = false;
            music.loop = true;
            effect = this.gameObject.AddComponent<AudioSource>();
            effect.playOnAwake = false;
            // These calls run after both sources exist and go through TCross, so AudioManager is
            // resolved according to GameController.Mode.
            TCross.RunStaticMethod("FENDEZA.AudioManager", "SetMusicVolume");
            TCross.RunStaticMethod("FENDEZA.AudioManager", "PreLoad");
            TCross.RunStaticMethod("FENDEZA.AudioManager", "SetSoundVolume");
        }


    }
}
