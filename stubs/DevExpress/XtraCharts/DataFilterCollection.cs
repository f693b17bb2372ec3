// Stand-in for DevExpress, written from the callers in the first commit: the data filters of a series.
namespace DevExpress.XtraCharts
{
    public class DataFilterCollection : ChartCollection<DataFilter>
    {
        internal DataFilterCollection(object owner)
            : base(owner)
        {
        }
    }
}
