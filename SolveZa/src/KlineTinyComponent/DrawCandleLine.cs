/*
 * Renders a candlestick chart for the visible window of a TinyKLineContainer's K data inside the
 * parent control's data area. DrawQuote calls DrawCandle, which maps each bar's open, close, high
 * and low to pixel Y with a linear or base-10 logarithmic scale and draws body and wicks in up,
 * down or flat colours. It also records the pixel points of the bars at MaxPriceIndex and
 * MinPriceIndex and passes them to MarkMinAndMaxValue, which puts an arrow-and-price label beside
 * each. In Normal coordinates the pass also refills ParentControl.PositionYList with each drawn
 * bar's close Y.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using LorreNor;
using LorreNor.QuoteEntity;
using SolveZa.Service;
using System.Drawing.Drawing2D;
using DalsaVexInd;

namespace SolveZa.KlineTinyComponent
{
    /// <summary>
    /// 绘制k线的图形类。
    /// </summary>
    public class DrawCandleLine : DrawBase
    {
        /// <summary>
        /// 是否已经选择了当前K线的标识。
        /// </summary>
        private bool _flagKlineSelected;

        /// <summary>
        /// 指标公式数据的相关设置。
        /// </summary>
        private Indicator _indicatorData;

        /// <summary>
        /// 是否已经选择了当前K线的标识。
        /// </summary>
        public bool FlagKlineSelected
        {
            get { return _flagKlineSelected; }
            set { _flagKlineSelected = value; }
        }

        /// <summary>
        /// 指标公式数据类。
        /// </summary>
        public Indicator IndicatorData
        {
            get { return _indicatorData; }
            set { _indicatorData = value; }
        }

        #region 构造函数。
        /// <summary>
        /// 无参数构造函数。
        /// </summary>
        public DrawCandleLine()
        {
        }

        #endregion

        public override void DrawQuote(Graphics graphics)
        {
            DrawCandle(graphics);
        }
        
        /// <summary>
        /// 绘制蜡烛指标图。
        /// </summary>
        private void DrawCandle(Graphics graph)
        {
            //设置参数。
            ParentContainer = (TinyKLineContainer)ParentControl.ParentControl;
            //如果当前索引位置小于0就不需要绘图了。
            if (ParentContainer.CurrentIndex < 0)
            {
                // A negative start index means there is no visible window, so nothing is drawn and
                // PositionYList keeps its previous contents.
                return;
            }

            // Cleared on every pass and refilled below with the close Y of each drawn bar, but
            // only in Normal coordinates, so in other modes it stays empty.
            ParentControl.PositionYList.Clear();

            //为了记录最大值和最小值所在的位置点相关信息。
            PointF mininalValuePoint = PointF.Empty;
            // PointF.Empty stands for a bar not reached in this pass; a label is drawn only for a
            // point set inside the loop.
            PointF maxValuePoint = PointF.Empty;

            //柱体宽度。根据collectionCount的计算能够得到final的值。
            int barLength = KLineBase.AdjustBarWidth(ParentContainer.BarWidth);
            // Walks the visible window CurrentIndex to CurrentIndex + CurrentNumber - 1; indexes
            // past the end of KData are skipped rather than ending the loop.
            for (int i = ParentContainer.CurrentIndex; i < ParentContainer.CurrentIndex + ParentContainer.CurrentNumber; i++)
            {
                if (i >= 0 && i < ParentContainer.KData.Count)
                {
                    // Equal max and min would make the linear scale divide by zero and the log
                    // scale divide by log10(1) = 0, so every bar is skipped.
                    if (!ParentControl.AllMaxQuota.Equals(ParentControl.AllMinQuota))
                    {

                        float f_open = ParentContainer.KData[i].Open;
                        float f_buy = ParentContainer.KData[i].Close;//现价。
                        float f_high = ParentContainer.KData[i].High;
                        float f_low = ParentContainer.KData[i].Low;

                        //缩放比例的确认. 相当于1个象素单位值多少钱。
                        float f_scale = 1;
                        if (ParentControl.CorType == CoordType.Normal || ParentControl.CorType == CoordType.Percentage)
                        {
                            // Pixels per price unit: with DataArea.Height 200, AllMaxQuota 12 and
                            // AllMinQuota 10, f_scale is 100, so a close of 11 lands 100 pixels
                            // above the bottom.
                            f_scale = ParentControl.DataArea.Height / (ParentControl.AllMaxQuota - ParentControl.AllMinQuota);
                        }
                        if (ParentControl.CorType == CoordType.Logarithmic)
                        {
                            // Pixels per decade of price ratio: max 20 over min 10 with height 200
                            // gives 200 / log10(2) ≈ 664.4. A price at or below zero makes
                            // Math.Log10 return NaN or negative infinity.
                            f_scale = Convert.ToSingle(ParentControl.DataArea.Height / Math.Log10((double)(ParentControl.AllMaxQuota / ParentControl.AllMinQuota)));
                        }
                        //坐标原点-Y方向,就是底部Y坐标值。
                        float f_originalPointY = ParentControl.DataArea.Y + ParentControl.DataArea.Height;
                        //x轴位置。
                        float f_openHighPointX = ParentControl.DataArea.X + (i - ParentContainer.CurrentIndex) * ParentContainer.BarWidth * 1.5f + ParentContainer.BarWidth * 1.25f;
                        // Each bar takes a slot of 1.5 × BarWidth, and the first body starts 1.25
                        // × BarWidth into the area; with BarWidth 6 bodies start at DataArea.X +
                        // 7.5, + 16.5 and so on. Adding half the adjusted width and flooring gives
                        // the integer wick column.
                        int f_openHighPointPX = Convert.ToInt32(Math.Floor(f_openHighPointX + barLength / 2f));
                        //Y轴位置。
                        float f_closeOpenValue = 1;
                        // Despite the names, f_closeOpenValue is the open's Y, f_buyOpenValue the
                        // close's Y, f_openHighPointY the high's Y, f_openLowPointY the low's Y,
                        // and f_hightLowValue the body height in pixels.
                        float f_buyOpenValue = 1;
                        float f_openHighPointY = 1;
                        float f_openLowPointY = 1;
                        float f_hightLowValue = 1;
                        if (ParentControl.CorType == CoordType.Normal || ParentControl.CorType == CoordType.Percentage)
                        {
                            // Smaller Y is higher on screen: Y = bottom - (price - AllMinQuota) ×
                            // f_scale.
                            f_closeOpenValue = Convert.ToSingle(f_originalPointY - (f_open - ParentControl.AllMinQuota) * f_scale);
                            f_buyOpenValue = Convert.ToSingle(f_originalPointY - (f_buy - ParentControl.AllMinQuota) * f_scale);
                            // Only Normal mode fills PositionYList, one rounded close Y per drawn
                            // bar, in window order.
                            if (ParentControl.CorType == CoordType.Normal)
                                ParentControl.PositionYList.Add(Convert.ToInt32(f_buyOpenValue));
                            f_openHighPointY = Convert.ToSingle(f_originalPointY - (f_high - ParentControl.AllMinQuota) * f_scale);
                            f_openLowPointY = Convert.ToSingle(f_originalPointY - (f_low - ParentControl.AllMinQuota) * f_scale);
                            f_hightLowValue = Math.Abs(f_buyOpenValue - f_closeOpenValue);
                        }
                        else if (ParentControl.CorType == CoordType.Logarithmic)
                        {
                            // Log mode measures height as log10(price / AllMinQuota) × f_scale, so
                            // AllMinQuota maps to the bottom edge.
                            f_closeOpenValue = Convert.ToSingle(f_originalPointY - Math.Log10((double)(f_open / ParentControl.AllMinQuota)) * f_scale);
                            f_buyOpenValue = Convert.ToSingle(f_originalPointY - Math.Log10((double)(f_buy / ParentControl.AllMinQuota)) * f_scale);
                            f_openHighPointY = Convert.ToSingle(f_originalPointY - Math.Log10((double)(f_high / ParentControl.AllMinQuota)) * f_scale);
                            f_openLowPointY = Convert.ToSingle(f_originalPointY - Math.Log10((double)(f_low / ParentControl.AllMinQuota)) * f_scale);
                            f_hightLowValue = Math.Abs(f_buyOpenValue - f_closeOpenValue);
                        }
                        // A body under one pixel is raised to exactly 1; the flat-bar branch tests
                        // for exactly 1 to draw a line instead of a rectangle.
                        if (f_hightLowValue < 1)
                        {
                            f_hightLowValue = 1;
                        }

                        // When open equals close both Ys match, so the body height here is 1. The
                        // colour comes from comparing the open with the previous bar's close, and
                        // the first bar (i = 0) uses the flat colours.
                        if (ParentContainer.KData[i].Close == ParentContainer.KData[i].Open) //平盘加一个FilterRectangle功能。
                        {
                            SolidBrush brush = QuoteDrawService.BrushColorSame;
                            Pen pen = QuoteDrawService.PenSame;
                            //和昨天对比。
                            if (i > 0 && ParentContainer.KData[i].Open > ParentContainer.KData[i - 1].Close)
                            {
                                brush = QuoteDrawService.BrushColorUp;
                                pen = QuoteDrawService.PenUp;
                            }
                            else if (i > 0 && ParentContainer.KData[i].Open < ParentContainer.KData[i - 1].Close)
                            {
                                brush = QuoteDrawService.BrushColorDown;
                                pen = QuoteDrawService.PenDownKLine;
                            }

                            // A one-pixel-wide bar is handled apart from wider ones; a height of 1
                            // gives a horizontal line barLength pixels long at the close Y.
                            if (barLength == 1)
                            {
                                if (f_hightLowValue.Equals(1f))
                                {
                                    graph.DrawLine(pen,
                                        Convert.ToInt32(Math.Floor(f_openHighPointX)),
                                        f_buyOpenValue,
                                        Convert.ToInt32(Math.Floor(f_openHighPointX)) + barLength,
                                        f_buyOpenValue);
                                }
                                else
                                {
                                    graph.FillRectangle(brush,
                                    Convert.ToInt32(Math.Floor(f_openHighPointX)),
                                    f_buyOpenValue,
                                    barLength,
                                    f_hightLowValue);
                                }
                            }
                            else if (f_hightLowValue.Equals(1f))//矩形的高度是0，是不会画的。要求最少有1个象素。
                            {
                                graph.DrawLine(pen,
                                        Convert.ToInt32(Math.Floor(f_openHighPointX)),
                                        f_buyOpenValue,
                                        Convert.ToInt32(Math.Floor(f_openHighPointX)) + barLength,
                                        f_buyOpenValue);
                            }
                            else
                            {
                                graph.DrawRectangle(pen,
                                    Convert.ToInt32(Math.Floor(f_openHighPointX)),
                                    f_buyOpenValue,
                                    barLength,
                                    f_hightLowValue);
                            }
                            // The upper wick runs from the close Y up to the high and is drawn
                            // only when the high lies above it; the lower wick runs from the open
                            // Y down to the low under the same rule.
                            if (f_buyOpenValue > f_openHighPointY)
                            {
                                graph.DrawLine(pen,
                                    f_openHighPointPX,
                                    f_buyOpenValue,
                                    f_openHighPointPX,
                                    f_openHighPointY);
                            }
                            if (f_closeOpenValue < f_openLowPointY)
                            {
                                graph.DrawLine(pen,
                                    f_openHighPointPX,
                                    f_closeOpenValue,
                                    f_openHighPointPX,
                                    f_openLowPointY);
                            }
                        }
                        else if (ParentContainer.KData[i].Close > ParentContainer.KData[i].Open)
                        {
                            //矩形的高度是0，是不会画的。
                            if (barLength == 1)
                            {
                                // Rising bar: the close Y is the top of the body. A one-pixel-wide
                                // bar is filled, while wider ones get only an outline, so their
                                // body is hollow.
                                graph.FillRectangle(QuoteDrawService.BrushColorUp,
                                    Convert.ToInt32(Math.Floor(f_openHighPointX)),
                                    f_buyOpenValue,
                                    barLength,
                                    f_hightLowValue);
                            }
                            else
                            {
                                graph.DrawRectangle(QuoteDrawService.PenUp,
                                    Convert.ToInt32(Math.Floor(f_openHighPointX)),
                                    f_buyOpenValue,
                                    barLength,
                                    f_hightLowValue);
                            }
                            // For a rising bar the upper wick starts at the close Y (body top) and
                            // the lower wick at the open Y (body bottom).
                            if (f_buyOpenValue > f_openHighPointY)
                            {
                                graph.DrawLine(QuoteDrawService.PenUp,
                                    f_openHighPointPX,
                                    f_buyOpenValue,
                                    f_openHighPointPX,
                                    f_openHighPointY);
                            }
                            if (f_closeOpenValue < f_openLowPointY)
                            {
                                graph.DrawLine(QuoteDrawService.PenUp,
                                    f_openHighPointPX,
                                    f_closeOpenValue,
                                    f_openHighPointPX,
                                    f_openLowPointY);
                            }
                        }
                        else
                        {
                            //进行绘图。
                            if (barLength > 1)
                            {
                                // Falling bar: the open Y is the top. Wider bars get an outline in
                                // the down pen, then a fill over the same rectangle, so the body
                                // is solid at every width.
                                graph.DrawRectangle(QuoteDrawService.PenDownKLine,
                                    Convert.ToInt32(Math.Floor(f_openHighPointX)),
                                    f_closeOpenValue,
                                    barLength,
                                    f_hightLowValue);
                            }
                            graph.FillRectangle(QuoteDrawService.BrushColorDownKline,
                                Convert.ToInt32(Math.Floor(f_openHighPointX)), 
                                f_closeOpenValue,
                                barLength,
                                f_hightLowValue);

                            // For a falling bar the upper wick leaves from the open Y and the
                            // lower wick from the close Y.
                            if (f_closeOpenValue > f_openHighPointY)
                            {
                                graph.DrawLine(QuoteDrawService.PenDownKLine,
                                    f_openHighPointPX,
                                    f_closeOpenValue,
                                    f_openHighPointPX,
                                    f_openHighPointY);
                            }
                            if (f_buyOpenValue < f_openLowPointY)
                            {
                                graph.DrawLine(QuoteDrawService.PenDownKLine,
                                    f_openHighPointPX,
                                    f_buyOpenValue,
                                    f_openHighPointPX,
                                    f_openLowPointY);
                            }
                        }
                        // Records the wick column and the high's Y for the highest bar, and below
                        // the low's Y for the lowest. This happens only when ShowMaxAndMinValue is
                        // on and that bar lies in the visible window; otherwise the point stays
                        // Empty.
                        if (ParentControl.MaxPriceIndex != -1
                            && i == ParentControl.MaxPriceIndex
                            && ParentControl.ShowMaxAndMinValue)
                        {
                            maxValuePoint.X = f_openHighPointPX;
                            maxValuePoint.Y = f_openHighPointY;
                        }
                        if (ParentControl.MinPriceIndex != -1
                            && i == ParentControl.MinPriceIndex
                            && ParentControl.ShowMaxAndMinValue)
                        {
                            mininalValuePoint.X = f_openHighPointPX;
                            mininalValuePoint.Y = f_openLowPointY;
                        }
                    }
                }
            }
           // Both indexes must lie within KData before either label is drawn, because both prices
           // are read here; the labels show the High of the max bar and the Low of the min bar.
           if(ParentControl.MaxPriceIndex >= 0 && ParentControl.MaxPriceIndex < ParentContainer.KData.Count
               && ParentControl.MinPriceIndex >= 0 && ParentControl.MinPriceIndex < ParentContainer.KData.Count)
            {
            //主卡判断比较
            float i_maxValue = ParentContainer.KData[ParentControl.MaxPriceIndex].High;
            float i_minValue = ParentContainer.KData[ParentControl.MinPriceIndex].Low;
            if (maxValuePoint != PointF.Empty)//主卡最大值位置点
            {
                MarkMinAndMaxValue(maxValuePoint.X, maxValuePoint.Y, i_maxValue, graph, true);
            }
            if (mininalValuePoint != PointF.Empty)//最小值位置点
            {
                MarkMinAndMaxValue(mininalValuePoint.X, mininalValuePoint.Y, i_minValue, graph, false);
            }
            }
        }

        /// <summary>
        /// 对最大值进行标识。
        /// </summary>
        private void MarkMinAndMaxValue(float x, float y, float price, Graphics g, bool flag)
        {
            // Returns without drawing when the parent control's parent is null.
            ParentContainer = (TinyKLineContainer)ParentControl.ParentControl;
            if (ParentContainer == null)
            {
                return;
            }
            #region 计算文本的坐标
            float f_pointx = 0;
            float f_pointy = 0;
            string mark_line = "";
            string text_string = "";
            // Width of the formatted price plus one arrow, used both to test for room and to size
            // the label box.
            int fontWidth = TextRenderer.MeasureText(price.ToString(ParentContainer.PriceFormat) + "↘", QuoteFontManager.CurrentQuoteFont.FontArial8).Width;
            // If more than that width remains between x and the data area's right edge, the label
            // starts at the point with a leading arrow pointing back to it; otherwise it ends at
            // the point with a trailing arrow. Example: right edge 400, x 380 and width 45 leave
            // only 20, so a maximum's label starts at 335 and reads the price followed by "↗".
            if (ParentControl.DataArea.X + ParentControl.DataArea.Width - x > fontWidth)
            {
                if (flag == true)
                {
                    mark_line = "↖";
                }
                else
                {
                    mark_line = "↙";
                }
                text_string = mark_line + price.ToString(ParentContainer.PriceFormat);
                f_pointx = x;
            }
            else
            {
                if (flag == true)
                {
                    mark_line = "↗";
                }
                else
                {
                    mark_line = "↘";
                }
                text_string = price.ToString(ParentContainer.PriceFormat) + mark_line;
                f_pointx = x - fontWidth;
            }
            // A maximum's label has its top at the high's Y, below the point; a minimum's label is
            // lifted by one text height so its bottom sits at the low's Y.
            if (flag == true)
            {
                f_pointy = y;
            }
            else
            {
                f_pointy = y - TextRenderer.MeasureText("↙" + price.ToString(ParentContainer.PriceFormat) + "↘", QuoteFontManager.CurrentQuoteFont.FontArial8).Height;
            }
            #endregion
            //由于GDI对于写字的函数，采用的宽度即便能够截到小数位，但并不能影响到字符串的宽度。因此，这里对于宽度进行加5个像素。
            RectangleF rect = new RectangleF(f_pointx, f_pointy, TextRenderer.MeasureText(price.ToString(ParentContainer.PriceFormat) + "↘", QuoteFontManager.CurrentQuoteFont.FontArial8).Width + 5, TextRenderer.MeasureText("↙" + price.ToString(ParentContainer.PriceFormat) + "↘", QuoteFontManager.CurrentQuoteFont.FontArial8).Height + 5);
            // The text is centred both ways inside the padded box.
            g.DrawString(text_string,
                QuoteFontManager.CurrentQuoteFont.FontArial8,
                QuoteDrawService.BrushColorNormal,
                rect,
                QuoteDrawService.StringFormat_VCenter_HCenter);

        }

        /// <summary>
        /// 释放资源。
        /// </summary>
        public override void Dispose()
        {
            // Drops the indicator reference before the base class releases its own resources.
            IndicatorData = null;
            
            base.Dispose();
        }
    }
}
