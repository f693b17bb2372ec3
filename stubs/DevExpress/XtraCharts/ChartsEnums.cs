// Stand-in for DevExpress, written from the callers in the first commit: the enums of DevExpress.XtraCharts.
namespace DevExpress.XtraCharts
{
    /// <summary>How arguments/values are read: as text categories, numbers or dates.</summary>
    public enum ScaleType { Qualitative, Numerical, DateTime }

    public enum DashStyle { Solid, Dash, Dot, DashDot }

    public enum ScaleBreakStyle { Straight, Ragged, Waved }

    /// <summary>Axis label number format; Percent shows 0.05 as 5%.</summary>
    public enum NumericFormat { General, Number, Percent }

    public enum MarkerKind { Circle, Square, Diamond }

    public enum ResolveOverlappingMode { None, JustifyAllAroundPoint }

    public enum LegendDirection { TopToBottom, LeftToRight }

    public enum LegendAlignmentVertical { Top, TopOutside, Center, Bottom, BottomOutside }

    public enum LegendAlignmentHorizontal { Left, LeftOutside, Center, Right, RightOutside }

    /// <summary>Near puts a secondary Y axis on the left of the plot, Far on the right.</summary>
    public enum AxisAlignment { Near, Far }

    public enum FillMode { Empty, Solid }

    public enum ChartTitleDockStyle { Top, Bottom, Left, Right }

    public enum DataFilterCondition { Equal, NotEqual, GreaterThan, LessThan }

    public enum ConjunctionTypes { And, Or }
}
