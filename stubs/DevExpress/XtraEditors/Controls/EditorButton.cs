// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using System;
using System.Drawing;
using DevExpress.Utils;

namespace DevExpress.XtraEditors.Controls
{
    /// <summary>A button shown inside a ButtonEdit (and its descendants); Kind picks its glyph.</summary>
    public class EditorButton
    {
        public EditorButton() : this(ButtonPredefines.Ellipsis) { }
        public EditorButton(ButtonPredefines kind) { Kind = kind; Caption = string.Empty; Width = -1; Enabled = true; Visible = true; ImageLocation = ImageLocation.MiddleCenter; Appearance = new AppearanceObject(); ToolTip = string.Empty; }
        public EditorButton(ButtonPredefines kind, string caption) : this(kind) { Caption = caption; }
        public EditorButton(ButtonPredefines kind, Image image) : this(kind) { Image = image; }
        public EditorButton(ButtonPredefines kind, string caption, int width, bool enabled, bool visible, bool isLeft, ImageLocation imageLocation, Image image, KeyShortcut shortcut, AppearanceObject appearance, string toolTip, object tag, SuperToolTip superTip, bool enableImageTransparency)
            : this(kind)
        {
            Caption = caption ?? string.Empty; Width = width; Enabled = enabled; Visible = visible; IsLeft = isLeft;
            ImageLocation = imageLocation; Image = image; Shortcut = shortcut; if (appearance != null) Appearance = appearance;
            ToolTip = toolTip ?? string.Empty; Tag = tag; SuperTip = superTip; EnableImageTransparency = enableImageTransparency;
        }

        internal event EventHandler Changed;
        ButtonPredefines kind; string caption; bool enabled, visible; Image image; int width;

        public ButtonPredefines Kind { get { return kind; } set { kind = value; OnChanged(); } }
        public string Caption { get { return caption; } set { caption = value; OnChanged(); } }
        public bool Enabled { get { return enabled; } set { enabled = value; OnChanged(); } }
        public bool Visible { get { return visible; } set { visible = value; OnChanged(); } }
        public Image Image { get { return image; } set { image = value; OnChanged(); } }
        public int Width { get { return width; } set { width = value; OnChanged(); } }
        public bool IsLeft { get; set; }
        public bool IsDefaultButton { get; set; }
        public ImageLocation ImageLocation { get; set; }
        public KeyShortcut Shortcut { get; set; }
        public AppearanceObject Appearance { get; private set; }
        public string ToolTip { get; set; }
        public object Tag { get; set; }
        public SuperToolTip SuperTip { get; set; }
        public bool EnableImageTransparency { get; set; }
        public int Index { get { return Collection == null ? -1 : Collection.IndexOf(this); } }
        public EditorButtonCollection Collection { get; internal set; }

        /// <summary>The text a plain WinForms button shows for this kind of editor button.</summary>
        public string GetGlyphText()
        {
            if (Kind == ButtonPredefines.Glyph) return Image != null ? string.Empty : Caption;
            switch (Kind)
            {
                case ButtonPredefines.Combo: case ButtonPredefines.Down: case ButtonPredefines.DropDown: case ButtonPredefines.SpinDown:
                case ButtonPredefines.Up: case ButtonPredefines.SpinUp: case ButtonPredefines.Left: case ButtonPredefines.SpinLeft:
                case ButtonPredefines.Right: case ButtonPredefines.SpinRight: return string.Empty;
                case ButtonPredefines.Close: case ButtonPredefines.Delete: case ButtonPredefines.Clear: return "\u00D7";
                case ButtonPredefines.Plus: return "+";
                case ButtonPredefines.Minus: return "-";
                case ButtonPredefines.OK: return "OK";
                case ButtonPredefines.Search: return "?";
                case ButtonPredefines.Redo: return "\u21B7";
                case ButtonPredefines.Undo: return "\u21B6";
                default: return "...";
            }
        }

        /// <summary>Draws the arrow of arrow kinds (Combo, Up, Down, Left, Right...) centered in r.</summary>
        public void DrawArrow(Graphics g, Rectangle r, bool enabled)
        {
            int cx = r.X + r.Width / 2, cy = r.Y + r.Height / 2, d = Math.Max(2, Math.Min(4, Math.Min(r.Width, r.Height) / 4));
            Point[] pts;
            switch (Kind)
            {
                case ButtonPredefines.Combo: case ButtonPredefines.Down: case ButtonPredefines.DropDown: case ButtonPredefines.SpinDown:
                    pts = new[] { new Point(cx - d, cy - d / 2), new Point(cx + d + 1, cy - d / 2), new Point(cx, cy + d / 2 + 1) }; break;
                case ButtonPredefines.Up: case ButtonPredefines.SpinUp:
                    pts = new[] { new Point(cx - d, cy + d / 2), new Point(cx + d + 1, cy + d / 2), new Point(cx, cy - d / 2 - 1) }; break;
                case ButtonPredefines.Left: case ButtonPredefines.SpinLeft:
                    pts = new[] { new Point(cx + d / 2, cy - d), new Point(cx + d / 2, cy + d + 1), new Point(cx - d / 2 - 1, cy) }; break;
                case ButtonPredefines.Right: case ButtonPredefines.SpinRight:
                    pts = new[] { new Point(cx - d / 2, cy - d), new Point(cx - d / 2, cy + d + 1), new Point(cx + d / 2 + 1, cy) }; break;
                default: return;
            }
            g.FillPolygon(enabled ? Brushes.Black : Brushes.Gray, pts);
        }

        void OnChanged() { var h = Changed; if (h != null) h(this, EventArgs.Empty); }
    }
}
