// Stand-in for DevExpress, written from the callers in the first commit: a condition on a data column that a bound series' rows must meet.
using System;
using System.Globalization;

namespace DevExpress.XtraCharts
{
    public class DataFilter : ChartElement
    {
        public DataFilter()
        {
        }

        /// <param name="dataTypeName">The .NET type name the column and the value are compared as, e.g. "System.Double".</param>
        public DataFilter(string columnName, string dataTypeName, DataFilterCondition condition, object value)
        {
            ColumnName = columnName;
            DataTypeName = dataTypeName;
            Condition = condition;
            Value = value;
        }

        public string ColumnName { get; set; }
        public string DataTypeName { get; set; }
        public DataFilterCondition Condition { get; set; }
        public object Value { get; set; }

        /// <summary>Whether a column value meets the condition, both read as DataTypeName.</summary>
        internal bool Matches(object columnValue)
        {
            var type = string.IsNullOrEmpty(DataTypeName) ? null : Type.GetType(DataTypeName, false);
            object left = Convert(columnValue, type), right = Convert(Value, type);
            int cmp;
            if (left == null || right == null) cmp = left == null && right == null ? 0 : (left == null ? -1 : 1);
            else if (left is IComparable comparable && left.GetType() == right.GetType()) cmp = comparable.CompareTo(right);
            else cmp = string.CompareOrdinal(left.ToString(), right.ToString());
            switch (Condition)
            {
                case DataFilterCondition.Equal: return cmp == 0;
                case DataFilterCondition.NotEqual: return cmp != 0;
                case DataFilterCondition.GreaterThan: return cmp > 0;
                default: return cmp < 0;
            }
        }

        private static object Convert(object value, Type type)
        {
            if (value == null || value is DBNull) return null;
            if (type == null || type.IsInstanceOfType(value)) return value;
            try { return System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture); }
            catch (Exception) { return value.ToString(); }
        }
    }
}
