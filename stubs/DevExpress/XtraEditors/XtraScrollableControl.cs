// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;

namespace DevExpress.XtraEditors
{
    /// <summary>A scrolling WinForms Panel (AutoScroll on).</summary>
    public class XtraScrollableControl : Panel
    {
        readonly AppearanceObject appearance = new AppearanceObject();
        public XtraScrollableControl()
        {
            AutoScroll = true;
            appearance.Changed += delegate { if (appearance.Options.UseBackColor && !appearance.BackColor.IsEmpty) ColorHelper.SetBackColor(this, appearance.BackColor); };
        }
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel(null);
        public AppearanceObject Appearance { get { return appearance; } }
        public bool FireScrollEventOnMouseWheel { get; set; }
    }
}
