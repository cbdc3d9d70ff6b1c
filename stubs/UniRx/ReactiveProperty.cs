// Stands in for UniRx (Reactive Extensions for Unity): a small working replacement handing on to
// System.Reactive. Values: Unit, ReactiveProperty, Subject, SingleAssignmentDisposable.
using System;
using System.Collections.Generic;
using System.Reactive.Subjects;

namespace UniRx
{
    /// <summary>The one value of a stream that only says "something happened".</summary>
    public readonly struct Unit
    {
        public static Unit Default => default;
    }

    /// <summary>A value that can be watched and read, but not set.</summary>
    public interface IReadOnlyReactiveProperty<T> : IObservable<T>
    {
        T Value { get; }
    }

    /// <summary>A value that notifies on change and gives its current value on subscribe.</summary>
    public class ReactiveProperty<T> : IReadOnlyReactiveProperty<T>
    {
        private readonly BehaviorSubject<T> _subject;

        public ReactiveProperty(T initialValue)
        {
            _subject = new BehaviorSubject<T>(initialValue);
        }

        public T Value
        {
            get => _subject.Value;
            set
            {
                if (!EqualityComparer<T>.Default.Equals(_subject.Value, value))
                {
                    _subject.OnNext(value);
                }
            }
        }

        public IDisposable Subscribe(IObserver<T> observer) => _subject.Subscribe(observer);

        /// <summary>The value's text (PanelClearedPresenter logs the open panel this way).</summary>
        public override string ToString() => Value?.ToString() ?? "(null)";
    }

    /// <summary>Hands each value on to its subscribers.</summary>
    public sealed class Subject<T> : IObserver<T>, IObservable<T>
    {
        private readonly System.Reactive.Subjects.Subject<T> _inner = new System.Reactive.Subjects.Subject<T>();

        public void OnNext(T value) => _inner.OnNext(value);

        public void OnError(Exception error) => _inner.OnError(error);

        public void OnCompleted() => _inner.OnCompleted();

        public IDisposable Subscribe(IObserver<T> observer) => _inner.Subscribe(observer);
    }

    /// <summary>A disposable holder that takes one disposable.</summary>
    public sealed class SingleAssignmentDisposable : IDisposable
    {
        private readonly System.Reactive.Disposables.SingleAssignmentDisposable _inner =
            new System.Reactive.Disposables.SingleAssignmentDisposable();

        public void Dispose() => _inner.Dispose();
    }
}
