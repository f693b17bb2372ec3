// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils.Drawing
{
    /// <summary>A Graphics with cached brushes and pens, handed to custom-draw handlers.</summary>
    public class GraphicsCache : IDisposable
    {
        readonly Dictionary<Color, SolidBrush> brushes = new Dictionary<Color, SolidBrush>();
        readonly Dictionary<Color, Pen> pens = new Dictionary<Color, Pen>();

        public GraphicsCache(Graphics g) { Graphics = g; }
        public GraphicsCache(PaintEventArgs e) : this(e.Graphics) { PaintArgs = e; }

        public Graphics Graphics { get; private set; }
        public PaintEventArgs PaintArgs { get; private set; }

        public Brush GetSolidBrush(Color color)
        {
            SolidBrush b;
            if (!brushes.TryGetValue(color, out b)) brushes[color] = b = new SolidBrush(color);
            return b;
        }

        public Pen GetPen(Color color)
        {
            Pen p;
            if (!pens.TryGetValue(color, out p)) pens[color] = p = new Pen(color);
            return p;
        }

        public Pen GetPen(Color color, int width) { return width == 1 ? GetPen(color) : new Pen(color, width); }

        public void FillRectangle(Brush brush, Rectangle r) { Graphics.FillRectangle(brush, r); }
        public void FillRectangle(Color color, Rectangle r) { Graphics.FillRectangle(GetSolidBrush(color), r); }
        public void DrawRectangle(Pen pen, Rectangle r) { Graphics.DrawRectangle(pen, r); }
        public void DrawLine(Pen pen, Point a, Point b) { Graphics.DrawLine(pen, a, b); }
        public void DrawString(string text, Font font, Brush brush, Rectangle r, StringFormat format) { Graphics.DrawString(text ?? string.Empty, font, brush, r, format); }
        public void DrawString(string text, Font font, Brush brush, RectangleF r, StringFormat format) { Graphics.DrawString(text ?? string.Empty, font, brush, r, format); }
        public void DrawImage(Image image, Rectangle r) { if (image != null) Graphics.DrawImage(image, r); }
        public SizeF CalcTextSize(string text, Font font, StringFormat format, int maxWidth) { return Graphics.MeasureString(text ?? string.Empty, font, maxWidth, format); }

        public void Dispose()
        {
            foreach (var b in brushes.Values) b.Dispose();
            foreach (var p in pens.Values) p.Dispose();
            brushes.Clear(); pens.Clear();
        }
    }
}
