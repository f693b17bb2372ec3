// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    /// <summary>The images of an ImageCollection, by index or key.</summary>
    public class Images : System.Collections.IEnumerable
    {
        readonly List<Image> list = new List<Image>();
        readonly List<string> keys = new List<string>();
        readonly ImageCollection owner;
        internal Images(ImageCollection owner) { this.owner = owner; }

        public int Count { get { return list.Count; } }
        public Image this[int index] { get { return index >= 0 && index < list.Count ? list[index] : null; } }
        public Image this[string key] { get { int i = keys.IndexOf(key); return i < 0 ? null : list[i]; } }
        public string[] Keys { get { return keys.ToArray(); } }
        public int Add(Image image) { return Add(image, string.Empty); }
        public int Add(Image image, string key) { list.Add(image); keys.Add(key ?? string.Empty); return list.Count - 1; }
        public void AddRange(Image[] images) { foreach (var i in images) Add(i); }
        public void SetKeyName(int index, string key) { if (index >= 0 && index < keys.Count) keys[index] = key; }
        public void Remove(Image image) { int i = list.IndexOf(image); if (i >= 0) { list.RemoveAt(i); keys.RemoveAt(i); } }
        public void RemoveAt(int index) { list.RemoveAt(index); keys.RemoveAt(index); }
        public void Clear() { list.Clear(); keys.Clear(); }
        public int IndexOf(Image image) { return list.IndexOf(image); }
        public System.Collections.IEnumerator GetEnumerator() { return list.GetEnumerator(); }
    }
}
