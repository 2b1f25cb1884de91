/*
 * Covers hot update, the radio and voice recording against a local HTTP server that is started
 * once for the whole test module; the game reaches it through http_proxy. Reset rebuilds the
 * served update folder (ver, List.txt, XRecord.xml) and clears the server's messages, recordings
 * and request log. Served looks for an entry of the form "METHOD path status" in that log. xUnit
 * creates an instance per test and disposes it afterwards, so each test ends with a Reset that
 * offers no update.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using StandIn;
using Xunit;

namespace FENDEZA.Tests
{
    /// <summary>Hot update, radio and voice recording through the stand-in server.</summary>
    public class ServerTests : IDisposable
    {
        /// <summary>
        /// The folder name carries the process ID, so separate test processes never share it. It
        /// ends in "/" because paths are joined onto it by concatenation.
        /// </summary>
        static readonly string Update = Path.Combine(Path.GetTempPath(), "fendeza-update-" + Environment.ProcessId) + "/";
        static Server server;

        /// <summary>.NET reads http_proxy once per process, at the first web request: the server starts on a free
        /// loopback port before any test runs, and each test empties it.</summary>
        [ModuleInitializer]
        internal static void StartServer()
        {
            server = new Server(Update);
            Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + server.Port);
        }

        /// <summary>Other tests meet the server too: it offers them no update.</summary>
        public void Dispose() => Reset();

        /// <summary>
        /// With a null ver no version file is served, so no update is offered; with a null list no
        /// List.txt is served. XRecord.xml is always rewritten, and its RecordCD of 5 is the value
        /// tests later read through Game.Static. Everything is cleared under the Messages lock, and
        /// seed.wav is 44 zero bytes, the size of a canonical WAV header, followed by 8000 zero
        /// bytes.
        /// </summary>
        static void Reset(string ver = null, string list = null)
        {
            if (Directory.Exists(Update))
                Directory.Delete(Update, true);
            Directory.CreateDirectory(Update + "Data/XML");
            if (ver != null) File.WriteAllText(Update + "ver", ver);
            if (list != null) File.WriteAllText(Update + "List.txt", list);
            File.WriteAllText(Update + "Data/XML/XRecord.xml", "MaxTime▃10▃\nMinTime▃1▃\nRecordCD▃5▃\n");
            lock (server.Messages)
            {
                server.Messages.Clear();
                server.Recordings.Clear();
                server.Recordings["seed.wav"] = new byte[44 + 8000];
                server.Requests.Clear();
            }
        }

        /// <summary>
        /// Adds message 1, whose URL path ends in /voice/seed.wav, so fetching it hits the
        /// recording seeded by Reset.
        /// </summary>
        static void Seed() => server.Messages.Add(new Server.VoiceMessage { MessageId = 1, MessageVersion = 1, CreateTime = "2024-01-01T00:00:00", Url = "http://voice-sdk.example/voice/seed.wav" });

        /// <summary>
        /// firstOpen is static and outlives earlier tests, so it is set back to true before each
        /// boot. Reaching House is asserted here, so a failure shows up at this point.
        /// </summary>
        static void House(string mode)
        {
            wCourtyardView.firstOpen = true;
            Game.Boot(mode);
            Game.Run("seconds 5", "tap Go_First", "seconds 10", "click wMenu/Btn_House", "seconds 5");
            Assert.Equal("House", Game.Scene);
        }

        /// <summary>
        /// The lock guards against the server adding requests at the same time as this read.
        /// </summary>
        static bool Served(string request) { lock (server.Requests) return server.Requests.Contains(request); }

        [Theory, InlineData("Editor", "1"), InlineData("Android", "1"), InlineData("Editor", "<html>busy</html>"), InlineData("Android", "<html>busy</html>")]
        public void UpToDateOrUnreadableVersionGoesOnToTheCourtyard(string mode, string ver)
        {
            // A ver of "1", or an HTML page that is not a number, must both stop the update: ver
            // is fetched, List.txt is never fetched, and no ver file is written.
            Reset(ver, "http://files.example/LSWJJFileServer/ver/Data/XML/|Data/XML/|XRecord.xml\n");
            Game.Boot(mode);
            Game.Run("seconds 5");

            Assert.Equal("Courtyard", Game.Scene);
            Assert.True(Served("GET /LSWJJFileServer/ver/ver 200"));
            Assert.False(Served("GET /LSWJJFileServer/ver/List.txt 200"));
            Assert.False(File.Exists(Game.Data + "ver"));
        }

        /// <summary>A phone set to German reads and writes the version as everyone else.</summary>
        [Theory, InlineData("Editor", "2", ""), InlineData("Android", "2", ""), InlineData("Editor", "1.5", "de-DE"), InlineData("Android", "1.5", "de-DE")]
        public void NewerVersionIsDownloadedAndUsedAfterRestart(string mode, string ver, string culture)
        {
            // Under de-DE the decimal separator is a comma, yet "1.5" must be compared and written
            // back unchanged. An empty culture name gives the invariant culture. The culture is
            // restored in finally even if boot throws.
            Reset(ver, "http://files.example/LSWJJFileServer/ver/Data/XML/|Data/XML/|XRecord.xml\n");
            CultureInfo was = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = new CultureInfo(culture);
            try
            {
                Game.Boot(mode);
                Game.Run("seconds 10");
            }
            finally { CultureInfo.CurrentCulture = was; }

            Assert.Equal(ver, File.ReadAllText(Game.Data + "ver"));
            Assert.True(File.Exists(Game.Data + "Data/XML/XRecord.xml"));
            Assert.False(Directory.Exists(Game.Data + "Temp"));
            Assert.Equal(5f, Game.Static("Record", "RecordCD"));
            // The version is asked for twice: once before the download and again after the
            // restart, when it is found up to date.
            Assert.Equal(2, server.Requests.Count(r => r == "GET /LSWJJFileServer/ver/ver 200"));
            Assert.Equal("Courtyard", Game.Scene);
        }

        /// <summary>
        /// The target field "../" points outside the download folder.
        /// </summary>
        const string Leaving = "http://files.example/LSWJJFileServer/ver/Data/XML/|../|XRecord.xml\n";
        /// <summary>
        /// The first line is valid, but the second has only one field. The test expects nothing to
        /// be fetched at all, not even the first file.
        /// </summary>
        const string Short = "http://files.example/LSWJJFileServer/ver/Data/XML/|Data/XML/|XRecord.xml\nhttp://files.example/LSWJJFileServer/ver/Data/XML/XRecord.xml\n";

        /// <summary>A list line leaving the download folder, or a later line of fewer than three fields.</summary>
        [Theory, InlineData("Editor", Leaving), InlineData("Android", Leaving), InlineData("Editor", Short), InlineData("Android", Short)]
        public void BadListLineIsRefused(string mode, string list)
        {
            Reset("2", list);
            Game.Boot(mode);
            Game.Run("seconds 5");

            Assert.False(File.Exists(Game.Data + "XRecord.xml"));
            Assert.False(File.Exists(Game.Data + "ver"));
            Assert.False(Served("GET /LSWJJFileServer/ver/Data/XML/XRecord.xml 200"));
            Assert.Equal("Courtyard", Game.Scene);
        }

        [DllImport("libc")]
        static extern int mkfifo(string path, uint mode);

        /// <summary>The listed file comes four seconds after it is asked for, as over a slow link.</summary>
        [Theory, InlineData("Editor"), InlineData("Android")]
        public void SlowAssetIsStillDownloaded(string mode)
        {
            Reset("2", "http://files.example/LSWJJFileServer/ver/Data/XML/|Data/XML/|XRecord.xml\n");
            string asset = Update + "Data/XML/XRecord.xml";
            File.Delete(asset);
            // Replaces the asset with a named pipe with mode 0600; mkfifo returns 0 on success.
            // The server's read blocks until the writer task opens the pipe and writes after 4
            // seconds, which still falls inside the 10 seconds run below.
            Assert.Equal(0, mkfifo(asset, 0b110_000_000));
            Task.Run(() =>
            {
                using var pipe = new FileStream(asset, FileMode.Open, FileAccess.Write, FileShare.Read);
                Thread.Sleep(4000);
                pipe.Write("MaxTime▃10▃\nMinTime▃1▃\nRecordCD▃5▃\n"u8);
            });
            Game.Boot(mode);
            Game.Run("seconds 10");

            Assert.Equal("2", File.ReadAllText(Game.Data + "ver"));
            Assert.Equal(5f, Game.Static("Record", "RecordCD"));
        }

        [Theory, InlineData("Editor"), InlineData("Android")]
        public void RadioPlaysTheServersMessages(string mode)
        {
            // No ver is served, so boot goes on. In House the radio asks for the list from 0,
            // count 1, and a tap fetches seed.wav. isRunning is true two frames later and false
            // again after 1.1 seconds.
            Reset();
            Seed();
            House(mode);
            Assert.True(Served("GET /api/Voice/list/0/1 200"));

            Game.Run("tap Go_Audio", "frames 2");
            Assert.True(Served("GET /voice/seed.wav 200"));
            Assert.Equal(true, Game.Static("Radio", "isRunning"));
            Game.Run("seconds 1.1");
            Assert.Equal(false, Game.Static("Radio", "isRunning"));
        }

        [Theory, InlineData("Editor"), InlineData("Android")]
        public void RecordingIsPostedSavedAndPlayedByTheRadio(string mode)
        {
            Reset();
            Seed();
            // start is taken one second before boot, so that RecordTime can be compared with it on
            // either side.
            DateTime start = DateTime.Now.AddSeconds(-1);
            House(mode);

            // A 0.5 second press is under MinTime 1. Nothing is posted, and RecordTime stays older
            // than start.
            Game.Run("press Go_Phonograph", "seconds 0.5", "release", "seconds 1");
            Assert.Single(server.Messages);
            Assert.True(RecordTime() < start);

            // A 2 second press shows the record icon and posts a second message, which sets
            // RecordTime.
            Assert.Contains("Record_Icon", Game.Run("press Go_Phonograph", "seconds 2", "show wRecord"));
            Game.Run("release", "seconds 1");
            Server.VoiceMessage posted = server.Messages.Last();
            Assert.Equal(2, server.Messages.Count);
            Assert.True(RecordTime() >= start);
            // A third press comes within RecordCD 5 seconds: no icon is shown and nothing is
            // posted.
            Assert.DoesNotContain("Record_Icon", Game.Run("press Go_Phonograph", "seconds 2", "show wRecord", "release"));
            Assert.Equal(2, server.Messages.Count);

            // The radio plays its list (the seed), then asks for what came after it.
            Game.Run("tap Go_Audio", "seconds 1.1");
            // Clearing the log leaves only the requests from the next tap. The list is now asked
            // for from 1, the seed's ID, and the posted recording's path is fetched.
            server.Requests.Clear();
            Game.Run("tap Go_Audio", "frames 3");
            Assert.True(Served("GET /api/Voice/list/1/1 200"));
            Assert.True(Served("GET " + new Uri(posted.Url).AbsolutePath + " 200"));
        }

        /// <summary>
        /// Takes the RecordTime string out of the saved profile and parses it with the invariant
        /// culture.
        /// </summary>
        static DateTime RecordTime() => DateTime.Parse(Regex.Match(File.ReadAllText(Game.Data + "Save/GameProfile"),
            "\"RecordTime\":\"([^\"]*)\"").Groups[1].Value, CultureInfo.InvariantCulture);
    }
}
