// Replacement for DOTween (namespace DG.Tweening), written from its callers in src/: the four
// shortcuts they use, SetEase and SetDelay. Engine.Frame moves every running tween once a frame,
// from the value it finds when its delay ends; the ease is linear unless SetEase says otherwise.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    /// <summary>
    /// Only two eases exist in this stub, while DOTween offers many more.
    /// </summary>
    public enum Ease { Linear, OutBounce }

    public class Tweener
    {
        readonly float duration;
        readonly Action begin;
        readonly Action<float> apply;
        float delay;
        float elapsed;
        bool begun;
        /// <summary>
        /// The ease here is Linear unless SetEase is called, unlike DOTween itself, whose default
        /// ease is OutQuad.
        /// </summary>
        Ease ease = Ease.Linear;

        internal Tweener(float duration, Action begin, Action<float> apply)
        {
            this.duration = duration;
            this.begin = begin;
            this.apply = apply;
            DOTween.running.Add(this);
        }

        public Tweener SetEase(Ease ease)
        {
            this.ease = ease;
            return this;
        }

        public Tweener SetDelay(float delay)
        {
            this.delay = delay;
            return this;
        }

        /// <summary>
        /// False once the tween has reached its end value.
        /// </summary>
        internal bool Step(float seconds)
        {
            elapsed += seconds;
            if (elapsed < delay)
                return true;
            if (!begun)
            {
                begun = true;
                begin();
            }
            float t = duration > 0f ? Math.Min(1f, (elapsed - delay) / duration) : 1f;
            apply(ease == Ease.OutBounce ? OutBounce(t) : t);
            return t < 1f;
        }

        static float OutBounce(float t)
        {
            const float n = 7.5625f, d = 2.75f;
            if (t < 1f / d)
                return n * t * t;
            if (t < 2f / d)
                return n * (t -= 1.5f / d) * t + 0.75f;
            if (t < 2.5f / d)
                return n * (t -= 2.25f / d) * t + 0.9375f;
            return n * (t -= 2.625f / d) * t + 0.984375f;
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tweener> running = new List<Tweener>();
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            Vector3 from = default(Vector3);
            return new Tweener(duration, () => from = target.localScale,
                t => target.localScale = new Vector3(Lerp(from.x, endValue, t), Lerp(from.y, endValue, t), Lerp(from.z, endValue, t)));
        }

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            float from = 0f;
            return new Tweener(duration, () => from = target.alpha, t => target.alpha = Lerp(from, endValue, t));
        }

        public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration)
        {
            Vector2 from = default(Vector2);
            return new Tweener(duration, () => from = target.anchoredPosition,
                t => target.anchoredPosition = new Vector2(Lerp(from.x, endValue.x, t), Lerp(from.y, endValue.y, t)));
        }

        public static Tweener DOColor(this Text target, Color endValue, float duration)
        {
            Color from = default(Color);
            return new Tweener(duration, () => from = target.color,
                t => target.color = new Color(Lerp(from.r, endValue.r, t), Lerp(from.g, endValue.g, t), Lerp(from.b, endValue.b, t), Lerp(from.a, endValue.a, t)));
        }

        static float Lerp(float from, float to, float t)
        {
            return from + (to - from) * t;
        }
    }
}
