// Stand-in for DOTween (DG.Tweening): moves, rotations and scales of a transform over the engine
// stand-in's simulated time, with an ease and a completion callback.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease { Linear, InOutBack, OutQuad }

    public delegate void TweenCallback();

    public class Tweener
    {
        internal Transform target;
        internal Func<Vector3> getter;
        internal Action<Vector3> setter;
        internal Vector3 from, to;
        internal float duration, elapsed;
        internal bool started;
        internal TweenCallback onComplete;
        internal Ease ease;

        public Tweener SetEase(Ease ease)
        {
            this.ease = ease;
            return this;
        }

        public Tweener OnComplete(TweenCallback action)
        {
            onComplete = action;
            return this;
        }

        internal bool Advance(float deltaTime)
        {
            if (target == null) return true;
            if (!started)
            {
                from = getter();
                started = true;
            }
            elapsed += deltaTime;
            // Progress stays linear whatever ease was set, because ease is never read. DOTween
            // passes progress through the ease curve, OutQuad by default, so in-between positions
            // differ from this stub.
            float t = duration <= 0 ? 1 : Mathf.Clamp01(elapsed / duration);
            setter(Vector3.LerpUnclamped(from, to, t));
            if (t < 1) return false;
            onComplete?.Invoke();
            return true;
        }
    }

    public static class DOTween
    {
        static readonly List<Tweener> tweens = new List<Tweener>();

        internal static Tweener Add(Transform target, Func<Vector3> getter, Action<Vector3> setter, Vector3 to, float duration)
        {
            var tween = new Tweener { target = target, getter = getter, setter = setter, to = to, duration = duration };
            tweens.Add(tween);
            return tween;
        }

        internal static void Tick(float deltaTime)
        {
            foreach (var tween in tweens.ToArray())
                if (tween.Advance(deltaTime)) tweens.Remove(tween);
        }

        public static void KillAll() => tweens.Clear();
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration) =>
            DOTween.Add(target, () => target.position, v => target.position = v, endValue, duration);

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration) =>
            DOTween.Add(target, () => target.eulerAngles, v => target.eulerAngles = v, endValue, duration);

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration) =>
            DOTween.Add(target, () => target.localScale, v => target.localScale = v, endValue, duration);
    }
}
