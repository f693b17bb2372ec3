// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Forms;

namespace DevExpress.XtraEditors.Controls
{
    /// <summary>The items of a checked list; plain objects added are wrapped in CheckedListBoxItem.</summary>
    public class CheckedListBoxItemCollection : Collection<CheckedListBoxItem>
    {
        int updateCount;
        public event EventHandler CollectionChanged;
        public event ListChangedEventHandler ListChanged;
        /// <summary>An item's CheckState changed (sender is the item).</summary>
        public event EventHandler ItemCheckStateChanged;

        public int Add(object value) { base.Add(value as CheckedListBoxItem ?? new CheckedListBoxItem(value)); return Count - 1; }
        public int Add(object value, bool isChecked) { base.Add(new CheckedListBoxItem(value, isChecked)); return Count - 1; }
        public int Add(object value, CheckState state, bool enabled) { base.Add(new CheckedListBoxItem(value, state, enabled)); return Count - 1; }
        public int Add(object value, string description) { base.Add(new CheckedListBoxItem(value, description)); return Count - 1; }
        public int Add(object value, string description, CheckState state, bool enabled) { base.Add(new CheckedListBoxItem(value, description, state, enabled)); return Count - 1; }
        public void AddRange(CheckedListBoxItem[] items) { BeginUpdate(); foreach (var i in items) base.Add(i); EndUpdate(); }
        public void AddRange(object[] items) { BeginUpdate(); foreach (var i in items) Add(i); EndUpdate(); }
        public int IndexOf(object value) { for (int i = 0; i < Count; i++) if (ReferenceEquals(this[i], value) || Equals(this[i].Value, value)) return i; return -1; }
        public void Remove(object value) { int i = IndexOf(value); if (i >= 0) RemoveAt(i); }
        public void BeginUpdate() { updateCount++; }
        public void EndUpdate() { if (--updateCount <= 0) { updateCount = 0; OnChanged(); } }
        internal void OnChanged()
        {
            if (updateCount > 0) return;
            var h = CollectionChanged; if (h != null) h(this, EventArgs.Empty);
            var l = ListChanged; if (l != null) l(this, new ListChangedEventArgs(ListChangedType.Reset, -1));
        }
        void OnItemCheckStateChanged(object sender, EventArgs e) { var h = ItemCheckStateChanged; if (h != null) h(sender, e); }
        protected override void InsertItem(int index, CheckedListBoxItem item) { item.CheckStateChanged += OnItemCheckStateChanged; base.InsertItem(index, item); OnChanged(); }
        protected override void SetItem(int index, CheckedListBoxItem item) { this[index].CheckStateChanged -= OnItemCheckStateChanged; item.CheckStateChanged += OnItemCheckStateChanged; base.SetItem(index, item); OnChanged(); }
        protected override void RemoveItem(int index) { this[index].CheckStateChanged -= OnItemCheckStateChanged; base.RemoveItem(index); OnChanged(); }
        protected override void ClearItems() { foreach (var i in this) i.CheckStateChanged -= OnItemCheckStateChanged; base.ClearItems(); OnChanged(); }
    }
}
