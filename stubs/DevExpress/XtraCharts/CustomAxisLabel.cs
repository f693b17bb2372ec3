// Stand-in for DevExpress, written from the callers in the first commit: a label of given text put at a given value of an axis.
namespace DevExpress.XtraCharts
{
    public class CustomAxisLabel : ChartElement
    {
        private string name;
        private object axisValue;

        public CustomAxisLabel()
        {
        }

        public CustomAxisLabel(string name, object axisValue)
        {
            this.name = name;
            this.axisValue = axisValue;
        }

        public string Name { get { return name; } set { Set(ref name, value); } }
        public object AxisValue { get { return axisValue; } set { Set(ref axisValue, value); } }
    }
}
