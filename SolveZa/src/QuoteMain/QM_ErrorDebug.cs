/*
 * Main view that paints its base background plus the fixed text 沪港通, offset 100 px right of Left
 * and 100 px below Top.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SolveZa.Base;
using LorreNor;

namespace SolveZa.QuoteMain
{
    public class QM_ErrorDebug : QM_BaseMainView
    {
        protected override void OnSizeChanged(EventArgs e)
        {
            // A zero or negative size skips both the base resize handling and the redraw.
            if (Width <= 0 || Height <= 0)
            {
                return;
            }

            base.OnSizeChanged(e);
            this.InvalidateRegion(this);
        }

        public override void DrawBackground(Graphics graphics)
        {
            base.DrawBackground(graphics);

            graphics.DrawString("沪港通", QuoteFontManager.CurrentQuoteFont.Font10,
                QuoteDrawService.BrushColorUp, Left + 100, Top + 100);
        }
    }
}
