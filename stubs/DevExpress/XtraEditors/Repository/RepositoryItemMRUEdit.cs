// Stand-in for DevExpress (not available here), written from the callers in the first commit.
namespace DevExpress.XtraEditors.Repository
{
    /// <summary>Settings of an MRUEdit: how many recent entries are kept.</summary>
    public class RepositoryItemMRUEdit : RepositoryItemComboBox
    {
        public RepositoryItemMRUEdit() { MaxItemCount = 10; }
        public override string EditorTypeName { get { return "MRUEdit"; } }
        public int MaxItemCount { get; set; }
        protected override BaseEdit CreateEditorCore() { return new MRUEdit(); }
    }
}
