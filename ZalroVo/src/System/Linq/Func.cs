/*
 * One-argument delegate declared in System.Linq itself, so code inside that namespace binds Func
 * to it.
 */
namespace System.Linq
{
    using System;

    public delegate TReturn Func<T1, TReturn>(T1 arg1);
}
