// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using System.Drawing;

namespace DevExpress.Utils.Drawing
{
    /// <summary>Draws the sort triangle of a header: ascending points up, descending down (State Pressed = descending).</summary>
    public class SortedShapeObjectPainter : ObjectPainter
    {
        public override void DrawObject(ObjectInfoArgs e)
        {
            if (e == null || e.Graphics == null || e.Bounds.Width <= 0 || e.Bounds.Height <= 0) return;
            var r = e.Bounds;
            int cx = r.X + r.Width / 2, cy = r.Y + r.Height / 2, d = System.Math.Min(4, System.Math.Min(r.Width, r.Height) / 2);
            var pts = (e.State & ObjectState.Pressed) != 0
                ? new[] { new Point(cx - d, cy - d / 2), new Point(cx + d, cy - d / 2), new Point(cx, cy + d / 2) }
                : new[] { new Point(cx - d, cy + d / 2), new Point(cx + d, cy + d / 2), new Point(cx, cy - d / 2) };
            e.Graphics.FillPolygon(Brushes.DimGray, pts);
        }
    }
}
