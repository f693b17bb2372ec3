/*
 * Five implicit values 0 to 4; MoveAverage is 0 and the default.
 */
namespace ZalroVo.Model.Enum
{
    using System;

    public enum SumType
    {
        MoveAverage,
        ScrollSum,
        AddUpValue,
        AddUpAverage,
        CurrentPrice
    }
}
