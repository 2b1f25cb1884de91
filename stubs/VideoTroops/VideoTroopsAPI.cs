// Stand-in for the CloudVoiceVideoTroops voice SDK. There is no microphone: a recording is a
// silent 8 kHz 8-bit mono WAV as long as the stand-in's time between start and stop. It is
// uploaded to the voice SDK's host (the stand-in server, reached through http_proxy), which
// serves it back at the URL the second callback gets. Compiled into the main assembly, since it
// derives from the project's CvMonoSingleton<T>.
using System;
using System.Collections;
using System.Net.Http;
using System.Threading.Tasks;
using UnityEngine;

namespace CloudVoiceVideoTroops
{
    public delegate void Callback<T>(T arg);

    public enum CvListenerEven
    {
    }

    public class VideoTroopsAPI : CvMonoSingleton<VideoTroopsAPI>
    {
        const string UploadUrl = "http://voice-sdk.example/voice/";
        const int BytesPerSecond = 8000;
        static readonly HttpClient client = new HttpClient();

        bool isRecording;
        float recordStart;
        Action<string> recordedCallback;
        Action<string> uploadedCallback;
        Coroutine playing;

        public void ChatSDKInit(int mode, string appId, int environment, Action<string> callback)
        {
            callback("{\"msg\":\"success\",\"result\":0}");
        }

        public void AudioToolsStartRecord(int mode, Action<string> onRecorded, Action<string> onUploaded, Action<string> onVolume, string extra)
        {
            isRecording = true;
            recordStart = Time.time;
            recordedCallback = onRecorded;
            uploadedCallback = onUploaded;
        }

        public bool AudioToolsIsRecording()
        {
            return isRecording;
        }

        public void AudioToolsStopRecord()
        {
            isRecording = false;
            int duration = (int)((Time.time - recordStart) * 1000);
            string name = Guid.NewGuid().ToString("N") + ".wav";
            recordedCallback("{\"filePath\":\"" + name + "\",\"voiceDuration\":" + duration + "}");
            StartCoroutine(Upload(name, Wav(duration)));
        }

        IEnumerator Upload(string name, byte[] wav)
        {
            Task<HttpResponseMessage> task = client.PutAsync(UploadUrl + name, new ByteArrayContent(wav));
            yield return Collect(task);
            if (task.IsFaulted || !task.Result.IsSuccessStatusCode)
            {
                Debug.LogError("voice upload failed: " + (task.IsFaulted ? task.Exception.GetBaseException().Message : task.Result.StatusCode.ToString()));
                yield break;
            }
            uploadedCallback("{\"voiceUrl\":\"" + UploadUrl + name + "\"}");
        }

        public void AudioToolsPlayOnlineAudio(string url, Action<string> callback)
        {
            AudioToolsStopPlayAudio();
            playing = StartCoroutine(Play(url, callback));
        }

        IEnumerator Play(string url, Action<string> callback)
        {
            Task<byte[]> task = client.GetByteArrayAsync(url);
            yield return Collect(task);
            if (task.IsFaulted)
            {
                callback("{\"result\":1,\"msg\":\"" + task.Exception.GetBaseException().Message.Replace("\"", "'") + "\"}");
                yield break;
            }
            yield return new WaitForSeconds(Math.Max(0, task.Result.Length - 44) / (float)BytesPerSecond);
            playing = null;
            callback("{\"result\":0,\"msg\":\"success\"}");
        }

        /// <summary>As the engine's web requests: the next frame waits for the answer, so frames decide when it comes.</summary>
        static IEnumerator Collect(Task task)
        {
            yield return null;
            ((IAsyncResult)task).AsyncWaitHandle.WaitOne();
        }

        public void AudioToolsStopPlayAudio()
        {
            if (playing != null)
                StopCoroutine(playing);
            playing = null;
        }

        static byte[] Wav(int milliseconds)
        {
            int size = BytesPerSecond * milliseconds / 1000;
            byte[] wav = new byte[44 + size];
            void Put(int at, string text) { for (int i = 0; i < text.Length; i++) wav[at + i] = (byte)text[i]; }
            Put(0, "RIFF"); BitConverter.GetBytes(36 + size).CopyTo(wav, 4); Put(8, "WAVEfmt ");
            BitConverter.GetBytes(16).CopyTo(wav, 16); BitConverter.GetBytes((short)1).CopyTo(wav, 20);
            BitConverter.GetBytes((short)1).CopyTo(wav, 22); BitConverter.GetBytes(BytesPerSecond).CopyTo(wav, 24);
            BitConverter.GetBytes(BytesPerSecond).CopyTo(wav, 28); BitConverter.GetBytes((short)1).CopyTo(wav, 32);
            BitConverter.GetBytes((short)8).CopyTo(wav, 34); Put(36, "data"); BitConverter.GetBytes(size).CopyTo(wav, 40);
            Array.Fill(wav, (byte)128, 44, size);
            return wav;
        }
    }
}
