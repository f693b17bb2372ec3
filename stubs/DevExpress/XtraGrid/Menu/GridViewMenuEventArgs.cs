// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using System;

namespace DevExpress.XtraGrid.Menu
{
    public class GridViewMenuEventArgs : EventArgs
    {
        public GridViewMenuEventArgs(GridViewMenu menu) { Menu = menu; }
        public GridViewMenu Menu { get; private set; }
    }
}
