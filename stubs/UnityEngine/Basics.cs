// Stand-in for the Unity engine: math values, time, input, physics raycast, application paths,
// logging, screen, and the Android plugin bridge (no device here: calls do nothing).
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using StandIn;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        internal float y;
        internal Vector2(float x, float y) { this.x = x; this.y = y; }
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1})", x, y);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y) : this(x, y, 0) { }
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public static float Magnitude(Vector3 v) => (float)Math.Sqrt(v.x * v.x + v.y * v.y + v.z * v.z);
        internal static Vector3 Add(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        internal static Vector3 Scale(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        internal static Vector3 Lerp(Vector3 a, Vector3 b, float t) => new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
    }

    public struct Color
    {
        internal float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        internal static Color white => new Color(1, 1, 1, 1);
        internal static Color Lerp(Color x, Color y, float t) =>
            new Color(x.r + (y.r - x.r) * t, x.g + (y.g - x.g) * t, x.b + (y.b - x.b) * t, x.a + (y.a - x.a) * t);
        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
    }

    public struct Ray
    {
        internal Vector3 origin;
    }

    public struct RaycastHit
    {
        internal Collider hit;
        public Collider collider => hit;
    }

    public static class Physics
    {
        /// <summary>Hits the collider of the object the host's pointer is on (a blank object gets one).</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = default;
            GameObject g = Engine.Pointer;
            if (g == null || !g.activeInHierarchy) return false;
            Collider c = g.comps.OfType<Collider>().FirstOrDefault(x => !x.destroyed) ?? (g.blank ? g.GetComponent<Collider>() : null);
            if (c == null || !c.enabled) return false;
            hitInfo.hit = c;
            return true;
        }
    }

    public static class Time
    {
        public static float time => (float)Engine.time;
        /// <summary>
        /// Fixed at 1/60 s to match the engine's frames; in Unity it is the measured length of the
        /// last frame, scaled by Time.timeScale.
        /// </summary>
        public static float deltaTime => 1f / 60;
        /// <summary>
        /// Equals time here because no time scale exists; in Unity it ignores Time.timeScale and so
        /// can differ from time.
        /// </summary>
        public static float unscaledTime => (float)Engine.time;
    }

    public static class Random { }

    public static class Screen
    {
        /// <summary>
        /// A fixed portrait size; Unity reports the real window or device resolution.
        /// </summary>
        public static int width => 1080;
        public static int height => 1920;
    }

    public enum RuntimePlatform
    {
        OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer,
    }

    public static class Application
    {
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
        public static string streamingAssetsPath => Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
        public static string persistentDataPath
        {
            get
            {
                string p = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(p))
                    p = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".config", "unity3d", "FENDEZA");
                Directory.CreateDirectory(p);
                return p;
            }
        }
        /// <summary>
        /// Stored but without effect, since frames advance only when the host asks for them.
        /// </summary>
        public static int targetFrameRate { get; set; }
    }

    public interface ILogger
    {
        bool logEnabled { get; set; }
    }

    public static class Debug
    {
        sealed class Logger : ILogger { public bool logEnabled { get; set; } = true; }

        public static ILogger unityLogger { get; } = new Logger();
        public static void Log(object message) => Engine.Log(null, message);
        public static void Log(object message, Object context) => Engine.Log(null, message);
        public static void LogWarning(object message, Object context) => Engine.Log("Warning", message);
        public static void LogError(object message) => Engine.Log("Error", message);
        public static void LogError(object message, Object context) => Engine.Log("Error", message);
        public static void LogErrorFormat(string format, params object[] args) => Engine.Log("Error", string.Format(format, args));
        public static void LogException(Exception exception) => Engine.LogException(exception);
    }

    public static class Input
    {
        public static bool GetMouseButton(int button) => button == 0 && Engine.MouseButton;
        public static bool GetMouseButtonDown(int button) => button == 0 && Engine.mouseDown;
        public static bool GetMouseButtonUp(int button) => button == 0 && Engine.mouseUp;
        /// <summary>Taps hit Engine.Pointer; the ray from this position is not used.</summary>
        public static Vector3 mousePosition => Vector3.zero;
        public static Vector3 acceleration => Engine.Acceleration;
    }

    public static class Handheld
    {
        /// <summary>
        /// Does nothing here; on a handheld device Unity makes it vibrate.
        /// </summary>
        public static void Vibrate() { }
    }

    public class AndroidJavaObject
    {
        public AndroidJavaObject(string className, params object[] args) { }
        public void Call(string methodName, params object[] args) { }
        public T Call<T>(string methodName, params object[] args) => default;
        public T GetStatic<T>(string fieldName) => default;
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }

    public static class Resources
    {
        /// <summary>
        /// Finished at once; in Unity the unloading completes over later frames.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation { done = true, prog = 1 };
    }

    public class Shader : Object
    {
        internal Shader() { }
        /// <summary>
        /// Always gives a shader, even for a name that doesn't exist, where Unity returns null.
        /// </summary>
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Material : Object
    {
        internal Material() { }
        public int renderQueue { get; set; }
        public Shader shader { get; set; }
    }
}
