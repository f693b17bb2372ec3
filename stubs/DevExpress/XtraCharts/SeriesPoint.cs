// Stand-in for DevExpress, written from the callers in the first commit: one point of a series: an argument and its value(s).
using System;
using System.Drawing;
using System.Globalization;

namespace DevExpress.XtraCharts
{
    public class SeriesPoint : ChartElement
    {
        private readonly object argument;

        public SeriesPoint(object argument, params double[] values)
        {
            this.argument = argument;
            Values = values ?? new double[0];
        }

        /// <summary>Values that are null or DBNull make an empty point, which is not drawn.</summary>
        public SeriesPoint(object argument, params object[] values)
        {
            this.argument = argument;
            if (values == null) values = new object[0];
            Values = new double[values.Length];
            for (int i = 0; i < values.Length; i++)
            {
                double d = values[i] == null || values[i] is DBNull ? double.NaN : RangeBase.ToDouble(values[i]);
                if (double.IsNaN(d)) IsEmpty = true;
                Values[i] = d;
            }
        }

        public object Tag { get; set; }
        public double[] Values { get; }
        public bool IsEmpty { get; set; }
        public Color Color { get; set; } = Color.Empty;

        /// <summary>The argument as text.</summary>
        public string Argument { get { return Convert.ToString(argument is DateTime d ? d.ToString("d") : argument, CultureInfo.InvariantCulture); } }

        /// <summary>The argument as a number (dates as OLE dates); NaN when it is text.</summary>
        public double NumericalArgument { get { return RangeBase.ToDouble(argument); } }

        public DateTime DateTimeArgument { get { return argument is DateTime d ? d : DateTime.FromOADate(NumericalArgument); } }

        internal object RawArgument { get { return argument; } }
    }
}
