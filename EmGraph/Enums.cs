namespace EmGraph
{
    /// <summary>
    /// 图表类型。0 为未设置（按折线图画）。调用方来自不同版本，同一种图有两个名字，取同一个值。
    /// </summary>
    public enum ChartType
    {
        Line = 1,
        LineChart = Line,
        /// <summary>柱状图（簇状）</summary>
        Bar = 2,
        VerticalBar = Bar,
        HorizontalBarChart = Bar,
        /// <summary>堆积柱状图</summary>
        StackedBar = 3,
        StackedBarChart = StackedBar,
        Pie = 4,
        PieChart = Pie,
        /// <summary>环形图（占比图）</summary>
        Doughnut = 5,
        ProportionChart = Doughnut,
        /// <summary>散点图</summary>
        Point = 6,
        ScatterChart = Point,
        /// <summary>面积图（堆积）</summary>
        StackedArea = 7,
        AreaChart = StackedArea,
        BubbleChart = 8,
        Tzxs = 9,
    }

    /// <summary>
    /// 坐标轴数据类型。0 为未设置：按数据列的类型判断。
    /// </summary>
    public enum AxisType
    {
        /// <summary>数值轴</summary>
        Numeric = 1,
        NormalType = Numeric,
        /// <summary>日期轴</summary>
        DateTime = 2,
        Datetime = DateTime,
        DateTimeAxis = DateTime,
        DateType = DateTime,
        Xt = DateTime,
        /// <summary>文本（分类）轴</summary>
        Text = 3,
        TEXT = Text,
        TextType = Text,
        String = Text,
    }

    /// <summary>单个序列的X轴数据类型</summary>
    public enum AxisDataType
    {
        DateTime = 1,
    }

    /// <summary>图例位置。Null 为未设置：放在上方。</summary>
    public enum LegendPos
    {
        Null = 0,
        Top = 1,
        TOP_CENTER = Top,
        Right = 2,
        RightTop = 3,
        BottomCenter = 4,
    }

    /// <summary>多图（每个序列一图）与表格图的排列方式</summary>
    public enum PaneLayout
    {
        /// <summary>上下排成一列</summary>
        Vertical = 1,
        OneColTwoRow = 2,
        /// <summary>两两排列（PaneColumnCount 列）</summary>
        HalfByHalf = 3,
        /// <summary>表格图：GridChartInfos 每项一图一表，PaneColumnCount 列</summary>
        GridChart = 4,
    }

    /// <summary>表格单元格水平对齐，0 为左对齐</summary>
    public enum AlignH
    {
        CENTER = 1,
    }

    /// <summary>表格列的数据类型，0 为文本</summary>
    public enum DataType
    {
        TypeDate = 1,
        TypeDouble = 2,
    }
}
