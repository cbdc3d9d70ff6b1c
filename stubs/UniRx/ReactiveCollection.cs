// Stands in for UniRx (Reactive Extensions for Unity): a small working replacement handing on to
// System.Reactive. Collections that report their adds, removes and replaces.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace UniRx
{
    public readonly record struct CollectionAddEvent<T>(int Index, T Value);

    public readonly record struct CollectionRemoveEvent<T>(int Index, T Value);

    public readonly record struct CollectionReplaceEvent<T>(int Index, T OldValue, T NewValue);

    public readonly record struct DictionaryReplaceEvent<TKey, TValue>(TKey Key, TValue OldValue, TValue NewValue);

    public interface IReactiveCollection<T> : IList<T>
    {
        IObservable<CollectionAddEvent<T>> ObserveAdd();
        IObservable<CollectionRemoveEvent<T>> ObserveRemove();
        IObservable<CollectionReplaceEvent<T>> ObserveReplace();
    }

    /// <summary>A list that reports each add, remove and replace after it is made.</summary>
    public class ReactiveCollection<T> : Collection<T>, IReactiveCollection<T>
    {
        /// <summary>
        /// Clear reports nothing here because ClearItems is not overridden, while UniRx's
        /// ReactiveCollection reports a clear through ObserveReset.
        /// </summary>
        private readonly Subject<CollectionAddEvent<T>> _add = new Subject<CollectionAddEvent<T>>();
        private readonly Subject<CollectionRemoveEvent<T>> _remove = new Subject<CollectionRemoveEvent<T>>();
        private readonly Subject<CollectionReplaceEvent<T>> _replace = new Subject<CollectionReplaceEvent<T>>();

        public IObservable<CollectionAddEvent<T>> ObserveAdd() => _add;

        public IObservable<CollectionRemoveEvent<T>> ObserveRemove() => _remove;

        public IObservable<CollectionReplaceEvent<T>> ObserveReplace() => _replace;

        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);
            _add.OnNext(new CollectionAddEvent<T>(index, item));
        }

        protected override void RemoveItem(int index)
        {
            var old = this[index];
            base.RemoveItem(index);
            _remove.OnNext(new CollectionRemoveEvent<T>(index, old));
        }

        protected override void SetItem(int index, T item)
        {
            var old = this[index];
            base.SetItem(index, item);
            _replace.OnNext(new CollectionReplaceEvent<T>(index, old, item));
        }
    }

    /// <summary>A dictionary that reports when an existing key gets a new value (enumerable, so ES3 saves it).</summary>
    public class ReactiveDictionary<TKey, TValue> : IReadOnlyDictionary<TKey, TValue>
    {
        private readonly Dictionary<TKey, TValue> _inner = new Dictionary<TKey, TValue>();
        private readonly Subject<DictionaryReplaceEvent<TKey, TValue>> _replace =
            new Subject<DictionaryReplaceEvent<TKey, TValue>>();

        public TValue this[TKey key]
        {
            get => _inner[key];
            set
            {
                if (_inner.TryGetValue(key, out var old))
                {
                    _inner[key] = value;
                    _replace.OnNext(new DictionaryReplaceEvent<TKey, TValue>(key, old, value));
                }
                else
                {
                    // A new key is added silently here, while UniRx's ReactiveDictionary reports
                    // it through ObserveAdd, which this stub does not have.
                    _inner.Add(key, value);
                }
            }
        }

        public int Count => _inner.Count;
        public IEnumerable<TKey> Keys => _inner.Keys;
        public IEnumerable<TValue> Values => _inner.Values;

        public bool ContainsKey(TKey key) => _inner.ContainsKey(key);

        public bool TryGetValue(TKey key, out TValue value) => _inner.TryGetValue(key, out value);

        public IObservable<DictionaryReplaceEvent<TKey, TValue>> ObserveReplace() => _replace;

        public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator() => _inner.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
