// Stand-in for DevExpress (not available here), written from the callers in the first commit.
namespace DevExpress.XtraEditors
{
    /// <summary>A horizontal WinForms scroll bar.</summary>
    public class HScrollBar : System.Windows.Forms.HScrollBar
    {
        public DevExpress.LookAndFeel.UserLookAndFeel LookAndFeel { get; } = new DevExpress.LookAndFeel.UserLookAndFeel(null);
    }
}
