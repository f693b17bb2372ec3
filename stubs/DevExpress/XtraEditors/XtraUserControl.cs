// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using System.Drawing;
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
        bool scaled;
        /// <summary>
        /// Mono scales an autoscaling user control's own size before its children, so a child that a Resize handler
        /// sized to the control (PopupControl's editor) is scaled once more past it: Resize is raised again after scaling.
        /// </summary>
        protected override void ScaleControl(SizeF factor, BoundsSpecified specified) { base.ScaleControl(factor, specified); scaled = true; }
        protected override void OnLayout(LayoutEventArgs e) { base.OnLayout(e); if (scaled) { scaled = false; OnResize(System.EventArgs.Empty); } }
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel(null);
        public AppearanceObject Appearance { get { return appearance; } }
    }
}
