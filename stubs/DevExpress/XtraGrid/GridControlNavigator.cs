// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using DevExpress.XtraEditors;

namespace DevExpress.XtraGrid
{
    /// <summary>The record navigator of a grid: it moves through the rows of the grid's shown view.</summary>
    public class GridControlNavigator : ControlNavigator
    {
        public GridControlNavigator(GridControl grid) { Grid = grid; NavigatableControl = grid; }

        public GridControl Grid { get; private set; }
    }
}
