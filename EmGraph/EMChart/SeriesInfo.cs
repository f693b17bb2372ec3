namespace EmGraph.EMChart
{
    /// <summary>
    /// 一条序列：从数据表的哪两列取X、Y值，图例名，画法和所在的Y轴。
    /// </summary>
    public class SeriesInfo : System.IComparable<SeriesInfo>
    {
        private bool _visible = true;

        /// <summary>图例名，空时用Y轴字段名</summary>
        public string LegendName { get; set; }

        /// <summary>X值所在列，空时用图表的 XAxisFiledName</summary>
        public string XAxisFiledName { get; set; }

        /// <summary>Y值所在列</summary>
        public string YAxisFiledName { get; set; }

        /// <summary>序列自己的画法，图表 IsUseSeriesType 为 true 时生效</summary>
        public ChartType ChartType { get; set; }

        /// <summary>画在右侧第二Y轴上（图表需 IsShowDoubleYAxis）</summary>
        public bool IsY2Axis { get; set; }

        public bool Visible
        {
            get { return _visible; }
            set { _visible = value; }
        }

        /// <summary>数值的显示格式，如 N2</summary>
        public string ValueFormat { get; set; }

        /// <summary>画序：小的先画</summary>
        public int Index { get; set; }

        /// <summary>按画序比较，List.Sort 用</summary>
        public int CompareTo(SeriesInfo other)
        {
            return other == null ? 1 : Index.CompareTo(other.Index);
        }

        /// <summary>X列按日期读</summary>
        public AxisDataType AxisDataType { get; set; }

        internal string Caption
        {
            get { return string.IsNullOrEmpty(LegendName) ? YAxisFiledName : LegendName; }
        }
    }
}
