// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using System;
using System.Collections.Generic;
using System.Drawing;
using DevExpress.Utils;
using DevExpress.XtraLayout.Utils;

namespace DevExpress.XtraLayout
{
    /// <summary>
    /// A group of layout items stacked top to bottom (side by side when LayoutMode is Horizontal); items with a
    /// wanted height get it, the others share the rest.
    /// </summary>
    public class LayoutGroup : BaseLayoutItem
    {
        readonly LayoutGroupItemCollection items;

        public LayoutGroup() { items = new LayoutGroupItemCollection(this); GroupBordersVisible = true; }
        public LayoutGroup(LayoutGroup parent) : this() { if (parent != null) parent.Items.Add(this); }

        public LayoutGroupItemCollection Items { get { return items; } }
        public bool GroupBordersVisible { get; set; }
        public DefaultBoolean EnableIndentsWithoutBorders { get; set; }
        public LayoutType LayoutMode { get; set; } = LayoutType.Vertical;
        public bool ExpandButtonVisible { get; set; }
        public bool Expanded { get; set; } = true;
        public DefaultBoolean AllowDrawBackground { get; set; }
        internal LayoutControl OwnerControl { get; set; }

        internal void ItemsChanged() { OnChanged(); }

        internal override int PreferredHeight
        {
            get
            {
                int sum = 0;
                foreach (var i in items) { if (!i.IsVisible) continue; int h = i.PreferredHeight; if (h == 0) return 0; sum += h; }
                return sum + Padding.Height;
            }
        }

        internal override void Arrange(Rectangle r)
        {
            r = new Rectangle(r.X + Padding.Left, r.Y + Padding.Top, Math.Max(0, r.Width - Padding.Width), Math.Max(0, r.Height - Padding.Height));
            var visible = new List<BaseLayoutItem>();
            foreach (var i in items) if (i.IsVisible) visible.Add(i);
            if (visible.Count == 0) return;
            bool horizontal = LayoutMode == LayoutType.Horizontal;
            int total = horizontal ? r.Width : r.Height, fixedSum = 0, free = 0;
            foreach (var i in visible) { int h = horizontal ? 0 : i.PreferredHeight; if (h > 0) fixedSum += h; else free++; }
            int share = free == 0 ? 0 : Math.Max(0, (total - fixedSum) / free);
            int pos = horizontal ? r.X : r.Y;
            foreach (var i in visible)
            {
                int h = horizontal ? 0 : i.PreferredHeight;
                int size = h > 0 ? h : share;
                i.Arrange(horizontal ? new Rectangle(pos, r.Y, size, r.Height) : new Rectangle(r.X, pos, r.Width, size));
                pos += size;
            }
        }
    }
}
