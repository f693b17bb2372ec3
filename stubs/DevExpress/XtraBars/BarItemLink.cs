// Stand-in for DevExpress, written from the callers in the first commit: one entry of an item in a bar,
// a popup menu or a sub-menu, shown as a ToolStrip item.
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
    public class BarItemLink
    {
        internal BarItemLink(LinkHost host, BarItem item)
        {
            Host = host;
            Item = item;
        }

        internal readonly LinkHost Host;
        internal bool beginGroup;
        internal BarLinkUserDefines userDefines;
        internal BarItemPaintStyle userPaintStyle;
        internal string userCaption;
        internal bool visible = true;
        internal ToolStripItem Tool;
        internal ToolStripSeparator Separator;

        public BarItem Item { get; }

        /// <summary>A separator line is drawn before a link that begins a group.</summary>
        public bool BeginGroup
        {
            get { return beginGroup; }
            set { if (beginGroup != value) { beginGroup = value; Host.Rebuild(); } }
        }

        public string Caption
        {
            get { return (userDefines & BarLinkUserDefines.Caption) != 0 ? userCaption : Item.Caption; }
            set { userCaption = value; userDefines |= BarLinkUserDefines.Caption; Update(); }
        }

        public BarItemPaintStyle PaintStyle
        {
            get { return (userDefines & BarLinkUserDefines.PaintStyle) != 0 ? userPaintStyle : Item.PaintStyle; }
            set { userPaintStyle = value; userDefines |= BarLinkUserDefines.PaintStyle; Update(); }
        }

        public bool Visible
        {
            get { return visible; }
            set { visible = value; Update(); }
        }

        /// <summary>Whether the link sits in a drop-down menu rather than on a toolbar.</summary>
        internal bool InMenu { get { return Host.Menu; } }

        internal void EnsureTool()
        {
            if (Tool != null) return;
            Tool = Item.CreateTool(this);
            Tool.Click += (s, e) => Item.OnLinkClick(this);
            Separator = new ToolStripSeparator();
        }

        internal void Update()
        {
            if (Tool == null) return;
            Item.ApplyTo(this, Tool);
            Separator.Available = Tool.Available;
        }

        internal void DisposeTool()
        {
            if (Tool == null) return;
            Tool.Dispose();
            Separator.Dispose();
            Tool = null;
            Separator = null;
        }
    }
}
