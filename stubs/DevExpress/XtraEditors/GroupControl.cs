// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraEditors
{
    /// <summary>A PanelControl with a caption bar (Text) at the top; children are laid out below it.</summary>
    public class GroupControl : PanelControl
    {
        readonly AppearanceObject appearanceCaption = new AppearanceObject();
        bool showCaption = true;

        public GroupControl()
        {
            appearanceCaption.Changed += delegate { PerformLayout(); Invalidate(); };
        }

        public AppearanceObject AppearanceCaption { get { return appearanceCaption; } }
        public Image CaptionImage { get; set; }
        public Locations CaptionLocation { get; set; }
        public bool ShowCaption { get { return showCaption; } set { showCaption = value; PerformLayout(); Invalidate(); } }

        [Browsable(true), EditorBrowsable(EditorBrowsableState.Always)]
        public override string Text { get { return base.Text; } set { base.Text = value; Invalidate(); } }

        Font CaptionFont { get { return appearanceCaption.Options.UseFont ? appearanceCaption.Font : Font; } }
        protected int CaptionHeight { get { return showCaption ? CaptionFont.Height + 8 : 0; } }

        public override Rectangle DisplayRectangle
        {
            get
            {
                var r = base.DisplayRectangle;
                int h = CaptionHeight;
                return new Rectangle(r.X, r.Y + h, r.Width, Math.Max(0, r.Height - h));
            }
        }

        protected override void OnTextChanged(EventArgs e) { base.OnTextChanged(e); Invalidate(); }
        protected override void OnFontChanged(EventArgs e) { base.OnFontChanged(e); PerformLayout(); }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (!showCaption) return;
            var r = new Rectangle(1, 1, Math.Max(0, Width - 2), CaptionHeight - 1);
            var back = appearanceCaption.Options.UseBackColor && !appearanceCaption.BackColor.IsEmpty ? appearanceCaption.BackColor : SystemColors.ControlLight;
            using (var b = new SolidBrush(back)) e.Graphics.FillRectangle(b, r);
            e.Graphics.DrawLine(SystemPens.ControlDark, 0, CaptionHeight, Width, CaptionHeight);
            var text = r; text.Inflate(-4, 0);
            if (CaptionImage != null) { e.Graphics.DrawImage(CaptionImage, text.X, r.Y + (r.Height - CaptionImage.Height) / 2); text.X += CaptionImage.Width + 4; text.Width -= CaptionImage.Width + 4; }
            var fore = appearanceCaption.Options.UseForeColor && !appearanceCaption.ForeColor.IsEmpty ? appearanceCaption.ForeColor : ForeColor;
            var h = appearanceCaption.TextOptions.HAlignment;
            var flags = TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | (h == HorzAlignment.Center ? TextFormatFlags.HorizontalCenter : h == HorzAlignment.Far ? TextFormatFlags.Right : TextFormatFlags.Left);
            TextRenderer.DrawText(e.Graphics, Text, CaptionFont, text, fore, flags);
        }
    }
}
