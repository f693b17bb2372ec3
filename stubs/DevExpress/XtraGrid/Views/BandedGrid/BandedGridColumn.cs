// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using System.ComponentModel;
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.BandedGrid
{
    /// <summary>A column of a banded view: it is shown under its OwnerBand, in the band's row RowIndex.</summary>
    [ToolboxItem(false), DesignTimeVisible(false)]
    public class BandedGridColumn : GridColumn
    {
        GridBand ownerBand;
        int rowIndex;

        /// <summary>The band the column is shown under; setting it moves the column to the end of that band.</summary>
        public GridBand OwnerBand
        {
            get { return ownerBand; }
            set
            {
                if (ownerBand == value) return;
                if (ownerBand != null) ownerBand.Columns.RemoveCore(this);
                ownerBand = value;
                if (value != null) value.Columns.AddCore(this);
            }
        }

        internal void ClearOwnerBand() { ownerBand = null; }

        /// <summary>Row of the band the column sits in (bands of several rows).</summary>
        public int RowIndex { get { return rowIndex; } set { rowIndex = value < 0 ? 0 : value; if (ownerBand != null) ownerBand.Changed(); } }

        /// <summary>Position of the column among the visible columns of its band row.</summary>
        public int ColVIndex
        {
            get
            {
                if (ownerBand == null || !Visible) return -1;
                int i = 0;
                foreach (BandedGridColumn c in ownerBand.Columns) { if (c == this) return i; if (c.RowIndex == rowIndex && c.Visible) i++; }
                return -1;
            }
        }

        public bool AutoFillDown { get; set; }

        protected override void Dispose(bool disposing)
        {
            if (disposing) OwnerBand = null;
            base.Dispose(disposing);
        }
    }
}
