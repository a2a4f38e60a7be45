// Stand-in for DOTween's settings, sequence and shortcut extension methods, written from the game's callers.
using DG.Tweening.Core;
using DG.Tweening.Plugins;
using DG.Tweening.Plugins.Options;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween
        {
            t.loops = loops < 0 ? -1 : loops == 0 ? 1 : loops;
            t.loopType = loopType;
            return t;
        }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = Mathf.Max(0f, delay); return t; }
        public static T SetId<T>(this T t, object id) where T : Tween { t.id = id; return t; }
        public static T SetRelative<T>(this T t, bool isRelative = true) where T : Tween { t.isRelative = isRelative; return t; }
        public static T SetUpdate<T>(this T t, UpdateType updateType, bool isIndependentUpdate = false) where T : Tween
        {
            t.updateType = updateType;
            t.isIndependentUpdate = isIndependentUpdate;
            return t;
        }
        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween { t.onUpdate = action; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }

        public static Sequence Append(this Sequence s, Tween t) { s.Add(s.Duration, t, null); return s; }
        public static Sequence Insert(this Sequence s, float atPosition, Tween t) { s.Add(atPosition, t, null); return s; }
        public static Sequence InsertCallback(this Sequence s, float atPosition, TweenCallback callback) { s.Add(atPosition, null, callback); return s; }
    }

    public static class ShortcutExtensions
    {
        static TweenerCore<float> Float(Object target, DOGetter<float> g, DOSetter<float> s, float end, float duration)
        {
            return DOTween.To(target, g, s, end, duration, ValuePlugins.Float);
        }

        static Tweener Vibrate(Object target, DOGetter<Vector3> g, DOSetter<Vector3> s, float duration, Plugins.Core.PathCore.Path path)
        {
            var t = DOTween.To(target, g, s, Vector3.zero, duration, ValuePlugins.Vec3);
            t.evaluate = (start, f) => start + path.Evaluate(f);
            return t;
        }

        // Transform
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.To(target, () => target.position, x => target.position = x, endValue, duration, ValuePlugins.Vec3);
        }
        public static Tweener DOMoveY(this Transform target, float endValue, float duration)
        {
            return Float(target, () => target.position.y, y => { var p = target.position; p.y = y; target.position = p; }, endValue, duration);
        }
        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration)
        {
            return Float(target, () => target.localPosition.x, x => { var p = target.localPosition; p.x = x; target.localPosition = p; }, endValue, duration);
        }
        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.To(target, () => target.localScale, x => target.localScale = x, endValue, duration, ValuePlugins.Vec3);
        }
        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }
        public static Tweener DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f)
        {
            var path = VibrationPlugin.Punch(punch, new VibrationOptions { vibrato = vibrato, elasticity = Mathf.Clamp01(elasticity) });
            return Vibrate(target, () => target.localScale, x => target.localScale = x, duration, path);
        }
        public static Tweener DOShakePosition(this Transform target, float duration, float strength = 1f, int vibrato = 10, float randomness = 90f)
        {
            var path = VibrationPlugin.Shake(strength, duration, new VibrationOptions { vibrato = vibrato, randomness = randomness });
            return Vibrate(target, () => target.localPosition, x => target.localPosition = x, duration, path);
        }

        // Camera
        public static Tweener DOOrthoSize(this Camera target, float endValue, float duration)
        {
            return Float(target, () => target.orthographicSize, x => target.orthographicSize = x, endValue, duration);
        }
        public static Tweener DOShakePosition(this Camera target, float duration, float strength = 3f, int vibrato = 10, float randomness = 90f)
        {
            var path = VibrationPlugin.Shake(strength, duration, new VibrationOptions { vibrato = vibrato, randomness = randomness });
            return Vibrate(target, () => target.transform.localPosition, x => target.transform.localPosition = x, duration, path);
        }

        // Alpha of renderers and UI
        public static Tweener DOFade(this SpriteRenderer target, float endValue, float duration)
        {
            return Float(target, () => target.color.a, a => { var c = target.color; c.a = a; target.color = c; }, endValue, duration);
        }
        public static Tweener DOFade(this Text target, float endValue, float duration)
        {
            return Float(target, () => target.color.a, a => { var c = target.color; c.a = a; target.color = c; }, endValue, duration);
        }

        // RectTransform
        public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration)
        {
            return DOTween.To(target, () => target.anchoredPosition, x => target.anchoredPosition = x, endValue, duration, ValuePlugins.Vec2);
        }

        // Restarts the tweens whose target (or id) is this component; returns how many.
        public static int DORestart(this Component target, bool includeDelay = true)
        {
            return DOTween.Restart(target, includeDelay);
        }
    }
}
