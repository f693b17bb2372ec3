using System.Collections.Generic;
using System.Data;

namespace EmGraph.EMChart
{
    /// <summary>
    /// 表格图（PaneLayout.GridChart）中的一格：标题、一张图（ChartData 上的 SeriesInfos）和其下的一张表（GridData 的 Columns）。
    /// </summary>
    public class GridChartInfo
    {
        public string Title { get; set; }

        public AxisType XAxisDataType { get; set; }

        public string XAxisDataFormat { get; set; }

        public List<SeriesInfo> SeriesInfos { get; set; }

        public DataTable ChartData { get; set; }

        public DataTable GridData { get; set; }

        /// <summary>表格显示的列，空时显示 GridData 的全部列</summary>
        public List<Column> Columns { get; set; }
    }

    /// <summary>表格图中表格的一列</summary>
    public class Column
    {
        public Column(string name)
        {
            Name = name;
            Caption = name;
        }

        /// <summary>数据列名</summary>
        public string Name { get; private set; }

        public string Caption { get; set; }

        /// <summary>按此类型读单元格后再用 CellFormat 格式化</summary>
        public DataType CellType { get; set; }

        public string CellFormat { get; set; }

        public AlignH CellAlign { get; set; }
    }
}
