// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using System.Collections;

namespace DevExpress.XtraGrid.Views.BandedGrid
{
    /// <summary>The columns shown under a band, in order.</summary>
    public class GridBandColumnCollection : CollectionBase
    {
        readonly GridBand band;
        public GridBandColumnCollection(GridBand band) { this.band = band; }

        public GridBand Band { get { return band; } }
        public BandedGridColumn this[int index] { get { return (BandedGridColumn)InnerList[index]; } }

        /// <summary>The band's column of this field name (or, failing that, this name); null when there is none.</summary>
        public BandedGridColumn this[string fieldName]
        {
            get
            {
                foreach (BandedGridColumn c in InnerList) if (c.FieldName == fieldName) return c;
                foreach (BandedGridColumn c in InnerList) if (c.Name == fieldName) return c;
                return null;
            }
        }

        /// <summary>Puts the column under the band; a column not yet in the band's view joins the view's columns.</summary>
        public void Add(BandedGridColumn column) { if (column == null) return; column.OwnerBand = band; if (band.View != null) band.View.Columns.Add(column); }
        public void AddRange(BandedGridColumn[] columns) { foreach (BandedGridColumn c in columns) Add(c); }
        public void Remove(BandedGridColumn column) { if (column != null && column.OwnerBand == band) column.OwnerBand = null; }
        public bool Contains(BandedGridColumn column) { return InnerList.Contains(column); }
        public int IndexOf(BandedGridColumn column) { return InnerList.IndexOf(column); }

        internal void AddCore(BandedGridColumn column) { if (!InnerList.Contains(column)) InnerList.Add(column); band.Changed(); }
        internal void RemoveCore(BandedGridColumn column) { InnerList.Remove(column); band.Changed(); }

        internal void MoveTo(BandedGridColumn column, int rowIndex, int colIndex)
        {
            InnerList.Remove(column);
            int pos = InnerList.Count, seen = 0;
            for (int i = 0; i < InnerList.Count; i++)
            {
                if (this[i].RowIndex != rowIndex) continue;
                if (seen == colIndex) { pos = i; break; }
                seen++;
                pos = i + 1;
            }
            InnerList.Insert(pos, column);
            band.Changed();
        }

        protected override void OnClear() { foreach (BandedGridColumn c in new ArrayList(InnerList)) c.ClearOwnerBand(); }
        protected override void OnClearComplete() { band.Changed(); }
    }
}
