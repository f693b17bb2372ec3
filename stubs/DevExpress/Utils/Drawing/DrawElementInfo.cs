// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using System.Collections.ObjectModel;

namespace DevExpress.Utils.Drawing
{
    /// <summary>One element drawn inside another (painter + its info).</summary>
    public class DrawElementInfo
    {
        public DrawElementInfo() { Visible = true; }
        public DrawElementInfo(ObjectPainter painter, ObjectInfoArgs info) : this() { ElementPainter = painter; ElementInfo = info; }
        public ObjectPainter ElementPainter { get; set; }
        public ObjectInfoArgs ElementInfo { get; set; }
        public bool Visible { get; set; }
    }
}
