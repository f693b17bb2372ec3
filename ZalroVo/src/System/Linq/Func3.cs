/*
 * Parameterless delegate returning TReturn, declared in System.Linq.
 */
namespace System.Linq
{
    using System;

    public delegate TReturn Func<TReturn>();
}
