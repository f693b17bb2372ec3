// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using System.Drawing;

namespace DevExpress.Utils.Drawing
{
    /// <summary>Draws an ObjectInfoArgs: background and caption from its appearance, then its inner elements.</summary>
    public class ObjectPainter
    {
        public virtual void DrawObject(ObjectInfoArgs e)
        {
            if (e == null || e.Cache == null) return;
            var s = e as StyleObjectInfoArgs;
            if (s != null)
            {
                s.Appearance.FillRectangle(e.Cache, e.Bounds);
                var h = e as HeaderObjectInfoArgs;
                if (h != null)
                {
                    ControlPaint.DrawBorder(e.Graphics, e.Bounds);
                    var r = h.CaptionRect.IsEmpty ? e.Bounds : h.CaptionRect;
                    s.Appearance.DrawString(e.Cache, h.Caption, r);
                    foreach (DrawElementInfo el in h.InnerElements)
                        if (el.Visible && el.ElementPainter != null && el.ElementInfo != null)
                        {
                            if (el.ElementInfo.Cache == null) el.ElementInfo.Cache = e.Cache;
                            el.ElementPainter.DrawObject(el.ElementInfo);
                        }
                }
                var i = e as IndicatorObjectInfoArgs;
                if (i != null)
                {
                    ControlPaint.DrawBorder(e.Graphics, e.Bounds);
                    if (!string.IsNullOrEmpty(i.DisplayText)) s.Appearance.DrawString(e.Cache, i.DisplayText, e.Bounds);
                }
            }
        }

        public virtual Rectangle CalcObjectMinBounds(ObjectInfoArgs e) { return new Rectangle(e.Bounds.Location, new Size(16, 16)); }

        static class ControlPaint
        {
            public static void DrawBorder(Graphics g, Rectangle r)
            {
                if (g == null || r.Width <= 0 || r.Height <= 0) return;
                System.Windows.Forms.ControlPaint.DrawBorder3D(g, r, System.Windows.Forms.Border3DStyle.Etched);
            }
        }
    }
}
