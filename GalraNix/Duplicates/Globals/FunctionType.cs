using System.ComponentModel;

namespace GalraNix.Globals
{
    /// <summary>
    /// 函数类型
    /// </summary>
    public enum FunctionType
    {
        /// <summary>
        /// c#
        /// </summary>
        [Description("内部函数")]
        CSharp,
        /// <summary>
        /// Excel函数
        /// </summary>
        [Description("Excel函数")]
        Excel,
        /// <summary>
        /// VBA
        /// </summary>
        [Description("VBA")]
        VBA
    }

}
