/*
 * Shows a scrolling list of order-detail records for the current Code, one row per record, with a
 * time, buy/sell mark, price with an up/down arrow, and volume. Data arrives through
 * Cm_DoCMReceiveData or OnCodeChanged, both of which reload _data from Dc and call
 * ResetVscrollCount to jump to the last page. A receipt also records how many rows came in, so
 * DrawData can shade them. It then starts a one-shot timer, which later clears that count and
 * repaints on the UI thread. Scrolling only moves _currentIndex and repaints.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Timers;
using System.Windows.Forms;
using LorreNor;
using DalsaVexDataIO;
using SolveZa.Base;
using SolveZa.Service;
using SolveZa.CommonControls;
using SolveZa.InfoPanel;
using EmQTCP;

namespace SolveZa.InfoPanel
{
    /// <summary>
    /// Paints every row inside DrawBackground and embeds a VScrollContainer as a child chart, whose
    /// position selects the first visible record.
    /// </summary>
    internal class OrderDetailSingle : InfoPanelChartBase
    {
        private VScrollContainer _vScroll;
        /// <summary>
        /// One-shot timer of 1200 ms that clears the new-row shading. Disposed and set to null in
        /// Dispose, which is why StartTimer and StopTimer check it for null.
        /// </summary>
        private System.Timers.Timer _refreshTimer;
        /// <summary>
        /// Set by StartTimer and cleared by StopTimer or by the first timer tick. It makes a
        /// pending tick do nothing once the timer has been stopped.
        /// </summary>
        private bool _isDrawing;
        #region 刷新定时器相关
        /// <summary>
        /// Runs on a timer thread, not the UI thread. It paints only through ParentControl.Invoke,
        /// and only when the parent is a CtrlCommon.
        /// </summary>
        private void RefreshTimerElapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            if (Active && _isDrawing)
            {
                //计算下一次刷新前需要标记的数量
                NewDataCount = 0;
                if (ThreadSafeCheck && (ParentControl is CtrlCommon))
                {
                    // Cleared before the repaint so that a later tick does nothing until
                    // StartTimer runs again after the next data packet.
                    _isDrawing = false;
                    QuoteControlBase.SafeDrawChart invalidate = new QuoteControlBase.SafeDrawChart((ParentControl as CtrlCommon).InvalidateRegion);
                    ParentControl.Invoke(invalidate, new object[] { this });
                }
            }
        }
        #endregion
        /// <summary>
        /// Number of rows at the end of _data that DrawData shades as newly arrived. For example,
        /// with 50 records and a value of 3, rows 47 to 49 are shaded.
        /// </summary>
        private int _newDataCount;
        /// <summary>
        /// 新添加的数量
        /// </summary>
        public int NewDataCount
        {
            get { return _newDataCount; }
            set { _newDataCount = value; }
        }
        /// <summary>
        /// Index in _data of the first visible row. It is set by scrolling and by
        /// ResetVscrollCount.
        /// </summary>
        private int _currentIndex;

        #region 数据接收事件处理函数
        /// <summary>
        /// Ignores packets of other types and order-detail packets for other codes. The shaded
        /// count comes from the packet, but the rows drawn come from the full list held in Dc.
        /// </summary>
        public override void Cm_DoCMReceiveData(object sender, CMRecvDataEventArgs e)
        {
            if (e.DataPacket is ResOrderDetailDataPacket)
            {
                if ((e.DataPacket as ResOrderDetailDataPacket).OrderDetailData.Code == Code)
                {
                    if (ThreadSafeCheck && (ParentControl is CtrlCommon))
                    {
                        NewDataCount = (e.DataPacket as ResOrderDetailDataPacket).OrderDetailData.OrderDetailList.Count;
                        _data = Dc.GetOrderDetailData(Code);
                        // Must run after _data is replaced, because it takes the record count from
                        // _data and pins the view to the newest rows.
                        ResetVscrollCount();
                        QuoteControlBase.SafeDrawChart invalidate = new QuoteControlBase.SafeDrawChart((ParentControl as CtrlCommon).InvalidateRegion);
                        ParentControl.Invoke(invalidate, new object[] { this });
                        // Restarts the 1200 ms countdown, after which RefreshTimerElapsed clears
                        // the shading.
                        StartTimer();
                    }
                }
            }
        }
        #endregion

        public OrderDetailSingle()
            :
            base(false)
        {
            // AutoReset is false, so each StartTimer gives exactly one Elapsed call.
            _refreshTimer = new System.Timers.Timer(1200);
            _refreshTimer.AutoReset = false;
            _refreshTimer.Elapsed += new ElapsedEventHandler(RefreshTimerElapsed);
            _vScroll = new VScrollContainer();
            _vScroll.PositionChanged += new VScrollContainer.PositionChangedHandle(VScrollPositionChanged);
            // Adding the scrollbar to Charts makes it part of this chart's child set, and its
            // PositionChanged event drives _currentIndex.
            Charts.Add(_vScroll);
            _data = new List<OneOrderDetailDataRec>(0);
        }
        /// <summary>
        /// Record count last handed to the scrollbar by ResetVscrollCount.
        /// </summary>
        int _totalRecords;
        /// <summary>
        /// Records are drawn in list order starting at _currentIndex. The list is replaced, not
        /// edited, on new data or a code change.
        /// </summary>
        List<OneOrderDetailDataRec> _data;

        private void VScrollPositionChanged(int pos)
        {
            _currentIndex = pos;
            InvalidateRegion(this);
        }

        #region 定时器相关
        public override void StartTimer()
        {
            _isDrawing = true;
            if (_refreshTimer != null)
            {
                _refreshTimer.Start();
            }
        }

        public override void StopTimer()
        {
            _isDrawing = false;
            if (_refreshTimer != null)
            {
                _refreshTimer.Stop();
            }
        }
        #endregion

        #region 绘制相关
        public override string ChartName
        {
            get
            {
                return "orderdetail";
            }
        }

        public override int LayoutMinHeight
        {
            get
            {
                // Reserves room for 13 rows.
                return RowHeight * 13;
            }
        }

        private float ColumeWidth
        {
            // Row width, leaving 10 px for the 9 px scrollbar strip on the right.
            get { return ContentRectangle.Width - 10; }
        }

        #endregion

        #region 协议相关
        /// <summary>
        /// Returns null when Code is 0, so there is no subscription for an unset code. Otherwise it
        /// stores the request's MsgId in CurrentMsgId.
        /// </summary>
        public override List<DataPacket> AddSubscribePacket()
        {
            if (Code == 0)
                return null;
            ReqOrderDetailDataPacket packet = new ReqOrderDetailDataPacket();
            packet.Code = Code;
            List<DataPacket> r = new List<DataPacket>();
            r.Add(packet);
            CurrentMsgId = packet.MsgId;
            return r;
        }

        public override void SubscribeData()
        {
            Cm.Request(AddSubscribePacket());
        }
        #endregion

        protected override void OnCodeChanged()
        {
            base.OnCodeChanged();
            _data = Dc.GetOrderDetailData(Code);

            ResetVscrollCount();
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            // Places the scrollbar as a 9 px wide strip along the right edge, 1 px below the top
            // border. The visible row count may change with size, so the scroll range is reset
            // next.
            _vScroll.ClientRectangle = new Rectangle(ClientRectangle.X + ClientRectangle.Width - 9, ClientRectangle.Y + 1, 9, ClientRectangle.Height - 1);
            ResetVscrollCount();
            InvalidateRegion(this);
        }

        public override void DrawBackground(Graphics graphics)
        {
            graphics.FillRectangle(QuoteDrawService.BrushColorBackGround, ClientRectangle);
            graphics.DrawLine(QuoteDrawService.PenQuoteBorderColor, ClientRectangle.X, ClientRectangle.Y, ClientRectangle.X + ClientRectangle.Width, ClientRectangle.Y);
            // Rows are painted before the scrollbar so the scrollbar stays on top of the last
            // column.
            DrawData(graphics, _data);
            _vScroll.DrawBackground(graphics);
        }

        /// <summary>
        /// Draws at most VisibleDataRowCount rows starting at _currentIndex, and stops at the end
        /// of the list. Each record's Time is packed as HHMMSS. For example, 93005 gives hour 9,
        /// minute 30 and second 5, shown as "09:30:05".
        /// </summary>
        private void DrawData(Graphics graphics, List<OneOrderDetailDataRec> todrawData)
        {
            if (todrawData == null)
            {
                return;
            }
            int lastHour = 0;
            int lastMinute = 0;
            int lastMsm = 0;
            int count=1;
          
            RectangleF rect;
            int num = todrawData.Count;
            // The prior close field is multiplied by 1000 so it can be compared directly with
            // record prices, which are divided by 1000 for display.
            int presetprice = Dc.GetFieldDataInt32(Code, FieldIndex.ZuoShou) * 1000;

            for (int i = 0; i < VisibleDataRowCount; i++)
            {
                if (i + _currentIndex >= num)
                {
                    return;
                }
                //背景
                rect = new RectangleF(ContentRectangle.X, ContentRectangle.Y + i * RowHeight, ColumeWidth, RowHeight);
                if (i + _currentIndex >= todrawData.Count - NewDataCount)
                {
                    graphics.FillRectangle(QuoteDrawService.BrushDarkBlueBackground, rect);
                }

                int hour = todrawData[i + _currentIndex].Time / 10000;
                int minute = (todrawData[i + _currentIndex].Time - hour * 10000) / 100;
                int msm = todrawData[i + _currentIndex].Time - hour * 10000 - minute * 100;

                // When a row has the same timestamp as the row above, it shows a running counter
                // in a 56 px right-aligned box instead of the time. Three rows at 93005 show
                // "09:30:05", "2" and "3".
                if (hour == lastHour && minute == lastMinute && msm == lastMsm)
                {
                    count++;
                    DrawTools.DrawNumber(graphics, count.ToString(), QuoteDrawService.BrushColorVolumn.Color,
                        new RectangleF(rect.X, rect.Y, 56, rect.Height), QuoteDrawService.StringFormat_VCenter_HRight);
                }
                else
                {
                    count = 1;
                    lastHour = hour;
                    lastMinute = minute;
                    lastMsm = msm;
                    DrawTools.DrawNumber(graphics, String.Format("{0}:{1}:{2}",
                        hour.ToString("00"), minute.ToString("00"), msm.ToString("00")), QuoteDrawService.BrushColorSame.Color, rect, QuoteDrawService.StringFormat_VCenter_HLeft);
                }
              
                // Flag 1 draws "卖" in the down color. Any other value draws "买" in the up color.
                DrawTools.DrawChineseAndNumber(graphics, todrawData[i + _currentIndex].Flag == 1 ? "卖" : "买",
                    todrawData[i + _currentIndex].Flag == 1 ? QuoteDrawService.BrushColorDown : QuoteDrawService.BrushColorUp,QuoteFontManager.CurrentQuoteFont.Font12,  rect, QuoteDrawService.StringFormat_VCenter_HRight);

                //成交价
                rect = new RectangleF(ContentRectangle.X, ContentRectangle.Y + i * RowHeight, ColumeWidth * 0.5f + 14, RowHeight);
                // The price is colored up, same or down by comparing it with the scaled prior
                // close. For example, 10500 against a prior close of 10.20 (10200) shows "10.50"
                // in the up color.
                DrawTools.DrawNumber(graphics, (todrawData[i + _currentIndex].Price / 1000f).ToString("0.00"),
                    todrawData[i + _currentIndex].Price > presetprice ? QuoteDrawService.BrushColorUp.Color : todrawData[i + _currentIndex].Price == presetprice ? QuoteDrawService.BrushColorSame.Color : QuoteDrawService.BrushColorDown.Color,
                    rect, QuoteDrawService.StringFormat_VCenter_HRight);
                  
                //标记上升下降图片
                if (i - 1 >= 0)
                {
                    graphics.InterpolationMode = InterpolationMode.NearestNeighbor;
                    graphics.PixelOffsetMode = PixelOffsetMode.Half;
                    // Compares only with the previous list record that is on screen, so the first
                    // visible row never gets an arrow. The arrow is drawn 2 px to the right of the
                    // price column.
                    if (todrawData[i + _currentIndex].Price > todrawData[i + _currentIndex - 1].Price)
                    {
                        graphics.DrawImage(Dc.PriceUpImg, new RectangleF(rect.X + rect.Width+2,
                            rect.Y + 4, Dc.PriceUpImg.Width, Dc.PriceUpImg.Height));
                    }
                    else if (todrawData[i + _currentIndex].Price < todrawData[i + _currentIndex - 1].Price)
                    {
                        graphics.DrawImage(Dc.PriceDownImg, new RectangleF(rect.X + rect.Width+2,
                            rect.Y + 4, Dc.PriceDownImg.Width, Dc.PriceDownImg.Height));
                    }
                    // Restores the interpolation and pixel-offset settings changed just above for
                    // the arrow images.
                    graphics.InterpolationMode = InterpolationMode.Bilinear;
                    graphics.PixelOffsetMode = PixelOffsetMode.Default;
                }


                //成交量
                rect = new RectangleF(ContentRectangle.X + ColumeWidth * 0.5f, ContentRectangle.Y + i * RowHeight, ColumeWidth * 0.5f - 20, RowHeight);
               
                // Volume is divided by 100. Whole results print without decimals and others with
                // two places. For example, 12300 shows "123" and 12345 shows "123.45".
                DrawTools.DrawNumber(graphics, (todrawData[i + _currentIndex].Volume/100f) == (todrawData[i + _currentIndex].Volume/100)?
                    (todrawData[i + _currentIndex].Volume/100).ToString() : (todrawData[i + _currentIndex].Volume/100f).ToString("F2"),
                    todrawData[i + _currentIndex].Flag == 1 ? QuoteDrawService.BrushColorDown.Color : QuoteDrawService.BrushColorUp.Color,
                    rect, QuoteDrawService.StringFormat_VCenter_HRight);
            }
        }

        public override bool OnMouseWheel(object sender, MouseEventArgs e)
        {
            return _vScroll.OnMouseWheel(sender, e);
        }

        /// <summary>
        /// Gives the scrollbar the visible row count and the total, then scrolls to the last page.
        /// With 50 records and 12 visible rows, _currentIndex becomes 38. With 8 records it becomes
        /// 0. When _data is null, the range is set to one page.
        /// </summary>
        public void ResetVscrollCount()
        {
            if(_data == null)
            {
                _vScroll.SetScrollData(VisibleDataRowCount, VisibleDataRowCount);
                return;
            }
            _totalRecords = _data.Count;
            _vScroll.SetScrollData(VisibleDataRowCount, _totalRecords);
            if (_totalRecords > VisibleDataRowCount)
            {
                _currentIndex = _totalRecords - VisibleDataRowCount;
                _vScroll.SetPostion(_totalRecords - VisibleDataRowCount);
            }
            else
            {
                _currentIndex = 0;
                _vScroll.SetPostion(0);
            }
        }

        public override void Dispose()
        {
            if (_refreshTimer != null)
            {
                // Disposed before base.Dispose, and set to null so later StartTimer and StopTimer
                // calls skip it.
                _refreshTimer.Dispose();
                _refreshTimer = null;
            }

            base.Dispose();
        }
    }
}
