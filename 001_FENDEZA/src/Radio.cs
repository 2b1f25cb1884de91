/*
 * Plays a list of voice messages fetched from a server through the voice SDK. Init fetches the
 * list with GetRadioList. Play starts PlayRadio, which plays the message at PlayIndex and, once
 * the list is used up, fetches again keyed on the last played ID and starts over from the first
 * entry. All state is static and shared, and isGettingRadioList makes playback wait while a fetch
 * is running.
 */
using CloudVoiceVideoTroops;
using LitJson;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

namespace FENDEZA
{
    public class Radio
    {

        static List<VoiceMessage> PlayList = new List<VoiceMessage>();
        static bool isGettingRadioList = false;

        public static bool isRunning = false;

        static Coroutine nextCoroutine = null;
        static Coroutine getListCoroutine;
        static float audioCD = 2;

        /// <summary>
        /// When false, each Play call plays one message and then calls end; when true, the next
        /// message follows after audioCD seconds.
        /// </summary>
        static bool isLoop = false;

        public static int ID = 0;
        public static int Version = 1;

        public static void Init()
        {
            PlayIndex = 0;
            QMonoSingleton<GameController>.I.StartCoroutine(GetRadioList());
        }


        public static void Play(Action end = null)
        {
            if (QMonoSingleton<SDKController>.I == null)
                return;

            // If voice is not ready, end still runs, so a caller waiting on it can carry on.
            if (QMonoSingleton<SDKController>.I.VoiceInited == false)
            {
                if (end != null)
                    end();
                return;
            }

            // isRunning blocks a second Play until Stop clears it.
            if (isRunning)
                return;

            isRunning = true;
            PlayRadio(end);
        }



        #region 播放器
        //当前播放的下标
        static int PlayIndex;
        private static void PlayRadio(Action end = null)
        {
            //正在获取列表，下一帧再试
            if (isGettingRadioList)
            {
                // Retries on the next frame (delay 0) until the fetch finishes, keeping the same
                // end callback.
                QMonoSingleton<GameController>.I.StartCoroutine(TAsync.DelayAction(0, () => PlayRadio(end)));
                return;
            }

            //停止播放
            if (!isRunning)
            {
                if (end != null)
                    end();
                return;
            }

            //目前没有消息
            if (PlayList.Count == 0)
            {
                if (end != null)
                    end();
                return;
            }

            //已经播放完当前列表，获取新的列表
            if (PlayIndex >= PlayList.Count)
            {
                // ID goes into the request URL, so the next fetch is keyed on the last message
                // played.
                ID = PlayList[PlayList.Count - 1].MessageId;
                PlayIndex = 0;
                Debug.Log("列表全部播放完成，获取新的列表");

                QMonoSingleton<GameController>.I.StartCoroutine(GetRadioList(() =>
                {
                    Debug.Log("获取列表完成，当前列表从头开始播放");
                    PlayRadio(end);
                }));
                return;
            }

            //播放当前消息
            CvMonoSingleton<VideoTroopsAPI>.Instance.AudioToolsPlayOnlineAudio(PlayList[PlayIndex].Url, (string data) =>
            {
                // The index moves on only in the completion callback, so a message counts as
                // played once the SDK reports back.
                PlayIndex++;

                //检测是否循环播放
                if (isLoop)
                {
                    nextCoroutine =
                        QMonoSingleton<GameController>.I.StartCoroutine
                            (TAsync.DelayAction(audioCD,
                                                () =>
                                                {
                                                    Debug.Log("播放下一条");
                                                    // Looped calls pass no end callback, so end does not
                                                    // run again from later messages.
                                                    PlayRadio();
                                                }));
                }
                else
                {
                    if (end != null)
                        end();
                }
            });
        }


        public static void Stop()
        {
            if (QMonoSingleton<SDKController>.I != null)
            {
                if (QMonoSingleton<SDKController>.I.VoiceInited == false)
                    return;
            }


            if (!isRunning)
                return;

            isRunning = false;
            StopRadio();
        }

        private static void StopRadio()
        {
            // Cancels a pending delayed next-message call, then stops the audio itself.
            if (nextCoroutine != null && QMonoSingleton<GameController>.I != null)
                QMonoSingleton<GameController>.I.StopCoroutine(nextCoroutine);
            CvMonoSingleton<VideoTroopsAPI>.Instance.AudioToolsStopPlayAudio();
        }
        #endregion

        #region 获取
        private const string GET_RADIO_LIST_URL = "http://voice.example/api/Voice/list/{0}/{1}";
        public static IEnumerator GetRadioList(Action endAction = null)
        {
            Debug.Log("获取播放列表");
            isGettingRadioList = true;

            string url = string.Format(GET_RADIO_LIST_URL, ID, Version);
            UnityWebRequest request = UnityWebRequest.Get(url);
            // The request times out after 3 seconds. On error the old list is kept and endAction
            // still runs.
            request.timeout = 3;
            yield return request.SendWebRequest();

            if (!string.IsNullOrEmpty(request.error))
            {
                Debuger.Log(request.error);
                request.Dispose();
                isGettingRadioList = false;
                if (endAction != null)
                    endAction();
                yield break;
            }

            string json = Convert.ToString(request.downloadHandler.text);

            PlayList = JsonMapper.ToObject<List<VoiceMessage>>(json);

            // An empty answer for a nonzero ID retries from ID 0, which asks for the full list.
            // The busy flag stays set and endAction is passed on to that retry.
            if (PlayList.Count == 0 && ID != 0)
            {
                Debug.Log("最新列表为空，从0开始获取");
                ID = 0;
                request.Dispose();
                QMonoSingleton<GameController>.I.StartCoroutine(GetRadioList(endAction));
                yield break;
            }

            request.Dispose();
            isGettingRadioList = false;

            if (endAction != null)
                endAction();
        }
        #endregion
    }
}
