using System.Collections.Generic;
using System.Windows.Forms;
using SolveZa.SectorCtrl;
using LorreNor;

namespace SolveZa.SimpleReportForm
{
    /// <summary>
    /// 报表样式（用主图类型划分）--《行情报价》使用
    /// </summary>
    internal enum ReportStyle
    {
        /// <summary>
        /// 行情报价的样式（34：40分类）
        /// </summary>
        QuoteReport = 0,

        /// <summary>
        /// 行情报价excel关联模式的样式
        /// </summary>
        ExcelGrid = 1,

        /// <summary>
        /// 深色终端样式（名称宋体、代码数字字体）：SimpleReportGrid 以此名画行情报价样式的格子文字
        /// </summary>
        Bloomberg = QuoteReport,

        /// <summary>
        /// 宏观指标监控（指标卡片）样式
        /// </summary>
        LightCardReport = 3,
    }

    /// <summary>
    /// 报表行选择改变事件代理
    /// </summary>
    /// <param name="rowKey">行KEY（一定有）</param>
    /// <param name="rowData">行数据（可以为null）</param>
    public delegate void RowSelectChangedHandler(object rowKey, Dictionary<FieldIndex, object> rowData);
}
