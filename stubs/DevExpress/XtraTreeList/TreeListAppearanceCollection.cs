// Stand-in for DevExpress (not available here), written from the first commit's callers.
using System;
using DevExpress.Utils;

namespace DevExpress.XtraTreeList
{
    /// <summary>The looks of a TreeList's elements; a change repaints the tree.</summary>
    public class TreeListAppearanceCollection
    {
        public TreeListAppearanceCollection()
        {
            foreach (var a in new[] { Empty, EvenRow, OddRow, Row, FocusedRow, FocusedCell, SelectedRow, HideSelectionRow, HeaderPanel,
                                      FooterPanel, GroupButton, GroupFooter, HorzLine, VertLine, TreeLine, Preview })
                a.Changed += delegate { var h = Changed; if (h != null) h(this, EventArgs.Empty); };
        }

        internal event EventHandler Changed;

        public AppearanceObject Empty { get; } = new AppearanceObject();
        public AppearanceObject EvenRow { get; } = new AppearanceObject();
        public AppearanceObject OddRow { get; } = new AppearanceObject();
        public AppearanceObject Row { get; } = new AppearanceObject();
        public AppearanceObject FocusedRow { get; } = new AppearanceObject();
        public AppearanceObject FocusedCell { get; } = new AppearanceObject();
        public AppearanceObject SelectedRow { get; } = new AppearanceObject();
        public AppearanceObject HideSelectionRow { get; } = new AppearanceObject();
        public AppearanceObject HeaderPanel { get; } = new AppearanceObject();
        public AppearanceObject FooterPanel { get; } = new AppearanceObject();
        public AppearanceObject GroupButton { get; } = new AppearanceObject();
        public AppearanceObject GroupFooter { get; } = new AppearanceObject();
        public AppearanceObject HorzLine { get; } = new AppearanceObject();
        public AppearanceObject VertLine { get; } = new AppearanceObject();
        public AppearanceObject TreeLine { get; } = new AppearanceObject();
        public AppearanceObject Preview { get; } = new AppearanceObject();
    }
}
