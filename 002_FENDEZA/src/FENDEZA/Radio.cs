/*
 * Plays a server-held list of voice messages through the voice SDK, one message at a time.
 * GetRadioList fetches the list for the current ID and Version and replaces PlayList. PlayRadio
 * plays the entry at PlayIndex; once the list is used up, it stores the last ID and fetches again.
 * isGettingRadioList makes playback wait while a fetch is running. isRunning is set by Play and
 * cleared only by Stop, and it controls both starting and carrying on.
 */
using System;
using System.Collections;
using CloudVoiceVideoTroops;
using LitJson;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

namespace FENDEZA
{
    public class Radio
    {
        static List<VoiceMessage> PlayList = new List<VoiceMessage>();

        static int PlayIndex;

        static bool isGettingRadioList = false;
        public static bool isRunning = false;

        static Coroutine nextCoroutine = null;

        const float audioCD = 2f;

        static bool isLoop = false;

        /// <summary>
        /// Message ID sent with each list request. It is set to the last entry's ID when a list is
        /// used up, and reset to 0 when the request for it returns an empty list.
        /// </summary>
        public static int ID = 0;
        public static int Version = 1;

        public static void Init()
        {
            PlayIndex = 0;
            QMonoSingleton<GameController>.I.StartCoroutine(GetRadioList());
        }
        public static void Play(System.Action end=null)
        {
            if (QMonoSingleton<SDKController>.I == null)
                return;
            if (!QMonoSingleton<SDKController>.I.VoiceInited)
            {
                // With voice not ready the end callback, if any, is called directly.
                end?.Invoke();
                return;
            }
            // isRunning is cleared only by Stop, so a second Play before Stop does nothing, even
            // after the first message has ended.
            if (isRunning)
                return;
            isRunning = true;
            PlayRadio(end);
        }
        static void PlayRadio(System.Action end=null)
        {
            // While a fetch is in progress, play is tried again on the next frame.
            if (isGettingRadioList)
            {
                QMonoSingleton<GameController>.I.StartCoroutine(TAsync.DelayAction(0, () => PlayRadio(end)));
                return;
            }
            if (!isRunning)
            {
                end?.Invoke();
                return;
            }
            if(PlayList.Count == 0)
            {
                end?.Invoke();
                return;
            }
            // The whole list has played. The next request uses the last message's ID, and playback
            // starts again from index 0 of the new list.
            if(PlayIndex>= PlayList.Count)
            {
                ID = PlayList[PlayList.Count - 1].MessageId;
                PlayIndex = 0;
                Debug.Log("列表全部播放完成，获取新的列表");
                QMonoSingleton<GameController>.I.StartCoroutine(GetRadioList(() => {
                    Debug.Log("获取列表完成，当前列表从头开始播放");
                    PlayRadio(end);
                }));
                return;
            }
            // The index moves on only when the SDK reports the message done. While isLoop stays
            // false, that report calls end instead of playing the next message audioCD seconds
            // later.
            VideoTroopsAPI.Instance.AudioToolsPlayOnlineAudio(PlayList[PlayIndex].Url, (string data) => {
                PlayIndex++;
                if (isLoop)
                {
                    nextCoroutine = QMonoSingleton<GameController>.I.StartCoroutine(TAsync.DelayAction(audioCD, () =>
                    {
                        Debug.Log("播放下一条");
                        PlayRadio();
                    }));
                }
                else
                {
                    end?.Invoke();
                }
            });
        }
        public static void Stop()
        {
            // A missing SDK controller does not stop Stop from running, unlike Play.
            if(QMonoSingleton<SDKController>.I != null && !QMonoSingleton<SDKController>.I.VoiceInited)
                return;
            if (!isRunning)
                return;
            isRunning = false;
            StopRadio();
        }
        static void StopRadio()
        {
            if (nextCoroutine != null && QMonoSingleton<GameController>.I != null)
                QMonoSingleton<GameController>.I.StopCoroutine(nextCoroutine);
            VideoTroopsAPI.Instance.AudioToolsStopPlayAudio();
        }

        const string GET_RADIO_LIST_URL = "http://voice-server.example/api/Voice/list/{0}/{1}";
        public static IEnumerator GetRadioList(System.Action endAction = null)
        {
            Debug.Log("获取播放列表");
            isGettingRadioList = true;
            string url = string.Format(GET_RADIO_LIST_URL, ID, Version);
            UnityWebRequest request = UnityWebRequest.Get(url);
            request.timeout = 3;
            yield return request.SendWebRequest();
            // On failure the old PlayList is kept and endAction still runs.
            if (!string.IsNullOrEmpty(request.error))
            {
                Debuger.Log(request.error);
                request.Dispose();
                isGettingRadioList = false;
                endAction?.Invoke();
                yield break;
            }
            string json = Convert.ToString(request.downloadHandler.text);
            PlayList = JsonMapper.ToObject<List<VoiceMessage>>(json);
            // An empty list for a nonzero ID leads to one more request from ID 0, and
            // isGettingRadioList stays set until that request ends.
            if(PlayList.Count == 0 && ID != 0)
            {
                Debug.Log("最新列表为空，从0开始获取");
                ID = 0;
                request.Dispose();
                QMonoSingleton<GameController>.I.StartCoroutine(GetRadioList(endAction));
                yield break;
            }
            request.Dispose();
            isGettingRadioList = false;
            endAction?.Invoke();
        }
    }
}
