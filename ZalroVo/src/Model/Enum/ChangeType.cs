/*
 * Three implicit values; PercentChange is 0 and so the default.
 */
namespace ZalroVo.Model.Enum
{
    using System;

    public enum ChangeType
    {
        PercentChange,
        Difference,
        GrothRate
    }
}
