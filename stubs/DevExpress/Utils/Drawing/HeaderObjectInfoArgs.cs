// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using System.Drawing;

namespace DevExpress.Utils.Drawing
{
    /// <summary>A column/band header: caption plus the inner elements (sort glyph, filter button...) drawn on it.</summary>
    public class HeaderObjectInfoArgs : StyleObjectInfoArgs
    {
        readonly DrawElementInfoCollection innerElements = new DrawElementInfoCollection();
        public string Caption { get; set; }
        public Rectangle CaptionRect { get; set; }
        public bool IsTopMost { get; set; }
        public DrawElementInfoCollection InnerElements { get { return innerElements; } }
    }
}
