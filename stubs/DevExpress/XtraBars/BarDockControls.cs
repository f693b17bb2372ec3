// Stand-in for DevExpress, written from the callers in the first commit: BarManager.DockControls.
using System.Collections.ObjectModel;

namespace DevExpress.XtraBars
{
    public class BarDockControls : Collection<BarDockControl>
    {
        private readonly BarManager manager;

        internal BarDockControls(BarManager manager)
        {
            this.manager = manager;
        }

        public void AddRange(BarDockControl[] controls)
        {
            foreach (var control in controls) if (!Contains(control)) Add(control);
        }

        protected override void InsertItem(int index, BarDockControl control)
        {
            base.InsertItem(index, control);
            control.Manager = manager;
            manager.LayoutBars();
        }

        protected override void RemoveItem(int index)
        {
            var control = this[index];
            base.RemoveItem(index);
            if (control.Manager == manager) control.Manager = null;
            manager.LayoutBars();
        }
    }
}
