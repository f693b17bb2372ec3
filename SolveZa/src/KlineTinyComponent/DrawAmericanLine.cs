/*
 * Draws the visible K-line bars as American (OHLC) bars in a tiny K-line chart. Each bar is a
 * vertical line from low to high, with a left tick for the open and a right tick for the close.
 * The parent chart's coordinate type, linear or logarithmic, and its value range map prices to
 * pixels. Each close's y is stored in the parent's PositionYList. When enabled, the bars holding
 * the highest high and lowest low get a price label with an arrow, placed by MarkMinAndMaxValue.
 */
using System;
using System.Linq;
using System.Drawing;
using DalsaVexDataIO;
using DalsaVexInd;
using LorreNor;
using CyriTo;
using DalsaVexDataCore;
using System.Windows.Forms;

namespace SolveZa.KlineTinyComponent
{
    /// <summary>
    /// 美国线
    /// </summary>
    class DrawAmericanLine : DrawBase
    {
        private Indicator _indicatorData;
        public Indicator IndicatorData
        {
            get { return _indicatorData; }
            set { _indicatorData = value; }
        }

        /// <summary>
        /// 美国线
        /// </summary>
        public DrawAmericanLine()
            :
            base()
        { }

        /// <summary>
        /// The only drawing entry point, called by the surrounding chart.
        /// </summary>
        public override void DrawQuote(Graphics graphics)
        {
            DrawUsa(graphics);
        }

        /// <summary>
        /// 绘制美国线
        /// </summary>
        /// <param name="graph">绘图对象</param>
        private void DrawUsa(Graphics graph)
        {
            // Reads the container on each call. Drawing stops when no start index has been set.
            ParentContainer = (ParentControl.ParentControl as TinyKLineContainer);
            if (ParentContainer.CurrentIndex < 0)
            { return; }

            // Refilled below with one rounded close y per drawn bar, in bar order.
            ParentControl.PositionYList.Clear();

            PointF minPricePoint = PointF.Empty;
            PointF maxPricePoint = PointF.Empty;

            // armWidth is the tick length. Open and close ticks are only drawn when it exceeds 1.
            int armWidth = KLineBase.AdjustBarWidth(ParentContainer.BarWidth);
            float zoomRatio;        //坐标与坐标之间的比例
            float open, end, high, low;
            float currX, currOpenY, currEndY, currHighY, currLowY;
            int currBarXCenter;

            for (int i = ParentContainer.CurrentIndex; i < ParentContainer.CurrentIndex + ParentContainer.CurrentNumber; i++)
            {
                // Returns as soon as an index leaves KData or the value range is zero. Returning
                // here also skips the max/min labels. The zero-range check prevents dividing by
                // zero below.
                if (i < 0 || i >= ParentContainer.KData.Count || ParentControl.AllMaxQuota.Equals(ParentControl.AllMinQuota))
                {
                    return;
                }
                open = ParentContainer.KData[i].Open;
                end = ParentContainer.KData[i].Close;
                high = ParentContainer.KData[i].High;
                low = ParentContainer.KData[i].Low;
                zoomRatio = 1.0F;

                //坐标系类型！
                if (ParentControl.CorType == CoordType.Normal || ParentControl.CorType == CoordType.Percentage)
                {
                    // Percentage axes use the same linear scale as Normal ones. For example, a
                    // height of 200 with a range of 10 to 20 gives 20 px per unit, so a price of
                    // 15 sits 100 px above the bottom.
                    zoomRatio = ParentControl.DataArea.Height / (ParentControl.AllMaxQuota - ParentControl.AllMinQuota);
                }
                if (ParentControl.CorType == CoordType.Logarithmic)
                {
                    // On a log axis, pixels are spread over log10(max/min). For a range of 10 to
                    // 20 and a height of 200, that is 200/0.301 ≈ 664 px per decade, so a price of
                    // 15 sits about 117 px above the bottom.
                    zoomRatio = Convert.ToSingle(ParentControl.DataArea.Height / (Math.Log10((Double)(ParentControl.AllMaxQuota / ParentControl.AllMinQuota))));
                }

                float cuty = ParentControl.DataArea.Y + ParentControl.DataArea.Height;
                // Bars are spaced 1.5 bar widths apart, with a 1.25 bar-width left margin. With
                // BarWidth 4, the third visible bar starts 2*6+5 = 17 px from DataArea.X.
                currX = ParentControl.DataArea.X + ((i - ParentContainer.CurrentIndex) * ParentContainer.BarWidth
                    * 1.5f) + (ParentContainer.BarWidth * 1.25f);  //起始x轴坐标
                currBarXCenter = Convert.ToInt32(Math.Floor(currX + (armWidth / 2f)));
                currOpenY = 1f; currEndY = 1f; currHighY = 1f; currLowY = 1f;
                // Each price maps to the bottom of the data area minus its scaled distance from
                // the minimum, so higher prices get smaller y values.
                currOpenY = cuty - ((ParentControl.CorType == CoordType.Logarithmic ? (float)Math.Log10((Double)(open / ParentControl.AllMinQuota)) : (open - ParentControl.AllMinQuota)) * zoomRatio);
                currEndY = cuty - ((ParentControl.CorType == CoordType.Logarithmic ? (float)Math.Log10((Double)(end / ParentControl.AllMinQuota)) : (end - ParentControl.AllMinQuota)) * zoomRatio);
                ParentControl.PositionYList.Add(Convert.ToInt32(currEndY));
                currHighY = cuty - ((ParentControl.CorType == CoordType.Logarithmic ? (float)Math.Log10((Double)(high / ParentControl.AllMinQuota)) : (high - ParentControl.AllMinQuota)) * zoomRatio);
                currLowY = cuty - ((ParentControl.CorType == CoordType.Logarithmic ? (float)Math.Log10((Double)(low / ParentControl.AllMinQuota)) : (low - ParentControl.AllMinQuota)) * zoomRatio);

                //根据开收盘价相对大小，画垂线
                graph.DrawLine(QuoteDrawService.PenUp, currBarXCenter, currLowY, currBarXCenter, currHighY);
                //画开盘和收盘的小横杠
                if (armWidth > 1)
                {
                    // The open tick runs from the bar's left edge to the center. The close tick
                    // runs from the center to the right edge.
                    graph.DrawLine(QuoteDrawService.PenUp, Convert.ToInt32(Math.Floor(currX)), currOpenY, currBarXCenter, currOpenY);
                    graph.DrawLine(QuoteDrawService.PenUp, currBarXCenter, currEndY, Convert.ToInt32(Math.Floor(currX)) + armWidth, currEndY);
                }

                // Records the top of the highest bar, but only if it is on screen and labels are
                // enabled.
                if (ParentControl.MaxPriceIndex != -1 && i == ParentControl.MaxPriceIndex && ParentControl.ShowMaxAndMinValue)
                {
                    maxPricePoint.X = currBarXCenter;
                    maxPricePoint.Y = currHighY;
                }

                if (ParentControl.MinPriceIndex != -1 && i == ParentControl.MinPriceIndex && ParentControl.ShowMaxAndMinValue)
                {
                    minPricePoint.X = currBarXCenter;
                    minPricePoint.Y = currLowY;
                }
            }

            // Without valid max and min indices into KData, no label is drawn.
            if (ParentControl.MaxPriceIndex < 0 || ParentControl.MaxPriceIndex >= ParentContainer.KData.Count ||
                ParentControl.MinPriceIndex < 0 || ParentControl.MinPriceIndex >= ParentContainer.KData.Count)
            { return; }
            float maxPrice = ParentContainer.KData[ParentControl.MaxPriceIndex].High;
            float minPrice = ParentContainer.KData[ParentControl.MinPriceIndex].Low;

            // A point left at PointF.Empty means that bar was not on screen, so its label is
            // skipped.
            if (maxPricePoint != PointF.Empty)
            {
                MarkMinAndMaxValue(maxPricePoint.X, maxPricePoint.Y, maxPrice, graph, true);
            }
            if (minPricePoint != PointF.Empty)
            {
                MarkMinAndMaxValue(minPricePoint.X, minPricePoint.Y, minPrice, graph, false);
            }
        }

        /// <summary>
        /// Places the label on the right of x if the data area has room for the price text plus an
        /// arrow, and on the left otherwise. The arrow always points back at (x, y). The max label
        /// (flag true) hangs below y, and the min label sits above y, lifted by one text height.
        /// </summary>
        private void MarkMinAndMaxValue(float x, float y, float price, Graphics g, bool flag)
        {
            ParentContainer = (ParentControl.ParentControl as TinyKLineContainer);
            if (ParentContainer == null)
            { return; }

            float cuty = 0f;
            float cutx = 0f;
            string arrorsString = "";
            string msgString = "";

            // Width of the price text with one arrow, used both for the room check and for
            // shifting the label left.
            int msgW = TextRenderer.MeasureText(price.ToString(ParentContainer.PriceFormat) + "↘", QuoteFontManager.CurrentQuoteFont.FontArial8).Width;
            if (ParentControl.DataArea.X + ParentControl.DataArea.Width - x > msgW)
            {
                if (flag)
                { arrorsString = "↖"; }
                else
                { arrorsString = "↙"; }
                msgString = arrorsString + price.ToString(ParentContainer.PriceFormat);
                cutx = x;
            }
            else
            {
                if (flag)
                { arrorsString = "↗"; }
                else
                { arrorsString = "↘"; }
                msgString = price.ToString(ParentContainer.PriceFormat) + arrorsString;
                cutx = x - msgW;
            }

            if (flag)
            {
                cuty = y;
            }
            else
            {
                cuty = y - TextRenderer.MeasureText("↙" + price.ToString(ParentContainer.PriceFormat) + "↘", QuoteFontManager.CurrentQuoteFont.FontArial8).Height;
            }

            //绘制区域
            RectangleF rect = new RectangleF(cutx, cuty, TextRenderer.MeasureText(price.ToString(ParentContainer.PriceFormat) + "↘", QuoteFontManager.CurrentQuoteFont.FontArial8).Width + 5, TextRenderer.MeasureText("↙" + price.ToString(ParentContainer.PriceFormat) + "↘", QuoteFontManager.CurrentQuoteFont.FontArial8).Height + 5);
            // The drawing box is the measured text size plus 5 px each way, with the text centered
            // in it.
            g.DrawString(msgString, QuoteFontManager.CurrentQuoteFont.FontArial8, QuoteDrawService.BrushColorNormal, rect, QuoteDrawService.StringFormat_VCenter_HCenter);
        }

        public override void Dispose()
        {
            // Drops the indicator reference before base cleanup.
            IndicatorData = null;

            base.Dispose();
        }
    }
}
