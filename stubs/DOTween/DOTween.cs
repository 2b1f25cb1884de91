// Stand-in for DOTween (DG.Tweening): a small working replacement. Tweens interpolate linearly over
// simulated time, driven by the engine's frames; OnComplete runs at the end; a tween whose target is
// destroyed stops.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public class Tween
    {
        internal static readonly List<Tween> all = new List<Tween>();
        readonly Object target;
        readonly float duration;
        readonly Func<Action<float>> setup; // captures the start value on the first update, as DOTween does
        Action<float> apply;
        float elapsed;
        internal TweenCallback onComplete;

        internal Tween(Object target, float duration, Func<Action<float>> setup)
        {
            this.target = target; this.duration = duration; this.setup = setup;
            all.Add(this);
        }

        internal static void StepAll(float dt)
        {
            foreach (Tween t in all.ToList())
            {
                if (t.target == null) { all.Remove(t); continue; }
                try
                {
                    t.apply ??= t.setup();
                    t.elapsed += dt;
                    // Progress is linear in this stub, while DOTween eases by default with
                    // Ease.OutQuad, so values in the middle of a tween differ from the real
                    // library even though the start and end values match.
                    float p = t.duration <= 0 ? 1 : Math.Min(1, t.elapsed / t.duration);
                    t.apply(p);
                    if (p < 1) continue;
                    all.Remove(t);
                    t.onComplete?.Invoke();
                }
                catch (Exception e) { all.Remove(t); Debug.LogException(e); }
            }
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
    }

    public static class ShortcutExtensions
    {
        /// <summary>
        /// The snapping argument is ignored here and in the shortcuts below; in DOTween, true
        /// rounds the tweened values to whole numbers.
        /// </summary>
        public static Tween DOBlendableLocalMoveBy(this Transform target, Vector3 byValue, float duration, bool snapping = false) =>
            new Tween(target, duration, () =>
            {
                Vector3 done = Vector3.zero;
                return p =>
                {
                    Vector3 want = Vector3.Scale(byValue, p);
                    target.localPosition = Vector3.Add(target.localPosition, Vector3.Add(want, Vector3.Scale(done, -1)));
                    done = want;
                };
            });

        public static Tween DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false) =>
            new Tween(target, duration, () =>
            {
                float from = target.localPosition.y;
                return p => { Vector3 v = target.localPosition; v.y = from + (endValue - from) * p; target.localPosition = v; };
            });

        public static Tween DOMoveY(this Transform target, float endValue, float duration, bool snapping = false) =>
            new Tween(target, duration, () =>
            {
                float from = target.position.y;
                return p => { Vector3 v = target.position; v.y = from + (endValue - from) * p; target.position = v; };
            });

        public static Tween DOScale(this Transform target, Vector3 endValue, float duration) =>
            new Tween(target, duration, () =>
            {
                Vector3 from = target.localScale;
                return p => target.localScale = Vector3.Lerp(from, endValue, p);
            });
    }

    public static class DOTweenModuleUI
    {
        public static Tween DOColor(this Graphic target, Color endValue, float duration) =>
            new Tween(target, duration, () =>
            {
                Color from = target.color;
                return p => target.color = Color.Lerp(from, endValue, p);
            });
    }
}

namespace DG.Tweening.Core
{
    internal static class Marker { } // the namespace is only named by a using directive
}

namespace DG.Tweening.Plugins.Options
{
    internal static class Marker { } // the namespace is only named by a using directive
}
