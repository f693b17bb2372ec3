// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using System.Windows.Forms;

namespace DevExpress.XtraEditors.Repository
{
    /// <summary>Settings of a MemoExEdit (one-line box, the full text edited in a drop-down).</summary>
    public class RepositoryItemMemoExEdit : RepositoryItemPopupBase
    {
        public RepositoryItemMemoExEdit() { ScrollBars = ScrollBars.Vertical; WordWrap = true; ShowIcon = true; }
        public override string EditorTypeName { get { return "MemoExEdit"; } }
        public ScrollBars ScrollBars { get; set; }
        public bool WordWrap { get; set; }
        public bool ShowIcon { get; set; }
        public bool AcceptsTab { get; set; }
        protected override BaseEdit CreateEditorCore() { return new MemoExEdit(); }
    }
}
