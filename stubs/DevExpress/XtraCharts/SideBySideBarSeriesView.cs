// Stand-in for DevExpress, written from the callers in the first commit: a series drawn as bars; the bars of several such series stand side by side.
namespace DevExpress.XtraCharts
{
    public class SideBySideBarSeriesView : XYDiagramSeriesViewBase
    {
        private double barWidth = 0.6;

        public SideBySideBarSeriesView()
        {
            FillStyle = Own(new FillStyle());
        }

        /// <summary>The width of a bar in argument units (for text arguments, a share of the step between them).</summary>
        public double BarWidth { get { return barWidth; } set { Set(ref barWidth, value); } }

        public FillStyle FillStyle { get; }

        internal override SeriesLabelBase CreateLabel()
        {
            return new SideBySideBarSeriesLabel();
        }
    }
}
