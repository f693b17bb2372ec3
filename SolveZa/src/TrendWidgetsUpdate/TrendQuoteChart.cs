/*
 * Draws one pane of an intraday trend view inside a TrendContainer: the price or volume chart, the
 * "MaiMaiLiDao", "NeiWaiPanCha" and "LiangBi" indicators, or formula indicator lines.
 * GetRowsCountAndRowsHeigth fixes the grid (ChartWidth, _countHeight, _chartHeight). GetYArr then
 * builds the scale for the current indicator (MaxValue, MinValue, _arrY, _arrYRate, PerRate) from
 * that row count and widens the container's label margins. DrawBackground paints the grid, earlier
 * days, series and axis labels, and DrawForeground paints the title, the crosshair value tag and a
 * button. The public GetPosition methods map values to pixels with the same scale fields, and
 * formula data is replaced and read under _lockIndicator.
 */
using LorreNor;
using DalsaVexInd;
using DalsaVexDataCore;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Text;
using SolveZa.Service;
using SolveZa.KLineComponent;
using SolveZa.TrendWidgetsUpdate;

namespace SolveZa.TrendWidgetsUpdate
{
    /// <summary>
    /// Built either as the main pane (ChartType.Main), which gets a call-auction exit button, or as
    /// a secondary pane, which gets a close button in its title area. The constructor fixes the
    /// choice, and it also decides which title PaintTitle draws and whether earlier-day labels
    /// appear.
    /// </summary>
    public class TrendQuoteChart : TrendChartBase
    {

        /// <summary>
        /// When false, PaintTitle returns at once, so neither the title text nor the title
        /// background of a secondary pane is drawn.
        /// </summary>
        public bool FlagChartHasTitle = false;
        /// <summary>
        /// While this is false, both DrawBackground and DrawForeground return without painting
        /// anything.
        /// </summary>
        public bool FlagChartActive = false;
        private Indicator _indicatorData;
        /// <summary>
        /// Axis label values, top row first, except for "NeiWaiPanCha", whose array starts at the
        /// center value 0 and grows outward. The length depends on the indicator: _countHeight + 1
        /// for "Price", _countHeight/2 + 1 for "NeiWaiPanCha", and _countHeight otherwise. Null
        /// means no scale, and every Y-axis paint method then skips its labels.
        /// </summary>
        public double[] _arrY;
        /// <summary>
        /// Percentage labels for the price axis, index-aligned with _arrY. Values below the
        /// previous close are stored as positive numbers and are told apart only by colour when
        /// painted.
        /// </summary>
        public float[] _arrYRate;
        /// <summary>
        /// Filled only for IF and CZC markets that have non-zero open interest, with _countHeight
        /// entries from the maximum downward. JudgePreAndSufWidth also sizes the side margins from
        /// its first entry.
        /// </summary>
        private int[] _arrYOpenInterest;        //量图右上角的持仓量刻度

        //集合竞价按钮容器
        public ButtonContainer CallAuctionButtonContainer;
        /// <summary>
        /// The "X" button inside CallAuctionButtonContainer; it is created only for the main pane.
        /// </summary>
        private TitleButton _butClose;

        //走势图窗口按钮容器
        public ButtonContainer ChartCloseButtonContainer;
        /// <summary>
        /// The "X" button inside ChartCloseButtonContainer; it is created only for secondary panes.
        /// </summary>
        private TitleButton _butChartClose;

        /// <summary>
        /// Reassigned on every draw pass. DrawQuote creates a draw object, draws with it and
        /// disposes it, so after a paint this field refers to the last draw object used, which is
        /// already disposed.
        /// </summary>
        private DrawBase _drawObj;
        public ChartType DrawChartType;
        /// <summary>
        /// Integer step between open-interest labels, never less than 1 once computed.
        /// </summary>
        public int _distinceOpenInterest;
        /// <summary>
        /// What is left of the open-interest range after _countHeight whole steps. It is subtracted
        /// once below the top label, so the remaining labels sit on step boundaries.
        /// </summary>
        public int _reminderOpenInterest;
        /// <summary>
        /// Largest percentage move shown at the top or bottom edge, as a fraction, so 0.04 means
        /// 4%. CalculateMarkY sets it.
        /// </summary>
        public float MaxRate;
        /// <summary>
        /// Fraction of the previous close that one grid row represents on the price axis. The
        /// price-to-pixel mapping, the rate mapping and the crosshair price tag all use it, so they
        /// give meaningful results only after GetYMark has run for the current row count.
        /// </summary>
        public float PerRate;
        /// <summary>
        /// Value step per grid row for the volume, "MaiMaiLiDao", "NeiWaiPanCha" and formula
        /// scales.
        /// </summary>
        public float _distince;
        /// <summary>
        /// Floating-point residue of MaxValue after _countHeight volume steps. PaintYValueVolume
        /// adds it to the first row.
        /// </summary>
        public float _reminder;
        /// <summary>
        /// Pixel height of one grid row, equal to DataArea.Height / _countHeight.
        /// </summary>
        public float _chartHeight;
        /// <summary>
        /// Number of grid rows chosen by GetRowsCountAndRowsHeigth. Every Y-scale array and every
        /// value-to-pixel mapping depends on it.
        /// </summary>
        public int _countHeight;
        /// <summary>
        /// Running x position while title text is laid out. DrawMainTitle leaves it at the end of
        /// its own text so that DrawSuperposedName can continue from there.
        /// </summary>
        private float _posiXTitle;

        /// <summary>
        /// Trend style taken from SecurityAttribute.TrendStyleByMarket, or 2 when the market has no
        /// entry. With 1, the average price joins the range and the "均线" title label is shown. With
        /// 2, the average price joins the range only for the two index codes on the current trade
        /// date. For earlier days, it joins when the style is 1 or 3.
        /// </summary>
        public byte _drawType;
        
        /// <summary>
        /// Codes looked up for "000001.SH" and "399001.SZ" in DetailData.EmCodeToUnicode by
        /// CalculatePriceArrY; they stay 0 when a lookup fails.
        /// </summary>
        public int _shIndexCode;
        public int _szIndexCode;
        private float _maxValue;
        private float _minValue;
        private int _maxOpenInterest;
        private int _minOpenInterest;
        private List<int> _dataNewsPosiX;     //记录绘图时资讯的坐标
        private List<int> _dataNewsIndex;     //记录资讯需要绘制的点索引值

        #region 套叠走势绘图数据
        /// <summary>
        /// 套叠的原始数据
        /// </summary>
        private List<OneDayTrendDataRec> _superposedRawDatas;
        
        /// <summary>
        /// 套叠的涨幅数据 Key为Code value为对应的涨幅数据
        /// </summary>
        private Dictionary<int, float[]> _superposedRateDatas;

        private List<OneInfoMineOrgDataRec> _newsDataList;
        #endregion

        //指标数据的线程锁
        private object _lockIndicator = new object();


        /// <summary>
        /// Setting a new indicator reloads its formula data at once. GetQuoteIndexData handles
        /// ordinary formulas and GetQuoteFinancialIndexData handles "分时DDX" and "分时博弈". Each
        /// returns early for names it does not handle, so at most one of them fills QuoteData.
        /// Setting null only clears the field, because both return when IndicatorData is null.
        /// </summary>
        public Indicator IndicatorData
        {
            get { return _indicatorData; }
            set
            {
                _indicatorData = value;
                // The field is assigned before the loaders run because both check IndicatorData
                // rather than the value passed in.
                GetQuoteIndexData();
                GetQuoteFinancialIndexData(_indicatorData);
            }
        }

        public float MaxValue
        {
            get { return _maxValue; }
            set { _maxValue = value; }
        }

        public float MinValue
        {
            get { return _minValue; }
            set { _minValue = value; }
        }

        public int MaxOpenInterest
        {
            get { return _maxOpenInterest; }
            set { _maxOpenInterest = value; }
        }

        public int MinOpenInterest
        {
            get { return _minOpenInterest; }
            set { _minOpenInterest = value; }
        }

        public List<OneDayTrendDataRec> SuperposedRawDatas
        {
            get { return _superposedRawDatas; }
            set { _superposedRawDatas = value; }
        }

        public Dictionary<int, float[]> SuperposedRateDatas
        {
            get { return _superposedRateDatas; }
            set { _superposedRateDatas = value; }
        }

        public List<OneInfoMineOrgDataRec> NewsDataList
        {
            get { return _newsDataList; }
            set { _newsDataList = value; }
        }

        /// <summary>
        /// 记录绘图时资讯的坐标 数组索引与DataNewsIndex中记录的资讯索引一一对应
        /// </summary>
        public List<int> DataNewsPosiX
        {
            get { return _dataNewsPosiX; }
            set { _dataNewsPosiX = value; }
        }

        /// <summary>
        /// 记录资讯需要绘制的点索引值
        /// </summary>
        public List<int> DataNewsIndex
        {
            get { return _dataNewsIndex; }
            set { _dataNewsIndex = value; }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="tempChartType">哪个走势图</param>
        /// <param name="tempContainer">走势图容器</param>
        public TrendQuoteChart(ChartType tempChartType, TrendContainer tempContainer)
        {
            // Main panes get the call-auction exit button. Every other chart type gets a
            // title-area close button bound to the container passed in here.
            DrawChartType = tempChartType;
            ParentControl = tempContainer;

            if (DrawChartType == ChartType.Main)
            {
                InitailButtonContainer();
            }
            else
            {
                IntialChartCloseButtonContainer(ParentControl as TrendContainer);
            }
        }

        #region 集合竞价退出按钮容器
        /// <summary>
        /// 初始化集合竞价 退出按钮
        /// </summary>
        private void InitailButtonContainer()
        {
            // Creates a 15 by 15 "X" button and puts it in the left list, which is the list
            // DrawForeground passes to DrawButtonContainer for this container.
            CallAuctionButtonContainer = new ButtonContainer();
            _butClose = new TitleButton();
            _butClose.ButtonName = "X";
            _butClose.ButEffectiveBru = QuoteDrawService.BrushColorTopBannerMenuOn;
            _butClose.ButIneffectiveBru = QuoteDrawService.BrushKlineButtonTextNormalColor;
            _butClose.ButBru = QuoteDrawService.BrushKlineButtonTextNormalColor;
            _butClose.ButBgBruNormal = QuoteDrawService.BrushColorBackGround;
            _butClose.ButtonHeight = 15;
            _butClose.SubButtonWidth = 15;
            // Clicks go to CloseCallAuctionEvent, which acts only while the container is in
            // call-auction mode.
            _butClose.But_OnClick += CloseCallAuctionEvent;
            CallAuctionButtonContainer.LeftButtonList.Add(_butClose);
        }

        /// <summary>
        /// 集合竞价退出按钮单击事件回调
        /// </summary>
        private void CloseCallAuctionEvent(object sender, MouseEventArgs e)
        {
            // This is a hard cast, so a parent that is not a TrendContainer throws here; only a
            // null parent reaches the early return.
            TrendContainer parent = (TrendContainer)ParentControl;
            if (parent == null)
                return;

            // Turns call-auction mode off and lets the container recompute through
            // JudgeCallAuction. It then clears the button's effective state and the container's
            // cursor flag, so the button is no longer drawn highlighted, and finally asks the
            // container to repaint.
            if (parent.IsCallAuction)
            {
                parent.IsCallAuction = false;
                (parent).JudgeCallAuction();
                _butClose.ButEffective = false;
                CallAuctionButtonContainer.CursorFlag = false;
                (parent).InvokeInvalidate();
            }
        }

        /// <summary>
        /// 初始化走势图窗口关闭按钮
        /// </summary>
        private void IntialChartCloseButtonContainer(TrendContainer tempContainer)
        {
            // Guards against a second call replacing the existing container and its click handler.
            if (ChartCloseButtonContainer != null)
                return; 
         
            ChartCloseButtonContainer = new ButtonContainer();
            _butChartClose = new TitleButton();
            _butChartClose.ButtonName = "X";
            _butChartClose.ButEffectiveBru = QuoteDrawService.BrushColorTopBannerMenuOn;
            _butChartClose.ButIneffectiveBru = QuoteDrawService.BrushKlineButtonTextNormalColor;
            _butChartClose.ButBru = QuoteDrawService.BrushKlineButtonTextNormalColor;
            _butChartClose.ButBgBruNormal = QuoteDrawService.BrushColorBackGround;
            _butChartClose.ButtonHeight = 15;
            _butChartClose.SubButtonWidth = 15;
            // The handler calls DeleteSelectedChart on the container captured at construction,
            // then clears the button's effective state.
            _butChartClose.But_OnClick += (object sender, MouseEventArgs e) =>
            {
                tempContainer.DeleteSelectedChart();
                _butChartClose.ButEffective = false;
            };
            // Placed in the right list, which DrawForeground draws inside the title area.
            ChartCloseButtonContainer.RightButtonList.Add(_butChartClose);
        }
        #endregion

        #region 绘图
        /// <summary>
        /// 绘制走势区域底色
        /// </summary>
        public override void DrawBackground(Graphics graphics)
        {
            // An empty client area or an inactive pane skips the whole background pass.
            if (ClientRectangle.Width == 0 || ClientRectangle.Height == 0 || !FlagChartActive)
                return;

            try
            {
                base.DrawBackground(graphics);

                PaintTitle(graphics);

                TrendContainer parent = (TrendContainer)ParentControl;
                // Earlier days are drawn only when the container shows more than one day. They
                // take the left (DayCount - 1) / DayCount of the width.
                if (parent != null && parent.DayCount > 1)
                {
                    GenerateImageOfPrevious(graphics);
                }

                // The order matters. The current-day grid comes after the earlier-day grid, so its
                // first thick line marks the day boundary. The series are drawn over the grid, and
                // the axis labels come last.
                GenerateImage(graphics);

                DrawQuote(graphics);

                PaintArr(graphics);
            }
            catch (Exception)
            {
                // Any exception in the pass is logged and swallowed, so the remaining steps of
                // this paint are skipped.
                LogUtilities.LogMessage("走势背景异常！");
            }
        }

        /// <summary>
        /// 绘制走势 需要根据绘图对象进行绘图
        /// </summary>
        public override void DrawForeground(Graphics graphics)
        {
            // Same guard as the background pass, written with < 1 instead of == 0.
            if (ClientRectangle.Height < 1 || ClientRectangle.Width < 1 || !FlagChartActive)
                return;

            try
            {
                base.DrawForeground(graphics);

                PaintTitle(graphics);

                // Draws the crosshair value tag in the right margin when the container has marking
                // enabled and the cursor is inside the data area.
                DrawValueByPrice(graphics);

                TrendContainer parent = (TrendContainer)ParentControl;
                if (parent == null)
                    return;

                //绘制集合竞价退出按钮并赋值
                if (CallAuctionButtonContainer != null && !parent.TempCallAuction.Equals(0f))
                {
                    // The exit button is drawn only while TempCallAuction is non-zero. Its
                    // container is resized to the data area on every paint before SetButRectangle
                    // lays out the button.
                    CallAuctionButtonContainer.ClientRectangle = new Rectangle(DataArea.X + 1, DataArea.Y + 1, ClientRectangle.Width - parent.PreXWidth, ClientRectangle.Height - PreYHeight);
                    CallAuctionButtonContainer.SetButRectangle();
                    CallAuctionButtonContainer.DrawButtonContainer(graphics, CallAuctionButtonContainer.LeftButtonList);
                }

                //绘制走势窗口关闭按钮并赋值
                if (ChartCloseButtonContainer != null && _titleArea.Height > 0 && _titleArea.Width > 0)
                {
                    // The close button is placed inside the title rectangle with a 1-pixel inset
                    // and laid out again on each paint, so it follows resizes.
                    ChartCloseButtonContainer.ClientRectangle = new Rectangle(_titleArea.X + 1, _titleArea.Y + 1, _titleArea.Width - 1, _titleArea.Height - 1);
                    ChartCloseButtonContainer.SetButRectangle();
                    ChartCloseButtonContainer.DrawButtonContainer(graphics, ChartCloseButtonContainer.RightButtonList);
                }
            }
            catch (Exception)
            {
                LogUtilities.LogMessage("走势前景异常！");
            }
        }

        /// <summary>
        /// 初始化走势Y轴刻度
        /// </summary>
        public override void GetYArr()
        {
            // Picks the scale builder by indicator name. Names outside the built-in ones are
            // formula indicators whose QuoteData can be replaced through the IndicatorData setter,
            // so that builder runs under the lock. _countHeight must already be set by
            // GetRowsCountAndRowsHeigth.
            if (IndicatorData.IndicatorName == "Price")
            {
                CalculatePriceArrY();
            }
            else if (IndicatorData.IndicatorName == "Vol")
            {
                CalculateVolArrY();
            }
            else if (IndicatorData.IndicatorName == "MaiMaiLiDao")
            {
                CalculateMaiMaiLiDaoArrY();
            }
            else if (IndicatorData.IndicatorName == "NeiWaiPanCha")
            {
                CalculateNeiWaiPanArrY();
            }
            else if (IndicatorData.IndicatorName == "LiangBi")
            {
                CalculateLiangBiArrY();
            }
            else
            {
                lock (_lockIndicator)
                {
                    CalculateIndicatorArrY();
                }
            }
            // Runs after every builder. When a builder returned early, ClearData has left the
            // arrays null and nothing widens the margins.
            JudgePreAndSufWidth();
        }

        /// <summary>
        /// 计算走势数据X轴数据
        /// </summary>
        public override bool GetRowsCountAndRowsHeigth()
        {
            // Returns false and leaves the grid unchanged when there is no TrendContainer or the
            // client area is empty.
            TrendContainer container = ParentControl as TrendContainer;
            if (container != null && ClientRectangle.Height >= 1 && ClientRectangle.Width >= 1)
            {
                //根据分钟数计算X坐标高度
                //如果是集合竞价的条件，则前面加上集合竞价的宽度
                float callAuction = container.TempCallAuction;
                // ChartWidth is the number of pixels per time unit across the whole width,
                // including the call-auction, pre and post segments. Example: width 484 with
                // CountWidth 240, PreTimeCount 0, SufTimeCount 0 and TempCallAuction 2 gives 484 /
                // 242 = 2 pixels.
                ChartWidth = (DataArea.Width * 1.0f) / (CountWidth + PreTimeCount + SufTimeCount + callAuction);


                _countHeight = 0;
                float tempDiffer = -1;
                int tempIndex = 0;
                // Tries row counts from MinCountHeight to MaxCountHeight in steps of 2 and takes
                // the first whose row height lies within [MinPerHieght, MaxPerHeight]. Example:
                // height 300, bounds 20 and 40, starting at 4 rows. Heights 75 and 50 miss, and 8
                // rows give 37.5, which is taken.
                for (int i = MinCountHeight; i <= MaxCountHeight; i = i + 2)
                {
                    float heigth = (DataArea.Height * 1.0f) / i;
                    if (heigth >= MinPerHieght && heigth <= MaxPerHeight)
                    {
                        _countHeight = i;
                        tempIndex = 0;
                        break;
                    }
                    else
                    {
                        // When a count misses, its distance to each bound is compared with the
                        // best distance so far. The first miss seeds that comparison, so tempIndex
                        // ends as the count whose row height came closest to either bound.
                        if (tempIndex.Equals(0))
                        {
                            tempDiffer = Math.Abs((DataArea.Height * 1.0f) / i - MinPerHieght);
                            tempIndex = i;
                        }

                        if (Math.Abs((DataArea.Height * 1.0f) / i - MinPerHieght) < tempDiffer)
                        {
                            tempDiffer = Math.Abs((DataArea.Height * 1.0f) / i - MinPerHieght);
                            tempIndex = i;
                        }

                        if (Math.Abs((DataArea.Height * 1.0f) / i - MaxPerHeight) < tempDiffer)
                        {
                            tempDiffer = Math.Abs((DataArea.Height * 1.0f) / i - MaxPerHeight);
                            tempIndex = i;
                        }
                    }
                }

                // When no count fitted the bounds, the closest one is used. If the loop ran no
                // iterations, _countHeight stays 0 and the float division below yields infinity,
                // or NaN for a zero height.
                if (_countHeight == 0 && tempIndex != 0)
                {
                    _countHeight = tempIndex;
                }
                _chartHeight = (DataArea.Height * 1.0f) / _countHeight;
                return true;
            }
            return false;
        }

        /// <summary>
        /// 绘制走势背景
        /// </summary>
        /// <param name="graphics"></param>
        private void GenerateImage(Graphics graphics)
        {
            TrendContainer parent = ParentControl as TrendContainer;
            if (parent == null)
                return;

            // The market type is used only to pick the forex line style below.
            MarketType tempMarket = Dc.GetMarketType(Code);

            // count is the share of the width taken by one day, and posi is where the current day
            // starts. Example: DayCount 3, ChartWidth 2 and CountWidth 240 give count 1/3 and posi
            // = DataArea.X + 2/3 * 480 = DataArea.X + 320.
            float count = ((1.0f) / parent.DayCount);
            float posi = DataArea.X + ((1.0f - count) * ChartWidth * CountWidth);

            //集合竞价背景
            float callAuction = parent.TempCallAuction;
            float tempPosi = posi;
            if (!callAuction.Equals(0f))
            {
                // The call-auction band is shaded over the full grid height, with a frame line on
                // its left edge. Its width is callAuction units scaled by count.
                graphics.FillRectangle(QuoteDrawService.BruMultiTrendBgColor, tempPosi, DataArea.Y, callAuction * ChartWidth * count, _chartHeight * _countHeight);
                graphics.DrawLine(QuoteDrawService.PenTrendFrame, tempPosi, DataArea.Y, tempPosi, DataArea.Y + _chartHeight * _countHeight);
            }

            float preTimeCount = PreTimeCount;
            // Draws a frame line where the pre segment begins, right after the call-auction band.
            if (!preTimeCount.Equals(0f))
            {
                graphics.DrawLine(QuoteDrawService.PenTrendFrame, posi + callAuction * ChartWidth * count, DataArea.Y, posi + callAuction * ChartWidth * count, DataArea.Y + _chartHeight * _countHeight);
            }
            //第二段分钟数
            if (!SufTimeCount.Equals(0f))
            {
                // When there is a second segment, a frame line is drawn at the right edge of the
                // day, after all four segments.
                graphics.DrawLine(QuoteDrawService.PenTrendFrame, posi + (callAuction + CountWidth + PreTimeCount + SufTimeCount) * ChartWidth * count, DataArea.Y, posi + (callAuction + CountWidth + PreTimeCount + SufTimeCount) * ChartWidth * count, DataArea.Y + _chartHeight * _countHeight);
            }

            #region 绘制分段竖线
            // Unit lines start after the call-auction band and the pre segment. There are
            // CountWidth + 1 of them, spaced ChartWidth * count apart.
            tempPosi = posi + ((PreTimeCount + callAuction) * ChartWidth * count);
            for (int num = 1; num <= CountWidth + 1; num++)
            {
                if (tempMarket == MarketType.Mix_Forex || tempMarket == MarketType.Overseas_Forex)
                {
                    //如果是外汇的话线条类型需要和A股不一样
                    if (num == 1 || num == CountWidth + 1 || num == 1 + CountWidth / 2)
                    {
                        graphics.DrawLine(QuoteDrawService.PenTrendFrame, tempPosi, DataArea.Y, tempPosi, DataArea.Y + _chartHeight * _countHeight);
                    }
                    else
                    {
                        graphics.DrawLine(QuoteDrawService.PenTrendFrameDash, tempPosi, DataArea.Y, tempPosi, DataArea.Y + _chartHeight * _countHeight);
                    }
                }
                else if (parent.DayCount > 1 && num == 1)
                {
                    // In the multi-day view, the first line of the current day is drawn thick to
                    // mark the day boundary.
                    graphics.DrawLine(QuoteDrawService.PenThickTrendFrame, tempPosi, DataArea.Y, tempPosi, DataArea.Y + _chartHeight * _countHeight);
                }
                else
                {
                    // Otherwise odd-numbered lines are solid and even-numbered lines dashed, so
                    // the two styles alternate.
                    if (num % 2 == 1)
                    {
                        graphics.DrawLine(QuoteDrawService.PenTrendFrame, tempPosi, DataArea.Y, tempPosi, DataArea.Y + _chartHeight * _countHeight);
                    }
                    else
                    {
                        graphics.DrawLine(QuoteDrawService.PenTrendFrameDash, tempPosi, DataArea.Y, tempPosi, DataArea.Y + _chartHeight * _countHeight);
                    }
                }
                tempPosi += ChartWidth * count;
            }
            #endregion

            #region 绘制横线
            // Draws _countHeight + 1 horizontal lines across the current day only, from the top of
            // the data area downward.
            float p = DataArea.Y;
            for (int num = 1; num <= _countHeight + 1; num++)
            {
                if (_countHeight % 2 == 0 && num == _countHeight / 2 + 1)
                {
                    Pen penChartCenter = new Pen(QuoteDrawService.PenTrendFrame.Color, 2);
                    graphics.DrawLine(penChartCenter, posi, p, posi + ChartWidth * (callAuction + CountWidth + PreTimeCount + SufTimeCount) * count, p);
                }
                else
                {
                    graphics.DrawLine(QuoteDrawService.PenTrendFrame, posi, p, posi + ChartWidth * (callAuction + CountWidth + PreTimeCount + SufTimeCount) * count, p);
                }
                p += _chartHeight;
            }
            #endregion

        }

        /// <summary>
        /// 绘制前几日走势背景
        /// </summary>
        /// <param name="graphics"></param>
        private void GenerateImageOfPrevious(Graphics graphics)
        {
            TrendContainer parent = (TrendContainer)ParentControl;
            if (parent == null)
                return;

            // m is the share of the width taken by earlier days, (DayCount - 1) / DayCount, for
            // example 2/3 for three days.
            float m = 1.0f - (1.0f / parent.DayCount);
            //绘制当前日前面日期段背景
            graphics.FillRectangle(QuoteDrawService.BruMultiTrendBgColor, DataArea.X, DataArea.Y, ChartWidth * CountWidth * m, _chartHeight * _countHeight);

            #region 绘制竖线
            float x = DataArea.X;
            for (int num = 1; num <= CountWidth * (parent.DayCount - 1); num++)
            {
                if (num != 1 && (num - 1) % CountWidth == 0)
                {
                    graphics.DrawLine(QuoteDrawService.PenThickTrendFrame, x, DataArea.Y, x, DataArea.Y + _chartHeight * _countHeight);
                }
                else
                {
                    if (num % 2 == 1)
                    {
                        graphics.DrawLine(QuoteDrawService.PenTrendFrame, x, DataArea.Y, x, DataArea.Y + _chartHeight * _countHeight);
                    }
                    else
                    {
                        graphics.DrawLine(QuoteDrawService.PenTrendFrameDash, x, DataArea.Y, x, DataArea.Y + _chartHeight * _countHeight);
                    }
                }
                x += (ChartWidth * (1 - m));
            }
            #endregion

            #region 绘制横线
            float tempH = DataArea.Y;
            // Draws the same row lines as the current day, limited to the earlier-days area.
            for (int n = 1; n <= _countHeight + 1; n++)
            {
                graphics.DrawLine(QuoteDrawService.PenTrendFrame, DataArea.X, tempH, DataArea.X + ChartWidth * CountWidth * m, tempH);
                tempH += _chartHeight;
            }
            #endregion

            // Day labels are drawn only on the main pane.
            if (DrawChartType == ChartType.Main)
            {
                #region 绘制分割线
                for (int i = 0; i < parent.DayCount - 1; i++)
                {
                    //前几日的比例
                    float t = ((1.0f) / parent.DayCount);

                    // Label i names the day i + 1 back. It is placed at the start of day column
                    // DayCount - 2 - i, plus 2 pixels of padding, where a day column is t *
                    // ChartWidth * (CountWidth + PreTimeCount + SufTimeCount) wide. Example: with
                    // DayCount 3, label 0 sits one column in and label 1 at DataArea.X.
                    float xposition = (DataArea.X + (parent.DayCount - 1 - (i + 1)) * t * ChartWidth * (CountWidth + PreTimeCount + SufTimeCount)) + 2;
                    // The rectangle is sized from the widest expected label "前9日", so every label
                    // gets the same box.
                    SizeF size = graphics.MeasureString("前9日", QuoteFontManager.CurrentQuoteFont.FontArial9);
                    RectangleF rec = new RectangleF(xposition, DataArea.Y + 2, size.Width, size.Height);
                    graphics.DrawString("前" + (i + 1) + "日", QuoteFontManager.CurrentQuoteFont.FontArial9,
                        QuoteDrawService.BrushColorGray, rec, QuoteDrawService.StringFormat_VCenter_HCenter);
                }
                #endregion
            }
        }

        /// <summary>
        /// 绘制图像
        /// </summary>
        /// <param name="graphics"></param>
        private void DrawQuote(Graphics graphics)
        {
            TrendContainer parent = ParentControl as TrendContainer;
            if (parent == null)
                return;

            // Formula indicators draw one object per series, chosen by CreateDrawObj from the
            // series' picture type. This happens under the lock, so QuoteData cannot be replaced
            // mid-loop. When DayCount > 1, the same object also draws the earlier days.
            if (!new List<string>() { "Price", "Vol", "MaiMaiLiDao", "NeiWaiPanCha", "LiangBi" }.Contains(IndicatorData.IndicatorName))
            {
                lock (_lockIndicator)
                {
                    for (int allQuoteCount = 0; allQuoteCount < IndicatorData.QuoteData.Count; allQuoteCount++)
                    {
                        CreateDrawObj(IndicatorData.QuoteData[allQuoteCount]);
                        _drawObj.ParentChart = this;
                        _drawObj.ParentContainer = parent;
                        _drawObj.ParentIndicator = IndicatorData;
                        _drawObj.DrawImageCurrent(graphics, IndicatorData.QuoteData[allQuoteCount]);
                        if (parent.DayCount > 1)
                        {
                            _drawObj.DrawImagePrevious(graphics, IndicatorData.QuoteData[allQuoteCount]);
                        }
                        // Each per-series draw object is disposed right after use.
                        _drawObj.Dispose();
                    }
                }
                return;
            }

            // Built-in indicators use one dedicated draw object and pass null as the series.
            // Unlike the formula path, ParentIndicator is not set.
            if (IndicatorData.IndicatorName == "Price")
            {
                _drawObj = new DrawPrice();
            }
            else if (IndicatorData.IndicatorName == "Vol")
            {
                _drawObj = new DrawVolume();
            }
            else if (IndicatorData.IndicatorName == "MaiMaiLiDao")
            {
                _drawObj = new DrawMaiMaiLiDao();
            }
            else if (IndicatorData.IndicatorName == "NeiWaiPanCha")
            {
                _drawObj = new DrawNeiWaiPanCha();
            }
            else if (IndicatorData.IndicatorName == "LiangBi")     //量比
            {
                _drawObj = new DrawLiangBi();
            }

            _drawObj.ParentChart = this;
            _drawObj.ParentContainer = parent;
            _drawObj.DrawImageCurrent(graphics, null);
            if (parent.DayCount > 1)
            {
                _drawObj.DrawImagePrevious(graphics, null);
            }
            _drawObj.Dispose();
        }

        /// <summary>
        /// 绘制走势标题
        /// </summary>
        private void PaintTitle(Graphics graphics)
        {
            if (!FlagChartHasTitle)
                return;

            // The main pane draws its own title line followed by the superposed names. Other panes
            // fill the title area with the background first, then draw the indicator title.
            if (DrawChartType == ChartType.Main)
            {
                DrawMainTitle(graphics);
                DrawSuperposedName(graphics);
            }
            else
            {
                graphics.FillRectangle(QuoteDrawService.BrushColorBackGround, _titleArea);
                DrawQuoteTitle(graphics);
            }
        }

        /// <summary>
        /// 绘制走势主图标题
        /// </summary>
        private void DrawMainTitle(Graphics graphics)
        {
            // Lays the title out from left to right, advancing _posiXTitle by each part's width
            // plus 5 pixels. Nothing is drawn when Code is 0.
            TrendContainer parent = (TrendContainer)ParentControl;
            if (Code == 0 || parent == null)
                return;

            _posiXTitle = _titleArea.X;

            // An optional stock name, measured and drawn in FontArial9 before the fixed label.
            if (parent.HasStockName)
            {
                //信息地雷右侧股票名称
                string stockName = Dc.GetFieldDataString(Code, FieldIndex.StockChiName);
                float f1 = graphics.MeasureString(stockName, QuoteFontManager.CurrentQuoteFont.FontArial9).Width;
                RectangleF rec = new RectangleF(_posiXTitle, _titleArea.Y, f1, PreYHeight);
                graphics.DrawString(stockName, QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorSame, rec, QuoteDrawService.StringFormat_VCenter_HLeft);
                _posiXTitle += (f1 + 5);
            }

            float w1 = graphics.MeasureString("分时", QuoteFontManager.CurrentQuoteFont.Font9).Width;
            RectangleF rec1 = new RectangleF(_posiXTitle, _titleArea.Y, w1, PreYHeight);
            graphics.DrawString("分时", QuoteFontManager.CurrentQuoteFont.Font9, QuoteDrawService.BrushColorSame, rec1, QuoteDrawService.StringFormat_VCenter_HCenter);
            _posiXTitle += w1 + 5;
            string drawTypeStr = string.Empty;
            // DCE, SHF and 上证期货 markets get the "成交额(万)" label. Other markets get "均线" only when
            // _drawType is 1.
            if (Market == MarketType.DCE || Market == MarketType.SHF || Market == MarketType.上证期货)
            {
                drawTypeStr = "成交额(万)";
            }
            else if (_drawType == 1)
            {
                drawTypeStr = "均线";
            }

            if (drawTypeStr != string.Empty)
            {
                float w2 = graphics.MeasureString(drawTypeStr, QuoteFontManager.CurrentQuoteFont.Font9).Width;
                RectangleF rec2 = new RectangleF(_posiXTitle, _titleArea.Y, w2, PreYHeight);
                graphics.DrawString(drawTypeStr, QuoteFontManager.CurrentQuoteFont.Font9, QuoteDrawService.BrushColorKlineTrendVolume, rec2, QuoteDrawService.StringFormat_VCenter_HCenter);
                _posiXTitle += w2 + 5;
            }

            // These futures markets end the title here, so no volume, industry or open-interest
            // labels follow.
            if (Market == MarketType.DCE || Market == MarketType.SHF || Market == MarketType.上证期货)
            {
                return;
            }

            string str2 = ("成交量(手)");
            float w3 = graphics.MeasureString(str2, QuoteFontManager.CurrentQuoteFont.Font9).Width;
            RectangleF rec3 = new RectangleF(_posiXTitle, _titleArea.Y, w3, PreYHeight);
            graphics.DrawString(str2, QuoteFontManager.CurrentQuoteFont.Font9, QuoteDrawService.BrushColorIndustryTitle, rec3, QuoteDrawService.StringFormat_VCenter_HCenter);
            string industryName = Dc.GetFieldDataString(Code, FieldIndex.StockIndustryName);
            float w4 = 0;
            _posiXTitle += w3 + 5;
            // The industry label and value are drawn only when the field is non-empty. Both
            // rectangles are measured before either is drawn, and the cursor moves past both.
            if (!string.IsNullOrEmpty(industryName))
            {
                string str3 = ("所属行业:");
                float w5 = graphics.MeasureString("所属行业:", QuoteFontManager.CurrentQuoteFont.Font9).Width;
                RectangleF rec4 = new RectangleF(_posiXTitle, _titleArea.Y, w5, PreYHeight);
                _posiXTitle += w5;
                w4 = (graphics.MeasureString(industryName, QuoteFontManager.CurrentQuoteFont.Font9).Width);
                RectangleF rec5 = new RectangleF(_posiXTitle, _titleArea.Y, w4, PreYHeight);
                graphics.DrawString(str3, QuoteFontManager.CurrentQuoteFont.Font9, QuoteDrawService.BrushColorIndustryTitle, rec4, QuoteDrawService.StringFormat_VCenter_HCenter);
                graphics.DrawString(industryName, QuoteFontManager.CurrentQuoteFont.Font9, QuoteDrawService.BrushColorSame, rec5, QuoteDrawService.StringFormat_VCenter_HCenter);
                _posiXTitle += w4 + 5;


            }
            // IF and CZC markets also get the open-interest label, matching the right-hand scale
            // built in CalculateVolArrY for those markets.
            if (MarketType.IF == Market || MarketType.CZC == Market)
            {
                string str4 = ("持仓量");
                float w6 = graphics.MeasureString("持仓量", QuoteFontManager.CurrentQuoteFont.Font9).Width;
                RectangleF rec6 = new RectangleF(_posiXTitle, _titleArea.Y, w6, PreYHeight);
                graphics.DrawString(str4, QuoteFontManager.CurrentQuoteFont.Font9, QuoteDrawService.BrushColorSame, rec6, QuoteDrawService.StringFormat_VCenter_HCenter);
                _posiXTitle += w6 + 5;
            }
        }

        /// <summary>
        /// 绘制走势套叠图的叠加指针的名称
        /// </summary>
        private void DrawSuperposedName(Graphics graphics)
        {
            // This must run after DrawMainTitle, because it continues at the _posiXTitle that
            // method left, and names follow one another with no gap. Each name takes its colour
            // from BigBlockColorList at the same index, so that list needs at least as many
            // entries as SuperposedCodes.
            TrendContainer parent = (TrendContainer)ParentControl;
            if (parent == null || parent.SuperposedCodes == null)
                return;

            // One brush is reused for all names by changing its colour, and it is disposed at the
            // end.
            SolidBrush brush = new SolidBrush(BigBlockColorList[0]);
            string name = "";
            for (int i = 0; i < parent.SuperposedCodes.Count; i++)
            {
                name = (Dc.GetFieldDataString(parent.SuperposedCodes[i], FieldIndex.StockChiName));
                brush.Color = (BigBlockColorList[i]);

                float f1 = graphics.MeasureString(name, QuoteFontManager.CurrentQuoteFont.FontArial9).Width;
                RectangleF rec = new RectangleF(_posiXTitle, _titleArea.Y, f1, PreYHeight);
                graphics.DrawString(name, QuoteFontManager.CurrentQuoteFont.FontArial9, brush, rec, QuoteDrawService.StringFormat_VCenter_HLeft);
                _posiXTitle += f1;
            }
            brush.Dispose();
        }

        /// <summary>
        /// 绘制其他走势标题
        /// </summary>
        /// <param name="graphics"></param>
        private void DrawQuoteTitle(Graphics graphics)
        {
            TrendContainer parent = ParentControl as TrendContainer;
            if (parent == null)
                return;
            // Without the crosshair, the title shows the latest minute. With it, the title shows
            // the minute under the cursor, and when the call-auction period is on, its minutes are
            // taken off for the indicator title so the index points into the regular session.
            int tempIndex = LastPointIndex;
            int rawIndex = LastPointIndex;
            if (parent.CrossLineFlag)
            {
                tempIndex = parent.CurrentIndex;
                rawIndex = tempIndex;
                if (!parent.TempCallAuction.Equals(0f))
                {
                    tempIndex = tempIndex - (LastPointIndexCallAuction + 1);
                    if (tempIndex < 0)
                        tempIndex = 0;
                }
            }

            // The three built-in indicators receive rawIndex, which still counts call-auction
            // minutes, and resolve it themselves. Formula indicators receive the shifted index
            // under the lock. Example: LastPointIndexCallAuction 9 and CurrentIndex 15 give
            // tempIndex 5 and rawIndex 15.
            if (IndicatorData.IndicatorName == "MaiMaiLiDao")
            {
                PaintMaiMaiLiDaoTitle(graphics, rawIndex, parent.CrossLineFlag);
                return;
            }
            else if (IndicatorData.IndicatorName == "NeiWaiPanCha")
            {
                PaintNeiWaiPanTitle(graphics, rawIndex, parent.CrossLineFlag);
                return;
            }
            else if (IndicatorData.IndicatorName == "LiangBi")
            {
                PaintLiangBiTitle(graphics, rawIndex, parent.CrossLineFlag);
                return;
            }
            else
            {
                lock (_lockIndicator)
                {
                    PaintIndicatorTitle(graphics, tempIndex);
                }
            }
        }

        /// <summary>
        /// 绘制买卖力道走势标题
        /// </summary>
        private void PaintMaiMaiLiDaoTitle(Graphics graphics, int index, bool crossflag)
        {
            // The label is drawn before the data checks, so it appears even when there is no day
            // data.
            SizeF size = graphics.MeasureString("买卖力道", QuoteFontManager.CurrentQuoteFont.Font9);
            float w = size.Width;
            RectangleF rec = new RectangleF(_titleArea.X, _titleArea.Y + 1, w, PreYHeight - 1);
            graphics.DrawString("买卖力道", QuoteFontManager.CurrentQuoteFont.Font9, QuoteDrawService.BrushColorSame, rec, QuoteDrawService.StringFormat_VCenter_HLeft);

            TrendContainer parent = ParentControl as TrendContainer;
            if (DataCurrentDay == null || parent == null)
                return;

            _posiXTitle = _titleArea.X + w + 5;
            int buyNum = 0;
            int sellNum = 0;
            float callAuction = parent.TempCallAuction;
            // Picks the minute record. On the current day (CurrentDayIndex -1), without call
            // auction or without the crosshair, the index goes straight into MintDatas. With both,
            // indexes below PreMintDatas.Length read call-auction records and later ones are
            // shifted by LastPointIndexCallAuction + 1. Example: 10 call-auction records and index
            // 12 read MintDatas[2]. On any other day both values stay 0.
            if ((callAuction.Equals(0f) || !crossflag) && parent.CurrentDayIndex == -1)
            {
                buyNum = DataCurrentDay.MintDatas[index].BuyVolume;
                sellNum = DataCurrentDay.MintDatas[index].SellVolume;
            }
            else if (parent.CurrentDayIndex == -1)
            {
                if (index < DataCurrentDay.PreMintDatas.Length)
                {
                    buyNum = DataCurrentDay.PreMintDatas[index].BuyVolume;
                    sellNum = DataCurrentDay.PreMintDatas[index].SellVolume;
                }
                else
                {
                    buyNum = DataCurrentDay.MintDatas[index - LastPointIndexCallAuction - 1].BuyVolume;
                    sellNum = DataCurrentDay.MintDatas[index - LastPointIndexCallAuction - 1].SellVolume;
                }
            }

            // Values are laid out as label, value, label, value, each in a rectangle 2 pixels
            // wider than measured. The value rectangles are filled with the background before the
            // text is drawn.
            string buy = ("BUY=");
            float ask1 = graphics.MeasureString(buy, QuoteFontManager.CurrentQuoteFont.FontArial9).Width;
            int bb = (int)ask1 + 2;
            RectangleF rec1 = new RectangleF(_posiXTitle, _titleArea.Y, bb, PreYHeight);
            graphics.DrawString(buy, QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorSame, rec1, QuoteDrawService.StringFormat_VCenter_HCenter);
            _posiXTitle += bb;
            // The integer volumes are formatted with "F2", so 500 shows as "500.00".
            String buyStr = buyNum.ToString("F2");
            float bw = graphics.MeasureString(buyStr, QuoteFontManager.CurrentQuoteFont.FontArial9).Width;
            int bb1 = (int)bw + 2;
            RectangleF rec2 = new RectangleF(_posiXTitle, _titleArea.Y, bb1, PreYHeight);
            graphics.FillRectangle(QuoteDrawService.BrushColorBackGround, rec2);
            graphics.DrawString(buyStr, QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorSame, rec2, QuoteDrawService.StringFormat_VCenter_HLeft);
            _posiXTitle += bb1 + 5;

            string sell = "SELL=";
            float ask2 = graphics.MeasureString(sell, QuoteFontManager.CurrentQuoteFont.FontArial9).Width;
            int bb2 = (int)ask2 + 2;
            RectangleF rec3 = new RectangleF(_posiXTitle, _titleArea.Y, bb2, PreYHeight);
            graphics.DrawString(sell, QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorKlineTrendVolume, rec3, QuoteDrawService.StringFormat_VCenter_HCenter);
            _posiXTitle += bb2;
            String sellStr = sellNum.ToString("F2");
            float ask3 = graphics.MeasureString(sellStr, QuoteFontManager.CurrentQuoteFont.FontArial9).Width;
            int bb3 = (int)ask3 + 2;
            RectangleF rec4 = new RectangleF(_posiXTitle, _titleArea.Y, bb3, PreYHeight);
            graphics.FillRectangle(QuoteDrawService.BrushColorBackGround, rec4);
            graphics.DrawString(sellStr, QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorKlineTrendVolume, rec4, QuoteDrawService.StringFormat_VCenter_HLeft);
            _posiXTitle += bb3 + 5;

            string diff = ("DIFF=");
            float ask4 = graphics.MeasureString(diff, QuoteFontManager.CurrentQuoteFont.FontArial9).Width;
            int bb4 = (int)ask4 + 2;
            RectangleF rec5 = new RectangleF(_posiXTitle, _titleArea.Y, bb4, PreYHeight);
            graphics.DrawString(diff, QuoteFontManager.CurrentQuoteFont.FontArial9, new SolidBrush(Color.DeepPink), rec5, QuoteDrawService.StringFormat_VCenter_HCenter);
            _posiXTitle += bb4;
            // Positive differences get an explicit "+", while zero and negative ones do not.
            // Example: buy 500 and sell 320 give "+180.00".
            int diffNum = buyNum - sellNum;
            string diffStr = "";
            if (diffNum > 0)
            {
                diffStr = "+" + diffNum.ToString("F2");
            }
            else
            {
                diffStr = diffNum.ToString("F2");
            }
            int bb5 = (int)graphics.MeasureString(diffStr, QuoteFontManager.CurrentQuoteFont.FontArial9).Width + 2;
            RectangleF rec6 = new RectangleF(_posiXTitle, ClientRectangle.Y, bb5, PreYHeight);
            graphics.FillRectangle(QuoteDrawService.BrushColorBackGround, rec6);
            graphics.DrawString(diffStr, QuoteFontManager.CurrentQuoteFont.FontArial9, new SolidBrush(Color.DeepPink), rec6, QuoteDrawService.StringFormat_VCenter_HLeft);
        }

        /// <summary>
        /// 绘制内外盘差走势标题
        /// </summary>
        private void PaintNeiWaiPanTitle(Graphics graphics, int index, bool crossflag)
        {
            SizeF size = graphics.MeasureString("内外盘差", QuoteFontManager.CurrentQuoteFont.Font9);
            float w = size.Width;
            RectangleF rec = new RectangleF(_titleArea.X, _titleArea.Y + 1, w, PreYHeight - 1);
            graphics.DrawString("内外盘差", QuoteFontManager.CurrentQuoteFont.Font9, QuoteDrawService.BrushColorSame, rec, QuoteDrawService.StringFormat_VCenter_HLeft);

            TrendContainer parent = ParentControl as TrendContainer;
            if (DataCurrentDay == null || parent == null)
                return;

            _posiXTitle = _titleArea.X + w + 5;
            long num = 0;
            float callAuction = parent.TempCallAuction;
            // Uses the same record selection as PaintMaiMaiLiDaoTitle, with the same offset past
            // the call-auction records.
            if ((callAuction.Equals(0f) || !crossflag) && parent.CurrentDayIndex == -1)
            {
                num = DataCurrentDay.MintDatas[index].NeiWaiCha;
            }
            else if (parent.CurrentDayIndex == -1)
            {
                if (index < DataCurrentDay.PreMintDatas.Length)
                {
                    num = DataCurrentDay.PreMintDatas[index].NeiWaiCha;
                }
                else
                {
                    num = DataCurrentDay.MintDatas[index - LastPointIndexCallAuction - 1].NeiWaiCha;
                }
            }

            String diff = ("DIFF=");
            float aa = graphics.MeasureString(diff, QuoteFontManager.CurrentQuoteFont.FontArial9).Width;
            int bb = (int)aa + 2;
            RectangleF rec1 = new RectangleF(_posiXTitle, _titleArea.Y, bb, PreYHeight);
            graphics.DrawString(diff, QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorSame, rec1, QuoteDrawService.StringFormat_VCenter_HCenter);
            _posiXTitle += bb;
            // Non-negative values use the up colour and negative values the down colour. The value
            // is shown divided by 100 with two decimals, so -2550 appears as "-25.50".
            Brush brush = QuoteDrawService.BrushColorDown;
            StringBuilder sb = new StringBuilder("");
            if (num >= 0)
                brush = QuoteDrawService.BrushColorUp;
            sb.Append((num / 100.0f).ToString("F2"));
            int bb1 = (int)(graphics.MeasureString(sb.ToString(), QuoteFontManager.CurrentQuoteFont.FontArial9).Width) + 2;
            RectangleF rec2 = new RectangleF(_posiXTitle, _titleArea.Y, bb1, PreYHeight);
            graphics.FillRectangle(QuoteDrawService.BrushColorBackGround, rec2);
            graphics.DrawString(sb.ToString(), QuoteFontManager.CurrentQuoteFont.FontArial9, brush, rec2, QuoteDrawService.StringFormat_VCenter_HLeft);
        }

        /// <summary>
        /// 绘制量比走势标题
        /// </summary>
        private void PaintLiangBiTitle(Graphics graphics, int index, bool crossflag)
        {
            SizeF size = graphics.MeasureString("量比", QuoteFontManager.CurrentQuoteFont.Font9);
            float w = size.Width;
            RectangleF rec = new RectangleF(_titleArea.X, _titleArea.Y + 1, w, PreYHeight - 1);
            graphics.DrawString("量比", QuoteFontManager.CurrentQuoteFont.Font9, QuoteDrawService.BrushColorSame, rec, QuoteDrawService.StringFormat_VCenter_HLeft);

            TrendContainer parent = ParentControl as TrendContainer;
            // When the container has no DataLiangBi values, nothing beyond the label is drawn.
            if (parent == null || parent.DataLiangBi == null || parent.DataLiangBi.Count == 0)
                return;

            _posiXTitle = _titleArea.X + w + 5;
            float temLiangBi = 0.0f;
            //画现量比
            float callAuction = parent.TempCallAuction;
            // DataLiangBi is indexed like MintDatas. With call auction and the crosshair, the
            // index is shifted by PreMintDatas.Length: 10 call-auction records and index 14 read
            // DataLiangBi[4]. An index outside the list, or inside the call-auction part, leaves
            // the value at 0 and shows "0.00".
            if ((callAuction.Equals(0f) || !crossflag) && parent.CurrentDayIndex == -1 && index < parent.DataLiangBi.Count)
            {
                temLiangBi = parent.DataLiangBi[index];
            }
            else if (parent.CurrentDayIndex == -1 && DataCurrentDay != null && index >= DataCurrentDay.PreMintDatas.Length
                && index < parent.DataLiangBi.Count + DataCurrentDay.PreMintDatas.Length)
            {
                temLiangBi = parent.DataLiangBi[index - DataCurrentDay.PreMintDatas.Length];
            }
            string f1 = ("LIANGBI=");
            float asw = graphics.MeasureString(f1, QuoteFontManager.CurrentQuoteFont.FontArial9).Width;
            int as1 = (int)(asw) + 2;
            RectangleF rec1 = new RectangleF(_posiXTitle, _titleArea.Y, as1, PreYHeight);
            graphics.DrawString(f1, QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorLiangbi, rec1, QuoteDrawService.StringFormat_VCenter_HCenter);
            _posiXTitle += as1;
            string qaqw = temLiangBi.ToString("F2");
            int qw = (int)(graphics.MeasureString(qaqw, QuoteFontManager.CurrentQuoteFont.FontArial9).Width) + 2;
            RectangleF rec2 = new RectangleF(_posiXTitle, _titleArea.Y, qw, PreYHeight);
            graphics.FillRectangle(QuoteDrawService.BrushColorBackGround, rec2);
            graphics.DrawString(qaqw, QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorLiangbi, rec2, QuoteDrawService.StringFormat_VCenter_HLeft);
        }

        /// <summary>
        /// 绘制指标走势标题
        /// </summary>
        /// <param name="graphics"></param>
        /// <param name="index"></param>
        private void PaintIndicatorTitle(Graphics graphics, int index)
        {
            List<int> tradeDateList = Dc.GetHisTradeDate(Code);
            TrendContainer parent = ParentControl as TrendContainer;
            // Returns before drawing anything when there is no day data, no series, or an empty
            // tradeDateList.
            if (DataCurrentDay == null || parent == null || IndicatorData.QuoteData.Count == 0 || tradeDateList == null || tradeDateList.Count == 0)
                return;

            _posiXTitle = _titleArea.X;
            // The indicator name is drawn in grey, followed by "name:value" for each series in
            // that series' colour.
            graphics.DrawString(IndicatorData.IndicatorName, QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorGray, new PointF(_posiXTitle, _titleArea.Y));
            _posiXTitle += (int)graphics.MeasureString(IndicatorData.IndicatorName, QuoteFontManager.CurrentQuoteFont.FontArial9).Width;

            int tempIndexChengJiaoBoYi = 0;
            if (IndicatorData.IndicatorName == "分时博弈" || IndicatorData.IndicatorName == "分时DDX")
            {
                // The series offset for the shown day comes from tradeDateList[CurrentDayIndex +
                // 1], so CurrentDayIndex -1 uses element 0. "分时博弈" and "分时DDX" get the offset from
                // DllImportHelper, other formulas from the container. A result of -1 means no data
                // for that day, and only the name is shown.
                tempIndexChengJiaoBoYi = DllImportHelper.GetFormulaCalcDataExtraConstIndex(Code, tradeDateList[parent.CurrentDayIndex + 1]);
            }
            else
            {
                tempIndexChengJiaoBoYi = parent.GetIndicatorIndexByDate(tradeDateList[parent.CurrentDayIndex + 1]);
            }
            if (tempIndexChengJiaoBoYi == -1)
                return;

            // The offset plus the minute index gives the series position, clamped to the last
            // element. Example: offset 480 and index 5 read element 485.
            int tempIndexValue = tempIndexChengJiaoBoYi + index;
            for (int i = 0; i < IndicatorData.QuoteData.Count; i++)
            {
                if (tempIndexValue >= IndicatorData.QuoteData[i].QuoteDataList.Count)
                {
                    tempIndexValue = IndicatorData.QuoteData[i].QuoteDataList.Count - 1;
                }
                StringBuilder sb = new StringBuilder(IndicatorData.QuoteData[i].QuoteName);
                sb.Append(":");
                // NaN and infinite values show as "----"; other values are shown with three
                // decimals.
                if (Single.IsNaN(IndicatorData.QuoteData[i].QuoteDataList[tempIndexValue]) || Single.IsInfinity(IndicatorData.QuoteData[i].QuoteDataList[tempIndexValue]))
                {
                    sb.Append("----");
                }
                else
                {
                    sb.Append(IndicatorData.QuoteData[i].QuoteDataList[tempIndexValue].ToString("F3"));
                }
                graphics.DrawString(sb.ToString(), QuoteFontManager.CurrentQuoteFont.FontArial9, new SolidBrush(IndicatorData.QuoteData[i].QuoteColor), new PointF(_posiXTitle, _titleArea.Y));
                _posiXTitle += (int)graphics.MeasureString(sb.ToString(), QuoteFontManager.CurrentQuoteFont.FontArial9).Width;
            }
        }
        #endregion

        #region 坐标计算
        /// <summary>
        /// 清空数据
        /// </summary>
        private void ClearData()
        {
            // Resets every scale output, so a builder that returns early leaves no stale scale
            // behind; the paint methods treat null arrays as having no scale.
            _arrY = null;
            _arrYRate = null;
            _arrYOpenInterest = null;
            MaxValue = 0;
            MinValue = 0;
            MaxOpenInterest = 0;
            MinOpenInterest = 0;
            _distince = 0f;
            _reminder = 0f;
            _distinceOpenInterest = 0;
            _reminderOpenInterest = 0;
        }

        /// <summary>
        /// 计算价格的坐标值
        /// </summary>
        private void CalculatePriceArrY()
        {
            ClearData();

            TrendContainer parent = ParentControl as TrendContainer;
            // Without day data or with a zero previous close, the cleared scale is kept. The zero
            // check also keeps the later divisions by PreClose from dividing by zero.
            if (DataCurrentDay == null || DataCurrentDay.PreClose.Equals(0) || parent == null)
                return;

            // If the market has no entry, the out parameter ends as 0 and is then replaced by 2.
            _drawType = 0;
            if (!SecurityAttribute.TrendStyleByMarket.TryGetValue(Market, out _drawType))
            {
                _drawType = 2;
            }

            // Failed lookups leave both codes at 0.
            _shIndexCode = 0;
            _szIndexCode = 0;
            DetailData.EmCodeToUnicode.TryGetValue("000001.SH", out _shIndexCode);
            DetailData.EmCodeToUnicode.TryGetValue("399001.SZ", out _szIndexCode);
            // The range starts from the day's high and low and is widened to include the previous
            // close. A zero minimum is replaced, since 0 marks a missing value throughout these
            // scans.
            MaxValue = DataCurrentDay.High;
            MinValue = DataCurrentDay.Low;
            if (DataCurrentDay.PreClose > MaxValue && !DataCurrentDay.PreClose.Equals(0))
                MaxValue = DataCurrentDay.PreClose;
            if (MinValue.Equals(0) && !DataCurrentDay.PreClose.Equals(0))
                MinValue = DataCurrentDay.PreClose;
            if (DataCurrentDay.PreClose < MinValue && !DataCurrentDay.PreClose.Equals(0))
                MinValue = DataCurrentDay.PreClose;

            float callAuction = parent.TempCallAuction;
            if (!callAuction.Equals(0f))
            {
                // When the call auction is shown, prices up to LastPointIndexCallAuction widen the
                // range; zero prices are skipped.
                for (int i = 0; i <= LastPointIndexCallAuction; i++)
                {
                    if (DataCurrentDay.PreMintDatas[i].Price > MaxValue && !DataCurrentDay.PreMintDatas[i].Price.Equals(0f))
                        MaxValue = DataCurrentDay.PreMintDatas[i].Price;
                    if (MinValue.Equals(0) && !DataCurrentDay.PreMintDatas[i].Price.Equals(0))
                        MinValue = DataCurrentDay.PreMintDatas[i].Price;
                    if (DataCurrentDay.PreMintDatas[i].Price < MinValue && !DataCurrentDay.PreMintDatas[i].Price.Equals(0))
                        MinValue = DataCurrentDay.PreMintDatas[i].Price;
                }
            }

            // Minute prices up to LastPointIndex widen the range, skipping zeros. Average prices
            // count too when _drawType is 1, or when it is 2, Code is one of the two index codes,
            // and DataCurrentDay.Date equals Dc.GetTradeDate(Code).
            for (int i = 0; i <= LastPointIndex; i++)
            {
                if (_drawType == 1 || (((_drawType == 2) && (Code == _shIndexCode || Code == _szIndexCode)) && (DataCurrentDay.Date == Dc.GetTradeDate(Code))))
                {
                    if (DataCurrentDay.MintDatas[i].AverPrice > MaxValue && !DataCurrentDay.MintDatas[i].AverPrice.Equals(0f))
                        MaxValue = DataCurrentDay.MintDatas[i].AverPrice;
                    if (MinValue.Equals(0) && !DataCurrentDay.MintDatas[i].AverPrice.Equals(0f))
                        MinValue = DataCurrentDay.MintDatas[i].AverPrice;
                    if (DataCurrentDay.MintDatas[i].AverPrice < MinValue && !DataCurrentDay.MintDatas[i].AverPrice.Equals(0f))
                        MinValue = DataCurrentDay.MintDatas[i].AverPrice;
                }
                if (DataCurrentDay.MintDatas[i].Price > MaxValue && !DataCurrentDay.MintDatas[i].Price.Equals(0f))
                    MaxValue = DataCurrentDay.MintDatas[i].Price;
                if (MinValue.Equals(0) && !DataCurrentDay.MintDatas[i].Price.Equals(0))
                    MinValue = DataCurrentDay.MintDatas[i].Price;
                if (DataCurrentDay.MintDatas[i].Price < MinValue && !DataCurrentDay.MintDatas[i].Price.Equals(0))
                    MinValue = DataCurrentDay.MintDatas[i].Price;
            }
            //套叠
            if (SuperposedRawDatas != null)
            {
                float superposedMax;
                float superposedMin;
                // Superposed series are converted to rates first, which also stores
                // SuperposedRateDatas. Their mapped price extremes widen the range when non-zero.
                SuperposedRateDatas = ConvertToRate(out superposedMax, out superposedMin);
                if (!superposedMax.Equals(0f) && superposedMax > MaxValue)
                    MaxValue = superposedMax;
                if (MinValue.Equals(0f) && !superposedMin.Equals(0f))
                    MinValue = superposedMin;
                if (!superposedMin.Equals(0f) && superposedMin < MinValue)
                    MinValue = superposedMin;
            }
            // Earlier days come from DataPastDayDic, keyed by elements 1 to DayCount - 1 of
            // Dc.GetHisTradeDate(Code); missing keys are skipped. Their average prices count when
            // _drawType is 1 or 3.
            if (DataPastDayDic != null)
            {
                for (int i = 0; i < parent.DayCount - 1; i++)
                {
                    OneDayTrendDataRec preData = null;
                    if (Dc.GetHisTradeDate(Code) != null && Dc.GetHisTradeDate(Code).Count > i + 1)
                    {
                        if (DataPastDayDic.TryGetValue(Dc.GetHisTradeDate(Code)[(i + 1)], out preData))
                        {
                            for (int j = 0; j < preData.MintDatas.Length; j++)
                            {
                                if (_drawType == 1 || _drawType == 3)
                                {
                                    if (preData.MintDatas[j].AverPrice > MaxValue && !preData.MintDatas[j].AverPrice.Equals(0f))
                                        MaxValue = preData.MintDatas[j].AverPrice;
                                    if (MinValue.Equals(0) && !preData.MintDatas[j].AverPrice.Equals(0f))
                                        MinValue = preData.MintDatas[j].AverPrice;
                                    if (preData.MintDatas[j].AverPrice < MinValue && !preData.MintDatas[j].AverPrice.Equals(0f))
                                        MinValue = preData.MintDatas[j].AverPrice;
                                }
                                if (preData.MintDatas[j].Price > MaxValue && !preData.MintDatas[j].Price.Equals(0f))
                                    MaxValue = preData.MintDatas[j].Price;
                                if (MinValue.Equals(0) && !preData.MintDatas[j].Price.Equals(0))
                                    MinValue = preData.MintDatas[j].Price;
                                if (preData.MintDatas[j].Price < MinValue && !preData.MintDatas[j].Price.Equals(0))
                                    MinValue = preData.MintDatas[j].Price;
                            }
                        }
                    }
                }
            }
            //委托明细的最高最低价格
            if (!parent.OrderDetailMinPrice.Equals(0f) && !parent.OrderDetailMaxPrice.Equals(0f))
            {
                // The order-detail price range widens the scale only when both of its bounds are
                // non-zero.
                if (MaxValue < parent.OrderDetailMaxPrice)
                    MaxValue = parent.OrderDetailMaxPrice;
                if (MinValue > parent.OrderDetailMinPrice)
                    MinValue = parent.OrderDetailMinPrice;
            }
            //完善涨跌幅在如下情况都是0的张幅问题
            if (MaxValue.Equals(0f) && MinValue.Equals(0f) || (MinValue.Equals(0f) && ((MaxValue - DataCurrentDay.PreClose) / DataCurrentDay.PreClose < 0.1f)))
            {
                // Falls back to ±10% around the previous close when nothing set a range, or when
                // the minimum is still 0 and the maximum is less than 10% above the close (or
                // below it). The && pairs bind before the ||. Example: PreClose 10 gives MaxValue
                // 11 and MinValue 9.
                MaxValue = 0.1f * DataCurrentDay.PreClose + DataCurrentDay.PreClose;
                MinValue = DataCurrentDay.PreClose - 0.1f * DataCurrentDay.PreClose;
            }
            // MaxValue and MinValue decide only the spread; GetYMark centres the axis on the
            // previous close.
            GetYMark(MaxValue, MinValue, _countHeight, DataCurrentDay.PreClose);
            return;
        }

        /// <summary>
        /// 计算成交量刻度Y轴数据
        /// </summary>
        private void CalculateVolArrY()
        {
            ClearData();

            TrendContainer parent = ParentControl as TrendContainer;
            if (DataCurrentDay == null || parent == null)
                return;

            // MaxValue is the largest volume after DrawTools.ConvertVolForTrendHand for the
            // container's market. It is taken over every minute record of the day, the
            // call-auction records when shown, and earlier days. MinValue stays 0, so the axis
            // starts at zero.
            for (int i = 0; i < DataCurrentDay.MintDatas.Length; i++)
            {
                if (DrawTools.ConvertVolForTrendHand(DataCurrentDay.MintDatas[i].Volume, parent.Market) > MaxValue)
                    MaxValue = DrawTools.ConvertVolForTrendHand(DataCurrentDay.MintDatas[i].Volume, parent.Market);
            }

            float callAuction = parent.TempCallAuction;
            if (!callAuction.Equals(0f))
            {
                for (int i = 0; i < DataCurrentDay.PreMintDatas.Length; i++)
                {
                    if (DrawTools.ConvertVolForTrendHand(DataCurrentDay.PreMintDatas[i].Volume, parent.Market) > MaxValue)
                        MaxValue = DrawTools.ConvertVolForTrendHand(DataCurrentDay.PreMintDatas[i].Volume, parent.Market);
                }
            }
            if (DataPastDayDic != null)
            {
                for (int i = 0; i < parent.DayCount - 1; i++)
                {
                    OneDayTrendDataRec preData = null;
                    if (Dc.GetHisTradeDate(Code) != null && Dc.GetHisTradeDate(Code).Count > i + 1)
                    {
                        if (DataPastDayDic.TryGetValue(Dc.GetHisTradeDate(Code)[(i + 1)], out preData))
                        {
                            for (int j = 0; j < preData.MintDatas.Length; j++)
                            {
                                if (DrawTools.ConvertVolForTrendHand(preData.MintDatas[j].Volume, parent.Market) > MaxValue)
                                    MaxValue = DrawTools.ConvertVolForTrendHand(preData.MintDatas[j].Volume, parent.Market);
                            }
                        }
                    }
                }
            }

            // Labels run down from MaxValue in _countHeight even steps, and the bottom zero line
            // has no label. Example: MaxValue 8000 with 4 rows gives 8000, 6000, 4000, 2000.
            // Convert.ToInt64 rounds halves to even.
            _arrY = new double[_countHeight];
            _distince = MaxValue / _countHeight;
            _reminder = MaxValue - _distince * _countHeight;
            for (int i = 0; i < _countHeight; i++)
            {
                if (i == 0)
                {
                    _arrY[i] = Convert.ToInt64(MaxValue);
                    continue;
                }
                _arrY[i] = Convert.ToInt64(MaxValue - _reminder - i * _distince);
            }

            // The right-hand open-interest scale is built only for IF and CZC markets, from minute
            // records whose type is OneMinuteIFDataRec.
            if ((Market == MarketType.IF || Market == MarketType.CZC) && DataCurrentDay != null)
            {
                for (int i = 0; i <= LastPointIndex; i++)
                {
                    // The open interest minimum is seeded from the first minute, and later zero
                    // values are ignored; a zero seed is replaced by the first non-zero value. A
                    // minute with no open interest therefore never drags the axis down to 0.
                    if (i == 0 && DataCurrentDay.MintDatas[i] is OneMinuteIFDataRec)
                    {
                        MinOpenInterest = ((OneMinuteIFDataRec)DataCurrentDay.MintDatas[i]).OpenInterest;
                    }
                    if (DataCurrentDay.MintDatas[i] is OneMinuteIFDataRec && ((OneMinuteIFDataRec)DataCurrentDay.MintDatas[i]).OpenInterest > MaxOpenInterest)
                    {
                        MaxOpenInterest = ((OneMinuteIFDataRec)DataCurrentDay.MintDatas[i]).OpenInterest;
                    }
                    if (DataCurrentDay.MintDatas[i] is OneMinuteIFDataRec && (((OneMinuteIFDataRec)DataCurrentDay.MintDatas[i]).OpenInterest < MinOpenInterest || MinOpenInterest == 0) && ((OneMinuteIFDataRec)DataCurrentDay.MintDatas[i]).OpenInterest != 0)
                    {
                        MinOpenInterest = ((OneMinuteIFDataRec)DataCurrentDay.MintDatas[i]).OpenInterest;
                    }
                }

                // Call-auction records up to LastPointIndexCallAuction are scanned here whether or
                // not the call auction is shown.
                for (int i = 0; i <= LastPointIndexCallAuction; i++)
                {
                    if (DataCurrentDay.PreMintDatas[i] is OneMinuteIFDataRec && ((OneMinuteIFDataRec)DataCurrentDay.PreMintDatas[i]).OpenInterest > MaxOpenInterest)
                    {
                        MaxOpenInterest = ((OneMinuteIFDataRec)DataCurrentDay.PreMintDatas[i]).OpenInterest;
                    }
                    if (DataCurrentDay.PreMintDatas[i] is OneMinuteIFDataRec && (((OneMinuteIFDataRec)DataCurrentDay.PreMintDatas[i]).OpenInterest < MinOpenInterest || MinOpenInterest == 0) && ((OneMinuteIFDataRec)DataCurrentDay.PreMintDatas[i]).OpenInterest != 0)
                    {
                        MinOpenInterest = ((OneMinuteIFDataRec)DataCurrentDay.PreMintDatas[i]).OpenInterest;
                    }
                }

                // Without any open interest, no right-hand scale is built and _arrYOpenInterest
                // stays null.
                if (MaxOpenInterest == 0)
                    return;

                _arrYOpenInterest = new int[_countHeight];
                // Uses an integer step and remainder: the top label is the maximum and the others
                // sit the remainder below the step grid. Example: max 5230, min 5000, 4 rows give
                // step 57, remainder 2, and labels 5230, 5171, 5114, 5057. A range smaller than
                // the row count forces step 1 and can make the remainder negative.
                _distinceOpenInterest = (MaxOpenInterest - MinOpenInterest) / _countHeight;
                if (_distinceOpenInterest.Equals(0))
                    _distinceOpenInterest = 1;
                _reminderOpenInterest = (MaxOpenInterest - MinOpenInterest) - _distinceOpenInterest * _countHeight;
                for (int i = 0; i < _countHeight; i++)
                {
                    if (i == 0)
                    {
                        _arrYOpenInterest[i] = MaxOpenInterest;
                        continue;
                    }
                    _arrYOpenInterest[i] = MaxOpenInterest - _reminderOpenInterest - i * _distinceOpenInterest;
                }
            }
        }

        /// <summary>
        /// 计算买卖力道走势的高度和刻度标识
        /// </summary>
        private void CalculateMaiMaiLiDaoArrY()
        {
            ClearData();

            TrendContainer parent = ParentControl as TrendContainer;
            if (DataCurrentDay == null || parent == null || ClientRectangle.Height < 1 || ClientRectangle.Width < 1)
                return;

            // MaxValue is the largest buy or sell volume over every call-auction record (shown or
            // not), every minute record and earlier days. Buy and sell share one scale that starts
            // at zero.
            foreach (OneMinuteDataRec tempRec in DataCurrentDay.PreMintDatas)
            {
                if (tempRec.BuyVolume > MaxValue)
                    MaxValue = tempRec.BuyVolume;
                if (tempRec.SellVolume > MaxValue)
                    MaxValue = tempRec.SellVolume;
            }

            foreach (OneMinuteDataRec tempRec in DataCurrentDay.MintDatas)
            {
                if (tempRec.BuyVolume > MaxValue)
                    MaxValue = tempRec.BuyVolume;
                if (tempRec.SellVolume > MaxValue)
                    MaxValue = tempRec.SellVolume;
            }

            if (DataPastDayDic != null)
            {
                for (int i = 0; i < parent.DayCount - 1; i++)
                {
                    OneDayTrendDataRec preData = null;
                    if (Dc.GetHisTradeDate(Code) != null && Dc.GetHisTradeDate(Code).Count > i + 1)
                    {
                        if (DataPastDayDic.TryGetValue(Dc.GetHisTradeDate(Code)[(i + 1)], out preData))
                        {
                            for (int j = 0; j < preData.MintDatas.Length; j++)
                            {
                                if (preData.MintDatas[j].BuyVolume > MaxValue)
                                    MaxValue = preData.MintDatas[j].BuyVolume;
                                if (preData.MintDatas[j].SellVolume > MaxValue)
                                    MaxValue = preData.MintDatas[j].SellVolume;
                            }
                        }
                    }
                }
            }

            // When every volume is zero, _arrY stays null and no labels are drawn.
            if (MaxValue.Equals(0f))
                return;

            CalculateByMaiMaiLiDaoMaxValue();
        }

        /// <summary>
        /// 计算内外盘差走势刻度高度和刻度值
        /// </summary>
        private void CalculateNeiWaiPanArrY()
        {
            ClearData();

            TrendContainer parent = ParentControl as TrendContainer;
            if (DataCurrentDay == null || parent == null || ClientRectangle.Height < 1 || ClientRectangle.Width < 1)
                return;

            // MaxValue is the largest absolute NeiWaiCha over the same records, so the axis is
            // symmetric around zero.
            foreach (OneMinuteDataRec tempRec in DataCurrentDay.PreMintDatas)
            {
                if (tempRec.NeiWaiCha > MaxValue)
                    MaxValue = tempRec.NeiWaiCha;
                if ((tempRec.NeiWaiCha * -1) > MaxValue)
                    MaxValue = tempRec.NeiWaiCha * -1;
            }

            foreach (OneMinuteDataRec tempRec in DataCurrentDay.MintDatas)
            {
                if (tempRec.NeiWaiCha > MaxValue)
                    MaxValue = tempRec.NeiWaiCha;
                if ((tempRec.NeiWaiCha * -1) > MaxValue)
                    MaxValue = tempRec.NeiWaiCha * -1;
            }

            if (DataPastDayDic != null)
            {
                for (int i = 0; i < parent.DayCount - 1; i++)
                {
                    OneDayTrendDataRec preData = null;
                    if (Dc.GetHisTradeDate(Code) != null && Dc.GetHisTradeDate(Code).Count > i + 1)
                    {
                        if (DataPastDayDic.TryGetValue(Dc.GetHisTradeDate(Code)[(i + 1)], out preData))
                        {
                            for (int j = 0; j < preData.MintDatas.Length; j++)
                            {
                                if (preData.MintDatas[j].NeiWaiCha > MaxValue)
                                    MaxValue = preData.MintDatas[j].NeiWaiCha;
                                if ((preData.MintDatas[j].NeiWaiCha * -1) > MaxValue)
                                    MaxValue = preData.MintDatas[j].NeiWaiCha * -1;
                            }
                        }
                    }
                }
            }

            if (MaxValue.Equals(0f))
                return;

            CalculateByNeiWaiPanMaxValue();
        }

        /// <summary>
        /// 计算量比走势刻度高度和刻度值
        /// </summary>
        private void CalculateLiangBiArrY()
        {
            ClearData();

            TrendContainer parent = ParentControl as TrendContainer;
            if (parent == null || parent.DataLiangBi == null || parent.DataLiangBi.Count == 0 || ClientRectangle.Height < 1 ||
                ClientRectangle.Width < 1)
                return;

            // Takes the maximum and minimum of the container's DataLiangBi, with the minimum
            // seeded from the first element.
            for (int i = 0; i < parent.DataLiangBi.Count; i++)
            {
                if (parent.DataLiangBi[i] > MaxValue)
                    MaxValue = parent.DataLiangBi[i];
                if (i == 0)
                    MinValue = parent.DataLiangBi[i];
                if (MinValue > parent.DataLiangBi[i])
                    MinValue = parent.DataLiangBi[i];
            }

            // A zero maximum leaves the scale without labels.
            if (MaxValue.Equals(0f))
                return;

            CalculateMaxMinValue();
        }

        /// <summary>
        /// 计算指标线的Y轴刻度
        /// </summary>
        private void CalculateIndicatorArrY()
        {
            ClearData();
            // NaN marks that no minimum has been found yet, so the first finite value seeds it.
            // MaxValue stays at its cleared 0 and never drops below it; when no finite value is
            // above 0, the method returns without labels.
            MinValue = Single.NaN;

            List<int> tradeDateList = Dc.GetHisTradeDate(Code);
            TrendContainer parent = ParentControl as TrendContainer;
            if (IndicatorData == null || parent == null || tradeDateList == null || tradeDateList.Count == 0)
                return;

            int tempIndexChengJiaoBoYi = -1;
            // Tries tradeDateList[DayCount - 1] first and moves toward element 0, stopping at the
            // first date with a valid start index. The range then covers each series from that
            // index to its end. The two extra-const indicators get the index from DllImportHelper,
            // others from the container.
            for (int j = parent.DayCount - 1; j >= 0; j--)
            {
                if (IndicatorData.IndicatorName != "分时DDX" && IndicatorData.IndicatorName != "分时博弈")
                {
                    tempIndexChengJiaoBoYi = parent.GetIndicatorIndexByDate(tradeDateList[j]);
                }
                else
                {
                    tempIndexChengJiaoBoYi = DllImportHelper.GetFormulaCalcDataExtraConstIndex(Code, tradeDateList[j]);
                }

                if (tempIndexChengJiaoBoYi != -1)
                    break;
            }
            if (tempIndexChengJiaoBoYi == -1)
                return;

            for (int i = 0; i < IndicatorData.QuoteData.Count; i++)
            {
                for (int j = tempIndexChengJiaoBoYi; j < IndicatorData.QuoteData[i].QuoteDataList.Count; j++)
                {
                    if (j < IndicatorData.QuoteData[i].QuoteDataList.Count && !Single.IsNaN(IndicatorData.QuoteData[i].QuoteDataList[j]) && !Single.IsInfinity(IndicatorData.QuoteData[i].QuoteDataList[j]))
                    {
                        if (Single.IsNaN(MinValue))
                            MinValue = IndicatorData.QuoteData[i].QuoteDataList[j];
                        if (IndicatorData.QuoteData[i].QuoteDataList[j] > MaxValue)
                            MaxValue = IndicatorData.QuoteData[i].QuoteDataList[j];
                        if (IndicatorData.QuoteData[i].QuoteDataList[j] < MinValue)
                            MinValue = IndicatorData.QuoteData[i].QuoteDataList[j];
                    }
                }
            }
            if (MaxValue.Equals(0f))
                return;

            CalculateMaxMinValue();
        }

        /// <summary>
        /// 计算内外盘差标记刻度值
        /// </summary>
        private void CalculateByNeiWaiPanMaxValue()
        {
            if (_countHeight == 0)
                return;

            // Builds _countHeight/2 + 1 labels from the center outward. Entry 0 is 0, and entry i
            // is the value i rows from the center, divided by 100. Example: MaxValue 4000 with 8
            // rows gives step 1000 and labels 0, 10, 20, 30, 40.
            _arrY = new double[_countHeight / 2 + 1];
            _arrY[0] = 0.0f;
            _distince = MaxValue * 2.0f / _countHeight;

            for (int i = 1; i <= _countHeight / 2; i++)
            {
                _arrY[i] = (MaxValue - (_countHeight / 2 - i) * _distince) / 100.0f;
            }
        }

        /// <summary>
        /// 计算买卖力道标记刻度值
        /// </summary>
        private void CalculateByMaiMaiLiDaoMaxValue()
        {
            if (_countHeight == 0)
                return;

            // Labels run from MaxValue down to one step above zero. Example: 1000 with 4 rows
            // gives 1000, 750, 500, 250.
            _arrY = new double[_countHeight];
            _distince = MaxValue * 1.0f / _countHeight;

            for (int i = 0; i <= _countHeight - 1; i++)
            {
                _arrY[i] = (MaxValue - i * _distince);
            }
        }

        /// <summary>
        /// 计算刻度高度和刻度值
        /// </summary>
        private void CalculateMaxMinValue()
        {
            if (_countHeight == 0)
                return;

            // Linear labels from MaxValue down toward MinValue, top row first; MinValue itself
            // sits on the unlabelled bottom line. Example: 3 and 1 with 4 rows give 3, 2.5, 2,
            // 1.5.
            _arrY = new double[_countHeight];
            _distince = (MaxValue - MinValue) * 1.0f / _countHeight;

            for (int i = 0; i <= _countHeight - 1; i++)
            {
                _arrY[i] = MaxValue - i * _distince;
            }
        }

        /// <summary>
        /// 判断左右显示宽度
        /// </summary>
        private void JudgePreAndSufWidth()
        {
            // Measures the widest label text of each kind and raises both PreXWidth and SufXWidth
            // to at least each measured width. It never shrinks them.
            TrendContainer parent = (TrendContainer)ParentControl;
            if (parent == null)
                return;

            int price = 0;
            int rate = 0;
            int open = 0;
            // The open-interest width uses FontArial10 plus 5 pixels of padding.
            if (_arrYOpenInterest != null && _arrYOpenInterest.Length > 0)
            {
                int temp = Convert.ToInt32(_arrYOpenInterest[0]);
                Size size1 = TextRenderer.MeasureText(temp.ToString(), QuoteFontManager.CurrentQuoteFont.FontArial10);
                open = size1.Width + 5;
            }

            if (_arrY != null && _arrY.Length > 0)
            {
                string temp;
                // The first label is formatted the way its painter formats it: price format for
                // "Price", NumberConvert for "Vol", a leading "-" for "NeiWaiPanCha", and two
                // decimals otherwise. Then 3 pixels of padding are added.
                if (IndicatorData.IndicatorName == "Price")
                {
                    temp = _arrY[0].ToString(((TrendContainer)ParentControl).PriceFormat);
                }
                else if (IndicatorData.IndicatorName == "Vol")
                {
                    temp = NumberConvert(_arrY[0]);
                }
                else if (IndicatorData.IndicatorName == "NeiWaiPanCha")
                {
                    temp = "-" + NumberConvert(_arrY[0]);
                }
                else
                {
                    temp = _arrY[0].ToString("F2");
                }
                Size size = TextRenderer.MeasureText(temp, QuoteFontManager.CurrentQuoteFont.FontArial9);
                price = size.Width + 3;
            }
            // Rate labels are measured as their "F2" text plus "%".
            if (_arrYRate != null && _arrYRate.Length > 0)
            {
                rate = TextRenderer.MeasureText((_arrYRate[0].ToString("F2") + "%"), QuoteFontManager.CurrentQuoteFont.FontArial9).Width + 3;
            }

            if (price > parent.PreXWidth)
                parent.PreXWidth = price;
            if (price > parent.SufXWidth)
                parent.SufXWidth = price;
            if (rate > parent.PreXWidth)
                parent.PreXWidth = rate;
            if (rate > parent.SufXWidth)
                parent.SufXWidth = rate;
            if (open > parent.PreXWidth)
                parent.PreXWidth = open;
            if (open > parent.SufXWidth)
                parent.SufXWidth = open;
        }

        /// <summary>
        /// 转换套叠的涨幅
        /// </summary>
        private Dictionary<int, float[]> ConvertToRate(out float maxPriceFromRate, out float minPriceFromRate)
        {
            // Returns an empty dictionary with zero extremes when there is no day data. Series
            // that are null or have a zero previous close get no entry. A Code that appears twice
            // makes Dictionary.Add throw.
            Dictionary<int, float[]> rateDic = new Dictionary<int, float[]>();
            maxPriceFromRate = 0;
            minPriceFromRate = 0;

            if (DataCurrentDay == null)
                return rateDic;

            for (int i = 0; i < SuperposedRawDatas.Count; i++)
            {
                // Holds one rate per minute up to LastPointIndex; positions beyond the superposed
                // series' data stay 0.
                float[] rateData = new float[LastPointIndex + 1];
                if (SuperposedRawDatas[i] != null && !SuperposedRawDatas[i].PreClose.Equals(0f))
                {
                    if (i == 0)
                    {
                        // The first series seeds the minimum from its low before the general
                        // comparisons below.
                        minPriceFromRate =
                            float.Parse((Convert.ToInt32(SuperposedRawDatas[i].Low * 10000 / SuperposedRawDatas[i].PreClose) / 10000f * DataCurrentDay.PreClose).ToString(
                            ((TrendContainer)ParentControl).PriceFormat));
                    }

                    // Each high and low becomes a ratio to its own previous close, rounded to four
                    // decimals. The ratio is then multiplied by this chart's previous close and
                    // rounded to the price format, so the superposed extremes are expressed in
                    // this chart's prices.
                    float tempMax = float.Parse((Convert.ToInt32(SuperposedRawDatas[i].High * 10000 / SuperposedRawDatas[i].PreClose) / 10000f * DataCurrentDay.PreClose).ToString(((TrendContainer)ParentControl).PriceFormat));
                    float tempMin = float.Parse((Convert.ToInt32(SuperposedRawDatas[i].Low * 10000 / SuperposedRawDatas[i].PreClose) / 10000f * DataCurrentDay.PreClose).ToString(((TrendContainer)ParentControl).PriceFormat));
                    if (tempMax > maxPriceFromRate && !tempMax.Equals(0f))
                        maxPriceFromRate = tempMax;
                    if (minPriceFromRate.Equals(0f) && !tempMin.Equals(0f))
                        minPriceFromRate = tempMin;
                    if (minPriceFromRate > tempMin && !tempMin.Equals(0f))
                        minPriceFromRate = tempMin;

                    // Reads only as far as both this chart and the superposed series have data.
                    int minLength = LastPointIndex;
                    if (LastPointIndex > SuperposedRawDatas[i].MintDatas.Length - 1)
                        minLength = SuperposedRawDatas[i].MintDatas.Length - 1;

                    int j = 0;
                    for (j = 0; j <= minLength; j++)
                    {
                        // Example: a superposed PreClose of 3000 and price 3060 give ratio 1.02.
                        // With this chart's PreClose at 10, the mapped price is 10.2 and the
                        // stored rate is 0.02. A zero price gives ratio 0 and leaves the rate at
                        // 0, which GetPositionByRate treats as a gap.
                        float tempRate = Convert.ToInt32(SuperposedRawDatas[i].MintDatas[j].Price * 10000 / SuperposedRawDatas[i].PreClose) / 10000f;
                        float tempPrice = float.Parse((Convert.ToInt32(SuperposedRawDatas[i].MintDatas[j].Price * 10000 / SuperposedRawDatas[i].PreClose) / 10000f * DataCurrentDay.PreClose).ToString(((TrendContainer)ParentControl).PriceFormat));
                        if (tempPrice > maxPriceFromRate && !tempPrice.Equals(0f))
                            maxPriceFromRate = tempPrice;
                        if (minPriceFromRate.Equals(0f) && !tempPrice.Equals(0f))
                            minPriceFromRate = tempPrice;
                        if (tempPrice < minPriceFromRate && !tempPrice.Equals(0f))
                            minPriceFromRate = tempPrice;
                        if (!tempRate.Equals(0))
                            rateData[j] = Convert.ToInt32((10000.0f * (tempRate - 1.0f))) / 10000.0f;

                    }
                    rateDic.Add(SuperposedRawDatas[i].Code, rateData);
                }
            }
            return rateDic;
        }

        /// <summary>
        /// 获取走势右侧刻度显示的值
        /// </summary>
        /// <param name="max"></param>
        /// <param name="min"></param>
        /// <param name="countHeight"></param>
        private void GetYMark(float max, double min, int countHeight, float closingPrice)
        {
            TrendContainer parent = ParentControl as TrendContainer;
            if (parent == null)
                return;

            // The larger distance from the previous close to either extreme, rounded to the price
            // format, becomes the half-range on both sides, so the close sits on the center line.
            float differenceTopValue = float.Parse((max - closingPrice).ToString(parent.PriceFormat));
            float differenceBottomValue = float.Parse((closingPrice - min).ToString(parent.PriceFormat));
            float maxDifferenceValue;

            if (differenceTopValue >= differenceBottomValue)
                maxDifferenceValue = differenceTopValue;
            else
                maxDifferenceValue = differenceBottomValue;

            // When both extremes are zero, the half-range defaults to 0.01 per half of the rows.
            if (max.Equals(0f) && min.Equals(0))
                maxDifferenceValue = 0.01f * countHeight / 2.0f;

            // The top half is returned from the close upward and reversed into indexes 0 to
            // count/2 - 1; the bottom half fills count/2 onward, starting with the close. Example:
            // close 10, max 10.4, min 9.8, 4 rows and "F2" give half-range 0.4, MaxRate 0.04 and
            // PerRate 0.02. That yields _arrY 10.4, 10.2, 10, 9.8, 9.6 and rates 4, 2, 0, 2, 4.
            // With an odd row count, the last entry stays 0.
            _arrY = new double[countHeight + 1];
            _arrYRate = new float[countHeight + 1];

            float[] arrYMarkRateTopTemp;
            float[] topArray = CalculateMarkY(max, closingPrice, maxDifferenceValue, countHeight, "涨幅", out arrYMarkRateTopTemp);

            float[] arrYMarkRateBottomTemp;
            float[] bottomArray = CalculateMarkY(closingPrice, min, maxDifferenceValue, countHeight, "跌幅", out arrYMarkRateBottomTemp);

            for (int i = 0; i < topArray.Length; i++)
            {
                _arrY[topArray.Length - 1 - i] = topArray[i];
                _arrYRate[topArray.Length - 1 - i] = arrYMarkRateTopTemp[i];
            }

            for (int i = 0; i < bottomArray.Length; i++)
            {
                _arrY[topArray.Length + i] = bottomArray[i];
                _arrYRate[topArray.Length + i] = arrYMarkRateBottomTemp[i];
            }
        }

        /// <summary>
        /// 计算刻度标尺表并赋值给Y轴走势刻度
        /// </summary>
        /// <param name="max"></param>
        /// <param name="min"></param>
        /// <param name="differentValue"></param>
        /// <param name="countHeight"></param>
        /// <param name="type"></param>
        /// <param name="yMarkRate"></param>
        /// <returns></returns>
        private float[] CalculateMarkY(double max, double min, float differentValue, int countHeight, string type, out float[] yMarkRate)
        {
            MaxRate = 0;
            PerRate = 0;

            // The half-range is at least one price unit per row, taken from GetMinUnit of the
            // price format. Example: 8 rows with "F2" force at least 4 * 0.01 = 0.04.
            if (differentValue < countHeight / 2 * GetMinUnit(((TrendContainer)ParentControl).PriceFormat))
            {
                differentValue = countHeight / 2 * GetMinUnit(((TrendContainer)ParentControl).PriceFormat);
            }

            if (type == "涨幅")
            {
                // MaxRate is the half-range as a fraction of the close, rounded to four decimals.
                // SH and SZ level-1 and level-2 markets, DCE and SHF are raised to at least 1%.
                MaxRate = float.Parse((differentValue / min).ToString("F4"));
                if (MaxRate < 0.01f)
                {
                    if (SecurityAttribute.SHL2MarketType.ContainsKey(Market) ||
                    SecurityAttribute.SZL2MarketType.ContainsKey(Market) ||
                    SecurityAttribute.SHL1MarketType.ContainsKey(Market) ||
                    SecurityAttribute.SZL1MarketType.ContainsKey(Market) ||
                    Market == MarketType.DCE ||
                    Market == MarketType.SHF)
                        MaxRate = 0.01f;
                }
                // PerRate is rounded separately, so the edge label uses MaxRate directly and lands
                // exactly on the half-range.
                PerRate = float.Parse((MaxRate / (countHeight / 2)).ToString("F4"));

                float[] arrMarkYTop = new float[countHeight / 2];
                yMarkRate = new float[countHeight / 2];

                //注：这里计算时数组的位数要去除0位
                for (int i = 1; i <= countHeight / 2; i++)
                {
                    if (i == countHeight / 2)
                    {
                        yMarkRate[i - 1] = float.Parse((100.0f * MaxRate).ToString("F2"));
                        arrMarkYTop[i - 1] = float.Parse((min * (1.0f + MaxRate)).ToString(((TrendContainer)ParentControl).PriceFormat));
                        continue;
                    }

                    yMarkRate[i - 1] = float.Parse((100.0f * (PerRate * i)).ToString("F2"));
                    arrMarkYTop[i - 1] = float.Parse((min * (1.0f + PerRate * i)).ToString(((TrendContainer)ParentControl).PriceFormat));
                }

                return arrMarkYTop;
            }

            // The bottom half includes the close itself at index 0, so it has one more entry than
            // the top half. MaxRate and PerRate keep the values from this second call; both calls
            // divide the same half-range by the same close, so the two agree.
            if (type == "跌幅")
            {
                float[] arrMarkYBottom = new float[countHeight / 2 + 1];
                yMarkRate = new float[countHeight / 2 + 1];

                MaxRate = float.Parse((differentValue / max).ToString("F4"));

                if (MaxRate < 0.01f)
                {
                    if (SecurityAttribute.SHL2MarketType.ContainsKey(Market) ||
                 SecurityAttribute.SZL2MarketType.ContainsKey(Market) ||
                 SecurityAttribute.SHL1MarketType.ContainsKey(Market) ||
                 SecurityAttribute.SZL1MarketType.ContainsKey(Market) ||
                 Market == MarketType.DCE ||
                 Market == MarketType.SHF)
                        MaxRate = 0.01f;
                }

                PerRate = float.Parse((MaxRate / (countHeight / 2)).ToString("F4"));
                for (int i = 0; i <= countHeight / 2; i++)
                {
                    if (i == 0)
                    {
                        yMarkRate[i] = float.Parse((0.0f).ToString("F2"));
                        arrMarkYBottom[i] = float.Parse((max).ToString(((TrendContainer)ParentControl).PriceFormat));
                        continue;
                    }
                    else if (i == countHeight / 2)
                    {
                        yMarkRate[i] = float.Parse((100.0f * MaxRate).ToString("F2"));
                        arrMarkYBottom[i] = float.Parse(((max - (MaxRate) * max)).ToString(((TrendContainer)ParentControl).PriceFormat));
                        continue;
                    }


                    yMarkRate[i] = float.Parse((100 * i * PerRate).ToString("F2"));
                    arrMarkYBottom[i] = float.Parse(((max - (i * PerRate) * max)).ToString(((TrendContainer)ParentControl).PriceFormat));

                }

                return arrMarkYBottom;
            }

            // Any other type string returns null for both arrays.
            yMarkRate = null;
            return null;
        }

        /// <summary>
        /// 根据小数位数确定Y轴显示最小单位
        /// </summary>
        /// <param name="format"></param>
        /// <returns></returns>
        private float GetMinUnit(string format)
        {
            // "F0" to "F6" map to one unit in the last decimal place. Any other format gives 0,
            // which removes the minimum half-range in CalculateMarkY.
            float minUnit = 0;
            if (format == "F0")
            {
                minUnit = 1;
            }
            else if (format == "F1")
            {
                minUnit = 0.1f;
            }
            else if (format == "F2")
            {
                minUnit = 0.01f;
            }
            else if (format == "F3")
            {
                minUnit = 0.001f;
            }
            else if (format == "F4")
            {
                minUnit = 0.0001f;
            }
            else if (format == "F5")
            {
                minUnit = 0.00001f;
            }
            else if (format == "F6")
            {
                minUnit = 0.000001f;
            }
            return minUnit;
        }
        #endregion

        #region Y轴刻度绘图
        /// <summary>
        /// 绘制Y轴坐标
        /// </summary>
        public void PaintArr(Graphics graphics)
        {
            // "MaiMaiLiDao" and "LiangBi" have no painter of their own, so they fall through to
            // PaintIndicatorArrY along with the formula indicators.
            if (IndicatorData.IndicatorName == "Price")
            {
                PaintPriceArrY(graphics);
            }
            else if (IndicatorData.IndicatorName == "Vol")
            {
                PaintVolumeArrY(graphics);
            }
            else if (IndicatorData.IndicatorName == "NeiWaiPanCha")
            {
                PaintNeiWaiPanArrY(graphics);
            }
            else
            {
                lock (_lockIndicator)
                {
                    PaintIndicatorArrY(graphics);
                }
            }
        }

        /// <summary>
        /// 绘制价格坐标
        /// </summary>
        private void PaintPriceArrY(Graphics graphics)
        {
            TrendContainer parent = ParentControl as TrendContainer;
            // Requires a price scale built for the current row count. Labels are drawn for rows 0
            // to _countHeight - 1, so the bottom line's entry is not painted.
            if (_arrY == null || _arrYRate == null || DataCurrentDay == null || parent == null || _countHeight > _arrY.Length)
                return;

            // Each label rectangle starts 5 pixels above its grid line. The price is right-aligned
            // in the left margin and the rate left-aligned in the right margin.
            float tempY = _corPreYArea.Y - 5;
            for (int i = 0; i < _countHeight; i++)
            {
                RectangleF rec = new RectangleF(_corPreYArea.X, tempY, parent.PreXWidth, QuoteFontManager.CurrentQuoteFont.Font9.Height);
                RectangleF recSuf = new RectangleF(_corSufYArea.X, tempY, parent.SufXWidth, QuoteFontManager.CurrentQuoteFont.Font9.Height);
                // The colour comes from comparing the label with the previous close after rounding
                // both to the price format: down colour below, up colour above, and the neutral
                // colour for the center row.
                if (float.Parse(_arrY[i].ToString(((TrendContainer)ParentControl).PriceFormat)) < float.Parse(DataCurrentDay.PreClose.ToString(((TrendContainer)ParentControl).PriceFormat)))
                {
                    graphics.DrawString(_arrY[i].ToString(((TrendContainer)ParentControl).PriceFormat), QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorDown, rec, QuoteDrawService.StringFormat_VCenter_HRight);
                    graphics.DrawString(_arrYRate[i].ToString("F2") + "%", QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorDown, recSuf, QuoteDrawService.StringFormat_VCenter_HLeft);
                }

                if (i == _countHeight / 2)
                {
                    graphics.DrawString(_arrY[i].ToString(((TrendContainer)ParentControl).PriceFormat), QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorSame, rec, QuoteDrawService.StringFormat_VCenter_HRight);
                    graphics.DrawString(_arrYRate[i].ToString("F2") + "%", QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorSame, recSuf, QuoteDrawService.StringFormat_VCenter_HLeft);
                }

                if (float.Parse(_arrY[i].ToString(((TrendContainer)ParentControl).PriceFormat)) > float.Parse(DataCurrentDay.PreClose.ToString(((TrendContainer)ParentControl).PriceFormat)))
                {
                    graphics.DrawString(_arrY[i].ToString(((TrendContainer)ParentControl).PriceFormat), QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorUp, rec, QuoteDrawService.StringFormat_VCenter_HRight);
                    graphics.DrawString(_arrYRate[i].ToString("F2") + "%", QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorUp, recSuf, QuoteDrawService.StringFormat_VCenter_HLeft);
                }
                tempY += _chartHeight;
            }
        }

        /// <summary>
        /// 绘制成交量坐标
        /// </summary>
        public void PaintVolumeArrY(Graphics graphics)
        {
            TrendContainer parent = ParentControl as TrendContainer;
            if (DataCurrentDay == null || MaxValue.Equals(0f) || parent == null)
                return;

            float tempY = (_corPreYArea.Y - 5);
            //左侧成交量刻度
            if (_arrY != null && _countHeight <= _arrY.Length)
            {
                // Left-hand volume labels need one _arrY entry per row.
                for (int i = 0; i < _countHeight; i++)
                {
                    RectangleF rec = new RectangleF(_corPreYArea.X, tempY, parent.PreXWidth, QuoteFontManager.CurrentQuoteFont.FontArial9.Height);
                    graphics.DrawString(NumberConvert(_arrY[i]), QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorKlineTrendCor, rec, QuoteDrawService.StringFormat_VCenter_HRight);
                    tempY += _chartHeight;
                }
            }

            //右侧持仓量刻度
            if (_arrY != null)
            {
                // Right-hand open-interest labels for IF and CZC markets, painted again from the
                // top.
                if ((Market == MarketType.IF || Market == MarketType.CZC) && _arrYOpenInterest != null && _countHeight <= _arrYOpenInterest.Length)
                {
                    tempY = (_corPreYArea.Y - 5);
                    for (int i = 0; i < _countHeight; i++)
                    {
                        RectangleF rec = new RectangleF(_corSufYArea.X, tempY, parent.SufXWidth, QuoteFontManager.CurrentQuoteFont.FontArial9.Height);
                        graphics.DrawString(NumberConvert(_arrYOpenInterest[i]), QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorKlineTrendCor, rec, QuoteDrawService.StringFormat_VCenter_HLeft);
                        tempY += _chartHeight;
                    }
                }
            }
        }

        /// <summary>
        /// 绘制内外盘差坐标
        /// </summary>
        private void PaintNeiWaiPanArrY(Graphics graphics)
        {
            TrendContainer parent = ParentControl as TrendContainer;
            // The center-out array must hold at least _countHeight/2 + 1 entries.
            if (parent == null || _arrY == null || _countHeight / 2 >= _arrY.Length)
                return;

            float tempY = _corPreYArea.Y;
            // Walks the array from its outer end back to the center, giving positive labels from
            // the top down to 0 at the center line.
            for (int i = _countHeight / 2; i >= 0; i--)
            {
                RectangleF rec = new RectangleF(_corPreYArea.X, tempY - 5, parent.PreXWidth, QuoteFontManager.CurrentQuoteFont.FontArial9.Height);
                graphics.DrawString((Convert.ToInt32(_arrY[i])).ToString(), QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorUp, rec, QuoteDrawService.StringFormat_VCenter_HRight);
                tempY += _chartHeight;
            }

            // Continues below the center with the same magnitudes prefixed by "-", for entries 1
            // to _countHeight/2 - 1. Example: labels 0, 10, 20, 30, 40 paint as 40, 30, 20, 10, 0,
            // -10, -20, -30.
            for (int i = 1; i < _countHeight / 2; i++)
            {
                RectangleF rec;
                if (i == _countHeight / 2)
                {
                    rec = new RectangleF(_corPreYArea.X, tempY - 15, parent.PreXWidth, QuoteFontManager.CurrentQuoteFont.FontArial9.Height);
                }
                else
                {
                    rec = new RectangleF(_corPreYArea.X, tempY - 5, parent.PreXWidth, QuoteFontManager.CurrentQuoteFont.FontArial9.Height);
                }
                graphics.DrawString("-" + (Convert.ToInt32(_arrY[i])).ToString(), QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorDown, rec, QuoteDrawService.StringFormat_VCenter_HRight);
                tempY += _chartHeight;
            }
        }

        /// <summary>
        /// 绘制指标图表Y轴小标
        /// </summary>
        private void PaintIndicatorArrY(Graphics graphics)
        {
            TrendContainer parent = ParentControl as TrendContainer;
            // Needs one entry per row. Non-negative labels use the up colour and negative labels
            // the down colour.
            if (parent == null || _arrY == null || (_countHeight - 1) >= _arrY.Length)
                return;

            float tempY = _corPreYArea.Y;
            for (int i = 0; i < _countHeight; i++)
            {
                RectangleF rec = new RectangleF(_corPreYArea.X, tempY - 5, parent.PreXWidth, QuoteFontManager.CurrentQuoteFont.Font10.Height);
                if (_arrY[i] >= 0)
                    graphics.DrawString(_arrY[i].ToString("F2"), QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorUp, rec, QuoteDrawService.StringFormat_VCenter_HRight);
                else
                    graphics.DrawString(_arrY[i].ToString("F2"), QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorDown, rec, QuoteDrawService.StringFormat_VCenter_HRight);
                tempY += _chartHeight;
            }
        }
        #endregion

        #region 获取Y坐标
        /// <summary>
        /// 根据现价返回其在K线中应处的Y轴坐标点
        /// </summary>
        /// <param name="price">价格</param>
        /// <param name="index">对应索引</param>
        /// <returns></returns>
        public double GetPositionYByPrice(float price, int index, OneDayTrendDataRec data, float preClose)
        {
            double tempPositionY = 0;
            TrendContainer parent = (TrendContainer)ParentControl;
            if (parent == null)
                return tempPositionY;

            // A null data argument means the current day; without current-day data the result is
            // 0.
            if (data == null)
            {
                if (DataCurrentDay == null)
                    return tempPositionY;
                data = DataCurrentDay;
            }

            // An out-of-range price is replaced, in order, by the nearest earlier in-range minute
            // price (not searched when index is -1), the last in-range call-auction price, and
            // finally preClose. The point therefore stays on the chart. The price is rounded to
            // the price format before mapping.
            if (price > MaxValue || price < MinValue)
            {
                if (index != -1)
                {
                    for (int i = index - 1; i >= 0; i--)
                    {
                        if (data.MintDatas[i].Price <= MaxValue && data.MintDatas[i].Price >= MinValue)
                        {
                            price = data.MintDatas[i].Price;
                            break;
                        }
                    }
                }
            }

            if (price > MaxValue || price < MinValue)
            {
                for (int i = data.PreMintDatas.Length - 1; i >= 0; i--)
                {
                    if (data.PreMintDatas[i].Price <= MaxValue && data.PreMintDatas[i].Price >= MinValue)
                    {
                        price = data.PreMintDatas[i].Price;
                        break;
                    }
                }
            }
            if (price > MaxValue || price < MinValue)
            {
                price = preClose;
            }
            tempPositionY = CalculatePositionYByPrice(float.Parse(price.ToString(parent.PriceFormat)));

            return tempPositionY;
        }

        /// <summary>
        /// 根据集合竞价点的现价返回其在K线中应处的Y轴坐标点
        /// </summary>
        /// <param name="price">价格</param>
        /// <param name="index">对应索引</param>
        /// <returns></returns>
        public double GetPositionYByCallAuctionData(float price, int index, OneMinuteDataRec[] data, float preClose)
        {
            double tempPositionY = 0;
            TrendContainer parent = (TrendContainer)ParentControl;
            if (data == null || parent == null)
                return tempPositionY;

            if (price > MaxValue || price < MinValue)
            {
                // For call-auction points, an index of -1 goes straight to preClose; otherwise
                // earlier in-range points of the same array are searched first.
                if (index == -1)
                {
                    price = preClose;
                }
                else
                {
                    for (int i = index - 1; i >= 0; i--)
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
            tempPositionY = CalculatePositionYByPrice(float.Parse(price.ToString(parent.PriceFormat)));

            return tempPositionY;
        }

        /// <summary>
        /// 根据均价返回其在K线中应处的Y轴坐标点
        /// </summary>
        /// <param name="price"></param>
        /// <param name="index"></param>
        /// <param name="preClose"></param>
        /// <returns></returns>
        public double GetPositionYByAverPrice(float price, int index, OneDayTrendDataRec data, float preClose)
        {
            double tempPositionY = 0;
            if (data == null)
            {
                if (DataCurrentDay == null)
                    return tempPositionY;
                data = DataCurrentDay;
            }
            // Uses the same fallback as GetPositionYByPrice for average prices, but NaN also
            // counts as out of range and the price is not rounded to the price format.
            if (price > MaxValue || price < MinValue || float.IsNaN(price))
            {
                if (index != -1)
                {
                    for (int i = index - 1; i >= 0; i--)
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
                for (int i = data.PreMintDatas.Length - 1; i >= 0; i--)
                {
                    if (data.PreMintDatas[i].AverPrice <= MaxValue && data.PreMintDatas[i].AverPrice >= MinValue)
                    {
                        price = data.PreMintDatas[i].AverPrice;
                        break;
                    }
                }
            }
            if (price > MaxValue || price < MinValue || float.IsNaN(price))
            {
                price = preClose;
            }

            tempPositionY = CalculatePositionYByPrice(price);
            return tempPositionY;
        }

        /// <summary>
        /// 根据价格计算其在走势中的Y轴坐标点
        /// </summary>
        /// <param name="price"></param>
        /// <returns></returns>
        private double CalculatePositionYByPrice(float price)
        {
            // Maps a price to a y coordinate, with the previous close on the center line and
            // PerRate as the fraction per row, clamped to the top or bottom edge. It always uses
            // DataCurrentDay.PreClose. Example: DataArea.Y 0, 8 rows of 30 pixels, PreClose 10,
            // PerRate 0.02; price 10.3 is 1.5 rows up, so y = 120 - 45 = 75.
            double tempPositionHeight = 0;
            float fTempPositionHeight = 0.0f;
            TrendContainer parent = (TrendContainer)ParentControl;
            if (DataCurrentDay == null || _arrY == null || parent == null)
                return tempPositionHeight;

            //昨日收盘价一直都在中间
            float positionChartCenter = DataArea.Y + _countHeight / 2.0f * _chartHeight;

            if (price.Equals(DataCurrentDay.PreClose))
            {
                tempPositionHeight = positionChartCenter;
            }
            else if (price > DataCurrentDay.PreClose)
            {
                fTempPositionHeight = (price - DataCurrentDay.PreClose) / DataCurrentDay.PreClose / PerRate;
                if (fTempPositionHeight > _countHeight / 2.0f)
                    fTempPositionHeight = _countHeight / 2.0f;
                tempPositionHeight = positionChartCenter - fTempPositionHeight * _chartHeight;
            }
            else if (price < DataCurrentDay.PreClose)
            {
                fTempPositionHeight = (DataCurrentDay.PreClose - price) / DataCurrentDay.PreClose / PerRate;
                if (fTempPositionHeight > _countHeight / 2.0f)
                    fTempPositionHeight = _countHeight / 2.0f;
                tempPositionHeight = positionChartCenter + fTempPositionHeight * _chartHeight;
            }
            return tempPositionHeight;
        }

        /// <summary>
        /// 根据涨幅数组和坐标
        /// </summary>
        public float GetPositionByRate(int index, float[] drawData)
        {
            // A zero rate is replaced by the nearest earlier non-zero rate, and if there is none
            // the point sits on the center line. Otherwise the point is rate / PerRate rows above
            // the center (below for negative rates), capped at the top edge. Example: rate 0.02
            // with PerRate 0.01 is 2 rows up.
            float tempPositionHeight = 0;
            float tempPriceHeight = 0;

            if (_arrYRate == null)
                return tempPositionHeight;

            float tempRate = drawData[index];
            if (tempRate.Equals(0f))
            {
                for (int i = index - 1; i >= 0; i--)
                {
                    if (!drawData[i].Equals(0f))
                    {
                        tempRate = drawData[i];
                        break;
                    }
                }
            }
            float positionChartCenter = _chartHeight * _countHeight / 2.0f + DataArea.Y;
            if (tempRate.Equals(0.0f))
            {
                tempPositionHeight = positionChartCenter;
            }
            else
            {
                tempPriceHeight = tempRate / PerRate;
                if (tempPriceHeight > _countHeight / 2.0f)
                    tempPriceHeight = _countHeight / 2.0f;
                tempPositionHeight = positionChartCenter - tempPriceHeight * _chartHeight;
            }

            return tempPositionHeight;
        }

        public float GetPositionByData(int index, List<float> dataList)
        {
            // An index outside the list returns the top of the data area. A zero value is replaced
            // by the nearest earlier non-zero one, and stays 0 when all earlier values are zero.
            float tempPositionY = DataArea.Y;
            if (index < 0 || index >= dataList.Count)
                return tempPositionY;

            float tempValue = dataList[index];
            if (tempValue.Equals(0f))
            {
                for (int i = index - 1; i >= 0; i--)
                {
                    tempValue = dataList[i];
                    if (!tempValue.Equals(0f))
                        break;
                }
            }
            tempPositionY = GetPositionByValue(tempValue);
            return tempPositionY;
        }

        /// <summary>
        /// 根据具体数值获得在走势中对应的Y坐标
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public float GetPositionByValue(float value)
        {
            // Linear map from MinValue on the bottom line to MaxValue on the top line. Example:
            // MinValue 1, MaxValue 3, 200 pixels high from y 0; value 2.5 gives 200 - 150 = 50.
            float tempPositionHeight = DataArea.Y;

            float height = _chartHeight * _countHeight;
            float volumeHeight = ((value - MinValue) / ((MaxValue - MinValue) * 1.0f) * height);
            tempPositionHeight = DataArea.Y + _countHeight * _chartHeight - volumeHeight;
            return tempPositionHeight;
        }

        public float GetMaiMaiLiDaoPositionByData(int index, OneMinuteDataRec[] dataList, bool flag)
        {
            // flag selects the buy volume (true) or the sell volume (false). A zero value falls
            // back to the nearest earlier non-zero one. Zero maps to the bottom line and MaxValue
            // to the top.
            float tempPositionHeight = 0;
            float height = _chartHeight * _countHeight;

            float tempValue = flag ? dataList[index].BuyVolume : dataList[index].SellVolume;
            if (tempValue.Equals(0f))
            {
                for (int i = index - 1; i >= 0; i--)
                {
                    tempValue = flag ? dataList[i].BuyVolume : dataList[i].SellVolume;
                    if (!tempValue.Equals(0f))
                        break;
                }
            }

            float volumeHeight = (tempValue / (MaxValue * 1.0f) * height);
            tempPositionHeight = DataArea.Y + _chartHeight * _countHeight - volumeHeight;

            return tempPositionHeight;
        }

        public float GetLineLengthByData(int value)
        {
            // Returns a pixel length for the magnitude of value, measured against MaxValue over
            // half the data height. Example: MaxValue 4000 with a half height of 120 turns -1000
            // into 30.
            float tempPositionHeight = 0;
            float height = _chartHeight * _countHeight / 2.0f;

            tempPositionHeight = ((Math.Abs(value)) / (MaxValue * 1.0f) * height);

            return tempPositionHeight;
        }

        /// <summary>
        /// 根据当前Y坐标绘制相应的Y轴坐标小标
        /// </summary>
        /// <param name="graphics"></param>
        private void DrawValueByPrice(Graphics graphics)
        {
            // Draws only while the container has marking on and the cursor is inside the data
            // area.
            TrendContainer parent = (TrendContainer)ParentControl;
            if (parent == null || !parent.FlagMarkXY || parent.PositionX < DataArea.X || parent.PositionX > DataArea.X + DataArea.Width ||
                    parent.PositionY < DataArea.Y || parent.PositionY > DataArea.Y + DataArea.Height)
                return;

            // "LiangBi" falls through to the formula painter, which interpolates between MinValue
            // and MaxValue.
            if (IndicatorData.IndicatorName == "Price")
            {
                //计算右侧坐标值
                PaintYValuePrice(graphics);
            }
            else if (IndicatorData.IndicatorName == "Vol")
            {
                PaintYValueVolume(graphics);
            }
            else if (IndicatorData.IndicatorName == "NeiWaiPanCha")
            {
                PaintYValueNeiWaiPan(graphics);
            }
            else if (IndicatorData.IndicatorName == "MaiMaiLiDao")
            {
                PaintYValueMaiMaiLiDao(graphics);
            }
            else
            {
                lock (_lockIndicator)
                {
                    PaintYValueIndicator(graphics);
                }
            }
        }

        /// <summary>
        /// 绘制价格Y轴提示
        /// </summary>
        private void PaintYValuePrice(Graphics graphics)
        {
            TrendContainer parent = (TrendContainer)ParentControl;
            if (DataCurrentDay == null || parent == null)
                return;

            // Inverts the price mapping. Above the center the price is (1 + rows * PerRate) *
            // PreClose, below it (1 - rows * PerRate) * PreClose, and at or beyond the edges
            // MaxValue or MinValue. Example: 8 rows of 30 pixels, PerRate 0.02, PreClose 10; a
            // cursor 75 pixels below the top is 1.5 rows up, giving 10.3.
            float tempPrice = 0;                              //右侧Y轴值
            int top = DataArea.Y;                             //Y轴最上坐标
            if (parent.PositionY <= top)
            {
                tempPrice = MaxValue;
            }
            else if (parent.PositionY > top && parent.PositionY <= top + _countHeight / 2.0f * _chartHeight)
            {
                tempPrice =
                    (((top + _countHeight / 2.0f * _chartHeight - parent.PositionY) / _chartHeight * PerRate) + 1.0f) *
                    DataCurrentDay.PreClose;
            }
            else if (parent.PositionY > top + _countHeight / 2.0f * _chartHeight && parent.PositionY < top + _countHeight * _chartHeight)
            {
                tempPrice =
                    (1.0f -
                     ((parent.PositionY - (top + _countHeight / 2.0f * _chartHeight)) / _chartHeight * PerRate)) *
                    DataCurrentDay.PreClose;
            }
            else
            {
                tempPrice = MinValue;
            }

            string mouthDrawRightStr = tempPrice.ToString(parent.PriceFormat);
            RectangleF rec1;
            //picHeight-1 相当于走势图中的坐标向上增加一个单位的偏移量
            //绘制最上方或者最下方的标尺小标记
            if (parent.PositionY <= top + ReticleTool.MarkRecHeight)
            {
                // Near the top, the tag is pinned to the top edge; otherwise it sits just above
                // the cursor line, in the right margin.
                rec1 = new RectangleF(DataArea.X + DataArea.Width, top + 1, parent.SufXWidth, ReticleTool.MarkRecHeight - 1);
            }
            else
            {
                rec1 = new RectangleF(DataArea.X + DataArea.Width, parent.PositionY - ReticleTool.MarkRecHeight + 1, parent.SufXWidth, ReticleTool.MarkRecHeight - 1);
            }
            graphics.DrawString(mouthDrawRightStr, QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorTitleContext, rec1, QuoteDrawService.StringFormat_VCenter_HCenter);
        }

        /// <summary>
        /// 绘制成交量Y轴提示
        /// </summary>
        private void PaintYValueVolume(Graphics graphics)
        {
            TrendContainer parent = (TrendContainer)ParentControl;
            if (DataCurrentDay == null || parent == null)
                return;

            long volume = 0;
            int top = DataArea.Y;                             //Y轴最上坐标
            // Inverts the volume labels: the first row spans _reminder + _distince and later rows
            // _distince each. Example: MaxValue 8000, step 2000, remainder 0, rows of 30 pixels;
            // 45 pixels down gives 8000 - 2000 - 1000 = 5000. Below the data area the value stays
            // 0.
            if (parent.PositionY <= top + _chartHeight)
            {
                volume = Convert.ToInt64(MaxValue -
                                        Convert.ToInt64((_reminder + _distince) * (parent.PositionY - top) / _chartHeight));
            }
            else if (parent.PositionY <= top + _chartHeight * _countHeight)
            {
                volume = Convert.ToInt64(MaxValue - _reminder - _distince -
                                        Convert.ToInt64(_distince * (parent.PositionY - top - _chartHeight) / _chartHeight));
            }

            RectangleF rec1;
            //picHeight-1 相当于走势图中的坐标向上增加一个单位的偏移量
            if (parent.PositionY <= top + ReticleTool.MarkRecHeight)
            {
                rec1 = new RectangleF(DataArea.X + DataArea.Width, top + 1, parent.SufXWidth, ReticleTool.MarkRecHeight - 1);
            }
            else
            {
                rec1 = new RectangleF(DataArea.X + DataArea.Width, parent.PositionY - ReticleTool.MarkRecHeight + 1, parent.SufXWidth, ReticleTool.MarkRecHeight - 1);
            }

            graphics.DrawString(NumberConvert(volume), QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorTitleContext, rec1, QuoteDrawService.StringFormat_VCenter_HCenter);
        }

        /// <summary>
        /// 绘制内外盘差值轴提示 
        /// </summary>
        private void PaintYValueNeiWaiPan(Graphics graphics)
        {
            TrendContainer parent = (TrendContainer)ParentControl;
            if (DataCurrentDay == null || parent == null)
                return;

            string mouthDrawRightStr = "";
            // Center-based: half the grid height maps to MaxValue / 100, and positions below the
            // center get a "-". Example: MaxValue 4000 with a half height of 120; 60 pixels below
            // the center shows "-20".
            if (parent.PositionY >= DataArea.Y + (_countHeight * (_chartHeight / 2.0f)))
            {
                mouthDrawRightStr = "-" + ((MaxValue / 100.0f) * (parent.PositionY - DataArea.Y - _countHeight / 2.0f * _chartHeight) / ((_countHeight / 2.0f) * _chartHeight)).ToString("F0");
            }
            else
            {
                mouthDrawRightStr = ((MaxValue / 100.0f) * (DataArea.Y + _countHeight / 2.0f * _chartHeight - parent.PositionY) / ((_countHeight / 2.0f) * _chartHeight)).ToString("F0");
            }
            RectangleF rec1;
            if (parent.PositionY <= DataArea.Y + ReticleTool.MarkRecHeight)
            {
                rec1 = new RectangleF(DataArea.X + DataArea.Width, DataArea.Y + 1, parent.SufXWidth, ReticleTool.MarkRecHeight - 1);
            }
            else
            {
                rec1 = new RectangleF(DataArea.X + DataArea.Width, parent.PositionY - ReticleTool.MarkRecHeight + 1, parent.SufXWidth, ReticleTool.MarkRecHeight - 1);
            }
            graphics.DrawString(mouthDrawRightStr, QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorTitleContext, rec1, QuoteDrawService.StringFormat_VCenter_HCenter);
        }

        /// <summary>
        /// 绘制指标Y轴小标
        /// </summary>
        private void PaintYValueIndicator(Graphics graphics)
        {
            TrendContainer parent = ParentControl as TrendContainer;
            if (parent == null || DataCurrentDay == null)
                return;

            string mouthDrawRightStr = "0.00";
            // Linear inverse of GetPositionByValue; values at or below 0 are shown as "0.00".
            float tempValue = (MaxValue - MinValue) * (DataArea.Y + _countHeight * _chartHeight - parent.PositionY) / (_countHeight * _chartHeight) + MinValue;
            if (tempValue > 0)
            {
                mouthDrawRightStr = tempValue.ToString("F2");
            }

            RectangleF rec1;
            if (parent.PositionY <= DataArea.Y + ReticleTool.MarkRecHeight)
            {
                rec1 = new RectangleF(DataArea.X + DataArea.Width, DataArea.Y + 1, parent.SufXWidth, ReticleTool.MarkRecHeight - 1);
            }
            else
            {
                rec1 = new RectangleF(DataArea.X + DataArea.Width, parent.PositionY - ReticleTool.MarkRecHeight + 1, parent.SufXWidth, ReticleTool.MarkRecHeight - 1);
            }
            graphics.DrawString(mouthDrawRightStr, QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorTitleContext, rec1, QuoteDrawService.StringFormat_VCenter_HCenter);
        }

        /// <summary>
        /// 绘制买卖力道Y轴小标
        /// </summary>
        private void PaintYValueMaiMaiLiDao(Graphics graphics)
        {
            TrendContainer parent = ParentControl as TrendContainer;
            if (parent == null || DataCurrentDay == null)
                return;

            string mouthDrawRightStr = "0";
            // Scale runs from 0 at the bottom to MaxValue at the top; non-positive values show as
            // "0".
            float tempValue = MaxValue * (DataArea.Y + _countHeight * _chartHeight - parent.PositionY) / (_countHeight * _chartHeight);
            if (tempValue > 0)
            {
                mouthDrawRightStr = tempValue.ToString("F0");
            }

            RectangleF rec1;
            if (parent.PositionY <= DataArea.Y + ReticleTool.MarkRecHeight)
            {
                rec1 = new RectangleF(DataArea.X + DataArea.Width, DataArea.Y + 1, parent.SufXWidth, ReticleTool.MarkRecHeight - 1);
            }
            else
            {
                rec1 = new RectangleF(DataArea.X + DataArea.Width, parent.PositionY - ReticleTool.MarkRecHeight + 1, parent.SufXWidth, ReticleTool.MarkRecHeight - 1);
            }
            graphics.DrawString(mouthDrawRightStr, QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorTitleContext, rec1, QuoteDrawService.StringFormat_VCenter_HCenter);
        }
        #endregion

        /// <summary>
        /// 根据指标序列创建指标绘图对象
        /// </summary>
        /// <param name="dataStru"></param>
        private void CreateDrawObj(QuoteDataStru dataStru)
        {
            // LINE, DOTLINE and STICK share one line drawer. Any other picture type leaves
            // _drawObj as it was.
            switch (dataStru.QuotePicType)
            {
                case PicType.LINE:
                case PicType.DOTLINE:
                case PicType.STICK:
                    _drawObj = new DrawTrendLine();
                    break;
                case PicType.COLORLINE:
                    _drawObj = new Draw3D();
                    break;
                case PicType.MACDLINE:
                    _drawObj = new DrawMACDLine();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 将指标类型字符串片段转换成指标类
        /// </summary>
        /// <param name="typeStr"></param>
        /// <returns></returns>
        public static Indicator GetIndicatorByTypeStr(string typeStr)
        {
            // Splits on '_'. t[0] and t[2], cast to Formulatype, go to the Indicator constructor,
            // and t[1] becomes PicLoc. Example: "ABC_1_0" gives PicLoc 1 and Formulatype 0. Fewer
            // than three parts throw IndexOutOfRangeException, and non-numeric parts throw
            // FormatException.
            string[] t = typeStr.Split('_');
            return new Indicator((Formulatype)Convert.ToInt32(t[2]), t[0]) { PicLoc = (PicLocationType)Convert.ToInt32(t[1]) };
        }

        /// <summary>
        /// 获取指标数据
        /// </summary>
        public void GetQuoteIndexData()
        {
            TrendContainer parent = (TrendContainer)ParentControl;
            if (parent == null || parent.IndicatorKlineList == null || parent.IndicatorKlineList.Count == 0 || IndicatorData == null)
                return;

            // Built-in names have no formula data. The two extra-const indicators are loaded by
            // GetQuoteFinancialIndexData instead.
            if (new List<string>() { "Price", "Vol", "MaiMaiLiDao", "NeiWaiPanCha", "LiangBi", "分时DDX", "分时博弈" }.Contains(IndicatorData.IndicatorName))
                return;

            // The lock is held while QuoteData is cleared and refilled, so paint paths that take
            // the same lock never see a half-filled list.
            lock (_lockIndicator)
            {
                CalculateIndicatorDataByName(IndicatorData);
            }
        }

        /// <summary>
        /// 获取普通公式数据
        /// </summary>
        private void CalculateIndicatorDataByName(Indicator indicator)
        {
            TrendContainer parent = ParentControl as TrendContainer;
            if (parent == null || parent.IndicatorKlineList == null || parent.IndicatorKlineList.Count == 0 || IndicatorData == null)
                return;

            // Clears the old series, runs the formula on the day cycle with forward adjustment,
            // and marshals the native output array. Each output with a non-zero data pointer goes
            // to GetNormalFormulaOutput together with the container's kline count. The native
            // output is freed afterwards.
            indicator.QuoteData.Clear();
            FmFormulaOutput FormulaOutput = new FmFormulaOutput();
            CurrentKLineService.CurrentService.ExecuteFormula((Int32)indicator.Formtype, indicator.Formula.name, Code, KLineCycle.CycleDay, IsDivideRightType.Forward, ref FormulaOutput);
            FM_FORMULA_OUTPUT[] arrFM_FORMULA_OUTPUT = DllImportHelper.ConvertToArray<FM_FORMULA_OUTPUT>(FormulaOutput.fmOutput, FormulaOutput.nOutputCount);
            for (int i = 0; i < arrFM_FORMULA_OUTPUT.Length; i++)
            {
                if (arrFM_FORMULA_OUTPUT[i].normaloutput.ToInt64() != 0)
                {
                    DalsaVexDataCore.GetKlineData.GetNormalFormulaOutput(indicator, arrFM_FORMULA_OUTPUT[i], parent.IndicatorKlineList.Count, i, -1, Market, KLineCycle.CycleDay);
                }
            }
            DllImportHelper.FreeFormulaOutput(ref FormulaOutput);
        }

        public void GetQuoteFinancialIndexData(Indicator indicator)
        {
            TrendContainer parent = ParentControl as TrendContainer;
            if (parent == null || IndicatorData == null)
                return;

            // Only "分时DDX" and "分时博弈" are handled here.
            if (!new List<string>() { "分时DDX", "分时博弈" }.Contains(indicator.IndicatorName))
                return;

            lock (_lockIndicator)
            {
                CalculateFinancialIndicatorDataByName(IndicatorData);
            }
        }

        /// <summary>
        /// 获取财务公式数据
        /// </summary>
        private void CalculateFinancialIndicatorDataByName(Indicator indicator)
        {
            if (indicator.IndicatorName != "分时DDX" && indicator.IndicatorName != "分时博弈")
            {
                return;
            }

            indicator.QuoteData.Clear();
            FmFormulaOutput outPutInfo = new FmFormulaOutput();
            // Unlike ordinary formulas, these run with the market as an extra argument, and every
            // output is read with the shared length nLen.
            CurrentKLineService.CurrentService.ExecuteFormulaWithExtraConst((Int32)indicator.Formtype, indicator.IndicatorName, Code, KLineCycle.CycleDay, (Int32)Market, IsDivideRightType.Forward, ref outPutInfo);
            FM_FORMULA_OUTPUT[] tagFM_FOR_OUT_DESC = DllImportHelper.ConvertToArray<FM_FORMULA_OUTPUT>(outPutInfo.fmOutput, outPutInfo.nOutputCount);
            for (int i = 0; i < tagFM_FOR_OUT_DESC.Length; i++)
            {
                GetDataFromOutPut(indicator, tagFM_FOR_OUT_DESC[i], outPutInfo.nLen, i);
            }
            DllImportHelper.FreeFormulaOutput(ref outPutInfo);
        }

        /// <summary>
        /// 在指标数据中读取各指标的线信息
        /// </summary>
        /// <param name="indicator"></param>
        /// <param name="tempOutput"></param>
        /// <param name="len"></param>
        /// <param name="index"></param>
        private void GetDataFromOutPut(Indicator indicator, FM_FORMULA_OUTPUT tempOutput, int len, int index)
        {
            string name = DllImportHelper.ConvertToString(tempOutput.name);
            // new char[1] holds a single NUL character, so the trim strips NUL padding from the
            // marshalled name.
            String name1 = name.Trim(new char[1]);

            List<float> data = new List<float>(0);
            // Reads len doubles at an 8-byte stride from the native buffer and stores them as
            // floats.
            for (int i = 0; i < len; i++)
            {
                IntPtr ptr = new IntPtr(tempOutput.normaloutput.ToInt64() + 8 * i);
                double a = DllImportHelper.ConvertToStruct<Double>(ptr);
                float tempData = Convert.ToSingle(a);
                data.Add(tempData);
            }

            QuoteDataStru dataStru = new QuoteDataStru();
            dataStru.QuoteName = name1;
            dataStru.QuoteDataList = data;
            dataStru.QuotePicType = GetQuotePicType(tempOutput.dec.linetype);
            // Only an output colour whose ARGB value equals opaque white is replaced by
            // DrawBase.ColorList[index], so that list needs an entry for every output index.
            if (Color.FromArgb((int)tempOutput.dec.clr) != Color.FromArgb(255, 255, 255))
                dataStru.QuoteColor = Color.FromArgb(Convert.ToInt32(tempOutput.dec.clr));
            else
                dataStru.QuoteColor = DrawBase.ColorList[index];

            indicator.QuoteData.Add(dataStru);
        }

        /// <summary>
        /// 内核数据图表类型转换为本地数据图表类型
        /// </summary>
        /// <param name="linetype"></param>
        /// <returns></returns>
        private PicType GetQuotePicType(FORMULA_LINETYPE linetype)
        {
            // Unknown line types map to LINE.
            PicType tempPicType = PicType.LINE;
            if (linetype == FORMULA_LINETYPE.LINETYPE_LINE)
            {
                tempPicType = PicType.LINE;
            }
            if (linetype == FORMULA_LINETYPE.LINETYPE_STICK)
            {
                tempPicType = PicType.STICK;
            }
            if (linetype == FORMULA_LINETYPE.LINETYPE_DOTLINE)
            {
                tempPicType = PicType.DOTLINE;
            }
            if (linetype == FORMULA_LINETYPE.LINETYPE_MACD)
            {
                tempPicType = PicType.MACDLINE;
            }
            if (linetype == FORMULA_LINETYPE.LINETYPE_3D)
            {
                tempPicType = PicType.COLORLINE;
            }
            return tempPicType;
        }

        public override void Dispose()
        {
            // Setting IndicatorData to null runs its setter, whose loaders return at once because
            // the indicator is null.
            base.Dispose();
            IndicatorData = null;

            _arrY = null;
            _arrYRate = null;
            _arrYOpenInterest = null;

            // Clear empties the list and dictionary instances themselves, so any other holder of
            // the same instances sees them emptied as well.
            if (SuperposedRawDatas != null)
            {
                SuperposedRawDatas.Clear();
                SuperposedRawDatas = null;
            }
            if (SuperposedRateDatas != null)
            {
                SuperposedRateDatas.Clear();
                SuperposedRateDatas = null;
            }

            if (NewsDataList != null)
            {
                NewsDataList.Clear();
                NewsDataList = null;
            }

            if (DataNewsPosiX != null)
            {
                DataNewsPosiX.Clear();
                DataNewsPosiX = null;
            }

            if (DataNewsIndex != null)
            {
                DataNewsIndex.Clear();
                DataNewsIndex = null;
            }

            if (_drawObj != null)
            {
                _drawObj.Dispose();
                _drawObj = null;
            }

            //集合竞价按钮释放内存
            if (CallAuctionButtonContainer != null)
            {
                // The button containers are disposed and released. Later paints skip the buttons,
                // since DrawForeground checks these fields for null.
                CallAuctionButtonContainer.Dispose();
                CallAuctionButtonContainer = null;
            }

            //图表关闭按钮释放内存
            if (ChartCloseButtonContainer != null)
            {
                ChartCloseButtonContainer.Dispose();
                ChartCloseButtonContainer = null;
            }
            return;
        }
    }
}
