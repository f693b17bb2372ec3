using System.Drawing;

namespace CyriTo
{
    /// <summary>
    /// 框架统一配色
    /// </summary>
    public static class EMColor
    {
        public static readonly Color ControlBackColor = Color.White;
        public static readonly Color TableSelectedRowBackColor = Color.FromArgb(255, 79, 3);
        public static readonly Color TableSelectedRowForeColor = Color.White;
        public static readonly Color TableHideSelectionRowBackColor = Color.FromArgb(255, 214, 191);
        public static readonly Color TableHideSelectionRowForeColor = Color.Black;
        public static readonly Color TreeSelectedRowBackColor = Color.FromArgb(255, 79, 3);
        public static readonly Color TreeSelectedRowForeColor = Color.White;
        public static readonly Color TreeHideSelectionRowBackColor = Color.FromArgb(255, 214, 191);
    }
}
