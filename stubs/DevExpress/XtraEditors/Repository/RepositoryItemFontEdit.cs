// Stand-in for DevExpress (not available here), written from the callers in the first commit.
namespace DevExpress.XtraEditors.Repository
{
    /// <summary>Settings of a FontEdit (a combo box of the installed font names).</summary>
    public class RepositoryItemFontEdit : RepositoryItemComboBox
    {
        public override string EditorTypeName { get { return "FontEdit"; } }
        protected override BaseEdit CreateEditorCore() { return new FontEdit(); }
    }
}
