// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using DevExpress.Utils;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid.Views.Grid
{
    /// <summary>Editing and row behaviour; Editable/ReadOnly decide whether cells can be edited.</summary>
    public class GridOptionsBehavior : ViewBaseOptions
    {
        public bool Editable { get { return Get(true); } set { Set(value); } }
        public bool ReadOnly { get { return Get(false); } set { Set(value); } }
        public DefaultBoolean AllowAddRows { get { return Get(DefaultBoolean.Default); } set { Set(value); } }
        public DefaultBoolean AllowDeleteRows { get { return Get(DefaultBoolean.Default); } set { Set(value); } }
        public DefaultBoolean AllowFixedGroups { get { return Get(DefaultBoolean.Default); } set { Set(value); } }
        public bool AutoExpandAllGroups { get { return Get(false); } set { Set(value); } }
        public bool AutoPopulateColumns { get { return Get(true); } set { Set(value); } }
        public EditorShowMode EditorShowMode { get { return Get(EditorShowMode.Default); } set { Set(value); } }
        public DevExpress.Data.CacheRowValuesMode CacheValuesOnRowUpdating { get { return Get(DevExpress.Data.CacheRowValuesMode.CacheAll); } set { Set(value); } }
        public bool CopyToClipboardWithColumnHeaders { get { return Get(true); } set { Set(value); } }
        public bool KeepFocusedRowOnUpdate { get { return Get(true); } set { Set(value); } }
        public bool KeepGroupExpandedOnSorting { get { return Get(true); } set { Set(value); } }
        public bool SmartVertScrollBar { get { return Get(true); } set { Set(value); } }
    }

    /// <summary>What is drawn: indicator, headers, lines, group panel, alternating rows, auto column width.</summary>
    public class GridOptionsView : ViewBaseOptions
    {
        public bool ShowIndicator { get { return Get(true); } set { Set(value); } }
        public bool ShowColumnHeaders { get { return Get(true); } set { Set(value); } }
        public bool ShowGroupPanel { get { return Get(true); } set { Set(value); } }
        public bool ShowHorzLines { get { return Get(true); } set { Set(value); } }
        public bool ShowVertLines { get { return Get(true); } set { Set(value); } }
        public bool ColumnAutoWidth { get { return Get(true); } set { Set(value); } }
        public bool EnableAppearanceEvenRow { get { return Get(false); } set { Set(value); } }
        public bool EnableAppearanceOddRow { get { return Get(false); } set { Set(value); } }
        public bool RowAutoHeight { get { return Get(false); } set { Set(value); } }
        public bool ShowDetailButtons { get { return Get(true); } set { Set(value); } }
        public bool ShowGroupExpandCollapseButtons { get { return Get(true); } set { Set(value); } }
        public bool AllowHtmlDrawHeaders { get { return Get(false); } set { Set(value); } }
        public ShowFilterPanelMode ShowFilterPanelMode { get { return Get(ShowFilterPanelMode.Default); } set { Set(value); } }
        public DevExpress.XtraGrid.Views.Base.GridAnimationType AnimationType { get { return Get(GridAnimationType.Default); } set { Set(value); } }
    }

    /// <summary>Selection: MultiSelect and its mode, and which focus highlights are drawn.</summary>
    public class GridOptionsSelection : ViewBaseOptions
    {
        public bool MultiSelect { get { return Get(false); } set { Set(value); } }
        public GridMultiSelectMode MultiSelectMode { get { return Get(GridMultiSelectMode.RowSelect); } set { Set(value); } }
        public bool EnableAppearanceFocusedCell { get { return Get(true); } set { Set(value); } }
        public bool EnableAppearanceFocusedRow { get { return Get(true); } set { Set(value); } }
        public bool EnableAppearanceHideSelection { get { return Get(true); } set { Set(value); } }
        public bool UseIndicatorForSelection { get { return Get(true); } set { Set(value); } }
    }

    /// <summary>What a user may change: sort, move and resize columns.</summary>
    public class GridOptionsCustomization : ViewBaseOptions
    {
        public bool AllowSort { get { return Get(true); } set { Set(value); } }
        public bool AllowFilter { get { return Get(true); } set { Set(value); } }
        public bool AllowGroup { get { return Get(true); } set { Set(value); } }
        public bool AllowColumnMoving { get { return Get(true); } set { Set(value); } }
        public bool AllowColumnResizing { get { return Get(true); } set { Set(value); } }
        public bool AllowQuickHideColumns { get { return Get(true); } set { Set(value); } }
        public bool AllowRowSizing { get { return Get(false); } set { Set(value); } }
    }

    /// <summary>Which built-in menus show; the stand-in shows only the menu that PopupMenuShowing handlers fill.</summary>
    public class GridOptionsMenu : ViewBaseOptions
    {
        public bool EnableColumnMenu { get { return Get(true); } set { Set(value); } }
        public bool EnableFooterMenu { get { return Get(true); } set { Set(value); } }
        public bool EnableGroupPanelMenu { get { return Get(true); } set { Set(value); } }
        public DefaultBoolean ShowAddNewSummaryItem { get { return Get(DefaultBoolean.Default); } set { Set(value); } }
        public bool ShowAutoFilterRowItem { get { return Get(true); } set { Set(value); } }
        public bool ShowDateTimeGroupIntervalItems { get { return Get(true); } set { Set(value); } }
        public bool ShowGroupSortSummaryItems { get { return Get(true); } set { Set(value); } }
    }

    public class GridOptionsFilter : ViewBaseOptions
    {
        public bool AllowColumnMRUFilterList { get { return Get(true); } set { Set(value); } }
        public bool AllowFilterEditor { get { return Get(true); } set { Set(value); } }
        public bool AllowFilterIncrementalSearch { get { return Get(true); } set { Set(value); } }
        public bool AllowMRUFilterList { get { return Get(true); } set { Set(value); } }
        public bool AllowMultiSelectInCheckedFilterPopup { get { return Get(true); } set { Set(value); } }
    }

    public class GridOptionsDetail : ViewBaseOptions
    {
        public bool EnableDetailToolTip { get { return Get(false); } set { Set(value); } }
        public bool EnableMasterViewMode { get { return Get(true); } set { Set(value); } }
        public bool ShowDetailTabs { get { return Get(true); } set { Set(value); } }
    }

    public class GridOptionsHint : ViewBaseOptions
    {
        public bool ShowCellHints { get { return Get(true); } set { Set(value); } }
    }

    /// <summary>Keyboard navigation; EnterMoveNextColumn makes Enter move to the next cell.</summary>
    public class GridOptionsNavigation : ViewBaseOptions
    {
        public bool AutoFocusNewRow { get { return Get(false); } set { Set(value); } }
        public bool AutoMoveRowFocus { get { return Get(true); } set { Set(value); } }
        public bool EnterMoveNextColumn { get { return Get(false); } set { Set(value); } }
    }

    public class GridOptionsFind : ViewBaseOptions
    {
        public bool AllowFindPanel { get { return Get(true); } set { Set(value); } }
        public int FindDelay { get { return Get(1000); } set { Set(value); } }
    }
}
