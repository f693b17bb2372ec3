/*
 * Adapts a comparison delegate to IComparer so that a lambda can be passed where a comparer object
 * is required; the constructor rejects a null delegate.
 */
using System.Collections.Generic;

namespace LinqBridge
{
    sealed class DelegatingComparer<T> : IComparer<T>
    {
        readonly System.Func<T, T, int> _comparer;

        public DelegatingComparer(System.Func<T, T, int> comparer)
        {
            if (comparer == null)
                throw new System.ArgumentNullException("comparer");

            _comparer = comparer;
        }

        public int Compare(T x, T y)
        {
            return _comparer(x, y);
        }
    }
}
