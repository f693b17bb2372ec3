// Stand-in for DevExpress, written from the callers in the first commit: the strip along a side of the form
// (its Dock) that holds the bars docked there, one row per bar in DockRow/DockCol order; it sizes itself to
// them, and to nothing when it holds no bar.
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
    [ToolboxItem(false)]
    public class BarDockControl : Panel
    {
        private readonly List<Bar> bars = new List<Bar>();

        public BarDockControl()
        {
            TabStop = false;
        }

        public BarManager Manager { get; set; }

        /// <summary>The bar side this control serves, from its Dock.</summary>
        internal virtual BarDockStyle BarDock
        {
            get
            {
                switch (Dock)
                {
                    case DockStyle.Top: return BarDockStyle.Top;
                    case DockStyle.Bottom: return BarDockStyle.Bottom;
                    case DockStyle.Left: return BarDockStyle.Left;
                    case DockStyle.Right: return BarDockStyle.Right;
                    default: return BarDockStyle.None;
                }
            }
        }

        internal virtual bool IsVertical { get { return Dock == DockStyle.Left || Dock == DockStyle.Right; } }

        internal void Arrange(IEnumerable<Bar> docked)
        {
            var ordered = docked.OrderBy(b => b.DockRow).ThenBy(b => b.DockCol).ToList();
            foreach (var bar in bars.Except(ordered).ToList())
                if (bar.Strip.Parent == this) Controls.Remove(bar.Strip);
            bars.Clear();
            bars.AddRange(ordered);
            SuspendLayout();
            foreach (var bar in ordered)
                if (bar.Strip.Parent != this) Controls.Add(bar.Strip);
            // Docking lays out the last child first: the first bar row must be the last child to sit outermost.
            for (int i = 0; i < ordered.Count; i++) Controls.SetChildIndex(ordered[i].Strip, ordered.Count - 1 - i);
            ResumeLayout(true);
            UpdateSize();
        }

        /// <summary>The height (width when vertical) of the bars shown here, one row each.</summary>
        internal int ContentSize()
        {
            int size = 0;
            foreach (var bar in bars)
                if (bar.Visible && !bar.OptionsBar.Hidden)
                    size += IsVertical ? bar.Strip.PreferredSize.Width : bar.Strip.PreferredSize.Height;
            return size;
        }

        internal virtual void UpdateSize()
        {
            int size = ContentSize();
            if (IsVertical) Width = size;
            else if (Dock == DockStyle.Top || Dock == DockStyle.Bottom) Height = size;
            // An empty side takes no room at all.
            if (Dock != DockStyle.None && Dock != DockStyle.Fill) Visible = size > 0;
        }
    }
}
