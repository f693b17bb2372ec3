// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using System.ComponentModel;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    /// <summary>A look-up editor listing DataSource's rows in its drop-down (as LookUpEdit does).</summary>
    public class GridLookUpEdit : LookUpEdit
    {
        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemGridLookUpEdit(); }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemGridLookUpEdit Properties { get { return (RepositoryItemGridLookUpEdit)base.Properties; } }
        public override string EditorTypeName { get { return "GridLookUpEdit"; } }
    }
}
