// Stand-in for DevExpress, written from the callers in the first commit: Bar.OptionsBar. Hidden hides the
// bar and DrawDragBorder shows the grip; the rest are kept as set (bars here are never customised or moved).
namespace DevExpress.XtraBars
{
    public class BarOptions
    {
        private readonly Bar bar;
        private bool hidden;
        private bool drawDragBorder = true;

        internal BarOptions(Bar bar)
        {
            this.bar = bar;
        }

        public bool Hidden
        {
            get { return hidden; }
            set { hidden = value; bar.UpdateStrip(); }
        }

        public bool DrawDragBorder
        {
            get { return drawDragBorder; }
            set { drawDragBorder = value; bar.UpdateStrip(); }
        }

        public bool UseWholeRow { get; set; }
        public bool AllowQuickCustomization { get; set; } = true;
        public bool DisableClose { get; set; }
        public bool DisableCustomization { get; set; }
        public bool RotateWhenVertical { get; set; } = true;
        public bool AllowCollapse { get; set; }
        public bool AllowDelete { get; set; }
    }
}
