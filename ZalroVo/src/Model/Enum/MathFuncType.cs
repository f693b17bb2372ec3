/*
 * Six implicit values 0 to 5; Ln is 0 and the default.
 */
namespace ZalroVo.Model.Enum
{
    using System;

    public enum MathFuncType
    {
        Ln,
        Log,
        Sqrt,
        Exp,
        AntiLog,
        Reciprocal
    }
}
