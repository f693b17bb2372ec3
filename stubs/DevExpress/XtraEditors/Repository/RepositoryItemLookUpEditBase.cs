// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using System.Collections;
using DevExpress.Utils;

namespace DevExpress.XtraEditors.Repository
{
    /// <summary>Settings of the look-up editors: the rows (DataSource), the field shown and the field edited.</summary>
    public class RepositoryItemLookUpEditBase : RepositoryItemPopupBase
    {
        object dataSource; string displayMember = string.Empty, valueMember = string.Empty;

        public override string EditorTypeName { get { return "LookUpEditBase"; } }
        public object DataSource { get { return dataSource; } set { dataSource = value; OnPropertiesChanged(); } }
        public string DisplayMember { get { return displayMember; } set { displayMember = value ?? string.Empty; OnPropertiesChanged(); } }
        public string ValueMember { get { return valueMember; } set { valueMember = value ?? string.Empty; OnPropertiesChanged(); } }
        public int PopupWidth { get; set; }

        /// <summary>The rows of DataSource.</summary>
        public IList GetRows() { return DataSourceRows.GetList(dataSource); }

        /// <summary>The row whose ValueMember is keyValue (null when none).</summary>
        public object GetDataSourceRowByKeyValue(object keyValue)
        {
            foreach (var row in GetRows()) if (DataSourceRows.SameValue(DataSourceRows.GetValue(row, valueMember), keyValue)) return row;
            return null;
        }

        public object GetDisplayValueByKeyValue(object keyValue)
        {
            var row = GetDataSourceRowByKeyValue(keyValue);
            return row == null ? null : DataSourceRows.GetValue(row, displayMember.Length > 0 ? displayMember : valueMember);
        }

        public object GetKeyValueByDisplayValue(object displayValue)
        {
            foreach (var row in GetRows()) if (DataSourceRows.SameValue(DataSourceRows.GetValue(row, displayMember.Length > 0 ? displayMember : valueMember), displayValue)) return DataSourceRows.GetValue(row, valueMember);
            return null;
        }

        public object GetDataSourceValue(string fieldName, int rowIndex)
        {
            var rows = GetRows();
            return rowIndex < 0 || rowIndex >= rows.Count ? null : DataSourceRows.GetValue(rows[rowIndex], fieldName);
        }

        protected override string FormatValue(FormatInfo format, object editValue)
        {
            if (dataSource == null) return base.FormatValue(format, editValue);
            var shown = GetDisplayValueByKeyValue(editValue);
            return shown == null ? string.Empty : base.FormatValue(format, shown);
        }

        public override void Assign(RepositoryItem item)
        {
            BeginUpdate(); base.Assign(item);
            var l = item as RepositoryItemLookUpEditBase;
            if (l != null) { dataSource = l.dataSource; displayMember = l.displayMember; valueMember = l.valueMember; PopupWidth = l.PopupWidth; }
            EndUpdate();
        }
    }
}
