// Stand-in for DevExpress (not available here), written from the first commit's callers.
using System;

namespace DevExpress.XtraTreeList
{
    /// <summary>What a TreeList paints; a change lays the tree out again.</summary>
    public class TreeListOptionsView
    {
        bool showColumns = true, showIndicator = true, showHorzLines = true, showVertLines = true, showCheckBoxes, showFocusedFrame = true,
            autoWidth = true, enableAppearanceEvenRow, enableAppearanceOddRow, showIndentAsRowStyle;

        internal event EventHandler Changed;
        void Set(ref bool field, bool value) { if (field == value) return; field = value; var h = Changed; if (h != null) h(this, EventArgs.Empty); }

        public bool ShowColumns { get { return showColumns; } set { Set(ref showColumns, value); } }
        public bool ShowIndicator { get { return showIndicator; } set { Set(ref showIndicator, value); } }
        public bool ShowHorzLines { get { return showHorzLines; } set { Set(ref showHorzLines, value); } }
        public bool ShowVertLines { get { return showVertLines; } set { Set(ref showVertLines, value); } }
        public bool ShowCheckBoxes { get { return showCheckBoxes; } set { Set(ref showCheckBoxes, value); } }
        public bool ShowFocusedFrame { get { return showFocusedFrame; } set { Set(ref showFocusedFrame, value); } }
        /// <summary>Stretch the columns over the tree's width (no horizontal scrolling).</summary>
        public bool AutoWidth { get { return autoWidth; } set { Set(ref autoWidth, value); } }
        public bool EnableAppearanceEvenRow { get { return enableAppearanceEvenRow; } set { Set(ref enableAppearanceEvenRow, value); } }
        public bool EnableAppearanceOddRow { get { return enableAppearanceOddRow; } set { Set(ref enableAppearanceOddRow, value); } }
        /// <summary>Paint the indent in the row's style (kept; the indent is always painted like the row here).</summary>
        public bool ShowIndentAsRowStyle { get { return showIndentAsRowStyle; } set { Set(ref showIndentAsRowStyle, value); } }
    }
}
