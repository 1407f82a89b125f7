// A small working replacement of DOTween (DG.Tweening), written from the scripts' calls: tweens
// move their target over game time, driven each frame by a behaviour on a hidden GameObject.
// Only the members that src/ calls are here.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public class Tween
    {
        internal float at, duration, elapsed;
        internal bool started, completed;
        internal object id;
        internal Action begin, onComplete;
        internal Action<float> apply;

        /// <summary>Plays to t seconds in: takes the start value on the first call, runs OnComplete at the end.</summary>
        internal void Goto(float t)
        {
            if (t < 0 || completed) return;
            if (!started)
            {
                started = true;
                begin?.Invoke();
            }
            var p = duration > 0 ? Math.Min(1, t / duration) : 1;
            apply(p);
            if (p < 1) return;
            completed = true;
            onComplete?.Invoke();
        }
    }

    public class Tweener : Tween { }

    public class Sequence : Tween
    {
        private readonly List<Tween> parts = new List<Tween>();
        private float lastAt;

        internal Sequence() => apply = p => parts.ForEach(t => t.Goto(p * duration - t.at));

        private Sequence Insert(Tween t, float at)
        {
            DOTween.Driver.tweens.Remove(t);
            parts.Add(t);
            t.at = lastAt = at;
            duration = Math.Max(duration, at + t.duration);
            return this;
        }

        public Sequence Append(Tween t) => Insert(t, duration);

        public Sequence Join(Tween t) => Insert(t, lastAt);

        public Sequence PrependInterval(float interval)
        {
            parts.ForEach(t => t.at += interval);
            lastAt += interval;
            duration += interval;
            return this;
        }
    }

    internal class DOTweenDriver : MonoBehaviour
    {
        internal readonly List<Tween> tweens = new List<Tween>();

        private void Update()
        {
            foreach (var t in tweens.ToArray())
                t.Goto(t.elapsed += Time.deltaTime);
            tweens.RemoveAll(t => t.completed);
        }
    }

    public static class DOTween
    {
        private static DOTweenDriver driver;

        internal static DOTweenDriver Driver => driver ? driver : driver = new GameObject("[DOTween]").AddComponent<DOTweenDriver>();

        internal static T Play<T>(T t) where T : Tween
        {
            Driver.tweens.Add(t);
            return t;
        }

        public static Sequence Sequence() => Play(new Sequence());

        public static int Kill(object id) => Driver.tweens.RemoveAll(t => Equals(t.id, id));
    }

    public static class ShortcutExtensions
    {
        private static Tweener To(float duration, Func<Vector3> get, Action<Vector3> set, Vector3 end)
        {
            var start = default(Vector3);
            return DOTween.Play(new Tweener { duration = duration, begin = () => start = get(), apply = p => set(Vector3.LerpUnclamped(start, end, p)) });
        }

        private static Tweener To(float duration, Func<float> get, Action<float> set, float end)
        {
            var start = 0f;
            return DOTween.Play(new Tweener { duration = duration, begin = () => start = get(), apply = p => set(start + (end - start) * p) });
        }

        public static Tweener DOMoveX(this Transform t, float endValue, float duration) =>
            To(duration, () => t.position.x, x => t.position = new Vector3(x, t.position.y, t.position.z), endValue);

        public static Tweener DOMoveY(this Transform t, float endValue, float duration) =>
            To(duration, () => t.position.y, y => t.position = new Vector3(t.position.x, y, t.position.z), endValue);

        public static Tweener DOLocalMoveX(this Transform t, float endValue, float duration) =>
            To(duration, () => t.localPosition.x, x => t.localPosition.x = x, endValue);

        public static Tweener DOLocalMove(this Transform t, Vector3 endValue, float duration) =>
            To(duration, () => t.localPosition, v => t.localPosition = v, endValue);

        public static Tweener DORotate(this Transform t, Vector3 endValue, float duration) =>
            To(duration, () => t.rotation.eulerAngles, v => t.rotation = Quaternion.Euler(v.x, v.y, v.z), endValue);

        public static Tweener DOScale(this Transform t, Vector3 endValue, float duration) =>
            To(duration, () => t.localScale, v => t.localScale = v, endValue);

        /// <summary>Shakes the scale by up to strength, vibrato times a second, and ends at the starting scale.</summary>
        public static Tweener DOShakeScale(this Transform t, float duration, float strength, int vibrato, float randomness, bool fadeOut)
        {
            var start = default(Vector3);
            var shake = default(Vector3);
            var step = -1;
            return DOTween.Play(new Tweener
            {
                duration = duration,
                begin = () => start = t.localScale,
                apply = p =>
                {
                    var s = (int)(p * duration * vibrato);
                    if (s != step)
                    {
                        step = s;
                        var k = strength * (fadeOut ? 1 - p : 1);
                        shake = new Vector3(UnityEngine.Random.Range(-k, k), UnityEngine.Random.Range(-k, k), UnityEngine.Random.Range(-k, k));
                    }
                    t.localScale = p < 1 ? start + shake : start;
                }
            });
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T OnComplete<T>(this T t, Action action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }

        public static T SetId<T>(this T t, object id) where T : Tween
        {
            t.id = id;
            return t;
        }
    }
}
