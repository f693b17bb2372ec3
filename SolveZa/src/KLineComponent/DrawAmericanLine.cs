/*
 * Draws the visible K-line range as an OHLC "American line" chart: a vertical high-low line per
 * bar, a left tick at the open and a right tick at the close. During the same pass it collects
 * close Y positions, builds a hit-test region from the vertical lines and draws news and ex-rights
 * icons. It records the icon rectangles and their data on the owning KLineContainer, then labels
 * the highest and lowest prices. DrawQuote resets the shared TempPath, calls
 * CalculateIndexDistince and then DrawUsa; DrawUsa calls MarkMinAndMaxValue after its bar loop.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using LorreNor;
using DalsaVexDataCore;
using DalsaVexInd;
using DalsaVexDataIO;
using SolveZa.Base;
using SolveZa.Service;

namespace SolveZa.KLineComponent
{
    public class DrawAmericanLine : DrawBase
    {
        /// <summary>
        /// When true, every SelectedIndexDistince-th visible bar gets a small square marker on its
        /// close.
        /// </summary>
        private bool _flagUSASelected = false;
        /// <summary>
        /// Receives the hit-test region built in DrawUsa, so it must be set before drawing.
        /// </summary>
        private Indicator _indicatorData = null;
        public bool FlagUSASelected
        {
            get { return _flagUSASelected; }
            set { _flagUSASelected = value; }
        }
        public Indicator IndicatorData
        {
            get { return _indicatorData; }
            set { _indicatorData = value; }
        }
        #region===Constuctor
        public DrawAmericanLine()
        {
        }
        #endregion

        #region --- 完成绘制美国线 ---
        public override void DrawQuote(Graphics graphics)
        {
            // TempPath is cleared so that the hit region covers only the lines from this pass.
            TempPath.Reset();

            CalculateIndexDistince();

            DrawUsa(graphics);
        }
        #endregion

        #region --- 绘制USA图 ---
        private void DrawUsa(Graphics graph)
        {
            // The owning container is the grandparent control. Its icon lists are cleared each
            // pass so that they hold only the icons drawn this time.
            ParentContainer = (KLineContainer)ParentControl.ParentControl;
            ParentContainer.DivideDataRec.Clear();
            ParentContainer.DivideRightRecData.Clear();
            // A negative start index returns before PositionYList is cleared and before the region
            // and labels are touched.
            if (ParentContainer.CurrentIndex < 0)
                return;
            ParentControl.PositionYList.Clear();
            PointF maxYPoint = PointF.Empty;
            PointF minYPoint = PointF.Empty;
            RectangleF newsFlagRec = new RectangleF();
            RectangleF divideRect = new RectangleF();

            int barWidth = KLineBase.AdjustBarWidth(ParentContainer.BarWidth);

            for (int index = ParentContainer.CurrentIndex; index < ParentContainer.CurrentIndex + ParentContainer.CurrentNumber; index++)
            {
                // Bars out of range are skipped, and so is a flat price range (max equal to min),
                // which would make the pixel scale below divide by zero.
                if (index >= 0 && 
                    index < ParentContainer.KData.Count && 
                    !ParentControl.AllMaxQuota.Equals(ParentControl.AllMinQuota))
                {
                    // Markers count visible bars from 1. With a distance of 5, bars at offsets 4,
                    // 9, 14 and so on from CurrentIndex are marked; a distance of 0 marks none.
                    bool flag = ((this.SelectedIndexDistince != 0) && (((index - ParentContainer.CurrentIndex) + 1) % this.SelectedIndexDistince == 0));
                    float open = ParentContainer.KData[index].Open;
                    float close = ParentContainer.KData[index].Close;
                    float high = ParentContainer.KData[index].High;
                    float low = ParentContainer.KData[index].Low;
                    double divNumber = 1;
                    if (ParentControl.CorType == CoordType.Normal ||
                        ParentControl.CorType == CoordType.Percentage)
                    {
                        // Pixels per price unit. With a data-area height of 220, a reserved
                        // ex-rights band of 20, a max of 12 and a min of 10, the scale is 200 / 2
                        // = 100.
                        divNumber = (ParentControl.DataArea.Height - ParentControl.SufDivideRightHeight)
                            / (ParentControl.AllMaxQuota - ParentControl.AllMinQuota);
                    }
                    if (ParentControl.CorType == CoordType.Logarithmic)
                    {
                        // For a logarithmic axis the scale is pixels per decade of price ratio.
                        // With 200 usable pixels and max/min = 12/10, that is 200 / log10(1.2),
                        // about 2526.
                        divNumber = Convert.ToSingle((ParentControl.DataArea.Height
                            - ParentControl.SufDivideRightHeight) /
                            (Math.Log10(ParentControl.AllMaxQuota / ParentControl.AllMinQuota)));
                    }
                    // Y of the minimum price, sitting just above the band reserved for ex-rights
                    // icons at the bottom of the data area.
                    float lowPosition = ParentControl.DataArea.Y + ParentControl.DataArea.Height -
                        ParentControl.SufDivideRightHeight;
                    // Bars are spaced 1.5 bar widths apart with a 1.25-width left margin. With
                    // BarWidth 6, the bar at offset 2 starts at X + 18 + 7.5 = X + 25.5.
                    float xPositon = ParentControl.DataArea.X +
                        (index - ParentContainer.CurrentIndex) * ParentContainer.BarWidth * 1.5f +
                        ParentContainer.BarWidth * 1.25f;

                    // Centre of the bar, floored to a whole pixel. Continuing the example with an
                    // adjusted barWidth of 5: floor(25.5 + 2.5) = 28 past X.
                    int middleX = Convert.ToInt32(Math.Floor(xPositon + barWidth / 2f));

                    #region ====Value

                    float openY = 1;
                    float closeY = 1;
                    float highY = 1;
                    float lowY = 1;

                    if (ParentControl.CorType == CoordType.Normal ||
                        ParentControl.CorType == CoordType.Percentage)
                    {
                        // Linear mapping from price to Y. With lowPosition 200, min 10, scale 100
                        // and close 11, closeY = 200 - 1 × 100 = 100.
                        openY = Convert.ToSingle(lowPosition - (open - ParentControl.AllMinQuota)
                            *
                            divNumber);
                        closeY = Convert.ToSingle(lowPosition - (close - 
                            ParentControl.AllMinQuota)
                            *
                            divNumber);
                        // One close Y per drawn bar. After the loop, the count decides whether a
                        // hit region is built.
                        ParentControl.PositionYList.Add(closeY);
                        highY = Convert.ToSingle(lowPosition - (high -
                            ParentControl.AllMinQuota)
                            *
                            divNumber);
                        lowY = Convert.ToSingle(lowPosition - (low -
                            ParentControl.AllMinQuota)
                            *
                            divNumber);
                    }
                    if (ParentControl.CorType == CoordType.Logarithmic)
                    {
                        // Log mapping from price to Y. A close of 11 over a min of 10 sits
                        // log10(1.1), about 0.041, times the scale above lowPosition.
                        openY = Convert.ToSingle(lowPosition - Math.Log10(open / ParentControl.AllMinQuota)
                            *
                            divNumber);
                        closeY = Convert.ToSingle(lowPosition - Math.Log10(close / ParentControl.AllMinQuota)
                            *
                            divNumber);
                        ParentControl.PositionYList.Add(closeY);
                        highY = Convert.ToSingle(lowPosition - Math.Log10(high / ParentControl.AllMinQuota)
                            *
                            divNumber);
                        lowY = Convert.ToSingle(lowPosition - Math.Log10(low / ParentControl.AllMinQuota)
                            *
                            divNumber);
                    }

                    #endregion

                    #region ===XXX

                    {
                        graph.DrawLine(QuoteDrawService.PenUp, middleX, lowY, middleX,
                            highY);
                        // Only the vertical lines enter TempPath, so the hit region ignores the
                        // open and close ticks.
                        TempPath.AddLine(middleX, lowY, middleX, highY);
                        // Ticks are drawn only when the adjusted width is above 1 pixel. The open
                        // tick runs from the bar's left edge to the centre, the close tick from
                        // the centre to left edge + barWidth.
                        if (barWidth > 1)
                        {
                            graph.DrawLine(QuoteDrawService.PenUp, 
                                Convert.ToInt32(Math.Floor(xPositon)), 
                                openY, middleX, 
                                openY);
                            graph.DrawLine(QuoteDrawService.PenUp, 
                                middleX, 
                                closeY, 
                                Convert.ToInt32(Math.Floor(xPositon)) +
                                barWidth, 
                                closeY);
                        }

                        if (FlagUSASelected)
                        {
                            if (flag)
                            {
                                // A 7×7 square offset by 4 pixels, so it sits roughly centred on
                                // the close point.
                                graph.FillRectangle(QuoteDrawService.BrushColorSame,
                                    middleX - 4, closeY-4, 7, 7);
                            }
                        }

                        //下面进行图章的绘制
                        if (index == ParentControl.MaxPriceIndex && ParentControl.ShowMaxAndMinValue)
                        {
                            // Position of the highest bar's top, used after the loop for the max
                            // label. It stays Empty if that bar is off screen or labels are turned
                            // off.
                            maxYPoint.X = middleX;
                            maxYPoint.Y = highY;
                        }
                        if (index == ParentControl.MinPriceIndex && ParentControl.ShowMaxAndMinValue)
                        {
                            minYPoint.X = middleX;
                            minYPoint.Y = lowY;
                        }

                        if (ParentControl.chartType == ChartType.Main &&
                            ((KLineContainer)ParentControl.ParentControl).HasNoticeFlag &&
                            ((KLineContainer)ParentControl.ParentControl).KLineCycle == KLineCycle.CycleDay)
                        {
                            // News icons are limited to the main chart on the daily cycle with
                            // notices on. Index 0 is excluded, and the bar's combined date is the
                            // key into KNewsData.
                            if (index > 0 &&
                                index < ParentContainer.KData.Count &&
                                ParentContainer.KNewsData.ContainsKey(KlineAndTrendCommonTool.CombineKlineDataDate(
                                    ParentContainer.KData[index])))
                            {
                                List<OneInfoMineOrgDataRec> infoList = ParentContainer.KNewsData[
                                    KlineAndTrendCommonTool.CombineKlineDataDate(
                                    ParentContainer.KData[index])];
                                // A bar with one news item gets the single-item image and a bar
                                // with more gets the multi-item image. Both are centred on the bar
                                // at the top of the data area, and an empty list draws nothing.
                                if (infoList.Count == 1)
                                {
                                    newsFlagRec.X = middleX - DataCenterCore.CreateInstance().SingleInfoImage.Width / 2f;
                                    newsFlagRec.Y = ParentControl.DataArea.Y;
                                    newsFlagRec.Width = DataCenterCore.CreateInstance().SingleInfoImage.Width;
                                    newsFlagRec.Height = DataCenterCore.CreateInstance().SingleInfoImage.Height;
                                    graph.DrawImage(DataCenterCore.CreateInstance().SingleInfoImage, newsFlagRec);
                                }
                                else if (infoList.Count > 1)
                                {
                                    newsFlagRec.X = middleX - DataCenterCore.CreateInstance().
                                        MultiInfoImage.Width / 2f;
                                    newsFlagRec.Y = ParentControl.DataArea.Y;
                                    newsFlagRec.Width = DataCenterCore.CreateInstance().MultiInfoImage.Width;
                                    newsFlagRec.Height = DataCenterCore.CreateInstance().MultiInfoImage.Height;
                                    graph.DrawImage(DataCenterCore.CreateInstance().MultiInfoImage,
                                        newsFlagRec);
                                }
                            }
                        }

                        #region --- 除权除息标志的绘制 ---
                        //首先，除权除息标志只针对主K线图，不支持指标图
                        if (ParentControl.chartType == ChartType.Main &&
                            index > 0 &&
                            index < ParentContainer.KData.Count &&
                            ParentContainer.KDivideData.ContainsKey(KlineAndTrendCommonTool.CombineKlineDataDate(
                                    ParentContainer.KData[index])) &&
                            KlineAndTrendCommonTool.CombineKlineDataDate(ParentContainer.KData[index]) !=
                            KlineAndTrendCommonTool.CombineKlineDataDate(ParentContainer.KData[index - 1]))
                        {
                            // Ex-rights icons are drawn only on the first bar of a date, since the
                            // date must differ from the previous bar's. That comparison is why
                            // index 0 is excluded.
                            List<OneDivideRightBase> divideData = ParentContainer.KDivideData[
                                    KlineAndTrendCommonTool.CombineKlineDataDate(
                                        ParentContainer.KData[index])];
                            // Any PaiXi entry sets the first flag and any other type sets the
                            // second. A date can have both.
                            bool flagDRename = false;
                            bool flagDRightXi = false;
                            foreach (OneDivideRightBase item in divideData)
                            {
                                if (item.DivideType == DivideRightType.PaiXi)
                                {
                                    flagDRename = true;
                                }
                                if (item.DivideType != DivideRightType.PaiXi)
                                {
                                    flagDRightXi = true;
                                }
                            }
                            // DivideRightRecData and DivideDataRec are appended together, so entry
                            // i of one list matches entry i of the other.
                            ParentContainer.DivideRightRecData.Add(divideData);
                            if (flagDRename)
                            {
                                divideRect.X = middleX - DataCenterCore.CreateInstance().RenameImage.Width / 2f;
                                divideRect.Y = ParentControl.DataArea.Y + ParentControl.DataArea.Height -
                                    DataCenterCore.CreateInstance().RenameImage.Height -2;
                                divideRect.Width = DataCenterCore.CreateInstance().RenameImage.Width;
                                divideRect.Height = DataCenterCore.CreateInstance().RenameImage.Height;
                                graph.DrawImage(DataCenterCore.CreateInstance().RenameImage,
                                    divideRect);
                            }
                            // Both images share the same bottom-centred spot, and the FuquanImage
                            // is drawn last. divideRect then holds the last drawn rectangle, which
                            // is the one recorded.
                            if (flagDRightXi)
                            {
                                divideRect.X = middleX - DataCenterCore.CreateInstance().FuquanImage.Width / 2f;
                                divideRect.Y = ParentControl.DataArea.Y + ParentControl.DataArea.Height -
                                    DataCenterCore.CreateInstance().FuquanImage.Height-2;
                                divideRect.Width = DataCenterCore.CreateInstance().FuquanImage.Width;
                                divideRect.Height = DataCenterCore.CreateInstance().FuquanImage.Height;
                                graph.DrawImage(DataCenterCore.CreateInstance().FuquanImage,
                                    divideRect);
                            }

                            ParentContainer.DivideDataRec.Add(divideRect);
                        }

                        #endregion
                    }
                    #endregion

                }
            }
             
            if (ParentControl.PositionYList.Count > 0)
            {
                // Widening the path with a 3-pixel pen gives the one-pixel lines a clickable
                // width; the pen colour has no effect on the region.
                using (Pen pen1 = new Pen(Color.Yellow, 3))
                {
                    TempPath.Widen(pen1);
                    IndicatorData.IndicatorRegion = new Region(TempPath);
                }
            }
            else
            {
                // With no bars drawn, the old region is dropped so stale hits cannot match.
                IndicatorData.IndicatorRegion = null;
            }
            // Prices are read only when both indexes fall inside KData. A label is drawn only for
            // a point the loop actually recorded.
            if (ParentControl.MaxPriceIndex >=0 && 
                ParentControl.MaxPriceIndex<ParentContainer.KData.Count &&
                ParentControl.MinPriceIndex>=0 &&
                ParentControl.MinPriceIndex < ParentContainer.KData.Count)
            {
                float maxPrice = ParentContainer.KData[ParentControl.MaxPriceIndex].High;
                float minPrice = ParentContainer.KData[ParentControl.MinPriceIndex].Low;
                if (maxYPoint != PointF.Empty)
                {
                    MarkMinAndMaxValue(maxYPoint.X, maxYPoint.Y, maxPrice, graph, true);
                }
                if (minYPoint != PointF.Empty)
                {
                    MarkMinAndMaxValue(minYPoint.X, minYPoint.Y, minPrice, graph, false);
                }
            }
        }
        #endregion

        #region --- 绘制USA图顶点值 ---
        /// <summary>
        /// Draws a price label with an arrow pointing back at (x, y). flag true marks the maximum
        /// and false the minimum.
        /// </summary>
        private void MarkMinAndMaxValue(float x, float y, float price, Graphics g,bool flag)
        {
            ParentContainer = (KLineContainer)ParentControl.ParentControl;
            if (ParentContainer == null)
                return;

                string priceValue = price.ToString(ParentContainer.PriceFormat);
                float xValue = 0;
                float yValue = 0;
                string markFlag = "";
                string markPrice = "";
                int xEndPositon;
                Size priceValueSize = TextRenderer.MeasureText(priceValue + "↘", QuoteFontManager.CurrentQuoteFont.FontArial8);
                xEndPositon = priceValueSize.Width;
                // If the text fits between x and the right edge of the data area, the arrow leads
                // and the text runs right from x. Otherwise the text ends at x with a trailing
                // arrow.
                if (ParentControl.DataArea.X + ParentControl.DataArea.Width - x > xEndPositon)
                {

                    if (flag)
                    {
                        markFlag = "↖";
                    }
                    else
                    {
                        markFlag = "↙";
                    }
                    markPrice = markFlag + priceValue;
                    xValue = x;
                }
                else
                {
                    if (flag)
                    {
                        markFlag = "↗";
                    }
                    else
                    {
                        markFlag = "↘";
                    }
                    markPrice = priceValue + markFlag;
                    xValue = x - xEndPositon;
                }
                if (flag)
                {
                    // The max label hangs below the high point, while the min label is lifted by
                    // one text height to sit above the low point.
                    yValue = y;
                }
                else
                {
                    yValue = y - TextRenderer.MeasureText("↙" + priceValue + "↘", QuoteFontManager.CurrentQuoteFont.FontArial8).Height;
                }
                // The rectangle is the measured text plus 5 pixels each way, and the string is
                // centred inside it.
                RectangleF rec = new RectangleF(
                 xValue,
                 yValue,
                 TextRenderer.MeasureText(priceValue + "↘", QuoteFontManager.CurrentQuoteFont.FontArial8).Width + 5,
                 TextRenderer.MeasureText("↙" + priceValue + "↘", QuoteFontManager.CurrentQuoteFont.FontArial8).Height + 5);
                g.DrawString(
                    markPrice,
                    QuoteFontManager.CurrentQuoteFont.FontArial8,
                    QuoteDrawService.BrushColorNormal,
                    rec, QuoteDrawService.StringFormat_VCenter_HCenter);
        }
        #endregion

        #region ---  Dispose ---
        public  override void Dispose()
        {
            // The indicator reference is released before the base cleanup runs.
            IndicatorData = null;
            base.Dispose();
        }
        #endregion
    }
}
