/*
 * Draws a one-day intraday price chart for the container's current code: a title strip, a grid,
 * price and percentage labels on both sides, the minute price line, an optional average-price
 * line, a call-auction segment and, for two index codes, red/green bars. GetRowsCountAndRowsHeigth
 * fixes the row count, row height, grid top and column width. GetYArr then finds the price range
 * and, through GetYMark and CalculateMarkY, fills the label arrays and the MaxRate/PerRate fields
 * that every price-to-Y conversion reads. DrawBackground paints the title, grid and lines, and the
 * labels last. Label and position code reads the row fields from the last layout pass, so layout
 * must run before the range is built.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using LorreNor;
using DalsaVexDataCore;

namespace SolveZa.TrendWidgets
{
    /// <summary>
    /// Chart panel that expects a TrendContainer as ParentControl; most methods return early or
    /// draw nothing when the parent is not one.
    /// </summary>
    public class TrendPrice : TrendChartBase
    {
        /// <summary>
        /// Pixel Y of the top grid line, set to ClientRectangle.Y + PreYPriceHeight during layout;
        /// the grid lines, bars and labels are all measured down from here.
        /// </summary>
        private int _intialYPrice;
        /// <summary>
        /// Overwritten by each CalculateMarkY call. Both calls in GetYMark divide the same spread
        /// by the pre-close, so the value left behind holds for the whole scale.
        /// </summary>
        public float MaxRate;
        /// <summary>
        /// Relative price change that one row stands for (MaxRate spread over half the rows).
        /// CalculatePositionYByPrice divides a relative change by it to get a row offset.
        /// </summary>
        public float PerRate;
        /// <summary>
        /// Price labels from top to bottom, one per grid line; null until GetYArr succeeds, and the
        /// drawing methods check for null before they use it.
        /// </summary>
        private float[] _arrY;
        /// <summary>
        /// Percentage labels, kept parallel to _arrY. Rows above and below the pre-close both hold
        /// positive magnitudes, and only the label colour shows the direction.
        /// </summary>
        private float[] _arrYRate;
        /// <summary>
        /// Pixel height of one grid row: the usable chart height divided by _countHeight.
        /// </summary>
        private float _chartHeight;
        /// <summary>
        /// Number of grid rows. It is 0 until layout picks a value, and the middle row boundary
        /// (_countHeight / 2) is the pre-close line.
        /// </summary>
        private int _countHeight = 0;
        /// <summary>
        /// Running X cursor used only while the title strip is painted; each title piece moves it
        /// right by the piece's width plus a gap.
        /// </summary>
        private float _posiXTitle;
        /// <summary>
        /// 画线颜色设置
        /// </summary>
        private List<Color> ColorList;

        /// <summary>
        /// Y轴最高价格
        /// </summary>
        private float _maxValue;

        /// <summary>
        /// Y轴最低价格
        /// </summary>
        private float _minValue;

        private int _preYPriceHeight;
        private int _sufYPriceHeight;
        private bool _hasTitle;
        private bool _showCode;

        /// <summary>
        /// Y轴最高价格
        /// </summary>
        public float MaxValue
        {
            get { return _maxValue; }
            set { _maxValue = value; }
        }

        /// <summary>
        /// Y轴最低价格
        /// </summary>
        public float MinValue
        {
            get { return _minValue; }
            set { _minValue = value; }
        }

        /// <summary>
        /// 表格预留上方空白区域高度
        /// </summary>
        public int PreYPriceHeight
        {
            get { return _preYPriceHeight; }
            set { _preYPriceHeight = value; }
        }

        /// <summary>
        /// 表格下方预留空白区域高度
        /// </summary>
        public int SufYPriceHeight
        {
            get { return _sufYPriceHeight; }
            set { _sufYPriceHeight = value; }
        }

        /// <summary>
        /// 图是否含有标题
        /// </summary>
        public bool HasTitle
        {
            get { return _hasTitle; }
            set { _hasTitle = value; }
        }

        /// <summary>
        /// Sets up six fixed line colours and a title strip 20 pixels high, scaled for DPI. The
        /// bottom margin starts at zero. showcode decides whether the security code is printed
        /// before the name in the title.
        /// </summary>
        public TrendPrice(bool showcode = false)
        {
            ColorList = new List<Color>();
            ColorList.Add(Color.FromArgb(255, 72, 0));
            ColorList.Add(Color.FromArgb(63, 200, 255));
            ColorList.Add(Color.FromArgb(0, 255, 0));
            ColorList.Add(Color.FromArgb(0, 255, 255));
            ColorList.Add(Color.FromArgb(0, 0, 255));
            ColorList.Add(Color.FromArgb(255, 100, 210));

            PreYPriceHeight = QuoteFontManager.Caculate_Dpi_PX(20);
            SufYPriceHeight = 0;
            _showCode = showcode;
        }

        // 重写绘图函数
        public override void DrawBackground(System.Drawing.Graphics graphics)
        {
            // Any exception thrown while drawing is caught and logged, so the panel is left
            // part-painted instead of breaking the paint cycle.
            try
            {
                base.DrawBackground(graphics);
                // The trend style byte picks whether an average line is drawn. A market missing
                // from the lookup is given style 2.
                byte type = 0;
                if (!SecurityAttribute.TrendStyleByMarket.TryGetValue(Market, out type))
                {
                    type = 2;
                }
                int shIndex;
                int szIndex;
                // If a code is missing, TryGetValue leaves its index at 0; the comparisons with
                // Code then match only a code of 0, and PaintTitle skips that code.
                DetailData.EmCodeToUnicode.TryGetValue("000001.SH", out shIndex);
                DetailData.EmCodeToUnicode.TryGetValue("399001.SZ", out szIndex);
                // The labels are painted after GenerateImage so that the grid lines do not cover
                // the label text.
                PaintTitle(graphics);
                var container = (TrendContainer) ParentControl;
                GenerateImage(graphics, type, shIndex, szIndex);
                PaintYMark(graphics);
            }
            catch (System.Exception)
            {
                LogUtilities.LogMessage("TrendPrice Draw Error");
            }
        }

        /// <summary>
        /// The bool that layout returns is dropped; when layout fails, the earlier row and column
        /// values stay in place.
        /// </summary>
        public override void SetChartRect()
        {
            GetRowsCountAndRowsHeigth();
        }

        /// <summary>
        /// 绘制标题
        /// </summary>
        /// <param name="g"></param>
        private void PaintTitle(Graphics g)
        {
            var container = (TrendContainer)ParentControl;
            // There is no title when no code is set, when the title is turned off, or when the
            // parent is not a TrendContainer.
            if (0 == Code || !HasTitle || container == null)
            {
                return;
            }

            // The title starts at the left edge of the plot area, past the left label margin.
            _posiXTitle = ClientRectangle.X + PreXWidth;

            if (_showCode)
            {
                string sCode = Dc.GetFieldDataString(Code, FieldIndex.Code);
                float nCodeWidth = g.MeasureString(sCode, QuoteFontManager.CurrentQuoteFont.FontArial9).Width;
                // Each text box runs from one pixel below the top of the panel to the bottom of
                // the title strip, so the text centres vertically in that strip.
                RectangleF rCode = new RectangleF(_posiXTitle, ClientRectangle.Y + 1, nCodeWidth, PreYPriceHeight - 1);
                g.DrawString(sCode, QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorCode, rCode, QuoteDrawService.StringFormat_VCenter_HLeft);
                // The cursor moves by the measured width plus a 5-pixel gap, so the next piece
                // starts right after this one.
                _posiXTitle += (nCodeWidth + 5);
            }

            if (container.HasStockName)
            {
                string sName = Dc.GetFieldDataString(Code, FieldIndex.CodeName);
                float nNameWidth = g.MeasureString(sName, QuoteFontManager.CurrentQuoteFont.FontArial9).Width;
                RectangleF rName = new RectangleF(_posiXTitle, ClientRectangle.Y + 1, nNameWidth, PreYPriceHeight - 1);
                g.DrawString(sName, QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorCode_Name, rName, QuoteDrawService.StringFormat_VCenter_HLeft);
                _posiXTitle += (nNameWidth + 5);
            }


            //因为接口数据的变化，标题栏内的涨幅百分比计算按最最新掉的成交价和昨结算价进行
            float Now = Dc.GetFieldDataSingle(Code, FieldIndex.Now);
            float Close;
            MarketType type = Dc.GetMarketType(Code);
            // The market types listed take their base price from the settlement field; every other
            // market uses the close field.
            switch (type)
            {
                case MarketType.SHModernOrderBook:
                case MarketType.SHIndexFE:
                case MarketType.SHStockFE:
                case MarketType.SHStockOP:
                case MarketType.ZZIndexFE:
                case MarketType.ZZStockFE:
                case MarketType.DLIndexFE:
                case MarketType.DLStockFE:
                case MarketType.ZZStockOP:
                case MarketType.HKFuture:
                case MarketType.HKIndex:
                case MarketType.SHIndexOP:
                case MarketType.SHConinFE:
                case MarketType.ZZStockPO:
                case MarketType.DLStockPO:
                case MarketType.DLStockOP:
                case MarketType.FEOP:
                case MarketType.HKIndexOP:
                    {
                        Close = Dc.GetFieldDataSingle(Code, FieldIndex.Settle);
                        break;
                    }
                default:
                    {
                        Close = Dc.GetFieldDataSingle(Code, FieldIndex.Close);
                        break;
                    }
            }
            float rate = 0;
            // Zero guards leave rate at 0 when the base or last price is missing. rate only
            // decides below whether the change text is drawn, because the text itself comes from
            // the field lookup.
            if (!Close.Equals(0f) && !Now.Equals(0f))
            {
                rate = (Now - Close) / Close;
            }
            string zfName;
            SolidBrush zfBrush;
            // Looks up the label text and brush for the "Now" field. The same brush is also used
            // for the change value, so the label and the value share one colour.
            ReadFieldInfo.GetFieldInfo(Code, "Now", out zfName, out zfBrush);
            g.DrawString(zfName, QuoteFontManager.CurrentQuoteFont.FontArial9, zfBrush, new PointF(_posiXTitle, ClientRectangle.Y + 3));
            // The label width is rounded to whole pixels and 5 pixels of spacing are added before
            // the change value is placed.
            _posiXTitle += ((5) + System.Convert.ToInt32(g.MeasureString(zfName, QuoteFontManager.CurrentQuoteFont.FontArial9).Width));
            string zfContent = ReadFieldInfo.GetFieldValue(Code, "TinyTrendDifferRange");
            if (!float.IsInfinity(rate))
            {
                g.DrawString(zfContent, QuoteFontManager.CurrentQuoteFont.FontArial9, zfBrush, new PointF(_posiXTitle, ClientRectangle.Y + 3));
                _posiXTitle += System.Convert.ToInt32(g.MeasureString(zfContent, QuoteFontManager.CurrentQuoteFont.FontArial9).Width);
            }

            System.Int64 totalVolume = Dc.GetFieldDataInt64(Code, FieldIndex.Volume);
            // When there is no volume, the method returns here, so the volume label on the right
            // is never drawn.
            if (totalVolume == 0)
            {
                return;
            }

            string volumeName;
            SolidBrush volumeBrush;
            ReadFieldInfo.GetFieldInfo(Code, "Volume", out volumeName, out volumeBrush);

            int vWidth = System.Convert.ToInt32(g.MeasureString(volumeName, QuoteFontManager.CurrentQuoteFont.FontArial9).Width);
            // The volume label is aligned to the right edge with a 5-pixel inset.
            int pos = ClientRectangle.X + ClientRectangle.Width - vWidth- 5;

            // The volume is drawn only when the left-side title text ends before the volume's
            // start. The background fill first clears the area behind it.
            if (_posiXTitle <= pos)
            {
                g.FillRectangle(QuoteDrawService.BrushColorBackGround, pos, ClientRectangle.Y + 1, vWidth+5, ClientRectangle.Height - 3);
                g.DrawString(volumeName, QuoteFontManager.CurrentQuoteFont.FontArial9, volumeBrush, new Point(pos, ClientRectangle.Y + 3));
            }
        }

        /// <summary>
        /// 图的表格区域绘制
        /// </summary>
        /// <param name="g"></param>
        private void GenerateImage(Graphics g, byte type, int shIndex, int szIndex)
        {
            // The X axis, in units of ChartWidth, is laid out as the call-auction band
            // (TempCallAuction), then PreTimeCount, then CountWidth columns, then SufTimeCount.
            var container = ParentControl as TrendContainer;
            if (container == null)
            {
                return;
            }
            MarketType marketType = Dc.GetMarketType(Code);
            float initialX = ClientRectangle.X + PreXWidth;
            float tempCallAuction = container.TempCallAuction;
            //判断是否在CallAuction
            MarketTime marketTime = TimeUtilities.GetMarketTime(Code);
            // This flag makes the price lines stay hidden for today's data while the code reports
            // a call auction.
            bool BeforeCallAuction = TimeUtilities.IsCallAuction(Code, Dc.GetTradeDate(Code), Dc.ServerDate, marketTime.LastTradeTime);

            float intialXDayCurrent = initialX;

            // A call-auction band of non-zero width gets a shaded background across the full grid
            // height and a frame line at its left edge.
            if (!tempCallAuction.Equals(0))
            {
                g.FillRectangle(QuoteDrawService.BruMultiTrendBgColor,
                    intialXDayCurrent,
                    _intialYPrice,
                    tempCallAuction * ChartWidth,
                    _chartHeight * _countHeight);
                g.DrawLine(QuoteDrawService.PenTrendFrame, intialXDayCurrent, _intialYPrice, intialXDayCurrent, _intialYPrice + _chartHeight * _countHeight);
            }
            // Boundary lines are drawn at the end of the call-auction band, and at the far right
            // when trailing columns exist.
            if (!PreTimeCount.Equals(0))
            {
                g.DrawLine(QuoteDrawService.PenTrendFrame, intialXDayCurrent + (tempCallAuction * ChartWidth), _intialYPrice, intialXDayCurrent + (tempCallAuction * ChartWidth), _intialYPrice + _chartHeight * _countHeight);
            }
            if (!SufTimeCount.Equals(0))
            {
                g.DrawLine(QuoteDrawService.PenTrendFrame, intialXDayCurrent + (tempCallAuction + CountWidth + PreTimeCount + SufTimeCount) * ChartWidth, _intialYPrice, intialXDayCurrent + (tempCallAuction + CountWidth + PreTimeCount + SufTimeCount) * ChartWidth, _intialYPrice + _chartHeight * _countHeight);
            }
            //　画X轴刻度
            intialXDayCurrent = initialX + (PreTimeCount + tempCallAuction) * ChartWidth;
            for (int i = 1; i <= CountWidth + 1; i++)
            {
                if (marketType == MarketType.SHGOLD || marketType == MarketType.ZZCommodityOption)
                {
                    if (i == 1 || i == CountWidth + 1 || i == 1 + CountWidth / 2)
                    {
                        g.DrawLine(QuoteDrawService.PenTrendFrame, intialXDayCurrent, _intialYPrice, intialXDayCurrent, _intialYPrice + _chartHeight * _countHeight);
                    }
                    else
                    {
                        g.DrawLine(QuoteDrawService.PenTrendFrameDash, intialXDayCurrent, _intialYPrice, intialXDayCurrent, _intialYPrice + _chartHeight * _countHeight);
                    }
                }
                else if ((i % 2) == 1)
                {
                    g.DrawLine(QuoteDrawService.PenTrendFrame, intialXDayCurrent, _intialYPrice, intialXDayCurrent, _intialYPrice + _chartHeight * _countHeight);
                }
                else
                {
                    g.DrawLine(QuoteDrawService.PenTrendFrameDash, intialXDayCurrent, _intialYPrice, intialXDayCurrent, _intialYPrice + _chartHeight * _countHeight);
                }
                intialXDayCurrent += (ChartWidth);
            }

            // 画Y轴刻度
            float tempYPrice = _intialYPrice;
            var yPen = new Pen(QuoteDrawService.PenTrendFrame.Color, 2);//横坐标线加粗

            for (int i = 1; i <= _countHeight + 1; i++)
            {
                if ((_countHeight % 2 == 0 && (i == (_countHeight / 2 + 1))) || i == (_countHeight + 1))
                {
                    g.DrawLine(yPen, initialX, tempYPrice, initialX + ChartWidth * (tempCallAuction + CountWidth + PreTimeCount + SufTimeCount), tempYPrice);
                }
                else
                {
                    g.DrawLine(QuoteDrawService.PenTrendFrame, initialX, tempYPrice, initialX + ChartWidth * (tempCallAuction + CountWidth + PreTimeCount + SufTimeCount), tempYPrice);
                }

                tempYPrice += (_chartHeight);
            }

            // 画当天走势线(分时）
            if (_arrY != null && DataCurrentDay != null && ((!BeforeCallAuction && DataCurrentDay.Date == Dc.GetTradeDate(Code)) || DataCurrentDay.Date != Dc.GetTradeDate(Code)))
            {
                // The red/green bars are drawn only for the two looked-up index codes, and only
                // for today's trade date.
                if (Code == shIndex || Code == szIndex)
                {
                    if (Code == shIndex || Code == szIndex)
                    {
                        if (DataCurrentDay.Date == Dc.GetTradeDate(Code))
                        {
                            DrawIndexGreenRedLine(g, initialX);
                        }
                    }
                }

                // The average-line condition must stay the same as the one in GetYArr that adds
                // average prices to the range; otherwise the average line could fall outside the
                // scale and be clamped or replaced.
                if ((type == 1) || (type == 2 && (Code == shIndex || Code == szIndex) && DataCurrentDay.Date == Dc.GetTradeDate(Code)))
                {
                    DrawAverageLineAccordingCurrentData(g, initialX);
                }

                // The price line is drawn last, so it sits on top of the bars and the average
                // line.
                DrawLineAccordingCurrentData(g, initialX);
            }
        }

        /// <summary>
        /// 根据当前的一天的数据画出线
        /// </summary>
        /// <param name="g"></param>
        /// <param name="intialXDayCurrent"></param>
        private void DrawLineAccordingCurrentData(Graphics g, float intialXDayCurrent)
        {
            var container = ParentControl as TrendContainer;
            if (DataCurrentDay == null || container == null)
            {
                return;
            }
            float tempCallAuction = container.TempCallAuction;
            // One point per minute up to LastPointIndex. If LastPointIndex is -1, the array is
            // empty and neither drawing branch runs.
            PointF[] pt = new PointF[LastPointIndex + 1];
            for (int i = 0; i <= LastPointIndex; i++)
            {
                float currentData = DataCurrentDay.MintDatas[i].Price;
                float currentPositionY = 0;
                if (i == 0)
                {
                    // Index -1 for the first point stops the look-back for an earlier in-range
                    // minute, since none exists.
                    currentPositionY = GetPositionYByPrice(currentData, -1, DataCurrentDay, DataCurrentDay.PreClose);
                }
                else
                {
                    currentPositionY = GetPositionYByPrice(currentData, i, DataCurrentDay, DataCurrentDay.PreClose);
                }
                // X is the minute's share of the day across all non-auction columns, shifted past
                // the call-auction band. Example: with DataCountOneDay 241, minute 120, ChartWidth
                // 10 and 4 columns, the point is 120/240*40 = 20 pixels after the band.
                pt[i] = new PointF(i * 1f / (DataCountOneDay - 1) * ChartWidth * (CountWidth + PreTimeCount + SufTimeCount) + tempCallAuction * ChartWidth + intialXDayCurrent, currentPositionY);
            }
            if (pt.Length == 1)
            {
                // A single point is drawn as a zero-length line, so the first minute still
                // appears.
                g.DrawLine(QuoteDrawService.PenSame, pt[0], pt[0]);
            }
            else if (pt.Length > 1)
            {
                g.DrawLines(QuoteDrawService.PenSame, pt);
            }

            if (!tempCallAuction.Equals(0))
            {
                PointF[] ptPreMarket = new PointF[LastPointIndexCallAuction + 1];
                for (int i = 0; i <= LastPointIndexCallAuction; i++)
                {
                    float currentData = DataCurrentDay.PreMintDatas[i].Price;
                    float currentPositionY = 0;
                    if (i == 0)
                    {
                        currentPositionY = GetPositionYByCallAuctionData(currentData, -1, DataCurrentDay.PreMintDatas, DataCurrentDay.PreClose);
                    }
                    else
                    {
                        currentPositionY = GetPositionYByCallAuctionData(currentData, i, DataCurrentDay.PreMintDatas, DataCurrentDay.PreClose);
                    }
                    // Call-auction points are spread over the band width by dividing by
                    // PreMintDatas.Length, so even the last point stays left of the band's right
                    // edge.
                    ptPreMarket[i] = new PointF(i * 1f / (DataCurrentDay.PreMintDatas.Length) * ChartWidth * tempCallAuction + intialXDayCurrent, currentPositionY);
                }
                if (ptPreMarket.Length == 1)
                {
                    g.DrawLine(QuoteDrawService.PenSame, ptPreMarket[0], ptPreMarket[0]);
                }
                else
                {
                    g.DrawLines(QuoteDrawService.PenSame, ptPreMarket);
                }

                // Once every call-auction point is present, the last one is joined to the first
                // continuous-session point, so the two segments read as one line.
                if (LastPointIndex >= 0 && LastPointIndexCallAuction == (DataCurrentDay.PreMintDatas.Length - 1))
                {
                    g.DrawLine(QuoteDrawService.PenSame, ptPreMarket[LastPointIndexCallAuction], pt[0]);
                }
            }
        }

        /// <summary>
        /// 根据当日数据画均线
        /// </summary>
        /// <param name="g"></param>
        /// <param name="intialXDayCurrent"></param>
        private void DrawAverageLineAccordingCurrentData(Graphics g, float intialXDayCurrent)
        {
            var container = ParentControl as TrendContainer;
            // At least two minutes are needed; with LastPointIndex 0 or less, no average line is
            // drawn.
            if (DataCurrentDay == null || LastPointIndex <= 0 || container == null)
            {
                return;
            }
            float tempCallAuction = container.TempCallAuction;
            PointF[] pt = new PointF[LastPointIndex + 1];
            for (int i = 0; i <= LastPointIndex; i++)
            {
                float currentData = 0;
                float currentPositionY = 0;
                if (i == 0)
                {
                    currentData = DataCurrentDay.MintDatas[i].AverPrice;
                    currentPositionY = GetPositionYByAverPrice(currentData, -1, DataCurrentDay, DataCurrentDay.PreClose);
                }
                else
                {
                    currentData = DataCurrentDay.MintDatas[i].AverPrice;
                    currentPositionY = GetPositionYByAverPrice(currentData, i, DataCurrentDay, DataCurrentDay.PreClose);
                }
                // Uses the same X mapping as the price line, so each average point sits directly
                // under its price point.
                pt[i] = new PointF(i / (DataCountOneDay - 1f) * ChartWidth * (CountWidth + PreTimeCount + SufTimeCount) + intialXDayCurrent + tempCallAuction * ChartWidth, currentPositionY);
            }
            if (pt.Length == 1)
            {
                g.DrawLine(QuoteDrawService.PenVolume, pt[0], pt[0]);
                return;
            }
            // The average line uses the volume pen, so it differs from the price line in colour.
            g.DrawLines(QuoteDrawService.PenVolume, pt);
        }

        /// <summary>
        /// 标记股指分时涨跌状态
        /// </summary>
        /// <param name="g"></param>
        /// <param name="intialXDayCurrent"></param>
        private void DrawIndexGreenRedLine(Graphics g, float intialXDayCurrent)
        {
            var container = ParentControl as TrendContainer;
            // Without red/green data, or with only the first minute, no bars are drawn.
            if (((TrendContainer)ParentControl).RedGreenData == null || LastPointIndex == 0 || container == null)
            {
                return;
            }
            float tempCallAuction = container.TempCallAuction;
            OneDayRedGreenDataRec data = ((TrendContainer)ParentControl).RedGreenData;
            // Bars grow from the middle grid line, which is the pre-close level.
            float lowestPositionY = _chartHeight * _countHeight / 2 + _intialYPrice;
            // The largest absolute Fast - Slow value is scaled to exactly one row height. Example:
            // with a maximum of 50, a value of -25 gives a length of -0.5 rows, which becomes a
            // bar half a row high below the middle, since screen Y grows downward.
            float maxExistDifference = CalculateDifferenceInsideAndOutSide();
            Pen pen = new Pen(QuoteDrawService.PenDownKLine.Color);
            // Every entry in the red/green data is drawn, not only those up to LastPointIndex. X
            // uses the same mapping as the price line.
            for (int i = 0; i < data.MintDatas.Length; i++)
            {
                float length = 0;
                if (!maxExistDifference.Equals(0f))
                {
                    length = ((data.MintDatas[i].Fast - data.MintDatas[i].Slow) * 1.0f / maxExistDifference) * _chartHeight;
                }
                float positionX = i / (DataCountOneDay - 1f) * ChartWidth * (CountWidth + PreTimeCount + SufTimeCount) + intialXDayCurrent + tempCallAuction * ChartWidth;
                // Negative differences get the down colour. Zero and positive differences get the
                // up colour.
                if ((data.MintDatas[i].Fast - data.MintDatas[i].Slow) < 0)
                {
                    pen.Color = QuoteDrawService.PenDownKLine.Color;
                }
                else
                {
                    pen.Color = QuoteDrawService.PenUp.Color;
                }
                g.DrawLine(pen, positionX, lowestPositionY, positionX, lowestPositionY - length);
            }
            // One pen is re-coloured for each bar and disposed once all bars are drawn.
            pen.Dispose();
        }

        /// <summary>
        /// 计算股指红绿数据里面的最大差值
        /// </summary>
        /// <returns></returns>
        private float CalculateDifferenceInsideAndOutSide()
        {
            // Returns the largest absolute Fast - Slow over all entries, or 0 when there are no
            // entries or all differences are zero. A result of 0 makes the caller draw zero-length
            // bars.
            float maxExistDifference = 0;
            foreach (OneMintRedGreen tempData in ((TrendContainer)ParentControl).RedGreenData.MintDatas)
            {
                if ((tempData.Fast - tempData.Slow) > maxExistDifference)
                {
                    maxExistDifference = tempData.Fast - tempData.Slow;
                }
                if (((tempData.Fast - tempData.Slow) * -1) > maxExistDifference)
                {
                    maxExistDifference = (tempData.Fast - tempData.Slow) * -1;
                }
            }
            return maxExistDifference;
        }

        /// <summary>
        /// 计算图的宽度与高度
        /// </summary>
        /// <returns></returns>
        public override bool GetRowsCountAndRowsHeigth()
        {
            var container = ParentControl as TrendContainer;
            // Returns false and leaves the earlier layout values untouched when there is no
            // container or the panel has no area.
            if (container == null || ClientRectangle.Height < 1 || ClientRectangle.Width < 1)
            {
                return false;
            }

            float tempCallAuction = container.TempCallAuction;
            _intialYPrice = ClientRectangle.Y + PreYPriceHeight;
            float chartHeight = ClientRectangle.Height - PreYPriceHeight - SufYPriceHeight;

            // Column width is the plot width divided by all X units. Example: width 800 with
            // 60-pixel margins on each side, CountWidth 4 and a call-auction band of 0.5 gives 680
            // / 4.5, about 151.1.
            ChartWidth = ((ClientRectangle.Width - PreXWidth - SufXWidth) * 1.0f / (CountWidth + PreTimeCount + SufTimeCount + tempCallAuction));

            _countHeight = 0;

            float differVale = -1;
            int closeCountHeight = 0;
            // Tries row counts from MinCountHeight upward in steps of 2, which keeps the parity of
            // MinCountHeight, and takes the first count whose row height lies within the min/max
            // per-row bounds. Example: height 300 with bounds 30 to 50 rejects 4 (75) and takes 6
            // (50).
            for (int i = MinCountHeight; i <= MaxCountHeight; i += 2)
            {
                if ((chartHeight / i) >= MinPerHieght && (chartHeight / i) <= MaxPerHeight)
                {
                    _countHeight = i;
                    break;
                }
                else
                {
                    // When no count fits, the count whose row height is nearest to either bound is
                    // remembered; the first candidate seeds the comparison.
                    if (closeCountHeight.Equals(0))
                    {
                        differVale = Math.Abs(chartHeight / i - MinPerHieght);
                        closeCountHeight = i;
                    }

                    if ((Math.Abs((chartHeight / i) - MinPerHieght) < differVale))
                    {
                        differVale = Math.Abs((chartHeight / i) - MinPerHieght);
                        closeCountHeight = i;
                    }
                    if ((Math.Abs((chartHeight / i) - MaxPerHeight) < differVale))
                    {
                        differVale = Math.Abs((chartHeight / i) - MaxPerHeight);
                        closeCountHeight = i;
                    }
                }
            }
            if (_countHeight == 0 && closeCountHeight != 0)
            {
                _countHeight = closeCountHeight;
            }

            // Row height follows from the chosen count, and drawing and price positions rely on
            // both values.
            _chartHeight = chartHeight / _countHeight;
            return true;
        }

        /// <summary>
        /// 计算Y轴刻度数
        /// </summary>
        public override void GetYArr()
        {
            // Clearing the arrays first makes the label and position methods draw nothing when the
            // data below is missing or has a zero pre-close.
            _arrY = null;
            _arrYRate = null;
            var container = ParentControl as TrendContainer;
            if (DataCurrentDay == null || DataCurrentDay.PreClose.Equals(0) || container == null)
            {
                return;
            }
            byte type = 0;
            if (!SecurityAttribute.TrendStyleByMarket.TryGetValue(Market, out type))
            {
                type = 2;
            }

            int shIndex;
            int szIndex;
            DetailData.EmCodeToUnicode.TryGetValue("000001.SH", out shIndex);
            DetailData.EmCodeToUnicode.TryGetValue("399001.SZ", out szIndex);
            // The range starts from the day's high and low and is widened to include the
            // pre-close. A MinValue of 0 is treated as unset, and zero prices are ignored
            // throughout.
            MaxValue = DataCurrentDay.High;
            MinValue = DataCurrentDay.Low;

            if (DataCurrentDay.PreClose > MaxValue && !DataCurrentDay.PreClose.Equals(0))
            {
                MaxValue = DataCurrentDay.PreClose;
            }

            if (MinValue.Equals(0) && !DataCurrentDay.PreClose.Equals(0))
            {
                MinValue = DataCurrentDay.PreClose;
            }
            if (DataCurrentDay.PreClose < MinValue && !DataCurrentDay.PreClose.Equals(0))
            {
                MinValue = DataCurrentDay.PreClose;
            }

            float tempCallAuction = container.TempCallAuction;
            // Call-auction prices widen the range only when the band is shown.
            if (!tempCallAuction.Equals(0f))
            {
                for (int i = 0; i <= LastPointIndexCallAuction; i++)
                {
                    if (DataCurrentDay.PreMintDatas[i].Price > MaxValue && !DataCurrentDay.PreMintDatas[i].Price.Equals(0))
                    {
                        MaxValue = DataCurrentDay.PreMintDatas[i].Price;
                    }
                    if (MinValue.Equals(0) && !DataCurrentDay.PreMintDatas[i].Price.Equals(0))
                    {
                        MinValue = DataCurrentDay.PreMintDatas[i].Price;
                    }
                    if (DataCurrentDay.PreMintDatas[i].Price < MinValue && !DataCurrentDay.PreMintDatas[i].Price.Equals(0))
                    {
                        MinValue = DataCurrentDay.PreMintDatas[i].Price;
                    }
                }
            }

            for (int i = 0; i <= LastPointIndex; i++)
            {
                // Average prices are included under the same condition that GenerateImage uses to
                // draw the average line.
                if (type == 1 || (type == 2 && (Code == shIndex || Code == szIndex) && DataCurrentDay.Date == Dc.GetTradeDate(Code)))
                {
                    if (DataCurrentDay.MintDatas[i].AverPrice > MaxValue && !DataCurrentDay.MintDatas[i].AverPrice.Equals(0))
                    {
                        MaxValue = DataCurrentDay.MintDatas[i].AverPrice;
                    }
                    if (MinValue.Equals(0) && !DataCurrentDay.MintDatas[i].AverPrice.Equals(0))
                    {
                        MinValue = DataCurrentDay.MintDatas[i].AverPrice;
                    }
                    if (DataCurrentDay.MintDatas[i].AverPrice < MinValue && !DataCurrentDay.MintDatas[i].AverPrice.Equals(0))
                    {
                        MinValue = DataCurrentDay.MintDatas[i].AverPrice;
                    }
                }

                if (DataCurrentDay.MintDatas[i].Price > MaxValue && !DataCurrentDay.MintDatas[i].Price.Equals(0))
                {
                    MaxValue = DataCurrentDay.MintDatas[i].Price;
                }

                if (MinValue.Equals(0) && !DataCurrentDay.MintDatas[i].Price.Equals(0))
                {
                    MinValue = DataCurrentDay.MintDatas[i].Price;
                }

                if (DataCurrentDay.MintDatas[i].Price < MinValue && !DataCurrentDay.MintDatas[i].Price.Equals(0))
                {
                    MinValue = DataCurrentDay.MintDatas[i].Price;
                }
            }

            // When no usable range was found, or there is no low and the high is less than 10%
            // above the pre-close, the range becomes the pre-close ±10%. Example: pre-close 10
            // with a high of 10.5 gives 9 to 11.
            if ((MaxValue.Equals(0) && MinValue.Equals(0)) || (MinValue.Equals(0) && ((MaxValue - DataCurrentDay.PreClose) / DataCurrentDay.PreClose) < 0.1f))
            {
                MaxValue = 0.1f * DataCurrentDay.PreClose + DataCurrentDay.PreClose;
                MinValue = DataCurrentDay.PreClose - 0.1f * DataCurrentDay.PreClose;
            }


            //获取Y轴标记
            GetYMark(MaxValue, MinValue, _countHeight,
                DataCurrentDay.PreClose);

            //获取图区域左右数据宽度
            Size size = TextRenderer.MeasureText(_arrY[0]
                .ToString(((TrendContainer)ParentControl).PriceFormat), QuoteFontManager.CurrentQuoteFont.FontArial9);

            int preWidth = size.Width + 3;
            Size szYRate = TextRenderer.MeasureText(_arrYRate[0].ToString("F2") + "%", QuoteFontManager.CurrentQuoteFont.FontArial9);
            int preRate = szYRate.Width + 3;

            // Both margins grow to the wider of the price and percentage label widths, so either
            // label fits on either side. Margins only grow here and never shrink, and ChartWidth
            // reflects them only after the next layout pass.
            if (preWidth > PreXWidth)
            {
                PreXWidth = preWidth;
            }
            if (preWidth > SufXWidth)
            {
                SufXWidth = preWidth;
            }

            if (preRate > PreXWidth)
            {
                PreXWidth = preRate;
            }
            if (preRate > SufXWidth)
            {
                SufXWidth = preRate;
            }
        }

        /// <summary>
        /// 绘制Y轴标记内容
        /// </summary>
        /// <param name="g"></param>
        public void PaintYMark(Graphics g)
        {
            var container = ParentControl as TrendContainer;
            // Labels are skipped when the arrays are missing or hold fewer entries than there are
            // rows.
            if (_arrY == null || DataCurrentDay == null || container == null || _countHeight > _arrY.Length)
            {
                return;
            }
            // Labels start 5 pixels above each grid line so the text sits around the line. Only
            // _countHeight labels are drawn, so the bottom line has none.
            float temp = _intialYPrice - 5;
            float tempCallAuction = container.TempCallAuction;
            for (int i = 0; i < _countHeight; i++)
            {
                RectangleF rectLeft = new RectangleF(ClientRectangle.X, temp,
                    PreXWidth, QuoteFontManager.CurrentQuoteFont.FontArial10.Height);
                // The right label box starts just past the plot area, measured with the same
                // column units as the grid.
                RectangleF rectRight = new RectangleF(PreXWidth + ChartWidth
                    * (CountWidth + PreTimeCount + SufTimeCount + tempCallAuction) + ClientRectangle.X, temp,
                    SufXWidth, new Font("Verdana", 9).Height);

                // Label and pre-close are compared after both are rounded to the price format.
                // Rows below the pre-close use the down colour, rows above use the up colour, and
                // the middle row uses the neutral colour.
                if (float.Parse(_arrY[i].ToString(((TrendContainer)ParentControl).PriceFormat)) < float.Parse(DataCurrentDay.PreClose.ToString(((TrendContainer)ParentControl).PriceFormat)))
                {
                    g.DrawString(_arrY[i].ToString(((TrendContainer)ParentControl).PriceFormat), QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorDown, rectLeft, QuoteDrawService.StringFormat_VCenter_HRight);
                    g.DrawString(_arrYRate[i].ToString("F2") + "%", QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorDown, rectRight, QuoteDrawService.StringFormat_VCenter_HLeft);
                }
                if (i == _countHeight / 2)
                {
                    g.DrawString(_arrY[i].ToString(((TrendContainer)ParentControl).PriceFormat), QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorSame, rectLeft, QuoteDrawService.StringFormat_VCenter_HRight);
                    g.DrawString(_arrYRate[i].ToString("F2") + "%", QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorSame, rectRight, QuoteDrawService.StringFormat_VCenter_HLeft);
                }
                if (float.Parse(_arrY[i].ToString(((TrendContainer)ParentControl).PriceFormat)) > float.Parse(DataCurrentDay.PreClose.ToString(((TrendContainer)ParentControl).PriceFormat)))
                {
                    g.DrawString(_arrY[i].ToString(((TrendContainer)ParentControl).PriceFormat), QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorUp, rectLeft, QuoteDrawService.StringFormat_VCenter_HRight);
                    g.DrawString(_arrYRate[i].ToString("F2") + "%", QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorUp, rectRight, QuoteDrawService.StringFormat_VCenter_HLeft);
                }
                temp += _chartHeight;
            }
        }

        /// <summary>
        /// 获取Y轴标记
        /// </summary>
        /// <param name="max"></param>
        /// <param name="min"></param>
        /// <param name="countHeight"></param>
        /// <param name="closingPrice"></param>
        private void GetYMark(float max, double min, int countHeight, float closingPrice)
        {
            var container = ParentControl as TrendContainer;
            if (container == null)
            {
                return;
            }
            // Both distances from the pre-close are rounded to the price format, and the larger
            // one is used for both halves, so the scale is symmetric around the pre-close.
            // Example: pre-close 10, high 10.3 and low 9.8 give a spread of 0.3.
            float maxvalue = float.Parse((max - closingPrice).ToString(container.PriceFormat));
            float minvalue = float.Parse((closingPrice - min).ToString(container.PriceFormat));

            float differentValue = maxvalue >= minvalue ? maxvalue : minvalue;

            // With no range at all, the spread is set to 0.01 for each half-row count.
            if (max.Equals(0) && min.Equals(0))
            {
                differentValue = (0.01f * countHeight) / 2;
            }

            _arrY = new float[countHeight + 1];
            _arrYRate = new float[countHeight + 1];

            float[] increaseRate;
            float[] decreaseRate;
            // The upper half returns count/2 prices from low to high, excluding the pre-close. The
            // lower half returns count/2 + 1 prices from the pre-close downward.
            var increase = CalculateMarkY(max, closingPrice, differentValue, countHeight, "涨幅",
                out increaseRate);
            var reduce = CalculateMarkY(closingPrice, min, differentValue, countHeight, "跌幅",
                out decreaseRate);

            // The upper prices are reversed into the top slots, and the lower ones follow. Example
            // with 6 rows, spread 0.3 and pre-close 10: 10.3, 10.2, 10.1, 10, 9.9, 9.8, 9.7.
            for (int i = 0; i < increase.Length; i++)
            {
                _arrY[increase.Length - 1 - i] = increase[i];
                _arrYRate[increase.Length - 1 - i] = increaseRate[i];
            }
            for (int i = 0; i < reduce.Length; i++)
            {
                _arrY[increase.Length + i] = reduce[i];
                _arrYRate[increase.Length + i] = decreaseRate[i];
            }
        }

        /// <summary>
        /// For the upper half, min is the pre-close; for the lower half, max is the pre-close.
        /// Either way, rates are relative to the pre-close.
        /// </summary>
        private float[] CalculateMarkY(double max, double min, float differentValue, int countHeight,
            string type, out float[] yMarkRate)
        {
            MaxRate = 0;
            PerRate = 0;
            //如果最大涨幅与最低跌幅之和小于震动幅度最低值，则取震动幅度最低值
            if (differentValue < (countHeight / 2) * GetMinUnit(((TrendContainer)ParentControl).PriceFormat))
            {
                differentValue = ((countHeight / 2) * GetMinUnit(((TrendContainer)ParentControl).PriceFormat));
            }

            if (type == "涨幅")
            {
                // The rate is rounded to 4 decimals. For the markets listed below, a rate under 1%
                // is raised to 1%, so a quiet day still shows at least ±1%.
                MaxRate = float.Parse((differentValue / min).ToString("F4"));
                if (MaxRate < 0.01f)
                {
                    if (SecurityAttribute.SHL2MarketType.ContainsKey(Market)
                        || SecurityAttribute.SZL2MarketType.ContainsKey(Market)
                        || SecurityAttribute.SHL1MarketType.ContainsKey(Market)
                        || SecurityAttribute.SZL1MarketType.ContainsKey(Market)
                        || Market == MarketType.SHGOLD || Market == MarketType.ZEModernOrderBook)
                    {
                        MaxRate = 0.01f;
                    }
                }
                // PerRate is rounded to 4 decimals. The top label uses MaxRate directly, so the
                // top of the scale lands exactly on MaxRate. Example: MaxRate 0.03 with 6 rows
                // gives PerRate 0.01 and labels 1%, 2%, 3%.
                PerRate = float.Parse((MaxRate / (countHeight / 2)).ToString("F4"));

                float[] pArrYBidPrice = new float[countHeight / 2];
                yMarkRate = new float[countHeight / 2];
                for (int i = 1; i <= countHeight / 2; i++)
                {
                    if (i == countHeight / 2)
                    {
                        yMarkRate[i - 1] = float.Parse(((100 * MaxRate)).ToString("F2"));
                        pArrYBidPrice[i - 1] = float.Parse((min * (1 + MaxRate)).ToString(((TrendContainer)ParentControl).PriceFormat));
                    }
                    else
                    {
                        yMarkRate[i - 1] = float.Parse((100f * (PerRate * i)).ToString("F2"));
                        pArrYBidPrice[i - 1] = float.Parse((min * (1 + PerRate * i)).ToString(((TrendContainer)ParentControl).PriceFormat));
                    }
                }
                return pArrYBidPrice;
            }

            if (type == "跌幅")
            {
                // The lower half has one more entry because it starts with the pre-close itself at
                // 0%.
                float[] pArrYBidPrice = new float[countHeight / 2 + 1];
                yMarkRate = new float[countHeight / 2 + 1];
                MaxRate = float.Parse((differentValue / max).ToString("F4"));

                if (MaxRate < 0.01f)
                {
                    if (SecurityAttribute.SHL2MarketType.ContainsKey(Market)
                        || SecurityAttribute.SZL2MarketType.ContainsKey(Market)
                        || SecurityAttribute.SHL1MarketType.ContainsKey(Market)
                        || SecurityAttribute.SZL1MarketType.ContainsKey(Market)
                        || Market == MarketType.SHGOLD || Market == MarketType.ZEModernOrderBook)
                    {
                        MaxRate = 0.01f;
                    }
                }

                PerRate = float.Parse((MaxRate / (countHeight / 2)).ToString("F4"));

                for (int i = 0; i <= countHeight / 2; i++)
                {
                    if (i == 0)
                    {
                        yMarkRate[i] = float.Parse(((0).ToString("F2")));
                        pArrYBidPrice[i] = float.Parse(max.ToString(((TrendContainer)ParentControl).PriceFormat));
                    }
                    else if (i == countHeight / 2)
                    {
                        yMarkRate[i] = float.Parse((100 * MaxRate).ToString("F2"));
                        pArrYBidPrice[i] = float.Parse((max - MaxRate * max).ToString(((TrendContainer)ParentControl).PriceFormat));
                    }
                    else
                    {
                        yMarkRate[i] = float.Parse((100 * i * PerRate).ToString("F2"));
                        pArrYBidPrice[i] = float.Parse((max - i * PerRate * max).ToString(((TrendContainer)ParentControl).PriceFormat));
                    }
                }
                return pArrYBidPrice;
            }

            // A type string other than the two handled above returns null arrays.
            yMarkRate = null;
            return null;
        }

        /// <summary>
        /// 获取最小的单位价格变化
        /// </summary>
        /// <param name="format"></param>
        /// <returns></returns>
        private float GetMinUnit(string format)
        {
            // Returns one unit of the last decimal place for formats F0 to F6. Any other format
            // returns 0, which turns off the minimum-spread rule in CalculateMarkY.
            float minvalue = 0;
            if (format == "F0")
            {
                minvalue = 1;
            }
            else if (format == "F1")
            {
                minvalue = 0.1f;
            }
            else if (format == "F2")
            {
                minvalue = 0.01f;
            }
            else if (format == "F3")
            {
                minvalue = 0.001f;
            }
            else if (format == "F4")
            {
                minvalue = 0.0001f;
            }
            else if (format == "F5")
            {
                minvalue = 0.00001f;
            }
            else if (format == "F6")
            {
                minvalue = 0.000001f;
            }
            return minvalue;
        }

        /// <summary>
        /// 根据价格获取目标的Y坐标
        /// </summary>
        /// <param name="price"></param>
        /// <param name="index"></param>
        /// <param name="data"></param>
        /// <param name="preClose"></param>
        /// <returns></returns>
        public float GetPositionYByPrice(float price, int index, OneDayTrendDataRec data, float preClose)
        {
            float trendPositionY = 0;
            TrendContainer myTrendContainer = (TrendContainer)ParentControl;
            if (myTrendContainer == null)
            {
                return trendPositionY;
            }
            if (data == null)
            {
                if (DataCurrentDay == null)
                {
                    return trendPositionY;
                }
                data = DataCurrentDay;
            }
            // A price outside the range is replaced by the nearest earlier in-range minute price.
            // Index -1 skips this search.
            if (price > MaxValue || price < MinValue)
            {
                if (index != -1)
                {
                    for (int i = (index - 1); i >= 0; i--)
                    {
                        if (data.MintDatas[i].Price <= MaxValue && data.MintDatas[i].Price >= MinValue)
                        {
                            price = data.MintDatas[i].Price;
                            break;
                        }
                    }
                }
            }

            // If that still fails, the last in-range call-auction price is used, and after that
            // the pre-close.
            if (price > MaxValue || price < MinValue)
            {
                for (int j = (data.PreMintDatas.Length - 1); j >= 0; j--)
                {
                    if (data.PreMintDatas[j].Price <= MaxValue && data.PreMintDatas[j].Price >= MinValue)
                    {
                        price = data.PreMintDatas[j].Price;
                        break;
                    }
                }
            }
            if (price > MaxValue || price < MinValue)
            {
                price = preClose;
            }
            // The price is rounded to the display format before conversion, so the line matches
            // the label values.
            float dYPosition = CalculatePositionYByPrice(float.Parse(price.ToString(myTrendContainer.PriceFormat)));
            trendPositionY = dYPosition;
            return trendPositionY;
        }

        /// <summary>
        /// 从盘前取MintData的数据
        /// </summary>
        /// <param name="price"></param>
        /// <param name="index"></param>
        /// <param name="data"></param>
        /// <param name="preClose"></param>
        /// <returns></returns>
        private float GetPositionYByCallAuctionData(float price, int index, OneMinuteDataRec[] data, float preClose)
        {
            float trendPositionY = 0;

            TrendContainer myTrendContainer = ParentControl as TrendContainer;
            if (data == null || myTrendContainer == null)
            {
                return trendPositionY;
            }
            // For the first call-auction point (index -1), an out-of-range price goes straight to
            // the pre-close; later points first look back for an earlier in-range auction price.
            if (price > MaxValue || price < MinValue)
            {
                if (index == -1)
                {
                    price = preClose;
                }
                else
                {
                    for (int i = (index - 1); i >= 0; i--)
                    {
                        if (data[i].Price <= MaxValue && data[i].Price >= MinValue)
                        {
                            price = data[i].Price;
                            break;
                        }
                    }
                }
            }
            if (price > MaxValue || price < MinValue)
            {
                price = preClose;
            }
            float dYPosition = CalculatePositionYByPrice(float.Parse(price.ToString(myTrendContainer.PriceFormat)));
            trendPositionY = dYPosition;
            return trendPositionY;
        }

        /// <summary>
        /// 获取均价对应的坐标
        /// </summary>
        /// <param name="price"></param>
        /// <param name="index"></param>
        /// <param name="data"></param>
        /// <param name="preClose"></param>
        /// <returns></returns>
        private float GetPositionYByAverPrice(float price, int index, OneDayTrendDataRec data, float preClose)
        {
            float trendPositionY = 0;
            if (data == null)
            {
                if (DataCurrentDay == null)
                {
                    return trendPositionY;
                }
                data = DataCurrentDay;
            }
            // NaN fails every comparison, so it must be tested on its own to reach the fallbacks.
            // Unlike the price version, the result is not rounded to the price format.
            if (price > MaxValue || price < MinValue || float.IsNaN(price))
            {
                if (index != -1)
                {
                    for (int i = (index - 1); i >= 0; i--)
                    {
                        if (data.MintDatas[i].AverPrice <= MaxValue && data.MintDatas[i].AverPrice >= MinValue)
                        {
                            price = data.MintDatas[i].AverPrice;
                            break;
                        }
                    }
                }
            }

            if (price > MaxValue || price < MinValue || float.IsNaN(price))
            {
                for (int j = (data.PreMintDatas.Length - 1); j >= 0; j--)
                {
                    if (data.PreMintDatas[j].AverPrice <= MaxValue && data.PreMintDatas[j].AverPrice >= MinValue)
                    {
                        price = data.PreMintDatas[j].AverPrice;
                        break;
                    }
                }
            }

            if (price > MaxValue || price < MinValue || float.IsNaN(price))
            {
                price = preClose;
            }

            float dYPosition = CalculatePositionYByPrice(price);
            trendPositionY = dYPosition;
            return trendPositionY;
        }

        /// <summary>
        /// 计算坐标（传入实际昨收和相对价格计算）
        /// </summary>
        /// <param name="price"></param>
        /// <returns></returns>
        private float CalculatePositionYByPrice(float price)
        {
            float position = 0;
            float tempHeightByRow = 0;

            TrendContainer myTrendContainer = (TrendContainer)ParentControl;
            if (DataCurrentDay == null || _arrY == null || myTrendContainer == null)
            {
                return position;
            }
            // The middle of the grid is the pre-close level. Prices move away from it by their
            // relative change divided by PerRate, counted in rows.
            float middlePosition = ClientRectangle.Y + PreYPriceHeight + _countHeight / 2f * _chartHeight;
            if (price.Equals(DataCurrentDay.PreClose))
            {
                position = middlePosition;
            }
            else if (price > DataCurrentDay.PreClose)
            {
                // Example: pre-close 10, price 10.15 and PerRate 0.01 give 1.5 rows, which is 75
                // pixels above the middle at a row height of 50. The offset is capped at half the
                // grid.
                tempHeightByRow = ((price - DataCurrentDay.PreClose) / DataCurrentDay.PreClose) / PerRate;
                if (tempHeightByRow > (_countHeight / 2f))
                {
                    tempHeightByRow = (_countHeight / 2f);
                }
                position = middlePosition - tempHeightByRow * _chartHeight;
            }
            else if (price < DataCurrentDay.PreClose)
            {
                tempHeightByRow = ((DataCurrentDay.PreClose - price) / DataCurrentDay.PreClose) / PerRate;
                if (tempHeightByRow > (_countHeight / 2f))
                {
                    tempHeightByRow = (_countHeight / 2f);
                }
                position = middlePosition + tempHeightByRow * _chartHeight;
            }
            // The result is held at least one pixel above the bottom grid line.
            if (position > ClientRectangle.Y + PreYPriceHeight + _countHeight * _chartHeight - 1)
            {
                position = ClientRectangle.Y + PreYPriceHeight + _countHeight * _chartHeight - 1;
            }
            return position;
        }

        /// <summary>
        /// Takes the rate at index, or the nearest earlier non-zero rate, and maps it against the
        /// middle of the grid. A zero rate stays on the middle, and a negative rate moves below it.
        /// </summary>
        private float GetPositionByRate(int index, float[] drawData)
        {
            float position = 0;
            float tempHeightByRow = 0;

            float rate = drawData[index];
            if ((rate).Equals(0))
            {
                for (int i = index - 1; i >= 0; i--)
                {
                    if (!(drawData[i]).Equals(0))
                    {
                        rate = drawData[i];
                        break;
                    }
                }
            }
            float tempMiddlePosition = ((_chartHeight * _countHeight) / 2 + ClientRectangle.Y + PreYPriceHeight);

            if ((rate).Equals(0))
            {
                position = tempMiddlePosition;
            }
            else
            {
                // The row offset is capped at half the rows, then multiplied by _countHeight and
                // subtracted from the middle.
                tempHeightByRow = rate / PerRate;

                if (tempHeightByRow > (_countHeight / 2f))
                {
                    tempHeightByRow = (_countHeight / 2f);
                }
                position = tempMiddlePosition - (tempHeightByRow * _countHeight);
            }

            if (position > ClientRectangle.Y + PreYPriceHeight + _countHeight * _chartHeight - 1)
            {
                position = ClientRectangle.Y + PreYPriceHeight + _countHeight * _chartHeight - 1;
            }
            return position;
        }
    }
}
