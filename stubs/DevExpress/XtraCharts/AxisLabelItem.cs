// Stand-in for DevExpress, written from the callers in the first commit: the label handed to the
// CustomDrawAxisLabel event.
using System.Drawing;

namespace DevExpress.XtraCharts
{
    /// <summary>An axis label: the axis, the value it stands for and the text shown.</summary>
    public class AxisLabelItem
    {
        public AxisLabelItem(AxisBase axis, object axisValue, string text, Color textColor)
        {
            Axis = axis;
            AxisValue = axisValue;
            Text = text;
            TextColor = textColor;
        }

        public AxisBase Axis { get; }
        public object AxisValue { get; }
        public string Text { get; set; }
        public Color TextColor { get; set; }
    }
}
