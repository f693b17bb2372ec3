// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
    /// <summary>The month view dropped down by a DateEdit: arrows change the month, a click on a day picks it.</summary>
    internal class DateEditCalendar : Control
    {
        DateTime month, selected;
        DateTime minDate = DateTime.MinValue, maxDate = DateTime.MaxValue;
        const int Cols = 7, Rows = 6;

        public DateEditCalendar()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
            BackColor = SystemColors.Window;
            Size = new Size(Cols * 26 + 4, 24 + 18 + Rows * 20 + 22);
            SetDate(DateTime.Today);
        }

        public event EventHandler DateSelected;
        public DateTime SelectionStart { get { return selected; } }
        public bool ShowToday { get; set; } = true;

        public void SetRange(DateTime min, DateTime max) { minDate = min; maxDate = max; }
        public void SetDate(DateTime d) { selected = d.Date; month = new DateTime(d.Year, d.Month, 1); Invalidate(); }

        int CellW { get { return (Width - 4) / Cols; } }
        DateTime FirstShown { get { int offset = ((int)month.DayOfWeek - (int)CultureInfo.CurrentCulture.DateTimeFormat.FirstDayOfWeek + 7) % 7; return month.AddDays(-offset); } }
        Rectangle DayRect(int i) { return new Rectangle(2 + (i % Cols) * CellW, 24 + 18 + (i / Cols) * 20, CellW, 20); }

        protected override void OnPaint(PaintEventArgs e)
        {
            var g = e.Graphics;
            var header = new Rectangle(0, 0, Width, 22);
            g.FillRectangle(SystemBrushes.ActiveCaption, header);
            TextRenderer.DrawText(g, month.ToString("yyyy-MM"), Font, header, SystemColors.ActiveCaptionText, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            TextRenderer.DrawText(g, "<", Font, new Rectangle(0, 0, 22, 22), SystemColors.ActiveCaptionText, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            TextRenderer.DrawText(g, ">", Font, new Rectangle(Width - 22, 0, 22, 22), SystemColors.ActiveCaptionText, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            var names = CultureInfo.CurrentCulture.DateTimeFormat.ShortestDayNames;
            int first = (int)CultureInfo.CurrentCulture.DateTimeFormat.FirstDayOfWeek;
            for (int c = 0; c < Cols; c++)
                TextRenderer.DrawText(g, names[(first + c) % 7], Font, new Rectangle(2 + c * CellW, 24, CellW, 18), SystemColors.GrayText, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            var day = FirstShown;
            for (int i = 0; i < Cols * Rows; i++, day = day.AddDays(1))
            {
                var r = DayRect(i);
                bool sel = day == selected, inMonth = day.Month == month.Month, allowed = day >= minDate && day <= maxDate;
                if (sel) g.FillRectangle(SystemBrushes.Highlight, r);
                if (day == DateTime.Today && ShowToday) g.DrawRectangle(Pens.Red, r.X, r.Y, r.Width - 1, r.Height - 1);
                var color = sel ? SystemColors.HighlightText : !allowed || !inMonth ? SystemColors.GrayText : ForeColor;
                TextRenderer.DrawText(g, day.Day.ToString(), Font, r, color, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            }
            var foot = new Rectangle(0, Height - 20, Width, 20);
            if (ShowToday) TextRenderer.DrawText(g, DateTime.Today.ToString("d"), Font, foot, ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Y < 22)
            {
                if (e.X < 22) { month = month.AddMonths(-1); Invalidate(); }
                else if (e.X > Width - 22) { month = month.AddMonths(1); Invalidate(); }
                return;
            }
            if (e.Y >= Height - 20 && ShowToday) { Pick(DateTime.Today); return; }
            var day = FirstShown;
            for (int i = 0; i < Cols * Rows; i++, day = day.AddDays(1))
                if (DayRect(i).Contains(e.Location)) { Pick(day); return; }
        }

        void Pick(DateTime day)
        {
            if (day < minDate || day > maxDate) return;
            SetDate(day);
            var h = DateSelected; if (h != null) h(this, EventArgs.Empty);
        }
    }
}
