/*
 * Draws one candlestick per visible bar of the parent KLineContainer's KData onto a Graphics
 * surface. Prices are mapped to pixels with either a linear or a base-10 logarithmic scale over
 * the parent control's AllMinQuota..AllMaxQuota range. DrawQuote resets the shared TempPath and
 * then runs DrawCandle, which adds each bar body to that path and at the end turns it into the
 * IndicatorRegion of IndicatorData. In the same loop it records each close row in PositionYList,
 * draws news and divide markers taken from KNewsData and KDivideData, and fills the container's
 * DivideRightRecData and DivideDataRec lists. After the loop, MarkMinAndMaxValue labels the
 * highest high and the lowest low when those bars were drawn.
 */
namespace SolveZa.KLineComponent
{
    using LorreNor;
    using SolveZa;
    using SolveZa.Service;
    using DalsaVexDataCore;
    using DalsaVexInd;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;

    public class DrawCandleLine : DrawBase
    {
        /// <summary>
        /// When true, each SelectedIndexDistince-th visible bar gets a 7x7 marker square at its
        /// body top, using the flag computed in DrawCandle.
        /// </summary>
        private bool _flagKlineSelected;
        /// <summary>
        /// Receives the region built from this pass's body rectangles. DrawCandle writes to it
        /// whenever it passes the start-index check, so it must be set before DrawQuote runs.
        /// </summary>
        private Indicator _indicatorData;

        public bool FlagKlineSelected
        {
            get
            {
                return this._flagKlineSelected;
            }
            set
            {
                this._flagKlineSelected = value;
            }
        }

        public Indicator IndicatorData
        {
            get
            {
                return this._indicatorData;
            }
            set
            {
                this._indicatorData = value;
            }
        }

        public DrawCandleLine()
        {
        }

        public override void DrawQuote(Graphics graphics)
        {
            // The path collects body rectangles for one pass only. Without this reset, bodies from
            // earlier draws would stay in the region built at the end of DrawCandle.
            base.TempPath.Reset();
            base.CalculateIndexDistince();
            this.DrawCandle(graphics);
        }

        /// <summary>
        /// Walks indices CurrentIndex through CurrentIndex + CurrentNumber - 1 and skips any
        /// outside KData. For each bar it computes the pixel rows of open, close, high and low,
        /// draws the body and wicks in a colour chosen by close versus open, and adds optional
        /// markers. Values shared across bars (brush, pen, marker rectangles, max/min points) live
        /// outside the loop.
        /// </summary>
        private void DrawCandle(Graphics graph)
        {
            // The grandparent of this drawer is cast to KLineContainer, and the cast throws if it
            // is of another type.
            base.ParentContainer = (KLineContainer)base.ParentControl.ParentControl;
            // Both lists are cleared before the early return below and are refilled in step, one
            // entry each per divide marker, so index k in one matches index k in the other.
            base.ParentContainer.DivideDataRec.Clear();
            base.ParentContainer.DivideRightRecData.Clear();
            // A negative start index means there is nothing to draw. PositionYList and
            // IndicatorRegion then keep whatever the previous pass left.
            if (base.ParentContainer.CurrentIndex < 0)
            {
                return;
            }
            base.ParentControl.PositionYList.Clear();
            // Screen points of the lowest low (empty) and the highest high (tf2). They stay
            // PointF.Empty unless MinPriceIndex or MaxPriceIndex falls in the drawn range and
            // ShowMaxAndMinValue is set, and that empty value is what gates the labels after the
            // loop.
            PointF empty = PointF.Empty;
            PointF tf2 = PointF.Empty;
            // num is the drawn body width in whole pixels. A width of 1 switches to filled bodies
            // and 1-pixel doji lines below.
            int num = KLineBase.AdjustBarWidth(base.ParentContainer.BarWidth);
            // Colour pair for bars whose open equals close. It is declared outside the loop, so
            // only the comparison with the previous close changes it.
            SolidBrush brushColorSame = QuoteDrawService.BrushColorSame;
            Pen penSame = QuoteDrawService.PenSame;
            // rect is the body rectangle added to TempPath, ef2 the divide marker rectangle and
            // ef3 the news marker rectangle; all three are reused across iterations.
            RectangleF rect = new RectangleF();
            RectangleF ef2 = new RectangleF();
            RectangleF ef3 = new RectangleF();
            int totalNumber = base.ParentContainer.CurrentIndex + base.ParentContainer.CurrentNumber;
            for (int i = base.ParentContainer.CurrentIndex; i < totalNumber; i++)
            {
                // A bar is skipped when the price range is flat, since the linear scale would
                // divide by a zero range and the logarithmic one by log10(1) = 0.
                if (((i >= 0) && (i < base.ParentContainer.KData.Count)) && !base.ParentControl.AllMaxQuota.Equals(base.ParentControl.AllMinQuota))
                {
                    // Selection marker test on the 1-based position within the window. With
                    // SelectedIndexDistince 5, positions 5, 10 and 15 (offsets 4, 9, 14) are
                    // marked; a distance of 0 marks none.
                    bool flag = (base.SelectedIndexDistince != 0) && (((i - base.ParentContainer.CurrentIndex) + 1) % base.SelectedIndexDistince) == 0;
                    float open = base.ParentContainer.KData[i].Open;
                    float close = base.ParentContainer.KData[i].Close;
                    float high = base.ParentContainer.KData[i].High;
                    float low = base.ParentContainer.KData[i].Low;
                    double num8 = 1.0;
                    // Linear scale gives pixels per price unit. Example: DataArea height 300,
                    // SufDivideRightHeight 20 and range 10..12 give 280 / 2 = 140 pixels per unit.
                    if ((base.ParentControl.CorType == CoordType.Normal) || (base.ParentControl.CorType == CoordType.Percentage))
                    {
                        num8 =  (base.ParentControl.DataArea.Height - base.ParentControl.SufDivideRightHeight) /  (base.ParentControl.AllMaxQuota - base.ParentControl.AllMinQuota);
                    }
                    // Logarithmic scale gives pixels per decade of price ratio. Example: 280
                    // usable pixels and range 10..100 give 280 / log10(10) = 280. Any other
                    // CorType leaves the scale at 1.0.
                    if (base.ParentControl.CorType == CoordType.Logarithmic)
                    {
                        num8 = Convert.ToSingle( ((base.ParentControl.DataArea.Height - base.ParentControl.SufDivideRightHeight) / Math.Log10( (base.ParentControl.AllMaxQuota / base.ParentControl.AllMinQuota))) );
                    }
                    // Baseline row for AllMinQuota, which is the bottom of DataArea minus the
                    // SufDivideRightHeight strip kept below the candles.
                    float num9 = (base.ParentControl.DataArea.Y + base.ParentControl.DataArea.Height) - base.ParentControl.SufDivideRightHeight;
                    // Bars are spaced 1.5 bar widths apart after a 1.25-width left margin. With
                    // BarWidth 4, the bar at offset 2 starts at DataArea.X + 12 + 5 = X + 17.
                    float x = (base.ParentControl.DataArea.X + (((i - base.ParentContainer.CurrentIndex) * base.ParentContainer.BarWidth) * 1.5f)) + (base.ParentContainer.BarWidth * 1.25f);
                    // Whole-pixel column for the wicks and markers, at the middle of the body. For
                    // example, x 17.0 with width 3 gives floor(18.5) = 18.
                    int num11 = Convert.ToInt32(Math.Floor((double) (x + (num / 2f))));
                    // num13, y, num15 and num16 are the rows of open, close, high and low, and
                    // num17 is the body height. They stay 1 when CorType matches neither branch
                    // below.
                    float num13 = 1f;
                    float y = 1f;
                    float num15 = 1f;
                    float num16 = 1f;
                    float num17 = 1f;
                    if ((base.ParentControl.CorType == CoordType.Normal) || (base.ParentControl.CorType == CoordType.Percentage))
                    {
                        // Row = baseline minus (price - AllMinQuota) × scale, so higher prices get
                        // smaller y. With the 140-pixel example, price 11 sits 140 pixels above
                        // the baseline.
                        num13 = Convert.ToSingle((float) (num9 - ((open - base.ParentControl.AllMinQuota) * num8)));
                        y = Convert.ToSingle((float) (num9 - ((close - base.ParentControl.AllMinQuota) * num8)));
                        // One entry is added per drawn bar, holding its close row, in bar order.
                        base.ParentControl.PositionYList.Add(y);
                        num15 = Convert.ToSingle((float) (num9 - ((high - base.ParentControl.AllMinQuota) * num8)));
                        num16 = Convert.ToSingle((float) (num9 - ((low - base.ParentControl.AllMinQuota) * num8)));
                        num17 = Math.Abs( ((float) (y - num13)) );
                    }
                    if (base.ParentControl.CorType == CoordType.Logarithmic)
                    {
                        // Row = baseline minus log10(price / AllMinQuota) × scale. With range
                        // 10..100 and scale 280, price 31.6 (about 10^1.5) lands 140 pixels above
                        // the baseline.
                        num13 = Convert.ToSingle( (num9 - ( (Math.Log10((open / base.ParentControl.AllMinQuota)) * num8))) );
                        y = Convert.ToSingle(num9 - ((Math.Log10(( (close / base.ParentControl.AllMinQuota) )) * num8)));
                        base.ParentControl.PositionYList.Add(y);
                        num15 = Convert.ToSingle(num9 - ((Math.Log10(((high / base.ParentControl.AllMinQuota) ))) * num8));
                        num16 = Convert.ToSingle(num9 - ((Math.Log10(( (low / base.ParentControl.AllMinQuota) ))) * num8));
                        num17 = Math.Abs( ((float) (y - num13)) );
                    }
                    // A minimum body height of 1 keeps bars with nearly equal open and close
                    // visible, and it lets the height test below pick the line form.
                    if (num17 < 1f)
                    {
                        num17 = 1f;
                    }
                    // When open equals close, the colour comes from comparing this open with the
                    // previous bar's close: up if higher, down if lower, same if equal. At i = 0
                    // no branch runs; that can only be the first iteration, so the initial
                    // same-colour pair is used.
                    if (close.Equals(open))
                    {
                        if ((i > 0) && (base.ParentContainer.KData[i].Open > base.ParentContainer.KData[i - 1].Close))
                        {
                            brushColorSame = QuoteDrawService.BrushColorUp;
                            penSame = QuoteDrawService.PenUp;
                        }
                        else if ((i > 0) && (base.ParentContainer.KData[i].Open < base.ParentContainer.KData[i - 1].Close))
                        {
                            brushColorSame = QuoteDrawService.BrushColorDown;
                            penSame = QuoteDrawService.PenDownKLine;
                        }
                        else if ((i > 0) && (base.ParentContainer.KData[i].Open == base.ParentContainer.KData[i - 1].Close))
                        {
                            brushColorSame = QuoteDrawService.BrushColorSame;
                            penSame = QuoteDrawService.PenSame;
                        }
                        // The body is a horizontal line when its height is exactly 1. Otherwise a
                        // 1-pixel-wide bar gets a filled rectangle and a wider bar an outlined
                        // one.
                        if (num == 1)
                        {
                            if (num17.Equals(1f))
                            {
                                graph.DrawLine(penSame, Convert.ToSingle(Math.Floor((double) x)), y, Convert.ToSingle(Convert.ToInt32(Math.Floor((double) x)) + num), y);
                            }
                            else
                            {
                                graph.FillRectangle(brushColorSame, Convert.ToSingle(Math.Floor((double) x)), y, num, num17);
                            }
                        }
                        else if (num17.Equals(1f))
                        {
                            graph.DrawLine(penSame, Convert.ToSingle(Math.Floor((double) x)), y, Convert.ToSingle(Convert.ToInt32(Math.Floor((double) x)) + num), y);
                        }
                        else
                        {
                            graph.DrawRectangle(penSame, Convert.ToSingle(Math.Floor((double) x)), y, num, num17);
                        }
                        // The upper wick runs from the body top to the high and is drawn only when
                        // the high lies above it (smaller y).
                        if (y > num15)
                        {
                            graph.DrawLine(penSame, num11, y, num11, num15);
                        }
                        // The lower wick runs from the open row down to the low and is drawn only
                        // when the low lies below it.
                        if (num13 < num16)
                        {
                            graph.DrawLine(penSame, num11, num13, num11, num16);
                        }
                        if (this.FlagKlineSelected && flag)
                        {
                            // The 7x7 square's top-left corner sits 4 pixels up and left of the
                            // close point, so the square lies around that point.
                            graph.FillRectangle(QuoteDrawService.BrushColorSame, num11 - 4, y - 4f, 7f, 7f);
                        }
                        rect.Y = y;
                    }
                    else if (close > open)
                    {
                        // Rising bar: close is the body top (y). A 1-pixel bar is filled, while
                        // wider bars are outlined only, so wider rising bodies stay hollow.
                        if (num == 1)
                        {
                            graph.FillRectangle(QuoteDrawService.BrushColorUp, Convert.ToSingle(Math.Floor((double) x)), y, num, num17);
                        }
                        else
                        {
                            graph.DrawRectangle(QuoteDrawService.PenUp, Convert.ToSingle(Math.Floor((double) x)), y, num, num17);
                        }
                        if (y > num15)
                        {
                            graph.DrawLine(QuoteDrawService.PenUp, num11, y, num11, num15);
                        }
                        if (num13 < num16)
                        {
                            graph.DrawLine(QuoteDrawService.PenUp, num11, num13, num11, num16);
                        }
                        if (this.FlagKlineSelected && flag)
                        {
                            graph.FillRectangle(QuoteDrawService.BrushColorSame, num11 - 4, y - 4f, 7f, 7f);
                        }
                        rect.Y = y;
                    }
                    else
                    {
                        // Falling bar: open is the body top (num13). The body is always filled
                        // and, when wider than 1 pixel, also outlined with the down pen. Wicks run
                        // from open up to the high and from close down to the low.
                        if (num > 1)
                        {
                            graph.DrawRectangle(QuoteDrawService.PenDownKLine, Convert.ToSingle(Math.Floor((double) x)), num13, num, num17);
                        }
                        graph.FillRectangle(QuoteDrawService.BrushColorDownKline, Convert.ToSingle(Math.Floor((double) x)), num13, num, num17);
                        if (num13 > num15)
                        {
                            graph.DrawLine(QuoteDrawService.PenDownKLine, num11, num13, num11, num15);
                        }
                        if (y < num16)
                        {
                            graph.DrawLine(QuoteDrawService.PenDownKLine, num11, y, num11, num16);
                        }
                        if (this.FlagKlineSelected && flag)
                        {
                            graph.FillRectangle(QuoteDrawService.BrushColorSame, num11 - 4, num13 - 4f, 7f, 7f);
                        }
                        rect.Y = num13;
                    }
                    // The body rectangle goes into TempPath whatever the bar's direction, so the
                    // region covers every drawn body. Its top was set in the branch above.
                    rect.X = Convert.ToSingle(Math.Floor((double) x));
                    rect.Width = num;
                    rect.Height = num17;
                    base.TempPath.AddRectangle(rect);
                    // Only the positions are captured here. The labels are drawn after the loop,
                    // so later bars cannot paint over them.
                    if ((i == base.ParentControl.MaxPriceIndex) && base.ParentControl.ShowMaxAndMinValue)
                    {
                        tf2.X = num11;
                        tf2.Y = num15;
                    }
                    if ((i == base.ParentControl.MinPriceIndex) && base.ParentControl.ShowMaxAndMinValue)
                    {
                        empty.X = num11;
                        empty.Y = num16;
                    }
                    // News markers appear only on the main chart of a daily-cycle container with
                    // HasNoticeFlag, and only for bars after index 0 whose combined date key is in
                    // KNewsData. One entry shows SingleInfoImage and more show MultiInfoImage,
                    // centred on the wick column at the top of DataArea.
                    if ((((base.ParentControl.chartType == ChartType.Main) && ((KLineContainer) base.ParentControl.ParentControl).HasNoticeFlag) && (((KLineContainer) base.ParentControl.ParentControl).KLineCycle == KLineCycle.CycleDay)) && (((i > 0) && (i < base.ParentContainer.KData.Count)) && base.ParentContainer.KNewsData.ContainsKey(KlineAndTrendCommonTool.CombineKlineDataDate(base.ParentContainer.KData[i]))))
                    {
                        List<OneInfoMineOrgDataRec> list = base.ParentContainer.KNewsData[KlineAndTrendCommonTool.CombineKlineDataDate(base.ParentContainer.KData[i])];
                        if (list.Count == 1)
                        {
                            ef3.X = num11 - (DataCenterCore.CreateInstance().SingleInfoImage.Width / 2f);
                            ef3.Y = base.ParentControl.DataArea.Y;
                            ef3.Width = DataCenterCore.CreateInstance().SingleInfoImage.Width;
                            ef3.Height = DataCenterCore.CreateInstance().SingleInfoImage.Height;
                            // Nearest-neighbour sampling with a half-pixel offset draws the icon
                            // without smoothing. Both settings are set back to Bilinear and
                            // Default right after for the drawing that follows.
                            graph.InterpolationMode = InterpolationMode.NearestNeighbor;
                            graph.PixelOffsetMode = PixelOffsetMode.Half;
                            graph.DrawImage(DataCenterCore.CreateInstance().SingleInfoImage, ef3);
                            graph.InterpolationMode = InterpolationMode.Bilinear;
                            graph.PixelOffsetMode = PixelOffsetMode.Default;
                        }
                        else if (list.Count > 1)
                        {
                            ef3.X = num11 - (DataCenterCore.CreateInstance().MultiInfoImage.Width / 2f);
                            ef3.Y = base.ParentControl.DataArea.Y;
                            ef3.Width = DataCenterCore.CreateInstance().MultiInfoImage.Width;
                            ef3.Height = DataCenterCore.CreateInstance().MultiInfoImage.Height;
                            graph.InterpolationMode = InterpolationMode.NearestNeighbor;
                            graph.PixelOffsetMode = PixelOffsetMode.Half;
                            graph.DrawImage(DataCenterCore.CreateInstance().MultiInfoImage, ef3);
                            graph.InterpolationMode = InterpolationMode.Bilinear;
                            graph.PixelOffsetMode = PixelOffsetMode.Default;
                        }
                    }
                    // Divide markers need the main chart, i > 0, a KDivideData entry for this
                    // bar's date key, and a key that differs from the previous bar's. Several
                    // consecutive bars sharing one date therefore produce a single marker, on the
                    // first of them.
                    if ((((base.ParentControl.chartType == ChartType.Main) && (i > 0)) && (i < base.ParentContainer.KData.Count)) && (base.ParentContainer.KDivideData.ContainsKey(KlineAndTrendCommonTool.CombineKlineDataDate(base.ParentContainer.KData[i])) && (KlineAndTrendCommonTool.CombineKlineDataDate(base.ParentContainer.KData[i]) != KlineAndTrendCommonTool.CombineKlineDataDate(base.ParentContainer.KData[i - 1]))))
                    {
                        List<OneDivideRightBase> data = base.ParentContainer.KDivideData[KlineAndTrendCommonTool.CombineKlineDataDate(base.ParentContainer.KData[i])];
                        bool flag2 = false;
                        bool flag3 = false;
                        // flag2 is set if any entry is of type PaiXi, and flag3 if any entry is of
                        // another type; a mixed list sets both.
                        foreach (OneDivideRightBase base3 in data)
                        {
                            if (base3.DivideType == DivideRightType.PaiXi)
                            {
                                flag2 = true;
                            }
                            if (base3.DivideType != DivideRightType.PaiXi)
                            {
                                flag3 = true;
                            }
                        }
                        base.ParentContainer.DivideRightRecData.Add(data);
                        // Both images sit 2 pixels above the bottom of DataArea, centred on the
                        // wick column. When both flags are set, the second image is drawn over the
                        // first at the same anchor.
                        if (flag2)
                        {
                            ef2.X = num11 - (DataCenterCore.CreateInstance().RenameImage.Width / 2f);
                            ef2.Y = (base.ParentControl.DataArea.Y + base.ParentControl.DataArea.Height) - DataCenterCore.CreateInstance().RenameImage.Height - 2;
                            ef2.Width = DataCenterCore.CreateInstance().RenameImage.Width;
                            ef2.Height = DataCenterCore.CreateInstance().RenameImage.Height;
                            graph.InterpolationMode = InterpolationMode.NearestNeighbor;
                            graph.PixelOffsetMode = PixelOffsetMode.Half;
                            graph.DrawImage(DataCenterCore.CreateInstance().RenameImage, ef2);
                            graph.InterpolationMode = InterpolationMode.Bilinear;
                            graph.PixelOffsetMode = PixelOffsetMode.Default;
                        }
                        if (flag3)
                        {
                            ef2.X = num11 - (DataCenterCore.CreateInstance().FuquanImage.Width / 2f);
                            ef2.Y = (base.ParentControl.DataArea.Y + base.ParentControl.DataArea.Height) - DataCenterCore.CreateInstance().FuquanImage.Height - 2;
                            ef2.Width = DataCenterCore.CreateInstance().FuquanImage.Width;
                            ef2.Height = DataCenterCore.CreateInstance().FuquanImage.Height;
                            graph.InterpolationMode = InterpolationMode.NearestNeighbor;
                            graph.PixelOffsetMode = PixelOffsetMode.Half;
                            graph.DrawImage(DataCenterCore.CreateInstance().FuquanImage, ef2);
                            graph.InterpolationMode = InterpolationMode.Bilinear;
                            graph.PixelOffsetMode = PixelOffsetMode.Default;
                        }
                        // ef2 holds the rectangle of the last image drawn here: FuquanImage when
                        // flag3 is set, else RenameImage.
                        base.ParentContainer.DivideDataRec.Add(ef2);
                    }
                }
            }
            // A non-empty PositionYList means at least one bar was drawn this pass, so the path
            // holds body rectangles; otherwise the region is cleared.
            if (base.ParentControl.PositionYList.Count > 0)
            {
                this.IndicatorData.IndicatorRegion = new Region(base.TempPath);
            }
            else
            {
                this.IndicatorData.IndicatorRegion = null;
            }
            // Both indices must lie inside KData before their prices are read. The printed high
            // and low come from these same bars, matching the points captured in the loop.
            if (((base.ParentControl.MaxPriceIndex >= 0) && (base.ParentControl.MaxPriceIndex < base.ParentContainer.KData.Count)) && ((base.ParentControl.MinPriceIndex >= 0) && (base.ParentControl.MinPriceIndex < base.ParentContainer.KData.Count)))
            {
                float high = base.ParentContainer.KData[base.ParentControl.MaxPriceIndex].High;
                float low = base.ParentContainer.KData[base.ParentControl.MinPriceIndex].Low;
                if (tf2 != PointF.Empty)
                {
                    this.MarkMinAndMaxValue(tf2.X, tf2.Y, high, graph, true);
                }
                if (empty != PointF.Empty)
                {
                    this.MarkMinAndMaxValue(empty.X, empty.Y, low, graph, false);
                }
            }
        }

        /// <summary>
        /// Writes the price as a label beside (x, y) with an arrow pointing back at the point; flag
        /// true means the high point and false the low point.
        /// </summary>
        private void MarkMinAndMaxValue(float x, float y, float price, Graphics g, bool flag)
        {
            base.ParentContainer = (KLineContainer) base.ParentControl.ParentControl;
            if (base.ParentContainer != null)
            {
                string s = price.ToString(base.ParentContainer.PriceFormat);
                float num = 0f;
                float num2 = 0f;
                string text = "";
                string text2 = "";
                // If the gap from x to the right edge of DataArea is no wider than the measured
                // text, the label goes left of the point, ending at x, with the arrow after the
                // price. For example, right edge 800, x 780 and width 40 give a gap of 20, so the
                // label starts at 740. Otherwise it starts at x with the arrow first.
                if ((((base.ParentControl.DataArea.X + base.ParentControl.DataArea.Width) - x) <= System.Windows.Forms.TextRenderer.MeasureText(s + "↘", QuoteFontManager.CurrentQuoteFont.FontArial8).Width))
                {
                    if (flag)
                    {
                        text = "↗";
                    }
                    else
                    {
                        text = "↘";
                    }
                    text2 = s + text;
                    num = x - System.Windows.Forms.TextRenderer.MeasureText(s + "↘", QuoteFontManager.CurrentQuoteFont.FontArial8).Width;
                }
                else
                {
                    if (flag)
                    {
                        text = "↖";
                    }
                    else
                    {
                        text = "↙";
                    }
                    text2 = text + s;
                    num = x;
                }
                // The high's label starts at the point and extends downward. The low's label is
                // lifted by one measured text height so it sits above the point.
                if (flag)
                {
                    num2 = y;
                }
                else
                {
                    num2 = y - System.Windows.Forms.TextRenderer.MeasureText("↙" + s + "↘", QuoteFontManager.CurrentQuoteFont.FontArial8).Height;
                }
                // The layout box is the measured text size plus 5 pixels in each direction, with
                // the text centred in it.
                RectangleF layoutRectangle = new RectangleF(num, num2, ( System.Windows.Forms.TextRenderer.MeasureText(s + "↘", QuoteFontManager.CurrentQuoteFont.FontArial8).Width + 5), ( System.Windows.Forms.TextRenderer.MeasureText("↙" + s + "↘", QuoteFontManager.CurrentQuoteFont.FontArial8).Height + 5));
                g.DrawString(text2, QuoteFontManager.CurrentQuoteFont.FontArial8, QuoteDrawService.BrushColorNormal, layoutRectangle, QuoteDrawService.StringFormat_VCenter_HCenter);
            }
        }

        public override void Dispose()
        {
            // The indicator reference is dropped before the base cleanup runs.
            this.IndicatorData = null;
            base.Dispose();
        }
    }
}
