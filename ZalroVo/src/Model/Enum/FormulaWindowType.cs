/*
 * Eighteen values numbered from 0 in declaration order, which is alphabetical, so inserting a
 * member shifts the number of every member after it.
 */
namespace ZalroVo.Model.Enum
{
    using System;

    public enum FormulaWindowType
    {
        CalculateWithConstWindow,
        CalculateWithIndicatorWindow,
        ChangeWindow,
        CutByTimeWindow,
        FrequencyWindow,
        IndexWindow,
        IndicatorCopyWindow,
        MakeupZoneWindow,
        MathFunctionWindow,
        MergeWindow,
        MutiIndicatorCalculateWindow,
        PostponeWindow,
        RegionSumWindow,
        ReplaceWindow,
        RoundWindow,
        SmoothWindow,
        StandardizeWindow,
        SummaryWindow
    }
}
