// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using DevExpress.Utils;

namespace DevExpress.XtraTab
{
    /// <summary>The appearances of a tab page: PageClient colors the page itself, Header its tab.</summary>
    public class PageAppearance
    {
        public AppearanceObject PageClient { get; } = new AppearanceObject();
        public AppearanceObject Header { get; } = new AppearanceObject();
        public AppearanceObject HeaderActive { get; } = new AppearanceObject();
    }
}
