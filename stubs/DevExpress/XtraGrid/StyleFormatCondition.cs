// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid
{
    /// <summary>Gives cells of Column (or whole rows with ApplyToRow) the Appearance when their value meets Condition.</summary>
    public class StyleFormatCondition
    {
        public StyleFormatCondition() { Appearance = new AppearanceObject(); Enabled = true; }
        public StyleFormatCondition(FormatConditionEnum condition, GridColumn column, object tag, object value1)
            : this() { Condition = condition; Column = column; Tag = tag; Value1 = value1; }
        public StyleFormatCondition(FormatConditionEnum condition, GridColumn column, object tag, object value1, object value2)
            : this(condition, column, tag, value1) { Value2 = value2; }

        public AppearanceObject Appearance { get; private set; }
        public FormatConditionEnum Condition { get; set; }
        public GridColumn Column { get; set; }
        public object Value1 { get; set; }
        public object Value2 { get; set; }
        public string Expression { get; set; }
        public bool ApplyToRow { get; set; }
        public bool Enabled { get; set; }
        public object Tag { get; set; }

        /// <summary>Whether a cell value meets the condition.</summary>
        internal bool Check(object value)
        {
            switch (Condition)
            {
                case FormatConditionEnum.Equal: return ColumnView.CompareValues(value, Value1) == 0;
                case FormatConditionEnum.NotEqual: return ColumnView.CompareValues(value, Value1) != 0;
                case FormatConditionEnum.Less: return ColumnView.CompareValues(value, Value1) < 0;
                case FormatConditionEnum.Greater: return ColumnView.CompareValues(value, Value1) > 0;
                case FormatConditionEnum.LessOrEqual: return ColumnView.CompareValues(value, Value1) <= 0;
                case FormatConditionEnum.GreaterOrEqual: return ColumnView.CompareValues(value, Value1) >= 0;
                case FormatConditionEnum.Between: return ColumnView.CompareValues(value, Value1) >= 0 && ColumnView.CompareValues(value, Value2) <= 0;
                case FormatConditionEnum.NotBetween: return ColumnView.CompareValues(value, Value1) < 0 || ColumnView.CompareValues(value, Value2) > 0;
                default: return false;
            }
        }
    }
}
