/*
 * Five implicit values 0 to 4; Addition is 0 and the default.
 */
namespace ZalroVo.Model.Enum
{
    using System;

    public enum CalculateType
    {
        Addition,
        Subtraction,
        Multiplication,
        Division,
        Persentage
    }
}
