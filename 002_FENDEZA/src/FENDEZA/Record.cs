/*
 * Records a voice clip through the voice SDK. When the clip is long enough, it stamps the
 * profile's record time, posts the uploaded clip's URL to the voice server and plays the clip
 * back. Init must run first so that MinTime is loaded from config. Start and Stop act only when
 * the voice SDK is ready or its controller is absent, and only when the recording state allows it.
 */
using CloudVoiceVideoTroops;
using LitJson;
using UnityEngine;
using UnityEngine.Networking;

namespace FENDEZA
{
    public class Record
    {
        /// <summary>
        /// Loaded from the Record config. MinTime is multiplied by 1000 before it is compared with
        /// voiceDuration.
        /// </summary>
        public static float MaxTime;
        public static float MinTime;
        public static float RecordCD;

        public static void Init()
        {
            MaxTime = GameData.Data.Record["MaxTime"].Value;
            MinTime = GameData.Data.Record["MinTime"].Value;
            RecordCD = GameData.Data.Record["RecordCD"].Value;
        }

        const string POST_RADIO_LIST_URL = "http://voice-server.example/api/Voice/new";
        /// <summary>
        /// Sends the voice URL as a form field with an empty name. A failure is only logged and is
        /// not retried.
        /// </summary>
        public static System.Collections.IEnumerator PostRadio(string postData)
        {
            string url = POST_RADIO_LIST_URL;
            Debug.Log($"======={url}===========");
            Debug.Log($"======={postData}===========");
            WWWForm postForm = new WWWForm();
            postForm.headers["Content-Type"] = "application/json";
            postForm.AddField(string.Empty, postData);
            UnityWebRequest request = UnityWebRequest.Post(url, postForm);
            request.timeout = 3;
            yield return request.SendWebRequest();
            Debug.Log($"======={request.responseCode}===========");
            if (!string.IsNullOrEmpty(request.error))
            {
                Debuger.Log(request.error);
                request.Dispose();
                yield break;
            }
            request.Dispose();
        }

        /// <summary>
        /// When this is false, both SDK callbacks return at once: the recording still runs, but
        /// nothing is saved, posted or played.
        /// </summary>
        public static bool isSend = true;

        public static void Start()
        {
            StartRecord();
        }
        static void StartRecord()
        {
            if (QMonoSingleton<SDKController>.I != null && !QMonoSingleton<SDKController>.I.VoiceInited)
                return;
            if (VideoTroopsAPI.Instance.AudioToolsIsRecording())
            {
                return;
            }
            // Shared by both callbacks: the upload callback filters on the duration stored by the
            // record callback. Because it starts at 0, an upload reported before that point is
            // skipped whenever MinTime is not negative.
            int duration = 0;
            VideoTroopsAPI.Instance.AudioToolsStartRecord(2,
                (string msg) =>
                {
                    if (!isSend)
                        return;
                    JsonData jsonObj = JsonMapper.ToObject(msg);
                    duration = JsonHelp.getIntValue(jsonObj, "voiceDuration");
                    // E.g. with MinTime 1.5, clips of 1500 or less are dropped.
                    if (duration <= MinTime*1000)
                        return;
                    Debug.Log("录音完成:" + msg);
                    GameProfile.Profile.RecordTime = System.DateTime.Now;
                    GameProfile.SaveProfile();
                },
                 (string uploadMsg) =>
                 {
                     if (!isSend)
                         return;
                     if (duration <= MinTime * 1000)
                         return;
                     Debug.Log("上传完成:" + uploadMsg);

                     JsonData jsonObj = JsonMapper.ToObject(uploadMsg);
                     string url = JsonHelp.getStringValue(jsonObj, "voiceUrl");

                     Debug.Log(url);

                     // The post runs as a coroutine on the game controller, while the clip is
                     // played back straight away.
                     QMonoSingleton<GameController>.I.StartCoroutine(PostRadio(url));
                     VideoTroopsAPI.Instance.AudioToolsPlayOnlineAudio(url, (string data) =>
                     {
                         Debug.Log("播放url完成:" + data);
                     });
                 }, null, string.Empty);
        }

        public static void Stop()
        {
            StopRecord();
        }
        static void StopRecord()
        {
            if (QMonoSingleton<SDKController>.I != null && !QMonoSingleton<SDKController>.I.VoiceInited)
                return;
            // Calling stop when nothing is recording does nothing.
            if (!VideoTroopsAPI.Instance.AudioToolsIsRecording())
            {
                return;
            }

            VideoTroopsAPI.Instance.AudioToolsStopRecord();
        }
    }
}
