// Stand-in for DevExpress, written from the callers in the first commit: the enums of DevExpress.XtraBars.
using System;

namespace DevExpress.XtraBars
{
    /// <summary>How an item shows in a bar: Standard is the default (glyph if any, else caption).</summary>
    public enum BarItemPaintStyle { Standard, Caption, CaptionInMenu, CaptionGlyph }

    /// <summary>Where a bar is docked; Standalone puts it into its StandaloneBarDockControl.</summary>
    public enum BarDockStyle { None, Left, Top, Right, Bottom, Standalone }

    public enum BarItemVisibility { Always, Never, OnlyInCustomizing }

    public enum BarButtonStyle { Default, Check, DropDown }

    /// <summary>Which settings a link overrides over its item's.</summary>
    [Flags]
    public enum BarLinkUserDefines { None = 0, Caption = 1, PaintStyle = 2, Width = 4 }

    [Flags]
    public enum BarCanDockStyle { None = 0, Floating = 1, Left = 2, Top = 4, Right = 8, Bottom = 16, Standalone = 32, All = 63 }

    [Flags]
    public enum BarOptionFlags { None = 0 }
}
