// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors
{
    /// <summary>A WinForms Panel with Appearance colors and a border painted by BorderStyles (Default = a thin line).</summary>
    public class PanelControl : Panel, ISupportInitialize
    {
        readonly AppearanceObject appearance = new AppearanceObject();
        BorderStyles borderStyle = BorderStyles.Default;

        public PanelControl()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
            appearance.Changed += delegate { ApplyAppearance(); };
        }

        public AppearanceObject Appearance { get { return appearance; } }
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel(null);
        public Image ContentImage { get { return BackgroundImage; } set { BackgroundImage = value; } }
        public ContentAlignment ContentImageAlignment { get; set; }
        public bool AllowTouchScroll { get; set; }
        public bool UseDisabledStatePainter { get; set; } = true;

        public new BorderStyles BorderStyle
        {
            get { return borderStyle; }
            set { borderStyle = value; PerformLayout(); Invalidate(); }
        }

        /// <summary>Width of the painted border (0 for NoBorder).</summary>
        protected int BorderWidth { get { return borderStyle == BorderStyles.NoBorder ? 0 : borderStyle == BorderStyles.Style3D ? 2 : 1; } }

        public override Rectangle DisplayRectangle
        {
            get
            {
                var r = base.DisplayRectangle;
                int b = BorderWidth;
                return new Rectangle(r.X + b, r.Y + b, Math.Max(0, r.Width - 2 * b), Math.Max(0, r.Height - 2 * b));
            }
        }

        protected virtual void ApplyAppearance()
        {
            if (appearance.Options.UseBackColor && !appearance.BackColor.IsEmpty) ColorHelper.SetBackColor(this, appearance.BackColor);
            if (appearance.Options.UseForeColor && !appearance.ForeColor.IsEmpty && appearance.ForeColor.A != 0) ForeColor = appearance.ForeColor; // a see-through text color would hide the children's text (it is inherited)
            if (appearance.Options.UseFont) Font = appearance.Font;
            Invalidate();
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            base.OnPaintBackground(e);
            if (!appearance.BackColor2.IsEmpty && appearance.Options.UseBackColor && Width > 0 && Height > 0)
                using (var b = new System.Drawing.Drawing2D.LinearGradientBrush(ClientRectangle, appearance.BackColor, appearance.BackColor2, appearance.GradientMode))
                    e.Graphics.FillRectangle(b, ClientRectangle);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            DrawBorder(e.Graphics, ClientRectangle);
        }

        protected void DrawBorder(Graphics g, Rectangle r)
        {
            if (r.Width <= 0 || r.Height <= 0) return;
            switch (borderStyle)
            {
                case BorderStyles.NoBorder: return;
                case BorderStyles.Style3D: ControlPaint.DrawBorder3D(g, r, Border3DStyle.Sunken); return;
                default:
                    var color = appearance.Options.UseBorderColor && !appearance.BorderColor.IsEmpty ? appearance.BorderColor : SystemColors.ControlDark;
                    using (var p = new Pen(color)) g.DrawRectangle(p, r.X, r.Y, r.Width - 1, r.Height - 1);
                    return;
            }
        }

        public void BeginInit() { }
        public void EndInit() { }
    }
}
