// Stand-in for DevExpress, written from the callers in the first commit: an extra value axis of an XY diagram, beside the plot on the left (Near) or right (Far); series use it through their view's AxisY.
namespace DevExpress.XtraCharts
{
    public class SecondaryAxisY : AxisY
    {
        private AxisAlignment alignment = AxisAlignment.Far;

        public SecondaryAxisY()
        {
            GridLines.Visible = false;
        }

        public SecondaryAxisY(string name)
            : this()
        {
            Name = name;
        }

        public int AxisID { get; set; }
        public AxisAlignment Alignment { get { return alignment; } set { Set(ref alignment, value); } }
    }
}
