// Stand-in for DevExpress, written from the callers in the first commit: the base of every bar item.
// An item is shown through its links (one per bar or menu it is in); each link is a ToolStrip item that
// follows the item's caption, glyph, enabled state and visibility, and raises ItemClick when clicked.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraBars
{
    [ToolboxItem(false)]
    public abstract class BarItem : Component
    {
        internal readonly List<BarItemLink> links = new List<BarItemLink>();
        private string caption = string.Empty;
        private Image glyph;
        private bool enabled = true;
        private BarItemVisibility visibility = BarItemVisibility.Always;
        private BarItemPaintStyle paintStyle = BarItemPaintStyle.Standard;
        private string hint;
        private BarManager manager;

        private readonly AppearanceObject appearance = new AppearanceObject();

        protected BarItem()
        {
            appearance.Changed += (s, e) => UpdateLinks();
        }

        protected BarItem(BarManager barManager, string caption)
            : this()
        {
            Caption = caption;
            Manager = barManager;
        }

        /// <summary>Setting the manager adds the item to its Items.</summary>
        public BarManager Manager
        {
            get { return manager; }
            set
            {
                if (manager == value) return;
                manager = value;
                if (value != null && !value.Items.Contains(this)) value.Items.Add(this);
            }
        }

        internal void SetManager(BarManager value)
        {
            manager = value;
        }

        public string Caption
        {
            get { return caption; }
            set { caption = value ?? string.Empty; UpdateLinks(); }
        }

        public Image Glyph
        {
            get { return glyph; }
            set { glyph = value; UpdateLinks(); }
        }

        public bool Enabled
        {
            get { return enabled; }
            set { enabled = value; UpdateLinks(); }
        }

        public BarItemVisibility Visibility
        {
            get { return visibility; }
            set { visibility = value; UpdateLinks(); }
        }

        public BarItemPaintStyle PaintStyle
        {
            get { return paintStyle; }
            set { paintStyle = value; UpdateLinks(); }
        }

        /// <summary>Shown as the tool tip of the item's links.</summary>
        public string Hint
        {
            get { return hint; }
            set { hint = value; UpdateLinks(); }
        }

        /// <summary>Font and fore color of the item's caption.</summary>
        public AppearanceObject Appearance { get { return appearance; } }

        public string Description { get; set; }
        public string AccessibleDescription { get; set; }
        public Guid CategoryGuid { get; set; }
        public int Id { get; set; }
        public string Name { get; set; }
        public object Tag { get; set; }

        /// <summary>The links that show this item, in the order they were made.</summary>
        public IList<BarItemLink> Links { get { return links.AsReadOnly(); } }

        public event ItemClickEventHandler ItemClick;

        /// <summary>Raises ItemClick as a click on the item's first link would.</summary>
        public void PerformClick()
        {
            OnLinkClick(links.Count > 0 ? links[0] : null);
        }

        internal virtual void OnLinkClick(BarItemLink link)
        {
            if (!enabled) return;
            RaiseItemClick(link);
        }

        internal void RaiseItemClick(BarItemLink link)
        {
            var e = new ItemClickEventArgs(this, link);
            ItemClick?.Invoke(this, e);
            manager?.RaiseItemClick(e);
        }

        /// <summary>Shows the item's current settings again on all its links.</summary>
        public void Refresh()
        {
            UpdateLinks();
        }

        internal void UpdateLinks()
        {
            foreach (var link in links) link.Update();
        }

        /// <summary>A toolbar shows a button, a menu shows a menu entry.</summary>
        internal virtual ToolStripItem CreateTool(BarItemLink link)
        {
            if (link.InMenu) return new ToolStripMenuItem();
            return new ToolStripButton();
        }

        internal virtual Image CurrentImage { get { return glyph; } }

        internal virtual void ApplyTo(BarItemLink link, ToolStripItem tool)
        {
            tool.Text = link.Caption;
            tool.Image = CurrentImage;
            // Only a Hint shows a tool tip; a caption alone does not pop one up.
            tool.AutoToolTip = false;
            tool.ToolTipText = hint;
            tool.Enabled = enabled;
            tool.Available = link.Visible && visibility == BarItemVisibility.Always;
            tool.DisplayStyle = DisplayStyleFor(link);
            tool.AccessibleDescription = AccessibleDescription;
            if (appearance.Options.UseFont) tool.Font = appearance.Font;
            if (appearance.Options.UseForeColor) tool.ForeColor = appearance.ForeColor;
        }

        private ToolStripItemDisplayStyle DisplayStyleFor(BarItemLink link)
        {
            if (CurrentImage == null) return ToolStripItemDisplayStyle.Text;
            if (link.InMenu) return ToolStripItemDisplayStyle.ImageAndText;
            switch (link.PaintStyle)
            {
                case BarItemPaintStyle.Caption: return ToolStripItemDisplayStyle.Text;
                case BarItemPaintStyle.CaptionGlyph: return ToolStripItemDisplayStyle.ImageAndText;
                default: return ToolStripItemDisplayStyle.Image;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                foreach (var link in links.ToArray()) link.Host.Remove(link);
                manager?.Items.Remove(this);
            }
            base.Dispose(disposing);
        }
    }
}
