// Stand-in for DOTween (DOTween, Tween, Tweener, Sequence, Ease, LoopType, UpdateType), written from the game's callers.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using DG.Tweening.Plugins;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public enum Ease { Linear, OutSine, OutQuad, InCubic, OutCubic, InCirc, InBack, OutBack }
    public enum LoopType { Restart, Yoyo, Incremental }
    public enum UpdateType { Normal, Late }

    public static class DOTween
    {
        public static TweenerCore<float> To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return new TweenerCore<float>(getter, setter, endValue, duration, ValuePlugins.Float);
        }
        internal static TweenerCore<T> To<T>(UnityEngine.Object target, DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration, ValuePlugin<T> plugin)
        {
            var t = new TweenerCore<T>(getter, setter, endValue, duration, plugin);
            t.target = target;
            return t;
        }

        public static Sequence Sequence() { return new Sequence(); }

        // Kills the live tweens whose id or target is targetOrId; returns how many.
        public static int Kill(object targetOrId, bool complete = false)
        {
            int n = 0;
            foreach (var t in DOTweenComponent.Find(targetOrId)) { t.Kill(complete); n++; }
            return n;
        }

        internal static int Restart(object targetOrId, bool includeDelay)
        {
            int n = 0;
            foreach (var t in DOTweenComponent.Find(targetOrId)) { t.Restart(includeDelay); n++; }
            return n;
        }
    }

    public abstract class Tween
    {
        internal object id, target;
        internal float delay, duration;
        internal int loops = 1;
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad;
        internal bool isRelative, isIndependentUpdate, autoKill = true;
        internal UpdateType updateType;
        internal TweenCallback onUpdate, onComplete;

        internal bool active = true, isPlaying = true, isComplete, startupDone, sequenced;
        internal float position;   // elapsed time, delay included
        internal int stamp;        // bumped by Kill/Rewind/Restart so the update that ran a callback stops

        internal Tween() { DOTweenComponent.Add(this); }

        internal float FullDuration { get { return delay + duration * (loops < 0 ? 1 : loops); } }

        protected abstract void Startup();
        protected abstract void Apply(float eased, int loop);
        internal abstract void RewindValues();

        // Called by the ticker for root tweens.
        internal void Tick(float dt)
        {
            if (!active || !isPlaying) return;
            if (target is UnityEngine.Object o && o == null) { Kill(); return; }
            try { Goto(position + dt, false); }
            catch (TargetGoneException) { Kill(); }
            catch (Exception e) { UnityEngine.Debug.LogWarning("DOTween: a tween failed and was killed > " + e); Kill(); }
        }

        internal void Goto(float to, bool forceComplete)
        {
            position = to;
            if (to < delay && !forceComplete) return;
            int s = stamp;
            if (!startupDone) { startupDone = true; Startup(); }
            float local = to - delay;
            bool complete = forceComplete || duration <= 0f || (loops >= 0 && local >= duration * loops);
            int loop; float t;
            if (complete) { loop = loops > 0 ? loops - 1 : duration > 0f ? (int)(local / duration) : 0; t = duration; }
            else { loop = (int)(local / duration); t = local - loop * duration; }
            float f = duration > 0f ? Math.Min(1f, Math.Max(0f, t / duration)) : 1f;
            if (loopType == LoopType.Yoyo && (loop & 1) == 1) f = 1f - f;
            Apply(EaseManager.Evaluate(ease, f), loop);
            if (stamp != s || !active) return;
            Invoke(onUpdate);
            if (stamp != s || !active) return;
            if (complete && !isComplete)
            {
                isComplete = true;
                if (!sequenced) isPlaying = false;
                Invoke(onComplete);
                if (stamp != s || !active) return;
                if (autoKill && !sequenced) Kill();
            }
            else if (!complete) isComplete = false;
        }

        internal static void Invoke(TweenCallback cb)
        {
            if (cb == null) return;
            try { cb(); }
            catch (Exception e) { UnityEngine.Debug.LogWarning("DOTween: an error inside a tween callback was taken care of > " + e); }
        }

        public void Kill(bool complete = false)
        {
            if (!active || sequenced) return;
            if (complete && !isComplete)
            {
                try { Goto(FullDuration, true); } catch (Exception) { }
                if (!active) return;
            }
            Deactivate();
        }

        internal virtual void Deactivate() { active = false; isPlaying = false; stamp++; }

        public void Rewind(bool includeDelay = true)
        {
            if (!active || sequenced) return;
            stamp++;
            isPlaying = false;
            isComplete = false;
            if (startupDone) RewindValues();
            position = includeDelay ? 0f : delay;
        }

        public void Restart(bool includeDelay = true)
        {
            if (!active || sequenced) return;
            Rewind(includeDelay);
            isPlaying = true;
        }
    }

    public abstract class Tweener : Tween { }

    public sealed class Sequence : Tween
    {
        sealed class Item { public float start; public Tween tween; public TweenCallback callback; }
        readonly List<Item> items = new List<Item>();
        float lastPos = -1f;
        int lastLoop;

        internal Sequence() { ease = Ease.Linear; }

        internal void Add(float at, Tween t, TweenCallback cb)
        {
            if (startupDone) return;
            if (t != null)
            {
                if (!t.active || t.sequenced) return;
                t.sequenced = true;
                t.isPlaying = false;
                duration = Math.Max(duration, at + t.FullDuration);
            }
            else duration = Math.Max(duration, at);
            int i = items.Count;
            while (i > 0 && items[i - 1].start > at) i--;
            items.Insert(i, new Item { start = at, tween = t, callback = cb });
        }

        internal float Duration { get { return duration; } }

        protected override void Startup() { }

        protected override void Apply(float eased, int loop)
        {
            int s = stamp;
            if (loop != lastLoop)
            {
                if (loopType == LoopType.Restart) { ApplyAt(duration); if (stamp != s || !active) return; RewindValues(); }
                lastLoop = loop;
            }
            ApplyAt(eased * duration);
        }

        void ApplyAt(float pos)
        {
            int s = stamp;
            foreach (var it in items)
            {
                if (it.callback != null)
                {
                    if (it.start > lastPos && it.start <= pos) Invoke(it.callback);
                }
                else
                {
                    var t = it.tween;
                    float local = pos - it.start, full = t.FullDuration;
                    if (local < 0f) { if (t.startupDone && t.position > 0f) { t.RewindValues(); t.position = 0f; t.isComplete = false; } continue; }
                    if (local >= full) { if (t.isComplete) continue; local = full; }
                    t.Goto(local, false);
                }
                if (stamp != s || !active) return;
            }
            lastPos = pos;
        }

        internal override void RewindValues()
        {
            for (int i = items.Count - 1; i >= 0; i--)
            {
                var t = items[i].tween;
                if (t == null || !t.startupDone) continue;
                try { t.RewindValues(); } catch (Exception) { }
                t.position = 0f;
                t.isComplete = false;
            }
            lastPos = -1f;
            lastLoop = 0;
        }

        internal override void Deactivate()
        {
            base.Deactivate();
            foreach (var it in items) if (it.tween != null) it.tween.Deactivate();
        }
    }

}
