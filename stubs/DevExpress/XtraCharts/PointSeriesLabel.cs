// Stand-in for DevExpress, written from the callers in the first commit: the labels of a point or line series.
namespace DevExpress.XtraCharts
{
    public class PointSeriesLabel : SeriesLabelBase
    {
    }
}
