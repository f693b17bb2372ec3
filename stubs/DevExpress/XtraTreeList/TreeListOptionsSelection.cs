// Stand-in for DevExpress (not available here), written from the first commit's callers.
namespace DevExpress.XtraTreeList
{
    /// <summary>How nodes are selected and how the focused row and cell look.</summary>
    public class TreeListOptionsSelection
    {
        public TreeListOptionsSelection() { EnableAppearanceFocusedCell = true; EnableAppearanceFocusedRow = true; }

        /// <summary>Ctrl/Shift clicks select several nodes.</summary>
        public bool MultiSelect { get; set; }
        public bool EnableAppearanceFocusedCell { get; set; }
        public bool EnableAppearanceFocusedRow { get; set; }
        /// <summary>Only the focused cell, not the whole focused row, shows the focus colours.</summary>
        public bool InvertSelection { get; set; }
        /// <summary>Kept: clicks on the row indicator select like clicks on the row.</summary>
        public bool UseIndicatorForSelection { get; set; }
    }
}
