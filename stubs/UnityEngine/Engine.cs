// Stand-in for the Unity engine: the player loop (fixed 1/60 s frames, lifecycle calls, coroutines,
// scenes, destruction) and the host-side API (StandIn.Engine) that the player and the tests drive.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace StandIn
{
    public static class Engine
    {
        internal sealed class SceneData
        {
            public string name;
            public bool loaded = true, placeholder;
            public readonly List<GameObject> roots = new List<GameObject>();
        }

        const double Step = 1.0 / 60;
        internal static int frame;
        internal static double time;
        static bool inFrame, inEndOfFrame, mouseWas;
        internal static bool mouseDown, mouseUp;
        internal static SceneData active = new SceneData { name = "" };
        internal static readonly SceneData kept = new SceneData { name = "DontDestroyOnLoad" };
        internal static readonly List<SceneData> scenes = new List<SceneData> { active };
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static string pendingLoad;
        static readonly List<AsyncOperation> sceneOps = new List<AsyncOperation>();
        internal static readonly List<WebCall> web = new List<WebCall>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>(), pendingStart = new List<MonoBehaviour>();
        static readonly List<(Object obj, double at)> pendingDestroy = new List<(Object, double)>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        /// <summary>Every logged error and exception since the last Reset.</summary>
        public static List<string> Errors { get; } = new List<string>();
        /// <summary>The object under the pointer: Physics.Raycast hits its collider.</summary>
        public static GameObject Pointer { get; set; }
        /// <summary>Mouse button 0 held; Down/Up are derived per frame.</summary>
        public static bool MouseButton { get; set; }
        public static Vector3 Acceleration { get; set; }

        // ---------------------------------------------------------------- host API

        /// <summary>Destroys everything (kept objects too, with OnDestroy) and clears all state.</summary>
        public static void Reset()
        {
            foreach (SceneData s in scenes.Append(kept).ToList())
                foreach (GameObject g in s.roots.ToList()) DestroyNow(g);
            foreach (WebCall w in web.ToList()) w.Finish();
            web.Clear();
            frame = 0; time = 0; inFrame = inEndOfFrame = false;
            active = new SceneData { name = "" };
            scenes.Clear(); scenes.Add(active); kept.roots.Clear();
            builders.Clear(); pendingLoad = null; sceneOps.Clear();
            behaviours.Clear(); pendingStart.Clear(); pendingDestroy.Clear(); coroutines.Clear();
            DG.Tweening.Tween.all.Clear();
            Animation.playing.Clear();
            Animator.playing.Clear();
            Errors.Clear();
            Pointer = null; MouseButton = mouseWas = mouseDown = mouseUp = false;
            Acceleration = Vector3.zero;
            Debug.unityLogger.logEnabled = true;
        }

        /// <summary>Registers the code that builds a scene whenever it is loaded (the host's "Start").</summary>
        public static void RegisterScene(string name, Action build) => builders[name] = build;

        /// <summary>Loads a scene at once (Single mode), as the player does at boot.</summary>
        public static void LoadScene(string name) => ActivateScene(NewScene(name));

        public static void RunFrames(int n) { for (int i = 0; i < n; i++) Frame(); }
        public static void RunSeconds(float seconds) => RunFrames((int)Math.Round(seconds * 60));

        /// <summary>
        /// Time advances exactly 1/60 s per frame whatever the wall clock does. Only Update is
        /// called on scripts, with no FixedUpdate, LateUpdate or OnGUI as in Unity's player loop.
        /// Every pending web call finishes at the start of the next frame, however long a real
        /// download would take.
        /// </summary>
        public static void Frame()
        {
            frame++; time = frame * Step; inFrame = true;
            mouseDown = MouseButton && !mouseWas; mouseUp = !MouseButton && mouseWas; mouseWas = MouseButton;
            foreach (WebCall w in web.ToList()) w.Finish();
            if (pendingLoad != null) { string n = pendingLoad; pendingLoad = null; LoadScene(n); }
            StepSceneOps();
            RunStarts();
            foreach (MonoBehaviour mb in behaviours.ToList())
                if (mb.live && mb.started && !mb.destroyed) Call(mb, "Update");
            PollCoroutines();
            Animation.StepAll((float)Step);
            Animator.StepAll();
            DG.Tweening.Tween.StepAll((float)Step);
            RunDestroys();
            inEndOfFrame = true;
            EndOfFrameCoroutines();
            inEndOfFrame = false;
            RunDestroys();
            inFrame = false;
        }

        public static void Focus(bool focus)
        {
            foreach (MonoBehaviour mb in behaviours.ToList()) if (mb.live) Call(mb, "OnApplicationFocus", focus);
        }

        public static void Quit()
        {
            foreach (MonoBehaviour mb in behaviours.ToList()) if (mb.live) Call(mb, "OnApplicationQuit");
        }

        /// <summary>An object of the active scene or a kept one by path "A/B/C" from a root; else the
        /// first object whose path ends with it (shown ones first). Never makes anything.</summary>
        public static GameObject Find(string path)
        {
            string p = path.Trim('/');
            List<GameObject> all = active.roots.Concat(kept.roots).SelectMany(Subtree).ToList();
            return all.FirstOrDefault(g => PathOf(g) == p)
                ?? all.Where(g => ("/" + PathOf(g)).EndsWith("/" + p)).OrderBy(g => Shown(g) ? 0 : 1).FirstOrDefault();
        }

        static string PathOf(GameObject g) => g.tr.parent is null ? g.name : PathOf(g.tr.parent.go) + "/" + g.name;

        /// <summary>The `show` text: shown objects, one a line, two spaces a level.</summary>
        public static string Dump(string path = null)
        {
            var sb = new StringBuilder();
            if (path == null)
                foreach (GameObject r in active.roots.Concat(kept.roots).ToList()) DumpTree(r, 0, sb);
            else
            {
                GameObject g = Find(path);
                if (g == null) return "not found: " + path;
                if (!g.activeInHierarchy) return path + ": inactive";
                DumpTree(g, 0, sb);
                if (sb.Length == 0) return path + ": off-screen";
            }
            return sb.ToString().TrimEnd('\n');
        }

        /// <summary>Clicks a Button (onClick) or Toggle (flips isOn). Returns null, or why it was refused.</summary>
        public static string Click(string path)
        {
            GameObject g = Find(path);
            string why = g == null ? "not found" : Blocked(g);
            Button b = g?.comps.OfType<Button>().FirstOrDefault(c => !c.destroyed);
            Toggle t = g?.comps.OfType<Toggle>().FirstOrDefault(c => !c.destroyed);
            if (why == null && b == null && t == null) why = "has no Button or Toggle";
            if (why != null) return $"refused: {path} {why}";
            try { if (b != null) b.onClick.Invoke(); else t.isOn = !t.isOn; }
            catch (Exception e) { LogException(e); }
            return null;
        }

        /// <summary>Sets a Slider's value (firing onValueChanged). Returns null, or why it was refused.</summary>
        public static string Slide(string path, float value)
        {
            GameObject g = Find(path);
            string why = g == null ? "not found" : Blocked(g);
            Slider s = g?.comps.OfType<Slider>().FirstOrDefault(c => !c.destroyed);
            if (why == null && s == null) why = "has no Slider";
            if (why != null) return $"refused: {path} {why}";
            try { s.value = value; }
            catch (Exception e) { LogException(e); }
            return null;
        }

        static string Blocked(GameObject g)
        {
            if (!g.activeInHierarchy) return "is inactive";
            for (Transform t = g.tr; t != null; t = t.parent)
            {
                if (t.localPosition.y <= -10000) return "is off-screen";
                if (t.go.comps.OfType<CanvasGroup>().Any(c => !c.interactable || !c.blocksRaycasts)) return "is not interactable";
            }
            return null;
        }

        static bool Shown(GameObject g)
        {
            for (Transform t = g.tr; t != null; t = t.parent) if (!t.go.activeSelf || t.localPosition.y <= -10000) return false;
            return true;
        }

        static void DumpTree(GameObject g, int depth, StringBuilder sb)
        {
            if (!g.activeSelf || g.tr.localPosition.y <= -10000) return;
            sb.Append(' ', depth * 2).Append(g.name);
            foreach (Component c in g.comps.Where(c => !c.destroyed))
                switch (c)
                {
                    case Button _: sb.Append(" (Button)"); break;
                    case Toggle t: sb.Append(t.isOn ? " [x]" : " [ ]"); break;
                    case Slider s: sb.Append(" =").Append(s.value.ToString(CultureInfo.InvariantCulture)); break;
                    case Text t: sb.Append(" \"").Append((t.text ?? "").Replace("\n", "\\n")).Append('"'); break;
                    case Image i when i.sprite != null: sb.Append(" <").Append(i.sprite.name).Append('>'); break;
                    case SpriteRenderer r when r.sprite != null: sb.Append(" <").Append(r.sprite.name).Append(r.enabled ? ">" : "> (off)"); break;
                    case RawImage r when r.texture != null: sb.Append(" {").Append(r.texture.name).Append('}'); break;
                }
            sb.Append('\n');
            foreach (Transform ch in g.tr.children.ToList()) DumpTree(ch.go, depth + 1, sb);
        }

        // ---------------------------------------------------------------- logging

        internal static void Log(string kind, object message)
        {
            // Unity writes its log to the player log with stack traces; here each message goes to
            // standard output, and errors and exceptions are also kept in Errors for the host to
            // read.
            string text = kind == null ? Convert.ToString(message, CultureInfo.InvariantCulture) : kind + ": " + message;
            if (kind == "Error" || kind == "Exception") Errors.Add(text);
            if (Debug.unityLogger.logEnabled) { Console.WriteLine(text); Console.Out.Flush(); }
        }

        internal static void LogException(Exception e)
        {
            while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
            Log("Exception", e);
        }

        // ---------------------------------------------------------------- objects and lifecycle

        internal static IEnumerable<GameObject> Subtree(GameObject g) =>
            new[] { g }.Concat(g.tr.children.ToList().SelectMany(c => Subtree(c.go)));

        internal static IEnumerable<GameObject> LoadedObjects() =>
            scenes.Where(s => s.loaded).Append(kept).SelectMany(s => s.roots.ToList()).SelectMany(Subtree);

        internal static void AddRoot(GameObject g, SceneData s) { g.scene = s; s.roots.Add(g); }

        internal static bool IsEngineType(Type t) =>
            typeof(Component).IsAssignableFrom(t) && t.Assembly == typeof(Engine).Assembly
            && (t.Namespace ?? "").StartsWith("UnityEngine")
            && t != typeof(Transform) && t != typeof(MonoBehaviour) && t != typeof(Component);

        internal static Type Concrete(Type t) => t == typeof(Collider) ? typeof(BoxCollider) : t == typeof(Graphic) ? typeof(Image) : t;

        /// <summary>GameObject.Find: an active object by name (or root path); in a placeholder scene a
        /// missing one is made there, blank and active.</summary>
        internal static GameObject FindOrMake(string name)
        {
            string[] parts = name.TrimStart('/').Split('/');
            GameObject found = parts.Length == 1
                ? LoadedObjects().FirstOrDefault(g => g.name == name && g.activeInHierarchy)
                : LoadedObjects().FirstOrDefault(g => PathOf(g) == name.TrimStart('/') && g.activeInHierarchy);
            if (found != null || !active.placeholder) return found;
            if (parts.Length > 1) found = LoadedObjects().FirstOrDefault(g => g.tr.parent is null && g.name == parts[0] && g.activeSelf);
            GameObject root = found ?? ApplyView(new GameObject(parts[0], null, true, false));
            return parts.Length == 1 ? root : root.tr.Find(string.Join("/", parts.Skip(1)))?.go;
        }

        /// <summary>The lines of the view file of a blank object (Views/NAME.txt beside the program, the
        /// plainest form of the art's layout): its children's paths, "-name" for a child that is inactive
        /// until shown, and "@clip" for its Animator's clips.</summary>
        internal static string[] View(string name)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Views", name + ".txt");
            return File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Trim()).Where(l => l.Length > 0).ToArray() : new string[0];
        }

        /// <summary>A blank object made by name gets the children that its view file lists.</summary>
        internal static GameObject ApplyView(GameObject g)
        {
            foreach (string line in View(g.name))
                if (!line.StartsWith("@") && !line.StartsWith("-")) g.tr.Find(line);
            return g;
        }

        internal static void Added(Component c)
        {
            if (c is MonoBehaviour mb && c.go.inScene && c.go.activeInHierarchy) Wake(mb);
        }

        static void Wake(MonoBehaviour mb)
        {
            mb.live = true;
            if (!mb.awoken) { mb.awoken = true; behaviours.Add(mb); Call(mb, "Awake"); }
            if (!mb.live || mb.destroyed) return;
            Call(mb, "OnEnable");
            if (mb.live && !mb.started && !mb.startQueued) { mb.startQueued = true; pendingStart.Add(mb); }
        }

        internal static void ActiveChanged(GameObject g, bool now)
        {
            foreach (GameObject o in Subtree(g).ToList())
            {
                if (now && !o.activeInHierarchy) continue;
                foreach (Component c in o.comps.ToList())
                    if (c is MonoBehaviour mb && !mb.destroyed)
                    {
                        // Unity calls OnDisable on each enabled script when its object goes
                        // inactive; this only marks the script as not live, which stops its Update
                        // and its coroutines. OnEnable runs again through Wake when the object is
                        // reactivated.
                        if (!now) mb.live = false;
                        else if (!mb.live) Wake(mb);
                    }
            }
            if (!now) foreach (Coroutine c in coroutines.ToList()) if (!c.owner.live) Stop(c);
        }

        static void RunStarts()
        {
            while (pendingStart.Count > 0)
            {
                List<MonoBehaviour> list = pendingStart.ToList();
                pendingStart.Clear();
                foreach (MonoBehaviour mb in list)
                {
                    mb.startQueued = false;
                    if (mb.destroyed || !mb.live || mb.started) continue;
                    mb.started = true;
                    if (Call(mb, "Start") is IEnumerator e && mb.live) StartCoroutine(mb, e);
                }
            }
        }

        internal static object Call(MonoBehaviour mb, string name, params object[] args)
        {
            MethodInfo m = Method(mb.GetType(), name, args.Length);
            if (m == null) return null;
            try { return m.Invoke(mb, args); }
            catch (Exception e) { LogException(e); return null; }
        }

        static MethodInfo Method(Type t, string name, int argc)
        {
            if (methods.TryGetValue((t, name, argc), out MethodInfo m)) return m;
            for (Type k = t; m == null && k != null && k != typeof(MonoBehaviour); k = k.BaseType)
                m = k.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == argc);
            return methods[(t, name, argc)] = m;
        }

        /// <summary>Calls an AnimationEvent's function on the object's scripts, as Unity does.</summary>
        internal static void SendEvent(GameObject g, AnimationEvent e, string clipName)
        {
            bool received = false;
            foreach (MonoBehaviour mb in g.comps.OfType<MonoBehaviour>().ToList())
            {
                if (mb.destroyed) continue;
                MethodInfo m = Method(mb.GetType(), e.functionName, 0) ?? Method(mb.GetType(), e.functionName, 1);
                if (m == null) continue;
                received = true;
                try { m.Invoke(mb, m.GetParameters().Length == 0 ? null : new object[] { e }); }
                catch (Exception x) { LogException(x); }
            }
            if (!received)
                Log("Error", $"nothing on '{g.name}' takes the event '{e.functionName}' of clip '{clipName}'");
        }

        internal static void Destroy(Object o, float t)
        {
            if (o != null) pendingDestroy.Add((o, time + t));
        }

        static void RunDestroys()
        {
            List<(Object obj, double at)> due = pendingDestroy.Where(p => p.at <= time + 1e-5).ToList();
            pendingDestroy.RemoveAll(p => p.at <= time + 1e-5);
            foreach ((Object obj, double _) in due) DestroyNow(obj);
        }

        internal static void DestroyNow(Object o)
        {
            if (o == null) return;
            switch (o)
            {
                case GameObject g:
                    if (g.tr.parent != null) g.tr.parent.children.Remove(g.tr); else g.scene?.roots.Remove(g);
                    DestroyTree(g);
                    break;
                case Transform _:
                    Log("Error", "a Transform goes only with its object; left in place");
                    break;
                case Component c:
                    c.go.comps.Remove(c);
                    DestroyComponent(c);
                    break;
                default:
                    o.destroyed = true;
                    break;
            }
        }

        static void DestroyTree(GameObject g)
        {
            foreach (Component c in g.comps.ToList()) DestroyComponent(c);
            foreach (Transform ch in g.tr.children.ToList()) DestroyTree(ch.go);
            g.destroyed = true;
        }

        static void DestroyComponent(Component c)
        {
            if (c.destroyed) return;
            if (c is MonoBehaviour mb)
            {
                mb.live = false;
                behaviours.Remove(mb);
                // Unity calls OnDisable before OnDestroy on an enabled script; this stub calls
                // only OnDestroy, and only on a script whose Awake has run.
                if (mb.awoken) Call(mb, "OnDestroy");
                foreach (Coroutine co in coroutines.Where(x => x.owner == mb).ToList()) Stop(co);
            }
            c.destroyed = true;
        }

        internal static void Keep(Object o)
        {
            GameObject g = o as GameObject ?? (o as Component)?.go;
            if (g == null) return;
            if (g.tr.parent != null) { Log("Warning", $"'{g.name}' is not a root object: it is not kept across scenes"); return; }
            if (g.scene == null || g.scene == kept) return;
            g.scene.roots.Remove(g);
            AddRoot(g, kept);
        }

        /// <summary>Instantiate: copies the hierarchy (components by value), then wakes the copies.</summary>
        internal static GameObject Clone(GameObject src, Transform parent)
        {
            var fresh = new List<Component>();
            GameObject g = CloneTree(src, parent, fresh);
            g.name = src.name + "(Clone)";
            foreach (Component c in fresh) if (!c.destroyed) Added(c);
            return g;
        }

        static GameObject CloneTree(GameObject src, Transform parent, List<Component> fresh)
        {
            var g = new GameObject(src.name, parent, src.blank, false) { layer = src.layer, tagName = src.tagName, activeSelf = src.activeSelf };
            g.tr.localPosition = src.tr.localPosition;
            g.tr.localScale = src.tr.localScale;
            g.tr.localEulerAngles = src.tr.localEulerAngles;
            foreach (Component c in src.comps.ToList())
                if (!(c is Transform) && !c.destroyed) { Component k = c.CloneFor(g); g.comps.Add(k); fresh.Add(k); }
            foreach (Transform ch in src.tr.children.ToList()) CloneTree(ch.go, g.tr, fresh);
            return g;
        }

        // ---------------------------------------------------------------- scenes

        static SceneData NewScene(string name) => new SceneData { name = name, loaded = false, placeholder = name != "Start" };

        internal static void LoadSceneNextFrame(string name) => pendingLoad = name;

        internal static AsyncOperation LoadSceneAsync(string name)
        {
            SceneData s = NewScene(name);
            scenes.Add(s);
            var op = new AsyncOperation { scene = s };
            sceneOps.Add(op);
            return op;
        }

        static void StepSceneOps()
        {
            if (sceneOps.Count == 0) return;
            AsyncOperation op = sceneOps[0];
            // Loading reaches 0.9 in one frame and, if activation is allowed, the scene activates
            // on the next frame. In Unity the progress rises over however long the load takes.
            if (op.prog < 0.9f) op.prog = 0.9f;
            else if (op.allowSceneActivation) { sceneOps.RemoveAt(0); ActivateScene(op.scene); op.Finish(); }
        }

        static void ActivateScene(SceneData s)
        {
            foreach (SceneData old in scenes.ToList())
                if (old != s && old.loaded)
                {
                    foreach (GameObject g in old.roots.ToList()) DestroyNow(g);
                    scenes.Remove(old);
                }
            if (!scenes.Contains(s)) scenes.Add(s);
            s.loaded = true;
            active = s;
            // A scene with no registered builder begins empty. Any scene other than "Start" is a
            // placeholder, so GameObject.Find makes the objects it misses there (see FindOrMake),
            // unlike Unity, which loads a scene's contents from the build.
            if (builders.TryGetValue(s.name, out Action build))
                try { build(); } catch (Exception e) { LogException(e); }
        }

        // ---------------------------------------------------------------- coroutines

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (!owner.go.activeInHierarchy || !owner.go.inScene)
            {
                Log("Error", $"'{owner.go.name}' is inactive: its coroutine does not start");
                return null;
            }
            var c = new Coroutine { routine = routine, owner = owner };
            coroutines.Add(c);
            Run(c);
            return c;
        }

        internal static void StopCoroutine(Coroutine c) { if (c != null) Stop(c); }

        static void Stop(Coroutine c) { c.stopped = true; coroutines.Remove(c); }

        /// <summary>Runs a coroutine on to its next yield and records what it waits for.</summary>
        static void Run(Coroutine c)
        {
            while (!c.stopped)
            {
                bool more;
                try { more = c.routine.MoveNext(); }
                catch (Exception e) { LogException(e); more = false; }
                if (c.stopped) return;
                if (!more) { Finish(c); return; }
                object y = c.routine.Current;
                c.wait = y; c.frame = frame; c.child = null;
                switch (y)
                {
                    case WaitForSeconds w: c.until = time + w.seconds; return;
                    case WaitForEndOfFrame _: c.endFrame = inFrame && !inEndOfFrame ? frame : frame + 1; return;
                    case Coroutine co:
                        if (co.done || co.stopped) continue;
                        co.waiters.Add(c); c.child = co; return;
                    case IEnumerator e:
                        var ch = new Coroutine { routine = e, owner = c.owner };
                        coroutines.Add(ch);
                        Run(ch);
                        if (ch.done || ch.stopped) continue;
                        ch.waiters.Add(c); c.child = ch; return;
                    default: return;
                }
            }
        }

        static void Finish(Coroutine c)
        {
            c.done = true;
            coroutines.Remove(c);
            foreach (Coroutine w in c.waiters) if (!w.stopped && !w.done) { w.child = null; Run(w); }
        }

        static void PollCoroutines()
        {
            foreach (Coroutine c in coroutines.ToList())
            {
                if (c.done || c.stopped || c.child != null || c.frame >= frame || c.wait is WaitForEndOfFrame) continue;
                bool ready;
                try
                {
                    ready = c.wait switch
                    {
                        WaitForSeconds _ => time >= c.until - 1e-5,
                        WaitUntil u => u.predicate(),
                        AsyncOperation op => op.isDone,
                        WWW w => w.isDone,
                        _ => true,
                    };
                }
                catch (Exception e) { LogException(e); Stop(c); continue; }
                if (ready && !c.stopped) Run(c);
            }
        }

        static void EndOfFrameCoroutines()
        {
            List<Coroutine> due;
            while ((due = coroutines.Where(c => c.wait is WaitForEndOfFrame && c.child == null && !c.done && !c.stopped && c.endFrame <= frame).ToList()).Count > 0)
                foreach (Coroutine c in due) if (!c.stopped) { c.wait = null; Run(c); }
        }
    }
}
