// Stand-in for the servers the game talks to: the update file server, the game's voice server and
// the voice SDK's storage of recordings. It listens on loopback only; the game reaches it through
// the standard http_proxy variable, and it answers by the request's path, whatever the host:
//   GET  /LSWJJFileServer/ver/<file>                the file of the update folder (ver, List.txt, the listed files)
//   POST /api/Voice/new                             form body "=<voice url>" (a field with an empty name): a new message
//   GET  /api/Voice/list/{lastMessageId}/{version}  JSON array of the messages after lastMessageId
//   PUT  /voice/<name>, GET /voice/<name>           a recording of the voice SDK stand-in
// Start: dotnet run --project stubs/Server -- [updateFolder] [port]
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;

namespace StandIn
{
    public sealed class Server : IDisposable
    {
        const string Files = "/LSWJJFileServer/ver/";

        public sealed class VoiceMessage
        {
            public int MessageId { get; set; }
            public int MessageVersion { get; set; }
            public string CreateTime { get; set; }
            public string Url { get; set; }
        }

        readonly TcpListener listener;
        readonly Action<string> log;

        /// <summary>The update folder served under /LSWJJFileServer/ver/ (null: none).</summary>
        readonly string folder;
        public readonly List<VoiceMessage> Messages = new List<VoiceMessage>();
        public readonly Dictionary<string, byte[]> Recordings = new Dictionary<string, byte[]>();
        /// <summary>"METHOD path status" of every request answered.</summary>
        public readonly List<string> Requests = new List<string>();

        public int Port => ((IPEndPoint)listener.LocalEndpoint).Port;

        public Server(string folder, int port = 0, Action<string> log = null)
        {
            this.folder = folder;
            this.log = log;
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Task.Run(Accept);
        }

        public static void Main(string[] args)
        {
            using var server = new Server(args.Length > 0 ? Path.GetFullPath(args[0]) : null, args.Length > 1 ? int.Parse(args[1]) : 0, Console.WriteLine);
            Console.WriteLine($"listening on 127.0.0.1:{server.Port}, update folder {server.folder ?? "(none)"}");
            Console.WriteLine($"start the player with http_proxy=http://127.0.0.1:{server.Port}");
            Thread.Sleep(Timeout.Infinite);
        }

        public void Dispose() => listener.Stop();

        async Task Accept()
        {
            while (true)
            {
                TcpClient client;
                try { client = await listener.AcceptTcpClientAsync(); }
                catch (Exception) { return; }
                _ = Task.Run(() => Serve(client));
            }
        }

        void Serve(TcpClient client)
        {
            using (client)
            using (NetworkStream stream = client.GetStream())
            {
                try
                {
                    var head = new List<byte>();
                    while (head.Count < 4 || head[^4] != '\r' || head[^3] != '\n' || head[^2] != '\r' || head[^1] != '\n')
                    {
                        int b = stream.ReadByte();
                        if (b < 0) return;
                        head.Add((byte)b);
                    }
                    string[] lines = Encoding.ASCII.GetString(head.ToArray()).Split("\r\n");
                    string[] start = lines[0].Split(' ');
                    string Header(string name) => lines.Skip(1).Where(l => l.StartsWith(name + ":", StringComparison.OrdinalIgnoreCase))
                        .Select(l => l.Substring(name.Length + 1).Trim()).FirstOrDefault();
                    byte[] body = new byte[int.Parse(Header("Content-Length") ?? "0")];
                    stream.ReadExactly(body);
                    // Through a proxy the target is the whole URL; only its path counts.
                    string path = Uri.UnescapeDataString(start[1].StartsWith("/") ? start[1].Split('?')[0] : new Uri(start[1]).AbsolutePath);
                    (int code, string type, byte[] data) = Answer(start[0], path, Header("Content-Type") ?? "", body);
                    lock (Requests) Requests.Add($"{start[0]} {path} {code}");
                    log?.Invoke($"{start[0]} {start[1]} {code}");
                    stream.Write(Encoding.ASCII.GetBytes($"HTTP/1.1 {code} {(HttpStatusCode)code}\r\nContent-Type: {type}\r\n" +
                        $"Content-Length: {data.Length}\r\nConnection: close\r\n\r\n"));
                    stream.Write(data);
                }
                catch (Exception e) when (e is IOException || e is FormatException) { }
            }
        }

        (int, string, byte[]) Answer(string method, string path, string type, byte[] body)
        {
            (int, string, byte[]) Text(int code, string text, string t = "text/plain") => (code, t, Encoding.UTF8.GetBytes(text));
            lock (Messages)
            {
                if (method == "GET" && path.StartsWith(Files) && folder != null)
                {
                    string root = Path.GetFullPath(folder).TrimEnd('/') + "/";
                    string file = Path.GetFullPath(root + path.Substring(Files.Length));
                    if (file.StartsWith(root) && File.Exists(file))
                        return (200, "application/octet-stream", File.ReadAllBytes(file));
                }
                else if (method == "POST" && path == "/api/Voice/new")
                {
                    // What the game posts: a WWWForm whose one field has an empty name.
                    string[] field = type.StartsWith("application/x-www-form-urlencoded") ? Encoding.UTF8.GetString(body).Split('=', 2) : null;
                    if (field == null || field.Length != 2 || field[0] != "" || field[1] == "" || field[1].Contains('&'))
                        return Text(400, "expected a form body =<voice url>");
                    var message = new VoiceMessage
                    {
                        MessageId = Messages.Count + 1, MessageVersion = 1,
                        CreateTime = DateTime.Now.ToString("s"), Url = WebUtility.UrlDecode(field[1]),
                    };
                    Messages.Add(message);
                    return Text(200, JsonSerializer.Serialize(message), "application/json");
                }
                else if (method == "GET" && Regex.Match(path, @"^/api/Voice/list/(\d+)/(\d+)$") is { Success: true } list)
                {
                    int last = int.Parse(list.Groups[1].Value);
                    return Text(200, JsonSerializer.Serialize(Messages.Where(m => m.MessageId > last).ToList()), "application/json");
                }
                else if (path.StartsWith("/voice/") && method == "PUT")
                {
                    Recordings[path.Substring(7)] = body;
                    return Text(200, "");
                }
                else if (path.StartsWith("/voice/") && method == "GET" && Recordings.TryGetValue(path.Substring(7), out byte[] wav))
                    return (200, "audio/wav", wav);
                return Text(404, "not found");
            }
        }
    }
}
