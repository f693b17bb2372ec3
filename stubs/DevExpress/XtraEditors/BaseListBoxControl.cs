// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors
{
    /// <summary>
    /// A WinForms ListBox drawn by itself: each item gets Appearance colors (selection in highlight colors),
    /// DrawItem may change the look of one item, HotTrackItems selects the item under the mouse,
    /// MouseClick comes for a right-button release over the list too (a WinForms ListBox raises it for the left only).
    /// </summary>
    public class BaseListBoxControl : ListBox
    {
        readonly AppearanceObject appearance = new AppearanceObject();
        BorderStyles borderStyle = BorderStyles.Default;

        public BaseListBoxControl()
        {
            DrawMode = DrawMode.OwnerDrawFixed;
            IntegralHeight = false;
            ItemHeight = Math.Max(ItemHeight, Font.Height + 4);
            appearance.Changed += delegate
            {
                if (appearance.Options.UseBackColor && !appearance.BackColor.IsEmpty) ColorHelper.SetBackColor(this, appearance.BackColor);
                if (appearance.Options.UseForeColor && !appearance.ForeColor.IsEmpty) ForeColor = appearance.ForeColor;
                if (appearance.Options.UseFont) Font = appearance.Font;
                Invalidate();
            };
        }

        public new event ListBoxDrawItemEventHandler DrawItem;

        public AppearanceObject Appearance { get { return appearance; } }
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel(null);
        public bool HotTrackItems { get; set; }
        public HotTrackSelectMode HotTrackSelectMode { get; set; }
        public bool ShowToolTips { get; set; }
        public int HorzScrollStep { get; set; }
        public bool AllowHtmlDraw { get; set; }
        public int ItemCount { get { return Items.Count; } }
        public new BorderStyles BorderStyle
        {
            get { return borderStyle; }
            set { borderStyle = value; base.BorderStyle = value == BorderStyles.NoBorder ? System.Windows.Forms.BorderStyle.None : value == BorderStyles.Style3D ? System.Windows.Forms.BorderStyle.Fixed3D : System.Windows.Forms.BorderStyle.FixedSingle; }
        }

        /// <summary>The shown text of the item at index.</summary>
        public string GetItemText(int index) { return index < 0 || index >= Items.Count ? string.Empty : GetItemText(Items[index]); }
        public object GetItem(int index) { return index < 0 || index >= Items.Count ? null : Items[index]; }
        public object GetItemValue(int index)
        {
            var item = GetItem(index);
            return string.IsNullOrEmpty(ValueMember) || item == null ? item : FilterItemOnProperty(item, ValueMember);
        }

        /// <summary>Room taken at the left of each item before its text (check boxes...).</summary>
        protected virtual int GlyphWidth { get { return 0; } }

        protected virtual void DrawItemGlyph(Graphics g, Rectangle bounds, int index) { }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            if (e.Index < 0 || e.Index >= Items.Count) { e.DrawBackground(); return; }
            var a = new AppearanceObject(appearance);
            bool selected = (e.State & DrawItemState.Selected) != 0;
            a.BackColor = selected ? SystemColors.Highlight : BackColor;
            a.ForeColor = selected ? SystemColors.HighlightText : ForeColor;
            a.Font = e.Font ?? Font;
            using (var cache = new GraphicsCache(e.Graphics))
            {
                var args = new ListBoxDrawItemEventArgs(cache, a, e.Bounds, Items[e.Index], e.Index, e.State);
                var h = DrawItem; if (h != null) h(this, args);
                if (args.Handled) return;
                cache.FillRectangle(a.BackColor, e.Bounds);
                var r = e.Bounds;
                if (GlyphWidth > 0) { DrawItemGlyph(e.Graphics, new Rectangle(r.X, r.Y, GlyphWidth, r.Height), e.Index); r.X += GlyphWidth; r.Width -= GlyphWidth; }
                TextRenderer.DrawText(e.Graphics, GetItemText(Items[e.Index]), a.Font, r, a.ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix);
                if ((e.State & DrawItemState.Focus) != 0) e.DrawFocusRectangle();
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (!HotTrackItems || HotTrackSelectMode == HotTrackSelectMode.SelectItemOnClick || SelectionMode != SelectionMode.One) return;
            int i = IndexFromPoint(e.Location);
            if (i >= 0 && i != SelectedIndex) SelectedIndex = i;
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (e.Button == MouseButtons.Right && ClientRectangle.Contains(e.Location)) OnMouseClick(e);
        }
    }
}
