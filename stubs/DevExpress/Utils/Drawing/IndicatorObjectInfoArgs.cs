// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using System.Drawing;

namespace DevExpress.Utils.Drawing
{
    /// <summary>A row indicator cell (or the indicator's header/band corner).</summary>
    public class IndicatorObjectInfoArgs : StyleObjectInfoArgs
    {
        public IndicatorObjectInfoArgs() { ImageIndex = -1; }
        public string DisplayText { get; set; }
        public int ImageIndex { get; set; }
        public IndicatorKind Kind { get; set; }
        public bool IsRowIndicator { get { return Kind == IndicatorKind.Row; } }
        public bool IsTopMost { get; set; }
        public object ImageCollection { get; set; }
    }
}
