// Stand-in for the DOTween plug-in (DG.Tweening DO... shortcut extensions and DOKill): headless, written from the project's calls.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        static readonly System.Random random = new System.Random();

        static Tweener To(object target, float duration, Func<Tween, Action<float>> setup)
        {
            return DOTween.Add(new Tweener(target, duration, setup));
        }

        static float Lerp(float a, float b, float x) { return a + (b - a) * x; }

        static Vector3 Lerp(Vector3 a, Vector3 b, float x)
        {
            return new Vector3(Lerp(a.x, b.x, x), Lerp(a.y, b.y, x), Lerp(a.z, b.z, x));
        }

        static Tweener ToColor(object target, float duration, Func<Color> get, Action<Color> set, Color end)
        {
            return To(target, duration, tw =>
            {
                Color s = get();
                Color e = tw.isRelative ? new Color(s.r + end.r, s.g + end.g, s.b + end.b, s.a + end.a) : end;
                return x => set(new Color(Lerp(s.r, e.r, x), Lerp(s.g, e.g, x), Lerp(s.b, e.b, x), Lerp(s.a, e.a, x)));
            });
        }

        static Tweener ToVector(object target, float duration, Func<Vector3> get, Action<Vector3> set, Vector3 end)
        {
            return To(target, duration, tw =>
            {
                Vector3 s = get();
                Vector3 e = tw.isRelative ? s + end : end;
                return x => set(Lerp(s, e, x));
            });
        }

        static Tweener ToFloat(object target, float duration, Func<float> get, Action<float> set, float end)
        {
            return To(target, duration, tw =>
            {
                float s = get();
                float e = tw.isRelative ? s + end : end;
                return x => set(Lerp(s, e, x));
            });
        }

        public static int DOKill(this Component target, bool complete = false)
        {
            return DOTween.Kill(target, complete);
        }

        /// <summary>
        /// snapping is ignored here, as it is in DOLocalMoveY and DOAnchorPosX; in DOTween, true
        /// rounds the tweened values to whole numbers.
        /// </summary>
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return ToVector(target, duration, () => target.position, v => target.position = v, endValue);
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return ToFloat(target, duration, () => target.localPosition.y,
                y => { Vector3 p = target.localPosition; target.localPosition = new Vector3(p.x, y, p.z); }, endValue);
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return ToVector(target, duration, () => target.localScale, v => target.localScale = v, new Vector3(endValue, endValue, endValue));
        }

        public static Tweener DOScaleX(this Transform target, float endValue, float duration)
        {
            return ToFloat(target, duration, () => target.localScale.x,
                x => { Vector3 s = target.localScale; target.localScale = new Vector3(x, s.y, s.z); }, endValue);
        }

        public static Tweener DOScaleY(this Transform target, float endValue, float duration)
        {
            return ToFloat(target, duration, () => target.localScale.y,
                y => { Vector3 s = target.localScale; target.localScale = new Vector3(s.x, y, s.z); }, endValue);
        }

        public static Tweener DOLocalRotateQuaternion(this Transform target, Quaternion endValue, float duration)
        {
            return To(target, duration, tw =>
            {
                Quaternion s = target.localRotation;
                Quaternion e = tw.isRelative ? s * endValue : endValue;
                return x => target.localRotation = Quaternion.Slerp(s, e, x);
            });
        }

        // 2D game: the position shakes in the screen plane (x, y), the rotation about z; both end exactly at the start.
        public static Tweener DOShakePosition(this Transform target, float duration, float strength = 1f, int vibrato = 10,
            float randomness = 90f, bool snapping = false, bool fadeOut = true)
        {
            // vibrato, randomness and snapping are ignored here: each frame picks a new random
            // offset, so the number of shakes follows the frame rate. In DOTween, vibrato sets how
            // many shakes there are and randomness how much their directions vary.
            return To(target, duration, tw =>
            {
                Vector3 s = target.localPosition;
                return x =>
                {
                    float a = x >= 1f ? 0f : strength * (fadeOut ? 1f - x : 1f);
                    target.localPosition = new Vector3(s.x + a * Jitter(), s.y + a * Jitter(), s.z);
                };
            }).SetEase(Ease.Linear);
        }

        public static Tweener DOShakeRotation(this Transform target, float duration, float strength = 90f, int vibrato = 10,
            float randomness = 90f, bool fadeOut = true)
        {
            // vibrato and randomness are ignored here too: a new random angle is picked each
            // frame, unlike DOTween, where vibrato sets the number of shakes.
            return To(target, duration, tw =>
            {
                Quaternion s = target.localRotation;
                return x =>
                {
                    float a = x >= 1f ? 0f : strength * (fadeOut ? 1f - x : 1f);
                    target.localRotation = a == 0f ? s : s * Quaternion.Euler(0f, 0f, a * Jitter());
                };
            }).SetEase(Ease.Linear);
        }

        static float Jitter() { return (float)(random.NextDouble() * 2.0 - 1.0); }

        // Swings toward the punch and back, with shrinking swings, ending exactly at the start scale.
        public static Tweener DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f)
        {
            return To(target, duration, tw =>
            {
                Vector3 s = target.localScale;
                return x =>
                {
                    float w = x >= 1f ? 0f : (float)Math.Sin(x * Math.PI * (vibrato + 1)) * (1f - x);
                    if (w < 0f) w *= Math.Clamp(elasticity, 0f, 1f);
                    target.localScale = new Vector3(s.x + punch.x * w, s.y + punch.y * w, s.z + punch.z * w);
                };
            }).SetEase(Ease.Linear);
        }

        public static Tweener DOColor(this SpriteRenderer target, Color endValue, float duration)
        {
            return ToColor(target, duration, () => target.color, c => target.color = c, endValue);
        }

        public static Tweener DOColor(this Image target, Color endValue, float duration)
        {
            return ToColor(target, duration, () => target.color, c => target.color = c, endValue);
        }

        public static Tweener DOColor(this Text target, Color endValue, float duration)
        {
            return ToColor(target, duration, () => target.color, c => target.color = c, endValue);
        }

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return ToFloat(target, duration, () => target.alpha, a => target.alpha = a, endValue);
        }

        // Types the new string over the old one, character by character.
        public static Tweener DOText(this Text target, string endValue, float duration)
        {
            return To(target, duration, tw =>
            {
                string s = target.text ?? string.Empty;
                string e = endValue ?? string.Empty;
                return x =>
                {
                    int n = (int)Math.Round(e.Length * Math.Clamp(x, 0f, 1f));
                    target.text = e.Substring(0, n) + (n < e.Length && s.Length > n ? s.Substring(n) : string.Empty);
                };
            });
        }

        public static Tweener DOOrthoSize(this Camera target, float endValue, float duration)
        {
            return ToFloat(target, duration, () => target.orthographicSize, v => target.orthographicSize = v, endValue);
        }

        public static Tweener DOAnchorPosX(this RectTransform target, float endValue, float duration, bool snapping = false)
        {
            return ToFloat(target, duration, () => target.anchoredPosition.x,
                x => target.anchoredPosition = new Vector2(x, target.anchoredPosition.y), endValue);
        }
    }
}
