// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using System;
using System.Collections;
using System.Collections.Generic;

namespace DevExpress.XtraEditors.Controls
{
    /// <summary>The items of a combo box (any objects; shown by ToString); changes raise CollectionChanged.</summary>
    public class ComboBoxItemCollection : IList
    {
        readonly List<object> list = new List<object>();
        int updateCount;

        public event EventHandler CollectionChanged;

        public int Count { get { return list.Count; } }
        public object this[int index] { get { return list[index]; } set { list[index] = value; OnChanged(); } }
        public int Add(object item) { list.Add(item); OnChanged(); return list.Count - 1; }
        public void AddRange(object[] items) { list.AddRange(items); OnChanged(); }
        public void AddRange(ICollection items) { foreach (var i in items) list.Add(i); OnChanged(); }
        public void Insert(int index, object item) { list.Insert(index, item); OnChanged(); }
        public void Remove(object item) { if (list.Remove(item)) OnChanged(); }
        public void RemoveAt(int index) { list.RemoveAt(index); OnChanged(); }
        public void Clear() { list.Clear(); OnChanged(); }
        public bool Contains(object item) { return IndexOf(item) >= 0; }
        public int IndexOf(object item)
        {
            int i = list.IndexOf(item);
            if (i >= 0 || item == null) return i;
            string s = item.ToString();
            for (int k = 0; k < list.Count; k++) if (list[k] != null && list[k].ToString() == s) return k;
            return -1;
        }
        public void Assign(ComboBoxItemCollection source) { list.Clear(); if (source != null) list.AddRange(source.list); OnChanged(); }
        public void BeginUpdate() { updateCount++; }
        public void EndUpdate() { if (--updateCount <= 0) { updateCount = 0; OnChanged(); } }
        public object[] ToArray() { return list.ToArray(); }

        protected virtual void OnChanged() { if (updateCount > 0) return; var h = CollectionChanged; if (h != null) h(this, EventArgs.Empty); }

        public IEnumerator GetEnumerator() { return list.GetEnumerator(); }
        bool IList.IsReadOnly { get { return false; } }
        bool IList.IsFixedSize { get { return false; } }
        void ICollection.CopyTo(Array array, int index) { ((ICollection)list).CopyTo(array, index); }
        bool ICollection.IsSynchronized { get { return false; } }
        object ICollection.SyncRoot { get { return list; } }
    }
}
