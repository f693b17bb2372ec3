/*
 * Four implicit values 0 to 3; All is 0 and the default.
 */
namespace ZalroVo.Model.Enum
{
    using System;

    public enum TimeSettingType
    {
        All,
        LastSeveralUnit,
        BeginFrom,
        Between
    }
}
