// Stand-in for DOTween's core (DG.Tweening.Core: getters/setters, TweenerCore, the per-frame ticker, easing), written from the game's callers.
using System;
using System.Collections.Generic;
using DG.Tweening.Plugins;
using UnityEngine;

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);

    // A tween of one value of type T, read through a getter and written through a setter.
    public class TweenerCore<T> : Tweener
    {
        readonly DOGetter<T> getter;
        readonly DOSetter<T> setter;
        readonly ValuePlugin<T> plugin;
        readonly T endInput;
        internal Func<T, float, T> evaluate;   // set for shakes and punches: value from start value and eased fraction
        T start, end;

        internal TweenerCore(DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration, ValuePlugin<T> plugin)
        {
            this.getter = getter;
            this.setter = setter;
            this.plugin = plugin;
            endInput = endValue;
            this.duration = Math.Max(0f, duration);
        }

        bool TargetAlive { get { return !(target is UnityEngine.Object o) || o != null; } }

        protected override void Startup()
        {
            if (!TargetAlive) throw new TargetGoneException();
            start = getter();
            end = isRelative ? plugin.Add(start, endInput) : endInput;
        }

        protected override void Apply(float e, int loop)
        {
            if (!TargetAlive) throw new TargetGoneException();
            T v;
            if (evaluate != null) v = evaluate(start, e);
            else if (loop > 0 && loopType == LoopType.Incremental) v = plugin.Lerp(start, end, loop + e);
            else v = e == 1f ? end : e == 0f ? start : plugin.Lerp(start, end, e);
            setter(v);
        }

        internal override void RewindValues()
        {
            if (TargetAlive) setter(start);
        }
    }

    // Thrown inside an update when a tween's target object was destroyed; the root tween is then killed.
    public sealed class TargetGoneException : Exception { }

    // The hidden "[DOTween]" object that ticks every live tween with the frame loop.
    public sealed class DOTweenComponent : MonoBehaviour
    {
        static DOTweenComponent instance;
        static readonly List<Tween> tweens = new List<Tween>();
        static readonly Predicate<Tween> dead = t => !t.active || t.sequenced;

        internal static void Add(Tween t)
        {
            if (instance == null)
            {
                var go = new GameObject("[DOTween]");
                instance = go.AddComponent<DOTweenComponent>();
                DontDestroyOnLoad(go);
            }
            tweens.Add(t);
        }

        internal static List<Tween> Find(object targetOrId)
        {
            var found = new List<Tween>();
            if (targetOrId == null) return found;
            foreach (var t in tweens)
                if (t.active && !t.sequenced && (ReferenceEquals(t.target, targetOrId) || Equals(t.id, targetOrId))) found.Add(t);
            return found;
        }

        void Update() { Tick(UpdateType.Normal); }
        void LateUpdate() { Tick(UpdateType.Late); }

        void OnDestroy()
        {
            if (instance != this) return;
            foreach (var t in tweens) t.Deactivate();
            tweens.Clear();
            instance = null;
        }

        static void Tick(UpdateType type)
        {
            int n = tweens.Count;
            for (int i = 0; i < n && i < tweens.Count; i++)
            {
                var t = tweens[i];
                if (t.active && !t.sequenced && t.updateType == type)
                    t.Tick(t.isIndependentUpdate ? Time.unscaledDeltaTime : Time.deltaTime);
            }
            tweens.RemoveAll(dead);
        }
    }

    public static class EaseManager
    {
        const float Overshoot = 1.70158f;

        public static float Evaluate(Ease ease, float t)
        {
            if (t <= 0f) return 0f;
            if (t >= 1f) return 1f;
            switch (ease)
            {
                case Ease.OutSine: return (float)Math.Sin(t * Math.PI / 2);
                case Ease.OutQuad: return -t * (t - 2f);
                case Ease.InCubic: return t * t * t;
                case Ease.OutCubic: t -= 1f; return t * t * t + 1f;
                case Ease.InCirc: return -((float)Math.Sqrt(1f - t * t) - 1f);
                case Ease.InBack: return t * t * ((Overshoot + 1f) * t - Overshoot);
                case Ease.OutBack: t -= 1f; return t * t * ((Overshoot + 1f) * t + Overshoot) + 1f;
                default: return t;
            }
        }
    }
}
