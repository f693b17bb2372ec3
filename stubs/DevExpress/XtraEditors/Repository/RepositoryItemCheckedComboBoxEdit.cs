// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository
{
    /// <summary>Settings of a CheckedComboBoxEdit: the items and the separator of the checked values in the text.</summary>
    public class RepositoryItemCheckedComboBoxEdit : RepositoryItemPopupBase
    {
        readonly CheckedListBoxItemCollection items = new CheckedListBoxItemCollection();
        public RepositoryItemCheckedComboBoxEdit() { SeparatorChar = ','; TextEditStyle = TextEditStyles.DisableTextEditor; SelectAllItemVisible = true; }
        public override string EditorTypeName { get { return "CheckedComboBoxEdit"; } }
        public CheckedListBoxItemCollection Items { get { return items; } }
        public char SeparatorChar { get; set; }
        public bool SelectAllItemVisible { get; set; }
        public int DropDownRows { get; set; } = 7;
        protected override BaseEdit CreateEditorCore() { return new CheckedComboBoxEdit(); }
    }
}
