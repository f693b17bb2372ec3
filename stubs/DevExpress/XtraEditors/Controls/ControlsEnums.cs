// Stand-in for DevExpress (not available here), written from the callers in the first commit.
namespace DevExpress.XtraEditors.Controls
{
    public enum BorderStyles { NoBorder, Simple, Flat, HotFlat, UltraFlat, Style3D, Office2003, Default }
    public enum ButtonPredefines { Glyph, Close, Right, Left, Up, Down, Ellipsis, Combo, OK, Plus, Minus, Redo, Undo, Delete, Search, Clear, SpinUp, SpinDown, SpinLeft, SpinRight, DropDown }
    public enum TextEditStyles { Standard, DisableTextEditor, HideTextEditor }
    public enum CheckStyles { Standard, Radio, Style1, Style2, Style3, Style4, Style5, Style6, Style7, Style8, Style9, Style10, Style11, Style12, Style13, Style14, Style15, Style16, UserDefined, Default }
    public enum EditValueChangedFiringMode { Default, Buffered }
    public enum ResizeMode { Default, FrameResize, LiveResize }
    public enum PopupCloseMode { Normal, Cancel, Immediate, ButtonClick, CloseUpKey }
    public enum BestFitMode { None, BestFit, BestFitResizePopup }
    public enum PictureSizeMode { Clip, Stretch, Zoom, StretchHorizontal, StretchVertical, Squeeze }
    public enum NullStyle { Unchecked, Inactive, Grayed }
    public enum HighlightStyle { Default, Standard, Skinned }
    public enum ShowDropDown { Never, SingleClick, DoubleClick }
    public enum DetailLevel { Default, Minimum, Full }
    public enum CheckBoxOptionsStyle { Default, CheckBox, Radio }
    public enum DateOnError { Default, NullDate, Today, Undo }
    public enum SearchMode { OnlyInPopup, AutoComplete, AutoFilter, AutoSearch }
    public enum PictureStoreMode { Default, Image, ByteArray }
    public enum RadioGroupItemsLayout { Default, Column, Flow }
    public enum ExceptionMode { Default, DisplayError, ThrowException, NoAction, Ignore }
}
