/*
 * Two implicit values; TimeFrequency is 0 and the default.
 */
namespace ZalroVo.Model.Enum
{
    using System;

    public enum LastTermCompareType
    {
        TimeFrequency,
        NoneNullData
    }
}
