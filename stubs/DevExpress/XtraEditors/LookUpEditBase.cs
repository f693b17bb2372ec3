// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using System.ComponentModel;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    /// <summary>Base of the look-up editors: EditValue is a row's ValueMember, the text its DisplayMember.</summary>
    public class LookUpEditBase : PopupBaseEdit
    {
        public LookUpEditBase() { Properties.TextEditStyle = TextEditStyles.DisableTextEditor; }
        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemLookUpEditBase(); }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemLookUpEditBase Properties { get { return (RepositoryItemLookUpEditBase)base.Properties; } }
        public override string EditorTypeName { get { return "LookUpEditBase"; } }

        /// <summary>The row of the current value.</summary>
        public object GetSelectedDataRow() { return Properties.GetDataSourceRowByKeyValue(EditValue); }

        public object GetColumnValue(string fieldName) { return DataSourceRows.GetValue(GetSelectedDataRow(), fieldName); }

        /// <summary>Index of the current row in DataSource (-1 when none); setting it picks that row.</summary>
        [Browsable(false)]
        public int ItemIndex
        {
            get { var rows = Properties.GetRows(); var row = GetSelectedDataRow(); return row == null ? -1 : rows.IndexOf(row); }
            set { var rows = Properties.GetRows(); EditValue = value < 0 || value >= rows.Count ? null : DataSourceRows.GetValue(rows[value], Properties.ValueMember); }
        }

        protected override object ParseBoxText(string text)
        {
            var key = Properties.GetKeyValueByDisplayValue(text);
            return key ?? (text.Length == 0 ? null : EditValue);
        }
    }
}
