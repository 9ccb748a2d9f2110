// Stands in for DOTween (DG.Tweening): the shortcut tweens made on engine objects, and the controls that find
// tweens by the object they were made on.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        static Tweener To(object target, float duration, Func<Action<float>> startup)
        {
            var t = new Tweener(target, duration, startup);
            TweenRunner.Add(t);
            return t;
        }

        static float Lerp(float a, float b, float t) { return a + (b - a) * t; }

        public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration)
        {
            return To(target, duration, () =>
            {
                Vector2 s = target.anchoredPosition;
                return e => target.anchoredPosition = Vector2.Lerp(s, endValue, e);
            });
        }

        public static Tweener DOAnchorPosX(this RectTransform target, float endValue, float duration)
        {
            return To(target, duration, () =>
            {
                float s = target.anchoredPosition.x;
                return e => target.anchoredPosition = new Vector2(Lerp(s, endValue, e), target.anchoredPosition.y);
            });
        }

        public static Tweener DOAnchorPosY(this RectTransform target, float endValue, float duration)
        {
            return To(target, duration, () =>
            {
                float s = target.anchoredPosition.y;
                return e => target.anchoredPosition = new Vector2(target.anchoredPosition.x, Lerp(s, endValue, e));
            });
        }

        public static Tweener DOSizeDelta(this RectTransform target, Vector2 endValue, float duration)
        {
            return To(target, duration, () =>
            {
                Vector2 s = target.sizeDelta;
                return e => target.sizeDelta = Vector2.Lerp(s, endValue, e);
            });
        }

        /// <summary>Fast takes the shortest way to endValue, FastBeyond360 turns by the whole difference,
        /// LocalAxisAdd adds endValue to the local rotation.</summary>
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return To(target, duration, () =>
            {
                if (mode == RotateMode.LocalAxisAdd)
                {
                    Vector3 l = target.localEulerAngles;
                    Vector3 to = new Vector3(l.x + endValue.x, l.y + endValue.y, l.z + endValue.z);
                    return e => target.localEulerAngles = Vector3.Lerp(l, to, e);
                }
                Vector3 w = target.eulerAngles;
                Vector3 s = new Vector3(Wrap360(w.x), Wrap360(w.y), Wrap360(w.z));
                if (mode == RotateMode.Fast)
                    s = new Vector3(endValue.x - DeltaAngle(s.x, endValue.x), endValue.y - DeltaAngle(s.y, endValue.y), endValue.z - DeltaAngle(s.z, endValue.z));
                return e => target.eulerAngles = Vector3.Lerp(s, endValue, e);
            });
        }

        static float Wrap360(float a)
        {
            a %= 360;
            return a < 0 ? a + 360 : a;
        }

        /// <summary>The shortest turn from a to b, in -180..180.</summary>
        static float DeltaAngle(float a, float b)
        {
            float d = Wrap360(b - a);
            return d > 180 ? d - 360 : d;
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return To(target, duration, () =>
            {
                Vector3 s = target.localScale;
                return e => target.localScale = Vector3.Lerp(s, endValue, e);
            });
        }

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return To(target, duration, () =>
            {
                Vector3 s = target.position;
                return e => target.position = Vector3.Lerp(s, endValue, e);
            });
        }

        /// <summary>Swings the local rotation vibrato times about its start by up to strength, dying out to the start.</summary>
        public static Tweener DOShakeRotation(this Transform target, float duration, Vector3 strength, int vibrato = 10)
        {
            return To(target, duration, () =>
            {
                Vector3 s = target.localEulerAngles;
                return e =>
                {
                    // DOTween shakes in random directions, but here the swing follows a fixed sine
                    // along strength, so each run moves the same way; with vibrato 10, k crosses
                    // zero at e = 0.1, 0.2 and so on, and it ends at 0.
                    float k = (float)Math.Sin(e * vibrato * Math.PI) * (1 - e);
                    target.localEulerAngles = new Vector3(s.x + strength.x * k, s.y + strength.y * k, s.z + strength.z * k);
                };
            });
        }

        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            return To(target, duration, () =>
            {
                float s = target.color.a;
                return e => target.color = new Color(target.color.r, target.color.g, target.color.b, Lerp(s, endValue, e));
            });
        }

        public static Tweener DOColor(this Graphic target, Color endValue, float duration)
        {
            return To(target, duration, () =>
            {
                Color s = target.color;
                return e => target.color = Color.Lerp(s, endValue, e);
            });
        }

        public static Tweener DOFillAmount(this Image target, float endValue, float duration)
        {
            return To(target, duration, () =>
            {
                float s = target.fillAmount;
                return e => target.fillAmount = Lerp(s, endValue, e);
            });
        }

        /// <summary>Types endValue character by character.</summary>
        public static Tweener DOText(this Text target, string endValue, float duration)
        {
            // DOTween changes the text already shown into endValue step by step, but this stub
            // ignores that text and types endValue from empty, so at e = 0.5 a ten-letter endValue
            // shows its first five letters.
            return To(target, duration, () => e => target.text = endValue.Substring(0, (int)Math.Round(endValue.Length * e)));
        }

        public static Tweener DOFloat(this Material target, float endValue, string property, float duration)
        {
            return To(target, duration, () =>
            {
                float s = target.GetFloat(property);
                return e => target.SetFloat(property, Lerp(s, endValue, e));
            });
        }

        /// <summary>Runs op on every live tween made on target; gives how many there were.</summary>
        static int ForTarget(object target, Action<Tween> op)
        {
            int n = 0;
            foreach (Tween t in TweenRunner.s_Active.ToArray())
                if (!t.killed && t is Tweener tw && ReferenceEquals(tw.target, target))
                {
                    op(t);
                    n++;
                }
            return n;
        }

        public static int DOKill(this Component target, bool complete = false) { return Kill(target, complete); }

        public static int DOKill(this Material target, bool complete = false) { return Kill(target, complete); }

        static int Kill(object target, bool complete)
        {
            return ForTarget(target, t =>
            {
                if (complete) t.Complete();
                t.Kill();
            });
        }

        /// <summary>
        /// withCallbacks is ignored in this stub; in DOTween it decides whether callbacks inside a
        /// Sequence fire while it is completed.
        /// </summary>
        public static int DOComplete(this Component target, bool withCallbacks = false) { return ForTarget(target, t => t.Complete()); }

        public static int DOPause(this Component target) { return ForTarget(target, t => t.Pause()); }

        public static int DOPlayForward(this Component target) { return ForTarget(target, t => t.PlayForward()); }
    }
}
