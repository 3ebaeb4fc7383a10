// Stand-in for DOTween (DG.Tweening): tweens of scale, position, anchored position and colour that
// really advance with the engine's frames, with ease, loops (Restart or Yoyo, -1 for ever),
// OnComplete and DOKill.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    /// <summary>
    /// Only three eases exist here, where DOTween has many; Position treats every value other than
    /// Linear and OutBack as OutQuad.
    /// </summary>
    public enum Ease { OutQuad, Linear, OutBack }
    public enum LoopType { Restart, Yoyo }
    public delegate void TweenCallback();

    public class Tween
    {
        internal object target;
        internal float duration, elapsed;
        internal int loops = 1, loopsDone;
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad;
        internal Action<float> apply;
        internal TweenCallback onComplete;
        internal bool killed;

        internal void Advance(float dt)
        {
            if (target is UnityEngine.Object o && !o) { killed = true; return; }
            elapsed += dt;
            while (!killed && elapsed >= duration)
            {
                loopsDone++;
                if (loops >= 0 && loopsDone >= loops)
                {
                    apply(Position(loopsDone - 1, 1));
                    killed = true;
                    onComplete?.Invoke();
                    return;
                }
                elapsed -= duration;
                if (duration <= 0) break;
            }
            if (!killed) apply(Position(loopsDone, duration <= 0 ? 1 : elapsed / duration));
        }

        private float Position(int loop, float t)
        {
            if (loopType == LoopType.Yoyo && loop % 2 == 1) t = 1 - t;
            switch (ease)
            {
                case Ease.Linear: return t;
                // SetEase takes no overshoot argument here, so OutBack always uses DOTween's
                // default overshoot of 1.70158.
                case Ease.OutBack: { float c = 1.70158f, u = t - 1; return 1 + (c + 1) * u * u * u + c * u * u; }
                default: return 1 - (1 - t) * (1 - t);
            }
        }

    }

    public class Tweener : Tween { }

    public static class DOTween
    {
        private static readonly List<Tween> tweens = new List<Tween>();

        internal static Tweener To(object target, float duration, Action<float> apply)
        {
            var t = new Tweener { target = target, duration = duration, apply = apply };
            tweens.Add(t);
            return t;
        }

        internal static void Tick(float dt)
        {
            foreach (var t in tweens.ToArray()) if (!t.killed) t.Advance(dt);
            tweens.RemoveAll(t => t.killed);
        }

        internal static int Kill(object target)
        {
            int n = 0;
            foreach (var t in tweens) if (t.target == target && !t.killed) { t.killed = true; n++; }
            return n;
        }

        public static void KillAll() => tweens.Clear();
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween { t.loops = loops; t.loopType = loopType; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
    }

    public static class ShortcutExtensions
    {
        private static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * t;

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            var start = target.localScale;
            return DOTween.To(target, duration, t => target.localScale = Lerp(start, endValue, t));
        }

        public static Tweener DOMoveY(this Transform target, float endValue, float duration)
        {
            float start = target.position.y;
            return DOTween.To(target, duration, t => { var p = target.position; p.y = start + (endValue - start) * t; target.position = p; });
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration)
        {
            float start = target.localPosition.x;
            return DOTween.To(target, duration, t => target.localPosition = new Vector3(start + (endValue - start) * t, target.localPosition.y, target.localPosition.z));
        }

        public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration)
        {
            Vector3 start = target.anchoredPosition;
            return DOTween.To(target, duration, t => target.anchoredPosition = Lerp(start, endValue, t));
        }

        public static Tweener DOAnchorPos3D(this RectTransform target, Vector3 endValue, float duration)
        {
            var start = target.anchoredPosition3D;
            return DOTween.To(target, duration, t => target.anchoredPosition3D = Lerp(start, endValue, t));
        }

        public static Tweener DOColor(this Graphic target, Color endValue, float duration)
        {
            var start = target.color;
            return DOTween.To(target, duration, t => target.color = Color.Lerp(start, endValue, t));
        }

        public static int DOKill(this Component target) => DOTween.Kill(target);
    }
}
