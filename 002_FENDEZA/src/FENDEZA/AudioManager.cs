/*
 * Plays background music and sound effects on AudioController's sources, loading mp3 files from
 * the Audio folder on demand. Music and non-Android effects run as coroutines on GameController
 * that fetch the file with WWW and cache the clip by file name in loadedClip. On Android, one-shot
 * effects use SoundTool's native sounds instead, whose handles PreLoad puts into soundId, so
 * PreLoad must run before any Android effect plays. Volumes come from GameProfile.Config and are
 * combined differently per platform.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


namespace FENDEZA
{
    public class AudioManager
    {
        public AudioManager() { }

        private static string FirstMusic = "FirstLoad";
        private static string BGM = "Music";

        /// <summary>
        /// Cache of loaded clips keyed by file name with ".mp3" already appended, shared by music
        /// and Unity effects.
        /// </summary>
        private static Dictionary<string, AudioClip> loadedClip = new Dictionary<string, AudioClip>();
        /// <summary>
        /// Maps an audio config ID to the handle SoundTool.loadSound returned; only configs with
        /// AudioType 0 are entered.
        /// </summary>
        private static Dictionary<string, int> soundId = new Dictionary<string, int>();

        public static void Init()
        {
            loadedClip = new Dictionary<string, AudioClip>();
        }
        public static void PreLoad()
        {
            // Starting from an empty map and no native sounds lets PreLoad run again without
            // Dictionary.Add failing on IDs from the last run.
            soundId = new Dictionary<string, int>();
            SoundTool.unloadAllSound();
            for (int i = 0; i < GameData.Data.AudioConfigs.Count; i++)
            {
                XAudioConfig config = GameData.Data.AudioConfigs[i];
                if (config.AudioType != 0)
                {
                    continue;
                }
                int id = SoundTool.loadSound(config.Route);
                // Two configs with the same ID make Dictionary.Add throw.
                soundId.Add(config.ID, id);
            }
        }
        /// <summary>
        /// 播放背景M音乐，其他音乐会顶掉背景音乐
        /// </summary>
        /// <param name="audio">音频文件名</param>
        /// <param name="isLoop">是否循环</param>
        public static void PlayMusic(string audio, bool isLoop = true)
        {
            GameController.I.StartCoroutine(LoadPlayMusic(audio, isLoop));
        }

        private static IEnumerator LoadPlayMusic(string audio, bool isLoop)
        {
            // The current track stops before loading, so it is silent while an uncached file
            // downloads.
            StopMusic();
            audio = audio + ".mp3";
            AudioClip clip;
            if (loadedClip.ContainsKey(audio))
            {
                clip = loadedClip[audio];
            }
            else
            {
                string path = TPath.GetWWWPath("Audio/" + audio);
                WWW musicStream = new WWW(path);
                yield return musicStream;
                // GetAudioClip(false, true) asks for a 2D clip that streams rather than being
                // fully loaded first.
                clip = musicStream.GetAudioClip(false, true);
                musicStream.Dispose();
                // Two loads of the same uncached file may run at once; the later one stores its
                // clip again.
                loadedClip[audio] = clip;
            }
            AudioController.I.music.clip = clip;
            AudioController.I.music.loop = isLoop;
            AudioController.I.music.Play();
        }
        public static void StopMusic()
        {
            // Returns quietly when there is no AudioController or music source yet.
            if (AudioController.I == null || AudioController.I.music == null) return;
            if (AudioController.I.music.isPlaying)
                AudioController.I.music.Stop();
        }


        /// <summary>
        /// 播放单次音效，不影响持续音效播放
        /// </summary>
        /// <param name="audio">音频文件名</param>
        /// <param name="endAction">播放结束回调</param>
        public static void PlayOneShotEffect(string audio, Action endAction = null)
        {
            // Android effects play through the native handles from PreLoad; other platforms load
            // and play an mp3 on the Unity effect source.
            if (Application.platform == RuntimePlatform.Android)
            {
                GameController.I.StartCoroutine(PlayEffectAN(audio, endAction));
            }
            else
            {
                GameController.I.StartCoroutine(LoadPlayEffect(audio, endAction));
            }
        }
        /// <summary>
        /// 播放Unity本地音效，非Android平台
        /// </summary>
        /// <param name="audio">音频文件名</param>
        /// <param name="endAction">播放结束回调</param>
        public static IEnumerator LoadPlayEffect(string audio, Action endAction = null)
        {
            audio = audio + ".mp3";
            AudioClip clip;
            if (loadedClip.ContainsKey(audio))
            {
                clip = loadedClip[audio];
            }
            else
            {
                string path = TPath.GetWWWPath("Audio/" + audio);
                WWW effectStream = new WWW(path);
                yield return effectStream;
                clip = effectStream.GetAudioClip(false, true, AudioType.MPEG);
                effectStream.Dispose();
                loadedClip[audio] = clip;
            }
            AudioController.I.effect.PlayOneShot(clip);
            if (endAction != null)
            {
                // The callback waits the clip's length in seconds, for example 0.8 s for a
                // 0.8-second click, counted from when playback starts.
                yield return new WaitForSeconds(clip.length);
                endAction();
            }
        }
        public static IEnumerator PlayEffectAN(string audio, Action endAction = null)
        {
            // Here audio is a config ID, not a file name; an ID PreLoad did not register, such as
            // one with AudioType other than 0, makes the lookup throw KeyNotFoundException.
            SoundTool.playSound(soundId[audio], AudioController.I.nativeEffectVolume);
            if (endAction != null)
            {
                // The wait comes from the config's Length field, since no AudioClip exists on this
                // path.
                yield return new WaitForSeconds(GameData.Data.AudioConfig[audio].Length);
                endAction();
            }
        }
        public static void StopEffect()
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                SoundTool.stopAllSound();
            }
            else
            {
                if (AudioController.I.effect == null) return;
                if (AudioController.I.effect.isPlaying)
                    AudioController.I.effect.Stop();
            }
        }
        /// <summary>
        /// 加载时候音乐
        /// </summary>
        public static void PlayFirstMusic()
        {
            PlayMusic(FirstMusic, false);
        }
        /// <summary>
        /// 背景音乐
        /// </summary>
        public static void PlayBGM()
        {
            PlayMusic(BGM);
        }
        public static void PlayClickEffect(Action endAction = null)
        {
            PlayOneShotEffect("ButtonClick", endAction);
        }
        /// <summary>
        /// 设置背景音乐音量
        /// </summary>
        public static void SetMusicVolume()
        {
            float musicVolume = Convert.ToSingle(GameProfile.Config.musicVolume);
            float musicSourceVolume = Convert.ToSingle(GameProfile.Config.musicSourceVolume);
            // Effective volume is the product of the two settings, e.g. musicVolume 0.5 and
            // musicSourceVolume 0.8 give 0.4.
            AudioController.I.music.volume = musicVolume * musicSourceVolume;
        }
        /// <summary>
        /// 设置音效音量
        /// </summary>
        public static void SetSoundVolume()
        {
            float soundVolume = Convert.ToSingle(GameProfile.Config.soundVolume);
            float soundSourceVolume = Convert.ToSingle(GameProfile.Config.soundSourceVolume);
            // On Android only soundVolume is used, stored as the native volume that PlayEffectAN
            // passes to SoundTool; elsewhere it is multiplied by soundSourceVolume as for music.
            if (Application.platform == RuntimePlatform.Android)
            {
                AudioController.I.nativeEffectVolume = soundVolume;
            }
            else
            {
                AudioController.I.effect.volume = soundVolume * soundSourceVolume;
            }
        }
    }

}
