// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid
{
    /// <summary>A detail level of a grid: the relation it follows and the view that shows it.</summary>
    public class GridLevelNode
    {
        public GridLevelNode() { Nodes = new GridLevelNodeCollection(this); }
        public string RelationName { get; set; }
        public BaseView LevelTemplate { get; set; }
        public GridLevelNode Parent { get; internal set; }
        public GridLevelNodeCollection Nodes { get; private set; }
        public bool HasChildren { get { return Nodes.Count > 0; } }
    }
}
