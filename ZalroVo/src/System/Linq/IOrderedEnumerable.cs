/*
 * Ordered sequence contract; its keySelector Func binds to the System.Linq Func declared beside
 * it, not to System.Func.
 */
namespace System.Linq
{
    using System;
    using System.Collections;
    using System.Collections.Generic;

    public interface IOrderedEnumerable<TElement> : IEnumerable<TElement>, IEnumerable
    {
        IOrderedEnumerable<TElement> CreateOrderedEnumerable<TKey>(Func<TElement, TKey> keySelector, IComparer<TKey> comparer, bool descending);
    }
}
