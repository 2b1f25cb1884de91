// Stand-in for the Unity engine: WWW, WWWForm and UnityEngine.Networking.UnityWebRequest. Plain
// paths and file:// are read from disk, http:// goes through HttpClient (which honours http_proxy).
// Each request runs on a background task; the next frame collects it (isDone is set by frames).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using StandIn;

namespace UnityEngine
{
    internal sealed class WebCall
    {
        static readonly HttpClient http = new HttpClient { Timeout = System.Threading.Timeout.InfiniteTimeSpan };
        readonly string url, method;
        readonly byte[] body;
        readonly Dictionary<string, string> headers;
        readonly int timeout;
        readonly Task task;
        internal byte[] data;
        internal string error;
        internal long code;
        internal bool done;
        internal AsyncOperation op;

        internal WebCall(string url, string method = "GET", byte[] body = null, Dictionary<string, string> headers = null, int timeout = 0)
        {
            this.url = url; this.method = method; this.body = body; this.headers = headers; this.timeout = timeout;
            task = Task.Run(Run);
            Engine.web.Add(this);
        }

        void Run()
        {
            try
            {
                if (url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || url.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
                {
                    using var req = new HttpRequestMessage(new HttpMethod(method), url);
                    if (body != null) req.Content = new ByteArrayContent(body);
                    foreach (KeyValuePair<string, string> h in headers ?? new Dictionary<string, string>())
                        if (!req.Headers.TryAddWithoutValidation(h.Key, h.Value) && req.Content != null)
                        {
                            req.Content.Headers.Remove(h.Key);
                            req.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
                        }
                    // A timeout of 0 gives a 100-second limit here, whereas in Unity 0 means the
                    // request never times out.
                    using var cts = new CancellationTokenSource(TimeSpan.FromSeconds(timeout > 0 ? timeout : 100));
                    using HttpResponseMessage resp = http.Send(req, cts.Token);
                    code = (long)resp.StatusCode;
                    data = resp.Content.ReadAsByteArrayAsync(cts.Token).GetAwaiter().GetResult();
                    if (code >= 400) error = $"HTTP/1.1 {code} {resp.ReasonPhrase}";
                }
                else
                {
                    string path = url.StartsWith("file://", StringComparison.OrdinalIgnoreCase) ? Uri.UnescapeDataString(url.Substring(7)) : url;
                    if (File.Exists(path)) { data = File.ReadAllBytes(path); code = 200; }
                    else error = "no file at " + path;
                }
            }
            catch (OperationCanceledException) { error = "no answer in time"; }
            catch (HttpRequestException) { error = "the host is not reached"; }
            catch (Exception e) { error = e.Message; }
        }

        internal void Finish()
        {
            if (done) return;
            // The collecting frame blocks here until the background task ends, whereas a Unity
            // request never holds up a frame and only reports isDone later.
            task.Wait();
            done = true;
            Engine.web.Remove(this);
            op?.Finish();
        }

        internal static string Text(byte[] b) => b == null ? null : Encoding.UTF8.GetString(b).TrimStart('\uFEFF');
    }

    public class WWW : IDisposable
    {
        readonly string url;
        readonly WebCall call;

        public WWW(string url) { this.url = url; call = new WebCall(url); }

        public bool isDone => call.done;
        public string error => call.done ? call.error : null;
        public byte[] bytes => call.data ?? new byte[0];
        public string text => WebCall.Text(call.data) ?? "";

        /// <summary>No audio is decoded here: the clip is blank (length 0), named after the file.</summary>
        public AudioClip GetAudioClip(bool threeD, bool stream) => new AudioClip { name = Path.GetFileNameWithoutExtension(url) };
        public AudioClip GetAudioClip(bool threeD, bool stream, AudioType audioType) => GetAudioClip(threeD, stream);
        public void Dispose() { }
    }

    public class WWWForm
    {
        readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public WWWForm() { }
        public void AddField(string fieldName, string value) => fields.Add(new KeyValuePair<string, string>(fieldName, value));

        /// <summary>A fresh dictionary each time, as in Unity: changing it changes nothing.</summary>
        public Dictionary<string, string> headers =>
            new Dictionary<string, string> { ["Content-Type"] = "application/x-www-form-urlencoded" };

        internal byte[] data => Encoding.UTF8.GetBytes(string.Join("&",
            fields.Select(f => WebUtility.UrlEncode(f.Key) + "=" + WebUtility.UrlEncode(f.Value))));
    }
}

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        internal WebCall call;
        public byte[] data => call != null && call.done ? call.data : null;
        public string text => call != null && call.done ? WebCall.Text(call.data) : null;
    }

    public class UnityWebRequest : IDisposable
    {
        readonly string url, method;
        readonly byte[] body;
        readonly Dictionary<string, string> headers;
        WebCall call;

        UnityWebRequest(string url, string method, byte[] body, Dictionary<string, string> headers)
        {
            this.url = url; this.method = method; this.body = body; this.headers = headers;
        }

        public int timeout { get; set; }
        public DownloadHandler downloadHandler { get; } = new DownloadHandler();
        public string error => call != null && call.done ? call.error : null;
        public long responseCode => call != null && call.done ? call.code : 0;

        public static UnityWebRequest Get(string uri) => new UnityWebRequest(uri, "GET", null, null);

        public static UnityWebRequest Post(string uri, WWWForm formData)
        {
            byte[] d = formData.data;
            return new UnityWebRequest(uri, "POST", d.Length == 0 ? null : d, formData.headers);
        }

        public AsyncOperation SendWebRequest()
        {
            // A second call here starts another request, whereas Unity throws
            // InvalidOperationException once a request has been sent.
            call = new WebCall(url, method, body, headers, timeout) { op = new AsyncOperation() };
            downloadHandler.call = call;
            return call.op;
        }

        public void Dispose() { }
    }
}
