/*
 * Gives main quote views a shared gradient title-bar painter and a SetDefault hook that does
 * nothing unless a view overrides it.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using LorreNor;
using SolveZa.Base;

namespace SolveZa.QuoteMain
{
    public abstract class QM_BaseMainView : QuoteControlBase
    {
        /// <summary>
        /// Draws a gradient title bar over the rectangle. It returns at once on a zero width or a
        /// height of zero or one, where a LinearGradientBrush cannot be built from an empty rectangle.
        /// </summary>
        protected void DrawTitle(Rectangle rectangle, string title, Graphics graphics)
        {
            if (rectangle.Height == 0 || rectangle.Height == 1 || rectangle.Width == 0)
            {
                return;
            }

            // The drawn area starts 1 pixel down and is 1 pixel shorter; for example, (0,0,100,20)
            // becomes (0,1,100,19).
            Rectangle clientRectangle = new Rectangle(rectangle.Left, rectangle.Top + 1, rectangle.Width, rectangle.Height - 1);
            graphics.FillRectangle(QuoteDrawService.BrushColorBackGround, clientRectangle);

            using (LinearGradientBrush bg_brush =
                new LinearGradientBrush(clientRectangle, ColorThemeManager.CurrentColorTheme.CommonButtonBeginColor,
                                        ColorThemeManager.CurrentColorTheme.CommonButtonEndColor, 90))
            {
                // The fill is 1 pixel wider than the gradient rectangle so the right edge is
                // covered.
                graphics.FillRectangle(bg_brush, new Rectangle(clientRectangle.Left, clientRectangle.Top, clientRectangle.Width + 1, clientRectangle.Height));
            }

            // A highlight line runs along the top, and a darker line runs along the last row at
            // Bottom - 1.
            graphics.DrawLine(QuoteDrawService.PenCommonButtonUpHighLightColor, clientRectangle.Left, clientRectangle.Top, clientRectangle.Right, clientRectangle.Top);
            graphics.DrawLine(QuoteDrawService.PenCommonButtonDownLineColor, clientRectangle.Left, clientRectangle.Bottom - 1, clientRectangle.Right, clientRectangle.Bottom - 1);

            // The text box is moved 2 pixels down inside the bar before centring.
            RectangleF textRect = new RectangleF(clientRectangle.X, clientRectangle.Y + 2, clientRectangle.Width, clientRectangle.Height - 1);
            graphics.DrawString(title, QuoteFontManager.CurrentQuoteFont.Font9, QuoteDrawService.BrushColorHTabFontNormal, textRect, QuoteDrawService.StringFormat_VCenter_HCenter);
        }

        /// <summary>
        /// QM_AHStockPriceRatio overrides this to load its report once.
        /// </summary>
        public virtual void SetDefault() { }
    }
}
