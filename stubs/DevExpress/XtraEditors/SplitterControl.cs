// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using System.Windows.Forms;
using DevExpress.LookAndFeel;

namespace DevExpress.XtraEditors
{
    /// <summary>A WinForms Splitter resizing the docked control before it.</summary>
    public class SplitterControl : Splitter
    {
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel(null);
        public bool ShowSplitGlyph { get; set; }
        readonly DevExpress.Utils.AppearanceObject appearance = new DevExpress.Utils.AppearanceObject();
        public SplitterControl() { appearance.Changed += delegate { if (appearance.Options.UseBackColor && !appearance.BackColor.IsEmpty) ColorHelper.SetBackColor(this, appearance.BackColor); }; }
        public DevExpress.Utils.AppearanceObject Appearance { get { return appearance; } }
    }
}
