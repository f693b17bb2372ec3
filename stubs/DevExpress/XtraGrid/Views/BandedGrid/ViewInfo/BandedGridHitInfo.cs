// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid.Views.BandedGrid.ViewInfo
{
    /// <summary>Hit information of a banded view: also the band under the point.</summary>
    public class BandedGridHitInfo : GridHitInfo
    {
        public GridBand Band { get; internal set; }
        public new BandedGridColumn Column { get { return base.Column as BandedGridColumn; } }
        public bool InBandPanel { get { return HitTest == GridHitTest.Band || HitTest == GridHitTest.BandPanel; } }
    }
}
