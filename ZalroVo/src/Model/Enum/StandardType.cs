/*
 * Two implicit values; TheMinMax is 0 and the default.
 */
namespace ZalroVo.Model.Enum
{
    using System;

    public enum StandardType
    {
        TheMinMax,
        TheAverVar
    }
}
