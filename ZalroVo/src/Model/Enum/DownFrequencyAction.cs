/*
 * Eight implicit values 0 to 7; SumValue is 0 and the default.
 */
namespace ZalroVo.Model.Enum
{
    using System;

    public enum DownFrequencyAction
    {
        SumValue,
        AverageValue,
        FirstRecord,
        LastRecord,
        TheNthRecord,
        MaxValue,
        MinValue,
        StepSum
    }
}
