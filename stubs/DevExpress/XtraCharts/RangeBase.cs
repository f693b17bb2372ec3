// Stand-in for DevExpress, written from the callers in the first commit: a range of an axis: automatic (from the data) or fixed by MinValue/MaxValue.
using System;
using System.Globalization;

namespace DevExpress.XtraCharts
{
    public abstract class RangeBase : ChartElement
    {
        private bool auto = true;
        private object minValue, maxValue;
        private bool sideMarginsEnabled = true;

        /// <summary>The range the chart last drew, for reading MinValue/MaxValue of an automatic range.</summary>
        internal double ActualMin, ActualMax;

        public bool Auto { get { return auto; } set { Set(ref auto, value); } }

        /// <summary>Setting a bound fixes the range (Auto off); reading an automatic range gives the bound last drawn.</summary>
        public object MinValue
        {
            get { return auto || minValue == null ? ActualMin : minValue; }
            set { minValue = Normalize(value); auto = false; Changed(); }
        }

        public object MaxValue
        {
            get { return auto || maxValue == null ? ActualMax : maxValue; }
            set { maxValue = Normalize(value); auto = false; Changed(); }
        }

        /// <summary>The bounds as the designer writes them: invariant numbers (or text).</summary>
        public string MinValueSerializable
        {
            get { return Serialize(MinValue); }
            set { minValue = Normalize(value); Changed(); }
        }

        public string MaxValueSerializable
        {
            get { return Serialize(MaxValue); }
            set { maxValue = Normalize(value); Changed(); }
        }

        public bool SideMarginsEnabled { get { return sideMarginsEnabled; } set { Set(ref sideMarginsEnabled, value); } }

        public void SetMinMaxValues(object min, object max)
        {
            minValue = Normalize(min);
            maxValue = Normalize(max);
            auto = false;
            Changed();
        }

        /// <summary>The fixed bounds as numbers, or null while the range is automatic.</summary>
        internal bool TryGetFixed(out double min, out double max)
        {
            min = max = 0;
            if (auto || minValue == null || maxValue == null) return false;
            min = ToDouble(minValue);
            max = ToDouble(maxValue);
            return !double.IsNaN(min) && !double.IsNaN(max) && max > min;
        }

        internal static double ToDouble(object value)
        {
            if (value is DateTime time) return time.ToOADate();
            if (value is string text)
                return double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out var d) ? d : double.NaN;
            try { return Convert.ToDouble(value, CultureInfo.InvariantCulture); }
            catch (Exception) { return double.NaN; }
        }

        private static object Normalize(object value)
        {
            if (value == null || value is DateTime) return value;
            if (value is string text)
                return double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out var d) ? d : text;
            if (value is IConvertible) return ToDouble(value);
            return value;
        }

        private static string Serialize(object value)
        {
            if (value is double d) return d.ToString("R", CultureInfo.InvariantCulture);
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }
    }
}
