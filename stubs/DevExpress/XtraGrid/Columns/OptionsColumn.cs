// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using DevExpress.Utils;

namespace DevExpress.XtraGrid.Columns
{
    /// <summary>What a user may do with a column; the grid reads AllowEdit/ReadOnly/AllowSort/AllowSize/AllowMove/AllowFocus.</summary>
    public class OptionsColumn
    {
        public OptionsColumn()
        {
            AllowEdit = AllowMove = AllowSize = AllowFocus = AllowShowHide = ShowCaption = AllowIncrementalSearch = TabStop = true;
            AllowSort = AllowGroup = AllowMerge = DefaultBoolean.Default;
        }
        public bool AllowEdit { get; set; }
        public bool ReadOnly { get; set; }
        /// <summary>Default follows the view's OptionsCustomization.AllowSort.</summary>
        public DefaultBoolean AllowSort { get; set; }
        public bool AllowMove { get; set; }
        public bool AllowSize { get; set; }
        public bool AllowFocus { get; set; }
        public DefaultBoolean AllowGroup { get; set; }
        public bool AllowShowHide { get; set; }
        public bool AllowIncrementalSearch { get; set; }
        public DefaultBoolean AllowMerge { get; set; }
        public bool FixedWidth { get; set; }
        public bool ShowCaption { get; set; }
        public bool TabStop { get; set; }
    }
}
