/*
 * Three variety kinds; each Description attribute holds its Chinese display label.
 */
using System.ComponentModel;

namespace GalraNix.Globals
{
    /// <summary>
    /// 品种类型
    /// </summary>
    public enum DataType
    {
        [Description("股票")]
        Stock,
        [Description("基金")]
        Fund,
        [Description("债券")]
        Bond
    }
}
