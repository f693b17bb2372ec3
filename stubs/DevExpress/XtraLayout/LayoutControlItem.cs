// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraLayout
{
    /// <summary>A control placed by the layout, with its caption (Text) at its left when TextVisible.</summary>
    public class LayoutControlItem : BaseLayoutItem
    {
        Control control;
        Label caption;

        public LayoutControlItem() { TextToControlDistance = 5; }
        public LayoutControlItem(LayoutControl layoutControl, Control control) : this() { Control = control; if (layoutControl != null) layoutControl.Root.Items.Add(this); }

        public Control Control
        {
            get { return control; }
            set { control = value; OnChanged(); }
        }
        public int TextToControlDistance { get; set; }
        public SizeConstraintsType SizeConstraintsType { get; set; }
        public Size MinSize { get; set; }
        public Size MaxSize { get; set; }
        public Size TextSize { get; set; }
        public bool TrimClientAreaToControl { get; set; }
        public bool ContentVisible { get; set; } = true;

        internal override int PreferredHeight
        {
            get
            {
                if (control == null) return 0;
                if (MaxSize.Height > 0) return MaxSize.Height + Padding.Height;
                return 0;
            }
        }

        internal override void Arrange(Rectangle r)
        {
            if (control == null) return;
            var owner = Owner;
            r = new Rectangle(r.X + Padding.Left, r.Y + Padding.Top, Math.Max(0, r.Width - Padding.Width), Math.Max(0, r.Height - Padding.Height));
            if (TextVisible && Text.Length > 0 && owner != null)
            {
                if (caption == null) { caption = new Label { AutoSize = false, TextAlign = ContentAlignment.MiddleLeft, BackColor = Color.Transparent }; owner.Controls.Add(caption); }
                caption.Text = Text;
                int w = TextSize.Width > 0 ? TextSize.Width : TextRenderer.MeasureText(Text, owner.Font).Width + 2;
                caption.Bounds = new Rectangle(r.X, r.Y, w, Math.Min(r.Height, control.Height > 0 ? control.Height : r.Height));
                caption.Visible = IsVisible;
                r.X += w + TextToControlDistance; r.Width -= w + TextToControlDistance;
            }
            else if (caption != null) caption.Visible = false;
            if (owner != null && control.Parent != owner) owner.Controls.Add(control);
            control.Visible = IsVisible && ContentVisible;
            control.Bounds = new Rectangle(r.X, r.Y, Math.Max(0, r.Width), Math.Max(0, r.Height));
        }
    }
}
