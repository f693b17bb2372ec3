// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid.Views.BandedGrid
{
    /// <summary>View options of a banded view; ShowBands draws the band headers.</summary>
    public class BandedGridOptionsView : GridOptionsView
    {
        public bool ShowBands { get { return Get(true); } set { Set(value); } }
    }

    public class BandedGridOptionsCustomization : GridOptionsCustomization
    {
        public bool AllowBandMoving { get { return Get(true); } set { Set(value); } }
        public bool AllowBandResizing { get { return Get(true); } set { Set(value); } }
        public bool AllowChangeBandParent { get { return Get(false); } set { Set(value); } }
        public bool AllowChangeColumnParent { get { return Get(false); } set { Set(value); } }
        public bool ShowBandsInCustomizationForm { get { return Get(true); } set { Set(value); } }
    }
}
