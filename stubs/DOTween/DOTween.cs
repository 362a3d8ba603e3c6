// Stand-in for DOTween (DG.Tweening): a tween moves its target to the end value over the frames, on scaled time, and
// then runs OnComplete. A hidden runner object, kept across scenes, steps the tweens from the host's frame loop.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>
    /// Only Linear exists here, whereas DOTween defines many easing curves.
    /// </summary>
    public enum Ease { Linear }

    public class Tween
    {
        internal UnityEngine.Object target;
        internal float duration, elapsed;
        internal Action<float> apply;
        internal Ease ease = Ease.Linear;
        internal TweenCallback onComplete;
        public bool active { get; internal set; } = true;
    }

    public class Tweener : Tween { }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration)
        {
            Quaternion from = target.rotation, to = Quaternion.Euler(endValue);
            return DOTween.Add(new Tweener { target = target, duration = duration, apply = p => target.rotation = p >= 1f ? to : Quaternion.Slerp(from, to, p) });
        }
    }

    public static class DOTween
    {
        static readonly List<Tween> tweens = new List<Tween>();
        static TweenRunner runner;

        internal static T Add<T>(T t) where T : Tween
        {
            if (runner == null || !Host.AllObjects().Contains(runner.gameObject))
            {
                tweens.Clear();
                var go = new GameObject("[DOTween]") { hideFlags = HideFlags.HideAndDontSave };
                UnityEngine.Object.DontDestroyOnLoad(go);
                runner = go.AddComponent<TweenRunner>();
            }
            tweens.Add(t);
            return t;
        }

        internal static void Step(float dt)
        {
            foreach (Tween t in tweens.ToList())
            {
                if (t.target == null) { t.active = false; tweens.Remove(t); continue; }
                t.elapsed += dt;
                // Progress is always linear here, because the ease that SetEase stores is never
                // read. DOTween applies the ease, and its default is OutQuad.
                float p = t.duration <= 0f ? 1f : Mathf.Clamp01(t.elapsed / t.duration);
                t.apply(p);
                if (p < 1f) continue;
                t.active = false;
                tweens.Remove(t);
                t.onComplete?.Invoke();
            }
        }
    }

    /// <summary>The hidden object whose Update steps the tweens each frame.</summary>
    public class TweenRunner : MonoBehaviour
    {
        void Update() { DOTween.Step(Time.deltaTime); }
    }
}
