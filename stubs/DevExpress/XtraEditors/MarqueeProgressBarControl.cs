// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
    /// <summary>A progress bar that keeps moving (WinForms marquee style); Text is its caption.</summary>
    public class MarqueeProgressBarControl : BaseEdit
    {
        readonly ProgressBar bar = new ProgressBar { Dock = DockStyle.Fill, Style = ProgressBarStyle.Marquee, MarqueeAnimationSpeed = 50 };
        public MarqueeProgressBarControl() { SetInnerControl(bar); }
        public override string EditorTypeName { get { return "MarqueeProgressBarControl"; } }
        protected override Size DefaultSize { get { return new Size(100, 18); } }
    }
}
