/*
 * Flags: All is 3, NodeName plus IndicatorName; FindResult, 4, lies outside All.
 */
namespace ZalroVo.Model.Enum
{
    using System;

    [Flags]
    public enum FindContentFlag
    {
        All = 3,
        FindResult = 4,
        IndicatorName = 2,
        None = 0,
        NodeName = 1
    }
}
