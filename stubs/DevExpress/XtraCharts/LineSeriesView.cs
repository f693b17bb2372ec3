// Stand-in for DevExpress, written from the callers in the first commit: a series drawn as a line through its points, with markers unless hidden.
namespace DevExpress.XtraCharts
{
    public class LineSeriesView : XYDiagramSeriesViewBase
    {
        public LineSeriesView()
        {
            LineMarkerOptions = Own(new Marker { Size = 5 });
            LineStyle = Own(new LineStyle { Thickness = 2 });
        }

        public Marker LineMarkerOptions { get; }
        public LineStyle LineStyle { get; }

        internal override SeriesLabelBase CreateLabel()
        {
            return new PointSeriesLabel();
        }
    }
}
