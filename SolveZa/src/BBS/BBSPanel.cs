/*
 * Draws a one-pixel separator line along the bottom row of the panel's client area in OnPaint,
 * using the shared split-line pen.
 */
using System.Windows.Forms;
using System.Drawing;
using LorreNor;

namespace SolveZa.BBS
{
    class BBSPanel : Panel
    {
        public BBSPanel( )
        {
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.DrawLine(QuoteDrawService.PenBBSSplitLineColor,  this.ClientRectangle.Left, this.ClientRectangle.Bottom - 1, this.ClientRectangle.Right, this.ClientRectangle.Bottom - 1);
        }
    }
}
