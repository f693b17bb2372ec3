/*
 * Draws the close-price line of a tiny K-line chart and labels the highest high and lowest low in
 * view. DrawCloseLine reads the visible window (CurrentIndex, CurrentNumber, BarWidth, KData) from
 * the grandparent TinyKLineContainer and the scale (AllMaxQuota, AllMinQuota, DataArea) from
 * ParentControl. It joins each close to the previous one and writes each close's y into
 * ParentControl.PositionYList. It also keeps the points of the bars at MaxPriceIndex and
 * MinPriceIndex, which MarkMinAndMaxValue then labels with an arrow and the price.
 */
using LorreNor;
using DalsaVexInd;
using System.Drawing;
using System.Windows.Forms;

namespace SolveZa.KlineTinyComponent
{
    /// <summary>
    /// 绘制收盘态势图类
    /// </summary>
    class DrawClosingLine : DrawBase
    {
        /// <summary>
        /// 指标请求类
        /// </summary>
        private Indicator _indicatorData;
        /// <summary>
        /// Within this class only Dispose uses this property, setting it to null.
        /// </summary>
        public Indicator IndicatorData
        {
            get { return _indicatorData; }
            set { _indicatorData = value; }
        }

        /// <summary>
        /// 绘制类构造函数
        /// </summary>
        public DrawClosingLine()
            : base()
        {
        }

        /// <summary>
        /// 重写绘制收盘态势图
        /// </summary>
        /// <param name="graphics">绘图</param>
        public override void DrawQuote(Graphics graphics)
        {
            DrawCloseLine(graphics);
        }

        /// <summary>
        /// 绘制收盘态势图
        /// </summary>
        /// <param name="graph"></param>
        private void DrawCloseLine(Graphics graph)
        {
            // ParentContainer is fetched again on every draw; a grandparent that is not a
            // TinyKLineContainer makes this cast throw. A negative CurrentIndex draws nothing.
            ParentContainer = (TinyKLineContainer)ParentControl.ParentControl;
            if (ParentContainer.CurrentIndex < 0)
            {
                return;
            }

            // Cleared so that the list holds only this draw's y values, one per plotted bar, in
            // bar order.
            ParentControl.PositionYList.Clear();
            PointF pt1 = PointF.Empty;
            // While pt2 is Empty there is no previous point, so the first close is not joined to
            // anything.
            PointF pt2 = PointF.Empty;
            PointF max = PointF.Empty;
            PointF min = PointF.Empty;
            int barWidthInterval = KLineBase.AdjustBarWidth(ParentContainer.BarWidth);
            // Walks the visible window; indexes outside KData are skipped.
            for (int i = ParentContainer.CurrentIndex; i < ParentContainer.CurrentIndex + ParentContainer.CurrentNumber; i++)
            {
                if (i >= 0 && i < ParentContainer.KData.Count)
                {

                    // When the max and the min are equal, the scale would divide by zero, so no
                    // bar is drawn.
                    if (!ParentControl.AllMaxQuota.Equals(ParentControl.AllMinQuota))
                    {
                        float closePrice = ParentContainer.KData[i].Close;
                        // Example: with DataArea Y=10, Height=100, max 12 and min 10,
                        // valueInterval is 50 and _base is 110, so a close of 11 sits at 110 -
                        // 1*50 = 60.
                        float valueInterval = ParentControl.DataArea.Height / (ParentControl.AllMaxQuota - ParentControl.AllMinQuota);
                        float _base = ParentControl.DataArea.Y + ParentControl.DataArea.Height;
                        // Example: with DataArea.X=0, BarWidth=4 and the third visible bar (offset
                        // 2), curX = 2*4*1.5 + 4*1.25 = 17. x then adds half of barWidthInterval
                        // and rounds down.
                        float curX = ParentControl.DataArea.X + (i - ParentContainer.CurrentIndex) * ParentContainer.BarWidth * 1.5f + ParentContainer.BarWidth * 1.25f;
                        int x = System.Convert.ToInt32(System.Math.Floor(curX + barWidthInterval / 2f));

                        float close = _base - (closePrice - ParentControl.AllMinQuota) * valueInterval;
                        float high = _base - (ParentContainer.KData[i].High - ParentControl.AllMinQuota) * valueInterval;
                        float low = _base - (ParentContainer.KData[i].Low - ParentControl.AllMinQuota) * valueInterval;

                        // Convert.ToInt32 rounds the float to the nearest int, with halves going
                        // to the even number.
                        ParentControl.PositionYList.Add(System.Convert.ToInt32(close));
                        pt1.X = x;
                        pt1.Y = close;
                        if (pt2 != PointF.Empty)
                        {
                            graph.DrawLine(QuoteDrawService.PenUp, pt2, pt1);
                        }
                        pt2 = pt1;
                        // The high point is kept only when this bar is the max bar and
                        // ShowMaxAndMinValue is on; otherwise max stays Empty.
                        if ((ParentControl.MaxPriceIndex != -1) && (i == ParentControl.MaxPriceIndex) && ParentControl.ShowMaxAndMinValue)
                        {
                            max.X = x;
                            max.Y = high;
                        }

                        if ((ParentControl.MinPriceIndex != -1) && (i == ParentControl.MinPriceIndex) && ParentControl.ShowMaxAndMinValue)
                        {
                            min.X = x;
                            min.Y = low;
                        }
                    }
                }
            }
            // If either index lies outside KData, neither label is drawn, even when the other
            // index is valid.
            if ((ParentControl.MaxPriceIndex < 0 || ParentControl.MaxPriceIndex >= ParentContainer.KData.Count)
                    || (ParentControl.MinPriceIndex < 0 || ParentControl.MinPriceIndex >= ParentContainer.KData.Count))
            {
                return;
            }
            float maxValue = ParentContainer.KData[ParentControl.MaxPriceIndex].High;
            float minValue = ParentContainer.KData[ParentControl.MinPriceIndex].Low;

            // max or min is still Empty when its bar was not in the visible window or the display
            // flag is off, and then no label is drawn for it.
            if (max != PointF.Empty)
            {
                MarkMinAndMaxValue(max.X, max.Y, maxValue, graph, true);
            }
            if (min != PointF.Empty)
            {
                MarkMinAndMaxValue(min.X, min.Y, minValue, graph, false);
            }
        }

        /// <summary>
        /// 标记当前区域最大/最小值
        /// </summary>
        /// <param name="x">X坐标</param>
        /// <param name="y">Y坐标</param>
        /// <param name="price">价格</param>
        /// <param name="g">Graphics类</param>
        /// <param name="flag">真为高，假为低</param>
        private void MarkMinAndMaxValue(float x, float y, float price, Graphics g, bool flag)
        {
            ParentContainer = (TinyKLineContainer)ParentControl.ParentControl;
            if (ParentContainer == null)
                return;

            float startPosX = 0;
            float startPosY = 0;

            string pen = "";
            string outString = "";
            int offsetX;

            //1.如果绘图区右侧剩余宽度大于标记宽度,则标记显示在右侧
            //2.如果不是，则显示在左侧
            Size s = TextRenderer.MeasureText(price.ToString(ParentContainer.PriceFormat) + "↘", QuoteFontManager.CurrentQuoteFont.FontArial8);
            offsetX = s.Width;
            // The width is measured with a trailing arrow. Example: DataArea X=0 and Width=200,
            // x=190 and a label 40 wide leave 10 pixels to the right, which is not more than 40.
            // The label then goes to the left, starting at 150 and ending in an arrow at the
            // point.
            if ((ParentControl.DataArea.X + ParentControl.DataArea.Width - x) > offsetX)
            {
                if (flag)
                {
                    pen = "↖";
                }
                else
                {
                    pen = "↙";
                }

                outString = pen + price.ToString(ParentContainer.PriceFormat);
                // There is room on the right, so the label starts at the point with an arrow in
                // front of the price.
                startPosX = x;
            }
            else
            {
                if (flag)
                {
                    pen = "↗";
                }
                else
                {
                    pen = "↘";
                }

                outString = price.ToString(ParentContainer.PriceFormat) + pen;
                startPosX = x - offsetX;
            }

            // Screen y grows downward, so the high label hangs below its point, while the low
            // label is raised by one text height to sit above its point.
            if (flag)
            {
                startPosY = y;
            }
            else
            {
                startPosY = y - TextRenderer.MeasureText("↙" + price.ToString(ParentContainer.PriceFormat) + "↘", QuoteFontManager.CurrentQuoteFont.FontArial8).Height;
            }

            // The box is the measured text size plus 5 pixels each way, and the text is centred in
            // it.
            RectangleF outRect = new RectangleF(startPosX, startPosY, TextRenderer.MeasureText(price.ToString(ParentContainer.PriceFormat) + "↘", QuoteFontManager.CurrentQuoteFont.FontArial8).Width + 5, TextRenderer.MeasureText("↙" + price.ToString(ParentContainer.PriceFormat) + "↘", QuoteFontManager.CurrentQuoteFont.FontArial8).Height + 5);
            g.DrawString(outString, QuoteFontManager.CurrentQuoteFont.FontArial8, QuoteDrawService.BrushColorNormal, outRect, QuoteDrawService.StringFormat_VCenter_HCenter);

        }

        /// <summary>
        /// 释放资源
        /// </summary>
        public override void Dispose()
        {
            // Drops the indicator reference before the base class releases its own resources.
            IndicatorData = null;

            base.Dispose();
        }
    }
}
