/*
 * Explicit values out of declaration order; ObserveValue is 0 and the default.
 */
namespace ZalroVo.Model.Enum
{
    using System;

    public enum TimeUnit
    {
        Day = 5,
        Month = 3,
        ObserveValue = 0,
        Season = 2,
        Week = 4,
        Year = 1
    }
}
