// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using System.Collections.ObjectModel;

namespace DevExpress.XtraLayout
{
    /// <summary>The items of a layout group.</summary>
    public class LayoutGroupItemCollection : Collection<BaseLayoutItem>
    {
        readonly LayoutGroup owner;
        public LayoutGroupItemCollection(LayoutGroup owner) { this.owner = owner; }
        public void AddRange(BaseLayoutItem[] items) { foreach (var i in items) Add(i); }
        public BaseLayoutItem FindByName(string name) { foreach (var i in this) if (i.Name == name) return i; return null; }
        protected override void InsertItem(int index, BaseLayoutItem item) { base.InsertItem(index, item); item.Parent = owner; owner.ItemsChanged(); }
        protected override void RemoveItem(int index) { this[index].Parent = null; base.RemoveItem(index); owner.ItemsChanged(); }
        protected override void ClearItems() { foreach (var i in this) i.Parent = null; base.ClearItems(); owner.ItemsChanged(); }
    }
}
