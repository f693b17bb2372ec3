/*
 * SameTermCompare is 0 and so the default; LastTermCompare is 1.
 */
namespace ZalroVo.Model.Enum
{
    using System;

    public enum CompareType
    {
        LastTermCompare = 1,
        SameTermCompare = 0
    }
}
