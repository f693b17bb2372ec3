/*
 * Shows the most recent ticks for one code as rows of time, price and volume. AddSubscribePacket
 * asks for as many ticks as there are visible rows. It asks again whenever the panel grows taller
 * than it has been before. When a reply arrives, the handler records how many ticks it held and
 * repaints, so those rows get a dark highlight. It then starts a one-shot timer that clears the
 * highlight and repaints once more. DrawBackground takes the newest ticks from Dc and passes them
 * to DrawData, which compares each price with the previous close and with the row above.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using LorreNor;
using SolveZa.Base;
using SolveZa.Service;
using SolveZa.Controls;
using DalsaVexDataIO;

namespace SolveZa.InfoPanel
{
    class TickDetailSingle : InfoPanelChartBase
    {
        System.Timers.Timer _refreshTimer;  //+ 特意设置了一个时间变化事件，不然在集合竟价阶段进入逐笔看得不到服务器返回的信息，强制刷新。

        #region Property
        bool _isDrawing;

        /// <summary>
        /// Set from the size of the last reply's tick list and cleared to 0 by the timer, so only
        /// the freshest rows stay highlighted.
        /// </summary>
        int _newDataCount;      //增加新进数据的数量

        /// <summary>
        /// Tallest height seen so far; only growth beyond it triggers a new request, and shrinking
        /// never does.
        /// </summary>
        int _preHeight;

        public override string ChartName
        {
            get { return @"tickdetailsingle"; }
        }

        private int NewDataCount { get => _newDataCount; set => _newDataCount = value; }

        private float ColumeWidth
        {
            get
            {
                return ContentRectangle.Width;
            }
        }

        #endregion

        #region Initialize

        public TickDetailSingle()
            : base(false)
        {
            // One-shot timer of 1200 ms: AutoReset is false, so each Start leads to at most one
            // Elapsed call.
            _refreshTimer = new System.Timers.Timer(1200);
            _refreshTimer.AutoReset = false;
            _refreshTimer.Elapsed += new System.Timers.ElapsedEventHandler(RefreshTimerElapsed);
        }
        #endregion

        #region Override Methods

        /// <summary>
        /// Only the listed markets show the header row; every other market draws its ticks without
        /// one.
        /// </summary>
        protected override void OnMarketChanged()
        {
            switch (this.Market)
            {
                case MarketType.ShangZhengQiQuanXianHuo:
                case MarketType.ShangZhengZhiShu:
                case MarketType.ShenzhengQiQuanXianHuo:
                case MarketType.ShangZhengXiangXiQingKuang:
                case MarketType.ShangZhengXiangXiFenshi:
                case MarketType.ShenzhengXiangXiQingKuang:
                case MarketType.ShenzhengXiangXiFenshi:
                case MarketType.ShenzhengZhiShu:
                case MarketType.ZhengZhouQiQuan:
                case MarketType.ZhengZhouXiangXiQingKuang:
                case MarketType.ZhengZhouFenshi:
                case MarketType.DaLianKaiGuoDian:
                    HasHead = true;
                    break;
                default:
                    HasHead = false;
                    break;
            }
            base.OnMarketChanged();
        }
        /*
         * 切换事件或者更改K线数量时会更改窗体大小，由于逐笔？服务器返回的最大记录有限，
         * 当这个控件的大小大到他需要的记录数量时就会出现了没法取得丢失记录的现象。
         */
        protected override void OnSizeChanged(EventArgs e)
        {
            // A taller panel has more visible rows than the last request asked for, so a fresh
            // request is sent to get enough records to fill it.
            if (ParentControl is CtrlCommon && (ParentControl as CtrlCommon).IsInstanceCreated)
            {
                if (Height > _preHeight)
                {
                    _preHeight = Height;
                    var dps = this.AddSubscribePacket();
                    Cm.Request(dps);
                }
            }
            base.OnSizeChanged(e);
        }

        /// <summary>
        /// Runs on a timer thread, not the UI thread. It clears the highlight count and redraws
        /// once through Invoke. It also clears _isDrawing, so a later Elapsed does nothing until
        /// StartTimer sets it again.
        /// </summary>
        void RefreshTimerElapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            if (Active && _isDrawing)
            {
                NewDataCount = 0;
                if (this.ThreadSafeCheck && ParentControl is CtrlCommon)
                {
                    this._isDrawing = false;
                    QuoteControlBase.SafeDrawChart safeDraw = new QuoteControlBase.SafeDrawChart((ParentControl as CtrlCommon).InvalidateRegion);
                    ParentControl.Invoke(safeDraw, this);
                }
            }
        }

        /// <summary>
        /// _isDrawing must be set before Start, because RefreshTimerElapsed ignores the tick while
        /// it is false.
        /// </summary>
        public override void StartTimer()
        {
            this._isDrawing = true;
            if (_refreshTimer != null)
            {
                _refreshTimer.Start();
            }
        }

        /// <summary>
        /// Clearing _isDrawing also suppresses an Elapsed call that is already pending.
        /// </summary>
        public override void StopTimer()
        {
            this._isDrawing = false;
            if (_refreshTimer != null)
            {
                _refreshTimer.Stop();
            }
        }

        public override List<DataPacket> AddSubscribePacket()
        {
            // Returns null when there is no code or no visible row, since a request for zero ticks
            // serves no purpose.
            if (Code == 0 || VisibleRowCount == 0) return null;
            var rdp = new ReqTickDataPacket() { Code = this.Code, Num = VisibleRowCount };

            CurrentMsgId = rdp.MsgId;

            return new List<DataPacket>(1) { rdp };
        }

        public override void CancelSubscribeData()
        {
            // The timer is stopped first so that no refresh fires after the subscription is
            // dropped.
            StopTimer();
            base.CancelSubscribeData();
        }

        public override void Cm_DoCMReceiveData(object sender, EmQTCP.CMRecvDataEventArgs e)
        {
            if (e.DataPacket is ResTickDataPacket && ((e.DataPacket as ResTickDataPacket).TickData.Code == Code) && ThreadSafeCheck && ParentControl is CtrlCommon)
            {
                // Every tick in this reply counts as new, so DrawData highlights the same number
                // of rows at the bottom.
                this.NewDataCount = (e.DataPacket as ResTickDataPacket).TickData.TickDatasList.Count;
                QuoteControlBase.SafeDrawChart safeDraw = new QuoteControlBase.SafeDrawChart((ParentControl as CtrlCommon).InvalidateRegion);
                ParentControl.Invoke(safeDraw, this);
                // Starting the timer here is what later clears the highlight, about 1.2 s after
                // the reply arrived.
                StartTimer();
            }
        }
        #region Draw Method

        public override void DrawBackground(Graphics graphics)
        {
            try
            {
                graphics.FillRectangle(QuoteDrawService.BrushColorBackGround, ClientRectangle);
                if (HasHead)
                {
                    DrawHead(graphics, "逐笔明细");
                }
                if (Code != 0)
                {
                    // Dc holds the tick list for the code; a null list just leaves the background
                    // and header drawn.
                    List<OneTickDataRec> tds = Dc.GetTickData(Code);
                    if (tds != null)
                    {
                        // Only the newest rows that fit are drawn: with 50 ticks and 20 rows,
                        // GetRange(30, 20) passes ticks 30 to 49.
                        if (tds.Count > VisibleDataRowCount)
                        {
                            DrawData(graphics, tds.GetRange(tds.Count - VisibleDataRowCount, VisibleDataRowCount));
                        }
                        else
                        {
                            DrawData(graphics, tds);
                        }
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        private void DrawData(Graphics graphics, List<OneTickDataRec> todrawData)
        {
            int currHour = 0, currMinute = 0, currSecond = 0;
            int tmpCount = 1;
            RectangleF rectangleF;
            int tdCount = todrawData.Count;
            // PreClose is scaled by 1000 to match the integer Price, which is displayed as Price /
            // 1000f.
            int preclose = Convert.ToInt32(Dc.GetFieldDataSingle(Code, FieldIndex.PreClose) * 1000);
            for (int i = 0; i < tdCount; i++)
            {
                //draw background
                rectangleF = new RectangleF(ContentRectangle.X, ContentRectangle.Y + i * RowHeight, ColumeWidth, RowHeight);
                // Marks the last NewDataCount rows as new: with 20 rows and NewDataCount 3, rows
                // 17 to 19 get the dark blue fill.
                if (i >= todrawData.Count - NewDataCount)
                {
                    graphics.FillRectangle(QuoteDrawService.BrushDarkBlueBackground, rectangleF);
                }

                //draw data
                int hour = todrawData[i].Time / 10000;
                // Time is read as HHMMSS: 93015 gives hour 9, then minute (93015 - 90000) / 100 =
                // 30, and second 15.
                int minute = (todrawData[i].Time - hour * 10000) / 100;
                int second = todrawData[i].Time - hour * 10000 - minute * 100;

                // A tick in the same second as the row above shows a running count (2, 3, ...) in
                // a 56-pixel box instead of repeating the time.
                if (hour == currHour && minute == currMinute && second == currSecond)
                {
                    ++tmpCount;
                    DrawTools.DrawNumber(graphics, tmpCount.ToString(), QuoteDrawService.BrushColorVolumn.Color, new RectangleF(rectangleF.X, rectangleF.Y, 56, rectangleF.Height), QuoteDrawService.StringFormat_VCenter_HRight);
                }
                else
                {
                    // A new second restarts the count at 1 and becomes the reference for the
                    // following rows.
                    tmpCount = 1;
                    currHour = hour;
                    currMinute = minute;
                    currSecond = second;

                    DrawTools.DrawNumber(graphics, string.Format("{0}:{1}:{2}", hour.ToString("00"), minute.ToString("00"), second.ToString("00")), QuoteDrawService.BrushColorSame.Color, rectangleF, QuoteDrawService.StringFormat_VCenter_HLeft);
                }

                //draw price and volume
                rectangleF = new RectangleF(ContentRectangle.X, ContentRectangle.Y + i * RowHeight, (ColumeWidth * 0.5f) + 32, RowHeight);
                // The price column spans half the width plus 32 px, right-aligned. It is red,
                // plain or green against the previous close, and the arrow is drawn just past its
                // right edge.
                DrawTools.DrawNumber(graphics, (todrawData[i].Price / 1000f).ToString("0.00"), todrawData[i].Price > preclose ? QuoteDrawService.BrushColorUp.Color : todrawData[i].Price == preclose ? QuoteDrawService.BrushColorSame.Color : QuoteDrawService.BrushColorDown.Color, rectangleF, QuoteDrawService.StringFormat_VCenter_HRight);

                // The first row has no row above it, so it never gets an up or down arrow.
                if (i - 1 >= 0)
                {
                    //draw price up and down
                    graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor;
                    // The arrow images are drawn with nearest-neighbour and half-pixel offset;
                    // both settings are put back to Bilinear and Default afterwards.
                    graphics.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.Half;
                    if (todrawData[i].Price > todrawData[i - 1].Price)
                    {
                        graphics.DrawImage(Dc.PriceUpImg,
                            new RectangleF(rectangleF.X + rectangleF.Width + 3, rectangleF.Y + 4,
                                Dc.PriceUpImg.Width, Dc.PriceUpImg.Height));
                    }
                    else if (todrawData[i].Price < todrawData[i - 1].Price)
                    {
                        graphics.DrawImage(Dc.PriceDownImg,
                            new RectangleF(rectangleF.X + rectangleF.Width + 3, rectangleF.Y + 4,
                                Dc.PriceDownImg.Width, Dc.PriceDownImg.Height));
                    }
                    graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.Bilinear;
                    graphics.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.Default;
                }

                // Rows with Flag 4 get no volume. Otherwise Flag 1 uses the down colour and every
                // other flag the up colour.
                if (todrawData[i].Flag != 4)
                {
                    rectangleF = new RectangleF(Convert.ToSingle(ContentRectangle.X + ColumeWidth * 0.5), ContentRectangle.Y + i * RowHeight, ColumeWidth * 0.5f, RowHeight);
                    // Volume is shown in hundreds. When Volume is an integer, an exact multiple
                    // prints whole (300 gives 3) and any other value gets two decimals (250 gives
                    // 2.50).
                    DrawTools.DrawNumber(graphics, todrawData[i].Volume / 100f == todrawData[i].Volume / 100 ? (todrawData[i].Volume / 100).ToString() : (todrawData[i].Volume / 100f).ToString("F2"),
                        todrawData[i].Flag == 1 ? QuoteDrawService.BrushColorDown.Color : QuoteDrawService.BrushColorUp.Color, rectangleF, QuoteDrawService.StringFormat_VCenter_HRight);
                }
            }
        }

        #endregion

        #endregion

        public override void OnMouseDoubleClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // A double click inside a CtrlQuoteStock switches the current view to the "zhubideal"
            // chart.
            if (ParentControl is CtrlQuoteStock)
            {
                (ParentControl as CtrlQuoteStock).CurrentControlBaseChangedStockId(@"zhubideal", null);
            }
        }

        public override void Dispose()
        {
            if (_refreshTimer != null)
            {
                // The timer is set to null after disposal, so the null checks in StartTimer and
                // StopTimer skip it from then on.
                _refreshTimer.Dispose();
                _refreshTimer = null;
            }
            base.Dispose();
        }
    }
}
