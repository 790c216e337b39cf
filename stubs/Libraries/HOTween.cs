// Stand-in for the HOTween tweening library (Holoville.HOTween) (library replacement; the original
// assembly is not available here). Tweens Transform Vector3 properties in scaled time.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Holoville.HOTween.Core;

namespace Holoville.HOTween.Core
{
    public class TweenDelegate
    {
        public delegate void TweenCallback();
    }
}

namespace Holoville.HOTween.Plugins
{
    // Scripts import this namespace but use nothing from it.
    internal static class NamespacePlaceholder { }
}

namespace Holoville.HOTween
{
    /// <summary>
    /// This stub has only these six ease types; HOTween defines many more.
    /// </summary>
    public enum EaseType { Linear, EaseOutQuad, EaseOutSine, EaseInOutCubic, EaseInOutExpo, EaseOutElastic }

    public class TweenParms
    {
        internal readonly List<KeyValuePair<string, object>> props = new List<KeyValuePair<string, object>>();
        internal EaseType ease = EaseType.EaseOutQuad; // HOTween's default ease
        internal float delay;
        internal TweenDelegate.TweenCallback onComplete;

        public TweenParms Prop(string propertyName, object endValue)
        {
            props.Add(new KeyValuePair<string, object>(propertyName, endValue));
            return this;
        }

        public TweenParms Ease(EaseType easeType) { ease = easeType; return this; }
        public TweenParms Delay(float seconds) { delay = seconds; return this; }
        /// <summary>
        /// AutoKill(false) does nothing in this stub, unlike HOTween, where it keeps a finished
        /// tween alive instead of killing it.
        /// </summary>
        public TweenParms AutoKill(bool active) => this; // finished tweens are always dropped
        public TweenParms OnComplete(TweenDelegate.TweenCallback callback) { onComplete = callback; return this; }
    }

    public class Tweener
    {
        private readonly object target;
        private readonly float duration, delay;
        private readonly EaseType ease;
        private readonly TweenDelegate.TweenCallback onComplete;
        private readonly PropertyInfo[] properties;
        private readonly Vector3[] from, to;
        private float elapsed;
        private bool started;

        internal Tweener(object target, float duration, TweenParms p)
        {
            this.target = target;
            this.duration = duration;
            delay = p.delay;
            ease = p.ease;
            onComplete = p.onComplete;
            int n = p.props.Count;
            properties = new PropertyInfo[n];
            from = new Vector3[n];
            to = new Vector3[n];
            for (int i = 0; i < n; i++)
            {
                properties[i] = target.GetType().GetProperty(p.props[i].Key);
                // Every end value is cast to Vector3, so tweening any other type throws here.
                // HOTween also tweens floats, colours and other types.
                to[i] = (Vector3)p.props[i].Value;
            }
        }

        // Advances by dt seconds; returns true when the tween is over.
        internal bool Step(float dt)
        {
            if (target is UnityEngine.Object o && o == null)
                return true; // target destroyed: end silently
            elapsed += dt;
            if (elapsed < delay)
                return false;
            if (!started)
            {
                started = true;
                for (int i = 0; i < properties.Length; i++)
                    from[i] = (Vector3)properties[i].GetValue(target);
            }
            float t = duration > 0f ? Math.Min(1f, (elapsed - delay) / duration) : 1f;
            float e = t >= 1f ? 1f : Ease(ease, t);
            for (int i = 0; i < properties.Length; i++)
                properties[i].SetValue(target, t >= 1f ? to[i] : from[i] + (to[i] - from[i]) * e);
            if (t < 1f)
                return false;
            onComplete?.Invoke();
            return true;
        }

        private static float Ease(EaseType type, float t)
        {
            switch (type)
            {
                case EaseType.Linear: return t;
                case EaseType.EaseOutSine: return (float)Math.Sin(t * Math.PI / 2);
                case EaseType.EaseInOutCubic: return t < 0.5f ? 4f * t * t * t : 1f - (float)Math.Pow(2 - 2 * t, 3) / 2f;
                case EaseType.EaseInOutExpo:
                    if (t <= 0f) return 0f;
                    return t < 0.5f ? (float)Math.Pow(2, 20 * t - 10) / 2f : (2f - (float)Math.Pow(2, 10 - 20 * t)) / 2f;
                case EaseType.EaseOutElastic:
                    if (t <= 0f) return 0f;
                    return (float)(Math.Pow(2, -10 * t) * Math.Sin((10 * t - 0.75) * (2 * Math.PI / 3)) + 1);
                default: return 1f - (1f - t) * (1f - t); // EaseOutQuad
            }
        }
    }

    public static class HOTween
    {
        private static readonly List<Tweener> tweens = new List<Tweener>();
        private static HOTweenRunner runner;

        public static Tweener To(object target, float duration, TweenParms parms)
        {
            // Engine null semantics: also true once the runner was destroyed (e.g. by a host reset).
            if (runner == null)
            {
                GameObject go = new GameObject("HOTween");
                UnityEngine.Object.DontDestroyOnLoad(go);
                runner = go.AddComponent<HOTweenRunner>();
            }
            Tweener tweener = new Tweener(target, duration, parms);
            tweens.Add(tweener);
            return tweener;
        }

        internal static void Update(float dt)
        {
            // A snapshot, so OnComplete callbacks may start new tweens.
            foreach (Tweener tweener in tweens.ToArray())
                if (tweener.Step(dt))
                    tweens.Remove(tweener);
        }
    }

    // Hidden object that advances all tweens once per frame.
    internal class HOTweenRunner : MonoBehaviour
    {
        public void Update() => HOTween.Update(Time.deltaTime);
    }
}
