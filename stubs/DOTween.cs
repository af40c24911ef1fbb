// Stand-in for the DOTween animation library (DG.Tweening), a small working replacement: tweens
// interpolate from the target's value at their start to the end value with an ease, loop, and run
// OnComplete; sequences play their tweens and callbacks in order. The engine stand-in steps them
// each frame by its scaled time (by real time for a tween set to ignore the time scale).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public enum Ease { Linear, OutQuad, OutCubic, OutQuart, OutBack, InBack, InOutBack, OutElastic, OutBounce }

    public enum RotateMode { FastBeyond360, WorldAxisAdd }

    public abstract class Tween
    {
        internal object target;
        internal float duration;
        internal Ease ease = Ease.OutQuad;
        internal int loops = 1;
        internal bool ignoreTimeScale, paused, killed, complete, started;
        internal Action onComplete;
        float elapsed;
        int loopsDone;

        public void Kill(bool complete = false)
        {
            if (killed || this.complete) return;
            if (complete)
            {
                Start();
                Apply(1f);
                Finish();
            }
            killed = true;
        }

        public void Pause() => paused = true;
        public void Play() => paused = false;
        public bool IsPlaying() => !paused && !killed && !complete;

        internal bool Done => killed || complete;

        internal virtual bool TargetDestroyed => target is UnityEngine.Object o && !o;

        internal void Start()
        {
            if (started) return;
            started = true;
            Begin();
        }

        protected abstract void Begin();

        /// <summary>Puts the target where the tween is at eased progress k (1 is the end value).</summary>
        internal abstract void Apply(float k);

        protected virtual void OnLoopRestart() { }

        internal void Advance(float dt)
        {
            Start();
            elapsed += dt;
            while (!Done)
            {
                if (elapsed < duration)
                {
                    Apply(Eval(ease, elapsed / duration));
                    return;
                }
                loopsDone++;
                if (loops >= 0 && loopsDone >= loops)
                {
                    Apply(1f);
                    Finish();
                    return;
                }
                Apply(1f);
                elapsed = duration > 0 ? elapsed - duration : 0;
                OnLoopRestart();
                if (duration <= 0) return;
            }
        }

        void Finish()
        {
            complete = true;
            try { onComplete?.Invoke(); }
            catch (Exception e) { UnityEngine.Debug.LogException(e); }
        }

        internal static float Eval(Ease ease, float t)
        {
            if (t >= 1f) return 1f;
            const float c1 = 1.70158f, c2 = c1 * 1.525f, c3 = c1 + 1f;
            float u = t - 1f;
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.OutCubic: return 1f + u * u * u;
                case Ease.OutQuart: return 1f - u * u * u * u;
                case Ease.OutBack: return 1f + c3 * u * u * u + c1 * u * u;
                case Ease.InBack: return c3 * t * t * t - c1 * t * t;
                case Ease.InOutBack:
                    return t < 0.5f
                        ? 2 * t * 2 * t * ((c2 + 1) * 2 * t - c2) / 2
                        : ((2 * t - 2) * (2 * t - 2) * ((c2 + 1) * (2 * t - 2) + c2) + 2) / 2;
                case Ease.OutElastic:
                    return t <= 0 ? 0 : (float)(Math.Pow(2, -10 * t) * Math.Sin((10 * t - 0.75) * (2 * Math.PI / 3)) + 1);
                case Ease.OutBounce:
                    const float n = 7.5625f, d = 2.75f;
                    if (t < 1 / d) return n * t * t;
                    if (t < 2 / d) { t -= 1.5f / d; return n * t * t + 0.75f; }
                    if (t < 2.5f / d) { t -= 2.25f / d; return n * t * t + 0.9375f; }
                    t -= 2.625f / d;
                    return n * t * t + 0.984375f;
                default: return 1f - u * u;
            }
        }
    }

    /// <summary>A tween of one value: setup reads the start when the tween starts and gives the setter.</summary>
    public sealed class Tweener : Tween
    {
        readonly Func<Action<float>> setup;
        Action<float> apply;

        internal Tweener(object target, float duration, Func<Action<float>> setup)
        {
            this.target = target;
            this.duration = duration;
            this.setup = setup;
        }

        protected override void Begin() => apply = setup();

        internal override void Apply(float k) => apply(k);
    }

    public sealed class Sequence : Tween
    {
        readonly List<(float at, Tween tween, Action callback)> items = new List<(float, Tween, Action)>();
        readonly HashSet<int> fired = new HashSet<int>();

        internal Sequence()
        {
            ease = Ease.Linear;
        }

        internal override bool TargetDestroyed => items.Any(i => i.tween != null && i.tween.TargetDestroyed);

        public Sequence Append(Tween t)
        {
            DOTween.active.Remove(t);
            // Only the appended tween's single duration is added and played, so its own loop count
            // is ignored in this stub. DOTween counts a nested tween's loops in the sequence's
            // length.
            items.Add((duration, t, null));
            duration += t.duration;
            return this;
        }

        public Sequence AppendCallback(Action callback)
        {
            items.Add((duration, null, callback));
            return this;
        }

        public Sequence PrependInterval(float interval)
        {
            for (int i = 0; i < items.Count; i++) items[i] = (items[i].at + interval, items[i].tween, items[i].callback);
            duration += interval;
            return this;
        }

        protected override void Begin() { }

        protected override void OnLoopRestart() => fired.Clear();

        internal override void Apply(float k)
        {
            float time = k * duration;
            for (int i = 0; i < items.Count; i++)
            {
                var (at, tween, callback) = items[i];
                if (time < at) continue;
                if (callback != null)
                {
                    if (fired.Add(i)) callback();
                    continue;
                }
                tween.Start();
                tween.Apply(tween.duration <= 0 ? 1f : Eval(tween.ease, Math.Min(time - at, tween.duration) / tween.duration));
            }
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> active = new List<Tween>();

        internal static T Add<T>(T t) where T : Tween
        {
            active.Add(t);
            return t;
        }

        public static Sequence Sequence() => Add(new Sequence());

        public static int Kill(object target, bool complete = false)
        {
            var hits = active.Where(t => ReferenceEquals(t.target, target) && !t.Done).ToList();
            hits.ForEach(t => t.Kill(complete));
            return hits.Count;
        }

        internal static void Clear() => active.Clear();

        internal static void Step(float scaledTime, float realTime)
        {
            foreach (var t in active.ToArray())
            {
                if (t.Done || t.paused) continue;
                if (t.TargetDestroyed) t.Kill();
                else t.Advance(t.ignoreTimeScale ? realTime : scaledTime);
            }
            active.RemoveAll(t => t.Done);
        }
    }

    public static class DOVirtual
    {
        /// <summary>
        /// This runs by scaled time here, since the tween is never set to ignore the time scale.
        /// DOTween's own DelayedCall takes an ignoreTimeScale argument that defaults to true, so
        /// its delay still runs at time scale 0.
        /// </summary>
        public static Tween DelayedCall(float delay, Action callback) =>
            DOTween.Add(new Tweener(null, delay, () => k => { })).OnComplete(callback);

        public static Tweener Float(float from, float to, float duration, Action<float> onVirtualUpdate) =>
            DOTween.Add(new Tweener(null, duration, () => k => onVirtualUpdate(k >= 1f ? to : from + (to - from) * k)));
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T SetLoops<T>(this T t, int loops) where T : Tween { t.loops = loops; return t; }
        public static T OnComplete<T>(this T t, Action action) where T : Tween { t.onComplete = action; return t; }

        /// <summary>True makes the tween go on by real time, also while the time scale is 0.</summary>
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween { t.ignoreTimeScale = isIndependentUpdate; return t; }
    }

    public static class ShortcutExtensions
    {
        static Vector3 Lerp(Vector3 a, Vector3 b, float k) => k >= 1f ? b : Vector3.LerpUnclamped(a, b, k);

        public static Tweener DOMove(this Transform t, Vector3 end, float duration) =>
            DOTween.Add(new Tweener(t, duration, () => { var s = t.position; return k => t.position = Lerp(s, end, k); }));

        public static Tweener DOScale(this Transform t, Vector3 end, float duration) =>
            DOTween.Add(new Tweener(t, duration, () => { var s = t.localScale; return k => t.localScale = Lerp(s, end, k); }));

        /// <summary>FastBeyond360 turns to the angle given the full way; WorldAxisAdd adds it.</summary>
        public static Tweener DORotate(this Transform t, Vector3 end, float duration, RotateMode mode) =>
            DOTween.Add(new Tweener(t, duration, () =>
            {
                var s = t.localEulerAngles;
                // WorldAxisAdd here adds the angles to the local Euler angles. DOTween's own mode
                // turns the object by them around world axes, which differs when a parent is
                // rotated.
                var to = mode == RotateMode.WorldAxisAdd ? s + end : end;
                return k => t.localEulerAngles = Lerp(s, to, k);
            }));

        public static int DOKill(this Transform t) => DOTween.Kill(t);

        public static Tweener DOFade(this SpriteRenderer r, float end, float duration) =>
            DOTween.Add(new Tweener(r, duration, () => { var s = r.color.a; return k => r.color = Fade(r.color, s, end, k); }));

        public static int DOKill(this SpriteRenderer r) => DOTween.Kill(r);

        public static Tweener DOFade(this Image i, float end, float duration) =>
            DOTween.Add(new Tweener(i, duration, () => { var s = i.color.a; return k => i.color = Fade(i.color, s, end, k); }));

        static Color Fade(Color c, float from, float to, float k) => new Color(c.r, c.g, c.b, k >= 1f ? to : from + (to - from) * k);
    }
}
