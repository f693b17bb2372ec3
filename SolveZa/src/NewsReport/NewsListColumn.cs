using System;

namespace SolveZa.NewsReport
{
    /// <summary>
    /// 资讯列表列类型
    /// </summary>
    internal enum NewsListColumn : int
    {
        /// <summary>
        /// 简单日期
        /// </summary>
        DateSimple = 0,
        /// <summary>
        /// 普通日期
        /// </summary>
        DateNormale = 1,
        /// <summary>
        /// 日期时间
        /// </summary>
        DateTime = 2,
        /// <summary>
        /// 股票名称
        /// </summary>
        StockName = 3,
        /// <summary>
        /// 信息类型
        /// </summary>
        InfoType = 4,
        /// <summary>
        /// 股票名称及信息类型
        /// </summary>
        StockNameWithInfoType = 5,
        /// <summary>
        /// 标题
        /// </summary>
        Title = 6,
    }
}
