// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using System.Drawing;

namespace DevExpress.Utils.Drawing
{
    public class IndicatorObjectPainter : ObjectPainter { }
}
