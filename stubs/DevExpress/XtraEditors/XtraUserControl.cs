// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;

namespace DevExpress.XtraEditors
{
    /// <summary>A WinForms UserControl with a LookAndFeel and Appearance.</summary>
    public class XtraUserControl : UserControl
    {
        readonly AppearanceObject appearance = new AppearanceObject();
        public XtraUserControl()
        {
            appearance.Changed += delegate
            {
                if (appearance.Options.UseBackColor && !appearance.BackColor.IsEmpty) ColorHelper.SetBackColor(this, appearance.BackColor);
                if (appearance.Options.UseForeColor && !appearance.ForeColor.IsEmpty) ForeColor = appearance.ForeColor;
                if (appearance.Options.UseFont) Font = appearance.Font;
            };
        }
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel(null);
        public AppearanceObject Appearance { get { return appearance; } }
    }
}
