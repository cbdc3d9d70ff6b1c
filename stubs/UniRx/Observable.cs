// Stands in for UniRx (Reactive Extensions for Unity): a small working replacement handing on to
// System.Reactive. Operators return plain System.IObservable<T>; Timer, Delay and DelayFrame run on
// the engine stand-in's simulated time.
using System;
using System.Reactive.Concurrency;
using UnityEngine;
using UnityEngine.UI;
using Rx = System.Reactive.Linq.Observable;

namespace UniRx
{
    /// <summary>A stream that starts sharing its source when Connect is called.</summary>
    public interface IConnectableObservable<T> : IObservable<T>
    {
        IDisposable Connect();
    }

    /// <summary>The engine's simulated time: a virtual-time scheduler moved on at each frame end.</summary>
    internal static class Clock
    {
        private static HistoricalScheduler _scheduler = new HistoricalScheduler();

        static Clock()
        {
            // Rounded to whole ticks so that 30 frames of 1/60 s reach 0.5 s, as the engine's clock does.
            StandIn.FrameEnd += deltaTime =>
                _scheduler.AdvanceBy(TimeSpan.FromTicks((long)Math.Round(deltaTime * (double)TimeSpan.TicksPerSecond)));
            StandIn.Resetting += () => _scheduler = new HistoricalScheduler();
        }

        internal static IScheduler Scheduler => _scheduler;

        /// <summary>Emits the delta time at each frame end.</summary>
        internal static IObservable<float> Frames { get; } = Rx.Create<float>(observer =>
        {
            Action<float> handler = observer.OnNext;
            StandIn.FrameEnd += handler;
            return () => StandIn.FrameEnd -= handler;
        });
    }

    public static class Observable
    {
        public static IObservable<long> Timer(TimeSpan dueTime) => Rx.Timer(dueTime, Clock.Scheduler);

        public static IObservable<long> Timer(TimeSpan dueTime, TimeSpan period) =>
            Rx.Timer(dueTime, period, Clock.Scheduler);

        public static IDisposable Subscribe<T>(this IObservable<T> source, Action<T> onNext) =>
            System.ObservableExtensions.Subscribe(source, onNext);

        public static IObservable<T> Where<T>(this IObservable<T> source, Func<T, bool> predicate) =>
            Rx.Where(source, predicate);

        public static IObservable<T> Skip<T>(this IObservable<T> source, int count) => Rx.Skip(source, count);

        public static IObservable<T> DistinctUntilChanged<T>(this IObservable<T> source) =>
            Rx.DistinctUntilChanged(source);

        public static IObservable<T> Delay<T>(this IObservable<T> source, TimeSpan dueTime) =>
            Rx.Delay(source, dueTime, Clock.Scheduler);

        /// <summary>Emits each value after frameCount frame ends have passed.</summary>
        public static IObservable<T> DelayFrame<T>(this IObservable<T> source, int frameCount) =>
            Rx.SelectMany(source, x => Rx.Select(Rx.Take(Rx.Skip(Clock.Frames, frameCount - 1), 1), _ => x));

        public static IObservable<TResult> Zip<TLeft, TRight, TResult>(this IObservable<TLeft> left,
            IObservable<TRight> right, Func<TLeft, TRight, TResult> selector) => Rx.Zip(left, right, selector);

        public static IObservable<TResult> CombineLatest<TLeft, TRight, TResult>(this IObservable<TLeft> left,
            IObservable<TRight> right, Func<TLeft, TRight, TResult> selector) =>
            Rx.CombineLatest(left, right, selector);

        public static IConnectableObservable<T> Publish<T>(this IObservable<T> source) =>
            new Connectable<T>(Rx.Publish(source));

        /// <summary>Like Publish, and a later subscriber first gets the last bufferSize values.</summary>
        public static IConnectableObservable<T> Replay<T>(this IObservable<T> source, int bufferSize) =>
            new Connectable<T>(Rx.Replay(source, bufferSize));

        public static IObservable<T> RefCount<T>(this IConnectableObservable<T> source) =>
            Rx.RefCount(((Connectable<T>)source).Inner);

        public static IObservable<T> Share<T>(this IObservable<T> source) => Rx.RefCount(Rx.Publish(source));

        /// <summary>Disposes the subscription when the GameObject is destroyed.</summary>
        public static T AddTo<T>(this T disposable, GameObject gameObject) where T : IDisposable
        {
            if (gameObject == null)
            {
                disposable.Dispose();
            }
            else
            {
                gameObject.Destroyed += disposable.Dispose;
            }
            return disposable;
        }

        public static T AddTo<T>(this T disposable, Component component) where T : IDisposable =>
            disposable.AddTo(component.gameObject);

        /// <summary>Emits on each click: a listener is added on subscribe and removed on dispose.</summary>
        public static IObservable<Unit> OnClickAsObservable(this Button button) => Rx.Create<Unit>(observer =>
        {
            Action handler = () => observer.OnNext(Unit.Default);
            button.onClick.AddListener(handler);
            return () => button.onClick.RemoveListener(handler);
        });

        private sealed class Connectable<T> : IConnectableObservable<T>
        {
            public Connectable(System.Reactive.Subjects.IConnectableObservable<T> inner)
            {
                Inner = inner;
            }

            public System.Reactive.Subjects.IConnectableObservable<T> Inner { get; }

            public IDisposable Connect() => Inner.Connect();

            public IDisposable Subscribe(IObserver<T> observer) => Inner.Subscribe(observer);
        }
    }
}
