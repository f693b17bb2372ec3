// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using System.Windows.Forms;

namespace DevExpress.XtraEditors.Repository
{
    /// <summary>Settings of a MemoEdit: scroll bars, word wrap, Enter/Tab typing.</summary>
    public class RepositoryItemMemoEdit : RepositoryItemTextEdit
    {
        ScrollBars scrollBars = ScrollBars.Vertical; bool wordWrap = true, acceptsReturn = true, acceptsTab;
        public override string EditorTypeName { get { return "MemoEdit"; } }
        public ScrollBars ScrollBars { get { return scrollBars; } set { scrollBars = value; OnPropertiesChanged(); } }
        public bool WordWrap { get { return wordWrap; } set { wordWrap = value; OnPropertiesChanged(); } }
        public bool AcceptsReturn { get { return acceptsReturn; } set { acceptsReturn = value; OnPropertiesChanged(); } }
        public bool AcceptsTab { get { return acceptsTab; } set { acceptsTab = value; OnPropertiesChanged(); } }
        public int LinesCount { get; set; }
        public override void Assign(RepositoryItem item)
        {
            BeginUpdate(); base.Assign(item);
            var m = item as RepositoryItemMemoEdit;
            if (m != null) { scrollBars = m.scrollBars; wordWrap = m.wordWrap; acceptsReturn = m.acceptsReturn; acceptsTab = m.acceptsTab; }
            EndUpdate();
        }
        protected override BaseEdit CreateEditorCore() { return new MemoEdit(); }
    }
}
