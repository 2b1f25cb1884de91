// Stand-in for the Unity engine: Object, GameObject, Component, Transform, MonoBehaviour and the
// coroutine yield instructions. Lifecycle, frames and scenes are driven by StandIn.Engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using StandIn;

#pragma warning disable CS0660, CS0661 // == follows Unity (destroyed is null); Equals stays by reference
namespace UnityEngine
{
    internal class MissingReferenceException : Exception
    {
        public MissingReferenceException(Object o)
            : base($"a destroyed {o.GetType().Name} is used") { }
    }

    public class Object
    {
        internal bool destroyed;
        string _name = "";

        public string name
        {
            get => this is Component c ? c.gameObject.name : _name;
            set { if (this is Component c) c.gameObject.name = value; else _name = value; }
        }

        internal T Check<T>(T self) where T : Object => destroyed ? throw new MissingReferenceException(this) : self;

        public static bool operator ==(Object a, Object b)
        {
            bool an = a is null || a.destroyed, bn = b is null || b.destroyed;
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
        public override string ToString() => destroyed ? "null" : $"{name} ({GetType().FullName})";

        internal Object CloneRaw() => (Object)MemberwiseClone();

        public static void Destroy(Object obj) => Engine.Destroy(obj, 0);
        public static void Destroy(Object obj, float t) => Engine.Destroy(obj, t);
        public static void DestroyImmediate(Object obj) => Engine.DestroyNow(obj);
        public static void DontDestroyOnLoad(Object target) => Engine.Keep(target);

        public static Object FindObjectOfType(Type type) =>
            Engine.LoadedObjects().Where(g => g.activeInHierarchy)
                .SelectMany(g => g.comps).FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed);

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            if (original == null) throw new ArgumentException("nothing to copy: the original is null");
            GameObject src = original as GameObject ?? (original as Component)?.gameObject;
            if (src is null) { var copy = original.CloneRaw(); copy.name = original.name + "(Clone)"; return (T)copy; }
            GameObject g = Engine.Clone(src, parent);
            return original is GameObject ? (T)(Object)g : (T)(Object)g.comps[src.comps.IndexOf((Component)(Object)original)];
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> comps = new List<Component>();
        internal bool activeSelf = true, blank;
        internal string tagName = "Untagged";
        internal Engine.SceneData scene; // set on root objects only; null for prefab assets
        internal readonly Transform tr;

        public int layer { get; set; }

        public GameObject() : this("New Game Object") { }

        public GameObject(string name, params Type[] components) : this(name, null, false, false)
        {
            foreach (Type t in components) AddComponent(t);
        }

        internal GameObject(string name, Transform parent, bool blank, bool asset)
        {
            this.name = name;
            this.blank = blank;
            tr = new Transform { go = this };
            comps.Add(tr);
            if (parent != null) tr.SetParent(parent);
            else if (!asset) Engine.AddRoot(this, Engine.active);
        }

        public Transform transform => Check(this).tr;
        public GameObject gameObject => this;

        internal bool activeInHierarchy => activeSelf && (tr.parent is null || tr.parent.go.activeInHierarchy);
        internal GameObject root => tr.parent is null ? this : tr.parent.go.root;
        internal bool inScene => root.scene != null;

        public T GetComponent<T>()
        {
            Check(this);
            foreach (Component c in comps) if (c is T t && !c.destroyed) return t;
            // When this object is blank and T is one of the engine's types, a missing component is
            // added here and returned, while Unity's GetComponent never adds a component and gives
            // null.
            if (blank && Engine.IsEngineType(typeof(T))) return (T)(object)AddComponent(Engine.Concrete(typeof(T)));
            return default;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        internal Component AddComponent(Type type)
        {
            Check(this);
            var c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            comps.Add(c);
            c.Init();
            Engine.Added(c);
            return c;
        }

        public void SetActive(bool value)
        {
            Check(this);
            if (activeSelf == value) return;
            bool was = activeInHierarchy;
            activeSelf = value;
            if (was != activeInHierarchy && inScene) Engine.ActiveChanged(this, value);
        }

        public static GameObject Find(string name) => Engine.FindOrMake(name);
    }

    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject => Check(this).go;
        public Transform transform => gameObject.transform;
        /// <summary>
        /// Any string is stored as the tag in this stub, while Unity throws when the tag being set
        /// is not defined in its tag list.
        /// </summary>
        public string tag { get => gameObject.tagName; set => gameObject.tagName = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal virtual void Init() { }
        internal virtual Component CloneFor(GameObject g)
        {
            var c = (Component)CloneRaw();
            c.go = g;
            c.destroyed = false;
            return c;
        }
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform parent;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;
        public Vector3 localEulerAngles { get; set; }
        /// <summary>
        /// World position here is only the parent's position plus the local position, with the
        /// parent's rotation and scale ignored, and it is internal, while Unity's public position
        /// also applies the parent's rotation and scale.
        /// </summary>
        internal Vector3 position
        {
            get => parent is null ? localPosition : Vector3.Add(parent.position, localPosition);
            set => localPosition = parent is null ? value : Vector3.Add(value, Vector3.Scale(parent.position, -1));
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
        internal List<Transform> siblings => parent?.children ?? go.root.scene?.roots.Select(r => r.transform).ToList() ?? new List<Transform> { this };
        public int GetSiblingIndex() => siblings.IndexOf(this);

        public void SetAsLastSibling()
        {
            if (parent != null) { parent.children.Remove(this); parent.children.Add(this); }
            else if (go.scene != null) { go.scene.roots.Remove(go); go.scene.roots.Add(go); }
        }

        /// <summary>Child by name or by path with '/'. In a placeholder scene or on a blank object
        /// a missing child is made there, blank and active.</summary>
        public Transform Find(string n)
        {
            if (n.Length == 0) return this; // as Unity: the empty path is the transform itself
            Transform cur = this;
            foreach (string part in n.Split('/'))
            {
                Transform next = cur.children.FirstOrDefault(c => c.go.name == part);
                if (next is null)
                {
                    // Unity's Find only searches and never adds objects to the hierarchy, so this
                    // creating branch has no counterpart there.
                    if (!cur.go.blank && cur.go.root.scene?.placeholder != true) return null;
                    next = Engine.ApplyView(new GameObject(part, cur, true, false)).transform;
                    if (Engine.View(cur.go.name).Contains("-" + part)) next.go.activeSelf = false; // "-name": made inactive
                }
                cur = next;
            }
            return cur;
        }

        internal void SetParent(Transform p)
        {
            if (parent != null) parent.children.Remove(this);
            else go.scene?.roots.Remove(go);
            go.scene = null;
            parent = p;
            p.children.Add(this);
        }

        internal override Component CloneFor(GameObject g) => throw new InvalidOperationException();
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started, live, startQueued;

        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(Check(this), routine);
        public void StopCoroutine(Coroutine routine) => Engine.StopCoroutine(routine);

        internal override Component CloneFor(GameObject g)
        {
            var c = (MonoBehaviour)base.CloneFor(g);
            c.awoken = c.started = c.live = c.startQueued = false;
            return c;
        }
    }

    public sealed class Coroutine
    {
        internal IEnumerator routine;
        internal MonoBehaviour owner;
        internal object wait;
        internal int frame, endFrame;
        internal double until;
        internal bool done, stopped;
        internal Coroutine child;
        internal readonly List<Coroutine> waiters = new List<Coroutine>();
        internal Coroutine() { }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame
    {
        public WaitForEndOfFrame() { }
    }

    public sealed class WaitUntil
    {
        internal readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
    }
}
