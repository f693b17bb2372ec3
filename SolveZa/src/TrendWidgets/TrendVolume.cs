/*
 * Draws the volume sub-panel of an intraday trend chart: a grid, one vertical bar per minute and,
 * for IF and CU markets, an open-interest line with a right-hand scale. SetChartRect fixes the row
 * count, row height, top Y and column width. GetYArr then scans the day's data for the volume and
 * open-interest ranges and fills the axis label arrays. DrawBackground paints from these shared
 * fields, so layout and axis must be computed first. A call-auction strip TempCallAuction columns
 * wide, read from the parent TrendContainer, sits left of the session and is drawn from
 * PreMintDatas.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

using System.Windows.Forms;
using SolveZa.Service;
using LorreNor;

namespace SolveZa.TrendWidgets
{
    /// <summary>
    /// 分时图副图控件
    /// </summary>
    public class TrendVolume: TrendChartBase
    {
        //属性定义区........................................................




        private int IntialYVolume;              //分时当前日成交量开始绘图为止

        /// <summary>
        /// Number of grid rows, chosen by GetRowsCountAndRowsHeigth.
        /// </summary>
        private int CountTurnOverHeight;        //成交量图形部分高度
        /// <summary>
        /// Pixel height of one grid row; the grid spans CountTurnOverHeight of these below
        /// IntialYVolume.
        /// </summary>
        private float TurnOverChartHeight;      //成交量图形高度
        /// <summary>
        /// Largest converted volume across the minute data, and the pre-auction data when the strip
        /// is shown; 0 stops bars and labels.
        /// </summary>
        private long MaxVolume;                 //最大成交量
        /// <summary>
        /// MaxVolume / CountTurnOverHeight in integer division; every row but the top covers this
        /// much volume.
        /// </summary>
        private long Distince;                  //坐标间最小刻度
        /// <summary>
        /// What the division leaves over; the top row covers Distince + Reminder, e.g. MaxVolume
        /// 1003 over 4 rows gives Distince 250 and Reminder 3.
        /// </summary>
        private long Reminder;
        /// <summary>
        /// Highest open interest seen among the shown minutes, including the pre-auction minutes.
        /// </summary>
        private long MaxOpenInterest;       //最大持仓量
        /// <summary>
        /// Lowest non-zero open interest seen; plotted on the bottom line.
        /// </summary>
        private long MinOpenInterest;       //最小持仓量
        /// <summary>
        /// (Max - Min) / rows, forced to at least 1 so the scaling never divides by zero.
        /// </summary>
        private long DistinceOpenInterest;  //持仓量坐标间最小刻度
        private long ReminderOpenInterest;
        //成交量图形的坐标
        private long[] ArrYMark;                //volume轴的坐标
        /// <summary>
        /// Right-hand labels, built like ArrYMark but from the open-interest range.
        /// </summary>
        private long[] ArrYOpenInterest;        //OpennInterest轴的坐标


        private int _preYVolumeHeight;

        /// <summary>
        /// Gap in pixels between the top of ClientRectangle and the grid.
        /// </summary>
        public int PreYVolumeHeight   //图像距离父图顶端间隔
        {
            get { return _preYVolumeHeight; }
            set { _preYVolumeHeight = value; }
        }

        private int _sufYVolumeHeight;
        /// <summary>
        /// Gap in pixels left below the grid inside ClientRectangle.
        /// </summary>
        public int SufYVolumeHeight   //图像距离父图底端间隔
        {
            get { return _sufYVolumeHeight; }
            set { _sufYVolumeHeight = value; }
        }
        public TrendVolume()
        {
            this.PreYVolumeHeight = 0;
            this.SufYVolumeHeight = 0;
        }
        public override void DrawBackground(Graphics graphics)
        {
            // Base background first, then the grid and data, then the left and right labels drawn
            // over them.
            base.DrawBackground(graphics);

            TrendContainer Parent = (TrendContainer)this.ParentControl;
            GenerateTurnOverOfCurrent(graphics);
            PaintYMark(graphics);
        }
        /// <summary>
        /// Recomputes only the layout; GetYArr relies on CountTurnOverHeight and must run after it.
        /// </summary>
        public override void SetChartRect()
        {
            GetRowsCountAndRowsHeigth();
        }
        private void GenerateTurnOverOfCurrent(Graphics g)
        {
            TrendContainer ContainerForXCount = this.ParentControl as TrendContainer;
            if (null == ContainerForXCount)
                return;

            // Width of the call-auction strip in columns; 0 means no strip and skips every strip
            // step below.
            float f = ContainerForXCount.TempCallAuction;

            MarketTime marketTime = TimeUtilities.GetMarketTime(this.Code);
            bool IsCallAuction = TimeUtilities.IsCallAuction(this.Code, this.Dc.GetTradeDate(this.Code), Dc.ServerDate, marketTime.LastTradeTime);
            MarketType marketType = this.Dc.GetMarketType(this.Code);
            float XPos = ClientRectangle.X + this.PreXWidth;

            float xVolume = XPos;
            // With a strip present, its background is filled and its left border drawn over the
            // full grid height.
            if (!f.Equals(0))
            {
                g.FillRectangle(QuoteDrawService.BruMultiTrendBgColor, xVolume, IntialYVolume,
                f * ChartWidth, TurnOverChartHeight * CountTurnOverHeight);

                g.DrawLine(QuoteDrawService.PenTrendFrame, xVolume, IntialYVolume,
                    xVolume, IntialYVolume + TurnOverChartHeight * CountTurnOverHeight);
            }

            // Separator after the strip, then the right border after all session columns when
            // SufTimeCount is non-zero.
            if (!PreTimeCount.Equals(0))
                g.DrawLine(QuoteDrawService.PenTrendFrame, xVolume + f * ChartWidth, IntialYVolume,
                    xVolume + f * ChartWidth, IntialYVolume + TurnOverChartHeight * CountTurnOverHeight);
            if (!SufTimeCount.Equals(0))
                g.DrawLine(QuoteDrawService.PenTrendFrame, xVolume + (f + CountWidth + PreTimeCount + SufTimeCount) * ChartWidth, IntialYVolume,
                    xVolume + (f + CountWidth + PreTimeCount + SufTimeCount) * ChartWidth, IntialYVolume + TurnOverChartHeight * CountTurnOverHeight);

            // Session grid lines start after the pre-time columns and the strip.
            xVolume = XPos + (PreTimeCount + f) * ChartWidth;

            // CountWidth + 1 lines cover both ends; GOLD and GVC draw solid lines only at the
            // first, middle and last, e.g. CountWidth 8 gives solid at i = 1, 5 and 9, while other
            // markets alternate solid on odd i and dashed on even i.
            for (int i = 1; i <= CountWidth + 1; i++)       //画中间竖直的线
            {
                if (marketType == MarketType.GOLD || marketType == MarketType.GVC) //贵金属分时副图只在首、中、尾画实线，其余画虚线
                {
                    if (i == 1 || i == CountWidth + 1 || i == 1 + CountWidth / 2)
                        g.DrawLine(QuoteDrawService.PenTrendFrame, xVolume, IntialYVolume, xVolume, IntialYVolume + TurnOverChartHeight * CountTurnOverHeight);
                    else
                        g.DrawLine(QuoteDrawService.PenTrendFrameDash, xVolume, IntialYVolume, xVolume, IntialYVolume + TurnOverChartHeight * CountTurnOverHeight);
                }
                else
                {
                    if ((i % 2) == 1)
                        g.DrawLine(QuoteDrawService.PenTrendFrame, xVolume, IntialYVolume, xVolume, IntialYVolume + TurnOverChartHeight * CountTurnOverHeight);
                    else
                        g.DrawLine(QuoteDrawService.PenTrendFrameDash, xVolume, IntialYVolume, xVolume, IntialYVolume + TurnOverChartHeight * CountTurnOverHeight);
                }

                xVolume += ChartWidth;
            }

            // CountTurnOverHeight + 1 horizontal lines, from the top of the grid to its bottom.
            float yVolume = IntialYVolume;                    //画X轴坐标线
            for (int j = 1; j <= CountTurnOverHeight + 1; j++)
            {
                g.DrawLine(QuoteDrawService.PenTrendFrame, XPos, yVolume, XPos + ChartWidth * (CountWidth + f + PreTimeCount + SufTimeCount), yVolume);
                yVolume += TurnOverChartHeight;
            }
            // The grid stays but no data is drawn when there is no data, or during the call
            // auction while the data's date equals the trade date.
            if (null == DataCurrentDay || (IsCallAuction && DataCurrentDay.Date == this.Dc.GetTradeDate(this.Code)))
            {
                return;
            }

            DrawTurnOverAccordingCurrentData(g, XPos);

            if (this.Market == MarketType.IF || this.Market == MarketType.CU)
                DrawOpenInterest(g, XPos);
        }
        /// <summary>
        /// 绘画成交量
        /// </summary>
        private void DrawTurnOverAccordingCurrentData(Graphics g, float intialXDayCurrent)
        {
            // Draws each minute as a vertical line from the grid bottom up to a height scaled from
            // its converted volume; returns early when MaxVolume is 0, since the scale would
            // divide by zero.
            TrendContainer ContainerForXCount = this.ParentControl as TrendContainer;
            if (null == DataCurrentDay || MaxVolume == 0 || null == ContainerForXCount)
                return;

            float f = ContainerForXCount.TempCallAuction;

            for (long j = 0; j <= LastPointIndex; j++)         //根据每点的值计算坐标（求出Y坐标）
            {
                // X is the minute's fraction of the day, j / (DataCountOneDay - 1), across all
                // session columns, shifted past the strip, e.g. DataCountOneDay 241 puts j = 120
                // at the session's midpoint.
                PointF p2 = new PointF((float)(j * 1.0 / (DataCountOneDay - 1) * ChartWidth * (CountWidth + PreTimeCount + SufTimeCount) + intialXDayCurrent + f * ChartWidth),
                    IntialYVolume + CountTurnOverHeight * TurnOverChartHeight);
                float pointY;
                // Zero volume stays on the bottom line; volumes inside the top row scale by
                // Distince + Reminder, others by Distince, e.g. max 1003, Distince 250, Reminder
                // 3, row height 20, volume 500 gives 20 + 20 × 250 / 250 = 40, the 500 label's
                // line.
                if (DrawTools.ConvertVolForTrendHand(DataCurrentDay.MintDatas[j].Volume, ContainerForXCount.Market) == 0)
                {
                    pointY = IntialYVolume + CountTurnOverHeight * TurnOverChartHeight;
                }
                else if (DrawTools.ConvertVolForTrendHand(DataCurrentDay.MintDatas[j].Volume, ContainerForXCount.Market) > MaxVolume - Distince - Reminder)
                {
                    pointY = IntialYVolume + TurnOverChartHeight * (MaxVolume - DrawTools.ConvertVolForTrendHand(DataCurrentDay.MintDatas[j].Volume, ContainerForXCount.Market)) / (Distince + Reminder);
                }
                else
                {
                    pointY = IntialYVolume + TurnOverChartHeight + TurnOverChartHeight * (MaxVolume - Distince - Reminder - DrawTools.ConvertVolForTrendHand(DataCurrentDay.MintDatas[j].Volume, ContainerForXCount.Market)) / Distince;
                }
                PointF p1 = new PointF((float)(j * 1.0 / (DataCountOneDay - 1) * ChartWidth * (CountWidth + PreTimeCount + SufTimeCount) + intialXDayCurrent + f * ChartWidth),
                       pointY);
                // An exception while drawing one bar is caught and ignored, so the remaining bars
                // are still drawn.
                try
                {
                    g.DrawLine(QuoteDrawService.PenVolume, p2, p1);
                }
                catch (Exception)
                {
                }
            }
            if (f.Equals(0))
                return;

            for (long j = 0; j <= LastPointIndexCallAuction; j++)         //根据每点的值计算坐标（求出Y坐标）
            {
                // Auction minutes spread over the strip by j / PreMintDatas.Length, starting at
                // the grid's left edge.
                PointF p2 = new PointF((float)(j * 1.0 / DataCurrentDay.PreMintDatas.Length * ChartWidth * f + intialXDayCurrent),
                   (IntialYVolume + CountTurnOverHeight * TurnOverChartHeight));
                float pointY;
                if (DrawTools.ConvertVolForTrendHand(DataCurrentDay.PreMintDatas[j].Volume, ContainerForXCount.Market) == 0)
                {
                    pointY = IntialYVolume + CountTurnOverHeight * TurnOverChartHeight;
                }
                else if (DrawTools.ConvertVolForTrendHand(DataCurrentDay.PreMintDatas[j].Volume, ContainerForXCount.Market) > MaxVolume - Distince - Reminder)
                {
                    pointY = IntialYVolume + TurnOverChartHeight * (MaxVolume - DrawTools.ConvertVolForTrendHand(DataCurrentDay.PreMintDatas[j].Volume, ContainerForXCount.Market)) / (Distince + Reminder);
                }
                else
                {
                    pointY = IntialYVolume + TurnOverChartHeight + TurnOverChartHeight * (MaxVolume - Distince - Reminder - DrawTools.ConvertVolForTrendHand(DataCurrentDay.PreMintDatas[j].Volume, ContainerForXCount.Market)) / Distince;
                }
                PointF p1 = new PointF((float)(j * 1.0 / DataCurrentDay.PreMintDatas.Length * ChartWidth * f + intialXDayCurrent),
                      pointY);
                g.DrawLine(QuoteDrawService.PenVolume, p2, p1);
            }
        }

        /// <summary>
        /// Draws the open interest as one polyline per period, scaled between MinOpenInterest at
        /// the bottom and MaxOpenInterest at the top.
        /// </summary>
        private void DrawOpenInterest(Graphics g, float intialXDayCurrent)
        {
            TrendContainer ContainerForXCount = this.ParentControl as TrendContainer;
            if (null == DataCurrentDay || MaxOpenInterest == 0 || null == ContainerForXCount)
                return;

            float f = ContainerForXCount.TempCallAuction;

            // One point per minute up to LastPointIndex, in minute order.
            PointF[] pointsAfCallAuction = new PointF[this.LastPointIndex + 1];

            for (long j = 0; j <= LastPointIndex; j++)         //根据每点的值计算坐标（求出Y坐标）
            {
                PointF point = new PointF();
                point.X = (float)(j * 1.0 / (DataCountOneDay - 1) * ChartWidth * (CountWidth + PreTimeCount + SufTimeCount) + intialXDayCurrent + f * ChartWidth);
                // Zero readings take the nearest earlier non-zero value, so the line does not drop
                // to the baseline.
                long value = GetOpenInterestValue(Convert.ToInt32(j), DataCurrentDay.MintDatas);
                // Same three-way scaling as volume, with the range measured from MinOpenInterest,
                // e.g. Max 1100, Min 1000, 4 rows gives Distince 25, and value 1050 lands at 2 row
                // heights, on the 1050 label.
                if (value == MinOpenInterest)
                {
                    point.Y = IntialYVolume + CountTurnOverHeight * TurnOverChartHeight;
                }
                else if (value > MaxOpenInterest - DistinceOpenInterest - ReminderOpenInterest)
                {
                    point.Y = IntialYVolume + TurnOverChartHeight * (MaxOpenInterest - value) / (DistinceOpenInterest + ReminderOpenInterest);
                }
                else
                {
                    point.Y = IntialYVolume + TurnOverChartHeight + TurnOverChartHeight * (MaxOpenInterest - DistinceOpenInterest - ReminderOpenInterest - value) / DistinceOpenInterest;
                }
                pointsAfCallAuction[j] = point;


            }
            // DrawLines needs at least two points.
            if (pointsAfCallAuction.Length > 1)
                g.DrawLines(QuoteDrawService.PenSame, pointsAfCallAuction);

            if (f.Equals(0))
                return;

            PointF[] pointsCallAuction = new PointF[DataCurrentDay.PreMintDatas.Length];

            for (long j = 0; j <= LastPointIndexCallAuction; j++)         //根据每点的值计算坐标（求出Y坐标）
            {
                PointF point = new PointF();
                point.X = (float)(j * 1.0 / DataCurrentDay.PreMintDatas.Length * ChartWidth * f + intialXDayCurrent);
                long value = GetOpenInterestValue(Convert.ToInt32(j), DataCurrentDay.PreMintDatas);

                if (value == MinOpenInterest)
                {
                    point.Y = IntialYVolume + CountTurnOverHeight * TurnOverChartHeight;
                }
                else if (value > MaxOpenInterest - DistinceOpenInterest - ReminderOpenInterest)
                {
                    point.Y = IntialYVolume + TurnOverChartHeight * (MaxOpenInterest - value) / (DistinceOpenInterest + ReminderOpenInterest);
                }
                else
                {
                    point.Y = IntialYVolume + TurnOverChartHeight + TurnOverChartHeight * (MaxOpenInterest - DistinceOpenInterest - ReminderOpenInterest - value) / DistinceOpenInterest;
                }
                pointsCallAuction[j] = point;
            };
            // Drawn as a polyline when LastPointIndexCallAuction exceeds 1, otherwise as a
            // zero-length line at the first point.
            if (LastPointIndexCallAuction > 1)
                g.DrawLines(QuoteDrawService.PenSame, pointsCallAuction);
            else
                g.DrawLine(QuoteDrawService.PenSame, pointsCallAuction[0], pointsCallAuction[0]);

            // Once the auction data is complete and the session has a point, the last auction
            // point is joined to the first session point so the line runs on.
            if (LastPointIndexCallAuction == DataCurrentDay.PreMintDatas.Length - 1 && LastPointIndex >= 0)
                g.DrawLine(QuoteDrawService.PenSame, pointsCallAuction[LastPointIndexCallAuction], pointsAfCallAuction[0]);
        }

        public override bool GetRowsCountAndRowsHeigth()
        {
            // An empty rectangle leaves every layout field unchanged and returns false.
            if (ClientRectangle.Height < 1 || ClientRectangle.Width < 1)
                return false;
            IntialYVolume = ClientRectangle.Y + PreYVolumeHeight;

            // Grid height is the client height less 1 pixel and the top and bottom gaps.
            float FrameHeight = this.ClientRectangle.Height - 1 - PreYVolumeHeight - SufYVolumeHeight;

            TrendContainer ContainerForXCount = this.ParentControl as TrendContainer;
            float f = 0;
            if (null != ContainerForXCount)
            {
                f = ContainerForXCount.TempCallAuction;
            }
            // One column's width, e.g. width 500 with 50-pixel side margins, CountWidth 8, no pre
            // or post time and no strip gives 400 / 8 = 50.
            ChartWidth = (float)((ClientRectangle.Width - PreXWidth - SufXWidth) * 1.0 / (CountWidth + PreTimeCount + SufTimeCount + f));

            CountTurnOverHeight = 0;
            float retainnum = -1;
            int RetainHeight = 0;
            //循环寻找合适的纵坐标数目
            for (int i = MinCountHeight; i <= MaxCountHeight; i++)
            {
                if (FrameHeight / i >= MinPerHieght && FrameHeight / i <= MaxPerHeight)
                {
                    CountTurnOverHeight = i;
                    break;
                }
                // The first count tried seeds the fallback, which afterwards moves to whichever
                // count has its row height closest to either bound.
                if (0 == RetainHeight)
                {
                    retainnum = System.Math.Abs(FrameHeight / i - MinPerHieght);
                    RetainHeight = i;
                }
                if (System.Math.Abs(FrameHeight / i - MinPerHieght) < retainnum)
                {
                    retainnum = System.Math.Abs(FrameHeight / i - MinPerHieght);
                    RetainHeight = i;
                }
                if (System.Math.Abs(FrameHeight / i - MaxPerHeight) < retainnum)
                {
                    retainnum = System.Math.Abs(FrameHeight / i - MaxPerHeight);
                    RetainHeight = i;
                }
            }
            // No count met both bounds, so the closest one is used.
            if (0 == CountTurnOverHeight && 0 != RetainHeight)
            {
                CountTurnOverHeight = RetainHeight;
            }

            TurnOverChartHeight = FrameHeight / CountTurnOverHeight;
            return true;
        }

        /// <summary>
        /// 计算分时图副图的Y轴
        /// </summary>
        public override void GetYArr()
        {
            // The left axis is cleared first, so it stays null when there is no data or no parent
            // TrendContainer.
            ArrYMark = null;
            TrendContainer ContainerForXCount = this.ParentControl as TrendContainer;
            if (null == DataCurrentDay || null == ContainerForXCount)
                return;

            MaxVolume = 0;

            // The whole MintDatas array is scanned, not only up to LastPointIndex.
            for (int i = 0; i < DataCurrentDay.MintDatas.Length; i++)
            {
                if (DrawTools.ConvertVolForTrendHand(DataCurrentDay.MintDatas[i].Volume, ContainerForXCount.Market) > MaxVolume)
                    MaxVolume = DrawTools.ConvertVolForTrendHand(DataCurrentDay.MintDatas[i].Volume, ContainerForXCount.Market);
            }
            float f = ContainerForXCount.TempCallAuction;
            if (!f.Equals(0))
            {
                for (int i = 0; i < DataCurrentDay.PreMintDatas.Length; i++)
                {
                    if (DrawTools.ConvertVolForTrendHand(DataCurrentDay.PreMintDatas[i].Volume, ContainerForXCount.Market) > MaxVolume)
                        MaxVolume = DrawTools.ConvertVolForTrendHand(DataCurrentDay.PreMintDatas[i].Volume, ContainerForXCount.Market);
                }
            }

            ArrYMark = new long[CountTurnOverHeight];
            // Labels run from MaxVolume down, e.g. MaxVolume 1003 over 4 rows gives 1003, 750,
            // 500, 250, with the extra 3 in the top row.
            Distince = MaxVolume / CountTurnOverHeight;
            Reminder = MaxVolume - Distince * CountTurnOverHeight;

            for (int i = 0; i < CountTurnOverHeight; i++)
            {
                if (i == 0)
                    ArrYMark[i] = Convert.ToInt64(MaxVolume);
                else
                    ArrYMark[i] = Convert.ToInt64(MaxVolume - Reminder - i * Distince);
            }
            // The side margins only grow, to fit the top and widest label plus 3 pixels.
            int strWidth = TextRenderer.MeasureText(NumberConvert(ArrYMark[0]), QuoteFontManager.CurrentQuoteFont.FontArial9).Width + 3;
            if (strWidth > this.PreXWidth)
                this.PreXWidth = strWidth;
            if (strWidth > this.SufXWidth)
                this.SufXWidth = strWidth;

            ArrYOpenInterest = null;
            // Open interest is scaled only for IF and CU markets; elsewhere ArrYOpenInterest stays
            // null and no right scale is drawn.
            if (this.Market != MarketType.IF && this.Market != MarketType.CU || null == DataCurrentDay)
                return;

            MaxOpenInterest = 0;
            MinOpenInterest = 0;
            for (int i = 0; i <= this.LastPointIndex; i++)
            {
                // The first record seeds the minimum, and later non-zero readings lower it; zero
                // readings never become the minimum.
                if (i == 0 && DataCurrentDay.MintDatas[i] is OneMinuteIFDataRec)
                    MinOpenInterest = ((OneMinuteIFDataRec)DataCurrentDay.MintDatas[i]).OpenInterest;
                if (DataCurrentDay.MintDatas[i] is OneMinuteIFDataRec && ((OneMinuteIFDataRec)DataCurrentDay.MintDatas[i]).OpenInterest > MaxOpenInterest)
                    MaxOpenInterest = ((OneMinuteIFDataRec)DataCurrentDay.MintDatas[i]).OpenInterest;
                if (DataCurrentDay.MintDatas[i] is OneMinuteIFDataRec && (((OneMinuteIFDataRec)DataCurrentDay.MintDatas[i]).OpenInterest < MinOpenInterest || MinOpenInterest == 0)
                    && ((OneMinuteIFDataRec)DataCurrentDay.MintDatas[i]).OpenInterest != 0)
                    MinOpenInterest = ((OneMinuteIFDataRec)DataCurrentDay.MintDatas[i]).OpenInterest;
            }
            // Auction minutes also count toward the range, up to LastPointIndexCallAuction.
            for (int i = 0; i <= this.LastPointIndexCallAuction; i++)
            {
                if (DataCurrentDay.PreMintDatas[i] is OneMinuteIFDataRec && ((OneMinuteIFDataRec)DataCurrentDay.PreMintDatas[i]).OpenInterest > MaxOpenInterest)
                    MaxOpenInterest = ((OneMinuteIFDataRec)DataCurrentDay.PreMintDatas[i]).OpenInterest;
                if (DataCurrentDay.PreMintDatas[i] is OneMinuteIFDataRec && (((OneMinuteIFDataRec)DataCurrentDay.PreMintDatas[i]).OpenInterest < MinOpenInterest || MinOpenInterest == 0)
                    && ((OneMinuteIFDataRec)DataCurrentDay.PreMintDatas[i]).OpenInterest != 0)
                    MinOpenInterest = ((OneMinuteIFDataRec)DataCurrentDay.PreMintDatas[i]).OpenInterest;
            }
            // With no non-zero open interest, no right-hand axis is built.
            if (MaxOpenInterest == 0)
                return;

            ArrYOpenInterest = new long[CountTurnOverHeight];
            // Example: Max 1103, Min 1000 over 4 rows gives Distince 25 and Reminder 3, so the
            // labels read 1103, 1075, 1050 and 1025.
            DistinceOpenInterest = (MaxOpenInterest - MinOpenInterest) / CountTurnOverHeight;
            if (DistinceOpenInterest == 0)
                DistinceOpenInterest = 1;
            ReminderOpenInterest = (MaxOpenInterest - MinOpenInterest) - DistinceOpenInterest * CountTurnOverHeight;

            for (int i = 0; i < CountTurnOverHeight; i++)
            {
                if (i == 0)
                    ArrYOpenInterest[i] = MaxOpenInterest;
                else
                    ArrYOpenInterest[i] = MaxOpenInterest - ReminderOpenInterest - i * DistinceOpenInterest;
            }
        }

        public void PaintYMark(Graphics g)
        {
            TrendContainer ContainerForXCount = this.ParentControl as TrendContainer;
            if (null == DataCurrentDay || 0 == MaxVolume || null == ContainerForXCount)
                return;

            float f = ContainerForXCount.TempCallAuction;

            // Labels start 5 pixels above each grid line so the centred text sits about on it.
            float y = IntialYVolume - 5;
            // The guard stops indexing past the array if the row count grew after GetYArr ran.
            if (ArrYMark != null && CountTurnOverHeight <= ArrYMark.Length)
            {
                for (int i = 0; i < CountTurnOverHeight; i++)
                {
                    RectangleF rectValue = new RectangleF(ClientRectangle.X, y,
                        PreXWidth, QuoteFontManager.CurrentQuoteFont.FontArial10.Height);
                    g.DrawString(NumberConvert(ArrYMark[i]), QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorKlineTrendCor,
                        rectValue, QuoteDrawService.StringFormat_VCenter_HRight);

                
                    y += TurnOverChartHeight;
                }
            }

            if (ArrYMark != null)
            {
                if (this.Market == MarketType.IF || this.Market == MarketType.CU)
                {
                    if (ArrYOpenInterest != null && CountTurnOverHeight <= ArrYOpenInterest.Length)
                    {
                        y = IntialYVolume - 5;
                        for (int i = 0; i < CountTurnOverHeight; i++)
                        {
                            // Right labels start just past the last column and are left-aligned,
                            // so they sit in the right margin.
                            RectangleF rectValue = new RectangleF(ClientRectangle.X + this.PreXWidth + (CountWidth + PreTimeCount + SufTimeCount + f) * ChartWidth, y,
                                SufXWidth, QuoteFontManager.CurrentQuoteFont.FontArial10.Height);
                            g.DrawString(NumberConvert(ArrYOpenInterest[i]), QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorKlineTrendCor,
                                rectValue, QuoteDrawService.StringFormat_VCenter_HLeft);
         

                            y += TurnOverChartHeight;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 绘制鼠标位置处，成交量左侧数值
        /// </summary>
        /// <param name="g">画图面</param>
        /// <param name="positionY">所求点位Y</param>
        public void PaintYValueVolume(Graphics g, float positionY, float rectangleHeight)
        {
            // Turns a mouse Y back into a volume: the top row scales by Reminder + Distince and
            // lower rows by Distince, e.g. max 1003, Distince 250, Reminder 3, row height 20, y 40
            // below the top gives 1003 - 3 - 250 - 250 = 500; points below the grid leave 0.
            TrendContainer ContainerForXCount = this.ParentControl as TrendContainer;
            if (null == ContainerForXCount)
                return;

            long YValue = 0;
            int retainY = 0;
            retainY = ClientRectangle.Y + PreYVolumeHeight;
            if (positionY <= retainY + TurnOverChartHeight)
            {
                YValue = Convert.ToInt64(MaxVolume - Convert.ToInt32((Reminder + Distince) * (positionY - retainY) / TurnOverChartHeight));
            }
            else if (positionY <= retainY + CountTurnOverHeight * TurnOverChartHeight)
            {
                YValue = Convert.ToInt64(MaxVolume - Reminder - Distince - Convert.ToInt32(Distince * (positionY - retainY - TurnOverChartHeight) / TurnOverChartHeight));
            }
            // The label box ends at positionY and lies in the right margin, SufXWidth wide.
            RectangleF drawRect = new RectangleF(ClientRectangle.X + ClientRectangle.Width - this.SufXWidth, positionY - rectangleHeight + 1,
                SufXWidth, rectangleHeight - 1);
        
            g.DrawString(NumberConvert(YValue), QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorTitleContext,
                drawRect, QuoteDrawService.StringFormat_VCenter_HCenter);
        }
        //获取持仓量数据，为0时取之前最近的非0值
        private long GetOpenInterestValue(int index, OneMinuteDataRec[] data)
        {
            // Every record is read as OneMinuteIFDataRec; a non-zero value, or MaxOpenInterest 0,
            // returns at once, otherwise the loop walks back to the nearest earlier non-zero
            // reading and leaves 0 if there is none.
            long value = ((OneMinuteIFDataRec)data[index]).OpenInterest;
            if (data.Length == 0 || MaxOpenInterest == 0 || 0 != value)
                return value;

            for (int i = index - 1; i >= 0; i--)
            {
                if (((OneMinuteIFDataRec)data[i]).OpenInterest != 0)
                {
                    value = ((OneMinuteIFDataRec)data[i]).OpenInterest;
                    break;
                }
            }
            return value;
        }
    }
}
