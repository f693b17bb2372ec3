// Stand-in for DevExpress, written from the callers in the first commit: the drawing area of a chart; XYDiagram is the one the callers use.
namespace DevExpress.XtraCharts
{
    public abstract class Diagram : ChartElement
    {
        /// <summary>The chart that shows this diagram.</summary>
        internal ChartControl Chart { get { return Owner as ChartControl; } }
    }
}
