// Stand-in for DevExpress, written from the callers in the first commit: how numbers on an axis are written (format and digits after the point).
namespace DevExpress.XtraCharts
{
    public class NumericOptions : ChartElement
    {
        private NumericFormat format = NumericFormat.General;
        private int precision = 2;

        public NumericFormat Format { get { return format; } set { Set(ref format, value); } }
        public int Precision { get { return precision; } set { Set(ref precision, value); } }

        /// <summary>The text of a value: General as is, Number with Precision decimals, Percent times 100 with %.</summary>
        internal string FormatValue(double value)
        {
            switch (format)
            {
                case NumericFormat.Number: return value.ToString("N" + precision);
                case NumericFormat.Percent: return value.ToString("P" + precision);
                default: return value.ToString("G");
            }
        }
    }
}
