/*
 * Stand-in for the DOTween plug-in (not DOTween itself): move, scale and anchor tweens that run on
 * the engine's frame loop, ease their way to the end value over their duration, then call
 * OnComplete. A tween whose target is destroyed is dropped.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// An unset ease gives an out-cubic curve in this stub, unlike DOTween, whose default ease is
    /// OutQuad.
    /// </summary>
    public delegate void TweenCallback();

    public enum Ease { Unset, Linear, InBack, OutBack, OutBounce }

    public class Tween
    {
        internal Component target;
        internal float duration, elapsed;
        internal Ease ease = Ease.Unset;
        internal TweenCallback onComplete;
        internal Func<Vector3> getter;
        internal Action<Vector3> setter;
        internal Vector3 from, to;
        internal bool started;

        internal bool Advance(float deltaTime)
        {
            if (target == null) return true;
            if (!started)
            {
                started = true;
                from = getter();
            }
            elapsed += deltaTime;
            float t = duration <= 0f ? 1f : Math.Min(1f, elapsed / duration);
            setter(t >= 1f ? to : Vector3.LerpUnclamped(from, to, Evaluate(t)));
            if (t < 1f) return false;
            onComplete?.Invoke();
            return true;
        }

        float Evaluate(float t)
        {
            const float s = 1.70158f;
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InBack: return t * t * ((s + 1f) * t - s);
                case Ease.OutBack: t -= 1f; return t * t * ((s + 1f) * t + s) + 1f;
                case Ease.OutBounce:
                    if (t < 1f / 2.75f) return 7.5625f * t * t;
                    if (t < 2f / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
                    if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
                    t -= 2.625f / 2.75f; return 7.5625f * t * t + 0.984375f;
                default: t -= 1f; return t * t * t + 1f;
            }
        }
    }

    public class Tweener : Tween { }

    public static class DOTween
    {
        static readonly List<Tween> tweens = new List<Tween>();

        internal static Tweener To(Component target, Func<Vector3> getter, Action<Vector3> setter, Vector3 end, float duration)
        {
            var tween = new Tweener { target = target, getter = getter, setter = setter, to = end, duration = duration };
            tweens.Add(tween);
            return tween;
        }

        /// <summary>Runs every tween for one frame; the engine's frame loop calls it.</summary>
        public static void Update(float deltaTime)
        {
            foreach (var tween in tweens.ToArray())
                if (tween.Advance(deltaTime)) tweens.Remove(tween);
        }

        public static int KillAll()
        {
            int count = tweens.Count;
            tweens.Clear();
            return count;
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
    }

    public static class ShortcutExtensions
    {
        /// <summary>
        /// The snapping argument is ignored in this stub, unlike DOTween, which rounds the tweened
        /// values to whole numbers when it is true.
        /// </summary>
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false) =>
            DOTween.To(target, () => target.position, v => target.position = v, endValue, duration);

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration) =>
            DOTween.To(target, () => target.localScale, v => target.localScale = v, endValue, duration);

        public static Tweener DOScaleX(this Transform target, float endValue, float duration) =>
            DOTween.To(target, () => target.localScale, v => target.localScale = v, new Vector3(endValue, target.localScale.y, target.localScale.z), duration);

        public static Tweener DOScaleY(this Transform target, float endValue, float duration) =>
            DOTween.To(target, () => target.localScale, v => target.localScale = v, new Vector3(target.localScale.x, endValue, target.localScale.z), duration);
    }

    public static class ShortcutExtensions46
    {
        public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration, bool snapping = false) =>
            DOTween.To(target, () => target.anchoredPosition, v => target.anchoredPosition = v, endValue, duration);

        public static Tweener DOAnchorPosX(this RectTransform target, float endValue, float duration, bool snapping = false) =>
            DOTween.To(target, () => target.anchoredPosition, v => target.anchoredPosition = v, new Vector2(endValue, target.anchoredPosition.y), duration);

        public static Tweener DOAnchorPosY(this RectTransform target, float endValue, float duration, bool snapping = false) =>
            DOTween.To(target, () => target.anchoredPosition, v => target.anchoredPosition = v, new Vector2(target.anchoredPosition.x, endValue), duration);
    }
}
