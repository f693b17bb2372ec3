using System;
using RenviLin;

namespace QualaFen.Models
{
    /// <summary>
    /// 成份纳入/剔除记录
    /// </summary>
    public class InOutRecord
    {
        public VarietyDynamicInfo CurrentVarietyInfo { get; set; }
        /// <summary>
        /// 权重（无效时为"--"）
        /// </summary>
        public string Weight { get; set; }
        public OperateType Operate { get; set; }
        public DateTime OperateDate { get; set; }
    }

    /// <summary>
    /// 导入文件内容类型
    /// </summary>
    public enum ImportFileContentType
    {
        /// <summary>
        /// 品种代码+权重
        /// </summary>
        CodeWeight,
        /// <summary>
        /// 仅含品种代码
        /// </summary>
        Code,
    }
}
