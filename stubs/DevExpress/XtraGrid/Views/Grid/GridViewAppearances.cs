// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using System;
using DevExpress.Utils;

namespace DevExpress.XtraGrid.Views.Grid
{
    /// <summary>The appearances of a grid view's elements; a change repaints the grid.</summary>
    public class GridViewAppearances
    {
        internal Action Changed;

        AppearanceObject Make() { var a = new AppearanceObject(); a.Changed += delegate { if (Changed != null) Changed(); }; return a; }

        public GridViewAppearances()
        {
            Row = Make(); EvenRow = Make(); OddRow = Make(); FocusedRow = Make(); FocusedCell = Make(); SelectedRow = Make();
            HideSelectionRow = Make(); HeaderPanel = Make(); GroupPanel = Make(); GroupRow = Make(); GroupFooter = Make(); GroupButton = Make();
            FooterPanel = Make(); Preview = Make(); VertLine = Make(); HorzLine = Make(); Empty = Make(); FixedLine = Make(); BandPanel = Make();
        }

        public AppearanceObject Row { get; private set; }
        public AppearanceObject EvenRow { get; private set; }
        public AppearanceObject OddRow { get; private set; }
        public AppearanceObject FocusedRow { get; private set; }
        public AppearanceObject FocusedCell { get; private set; }
        public AppearanceObject SelectedRow { get; private set; }
        public AppearanceObject HideSelectionRow { get; private set; }
        public AppearanceObject HeaderPanel { get; private set; }
        public AppearanceObject GroupPanel { get; private set; }
        public AppearanceObject GroupRow { get; private set; }
        public AppearanceObject GroupFooter { get; private set; }
        public AppearanceObject GroupButton { get; private set; }
        public AppearanceObject FooterPanel { get; private set; }
        public AppearanceObject Preview { get; private set; }
        public AppearanceObject VertLine { get; private set; }
        public AppearanceObject HorzLine { get; private set; }
        public AppearanceObject Empty { get; private set; }
        public AppearanceObject FixedLine { get; private set; }
        public AppearanceObject BandPanel { get; private set; }
        /// <summary>Releases the appearances: the view is no longer told of their changes.</summary>
        public void Dispose() { Changed = null; }
    }
}
