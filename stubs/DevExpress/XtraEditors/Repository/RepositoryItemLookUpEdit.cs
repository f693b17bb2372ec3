// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using System.ComponentModel;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository
{
    /// <summary>Settings of a LookUpEdit: the columns shown in its drop-down list.</summary>
    public class RepositoryItemLookUpEdit : RepositoryItemLookUpEditBase
    {
        readonly LookUpColumnInfoCollection columns = new LookUpColumnInfoCollection();
        public RepositoryItemLookUpEdit() { ShowHeader = true; DropDownRows = 7; AutoSearchColumnIndex = 0; }
        public override string EditorTypeName { get { return "LookUpEdit"; } }
        public LookUpColumnInfoCollection Columns { get { return columns; } }
        public bool ShowHeader { get; set; }
        public bool ShowFooter { get; set; }
        public bool ShowLines { get; set; }
        public int DropDownRows { get; set; }
        public int AutoSearchColumnIndex { get; set; }
        public BestFitMode BestFitMode { get; set; }
        public SearchMode SearchMode { get; set; }

        /// <summary>Makes one column per field of DataSource.</summary>
        public void PopulateColumns()
        {
            columns.Clear();
            foreach (PropertyDescriptor p in DataSourceRows.GetFields(DataSource)) columns.Add(new LookUpColumnInfo(p.Name));
        }

        public override void Assign(RepositoryItem item)
        {
            BeginUpdate(); base.Assign(item);
            var l = item as RepositoryItemLookUpEdit;
            if (l != null && l.columns != columns) { columns.Clear(); foreach (var c in l.columns) columns.Add(c); ShowHeader = l.ShowHeader; DropDownRows = l.DropDownRows; }
            EndUpdate();
        }

        protected override BaseEdit CreateEditorCore() { return new LookUpEdit(); }
    }
}
