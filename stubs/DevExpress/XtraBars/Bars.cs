// Stand-in for DevExpress, written from the callers in the first commit: BarManager.Bars.
using System.Collections.ObjectModel;

namespace DevExpress.XtraBars
{
    public class Bars : Collection<Bar>
    {
        private readonly BarManager manager;

        internal Bars(BarManager manager)
        {
            this.manager = manager;
        }

        public Bar this[string barName]
        {
            get { foreach (var bar in this) if (bar.BarName == barName) return bar; return null; }
        }

        public void AddRange(Bar[] bars)
        {
            foreach (var bar in bars) if (!Contains(bar)) Add(bar);
        }

        protected override void InsertItem(int index, Bar bar)
        {
            base.InsertItem(index, bar);
            bar.SetManager(manager);
            manager.LayoutBars();
        }

        protected override void RemoveItem(int index)
        {
            var bar = this[index];
            base.RemoveItem(index);
            if (bar.Manager == manager) bar.SetManager(null);
            bar.Strip.Parent?.Controls.Remove(bar.Strip);
            manager.LayoutBars();
        }

        protected override void ClearItems()
        {
            while (Count > 0) RemoveItem(Count - 1);
        }
    }
}
