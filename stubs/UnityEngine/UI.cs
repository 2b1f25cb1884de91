// Stand-in for the Unity engine: UnityEngine.Events (UnityEvent) and UnityEngine.UI (Graphic, Image,
// RawImage, Text, Button, Toggle with its ToggleGroup, Slider, GridLayoutGroup).
using System.Collections.Generic;
using System.Linq;
using StandIn;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        readonly List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction call) => calls.Add(call);
        internal void Invoke() { foreach (UnityAction c in calls.ToList()) c(); }
    }

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) => calls.Add(call);
        internal void Invoke(T0 arg0) { foreach (UnityAction<T0> c in calls.ToList()) c(arg0); }
    }
}

namespace UnityEngine.EventSystems
{
    internal static class Marker { } // the namespace is only named by a using directive
}

namespace UnityEngine.UI
{
    public abstract class Graphic : Component
    {
        public Color color { get; set; } = Color.white;
        /// <summary>
        /// Empty here, and Image and RawImage inherit it, so nothing is resized; in Unity those two
        /// override it to size the RectTransform to the sprite or texture.
        /// </summary>
        public void SetNativeSize() { }
    }

    public class Image : Graphic
    {
        public enum Type { Simple }
        public Sprite sprite { get; set; }
        /// <summary>
        /// Starts at 0 in this stub, where Unity's Image starts at 1, and Type offers only Simple
        /// of Unity's four image types.
        /// </summary>
        public float fillAmount { get; set; }
        public Type type { get; set; }
    }

    public class RawImage : Graphic
    {
        public Texture2D texture { get; set; }
    }

    public class Text : Graphic
    {
        public string text { get; set; } = "";
    }

    public class Button : Component
    {
        public UnityEvent onClick { get; set; } = new UnityEvent();

        internal override Component CloneFor(GameObject g)
        {
            var c = (Button)base.CloneFor(g);
            c.onClick = new UnityEvent(); // listeners added by code are not copied, as in Unity
            return c;
        }
    }

    /// <summary>A Toggle belongs to the ToggleGroup on its parent object, if there is one.</summary>
    public class Toggle : Component
    {
        bool on;
        public UnityEvent<bool> onValueChanged { get; set; } = new UnityEvent<bool>();

        public bool isOn { get => on; set => Set(value); }

        /// <summary>The ToggleGroup on its parent; without one, that of an object beside it or beside its
        /// parent that holds no toggles itself (a tab row's group object, as the code's lookups place it).</summary>
        internal ToggleGroup group => GroupOn(go.tr.parent?.go) ?? new[] { go.tr, go.tr.parent }.Where(t => t?.parent != null)
            .SelectMany(t => t.parent.children).Where(s => !s.children.Any(c => c.go.comps.OfType<Toggle>().Any()))
            .Select(s => GroupOn(s.go)).FirstOrDefault(g => g != null);

        static ToggleGroup GroupOn(GameObject g) => g?.comps.OfType<ToggleGroup>().FirstOrDefault(x => !x.destroyed);

        void Set(bool value)
        {
            if (on == value) return;
            on = value;
            ToggleGroup g = group;
            if (g != null && go.activeInHierarchy && (on || !g.AnyOn() && !g.allowSwitchOff))
            {
                on = true;
                g.NotifyOn(this);
            }
            onValueChanged.Invoke(on);
        }

        internal override Component CloneFor(GameObject g)
        {
            var c = (Toggle)base.CloneFor(g);
            c.onValueChanged = new UnityEvent<bool>();
            return c;
        }
    }

    public class ToggleGroup : Component
    {
        internal bool allowSwitchOff;
        List<Toggle> toggles => Engine.Subtree(go.tr.parent?.go ?? go).Where(g => g.activeInHierarchy)
            .SelectMany(g => g.comps.OfType<Toggle>()).Where(t => !t.destroyed && t.group == this).ToList();

        internal bool AnyOn() => toggles.Any(t => t.isOn);
        internal void NotifyOn(Toggle t) { foreach (Toggle o in toggles) if (o != t) o.isOn = false; }

        public void SetAllTogglesOff()
        {
            bool old = allowSwitchOff;
            allowSwitchOff = true;
            foreach (Toggle t in toggles) t.isOn = false;
            allowSwitchOff = old;
        }
    }

    public class Slider : Component
    {
        float v;
        public UnityEvent<float> onValueChanged { get; set; } = new UnityEvent<float>();

        public float value
        {
            get => v;
            set
            {
                // Clamped to a fixed 0 to 1 here, whereas Unity clamps to minValue and maxValue,
                // which only default to those bounds, and rounds when wholeNumbers is set.
                float n = value < 0 ? 0 : value > 1 ? 1 : value;
                if (n == v) return;
                v = n;
                onValueChanged.Invoke(v);
            }
        }

        internal override Component CloneFor(GameObject g)
        {
            var c = (Slider)base.CloneFor(g);
            c.onValueChanged = new UnityEvent<float>();
            return c;
        }
    }

    public class GridLayoutGroup : Component
    {
        public Vector2 cellSize { get; set; } = new Vector2(100, 100);
        public Vector2 spacing { get; set; }
    }
}
