// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using System.Collections;
using System.Windows.Forms;

namespace DevExpress.XtraTab
{
    /// <summary>The pages of an XtraTabControl (the WinForms tab pages, typed).</summary>
    public class XtraTabPageCollection : IEnumerable
    {
        readonly TabControl.TabPageCollection pages;
        internal XtraTabPageCollection(TabControl.TabPageCollection pages) { this.pages = pages; }
        public int Count { get { return pages.Count; } }
        public XtraTabPage this[int index] { get { return (XtraTabPage)pages[index]; } }
        public XtraTabPage Add(string text) { var p = new XtraTabPage(text); pages.Add(p); return p; }
        public void Add(XtraTabPage page) { pages.Add(page); }
        public void AddRange(XtraTabPage[] range) { pages.AddRange(range); }
        public void Insert(int index, XtraTabPage page) { pages.Insert(index, page); }
        public void Remove(XtraTabPage page) { pages.Remove(page); }
        public void RemoveAt(int index) { pages.RemoveAt(index); }
        public void Clear() { pages.Clear(); }
        public bool Contains(XtraTabPage page) { return pages.Contains(page); }
        public int IndexOf(XtraTabPage page) { return pages.IndexOf(page); }
        public IEnumerator GetEnumerator() { return pages.GetEnumerator(); }
    }
}
