/*
 * Draws a K-line chart's closing prices as a polyline inside the parent chart's data area. Each
 * close is mapped to a pixel with normal, percentage or logarithmic scaling. DrawQuote resets the
 * shared TempPath and computes the marker spacing, then DrawCloseLine walks the visible window
 * from CurrentIndex. Along the way it draws line segments, selection squares, news icons and
 * divide-right icons, and fills the container's DivideDataRec and DivideRightRecData and the
 * control's PositionYList. The collected path is widened into a hit-test Region stored on
 * IndicatorData, and the visible extreme high and low are then labelled through
 * MarkMinAndMaxValue.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using LorreNor;
using DalsaVexDataCore;
using SolveZa.Service;

namespace SolveZa.KLineComponent
{
    /// <summary>
    /// 绘制 收盘价线 走势
    /// </summary>
    public class DrawClosingLine : DrawBase
    {
        /// <summary>
        /// When true, a small square is drawn on every SelectedIndexDistince-th visible bar to show
        /// the line is selected.
        /// </summary>
        private bool _flagClosingLineSelected = false;
        /// <summary>
        /// Receives the hit-test region on every paint that gets past the empty-data check, so it
        /// must be assigned before DrawQuote runs with data.
        /// </summary>
        private DalsaVexInd.Indicator _indicatorData;

        public bool FlagClosingLineSelected
        {
            get { return _flagClosingLineSelected; }
            set { _flagClosingLineSelected = value; }
        }

        public DalsaVexInd.Indicator IndicatorData
        {
            get { return _indicatorData; }
            set { _indicatorData = value; }
        }

        public DrawClosingLine() { }

        /// <summary>
        /// 绘制走势
        /// </summary>
        /// <param name="graphics"></param>
        public override void DrawQuote(Graphics graphics)
        {
            // Clears the segments from the previous paint; without this the selection region would
            // keep growing with stale lines.
            TempPath.Reset();
            //计算交易日的间隔
            CalculateIndexDistince();
            //绘制收盘线
            DrawCloseLine(graphics);
        }

        #region 绘制收盘线走势

        /// <summary>
        /// Draws the line and its overlays in one pass over the bars from CurrentIndex to
        /// CurrentIndex + CurrentNumber.
        /// </summary>
        private void DrawCloseLine(Graphics graph)
        {
            ParentContainer = (KLineContainer)ParentControl.ParentControl;
            // Both icon lists are cleared before the early return, so a paint with no data leaves
            // no stale clickable icon rectangles.
            ParentContainer.DivideDataRec.Clear();
            ParentContainer.DivideRightRecData.Clear();
            //没有数据
            if (ParentContainer.CurrentIndex < 0)
            {
                return;
            }
            //清空数据
            ParentControl.PositionYList.Clear();
            // PointF.Empty serves as the "not set yet" marker; a point lying exactly at (0,0)
            // would be treated as unset.
            PointF MinPricePoint = PointF.Empty;
            PointF MaxPricePoint = PointF.Empty;
            PointF currentPoint = Point.Empty;
            PointF temPointF = PointF.Empty;
            RectangleF ImageRect = new RectangleF();
            RectangleF divideImageRect = new RectangleF();
            int itemBarWidth = KLineBase.AdjustBarWidth(ParentContainer.BarWidth);
            // Indices beyond KData are skipped inside the loop rather than clamped here.
            for (int i = ParentContainer.CurrentIndex; i < ParentContainer.CurrentIndex + ParentContainer.CurrentNumber; i++)
            {
                //数据越界
                if (i < 0 || i >= ParentContainer.KData.Count || ParentContainer.KData.Count == 0 || ParentControl.AllMaxQuota == ParentControl.AllMinQuota)
                {
                    // Equal AllMaxQuota and AllMinQuota would make the scale below divide by zero,
                    // so every bar is skipped in that case.
                    continue;
                }
                //绘制间隔选中点
                bool fDrawSelected = SelectedIndexDistince != 0 && (i - ParentContainer.CurrentIndex + 1) % SelectedIndexDistince == 0 ? true : false;
                //数据处理
                float close = ParentContainer.KData[i].Close;
                // fDrawSelected above counts bars from 1, so with a spacing of 5 the markers fall
                // on the 5th, 10th, … visible bars.
                float high = ParentContainer.KData[i].High;
                float low = ParentContainer.KData[i].Low;
                //指标数据处理
                double dataRate = 1;
                // Linear scale in pixels per price unit; e.g. height 200, reserved strip 20, range
                // 10 to 12 gives 180 / 2 = 90 px per unit.
                if (ParentControl.CorType == CoordType.Normal || ParentControl.CorType == CoordType.Percentage)
                {
                    dataRate = (ParentControl.DataArea.Height - ParentControl.SufDivideRightHeight) / (ParentControl.AllMaxQuota - ParentControl.AllMinQuota);
                }
                if (ParentControl.CorType == CoordType.Logarithmic)
                {
                    // Logarithmic scale in pixels per decade of price ratio; this requires
                    // AllMinQuota to be positive.
                    dataRate = Convert.ToSingle((ParentControl.DataArea.Height - ParentControl.SufDivideRightHeight) / Math.Log10(ParentControl.AllMaxQuota / ParentControl.AllMinQuota));
                }
                // Baseline is the bottom of the data area minus the strip reserved by
                // SufDivideRightHeight.
                float yZero = ParentControl.DataArea.Y + ParentControl.DataArea.Height - ParentControl.SufDivideRightHeight;
                // Each bar occupies 1.5 bar widths plus a 1.25-width offset; with BarWidth 8 and
                // the third visible bar, xCord = X + 2*12 + 10 = X + 34.
                float xCord = ParentControl.DataArea.X + (i - ParentContainer.CurrentIndex) * ParentContainer.BarWidth * 1.5f + ParentContainer.BarWidth * 1.25f;
                int x = Convert.ToInt32(Math.Floor(xCord + itemBarWidth / 2f));
                // These defaults of 1 remain if CorType is none of the handled types.
                float y = 1;
                float highY = 1;
                float lowY = 1;
                //计算坐标值
                if (ParentControl.CorType == CoordType.Normal || ParentControl.CorType == CoordType.Percentage)
                {
                    // Continuing the linear example, a close of 11 gives y = yZero − (11 − 10) *
                    // 90 = yZero − 90.
                    y = Convert.ToSingle(yZero - (close - ParentControl.AllMinQuota) * dataRate);
                    highY = Convert.ToSingle(yZero - (high - ParentControl.AllMinQuota) * dataRate);
                    lowY = Convert.ToSingle(yZero - (low - ParentControl.AllMinQuota) * dataRate);
                    ParentControl.PositionYList.Add(y);
                }
                if (ParentControl.CorType == CoordType.Logarithmic)
                {
                    y = Convert.ToSingle(yZero - Math.Log10(close / ParentControl.AllMinQuota) * dataRate);
                    highY = Convert.ToSingle(yZero - Math.Log10(high / ParentControl.AllMinQuota) * dataRate);
                    lowY = Convert.ToSingle(yZero - Math.Log10(low / ParentControl.AllMinQuota) * dataRate);
                    ParentControl.PositionYList.Add(y);
                }
                currentPoint.X = x;
                currentPoint.Y = y;
                // The first valid point has no predecessor, so lines start from the second point;
                // each segment also goes into TempPath for hit testing.
                if (temPointF != PointF.Empty)
                {
                    //绘制收盘线
                    graph.DrawLine(QuoteDrawService.PenUp, temPointF, currentPoint);
                    TempPath.AddLine(temPointF, currentPoint);
                }
                temPointF = currentPoint;
                //选中收盘线,绘制间隔选中点
                if (FlagClosingLineSelected && fDrawSelected)
                {
                    // A 7x7 square placed about the point, offset by 4 pixels.
                    graph.FillRectangle(QuoteDrawService.BrushColorSame, x - 4, y - 4, 7, 7);
                }
                // The max label is anchored at the bar's high, not its close, so it points at the
                // real extreme.
                if (i == ParentControl.MaxPriceIndex && ParentControl.ShowMaxAndMinValue)
                {
                    MaxPricePoint.X = x;
                    MaxPricePoint.Y = highY;
                }
                if (i == ParentControl.MinPriceIndex && ParentControl.ShowMaxAndMinValue)
                {
                    MinPricePoint.X = x;
                    MinPricePoint.Y = lowY;
                }
                //画资讯标志
                if (ParentControl.chartType == ChartType.Main && ((KLineContainer) ParentControl.ParentControl).HasNoticeFlag && ((KLineContainer) ParentControl.ParentControl).KLineCycle == KLineCycle.CycleDay && i > 0 && i < ParentContainer.KData.Count && ParentContainer.KNewsData.ContainsKey(KlineAndTrendCommonTool.CombineKlineDataDate(ParentContainer.KData[i])))
                {
                    // News icons appear only on the main chart, on the daily cycle, with
                    // HasNoticeFlag set; the i > 0 condition means the first bar never gets one.
                    List<OneInfoMineOrgDataRec> listNew = ParentContainer.KNewsData[KlineAndTrendCommonTool.CombineKlineDataDate(ParentContainer.KData[i])];
                    // One item draws the single-info image and several draw the multi-info image,
                    // centred on x at the top of the data area.
                    if (listNew.Count == 1)
                    {
                        ImageRect.X = x - DataCenterCore.CreateInstance().SingleInfoImage.Width/2f;
                        ImageRect.Y = ParentControl.DataArea.Y;
                        ImageRect.Width = DataCenterCore.CreateInstance().SingleInfoImage.Width;
                        ImageRect.Height =DataCenterCore.CreateInstance().SingleInfoImage.Height;
                        graph.DrawImage(DataCenterCore.CreateInstance().SingleInfoImage, ImageRect);
                    }
                    else if (listNew.Count > 1)
                    {
                        ImageRect.X =  x - DataCenterCore.CreateInstance().MultiInfoImage.Width/2f;
                        ImageRect.Y = ParentControl.DataArea.Y;
                        ImageRect.Width = DataCenterCore.CreateInstance().MultiInfoImage.Width;
                        ImageRect.Height = DataCenterCore.CreateInstance().MultiInfoImage.Height;
                        graph.DrawImage(DataCenterCore.CreateInstance().MultiInfoImage, ImageRect);
                    }
                }
                if (ParentControl.chartType == ChartType.Main && i > 0 && i < ParentContainer.KData.Count && ParentContainer.KDivideData.ContainsKey(KlineAndTrendCommonTool.CombineKlineDataDate(ParentContainer.KData[i])) && (KlineAndTrendCommonTool.CombineKlineDataDate(ParentContainer.KData[i]) != KlineAndTrendCommonTool.CombineKlineDataDate(ParentContainer.KData[i - 1])))
                {
                    // This block runs only when the bar's combined date differs from the previous
                    // bar's, so one date gets icons once; i > 0 again excludes the first bar.
                    List<OneDivideRightBase> divieList = ParentContainer.KDivideData[KlineAndTrendCommonTool.CombineKlineDataDate(ParentContainer.KData[i])];
                    // A list can set both flags; both images are then drawn at the same spot, and
                    // the divide-right image ends up on top.
                    bool isRename = false;
                    bool isFuquan = false;
                    foreach (OneDivideRightBase item in divieList)
                    {
                        if (item.DivideType == DivideRightType.GengMing)
                        {
                            isRename = true;
                        }

                        if (item.DivideType != DivideRightType.GengMing)
                        {
                            isFuquan = true;
                        }
                    }
                    // DivideRightRecData and DivideDataRec are appended together, so equal indices
                    // refer to the same bar.
                    ParentContainer.DivideRightRecData.Add(divieList);
                    if (isRename)
                    {
                        divideImageRect.X = x - DataCenterCore.CreateInstance().RenameImage.Width / 2f;
                        // Icons sit at the bottom of the data area, 2 pixels above its edge.
                        divideImageRect.Y = ParentControl.DataArea.Y + ParentControl.DataArea.Height - DataCenterCore.CreateInstance().RenameImage.Height - 2;
                        divideImageRect.Width = DataCenterCore.CreateInstance().RenameImage.Width;
                        divideImageRect.Height = DataCenterCore.CreateInstance().RenameImage.Height;
                        graph.DrawImage(DataCenterCore.CreateInstance().RenameImage, divideImageRect);
                    }

                    if (isFuquan)
                    {
                        divideImageRect.X = x - DataCenterCore.CreateInstance().FuquanImage.Width / 2f;
                        divideImageRect.Y = ParentControl.DataArea.Y + ParentControl.DataArea.Height - DataCenterCore.CreateInstance().FuquanImage.Height - 2;
                        divideImageRect.Width = DataCenterCore.CreateInstance().FuquanImage.Width;
                        divideImageRect.Height = DataCenterCore.CreateInstance().FuquanImage.Height;
                        graph.DrawImage(DataCenterCore.CreateInstance().FuquanImage, divideImageRect);
                    }

                    ParentContainer.DivideDataRec.Add(divideImageRect);
                }
            }
            //生成选中区域
            if (TempPath.PointCount > 0)
            {
                // Widening by a 3-pixel pen gives the thin polyline a clickable band; the pen
                // colour plays no part.
                using (Pen penSelect = new Pen(Color.Yellow, 3))
                {
                    TempPath.Widen(penSelect);
                    IndicatorData.IndicatorRegion = new Region(TempPath);
                }
            }
            else
            {
                //如果只有一个数据点，直接画点
                if (currentPoint != PointF.Empty)
                {
                    // No segments means at most one point was drawn, so that point is shown as a
                    // single pixel.
                    graph.FillRectangle(QuoteDrawService.BrushColorUp, currentPoint.X, currentPoint.Y, 1, 1);
                }
                // A null region leaves the line unselectable for this paint.
                IndicatorData.IndicatorRegion = null;
            }
            // Guards the KData lookups below against index values outside the data.
            if (ParentControl.MaxPriceIndex < 0 || ParentControl.MaxPriceIndex >= ParentContainer.KData.Count || ParentControl.MinPriceIndex < 0 || ParentControl.MinPriceIndex >= ParentContainer.KData.Count)
            {
                return;
            }
            float maxPrice=ParentContainer.KData[ParentControl.MaxPriceIndex].High;
            float minPrice=ParentContainer.KData[ParentControl.MinPriceIndex].Low;
             //标记最大最小价格
            if (MaxPricePoint != PointF.Empty)
            {
                MarkMinAndMaxValue(MaxPricePoint.X, MaxPricePoint.Y, maxPrice, graph, true);
            }
            if (MinPricePoint != PointF.Empty)
            {
                MarkMinAndMaxValue(MinPricePoint.X, MinPricePoint.Y, minPrice, graph, false);
            }
        }

        /// <summary>
        /// Places a price label beside a point; flag true marks the maximum and false marks the
        /// minimum.
        /// </summary>
        private void MarkMinAndMaxValue(float x, float y, float price, Graphics g, bool flag)
        {
            ParentContainer = (KLineContainer)ParentControl.ParentControl;
            if (ParentContainer == null)
            {
                return;
            }
            string priceStr = price.ToString(ParentContainer.PriceFormat);
            float priceX = 0f;
            float priceY = 0f;
            string symbol = "";
            string content = "";
            // The width is measured with one fixed arrow, so left and right placements use the
            // same offset.
            Size size =TextRenderer.MeasureText(priceStr + "↘",QuoteFontManager.CurrentQuoteFont.FontArial8);
            int width = size.Width;
            //数据靠左边，往右平移
            if (ParentControl.DataArea.X + ParentControl.DataArea.Width - x > width)
            {
                if (flag)
                {
                    symbol = "↖";
                }
                else
                {
                    symbol = "↙";
                }
                content = symbol + priceStr;
                priceX = x;
            }
            //数据靠右边，往左平移
            else
            {
                if (flag)
                {
                    symbol = "↗";
                }
                else
                {
                    symbol = "↘";
                }
                content = priceStr + symbol;
                priceX = x - width;
            }
            if (flag)
            {
                priceY = y;
            }
            else
            {
                // The min label is raised by one text height so it sits above the low, while the
                // max label hangs below the high.
                priceY = y - TextRenderer.MeasureText("↙" + priceStr + "↘", QuoteFontManager.CurrentQuoteFont.FontArial8)
                    .Height;
            }

            // The rectangle is padded by 5 pixels and the text is centred in it.
            RectangleF rect = new RectangleF(priceX, priceY,
                TextRenderer.MeasureText(priceStr + "↘", QuoteFontManager.CurrentQuoteFont.FontArial8).Width + 5,
                TextRenderer.MeasureText("↙" + priceStr + "↘", QuoteFontManager.CurrentQuoteFont.FontArial8).Height + 5);
            g.DrawString(content,QuoteFontManager.CurrentQuoteFont.FontArial8,  QuoteDrawService.BrushColorNormal, rect, QuoteDrawService.StringFormat_VCenter_HCenter);
        }

        #endregion

        public override void Dispose()
        {
            // Drops the indicator reference before the base class releases its own resources.
            IndicatorData = null;
            base.Dispose();
        }
    }
}
