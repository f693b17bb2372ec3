/*
 * Draws a page of tick-by-tick deal records, one row per record, starting at startindex for at
 * most viewCount rows. Each row shows the time, open/close status text, and the price coloured
 * against the current price. It also shows an arrow comparing the price with the previous drawn
 * row and, for records whose Flag is not 4, three volume figures. Records are cast to
 * OneIndexFuturesDealDataRec, so the list is expected to hold that type. The background is filled
 * first, so with a Code of 0 or null data the area is only cleared.
 */
using System.Collections.Generic;
using System.Drawing;
using LorreNor;
using SolveZa.Base;
using SolveZa.Service;

namespace SolveZa.InfoPanel
{
    /// <summary>
    /// 成交细节显示
    /// </summary>
    class IfTickDetail : InfoPanelChartBase
    {
        public IfTickDetail()
            : base(false)
        {

        }

        public override string ChartName
        {
            get { return "iftickdetail"; }
        }

        /// <summary>
        /// Rows are laid out at RowHeight steps from the top, and the loop stops early when
        /// startindex plus the row index reaches data.Count.
        /// </summary>
        public void DrawData(Graphics graphics, IList<OneDealDataRec> data, int startindex, int viewCount)
        {
            graphics.FillRectangle(QuoteDrawService.BrushColorBackGround, ClientRectangle);
            string priceFormat = SecurityAttribute.GetPriceAccuracy(Code);
            if (Code != 0 && data != null)
            {
                int dcount = data.Count;
                // The current price is read once per call and used to colour every row's price.
                float nowPrice = Dc.GetFieldDataSingle(Code, FieldIndex.Now);
                for (int i = 0; i < viewCount; i++)
                {
                    if (i + startindex >= dcount)
                        break;

                    //绘制时间
                    RectangleF rect = new RectangleF(ClientRectangle.X, ClientRectangle.Y + i * RowHeight, ClientRectangle.Width, RowHeight);
                    // Time fields are zero-padded to two digits, e.g. 9, 5, 3 becomes "09:05:03";
                    // the status text after it is drawn in the down colour when Flag is 1 and
                    // otherwise in the up colour.
                    DrawTools.DrawNumber(graphics,
                        string.Format("{0:D2}:{1:D2}:{2:D2}", data[i + startindex].Hour, data[i + startindex].Mint, data[i + startindex].Second),
                        QuoteDrawService.BrushColorNormal.Color,
                        rect, QuoteDrawService.StringFormat_VCenter_HLeft);

                    //绘制开仓平仓标志
                    DrawTools.DrawSongFontText(graphics, ((OneIndexFuturesDealDataRec)data[i + startindex]).OpenCloseStatus,
                        data[i + startindex].Flag == 1 ? QuoteDrawService.BrushColorDown.Color : QuoteDrawService.BrushColorUp.Color,
                        rect, QuoteDrawService.StringFormat_VCenter_HRight);

                    //绘制成交价
                    rect = new RectangleF(ClientRectangle.X + 0.25f * ClientRectangle.Width, ClientRectangle.Y + i * RowHeight, ClientRectangle.Width * 0.55f, RowHeight);
                    // The accuracy string for the code is spliced into a composite format, so the
                    // decimal places follow the security.
                    string priceString = string.Format("{0:" + priceFormat + "}", data[i + startindex].Price);
                    // The text width in Font10 places the arrow just after the price digits.
                    float priceLength = graphics.MeasureString(priceString, QuoteFontManager.CurrentQuoteFont.Font10).Width;

                    // A price above the current price uses the up colour, one below uses the down
                    // colour, and an equal price uses the same-price colour.
                    DrawTools.DrawNumber(graphics, priceString,
                        data[i + startindex].Price > nowPrice ? QuoteDrawService.BrushColorUp.Color : data[i + startindex].Price < nowPrice ? QuoteDrawService.BrushColorDown.Color : QuoteDrawService.BrushColorSame.Color,
                        rect, QuoteDrawService.StringFormat_VCenter_HLeft);
                    // The test is on the view row, not the data index, so the first drawn row
                    // never gets an arrow even when startindex is above 0.
                    if (i - 1 >= 0)
                    {
                        // Nearest-neighbour sampling and a half-pixel offset keep the small arrow
                        // crisp; afterwards the modes are set to Bilinear and Default, not read
                        // back from before.
                        graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor;
                        graphics.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.Half;

                        if (data[i + startindex].Price > data[i + startindex - 1].Price)
                        {
                            // The arrow is drawn at its own image size, 4 pixels below the row
                            // top; equal prices draw no arrow.
                            graphics.DrawImage(Dc.PriceUpImg, new RectangleF(rect.X + priceLength, rect.Y + 4, Dc.PriceUpImg.Width, Dc.PriceUpImg.Height));
                        }
                        else if (data[i + startindex].Price < data[i + startindex - 1].Price)
                        {
                            graphics.DrawImage(Dc.PriceDownImg, new RectangleF(rect.X + priceLength, rect.Y + 4, Dc.PriceDownImg.Width, Dc.PriceDownImg.Height));
                        }
                        graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.Bilinear;
                        graphics.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.Default;
                    }

                    //flag为4是买卖标志
                    if (data[i + startindex].Flag != 4)
                    {
                        //绘制成交量
                        DrawTools.DrawNumber(graphics, ((OneIndexFuturesDealDataRec)data[i + startindex]).CloseVolume.ToString(), QuoteDrawService.BrushColorVolumn.Color,
                            rect, QuoteDrawService.StringFormat_VCenter_HRight);


                        // CloseVolume above is right-aligned in the price rectangle (25% to 80% of
                        // width), while this rectangle spans 50% to 70%, holding Volume
                        // left-aligned and OpenVolume right-aligned; a width of 200 puts right
                        // edges at 160 and 140.
                        rect = new RectangleF(ClientRectangle.X + 0.5f * ClientRectangle.Width, ClientRectangle.Y + i * RowHeight, ClientRectangle.Width * 0.2f, RowHeight);
                        // The volume colour follows the same Flag rule as the open/close status.
                        DrawTools.DrawNumber(graphics, data[i + startindex].Volume.ToString(),
                            data[i + startindex].Flag == 1 ? QuoteDrawService.BrushColorDown.Color : QuoteDrawService.BrushColorUp.Color,
                            rect, QuoteDrawService.StringFormat_VCenter_HLeft);
                        //绘制持仓量                   
                        DrawTools.DrawNumber(graphics, ((OneIndexFuturesDealDataRec)data[i + startindex]).OpenVolume.ToString(), QuoteDrawService.BrushColorVolumn.Color,
                            rect, QuoteDrawService.StringFormat_VCenter_HRight);
                    }
                }
            }
        }
    }
}
