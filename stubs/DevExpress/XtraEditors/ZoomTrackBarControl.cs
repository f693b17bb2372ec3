// Stand-in for DevExpress (not available here), written from the callers in the first commit.
namespace DevExpress.XtraEditors
{
    /// <summary>A track bar used for zooming (same behaviour as TrackBarControl).</summary>
    public class ZoomTrackBarControl : TrackBarControl { }
}
