using System.Collections;
using System.Collections.Generic;
using LinqBridge;

namespace System.Linq
{
    /// <summary>
    /// Groups are enumerated in the order they were added, not in hash order.
    /// </summary>
    sealed class Lookup<TKey, TElement> : ILookup<TKey, TElement>
    {
        readonly Dictionary<Key<TKey>, IGrouping<TKey, TElement>> _map;
        readonly List<Key<TKey>> _orderedKeys;

        // Creates a new lookup using the specified key comparer.
        internal Lookup(IEqualityComparer<TKey> comparer)
        {
            _map = new Dictionary<Key<TKey>, IGrouping<TKey, TElement>>(new KeyComparer<TKey>(comparer));
            _orderedKeys = new List<Key<TKey>>();
        }

        internal void Add(IGrouping<TKey, TElement> item)
        {
            var key = new Key<TKey>(item.Key);
            // Dictionary.Add throws on a duplicate key, so each key may be added only once.
            _map.Add(key, item);
            // This list records the order in which keys were first added, because Dictionary
            // enumeration order is not guaranteed.
            _orderedKeys.Add(key);
        }

        // Returns the number of key-value pairs in this lookup.
        public int Count => _map.Count;

        // The sequence of values corresponding to a particular key.
        // Once constructed, an instance of this class must be thought
        // of as immutable. Enumerating results will return no results for
        // any key not in the set.
        public IEnumerable<TElement> this[TKey key] =>
            _map.TryGetValue(new Key<TKey>(key), out var group) ? group : Enumerable.Empty<TElement>();

        /// <summary>
        /// Unlike the indexer, this returns null for a missing key, so callers can tell absence
        /// apart from an empty group.
        /// </summary>
        internal IEnumerable<TElement> Find(TKey key) =>
            _map.TryGetValue(new Key<TKey>(key), out var group) ? group : null;

        // Determines whether this lookup contains any values for the specified key.
        public bool Contains(TKey key) => _map.ContainsKey(new Key<TKey>(key));

        public IEnumerable<TResult> ApplyResultSelector<TResult>(Func<TKey, IEnumerable<TElement>, TResult> resultSelector)
        {
            if (resultSelector == null)
                throw new ArgumentNullException("resultSelector");

            // Iterates the dictionary rather than _orderedKeys, so the result order can differ
            // from GetEnumerator.
            foreach (var pair in _map)
                yield return resultSelector(pair.Key.Value, pair.Value);
        }

        // Enumerates the groupings in the lookup.
        public IEnumerator<IGrouping<TKey, TElement>> GetEnumerator()
        {
            foreach (var key in _orderedKeys)
                yield return _map[key];
        }

        IEnumerator IEnumerable.GetEnumerator() =>
            GetEnumerator();
    }
}
