// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;

namespace DevExpress.XtraTab
{
    /// <summary>A page of an XtraTabControl (a WinForms TabPage).</summary>
    public class XtraTabPage : TabPage
    {
        readonly PageAppearance appearance = new PageAppearance();
        public XtraTabPage()
        {
            UseVisualStyleBackColor = true;
            appearance.PageClient.Changed += delegate { if (appearance.PageClient.Options.UseBackColor && !appearance.PageClient.BackColor.IsEmpty) { UseVisualStyleBackColor = false; ColorHelper.SetBackColor(this, appearance.PageClient.BackColor); } };
        }
        public XtraTabPage(string text) : this() { Text = text; }
        public bool PageVisible { get; set; } = true;
        public bool PageEnabled { get { return Enabled; } set { Enabled = value; } }
        public PageAppearance Appearance { get { return appearance; } }
    }
}
