// Stand-in for the Unity engine: the built-in components and assets the game uses (camera,
// colliders, renderers, audio, legacy Animation, Animator, CanvasGroup, asset bundles, sprites).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using StandIn;

namespace UnityEngine
{
    public class Camera : Component
    {
        /// <summary>
        /// The size starts at 0 here, whereas a Unity camera starts with an orthographic size of 5.
        /// </summary>
        public float orthographicSize { get; set; }
        /// <summary>
        /// Only the origin is set, to the screen position itself, unlike Unity, which casts the ray
        /// from the camera through that point.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 pos) => new Ray { origin = pos };

        /// <summary>The object tagged MainCamera; in a placeholder scene a blank "Main Camera" is made.</summary>
        public static Camera main
        {
            get
            {
                GameObject g = Engine.LoadedObjects().FirstOrDefault(o => o.tagName == "MainCamera" && o.activeInHierarchy);
                if (g == null && Engine.active.placeholder) g = new GameObject("Main Camera", null, true, false) { tagName = "MainCamera" };
                return g?.GetComponent<Camera>();
            }
        }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class BoxCollider : Collider { }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public Material[] sharedMaterials { get; set; } = new Material[0];
        public int sortingOrder { get; set; }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }

    public class Sprite : Object
    {
        internal Sprite() { }
    }

    public class Texture2D : Object
    {
        internal int width, height;
        internal Texture2D() { }
        public Texture2D(int width, int height) { this.width = width; this.height = height; }

        /// <summary>True for PNG or JPEG data (the pixels are not decoded here).</summary>
        public bool LoadImage(byte[] data) =>
            data != null && data.Length > 3 && (data[0] == 0x89 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G' || data[0] == 0xFF && data[1] == 0xD8);
    }

    public class AudioClip : Object
    {
        internal AudioClip() { }
        public float length { get; internal set; }
    }

    public enum AudioType { MPEG }

    public class AudioListener : Component { }

    public class AudioSource : Component
    {
        bool playing;
        double start, oneShotEnd = -1;

        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        /// <summary>
        /// This defaults to false and nothing in this class reads it, whereas Unity's AudioSource
        /// defaults to playing on awake.
        /// </summary>
        public bool playOnAwake { get; set; }
        /// <summary>
        /// Volume starts at 0 here, while Unity's AudioSource starts at 1.
        /// </summary>
        public float volume { get; set; }

        /// <summary>Playing until the clip's length has passed in simulated time (a looping clip keeps on).</summary>
        public bool isPlaying =>
            playing && clip != null && (loop ? clip.length > 0 : Engine.time < start + clip.length) || Engine.time < oneShotEnd;

        public void Play() { playing = clip != null; start = Engine.time; }
        public void PlayOneShot(AudioClip clip) { if (clip != null) oneShotEnd = Math.Max(oneShotEnd, Engine.time + clip.length); }
        public void Stop() { playing = false; oneShotEnd = -1; }

        internal override Component CloneFor(GameObject g)
        {
            var c = (AudioSource)base.CloneFor(g);
            c.playing = false; c.oneShotEnd = -1;
            return c;
        }
    }

    public sealed class AnimationEvent
    {
        public AnimationEvent() { }
        public string functionName { get; set; } = "";
        public float time { get; set; }
    }

    public class AnimationClip : Object
    {
        List<AnimationEvent> list = new List<AnimationEvent>();
        internal AnimationClip() { }
        public float length { get; internal set; }
        public AnimationEvent[] events
        {
            get => list.ToArray();
            set => list = (value ?? new AnimationEvent[0]).OrderBy(e => e.time).ToList();
        }
        public void AddEvent(AnimationEvent evt) { list.Add(evt); list = list.OrderBy(e => e.time).ToList(); }
    }

    /// <summary>Legacy Animation: plays its clip over simulated time and fires its events.</summary>
    public class Animation : Component
    {
        internal static readonly List<Animation> playing = new List<Animation>();
        float t;
        bool first;
        int playId;

        public AnimationClip clip { get; set; }

        internal override void Init() { if (go.blank) clip = new AnimationClip(); }

        public bool Play()
        {
            if (clip == null || !gameObject.activeInHierarchy) return false;
            t = 0; first = true; playId++;
            if (!playing.Contains(this)) playing.Add(this);
            return true;
        }

        internal static void StepAll(float dt)
        {
            foreach (Animation a in playing.ToList())
            {
                if (a.destroyed || a.clip == null) { playing.Remove(a); continue; }
                if (!a.go.activeInHierarchy) continue;
                int id = a.playId;
                // Time stops at the clip's length and there is no wrap mode, so a clip plays only
                // once, while legacy Animation in Unity can loop by its wrap mode.
                float from = a.t, to = Math.Min(a.t + dt, a.clip.length);
                bool fromIncl = a.first;
                a.t = to; a.first = false;
                foreach (AnimationEvent e in a.clip.events)
                {
                    if ((fromIncl ? e.time < from : e.time <= from) || e.time > to) continue;
                    Engine.SendEvent(a.go, e, a.clip.name);
                    if (a.playId != id || a.destroyed) break;
                }
                if (a.playId == id && a.t >= a.clip.length) playing.Remove(a);
            }
        }

        internal override Component CloneFor(GameObject g)
        {
            var c = (Animation)base.CloneFor(g);
            c.t = 0; c.first = false;
            return c;
        }
    }

    public class RuntimeAnimatorController : Object
    {
        internal RuntimeAnimatorController() { }
        public AnimationClip[] animationClips { get; internal set; } = new AnimationClip[0];
    }

    public struct AnimatorStateInfo
    {
        internal string state;
        public float normalizedTime { get; internal set; }
        public bool IsName(string name) => state != null ? state == name : name.EndsWith("_Idle");
    }

    public struct AnimatorClipInfo { }

    /// <summary>A blank Animator: a controller with a blank clip "X_Action" for an object named "P_X"
    /// or "X" (the code names its action states so) and the clips its view file lists ("@clip", the
    /// first its default state). Its state is the last one played, reported as finished; before any,
    /// its idle one (a name ending "_Idle"). Playing a state plays its clip: its events fire in that
    /// frame's animation step, after which an action state ("X_Action", not listed) goes back to the
    /// default state.</summary>
    public class Animator : Component
    {
        internal static readonly List<Animator> playing = new List<Animator>();
        string state;
        AnimationClip clip;
        string[] listed = new string[0];

        public RuntimeAnimatorController runtimeAnimatorController { get; set; }

        internal override void Init()
        {
            if (!go.blank) return;
            runtimeAnimatorController = new RuntimeAnimatorController();
            string[] parts = go.name.Split('_');
            listed = Engine.View(go.name).Where(l => l.StartsWith("@")).Select(l => l.Substring(1)).ToArray();
            runtimeAnimatorController.animationClips = listed.Append(parts[parts.Length > 1 ? 1 : 0] + "_Action").Select(n => new AnimationClip { name = n }).ToArray();
            if (listed.Length > 0) Play(listed[0]); // the first listed clip is its default state, entered when enabled
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { state = state, normalizedTime = 1 };
        /// <summary>
        /// This always returns an empty array, unlike Unity, which reports the clips of the current
        /// state.
        /// </summary>
        public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex) => new AnimatorClipInfo[0];
        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            state = stateName;
            clip = runtimeAnimatorController?.animationClips.FirstOrDefault(c => c.name == stateName);
            if (clip != null && !playing.Contains(this)) playing.Add(this);
        }

        internal static void StepAll()
        {
            foreach (Animator a in playing.ToList())
            {
                if (!a.destroyed && !a.go.activeInHierarchy) continue;
                playing.Remove(a);
                if (a.destroyed) continue;
                AnimationClip played = a.clip;
                foreach (AnimationEvent e in played.events)
                    if (e.time <= played.length && !a.destroyed) Engine.SendEvent(a.go, e, played.name);
                if (a.clip == played && a.state == played.name && played.name.EndsWith("_Action") && !a.listed.Contains(played.name))
                    a.state = a.listed.FirstOrDefault();
            }
        }

        /// <summary>
        /// Parameters are ignored here, so they never cause a transition, unlike Unity's Animator,
        /// whose parameters drive transitions.
        /// </summary>
        public void SetBool(string name, bool value) { }
        public void SetTrigger(string name) { }
    }

    public class CanvasGroup : Component
    {
        /// <summary>
        /// Alpha starts at 0 here, while a Unity CanvasGroup starts at 1.
        /// </summary>
        public float alpha { get; set; }
        public bool interactable { get; set; } = true;
        public bool blocksRaycasts { get; set; } = true;
    }

    public class AssetBundleManifest : Object
    {
        internal AssetBundleManifest() { }
        /// <summary>
        /// No dependencies are ever listed, while Unity returns the bundle's dependencies from the
        /// manifest.
        /// </summary>
        public string[] GetAllDependencies(string assetBundleName) => new string[0];
    }

    /// <summary>A placeholder bundle for any path: LoadAsset gives a blank asset of the asked type and name.</summary>
    public class AssetBundle : Object
    {
        readonly Dictionary<(Type, string), Object> assets = new Dictionary<(Type, string), Object>();
        bool unloaded;

        /// <summary>
        /// No file is read and a bundle is always returned, whereas Unity returns null when the
        /// bundle cannot be loaded.
        /// </summary>
        public static AssetBundle LoadFromFile(string path) => new AssetBundle { name = Path.GetFileName(path) };

        public T LoadAsset<T>(string name) where T : Object
        {
            if (unloaded) return null;
            if (assets.TryGetValue((typeof(T), name), out Object o)) return (T)o;
            Object a;
            if (typeof(T) == typeof(GameObject) || typeof(T) == typeof(Object)) a = Engine.ApplyView(new GameObject(name, null, true, true));
            else if (typeof(Component).IsAssignableFrom(typeof(T))) a = new GameObject(name, null, true, true).GetComponent<T>();
            else { a = (Object)Activator.CreateInstance(typeof(T), true); a.name = name; }
            assets[(typeof(T), name)] = a;
            return (T)a;
        }

        /// <summary>With true, the assets loaded from it are destroyed too.</summary>
        public void Unload(bool unloadAllLoadedObjects)
        {
            unloaded = true;
            if (unloadAllLoadedObjects) foreach (Object o in assets.Values) Engine.DestroyNow(o);
        }
    }
}

namespace UnityEngine.U2D
{
    public class SpriteAtlas : Object
    {
        internal SpriteAtlas() { }
    }

    public static class SpriteAtlasManager
    {
#pragma warning disable CS0067 // no atlas is ever late-bound here
        public static event Action<string, Action<SpriteAtlas>> atlasRequested;
    }
}
