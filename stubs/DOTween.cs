// Stand-in for DOTween (DG.Tweening), a tween library: a small working replacement driven by the
// engine stand-in's frame loop. Every running tween is advanced by the frame's simulated time at
// UnityEngine.StandIn.FrameEnd, and all tweens are dropped at UnityEngine.StandIn.Resetting.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    /// <summary>The easing curves the game names (plain formulas).</summary>
    public enum Ease
    {
        /// <summary>
        /// Only these six curves exist here, while the library's Ease has many more, such as InSine
        /// or InOutQuad.
        /// </summary>
        Linear, InQuart, OutBack, OutCirc, OutCubic, OutQuart
    }

    public enum LoopType
    {
        /// <summary>
        /// Only Yoyo is offered here; the library's LoopType also has Restart and Incremental.
        /// </summary>
        Yoyo
    }

    /// <summary>A running animation; it starts at the next frame advance after it is made.</summary>
    public abstract class Tween
    {
        internal bool Active = true, Fresh = true, Started, Relative, Yoyo;
        internal readonly float BornAt = StandIn.Now;
        internal float Delay;
        internal Ease? EaseType;
        internal int Loops = 1;
        internal Action StartCallback, UpdateCallback, CompleteCallback, BeginValue;

        /// <summary>Moves the tween on by dt; returns the time left over once it has finished, else -1.</summary>
        internal abstract float Advance(float dt);

        /// <summary>Jumps to the end and runs OnComplete.</summary>
        internal abstract void Finish();

        protected void Begin()
        {
            if (!Started)
            {
                Started = true;
                BeginValue?.Invoke();
                StartCallback?.Invoke();
            }
        }

        protected void End()
        {
            Active = false;
            CompleteCallback?.Invoke();
        }
    }

    /// <summary>A tween of one value from its start (read when it starts, after the delay) to its end.</summary>
    public class Tweener : Tween
    {
        private readonly UnityEngine.Object _target;
        private readonly bool _hasTarget;
        private readonly float _duration;
        private float _time;
        internal Action<float> ApplyValue;

        internal Tweener(UnityEngine.Object target, float duration)
        {
            _target = target;
            _hasTarget = target is not null;
            _duration = duration;
        }

        internal override float Advance(float dt)
        {
            if (_hasTarget && _target == null)
            {
                Active = false; // its object was destroyed
                return 0;
            }
            _time += dt;
            if (!Started)
            {
                if (_time < Delay)
                {
                    return -1;
                }
                _time -= Delay;
                Begin();
            }
            if (Loops >= 0 && _time >= _duration * Loops - 1e-5f)
            {
                Finish();
                return Math.Max(0, _time - _duration * Loops);
            }
            int loop = (int)(_time / _duration);
            float p = _time / _duration - loop;
            Apply(Yoyo && loop % 2 == 1 ? 1 - p : p);
            return -1;
        }

        internal override void Finish()
        {
            Begin();
            Apply(Yoyo && Loops > 0 && Loops % 2 == 0 ? 0 : 1);
            End();
        }

        private void Apply(float p)
        {
            float q = 1 - p;
            ApplyValue(EaseType switch
            {
                Ease.Linear => p,
                Ease.InQuart => p * p * p * p,
                Ease.OutBack => 1 - 2.70158f * q * q * q + 1.70158f * q * q,
                Ease.OutCirc => (float)Math.Sqrt(1 - q * q),
                Ease.OutCubic => 1 - q * q * q,
                Ease.OutQuart => 1 - q * q * q * q,
                _ => 1 - q * q // no ease set: the library's default, OutQuad
            });
            UpdateCallback?.Invoke();
        }
    }

    /// <summary>Tweens played one after another.</summary>
    public sealed class Sequence : Tween
    {
        internal readonly List<Tween> Items = new List<Tween>();
        private int _index;

        /// <summary>
        /// Loops and EaseType set on a sequence are never read here, so they have no effect on it,
        /// unlike the library, which loops and eases a whole sequence.
        /// </summary>
        internal override float Advance(float dt)
        {
            Begin();
            for (; _index < Items.Count; _index++)
            {
                dt = Items[_index].Advance(dt);
                if (dt < 0)
                {
                    return -1;
                }
            }
            End();
            return dt;
        }

        internal override void Finish()
        {
            Begin();
            for (; _index < Items.Count; _index++)
            {
                Items[_index].Complete();
            }
            End();
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> Running = new List<Tween>();

        static DOTween()
        {
            StandIn.FrameEnd += OnFrameEnd;
            StandIn.Resetting += () => Running.Clear();
        }

        public static Tweener To(Func<int> getter, Action<int> setter, int endValue, float duration) =>
            Make(null, getter, setter, endValue, duration, (a, b, p) => (int)Math.Round(a + (b - a) * (double)p), (a, b) => a + b);

        public static Sequence Sequence() => Add(new Sequence());

        internal static Tweener Make<T>(UnityEngine.Object target, Func<T> get, Action<T> set, T end, float duration,
            Func<T, T, float, T> lerp, Func<T, T, T> add)
        {
            var tweener = new Tweener(target, duration);
            T from = default, to = default;
            tweener.BeginValue = () =>
            {
                from = get();
                to = tweener.Relative ? add(from, end) : end;
            };
            tweener.ApplyValue = p => set(lerp(from, to, p));
            return Add(tweener);
        }

        private static T Add<T>(T tween) where T : Tween
        {
            Running.Add(tween);
            return tween;
        }

        private static void OnFrameEnd(float deltaTime)
        {
            // Indexed so that tweens made by callbacks during this pass are started in it too.
            for (int i = 0; i < Running.Count; i++)
            {
                var tween = Running[i];
                if (!tween.Active)
                {
                    continue;
                }
                // A tween made during this frame only runs for the time since it was made.
                float step = tween.Fresh ? Math.Clamp(StandIn.Now - tween.BornAt, 0f, deltaTime) : deltaTime;
                tween.Fresh = false;
                tween.Advance(step);
            }
            Running.RemoveAll(t => !t.Active);
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.EaseType = ease; return t; }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.Delay = delay; return t; }
        public static T SetRelative<T>(this T t, bool isRelative = true) where T : Tween { t.Relative = isRelative; return t; }
        public static T OnStart<T>(this T t, Action action) where T : Tween { t.StartCallback = action; return t; }
        public static T OnUpdate<T>(this T t, Action action) where T : Tween { t.UpdateCallback = action; return t; }
        public static T OnComplete<T>(this T t, Action action) where T : Tween { t.CompleteCallback = action; return t; }

        /// <summary>loops -1 repeats forever; Yoyo plays every second loop backwards.</summary>
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            // This changes even a tween that is already running, while the library's SetLoops has
            // no effect once the tween has started.
            t.Loops = loops;
            t.Yoyo = loopType == LoopType.Yoyo;
            return t;
        }

        public static Sequence Append(this Sequence s, Tween t)
        {
            DOTween.Running.Remove(t); // the sequence plays it now
            s.Items.Add(t);
            return s;
        }
    }

    /// <summary>Controls; each does nothing on a null tween.</summary>
    public static class TweenExtensions
    {
        /// <summary>
        /// Returns the tween unchanged, since here every tween runs from the moment it is made and
        /// none can be paused; the library's Play resumes a paused tween.
        /// </summary>
        public static T Play<T>(this T t) where T : Tween => t;

        public static void Kill(this Tween t)
        {
            if (t != null)
            {
                t.Active = false;
            }
        }

        public static void Complete(this Tween t)
        {
            if (t != null && t.Active)
            {
                t.Finish();
            }
        }
    }

    /// <summary>The DO* shortcuts on engine objects; the object is the tween's target.</summary>
    public static class ShortcutExtensions
    {
        private static float Lerp(float a, float b, float p) => a + (b - a) * p;
        private static Vector2 Lerp(Vector2 a, Vector2 b, float p) => a + (b - a) * p;
        private static Vector3 Lerp(Vector3 a, Vector3 b, float p) => a + (b - a) * p;
        private static float Add(float a, float b) => a + b;
        private static Vector2 Add(Vector2 a, Vector2 b) => a + b;
        private static Vector3 Add(Vector3 a, Vector3 b) => a + b;

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration) =>
            DOTween.Make(target, () => target.alpha, v => target.alpha = v, endValue, duration, Lerp, Add);

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration) =>
            DOTween.Make(target, () => target.localPosition, v => target.localPosition = v, endValue, duration, Lerp, Add);

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration) =>
            DOTween.Make(target, () => target.localPosition.x,
                v => target.localPosition = target.localPosition with { x = v }, endValue, duration, Lerp, Add);

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration) =>
            DOTween.Make(target, () => target.localPosition.y,
                v => target.localPosition = target.localPosition with { y = v }, endValue, duration, Lerp, Add);

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration) =>
            DOTween.Make(target, () => target.localScale, v => target.localScale = v, endValue, duration, Lerp, Add);

        public static Tweener DOSizeDelta(this RectTransform target, Vector2 endValue, float duration) =>
            DOTween.Make(target, () => target.sizeDelta, v => target.sizeDelta = v, endValue, duration, Lerp, Add);

        public static Tweener DOHorizontalNormalizedPos(this ScrollRect target, float endValue, float duration) =>
            DOTween.Make(target, () => target.horizontalNormalizedPosition,
                v => target.horizontalNormalizedPosition = v, endValue, duration, Lerp, Add);
    }
}
