// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using System.ComponentModel;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.BandedGrid
{
    /// <summary>
    /// A header band over a group of columns; bands may hold child bands. A banded view shows its columns
    /// band by band, with the band captions drawn above them.
    /// </summary>
    [ToolboxItem(false), DesignTimeVisible(false)]
    public class GridBand : Component
    {
        string caption = string.Empty;
        bool visible = true;
        FixedStyle fixedStyle;
        int width = 75;
        readonly AppearanceObject appearanceHeader = new AppearanceObject();

        public GridBand()
        {
            Columns = new GridBandColumnCollection(this);
            Children = new GridBandCollection(null, this);
            OptionsBand = new OptionsBand();
            appearanceHeader.Changed += delegate { Changed(); };
        }

        internal GridBandCollection Collection;

        /// <summary>The band this one is a child of, or null for a top band.</summary>
        public GridBand ParentBand { get { return Collection != null ? Collection.OwnerBand : null; } }

        /// <summary>The view whose bands hold this band (directly or through parents).</summary>
        public BandedGridView View
        {
            get
            {
                GridBand b = this;
                while (b.Collection != null && b.Collection.OwnerBand != null) b = b.Collection.OwnerBand;
                return b.Collection != null ? b.Collection.View : null;
            }
        }

        internal GridBand RootBand { get { GridBand b = this; while (b.ParentBand != null) b = b.ParentBand; return b; } }

        public string Name { get; set; }
        public object Tag { get; set; }
        public string Caption { get { return caption; } set { caption = value ?? string.Empty; Changed(); } }
        public bool Visible { get { return visible; } set { visible = value; Changed(); } }
        public FixedStyle Fixed { get { return fixedStyle; } set { fixedStyle = value; Changed(); } }
        public int Width { get { return width; } set { width = value; Changed(); } }
        public AppearanceObject AppearanceHeader { get { return appearanceHeader; } }
        public OptionsBand OptionsBand { get; private set; }

        /// <summary>Position among the visible bands of its collection; -1 when hidden.</summary>
        public int VisibleIndex
        {
            get { if (!visible || Collection == null) return -1; int i = 0; foreach (GridBand b in Collection) { if (b == this) return i; if (b.Visible) i++; } return -1; }
            set { if (value < 0) { Visible = false; return; } visible = true; if (Collection != null) Collection.MoveTo(this, value); else Changed(); }
        }

        public GridBandColumnCollection Columns { get; private set; }
        public GridBandCollection Children { get; private set; }
        public bool HasChildren { get { return Children.Count > 0; } }

        internal void Changed() { BandedGridView v = View; if (v != null) v.LayoutChanged(); }

        protected override void Dispose(bool disposing)
        {
            if (disposing && Collection != null) Collection.Remove(this);
            base.Dispose(disposing);
        }

        public override string ToString() { return caption; }
    }
}
