// Stand-in for DevExpress, written from the callers in the first commit: a toolbar. Its links are shown on a
// WinForms ToolStrip that the BarManager puts into the BarDockControl of the bar's DockStyle (or into its
// StandaloneBarDockControl).
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
    [ToolboxItem(false), DesignTimeVisible(false)]
    public class Bar : Component
    {
        internal readonly ToolStrip Strip;
        private readonly LinkHost host;
        private readonly BarOptions optionsBar;
        private BarManager manager;
        private BarDockStyle dockStyle = BarDockStyle.Top;
        private StandaloneBarDockControl standaloneBarDockControl;
        private int dockRow, dockCol;
        private bool visible = true;
        private string text = string.Empty;

        public Bar()
        {
            Strip = new ToolStrip { Stretch = true, CanOverflow = true };
            host = new LinkHost(this, Strip, false);
            optionsBar = new BarOptions(this);
            UpdateStrip();
        }

        public Bar(BarManager manager)
            : this()
        {
            Manager = manager;
        }

        public Bar(BarManager manager, string name)
            : this(manager)
        {
            BarName = name;
            Text = name;
        }

        public Bar(BarManager manager, string name, BarDockStyle barDockStyle, BarOptionFlags barOption, Rectangle floatRect, LinksInfo linksInfo)
            : this(manager, name)
        {
            FloatLocation = floatRect.Location;
            FloatSize = floatRect.Size;
            if (linksInfo != null)
                foreach (var info in linksInfo) host.Infos.Add(info);
            DockStyle = barDockStyle;
        }

        public Bar(BarManager manager, string name, BarDockStyle barDockStyle, BarOptionFlags barOption, Rectangle floatRect, LinksInfo linksInfo, Point point, int offset)
            : this(manager, name, barDockStyle, barOption, floatRect, linksInfo)
        {
            Offset = offset;
        }

        public Bar(BarManager manager, string name, BarDockStyle barDockStyle, BarOptionFlags barOption, Rectangle floatRect, LinksInfo linksInfo, Point point, int offset, BarCanDockStyle barCanDockStyle)
            : this(manager, name, barDockStyle, barOption, floatRect, linksInfo, point, offset)
        {
            CanDockStyle = barCanDockStyle;
        }

        public Bar(BarManager manager, string name, BarDockStyle barDockStyle, BarOptionFlags barOption, Rectangle floatRect, LinksInfo linksInfo, Point point, int offset, BarCanDockStyle barCanDockStyle, Color backColor)
            : this(manager, name, barDockStyle, barOption, floatRect, linksInfo, point, offset, barCanDockStyle)
        {
            if (!backColor.IsEmpty) Strip.BackColor = backColor;
        }

        public Bar(BarManager manager, string name, BarDockStyle barDockStyle, BarOptionFlags barOption, Rectangle floatRect, LinksInfo linksInfo, Point point, int offset, BarCanDockStyle barCanDockStyle, Color backColor, Image backImage)
            : this(manager, name, barDockStyle, barOption, floatRect, linksInfo, point, offset, barCanDockStyle, backColor)
        {
            Strip.BackgroundImage = backImage;
        }

        public Bar(BarManager manager, string name, BarDockStyle barDockStyle, BarOptionFlags barOption, Rectangle floatRect, LinksInfo linksInfo, Point point, int offset, BarCanDockStyle barCanDockStyle, Color backColor, int barItemHorzIndent, int barItemVertIndent)
            : this(manager, name, barDockStyle, barOption, floatRect, linksInfo, point, offset, barCanDockStyle, backColor)
        {
            Strip.Padding = new Padding(barItemHorzIndent, barItemVertIndent, barItemHorzIndent, barItemVertIndent);
        }

        public Bar(BarManager manager, string name, BarDockStyle barDockStyle, BarOptionFlags barOption, Rectangle floatRect, LinksInfo linksInfo, Point point, int offset, BarCanDockStyle barCanDockStyle, Color backColor, Image backImage, int barItemHorzIndent, int barItemVertIndent)
            : this(manager, name, barDockStyle, barOption, floatRect, linksInfo, point, offset, barCanDockStyle, backColor, barItemHorzIndent, barItemVertIndent)
        {
            Strip.BackgroundImage = backImage;
        }

        /// <summary>Setting the manager adds the bar to its Bars.</summary>
        public BarManager Manager
        {
            get { return manager; }
            set
            {
                if (manager == value) return;
                var old = manager;
                manager = value;
                if (old != null) old.Bars.Remove(this);
                if (value != null && !value.Bars.Contains(this)) value.Bars.Add(this);
            }
        }

        internal void SetManager(BarManager value)
        {
            manager = value;
        }

        public string BarName { get; set; }

        public string Text
        {
            get { return text; }
            set { text = value ?? string.Empty; Strip.Text = text; }
        }

        public BarDockStyle DockStyle
        {
            get { return dockStyle; }
            set { dockStyle = value; UpdateStrip(); manager?.LayoutBars(); }
        }

        public int DockRow
        {
            get { return dockRow; }
            set { dockRow = value; manager?.LayoutBars(); }
        }

        public int DockCol
        {
            get { return dockCol; }
            set { dockCol = value; manager?.LayoutBars(); }
        }

        public int Offset { get; set; }
        public Point FloatLocation { get; set; }
        public Size FloatSize { get; set; }
        public BarCanDockStyle CanDockStyle { get; set; } = BarCanDockStyle.All;

        /// <summary>The control a Standalone bar is shown in.</summary>
        public StandaloneBarDockControl StandaloneBarDockControl
        {
            get { return standaloneBarDockControl; }
            set { standaloneBarDockControl = value; manager?.LayoutBars(); }
        }

        public bool Visible
        {
            get { return visible; }
            set { visible = value; UpdateStrip(); }
        }

        public BarOptions OptionsBar { get { return optionsBar; } }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public LinksInfo LinksPersistInfo { get { return host.Infos; } }

        public BarItemLinkCollection ItemLinks { get { return host.ItemLinks; } }

        public BarItemLink AddItem(BarItem item)
        {
            return host.Add(item, false);
        }

        public void AddItems(BarItem[] items)
        {
            foreach (var item in items) host.Add(item, false);
        }

        public void ClearLinks()
        {
            host.Clear();
        }

        internal bool IsVertical { get { return dockStyle == BarDockStyle.Left || dockStyle == BarDockStyle.Right; } }

        internal void UpdateStrip()
        {
            if (optionsBar == null) return;
            Strip.GripStyle = optionsBar.DrawDragBorder ? ToolStripGripStyle.Visible : ToolStripGripStyle.Hidden;
            Strip.LayoutStyle = IsVertical ? ToolStripLayoutStyle.VerticalStackWithOverflow : ToolStripLayoutStyle.HorizontalStackWithOverflow;
            Strip.Dock = IsVertical ? System.Windows.Forms.DockStyle.Left : System.Windows.Forms.DockStyle.Top;
            Strip.Visible = visible && !optionsBar.Hidden;
            (Strip.Parent as BarDockControl)?.UpdateSize();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                host.Clear();
                manager?.Bars.Remove(this);
                Strip.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
