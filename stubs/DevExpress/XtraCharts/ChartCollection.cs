// Stand-in for DevExpress, written from the callers in the first commit: the base of the chart's lists; adding or removing an element repaints the chart.
using System.Collections.ObjectModel;

namespace DevExpress.XtraCharts
{
    public class ChartCollection<T> : Collection<T>
    {
        internal object Owner;

        internal ChartCollection(object owner)
        {
            Owner = owner;
        }

        public void AddRange(T[] items)
        {
            foreach (var item in items) Add(item);
        }

        internal void Changed()
        {
            if (Owner is ChartElement element) element.Changed();
            else if (Owner is ChartControl chart) chart.OnModelChanged();
        }

        protected override void InsertItem(int index, T item)
        {
            if (item is ChartElement element) element.Owner = Owner;
            base.InsertItem(index, item);
            Changed();
        }

        protected override void SetItem(int index, T item)
        {
            if (item is ChartElement element) element.Owner = Owner;
            base.SetItem(index, item);
            Changed();
        }

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
            Changed();
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            Changed();
        }
    }
}
