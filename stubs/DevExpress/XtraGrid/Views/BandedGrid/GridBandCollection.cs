// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using System.Collections;

namespace DevExpress.XtraGrid.Views.BandedGrid
{
    /// <summary>The bands of a view (View set) or the child bands of a band (OwnerBand set).</summary>
    public class GridBandCollection : CollectionBase
    {
        public GridBandCollection(BandedGridView view, GridBand ownerBand) { View = view; OwnerBand = ownerBand; }

        public BandedGridView View { get; private set; }
        public GridBand OwnerBand { get; private set; }

        public GridBand this[int index] { get { return (GridBand)List[index]; } }

        public GridBand this[string name]
        {
            get { foreach (GridBand b in InnerList) if (b.Name == name || b.Caption == name) return b; return null; }
        }

        /// <summary>Adds a new empty band.</summary>
        public GridBand Add() { return Add(new GridBand()); }

        public GridBand Add(GridBand band) { if (band != null && !List.Contains(band)) List.Add(band); return band; }

        /// <summary>Adds a new band with this caption.</summary>
        public GridBand AddBand(string caption) { return Add(new GridBand { Caption = caption, Name = caption }); }

        public void AddRange(GridBand[] bands) { foreach (GridBand b in bands) Add(b); }
        public void Remove(GridBand band) { if (List.Contains(band)) List.Remove(band); }
        public int IndexOf(GridBand band) { return List.IndexOf(band); }
        public bool Contains(GridBand band) { return List.Contains(band); }

        internal void MoveTo(GridBand band, int index)
        {
            InnerList.Remove(band);
            InnerList.Insert(System.Math.Max(0, System.Math.Min(index, InnerList.Count)), band);
            Changed();
        }

        protected override void OnInsertComplete(int index, object value)
        {
            var b = (GridBand)value;
            if (b.Collection != null && b.Collection != this) b.Collection.Remove(b);
            b.Collection = this;
            Changed();
        }

        protected override void OnRemoveComplete(int index, object value) { ((GridBand)value).Collection = null; Changed(); }

        protected override void OnClear() { foreach (GridBand b in InnerList) b.Collection = null; }
        protected override void OnClearComplete() { Changed(); }

        void Changed()
        {
            BandedGridView v = View ?? (OwnerBand != null ? OwnerBand.View : null);
            if (v != null) v.LayoutChanged();
        }
    }
}
