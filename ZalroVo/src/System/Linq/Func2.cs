/*
 * Two-argument delegate with a result, declared in System.Linq beside the one-argument Func.
 */
namespace System.Linq
{
    using System;

    public delegate TResult Func<T1, T2, TResult>(T1 t1, T2 t2);
}
