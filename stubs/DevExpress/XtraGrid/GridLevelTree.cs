// Stand-in for DevExpress (not available here), written from the callers in the first commit.
namespace DevExpress.XtraGrid
{
    /// <summary>The root of a grid's levels (its MainView); detail levels are kept, not shown, by the stand-in.</summary>
    public class GridLevelTree : GridLevelNode
    {
        public GridLevelTree(GridControl grid) { Grid = grid; }
        public GridControl Grid { get; private set; }
    }
}
