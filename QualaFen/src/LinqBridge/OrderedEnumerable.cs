/*
 * Sorts a sequence by one or more keys, as OrderBy followed by ThenBy does. Each level holds a
 * composer delegate that takes the item array and the comparer of the next level, and returns an
 * index comparer. CreateOrderedEnumerable passes the current composer to the new level as its
 * parent, so the earlier key decides first and the later key only breaks its ties. Nothing is
 * sorted until GetEnumerator, which copies the source and sorts it once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace LinqBridge
{
    /// <summary>
    /// Backwards compatible implementation of <see cref="IOrderedEnumerable{TElement}"/>.
    /// </summary>
    sealed class OrderedEnumerable<T, K> : IOrderedEnumerable<T>
    {
        readonly IEnumerable<T> _source;
        /// <summary>
        /// Builds the complete index comparer for an item array; a derived level receives it as its
        /// parent.
        /// </summary>
        readonly Func<T[], IComparer<int>, IComparer<int>> _comparerComposer;

        public OrderedEnumerable(IEnumerable<T> source, Func<T, K> keySelector, IComparer<K> comparer, bool descending)
            : this(source,
                   delegate(T[] _, IComparer<int> next) { return next; },
                   keySelector, comparer, descending) { }

        OrderedEnumerable(IEnumerable<T> source,
                          Func<T[], IComparer<int>, IComparer<int>> parent,
                          Func<T, K> keySelector, IComparer<K> comparer, bool descending)
        {
            if (source == null)
                throw new ArgumentNullException("source");
            if (keySelector == null)
                throw new ArgumentNullException("keySelector");
            System.Diagnostics.Debug.Assert(parent != null);

            _source = source;
            comparer = comparer ?? Comparer<K>.Default;
            var direction = descending ? -1 : +1;

            _comparerComposer = delegate(T[] items, IComparer<int> next)
            {
                System.Diagnostics.Debug.Assert(items != null);
                System.Diagnostics.Debug.Assert(next != null);

                // Keys are computed once for each item on each enumeration, not once for each
                // comparison.
                var keys = new K[items.Length];
                for (var i = 0; i < items.Length; i++)
                    keys[i] = keySelector(items[i]);

                // Direction flips the sign for descending order, and any nonzero result decides; a
                // tie falls through to the next comparer. Example: descending keys 3 and 5 give
                // Compare -1, times -1 gives 1, so the item keyed 3 sorts after the one keyed 5.
                // The parent then wraps this comparer, so the parent's key is checked before this
                // one.
                return parent(items, new DelegatingComparer<int>((i, j) => direction * comparer.Compare(keys[i], keys[j]) is int result && result != 0 ? result : next.Compare(i, j)));
            };
        }

        public IOrderedEnumerable<T> CreateOrderedEnumerable<KK>(Func<T, KK> keySelector, IComparer<KK> comparer, bool descending)
        {
            return new OrderedEnumerable<T, KK>(_source, _comparerComposer, keySelector, comparer, descending);
        }

        public IEnumerator<T> GetEnumerator()
        {
            var items = _source.ToArray();
            // The innermost comparer orders by original position, so items with equal keys keep
            // their source order and the sort is stable.
            var comparer = _comparerComposer(items, new DelegatingComparer<int>((i, j) => i.CompareTo(j)));
            var indices = new int[items.Length];
            for (var i = 0; i < indices.Length; i++)
                indices[i] = i;
            // Indices are sorted and items are moved in step with them, and the comparer looks up
            // keys by original index, so the precomputed keys stay valid while the items move.
            Array.Sort(indices, items, comparer);
            return ((IEnumerable<T>)items).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
