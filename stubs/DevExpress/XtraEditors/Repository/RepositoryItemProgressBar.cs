// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using System;
using System.Drawing;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;

namespace DevExpress.XtraEditors.Repository
{
    /// <summary>Settings of a ProgressBarControl; in grid cells the value is drawn as a bar.</summary>
    public class RepositoryItemProgressBar : RepositoryItem
    {
        int minimum, maximum = 100, step = 10;
        public override string EditorTypeName { get { return "ProgressBarControl"; } }
        public int Minimum { get { return minimum; } set { minimum = value; OnPropertiesChanged(); } }
        public int Maximum { get { return maximum; } set { maximum = value; OnPropertiesChanged(); } }
        public int Step { get { return step; } set { step = value; } }
        public bool ShowTitle { get; set; }
        public bool PercentView { get; set; } = true;
        public ProgressViewStyle ProgressViewStyle { get; set; }
        public Color StartColor { get; set; }
        public Color EndColor { get; set; }
        public bool FlowAnimationEnabled { get; set; }

        /// <summary>A value as a position inside Minimum..Maximum.</summary>
        public int ToPosition(object value)
        {
            int v;
            try { v = IsNullValue(value) ? minimum : Convert.ToInt32(value); } catch (FormatException) { v = minimum; } catch (InvalidCastException) { v = minimum; } catch (OverflowException) { v = maximum; }
            return Math.Max(minimum, Math.Min(maximum, v));
        }

        public override string GetDisplayText(FormatInfo format, object editValue)
        {
            int p = ToPosition(editValue);
            return PercentView && maximum > minimum ? (100 * (p - minimum) / (maximum - minimum)) + "%" : p.ToString();
        }

        public override void DrawCellValue(GraphicsCache cache, Rectangle bounds, object value, AppearanceObject cellAppearance)
        {
            var r = Rectangle.Inflate(bounds, -2, -2);
            if (r.Width <= 0 || r.Height <= 0) return;
            int p = ToPosition(value);
            int w = maximum > minimum ? r.Width * (p - minimum) / (maximum - minimum) : 0;
            cache.FillRectangle(StartColor.IsEmpty ? SystemColors.Highlight : StartColor, new Rectangle(r.X, r.Y, w, r.Height));
            cache.DrawRectangle(cache.GetPen(SystemColors.ControlDark), r);
            if (ShowTitle) (cellAppearance ?? Appearance).DrawString(cache, GetDisplayText(value), r, new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center });
        }

        protected override BaseEdit CreateEditorCore() { return new ProgressBarControl(); }
    }
}
