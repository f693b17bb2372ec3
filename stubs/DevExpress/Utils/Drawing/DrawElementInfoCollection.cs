// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using System.Collections.ObjectModel;

namespace DevExpress.Utils.Drawing
{
    public class DrawElementInfoCollection : Collection<DrawElementInfo> { }
}
