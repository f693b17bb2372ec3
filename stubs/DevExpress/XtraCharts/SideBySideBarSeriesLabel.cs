// Stand-in for DevExpress, written from the callers in the first commit: the labels of a bar series.
namespace DevExpress.XtraCharts
{
    public class SideBySideBarSeriesLabel : SeriesLabelBase
    {
    }
}
