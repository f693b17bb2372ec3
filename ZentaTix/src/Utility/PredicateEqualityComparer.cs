using System;
using System.Collections.Generic;

namespace ZentaTix.Utility
{
    /// <summary>
    /// Implements a generic equality comparer that uses a predicate.
    /// 为了解决Linq不能够因子成员去除重复值的枚举算法不足
    /// 代码来自公开网页:http://stackoverflow.com/questions/489258/linq-distinct-on-a-particular-property
    /// </summary>
    /// <typeparam name="T">The type of the objects that should be compared.</typeparam>
    public class PredicateEqualityComparer<T> : EqualityComparer<T>
    {
        private Func<T,T,bool> predicate;

        /// <summary>
        /// Creates a new instance of <see cref="PredicateEqualityComparer{T}"/> that
        /// compares the specified <paramref name="predicate"/>.
        /// </summary>
        /// <param name="predicate">The predicate used to compare two equal objects.</param>
        public PredicateEqualityComparer(Func<T, T, bool> predicate)
        {
            this.predicate = predicate;
        }

        /// <summary>
        /// Returns whether two specified objects are equal according to the 
        /// specified predicate.
        /// </summary>
        /// <param name="x">The first object to compare.</param>
        /// <param name="y">The second object to compare.</param>
        /// <returns>true if the two objects are equal; false else.</returns>
        public override bool Equals(T x, T y)
        {
            // Two nulls are equal and a null never equals a non-null, so the predicate only ever
            // receives two non-null values.
            if (x != null)
            {
                return y != null && predicate.Invoke(x, y);
            }
            else if (y != null)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns the hash code.
        /// </summary>
        /// <param name="obj">The object to return the generic code for.</param>
        /// <returns>This function always return zero.</returns>
        public override int GetHashCode(T obj)
        {
            // A constant hash puts every object in one bucket, so hash-based callers such as
            // Distinct decide equality by the predicate alone, comparing each item with every item
            // already kept.
            return 0;
        }
    }
}
