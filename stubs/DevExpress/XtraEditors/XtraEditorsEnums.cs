// Stand-in for DevExpress (not available here), written from the callers in the first commit.
namespace DevExpress.XtraEditors
{
    public enum ImageLocation { Default, TopLeft, TopCenter, TopRight, MiddleLeft, MiddleCenter, MiddleRight, BottomLeft, BottomCenter, BottomRight, AboveText, BelowText }
    public enum LabelAutoSizeMode { Default, None, Horizontal, Vertical }
    public enum SplitFixedPanel { None, Panel1, Panel2 }
    public enum SplitPanelVisibility { Both, Panel1, Panel2 }
    public enum SplitCollapsePanel { None, Panel1, Panel2 }
    public enum HotTrackSelectMode { SelectItemOnHotTrack, SelectItemOnHotTrackEx, SelectItemOnClick, SelectItemOptionally }
    public enum GroupElementLocation { Default, BeforeText, AfterText }
    public enum BaseListBoxControlSelectionMode { One, MultiSimple, MultiExtended }
    public enum TrackBarValueChangedMode { Default, OnMouseUp }
    public enum DropDownArrowStyle { Default, Show, Hide, SplitButton }
    public enum ProgressViewStyle { Default, Solid, Broken }
    public enum NavigatorButtonType { First, PrevPage, Prev, Next, NextPage, Last, Append, Remove, Edit, EndEdit, CancelEdit, Custom }
    public enum NavigatorButtonsTextLocation { None, Begin, Center, End }
    public enum LineOrientation { Default, Horizontal, Vertical }
    public enum ImageAlignToText { None, LeftTop, LeftCenter, LeftBottom, RightTop, RightCenter, RightBottom, TopLeft, TopCenter, TopRight, BottomLeft, BottomCenter, BottomRight }
    public enum LabelLineStyle { Default, Solid, Dash, Dot }
}
