// Stand-in for DevExpress (not available here), written from the callers in the first commit.
namespace DevExpress.XtraGrid.Localization
{
    /// <summary>Ids of the grid's own UI texts.</summary>
    public enum GridStringId { FindControlFindButton, FindControlClearButton }
}
