// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
    /// <summary>Sets a back color from an appearance; a see-through color is skipped on controls that refuse one.</summary>
    internal static class ColorHelper
    {
        public static void SetBackColor(Control control, Color color)
        {
            if (control == null || color.IsEmpty) return;
            try { control.BackColor = color; }
            catch (ArgumentException) { }
        }
    }
}
