// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using System.ComponentModel;
using DevExpress.Utils;

namespace DevExpress.XtraVerticalGrid.Rows
{
    /// <summary>A row of a vertical grid (one field shown for every record).</summary>
    [ToolboxItem(false), DesignTimeVisible(false)]
    public class BaseRow : Component
    {
        readonly RowProperties properties = new RowProperties();
        readonly VGridRows childRows = new VGridRows(null);
        public BaseRow() { Visible = true; Expanded = true; }
        public RowProperties Properties { get { return properties; } }
        public string Name { get; set; }
        public bool Visible { get; set; }
        public bool Expanded { get; set; }
        public int Height { get; set; } = -1;
        public object Tag { get; set; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public VGridRows ChildRows { get { return childRows; } }
        public VGridControl Grid { get; internal set; }
        /// <summary>Position among the grid's rows (-1 when not in a grid).</summary>
        public int Index { get { return Grid == null ? -1 : Grid.Rows.IndexOf(this); } }
    }
}
