/*
 * Plays background music and sound effects through the AudioController singleton. Coroutines
 * started on GameController.I run the playback. On desktop and editor, clips are loaded from the
 * Audio folder with WWW and cached by file name. On Android, effects instead go through SoundTool
 * ids that PreLoad registers from the audio configs. Volumes are taken from GameProfile.Config and
 * multiplied by a per-source factor, except for Android effects.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using System;

namespace FENDEZA
{
    public class AudioManager
    {
        private static string FirstMusic = "FirstLoad";
        private static string BGM = "Music";
        /// <summary>
        /// Clip cache keyed by the file name with ".mp3" appended, so PlayMusic("Music") stores its
        /// clip under "Music.mp3"; music and effects share this cache.
        /// </summary>
        private static Dictionary<string, AudioClip> loadedClip = new Dictionary<string, AudioClip>();
        
        /// <summary>
        /// Native sound ids keyed by audio config ID; PlayEffectAN reads it, so an effect must be
        /// listed here before it can play on Android.
        /// </summary>
        private static Dictionary<string,int> soundId = new Dictionary<string, int>();


        public static void Init()
        {
            // Only the clip cache is reset here; soundId is rebuilt in PreLoad.
            loadedClip = new Dictionary<string, AudioClip>();
        }

        public static void PreLoad()
        {
            // Unloading every native sound and starting a fresh dictionary lets PreLoad run again
            // without Add hitting keys from an earlier run. IDs must still be unique within the
            // configs, because Dictionary.Add throws on a repeated key.
            soundId = new Dictionary<string, int>();
            SoundTool.unloadAllSound();
            for (var i = 0; i < GameData.Data.AudioConfigs.Count; i++)
            {
                var audio = GameData.Data.AudioConfigs[i];
                // Only configs with AudioType 0 are loaded as native sounds; every other type is
                // skipped.
                if(audio.AudioType!=0)
                    continue;
                var clip = SoundTool.loadSound(audio.Route);
                soundId.Add(audio.ID,clip);
            }
        }

        public static void PlayMusic(string audio, bool isLoop = true)
        {
            GameController.I.StartCoroutine(LoadPlayMusic(audio, isLoop));
        }

        private static IEnumerator LoadPlayMusic(string audio, bool isLoop)
        {
            // The current track stops before the new clip finishes loading, so nothing plays
            // during a download.
            StopMusic();
            audio += ".mp3";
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
                // Arguments are 3D off and streaming on.
                clip = musicStream.GetAudioClip(false, true);
                musicStream.Dispose();
                // Two overlapping loads of the same uncached name both store it; the later one wins.
                loadedClip[audio] = clip;
            }
            AudioController.I.music.clip = clip;
            AudioController.I.music.loop = isLoop;
            AudioController.I.music.Play();
        }

        public static void StopMusic()
        {
            if(AudioController.I == null || AudioController.I.music == null)
                return;
            if(AudioController.I.music.isPlaying)
                AudioController.I.music.Stop();
        }

        /// <summary>
        /// On Android the name is looked up as a config ID in soundId, with no ".mp3" suffix; every
        /// other platform loads the clip file by name.
        /// </summary>
        public static void PlayOneShotEffect(string audio, Action endAction = null)
        {
            if(Application.platform == RuntimePlatform.Android)
                GameController.I.StartCoroutine(PlayEffectAN(audio, endAction));
            else
                GameController.I.StartCoroutine(LoadPlayEffect(audio, endAction));
        }

        public static IEnumerator LoadPlayEffect(string audio, Action endAction = null)
        {
            audio += ".mp3";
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
            
            // When endAction is set, it runs one clip length after PlayOneShot starts, for example
            // 1.2 s for a 1.2 s clip. Stopping the effect early does not cancel it.
            AudioController.I.effect.PlayOneShot(clip);
            if (endAction == null)
                yield break;
            yield return new WaitForSeconds(clip.length);
            endAction();
        }
        
        public static IEnumerator PlayEffectAN(string audio, Action endAction = null)
        {
            // soundId[audio] throws KeyNotFoundException if PreLoad did not register this ID. The
            // wait below uses the configured Length rather than the clip's real length.
            SoundTool.playSound(soundId[audio],AudioController.I.nativeEffectVolume);
            if (endAction == null)
                yield break;
            yield return new WaitForSeconds(GameData.Data.AudioConfig[audio].Length);
            endAction();
        }

        public static void StopEffect()
        {
            // On Android this stops every native sound, not only the last effect.
            if (Application.platform == RuntimePlatform.Android)
                SoundTool.stopAllSound();
            else
            {
                if(AudioController.I.effect == null)
                    return;
                if(AudioController.I.effect.isPlaying)
                    AudioController.I.effect.Stop();
            }
        }

        public static void PlayFirstMusic()
        {
            PlayMusic(FirstMusic, false);
        }

        public static void PlayBGM()
        {
            PlayMusic(BGM);
        }

        public static void PlayClickEffect(Action endAction = null)
        {
            PlayOneShotEffect("ButtonClick", endAction);
        }

        public static void SetMusicVolume()
        {
            float volume = Convert.ToSingle(GameProfile.Config.musicVolume);
            float source = Convert.ToSingle(GameProfile.Config.musicSourceVolume);
            // The effective volume is the product of the two settings, so 0.5 with a source factor
            // of 0.8 gives 0.4.
            AudioController.I.music.volume = volume * source;
        }
        public static void SetSoundVolume()
        {
            float volume = Convert.ToSingle(GameProfile.Config.soundVolume);
            float source = Convert.ToSingle(GameProfile.Config.soundSourceVolume);
            // On Android the native effect volume takes only soundVolume; the source factor is
            // used on the other platforms.
            if (Application.platform == RuntimePlatform.Android)
                AudioController.I.nativeEffectVolume = volume;
            else
                AudioController.I.effect.volume = volume * source;
            
        }
    }
}
