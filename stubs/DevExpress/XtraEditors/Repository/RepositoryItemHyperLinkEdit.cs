// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using System.Drawing;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository
{
    /// <summary>Settings of a HyperLinkEdit: link color, caption, whether one click opens the link.</summary>
    public class RepositoryItemHyperLinkEdit : RepositoryItemButtonEdit
    {
        public RepositoryItemHyperLinkEdit() { LinkColor = Color.Blue; SingleClick = true; Caption = string.Empty; TextEditStyle = TextEditStyles.DisableTextEditor; }
        public event OpenLinkEventHandler OpenLink;
        public override string EditorTypeName { get { return "HyperLinkEdit"; } }
        public Color LinkColor { get; set; }
        public bool SingleClick { get; set; }
        public string Caption { get; set; }
        public bool BrowserWindowStyle { get; set; }
        protected override EditorButton CreateDefaultButton() { return null; }
        protected override BaseEdit CreateEditorCore() { return new HyperLinkEdit(); }
        internal void RaiseOpenLink(object sender, OpenLinkEventArgs e) { var h = OpenLink; if (h != null) h(sender, e); }
    }
}
