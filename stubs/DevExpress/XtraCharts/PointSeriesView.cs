// Stand-in for DevExpress, written from the callers in the first commit: a series drawn as markers only.
namespace DevExpress.XtraCharts
{
    public class PointSeriesView : XYDiagramSeriesViewBase
    {
        public PointSeriesView()
        {
            PointMarkerOptions = Own(new Marker());
        }

        public Marker PointMarkerOptions { get; }

        internal override SeriesLabelBase CreateLabel()
        {
            return new PointSeriesLabel();
        }
    }
}
