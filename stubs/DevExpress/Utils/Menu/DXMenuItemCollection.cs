// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using System.Collections.ObjectModel;

namespace DevExpress.Utils.Menu
{
    public class DXMenuItemCollection : Collection<DXMenuItem>
    {
        readonly DXSubMenuItem owner;
        public DXMenuItemCollection(DXSubMenuItem owner) { this.owner = owner; }
        public DXMenuItem this[string caption] { get { foreach (var i in this) if (i.Caption == caption) return i; return null; } }
        protected override void InsertItem(int index, DXMenuItem item) { base.InsertItem(index, item); item.Collection = owner; }
        public void AddRange(DXMenuItem[] items) { foreach (var i in items) Add(i); }
    }
}
