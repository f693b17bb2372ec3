// Stand-in for DevExpress (not available here), written from the callers in the first commit.
namespace DevExpress.XtraEditors
{
    /// <summary>A track bar choosing a range; here one thumb moves the range's upper end from Minimum.</summary>
    public class RangeTrackBarControl : TrackBarControl { }
}
