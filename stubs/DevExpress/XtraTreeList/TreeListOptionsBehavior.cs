// Stand-in for DevExpress (not available here), written from the first commit's callers.
namespace DevExpress.XtraTreeList
{
    /// <summary>How a TreeList reacts to the user and to its data source.</summary>
    public class TreeListOptionsBehavior
    {
        public TreeListOptionsBehavior() { Editable = true; AutoPopulateColumns = true; AllowExpandOnDblClick = true; AutoSelectAllInEditor = true; ShowToolTips = true; }

        /// <summary>Cells may be edited (where the column allows it).</summary>
        public bool Editable { get; set; }
        /// <summary>A click cycles a check box through the indeterminate state too.</summary>
        public bool AllowIndeterminateCheckState { get; set; }
        /// <summary>Binding a data source to a tree without columns creates a column per field.</summary>
        public bool AutoPopulateColumns { get; set; }
        /// <summary>Populated columns include the key and parent fields.</summary>
        public bool PopulateServiceColumns { get; set; }
        public bool AllowExpandOnDblClick { get; set; }
        /// <summary>Clicking the focused cell opens its editor on mouse up (otherwise on mouse down).</summary>
        public bool ShowEditorOnMouseUp { get; set; }
        /// <summary>An opened text editor selects its whole text.</summary>
        public bool AutoSelectAllInEditor { get; set; }
        /// <summary>Kept: the stand-in shows no cell hints of its own.</summary>
        public bool ShowToolTips { get; set; }
        /// <summary>Kept: focus moves between rows only by the arrow keys here.</summary>
        public bool AutoMoveRowFocus { get; set; }
    }
}
