/*
 * Five implicit values 0 to 4; Addition is 0 and the default, Power 4.
 */
namespace ZalroVo.Model.Enum
{
    using System;

    public enum CalculateWithConstType
    {
        Addition,
        Subtraction,
        Multiplication,
        Division,
        Power
    }
}
