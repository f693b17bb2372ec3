// Stand-in for DevExpress, written from the callers in the first commit: the titles of a chart.
namespace DevExpress.XtraCharts
{
    public class ChartTitleCollection : ChartCollection<ChartTitle>
    {
        internal ChartTitleCollection(object owner)
            : base(owner)
        {
        }
    }
}
