// Stand-in for DevExpress (not available here), written from the callers in the first commit.
namespace DevExpress.XtraGrid.Views.BandedGrid
{
    public class OptionsBand
    {
        public OptionsBand() { AllowMove = AllowSize = AllowPress = true; }
        public bool AllowMove { get; set; }
        public bool AllowSize { get; set; }
        public bool AllowPress { get; set; }
    }
}
