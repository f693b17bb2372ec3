// Stand-in for DevExpress, written from the callers in the first commit: BarManager.Items.
using System.Collections.ObjectModel;

namespace DevExpress.XtraBars
{
    public class BarItems : Collection<BarItem>
    {
        private readonly BarManager manager;

        internal BarItems(BarManager manager)
        {
            this.manager = manager;
        }

        public BarItem this[string name]
        {
            get { foreach (var item in this) if (item.Name == name) return item; return null; }
        }

        public void AddRange(BarItem[] items)
        {
            foreach (var item in items) if (!Contains(item)) Add(item);
        }

        protected override void InsertItem(int index, BarItem item)
        {
            base.InsertItem(index, item);
            item.SetManager(manager);
            item.UpdateLinks();
        }

        protected override void RemoveItem(int index)
        {
            var item = this[index];
            base.RemoveItem(index);
            if (item.Manager == manager) item.SetManager(null);
        }

        protected override void ClearItems()
        {
            while (Count > 0) RemoveItem(Count - 1);
        }
    }
}
