// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using DevExpress.Utils.Drawing;

namespace DevExpress.Utils
{
    /// <summary>Colors, font and text layout of one element; setting a value also switches on its Use* option.</summary>
    public class AppearanceObject : ICloneable, IDisposable
    {
        Color backColor = Color.Empty, backColor2 = Color.Empty, foreColor = Color.Empty, borderColor = Color.Empty;
        Font font;
        Image image;
        readonly TextOptions textOptions = new TextOptions();
        readonly AppearanceOptions options = new AppearanceOptions();

        public AppearanceObject() { }
        public AppearanceObject(AppearanceObject source) { Assign(source); }

        public event EventHandler Changed;

        public string Name { get; set; }
        public Color BackColor { get { return backColor; } set { backColor = value; options.UseBackColor = true; OnChanged(); } }
        public Color BackColor2 { get { return backColor2; } set { backColor2 = value; OnChanged(); } }
        public Color ForeColor { get { return foreColor; } set { foreColor = value; options.UseForeColor = true; OnChanged(); } }
        public Color BorderColor { get { return borderColor; } set { borderColor = value; options.UseBorderColor = true; OnChanged(); } }
        public Font Font { get { return font ?? System.Windows.Forms.Control.DefaultFont; } set { font = value; options.UseFont = value != null; OnChanged(); } }
        public Image Image { get { return image; } set { image = value; options.UseImage = value != null; OnChanged(); } }
        public LinearGradientMode GradientMode { get; set; }
        public TextOptions TextOptions { get { return textOptions; } }
        public AppearanceOptions Options { get { return options; } }
        public HorzAlignment HAlignment { get { return textOptions.HAlignment; } set { textOptions.HAlignment = value; options.UseTextOptions = true; OnChanged(); } }

        protected void OnChanged() { var h = Changed; if (h != null) h(this, EventArgs.Empty); }

        public virtual void Assign(AppearanceObject source)
        {
            if (source == null) return;
            backColor = source.backColor; backColor2 = source.backColor2; foreColor = source.foreColor;
            borderColor = source.borderColor; font = source.font; image = source.image; GradientMode = source.GradientMode;
            textOptions.Assign(source.textOptions); options.Assign(source.options);
            OnChanged();
        }

        public virtual void Reset()
        {
            backColor = backColor2 = foreColor = borderColor = Color.Empty; font = null; image = null;
            textOptions.Reset(); options.Reset();
            OnChanged();
        }

        public virtual object Clone() { return new AppearanceObject(this); }
        public void Dispose() { }

        public Color GetBackColor() { return backColor; }
        public Color GetForeColor() { return foreColor.IsEmpty ? SystemColors.ControlText : foreColor; }
        public Font GetFont() { return Font; }
        public StringFormat GetStringFormat() { return textOptions.GetStringFormat(); }
        public StringFormat GetStringFormat(TextOptions defaultOptions) { return options.UseTextOptions || defaultOptions == null ? textOptions.GetStringFormat() : defaultOptions.GetStringFormat(); }

        public Brush GetBackBrush(GraphicsCache cache, Rectangle bounds)
        {
            if (!backColor2.IsEmpty && bounds.Width > 0 && bounds.Height > 0)
                return new LinearGradientBrush(bounds, backColor, backColor2, GradientMode);
            return cache.GetSolidBrush(backColor);
        }

        public void FillRectangle(GraphicsCache cache, Rectangle bounds)
        {
            if (backColor.IsEmpty) return;
            cache.Graphics.FillRectangle(GetBackBrush(cache, bounds), bounds);
        }

        public void DrawBackground(GraphicsCache cache, Rectangle bounds) { FillRectangle(cache, bounds); }
        public void DrawBackground(Graphics g, GraphicsCache cache, Rectangle bounds) { FillRectangle(cache, bounds); }

        public void DrawString(GraphicsCache cache, string text, Rectangle bounds) { DrawString(cache, text, bounds, GetStringFormat()); }
        public void DrawString(GraphicsCache cache, string text, Rectangle bounds, StringFormat format)
        {
            cache.Graphics.DrawString(text ?? string.Empty, Font, cache.GetSolidBrush(GetForeColor()), bounds, format);
        }
        public void DrawString(GraphicsCache cache, string text, Rectangle bounds, Brush foreBrush)
        {
            cache.Graphics.DrawString(text ?? string.Empty, Font, foreBrush, bounds, GetStringFormat());
        }

        public SizeF CalcTextSize(Graphics g, string text, int width)
        {
            return g.MeasureString(text ?? string.Empty, Font, width <= 0 ? int.MaxValue : width, GetStringFormat());
        }
        public SizeF CalcTextSize(GraphicsCache cache, string text, int width) { return CalcTextSize(cache.Graphics, text, width); }
    }
}
