// Stand-in for DevExpress (not available here), written from the callers in the first commit.
namespace DevExpress.XtraEditors.Repository
{
    /// <summary>Settings of a GridLookUpEdit (rows listed in the drop-down).</summary>
    public class RepositoryItemGridLookUpEdit : RepositoryItemLookUpEdit
    {
        public override string EditorTypeName { get { return "GridLookUpEdit"; } }
        protected override BaseEdit CreateEditorCore() { return new GridLookUpEdit(); }
    }
}
