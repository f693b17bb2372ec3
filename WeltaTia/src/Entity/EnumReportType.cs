using System;

namespace WeltaTia.Entity
{
    /// <summary>
    /// 报表类型
    /// </summary>
    [Serializable]
    public enum EnumReportType
    {
        /// <summary>
        /// 合并报表
        /// </summary>
        Merge = 0,

        /// <summary>
        /// 母公司报表
        /// </summary>
        Parent = 1
    }
}
