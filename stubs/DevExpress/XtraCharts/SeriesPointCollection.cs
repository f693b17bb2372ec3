// Stand-in for DevExpress, written from the callers in the first commit: the points of a series.
namespace DevExpress.XtraCharts
{
    public class SeriesPointCollection : ChartCollection<SeriesPoint>
    {
        internal SeriesPointCollection(object owner)
            : base(owner)
        {
        }
    }
}
