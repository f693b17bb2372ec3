/*
 * Starts at 1, so the default value 0 names no member.
 */
namespace ZalroVo.Model.Enum
{
    using System;

    public enum IndicatorTitle
    {
        Nation = 1,
        TableName = 2
    }
}
