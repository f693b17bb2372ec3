// Stand-in for DevExpress, written from the callers in the first commit: the shared part of Bar,
// PopupMenu and BarSubItem, which each show a list of item links on a WinForms ToolStrip.
using System.Collections.Generic;
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
    /// <summary>Keeps an owner's links and the ToolStrip items that show them in order.</summary>
    internal sealed class LinkHost
    {
        internal LinkHost(object owner, ToolStrip strip, bool menu)
        {
            Owner = owner;
            Strip = strip;
            Menu = menu;
            Infos = new LinksInfo(this);
            ItemLinks = new BarItemLinkCollection(this);
        }

        internal readonly object Owner;
        internal readonly ToolStrip Strip;
        /// <summary>True for a drop-down menu (menu entries), false for a toolbar (buttons).</summary>
        internal readonly bool Menu;
        internal readonly List<BarItemLink> Links = new List<BarItemLink>();
        internal readonly LinksInfo Infos;
        internal readonly BarItemLinkCollection ItemLinks;

        internal BarManager Manager
        {
            get
            {
                if (Owner is Bar bar) return bar.Manager;
                if (Owner is PopupMenu menu) return menu.Manager;
                if (Owner is BarItem item) return item.Manager;
                return null;
            }
        }

        internal BarItemLink Add(BarItem item, bool beginGroup)
        {
            return Insert(Links.Count, item, beginGroup);
        }

        internal BarItemLink Insert(int index, BarItem item, bool beginGroup)
        {
            var link = new BarItemLink(this, item);
            link.beginGroup = beginGroup;
            Links.Insert(index, link);
            if (item != null) item.links.Add(link);
            Rebuild();
            return link;
        }

        internal void Remove(BarItemLink link)
        {
            if (link == null || !Links.Remove(link)) return;
            if (link.Item != null) link.Item.links.Remove(link);
            Rebuild();
            link.DisposeTool();
        }

        internal void Clear()
        {
            foreach (var link in Links.ToArray()) Remove(link);
        }

        /// <summary>Puts the ToolStrip items back in link order, with a separator before each group.</summary>
        internal void Rebuild()
        {
            Strip.SuspendLayout();
            Strip.Items.Clear();
            foreach (var link in Links)
            {
                if (link.Item == null) continue;
                link.EnsureTool();
                if (link.beginGroup && Strip.Items.Count > 0) Strip.Items.Add(link.Separator);
                Strip.Items.Add(link.Tool);
                link.Update();
            }
            Strip.ResumeLayout();
        }
    }
}
