// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using DevExpress.LookAndFeel;
using DevExpress.Utils;

namespace DevExpress.XtraEditors
{
    /// <summary>Something that gives editors a common look (a layout control, a style controller).</summary>
    public interface IStyleController
    {
        AppearanceObject Appearance { get; }
        UserLookAndFeel LookAndFeel { get; }
    }
}
