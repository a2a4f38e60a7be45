// Stand-in for DOTween's plugins (value arithmetic, shake/punch paths and their options), written from the game's callers.
using System;
using DG.Tweening.Plugins.Core.PathCore;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening.Plugins
{
    // How a tweened value type is interpolated (unclamped, eases may overshoot) and offset (relative tweens).
    public sealed class ValuePlugin<T>
    {
        public readonly Func<T, T, float, T> Lerp;
        public readonly Func<T, T, T> Add;
        public ValuePlugin(Func<T, T, float, T> lerp, Func<T, T, T> add) { Lerp = lerp; Add = add; }
    }

    public static class ValuePlugins
    {
        public static readonly ValuePlugin<float> Float = new ValuePlugin<float>((a, b, t) => a + (b - a) * t, (a, b) => a + b);
        public static readonly ValuePlugin<Vector2> Vec2 = new ValuePlugin<Vector2>(UnityEngine.Vector2.LerpUnclamped, (a, b) => a + b);
        public static readonly ValuePlugin<Vector3> Vec3 = new ValuePlugin<Vector3>(UnityEngine.Vector3.LerpUnclamped, (a, b) => a + b);
    }

    // Builds the offset paths of punches and shakes; both start and end at a zero offset.
    public static class VibrationPlugin
    {
        // Swings alternately towards punch and (scaled by elasticity) away from it, shrinking to rest.
        public static Path Punch(Vector3 punch, VibrationOptions o)
        {
            int n = Math.Max(1, o.vibrato);
            var wps = new Vector3[n + 2];
            for (int i = 1; i <= n; i++)
            {
                float amp = (float)(n - i + 1) / n;
                wps[i] = (i % 2 == 1) ? punch * amp : punch * (-amp * o.elasticity);
            }
            return new Path(wps);
        }

        // Random zig-zag offsets in the XY plane, each turning about 180 degrees (+- randomness) from the last, fading out.
        public static Path Shake(float strength, float duration, VibrationOptions o)
        {
            int n = Math.Max(2, (int)(o.vibrato * duration));
            var wps = new Vector3[n + 2];
            float angle = UnityEngine.Random.Range(0f, 360f);
            for (int i = 1; i <= n; i++)
            {
                if (i > 1) angle = angle - 180f + UnityEngine.Random.Range(-o.randomness, o.randomness);
                float len = strength * (float)(n - i + 1) / n;
                float rad = angle * Mathf.Deg2Rad;
                wps[i] = new Vector3((float)Math.Cos(rad) * len, (float)Math.Sin(rad) * len, 0f);
            }
            return new Path(wps);
        }
    }
}

namespace DG.Tweening.Plugins.Options
{
    public struct VibrationOptions
    {
        public int vibrato;
        public float elasticity;   // punch: 0 = only towards the punch, 1 = as far the other way
        public float randomness;   // shake: degrees of variation between successive directions
    }
}

namespace DG.Tweening.Plugins.Core.PathCore
{
    // A polyline of waypoints crossed at even time intervals.
    public sealed class Path
    {
        readonly Vector3[] wps;
        public Path(Vector3[] waypoints) { wps = waypoints; }

        public Vector3 Evaluate(float f)
        {
            int segs = wps.Length - 1;
            if (segs <= 0) return wps.Length == 1 ? wps[0] : Vector3.zero;
            if (f <= 0f) return wps[0];
            if (f >= 1f) return wps[segs];
            float x = f * segs;
            int i = Math.Min((int)x, segs - 1);
            return Vector3.LerpUnclamped(wps[i], wps[i + 1], x - i);
        }
    }
}
