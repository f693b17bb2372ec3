using System.Collections.Generic;
using System.Drawing;
using LorreNor;

namespace SolveZa.ReportForm
{
    /// <summary>
    /// 报表网格的一格：字段、显示文本、前景与背景（变化高亮）画刷。
    /// </summary>
    public class GridDataElement_New
    {
        public FieldIndex FieldIndex;
        public string DataContent;
        public SolidBrush BrushForeground;
        public SolidBrush BrushBackground;
    }

    /// <summary>
    /// 旧版网格格子（只作打印数据的值类型）。
    /// </summary>
    public class GridDataElement
    {
    }

    /// <summary>
    /// 报表网格的一行：行序、行键（证券内码）与各列格子。
    /// </summary>
    public class GridRow
    {
        public int RowIndex;
        public int RowKey;
        public Dictionary<FieldIndex, GridDataElement_New> RowData;
    }
}
