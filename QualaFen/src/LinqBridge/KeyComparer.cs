/*
 * Compares Key wrappers by their wrapped values through an inner comparer, using the default
 * equality comparer for T when none is given.
 */
using System.Collections.Generic;

namespace LinqBridge
{
    sealed class KeyComparer<T> : IEqualityComparer<Key<T>>
    {
        readonly IEqualityComparer<T> _innerComparer;

        public KeyComparer(IEqualityComparer<T> innerComparer)
        {
            _innerComparer = innerComparer ?? EqualityComparer<T>.Default;
        }

        public bool Equals(Key<T> x, Key<T> y)
        {
            return _innerComparer.Equals(x.Value, y.Value);
        }

        public int GetHashCode(Key<T> obj)
        {
            // A null wrapped value hashes to 0, so the inner comparer's GetHashCode is not called
            // with null.
            return obj.Value == null ? 0 : _innerComparer.GetHashCode(obj.Value);
        }
    }
}
