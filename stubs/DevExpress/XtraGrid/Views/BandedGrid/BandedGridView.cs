// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.BandedGrid.ViewInfo;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid.Views.BandedGrid
{
    /// <summary>A grid view whose columns sit under bands; the band captions are drawn above the column headers.</summary>
    public class BandedGridView : GridView
    {
        public BandedGridView() { Bands = new GridBandCollection(this, null); }
        public BandedGridView(GridControl grid) : this() { GridControl = grid; }

        public GridBandCollection Bands { get; private set; }

        protected override GridOptionsView CreateOptionsView() { return new BandedGridOptionsView(); }
        protected override GridOptionsCustomization CreateOptionsCustomization() { return new BandedGridOptionsCustomization(); }
        public new BandedGridOptionsView OptionsView { get { return (BandedGridOptionsView)base.OptionsView; } }
        public new BandedGridOptionsCustomization OptionsCustomization { get { return (BandedGridOptionsCustomization)base.OptionsCustomization; } }

        /// <summary>Height of one band header row; -1 for the default.</summary>
        public int BandPanelRowHeight { get; set; } = -1;

        public override GridColumn CreateColumn() { return new BandedGridColumn(); }

        public new BandedGridHitInfo CalcHitInfo(Point pt) { return (BandedGridHitInfo)base.CalcHitInfo(pt); }
        public new BandedGridHitInfo CalcHitInfo(int x, int y) { return CalcHitInfo(new Point(x, y)); }
        internal override GridHitInfo CreateHitInfo() { return new BandedGridHitInfo(); }

        /// <summary>Made columns go under one new band when the view has none.</summary>
        public override void PopulateColumns()
        {
            base.PopulateColumns();
            if (Bands.Count > 0) return;
            GridBand band = Bands.AddBand(string.Empty);
            foreach (GridColumn c in Columns) band.Columns.Add((BandedGridColumn)c);
        }

        /// <summary>A band and the range of shown columns under it.</summary>
        internal sealed class BandSpan
        {
            public GridBand Band; public int Level, First, Last; public bool IsLeaf;
        }

        internal protected override List<GridColumn> GetDisplayColumns()
        {
            var cols = new List<GridColumn>();
            Walk(cols, new List<BandSpan>());
            return cols;
        }

        internal List<BandSpan> GetBandSpans(List<GridColumn> displayColumns)
        {
            var spans = new List<BandSpan>();
            if (!OptionsView.ShowBands) return spans;
            Walk(new List<GridColumn>(), spans);
            return spans;
        }

        void Walk(List<GridColumn> cols, List<BandSpan> spans)
        {
            IEnumerable<GridBand> top = Bands.Cast<GridBand>();
            foreach (GridBand b in top.Where(b => b.Fixed == FixedStyle.Left).Concat(top.Where(b => b.Fixed == FixedStyle.None)).Concat(top.Where(b => b.Fixed == FixedStyle.Right)))
                Walk(b, 0, cols, spans);
        }

        void Walk(GridBand band, int level, List<GridColumn> cols, List<BandSpan> spans)
        {
            if (!band.Visible) return;
            int first = cols.Count;
            if (band.HasChildren) foreach (GridBand child in band.Children) Walk(child, level + 1, cols, spans);
            else
            {
                var own = band.Columns.Cast<BandedGridColumn>().Where(c => c.View == this && IsColumnShown(c))
                    .Select((c, i) => new { c, i }).OrderBy(x => x.c.RowIndex).ThenBy(x => x.i).Select(x => x.c);
                cols.AddRange(own);
            }
            if (cols.Count > first) spans.Add(new BandSpan { Band = band, Level = level, First = first, Last = cols.Count - 1, IsLeaf = !band.HasChildren });
        }

        internal override bool IsColumnFixedLeft(GridColumn c)
        {
            var bc = c as BandedGridColumn;
            return c.Fixed == FixedStyle.Left || (bc != null && bc.OwnerBand != null && bc.OwnerBand.RootBand.Fixed == FixedStyle.Left);
        }

        internal AppearanceObject GetBandAppearance(GridBand band)
        {
            AppearanceObject a = GetHeaderAppearance(null);
            Merge(a, Appearance.BandPanel);
            Merge(a, band.AppearanceHeader);
            return a;
        }
    }
}
