// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

namespace DevExpress.XtraEditors.Controls
{
    /// <summary>The items of a ListBoxControl (any objects); changes raise ListChanged.</summary>
    public class ListBoxItemCollection : IList
    {
        readonly List<object> list = new List<object>();
        int updateCount;

        public event ListChangedEventHandler ListChanged;

        public int Count { get { return list.Count; } }
        public object this[int index] { get { return list[index]; } set { list[index] = value; OnChanged(); } }
        public int Add(object item) { list.Add(item); OnChanged(); return list.Count - 1; }
        public void AddRange(object[] items) { list.AddRange(items); OnChanged(); }
        public void Insert(int index, object item) { list.Insert(index, item); OnChanged(); }
        public void Remove(object item) { if (list.Remove(item)) OnChanged(); }
        public void RemoveAt(int index) { list.RemoveAt(index); OnChanged(); }
        public void Clear() { list.Clear(); OnChanged(); }
        public bool Contains(object item) { return list.Contains(item); }
        public int IndexOf(object item) { return list.IndexOf(item); }
        public void BeginUpdate() { updateCount++; }
        public void EndUpdate() { if (--updateCount <= 0) { updateCount = 0; OnChanged(); } }

        void OnChanged() { if (updateCount > 0) return; var h = ListChanged; if (h != null) h(this, new ListChangedEventArgs(ListChangedType.Reset, -1)); }

        public IEnumerator GetEnumerator() { return list.GetEnumerator(); }
        bool IList.IsReadOnly { get { return false; } }
        bool IList.IsFixedSize { get { return false; } }
        void ICollection.CopyTo(Array array, int index) { ((ICollection)list).CopyTo(array, index); }
        bool ICollection.IsSynchronized { get { return false; } }
        object ICollection.SyncRoot { get { return list; } }
    }
}
