/*
 * Two choices, Multy and Single, with fixed values 0 and 1.
 */
using System;

namespace WeltaTia.Entity
{
    public enum EnumMultyOrSingleStock
    {
        Multy = 0,

        Single = 1,
    }
}
