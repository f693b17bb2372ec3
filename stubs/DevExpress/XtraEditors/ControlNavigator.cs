// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
    /// <summary>
    /// A record navigator strip: first / previous / next / last buttons and a "current of count" text.
    /// Subclasses say where the records are (RecordCount, CurrentRecordIndex) and how to move (MoveTo).
    /// </summary>
    public class ControlNavigator : Control
    {
        static readonly string[] glyphs = { "|<", "<", ">", ">|" };
        const int ButtonWidth = 22;

        public ControlNavigator()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
            Height = 22;
            TextStringFormat = "Record {0} of {1}";
        }

        /// <summary>Format of the position text: {0} is the 1-based position, {1} the count.</summary>
        public string TextStringFormat { get; set; }

        protected virtual int RecordCount { get { return 0; } }
        protected virtual int CurrentRecordIndex { get { return -1; } }
        protected virtual void MoveTo(int index) { }

        Rectangle ButtonRect(int i) { return new Rectangle(i * ButtonWidth, 0, ButtonWidth, Height - 1); }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            g.Clear(SystemColors.Control);
            for (int i = 0; i < glyphs.Length; i++)
            {
                Rectangle r = ButtonRect(i);
                ControlPaint.DrawButton(g, r, Enabled ? ButtonState.Normal : ButtonState.Inactive);
                TextRenderer.DrawText(g, glyphs[i], Font, r, SystemColors.ControlText, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            }
            int count = RecordCount, index = CurrentRecordIndex;
            string text = string.Format(TextStringFormat ?? "{0} / {1}", count == 0 ? 0 : index + 1, count);
            var tr = new Rectangle(glyphs.Length * ButtonWidth + 4, 0, Math.Max(0, Width - glyphs.Length * ButtonWidth - 4), Height);
            TextRenderer.DrawText(g, text, Font, tr, SystemColors.ControlText, TextFormatFlags.Left | TextFormatFlags.VerticalCenter);
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            int count = RecordCount, index = CurrentRecordIndex;
            if (count <= 0) return;
            for (int i = 0; i < glyphs.Length; i++)
            {
                if (!ButtonRect(i).Contains(e.Location)) continue;
                int target = i == 0 ? 0 : i == 1 ? Math.Max(0, index - 1) : i == 2 ? Math.Min(count - 1, index + 1) : count - 1;
                if (target != index) MoveTo(target);
                Invalidate();
                return;
            }
        }
    }
}
