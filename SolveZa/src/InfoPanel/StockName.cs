/*
 * Paints a one-row panel with the current security's code and name. The client area is filled with
 * the background colour first. When a code is set, the code is right-aligned in the left half of
 * the content area and the name left-aligned in the right half, so the two meet at the centre.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using LorreNor;
using SolveZa.Service;

namespace SolveZa.InfoPanel
{
    /// <summary>
    /// 个股名称
    /// </summary>
    class StockName : InfoPanelChartBase
    {

        /// <summary>
        /// 构造
        /// </summary>
        public StockName()
            : base(false)
        {
            IsFixedRowHeight = true;
        }

        /// <summary>
        /// 分析图名称
        /// </summary>
        public override string ChartName
        {
            get { return "stockname"; }
        }

        /// <summary>
        /// 最小高度
        /// </summary>
        public override int LayoutMinHeight
        {
            get
            {
                // The extra pixel matches the one-pixel downward shift applied to both text
                // rectangles.
                return RowHeight + 1;
            }
        }

        /// <summary>
        /// 绘制背景
        /// </summary>
        /// <param name="graphics"></param>
        public override void DrawBackground(System.Drawing.Graphics graphics)
        {
            graphics.FillRectangle(QuoteDrawService.BrushColorBackGround, this.ClientRectangle);

            // With Code zero only the background is painted.
            if (this.Code != 0)
            {
                // Halves use integer division: a content width of 201 gives two 100-pixel halves,
                // leaving the last column empty.
                DrawTools.DrawNumber(graphics, Dc.GetFieldDataString(Code, FieldIndex.FieldCode), QuoteDrawService.BrushColorCode.Color, 
                    new Rectangle(this.ContentRectangle.X, this.ContentRectangle.Y + 1, this.ContentRectangle.Width / 2, this.ContentRectangle.Height),
                    QuoteDrawService.StringFormat_VCenter_HRight);
                graphics.DrawString(Dc.GetFieldDataString(Code, FieldIndex.FieldName), QuoteFontManager.CurrentQuoteFont.Font10, QuoteDrawService.BrushColorName,
                    new Rectangle(this.ContentRectangle.X + this.ContentRectangle.Width / 2, this.ContentRectangle.Y + 1, this.ContentRectangle.Width / 2, this.ContentRectangle.Height),
                     QuoteDrawService.StringFormat_VCenter_HLeft);
            }
        }
    }
}
