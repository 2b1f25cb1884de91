/*
 * Records a voice clip through the voice SDK and, once it is uploaded, posts the clip's URL to the
 * voice server and plays it back. Init must run first to load MaxTime, MinTime and RecordCD from
 * game data, though this class reads only MinTime. Start and Stop return early when voice is not
 * initialised, or when recording is already on or off.
 */
using CloudVoiceVideoTroops;
using LitJson;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

namespace FENDEZA
{
    public class Record
    {
        /// <summary>
        /// When isSend is false, both callbacks of a recording do nothing, so the clip is neither
        /// marked as recorded nor posted.
        /// </summary>
        public static bool isSend = true;

        private const string POST_RADIO_LIST_URL= "http://voice.example/api/Voice/new";

        public static float MaxTime;
        public static float MinTime;
        public static float RecordCD;

        public static void Init()
        {
            MaxTime = GameData.Data.Record["MaxTime"].Value;
            MinTime = GameData.Data.Record["MinTime"].Value;
            RecordCD = GameData.Data.Record["RecordCD"].Value;
        }

        public static IEnumerator PostRadio(string postData)
        {
            string url = POST_RADIO_LIST_URL;
            Debug.Log("=======" + url + "===========");
            Debug.Log("=======" + postData + "===========");
            WWWForm postForm = new WWWForm();
            postForm.headers["Content-Type"] = "application/json";
            // The data goes in as one form field with an empty name, under a JSON content type set
            // on the form headers.
            postForm.AddField("", postData);
            UnityWebRequest request = UnityWebRequest.Post(url, postForm);
            request.timeout = 3;

            yield return request.SendWebRequest();

            Debug.Log("=======" + request.responseCode + "===========");

            // Errors are only logged, and the response body is not read in either case.
            if (!string.IsNullOrEmpty(request.error))
            {
                Debuger.Log(request.error);
                request.Dispose();
                yield break;
            }

            request.Dispose();
        }



        #region 录制
        public static void Start()
        {
            StartRecord();
        }

        private static void StartRecord()
        {
            // A null SDKController lets the call through; only an SDK that is present but not
            // voice-ready stops it.
            if (QMonoSingleton<SDKController>.I != null)
            {
                if (QMonoSingleton<SDKController>.I.VoiceInited == false)
                    return;
            }

            if (CvMonoSingleton<VideoTroopsAPI>.Instance.AudioToolsIsRecording())
                return;

            // Both callbacks share duration: the record-finished callback sets it, and the upload
            // callback reads it to apply the same minimum.
            int duration = 0;

            CvMonoSingleton<VideoTroopsAPI>.Instance.AudioToolsStartRecord(2, (string msg) =>
            {
                if (!isSend)
                    return;
                JsonData data = JsonMapper.ToObject(msg);
                string localPath = JsonHelp.getStringValue(data, "filePath");
                duration = JsonHelp.getIntValue(data, "voiceDuration");
                // voiceDuration is compared in milliseconds. With MinTime 1.5, clips of 1500 ms or
                // less are dropped and RecordTime is not updated.
                if (duration <= MinTime * 1000f)
                    return;
                Debug.Log("录音完成:" + msg);
                // RecordTime holds the time of the last accepted recording.
                GameProfile.Profile.RecordTime = DateTime.Now;
                GameProfile.SaveProfile();


            }, (uploadMsg) =>
            {
                if (!isSend)
                    return;
                if (duration <= MinTime * 1000f)
                    return;
                Debug.Log("上传完成:" + uploadMsg);
                JsonData data = JsonMapper.ToObject(uploadMsg);
                string voiceUrl = JsonHelp.getStringValue(data, "voiceUrl");
                Debug.Log(voiceUrl);
                // Posting and playback start together, so playback does not wait for the post to
                // finish.
                QMonoSingleton<GameController>.I.StartCoroutine(PostRadio(voiceUrl));
                CvMonoSingleton<VideoTroopsAPI>.Instance.AudioToolsPlayOnlineAudio(voiceUrl, (string playMsg) =>
                {
                    Debug.Log("播放url完成:" + playMsg);
                });
            }, null, "");
        }

        public static void Stop()
        {
            StopRecord();

        }
        private static void StopRecord()
        {
            if (QMonoSingleton<SDKController>.I != null)
            {
                if (QMonoSingleton<SDKController>.I.VoiceInited == false)
                    return;
            }

            if (!CvMonoSingleton<VideoTroopsAPI>.Instance.AudioToolsIsRecording())
                return;

            CvMonoSingleton<VideoTroopsAPI>.Instance.AudioToolsStopRecord();

        }

        #endregion

    }
}
