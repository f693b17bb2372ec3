using System.Windows.Forms;
using System.Drawing;

namespace LorreLio
{
    /// <summary>
    /// Keeps the professional renderer's drawing but replaces the strip border with a plain gray
    /// outline.
    /// </summary>
    public class MenuDropDownStripRender : ToolStripProfessionalRenderer
    {

        protected override void OnRenderToolStripBorder(ToolStripRenderEventArgs e)
        {
            using (Pen p = new Pen(Color.Gray))
            {
                // Subtracting one keeps the outline inside the strip, so a 100-pixel width gets
                // its right edge at pixel 99.
                e.Graphics.DrawRectangle(p, new Rectangle(0, 0, e.AffectedBounds.Width - 1, e.AffectedBounds.Height - 1));
            }
        }
    }
}
