/*
 * Two implicit values; MutiIndicatorSum is 0 and the default.
 */
namespace ZalroVo.Model.Enum
{
    using System;

    public enum MutiIndicatorCalculateType
    {
        MutiIndicatorSum,
        MutiIndicatorAverage
    }
}
