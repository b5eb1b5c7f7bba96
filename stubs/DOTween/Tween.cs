// Stand-in for the DOTween plug-in (DG.Tweening: Tween, Tweener, settings chain, DOTween.Kill): headless, written from the project's calls.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>
    /// Holds only the eases the project sets; DOTween's Ease has many more, such as InQuad and
    /// InOutSine.
    /// </summary>
    public enum Ease { Linear, OutQuad, OutCubic, InBack, OutBack, OutBounce, InElastic, OutElastic }

    /// <summary>
    /// DOTween's LoopType also has Incremental, which this stub lacks.
    /// </summary>
    public enum LoopType { Restart, Yoyo }

    public abstract class Tween
    {
        internal object target;
        internal float duration, delay, elapsed;
        internal Ease ease = Ease.OutQuad;
        internal int loops = 1;
        internal LoopType loopType;
        internal bool isRelative, isIndependentUpdate, started, active = true;
        internal TweenCallback onComplete;
        // Called when the tween starts (after its delay): reads the start value, returns the setter of the eased position.
        internal Func<Tween, Action<float>> setup;
        Action<float> apply;

        // Advances by dt seconds; true when the tween has played all its loops.
        internal bool Advance(float dt)
        {
            if (delay > 0f)
            {
                delay -= dt;
                if (delay > 0f) return false;
                dt = -delay;
                delay = 0f;
            }
            if (!started) { started = true; apply = setup(this); }
            elapsed += dt;
            if (duration <= 0f || (loops >= 0 && elapsed >= duration * loops))
            {
                apply(Easing.Evaluate(ease, EndPosition()));
                return true;
            }
            int loop = (int)(elapsed / duration);
            float p = (elapsed - loop * duration) / duration;
            if (loopType == LoopType.Yoyo && loop % 2 == 1) p = 1f - p;
            apply(Easing.Evaluate(ease, p));
            return false;
        }

        internal void Complete()
        {
            if (!started) { started = true; apply = setup(this); }
            apply(Easing.Evaluate(ease, EndPosition()));
        }

        float EndPosition()
        {
            return loopType == LoopType.Yoyo && loops > 0 && loops % 2 == 0 ? 0f : 1f;
        }
    }

    public sealed class Tweener : Tween
    {
        internal Tweener(object target, float duration, Func<Tween, Action<float>> setup)
        {
            this.target = target;
            this.duration = duration;
            this.setup = setup;
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
        public static T SetRelative<T>(this T t, bool isRelative = true) where T : Tween { t.isRelative = isRelative; return t; }
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween { t.isIndependentUpdate = isIndependentUpdate; return t; }
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween { t.loops = loops; t.loopType = loopType; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
    }

    public static class DOTween
    {
        static readonly List<Tween> tweens = new List<Tween>();

        static DOTween()
        {
            PlayerLoop.Updating += Update;
            PlayerLoop.WorldReset += () => { foreach (Tween t in tweens) t.active = false; tweens.Clear(); };
        }

        internal static Tweener Add(Tweener t)
        {
            tweens.Add(t);
            return t;
        }

        /// <summary>
        /// Matches tweens only by target, since this stub has no SetId; DOTween also kills tweens
        /// whose id equals the argument.
        /// </summary>
        public static int Kill(object targetOrId, bool complete = false)
        {
            int count = 0;
            foreach (Tween t in tweens.ToArray())
            {
                if (!t.active || !Equals(t.target, targetOrId)) continue;
                t.active = false;
                count++;
                if (complete)
                {
                    Run(t, t.Complete);
                    Run(t, () => t.onComplete?.Invoke());
                }
            }
            return count;
        }

        // Once a frame, after all Update()s: advances every running tween on its clock.
        static void Update()
        {
            foreach (Tween t in tweens.ToArray())
            {
                if (!t.active) continue;
                if (t.target is UnityEngine.Object o && o == null) { t.active = false; continue; }
                bool done = false;
                if (!Run(t, () => done = t.Advance(t.isIndependentUpdate ? Time.unscaledDeltaTime : Time.deltaTime)))
                {
                    t.active = false;
                    continue;
                }
                if (done && t.active)
                {
                    t.active = false;
                    Run(t, () => t.onComplete?.Invoke());
                }
            }
            tweens.RemoveAll(t => !t.active);
        }

        static bool Run(Tween t, Action action)
        {
            try { action(); return true; }
            catch (Exception e)
            {
                Console.WriteLine("DOTween: exception in a tween on " + t.target + ": " + e);
                return false;
            }
        }
    }

    static class Easing
    {
        const float Back = 1.70158f;

        internal static float Evaluate(Ease ease, float t)
        {
            if (t <= 0f) return 0f;
            if (t >= 1f) return 1f;
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.OutQuad: return 1f - (1f - t) * (1f - t);
                case Ease.OutCubic: return 1f - (1f - t) * (1f - t) * (1f - t);
                case Ease.InBack: return t * t * ((Back + 1f) * t - Back);
                case Ease.OutBack: { float u = t - 1f; return u * u * ((Back + 1f) * u + Back) + 1f; }
                case Ease.OutBounce: return OutBounce(t);
                case Ease.InElastic: return -(float)(Math.Pow(2, 10 * t - 10) * Math.Sin((10 * t - 10.75) * 2 * Math.PI / 3));
                case Ease.OutElastic: return (float)(Math.Pow(2, -10 * t) * Math.Sin((10 * t - 0.75) * 2 * Math.PI / 3)) + 1f;
                default: return t;
            }
        }

        static float OutBounce(float t)
        {
            const float n = 7.5625f, d = 2.75f;
            if (t < 1f / d) return n * t * t;
            if (t < 2f / d) { t -= 1.5f / d; return n * t * t + 0.75f; }
            if (t < 2.5f / d) { t -= 2.25f / d; return n * t * t + 0.9375f; }
            t -= 2.625f / d;
            return n * t * t + 0.984375f;
        }
    }
}
