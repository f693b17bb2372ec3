// Stand-in for DevExpress, written from the callers in the first commit: the secondary Y axes of an XY diagram.
namespace DevExpress.XtraCharts
{
    public class SecondaryAxisYCollection : ChartCollection<SecondaryAxisY>
    {
        internal SecondaryAxisYCollection(object owner)
            : base(owner)
        {
        }
    }
}
