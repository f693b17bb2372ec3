/*
 * Fixes the generic KeyObjectCollection's type argument to Object under a sealed, non-generic
 * name.
 */
using System;

namespace LorreNor
{
    public sealed class KeyObjectCollection : KeyObjectCollection<Object>
    {

    }
}
