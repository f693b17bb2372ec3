/*
 * Three implicit values; MiddleMoveAverage is 0 and the default.
 */
namespace ZalroVo.Model.Enum
{
    using System;

    public enum SmoothType
    {
        MiddleMoveAverage,
        IndicatorSmooth,
        SeasonJust
    }
}
