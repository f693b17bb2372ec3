// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors
{
    /// <summary>
    /// A list of CheckedListBoxItems with check boxes. Clicking a check box (or anywhere with CheckOnClick) or
    /// pressing Space steps the item's state: ItemChecking may cancel, ItemCheck follows the change (also when
    /// code sets an item's CheckState).
    /// </summary>
    public class BaseCheckedListBoxControl : BaseListBoxControl, ISupportInitialize
    {
        readonly CheckedListBoxItemCollection items = new CheckedListBoxItemCollection();

        public BaseCheckedListBoxControl()
        {
            items.CollectionChanged += delegate { SyncItems(); };
            items.ItemCheckStateChanged += OnItemCheckStateChanged;
        }

        public new event DevExpress.XtraEditors.Controls.ItemCheckEventHandler ItemCheck;
        public event ItemCheckingEventHandler ItemChecking;

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new CheckedListBoxItemCollection Items { get { return items; } }
        public bool CheckOnClick { get; set; }
        public CheckStyles CheckStyle { get; set; }
        public new int ItemCount { get { return items.Count; } }

        /// <summary>The checked items (CheckedListBoxItem objects).</summary>
        public CheckedItemCollection CheckedItems
        {
            get { var list = new List<object>(); foreach (var i in items) if (i.CheckState == CheckState.Checked) list.Add(i); return new CheckedItemCollection(list); }
        }

        public int CheckedItemsCount { get { int n = 0; foreach (var i in items) if (i.CheckState == CheckState.Checked) n++; return n; } }

        public IList<int> CheckedIndices
        {
            get { var list = new List<int>(); for (int i = 0; i < items.Count; i++) if (items[i].CheckState == CheckState.Checked) list.Add(i); return list; }
        }

        public bool GetItemChecked(int index) { return items[index].CheckState == CheckState.Checked; }
        public CheckState GetItemCheckState(int index) { return items[index].CheckState; }
        public void SetItemChecked(int index, bool value) { SetItemCheckState(index, value ? CheckState.Checked : CheckState.Unchecked); }
        public void SetItemCheckState(int index, CheckState value) { items[index].CheckState = value; }
        public void CheckAll() { foreach (var i in items) if (i.Enabled) i.CheckState = CheckState.Checked; }
        public void UnCheckAll() { foreach (var i in items) if (i.Enabled) i.CheckState = CheckState.Unchecked; }
        public new object GetItemValue(int index) { return index < 0 || index >= items.Count ? null : items[index].Value; }

        void SyncItems()
        {
            object sel = SelectedItem;
            base.BeginUpdate();
            base.Items.Clear();
            foreach (var i in items) base.Items.Add(i);
            base.EndUpdate();
            if (sel != null && base.Items.Contains(sel)) SelectedItem = sel;
        }

        void OnItemCheckStateChanged(object sender, EventArgs e)
        {
            int index = items.IndexOf((CheckedListBoxItem)sender);
            if (index >= 0 && index < base.Items.Count) Invalidate(GetItemRectangle(index));
            var h = ItemCheck; if (h != null && index >= 0) h(this, new DevExpress.XtraEditors.Controls.ItemCheckEventArgs(index, ((CheckedListBoxItem)sender).CheckState));
        }

        /// <summary>Steps an item's state as a click does (ItemChecking may cancel).</summary>
        public void ToggleItem(int index)
        {
            if (index < 0 || index >= items.Count || !items[index].Enabled || !Enabled) return;
            var item = items[index];
            var next = item.CheckState == CheckState.Checked ? CheckState.Unchecked : CheckState.Checked;
            var e = new ItemCheckingEventArgs(index, next, item.CheckState);
            var h = ItemChecking; if (h != null) h(this, e);
            if (!e.Cancel) item.CheckState = e.NewValue;
        }

        protected override int GlyphWidth { get { return 18; } }

        protected override void DrawItemGlyph(Graphics g, Rectangle bounds, int index)
        {
            var state = items[index].CheckState;
            var r = new Rectangle(bounds.X + 2, bounds.Y + (bounds.Height - 13) / 2, 13, 13);
            var bs = state == CheckState.Checked ? ButtonState.Checked : state == CheckState.Indeterminate ? ButtonState.Checked | ButtonState.Inactive : ButtonState.Normal;
            if (!items[index].Enabled) bs |= ButtonState.Inactive;
            if (CheckStyle == CheckStyles.Radio) ControlPaint.DrawRadioButton(g, r, bs); else ControlPaint.DrawCheckBox(g, r, bs | ButtonState.Flat);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button != MouseButtons.Left) return;
            int i = IndexFromPoint(e.Location);
            if (i < 0) return;
            var r = GetItemRectangle(i);
            if (CheckOnClick || e.X < r.X + GlyphWidth) ToggleItem(i);
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            if (!e.Handled && e.KeyChar == ' ' && SelectedIndex >= 0) { ToggleItem(SelectedIndex); e.Handled = true; }
        }

        public void BeginInit() { }
        public void EndInit() { }

        /// <summary>A read-only list of checked items.</summary>
        public class CheckedItemCollection : ReadOnlyCollection<object>
        {
            public CheckedItemCollection(IList<object> list) : base(list) { }
        }
    }
}
