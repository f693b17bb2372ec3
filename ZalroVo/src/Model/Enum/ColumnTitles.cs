/*
 * Nine values numbered 0 to 8 in declaration order, with Region first.
 */
namespace ZalroVo.Model.Enum
{
    using System;

    public enum ColumnTitles
    {
        Region,
        TableName,
        MacroName,
        UpdateFrequency,
        Unit,
        MacroCode,
        TimeDuration,
        UpdateTime,
        DataSource
    }
}
