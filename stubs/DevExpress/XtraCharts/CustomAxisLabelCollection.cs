// Stand-in for DevExpress, written from the callers in the first commit: an axis' custom labels.
namespace DevExpress.XtraCharts
{
    public class CustomAxisLabelCollection : ChartCollection<CustomAxisLabel>
    {
        internal CustomAxisLabelCollection(object owner)
            : base(owner)
        {
        }
    }
}
