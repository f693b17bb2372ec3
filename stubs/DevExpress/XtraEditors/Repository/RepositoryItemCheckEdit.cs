// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository
{
    /// <summary>
    /// Settings of a CheckEdit: the edit values standing for checked/unchecked/grayed, caption, check style and
    /// radio group. CheckStateFromValue/ValueFromCheckState convert between cell values and check states.
    /// </summary>
    public class RepositoryItemCheckEdit : RepositoryItem
    {
        object valueChecked = true, valueUnchecked = false, valueGrayed;
        string caption = string.Empty;
        CheckStyles checkStyle = CheckStyles.Standard;
        bool allowGrayed;
        int radioGroupIndex = -1;
        HorzAlignment glyphAlignment = HorzAlignment.Default;

        public event EventHandler CheckedChanged;
        public event EventHandler CheckStateChanged;

        public override string EditorTypeName { get { return "CheckEdit"; } }
        public object ValueChecked { get { return valueChecked; } set { valueChecked = value; OnPropertiesChanged(); } }
        public object ValueUnchecked { get { return valueUnchecked; } set { valueUnchecked = value; OnPropertiesChanged(); } }
        public object ValueGrayed { get { return valueGrayed; } set { valueGrayed = value; OnPropertiesChanged(); } }
        public string Caption { get { return caption; } set { caption = value ?? string.Empty; OnPropertiesChanged(); } }
        public CheckStyles CheckStyle { get { return checkStyle; } set { checkStyle = value; OnPropertiesChanged(); } }
        public bool AllowGrayed { get { return allowGrayed; } set { allowGrayed = value; OnPropertiesChanged(); } }
        public int RadioGroupIndex { get { return radioGroupIndex; } set { radioGroupIndex = value; OnPropertiesChanged(); } }
        public HorzAlignment GlyphAlignment { get { return glyphAlignment; } set { glyphAlignment = value; OnPropertiesChanged(); } }
        public NullStyle NullStyle { get; set; } = NullStyle.Grayed;
        public Image PictureChecked { get; set; }
        public Image PictureUnchecked { get; set; }
        public Image PictureGrayed { get; set; }
        public bool FullFocusRect { get; set; }
        public int ImageIndexChecked { get; set; } = -1;
        public int ImageIndexUnchecked { get; set; } = -1;

        public override void Assign(RepositoryItem item)
        {
            BeginUpdate();
            base.Assign(item);
            var c = item as RepositoryItemCheckEdit;
            if (c != null)
            {
                valueChecked = c.valueChecked; valueUnchecked = c.valueUnchecked; valueGrayed = c.valueGrayed; caption = c.caption;
                checkStyle = c.checkStyle; allowGrayed = c.allowGrayed; radioGroupIndex = c.radioGroupIndex; glyphAlignment = c.glyphAlignment; NullStyle = c.NullStyle;
            }
            EndUpdate();
        }

        protected override BaseEdit CreateEditorCore() { return new CheckEdit(); }
        public override DevExpress.XtraEditors.ViewInfo.BaseEditViewInfo CreateViewInfo() { return new DevExpress.XtraEditors.ViewInfo.CheckEditViewInfo(this); }
        public override DevExpress.XtraEditors.Drawing.BaseEditPainter CreatePainter() { return new DevExpress.XtraEditors.Drawing.CheckEditPainter(); }

        static bool Same(object a, object b)
        {
            if (Equals(a, b)) return true;
            if (a == null || b == null || a is DBNull || b is DBNull) return false;
            return string.Equals(Convert.ToString(a), Convert.ToString(b), StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>The check state an edit value stands for.</summary>
        public CheckState CheckStateFromValue(object value)
        {
            if (Same(value, valueChecked)) return CheckState.Checked;
            if (Same(value, valueUnchecked)) return CheckState.Unchecked;
            if (Same(value, valueGrayed) || IsNullValue(value)) return allowGrayed || NullStyle == NullStyle.Grayed ? (allowGrayed ? CheckState.Indeterminate : CheckState.Unchecked) : CheckState.Unchecked;
            return allowGrayed ? CheckState.Indeterminate : CheckState.Unchecked;
        }

        /// <summary>The edit value standing for a check state.</summary>
        public object ValueFromCheckState(CheckState state)
        {
            return state == CheckState.Checked ? valueChecked : state == CheckState.Unchecked ? valueUnchecked : valueGrayed;
        }

        /// <summary>The state a click turns a state into.</summary>
        public CheckState NextCheckState(CheckState state)
        {
            if (state == CheckState.Unchecked) return CheckState.Checked;
            if (state == CheckState.Checked) return allowGrayed ? CheckState.Indeterminate : CheckState.Unchecked;
            return CheckState.Unchecked;
        }

        public override string GetDisplayText(FormatInfo format, object editValue)
        {
            var s = CheckStateFromValue(editValue);
            return caption.Length > 0 ? caption : s == CheckState.Checked ? "Checked" : s == CheckState.Unchecked ? "Unchecked" : "Indeterminate";
        }

        /// <summary>Draws the check box of a value in a cell (placed by GlyphAlignment, centered by default).</summary>
        public override void DrawCellValue(GraphicsCache cache, Rectangle bounds, object value, AppearanceObject cellAppearance)
        {
            var state = CheckStateFromValue(value);
            int size = Math.Min(13, Math.Min(bounds.Width, bounds.Height));
            if (size <= 0) return;
            int x = glyphAlignment == HorzAlignment.Near || (caption.Length > 0 && glyphAlignment == HorzAlignment.Default) ? bounds.X + 2 : glyphAlignment == HorzAlignment.Far ? bounds.Right - size - 2 : bounds.X + (bounds.Width - size) / 2;
            var r = new Rectangle(x, bounds.Y + (bounds.Height - size) / 2, size, size);
            var bs = checkStyle == CheckStyles.Radio ? ButtonState.Normal : state == CheckState.Checked ? ButtonState.Checked : state == CheckState.Indeterminate ? ButtonState.Checked | ButtonState.Inactive : ButtonState.Normal;
            if (ReadOnly) bs |= ButtonState.Flat;
            if (checkStyle == CheckStyles.Radio) ControlPaint.DrawRadioButton(cache.Graphics, r, state == CheckState.Checked ? ButtonState.Checked : ButtonState.Normal);
            else ControlPaint.DrawCheckBox(cache.Graphics, r, bs);
            if (caption.Length > 0 && glyphAlignment != HorzAlignment.Far)
                TextRenderer.DrawText(cache.Graphics, caption, cellAppearance != null && cellAppearance.Font != null ? cellAppearance.Font : Control.DefaultFont, new Rectangle(r.Right + 3, bounds.Y, Math.Max(0, bounds.Right - r.Right - 3), bounds.Height), Color.Black, TextFormatFlags.VerticalCenter | TextFormatFlags.Left);
        }

        internal void RaiseCheckedChanged(object sender, EventArgs e) { var h = CheckedChanged; if (h != null) h(sender, e); }
        internal void RaiseCheckStateChanged(object sender, EventArgs e) { var h = CheckStateChanged; if (h != null) h(sender, e); }
    }
}
