/*
 * Shows a 3x3 grid of ranking panels for the stocks of one block, each panel listing the top rows
 * of the block sorted by one field. QM_NewCustBlockComplexRank owns nine QM_ComplexRankItem
 * charts. SetBlockId asks Dc for the block's codes, and ReceiveCodes either redraws empty panels
 * or calls RequestData, which cancels the previous subscription and sends a new packet. When the
 * finished response with the current message id arrives, BindRankData refills every panel from
 * Dc's sorted code lists and the parent redraws; a 5-second timer repeats that refill while
 * started. Keys and mouse move a selection (current panel plus row index) that DrawForeground
 * underlines, and _DataLocker keeps BindRankData and DrawBackground from running over each other.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using SolveZa.Base;
using SolveZa.ReportForm;
using SolveZa.Service;
using DalsaVexDataCore;
using LorreNor;
using EmQTCP;

namespace SolveZa.QuoteMain
{
    /// <summary>
    /// One panel of the grid: a title band of RowHeight followed by up to RankSize rows taken from
    /// the front of RankData. The RankType setter derives the field, column name and sort direction
    /// that BindRankData uses to fill it.
    /// </summary>
    class QM_ComplexRankItem : QuoteChartBase
    {
        /// <summary>
        /// These three fields after this one are written only by the RankType setter; a RankType
        /// outside its nine cases leaves all of them unchanged.
        /// </summary>
        private RankType _RankType;
        private FieldIndex _RankFieldIndex;
        private string _RankColumn;
        private SortMode _SortMode;

        public string RankTitle;
        /// <summary>
        /// Rows actually drawn, set by the owner's OnSizeChanged; RankData may hold more (up to the
        /// owner's limit of 15), but only the first RankSize are painted or hit-tested.
        /// </summary>
        public int RankSize;
        public int RowHeight;
        /// <summary>
        /// Passed to ReadFieldInfo.GetFieldInfo for each drawn row to obtain the brush that colors
        /// the rank value.
        /// </summary>
        public string FormatType;
        /// <summary>
        /// Rows in ranked order, cleared and refilled by the owner's BindRankData under its lock.
        /// </summary>
        public List<QM_ComplexRankData> RankData;

        /// <summary>
        /// Paired types share field and column and differ only in direction: RiseRate and FallRate
        /// both rank DifferRange, one Up and one Down, and Weibi and NegativeWeibi do the same with
        /// Weibi.
        /// </summary>
        public RankType RankType
        {
            get
            {
                return _RankType;
            }
            set
            {
                _RankType = value;
                switch (_RankType)
                {
                    case RankType.RiseRate:
                        this._RankFieldIndex = FieldIndex.DifferRange;
                        this._RankColumn = "DifferRange";
                        this._SortMode = SortMode.Up;
                        break;
                    case RankType.FallRate:
                        this._RankFieldIndex = FieldIndex.DifferRange;
                        this._RankColumn = "DifferRange";
                        this._SortMode = SortMode.Down;
                        break;
                    case RankType.Delta:
                        this._RankFieldIndex = FieldIndex.Delta;
                        this._RankColumn = "Delta";
                        this._SortMode = SortMode.Up;
                        break;
                    case RankType.RiseRate5Minute:
                        this._RankFieldIndex = FieldIndex.DifferRange5Mint;
                        this._RankColumn = "DifferRange5Mint";
                        this._SortMode = SortMode.Up;
                        break;
                    case RankType.FallRate5Minute:
                        this._RankFieldIndex = FieldIndex.DifferRange5Mint;
                        this._RankColumn = "DifferRange5Mint";
                        this._SortMode = SortMode.Down;
                        break;
                    case RankType.VolumeRatio:
                        this._RankFieldIndex = FieldIndex.VolumeRatio;
                        this._RankColumn = "VolumeRatio";
                        this._SortMode = SortMode.Up;
                        break;
                    case RankType.Weibi:
                        this._RankFieldIndex = FieldIndex.Weibi;
                        this._RankColumn = "Weibi";
                        this._SortMode = SortMode.Up;
                        break;
                    case RankType.NegativeWeibi:
                        this._RankFieldIndex = FieldIndex.Weibi;
                        this._RankColumn = "Weibi";
                        this._SortMode = SortMode.Down;
                        break;
                    case RankType.Amount:
                        this._RankFieldIndex = FieldIndex.Amount;
                        this._RankColumn = "Amount";
                        this._SortMode = SortMode.Up;
                        break;
                }
            }
        }

        public string RankColumn
        {
            get
            {
                return this._RankColumn;
            }
        }

        /// <summary>
        /// RankFieldIndex and SortMode go to Dc.GetQuoteCodeList to get the sorted codes, while
        /// RankColumn names the field read for the right-hand value of each row.
        /// </summary>
        public FieldIndex RankFieldIndex
        {
            get
            {
                return this._RankFieldIndex;
            }
        }

        public SortMode SortMode
        {
            get
            {
                return this._SortMode;
            }
        }

        /// <summary>
        /// Assigning RankType through the property rather than the field is what fills the derived
        /// field, column and sort mode. RankData starts empty, so drawing and GetCode never meet a
        /// null list.
        /// </summary>
        public QM_ComplexRankItem(string rankTitle, LorreNor.RankType rankType, int rowHeight, string formatType)
        {
            this.RankTitle = rankTitle;
            this.RankType = rankType;
            this.RowHeight = rowHeight;
            this.FormatType = formatType;
            this.RankData = new List<QM_ComplexRankData>(0);
        }

        /// <summary>
        /// Returns 0 for any index outside RankData, including -1 for no selection; the Enter
        /// handler treats 0 as nothing to open.
        /// </summary>
        public int GetCode(int index)
        {
            if (index >= 0 && index < RankData.Count)
            {
                return this.RankData[index].Code;
            }
            return 0;
        }

        /// <summary>
        /// Draws the border, a separator RowHeight below the top, the centered title in that band,
        /// and then the rows.
        /// </summary>
        public override void DrawBackground(Graphics graphics)
        {
            using (Pen pen = new Pen(Color.FromArgb(60, 60, 60)))
            {
                graphics.DrawRectangle(pen, this.ClientRectangle);
                graphics.DrawLine(pen, ClientRectangle.X, ClientRectangle.Y + RowHeight, ClientRectangle.Right, ClientRectangle.Y + RowHeight);
            }

            {
                //绘制标题
                Rectangle rectTitle = new Rectangle(ClientRectangle.X, ClientRectangle.Y + 2, ClientRectangle.Width, RowHeight);
                graphics.DrawString(this.RankTitle, QuoteFontManager.CurrentQuoteFont.Font12, QuoteDrawService.BrushZHTitleColor,
                    rectTitle, QuoteDrawService.StringFormat_VCenter_HCenter);
                // Rows are drawn after the title, starting one RowHeight below the panel top.
                DrawItem(graphics);
            }
        }

        /// <summary>
        /// Nothing is drawn here; the owner draws the selection line through DrawCurrentLine on the
        /// current panel only.
        /// </summary>
        public override void DrawForeground(System.Drawing.Graphics graphics)
        {

        }

        /// <summary>
        /// Underlines row rowIndex of this panel; -1 means no selection, and an empty RankData
        /// draws nothing.
        /// </summary>
        public void DrawCurrentLine(Graphics graphics, int rowIndex)
        {
            if (rowIndex == -1 || this.RankData == null || this.RankData.Count == 0)
            {
                return;
            }
            System.Drawing.Drawing2D.GraphicsState state = graphics.Save();
            try
            {
                // DrawRectangle paints up to Right and Bottom inclusive, so the clip is one pixel
                // wider and taller to keep the line inside the same area the border used.
                graphics.SetClip(new Rectangle(ClientRectangle.X, ClientRectangle.Y, ClientRectangle.Width + 1, ClientRectangle.Height + 1));
                #region 当前条

                // Row rowIndex spans (rowIndex + 1) to (rowIndex + 2) row heights below the top,
                // so the line sits 2 pixels above its bottom; with RowHeight 20 and rowIndex 0 it
                // lands at 38, under the first data row that spans 20 to 40.
                int itemY = (rowIndex + 2) * RowHeight - 2;

                graphics.DrawLine(QuoteDrawService.PenSelectedOrangeColor,
                    this.ClientRectangle.X + 2,
                    this.ClientRectangle.Y + itemY,
                    this.ClientRectangle.Right - 2,
                    this.ClientRectangle.Y + itemY);

                #endregion
            }
            catch (Exception ex)
            {
                // Errors are only logged; the finally block still restores the saved clip and
                // state.
                LogUtilities.LogMessage(ex.Message);
            }
            finally
            {
                graphics.Restore(state);
            }
        }

        /// <summary>
        /// Splits each row into four quarter-width columns: code, name, latest price and the ranked
        /// value.
        /// </summary>
        private void DrawItem(Graphics graphics)
        {
            Rectangle rect = ClientRectangle;
            // The Y set here is a placeholder; each row overwrites it below.
            rect = new Rectangle(rect.X, 0, this.ClientRectangle.Width, this.RowHeight);
            // Stops at whichever is smaller, the visible RankSize or the rows held, so a short
            // block simply leaves the rest of the panel blank.
            for (int i = 0; i < this.RankSize && i < this.RankData.Count; i++)
            {
                // Row i starts (i + 1) rows below the top; with RowHeight 20, row 2 begins 60
                // pixels down, under the title band and two rows.
                rect.Y = this.ClientRectangle.Y + this.RowHeight + i * this.RowHeight;
                int code = this.RankData[i].Code;

                // Colors for code, name and price come from GetBrush with fixed field indexes,
                // whatever this panel ranks by.
                Color codeColor = DrawTools.GetBrush(code, FieldIndex.Industry).Color;
                Color nameColor = DrawTools.GetBrush(code, FieldIndex.IndustrySignalBlock).Color;
                Color NewPriceColor = DrawTools.GetBrush(code, FieldIndex.ChengJiaoJinE).Color;
                // This brush is the starting color for the rank value; a successful GetFieldInfo
                // call replaces it with the brush it returns.
                SolidBrush brush = DrawTools.GetBrush(code, this._RankFieldIndex);


                string formatColumn = string.Empty;
                try
                {
                    ReadFieldInfo.GetFieldInfo(code, FormatType, out formatColumn, out brush);
                }
                catch (Exception)
                {
                    formatColumn = "Error";
                }
                #region
                //代码
                Rectangle codeRect = new Rectangle(rect.X + 10, rect.Y, rect.Width / 4, rect.Height);
                DrawTools.DrawNumber(graphics, this.RankData[i].StockCode, codeColor, codeRect, QuoteDrawService.StringFormat_VCenter_HLeft);

                //名称
                Rectangle textRect = new Rectangle(rect.X + rect.Width / 4 + 10, rect.Y, rect.Width / 4, rect.Height);
                // Names longer than six characters are cut to their first six to fit the
                // quarter-width column.
                string stockName = RankData[i].StockName.Length <= 6 ? RankData[i].StockName : RankData[i].StockName.Substring(0, 6);
                DrawTools.DrawSongFontText(graphics, stockName, nameColor, textRect, QuoteDrawService.StringFormat_VCenter_HLeft,
                    QuoteFontManager.CurrentQuoteFont.Font10);

                //最新价
                Rectangle priceRect = new Rectangle(rect.X + rect.Width / 2 - 10, rect.Y, rect.Width / 4, rect.Height);
                DrawTools.DrawNumber(graphics, this.RankData[i].NowPrice, NewPriceColor, priceRect, QuoteDrawService.StringFormat_VCenter_HRight);

                //滚动的数，根据四项排行，有不同的表现形式


                Rectangle rankRect = new Rectangle(rect.X + rect.Width * 3 / 4 - 10, rect.Y, rect.Width / 4, rect.Height);

                // The value shown is the string read from the panel's RankColumn during
                // BindRankData.
                DrawTools.DrawChineseAndNumber(graphics, RankData[i].RankData, brush, QuoteFontManager.CurrentQuoteFont.Font10, rankRect, QuoteDrawService.StringFormat_VCenter_HRight);
                #endregion
            }
        }

    }


    /// <summary>
    /// Common base for the complex rank controls; callers choose the block through SetBlockId.
    /// </summary>
    abstract class QM_NewComplexRank : QuoteControlBase
    {
        public abstract void SetBlockId(string blockID);
    }


    class QM_NewCustBlockComplexRank : QM_NewComplexRank
    {
        /// <summary>
        /// Indexed [row, column]: the first index picks the vertical position and the second the
        /// horizontal one, as OnSizeChanged lays them out.
        /// </summary>
        private QM_ComplexRankItem[,] _ComplexRank;
        /// <summary>
        /// The selection is this panel plus _CurrentRankDataIndex; an index of -1 means no row is
        /// selected.
        /// </summary>
        private QM_ComplexRankItem _CurrentRank;
        private int _CurrentRankDataIndex;
        /// <summary>
        /// Evaluated once when the control is created, so the row height follows the font current
        /// at that moment.
        /// </summary>
        private int _RankRowHeight = Convert.ToInt32(QuoteFontManager.CurrentQuoteFont.SzChsFont10B.Height) + 4;
        /// <summary>
        /// Maximum rows BindRankData stores per panel, whatever the visible RankSize is.
        /// </summary>
        private int _RankMaxSize = 15;
        private int _RankSize;

        /// <summary>
        /// Compared case-insensitively in SetBlockId but exactly in ReceiveCodes.
        /// </summary>
        private string _BlockID = string.Empty;

        //板块成分股
        List<int> _BlockElements;
        /// <summary>
        /// True from SetBlockId until ReceiveCodes handles the reply for the current block;
        /// RequestData does nothing while it is set.
        /// </summary>
        bool _BlockElementsRefreshing;

        //请求的数据包
        ReqCustomReportOrgDataPacket _ReqDataPacket;

        private object _DataLocker = new object();

        /// <summary>
        /// A Windows Forms timer, so Tick runs on the UI thread that created it.
        /// </summary>
        private System.Windows.Forms.Timer _DataRefreshTimer;

        public QM_NewCustBlockComplexRank()
        {
            //初始化每个区域的内容及标题
            this._ComplexRank = new QM_ComplexRankItem[3, 3];
            // The first row holds rising rankings and the second the matching falling ones, so
            // each column of those two rows ranks the same field in opposite directions; the third
            // row ranks amplitude, volume ratio and amount.
            this._ComplexRank[0, 0] = new QM_ComplexRankItem("涨幅排名", RankType.RiseRate, _RankRowHeight, "DifferRange");
            this._ComplexRank[0, 1] = new QM_ComplexRankItem("5分钟涨幅", RankType.RiseRate5Minute, _RankRowHeight, "DifferRange5Mint");
            this._ComplexRank[0, 2] = new QM_ComplexRankItem("委比前几名", RankType.Weibi, _RankRowHeight, "Weibi");
            this._ComplexRank[1, 0] = new QM_ComplexRankItem("跌幅排名", RankType.FallRate, _RankRowHeight, "DifferRange");
            this._ComplexRank[1, 1] = new QM_ComplexRankItem("5分钟跌幅", RankType.FallRate5Minute, _RankRowHeight, "DifferRange5Mint");
            this._ComplexRank[1, 2] = new QM_ComplexRankItem("委比后几名", RankType.NegativeWeibi, _RankRowHeight, "Weibi");
            this._ComplexRank[2, 0] = new QM_ComplexRankItem("振幅排名", RankType.Delta, _RankRowHeight, "Delta_Report");
            this._ComplexRank[2, 1] = new QM_ComplexRankItem("量比排名", RankType.VolumeRatio, _RankRowHeight, "VolumeRatio_Report");
            this._ComplexRank[2, 2] = new QM_ComplexRankItem("总金额排名", RankType.Amount, _RankRowHeight, "Volume");

            // Added in row-major order; DrawBackground paints the panels by walking Charts.
            Charts.Add(this._ComplexRank[0, 0]);
            Charts.Add(this._ComplexRank[0, 1]);
            Charts.Add(this._ComplexRank[0, 2]);
            Charts.Add(this._ComplexRank[1, 0]);
            Charts.Add(this._ComplexRank[1, 1]);
            Charts.Add(this._ComplexRank[1, 2]);
            Charts.Add(this._ComplexRank[2, 0]);
            Charts.Add(this._ComplexRank[2, 1]);
            Charts.Add(this._ComplexRank[2, 2]);

            //设置当前区域，首次进来时默认选中第一个区域（左上角）
            this._CurrentRank = this._ComplexRank[0, 0];
            // No row is selected until block codes arrive and ReceiveCodes sets an index.
            this._CurrentRankDataIndex = -1;

            this._isSaveImg = true;//保存背景图

            _DataRefreshTimer = new System.Windows.Forms.Timer();
            // Refresh every 5000 ms while started.
            _DataRefreshTimer.Interval = 5000;
            _DataRefreshTimer.Tick += new EventHandler(_DataRefreshTimer_Tick);
        }

        /// <summary>
        /// Starts the timer only if it is not already running, then lets the base start its own
        /// work.
        /// </summary>
        public override void StartWorkThread()
        {
            if (!_DataRefreshTimer.Enabled)
            {
                _DataRefreshTimer.Start();
            }
            base.StartWorkThread();
        }

        public override void StopWorkThread()
        {
            if (_DataRefreshTimer.Enabled)
            {
                _DataRefreshTimer.Stop();
            }
            base.StopWorkThread();
        }
        /// <summary>
        /// Rebinds from data already held by Dc without a new request, then queues the redraw with
        /// BeginInvoke so Tick does not wait for it; nothing happens unless the parent is a
        /// CtrlCommon.
        /// </summary>
        void _DataRefreshTimer_Tick(object sender, EventArgs e)
        {
            if (ParentControl is CtrlCommon)
            {
                BindRankData();
                ((CtrlCommon)ParentControl).BeginInvoke(new SafeDrawChart(((CtrlCommon)ParentControl).InvalidateRegion), this);
            }
        }

        /// <summary>
        /// Switching to a different block (ignoring case) moves the selection back to the top-left
        /// panel with no row. The same block is still re-fetched, and the refreshing flag holds
        /// RequestData off until ReceiveCodes runs.
        /// </summary>
        public override void SetBlockId(string blockID)
        {
            if (!string.Equals(this._BlockID, blockID, StringComparison.OrdinalIgnoreCase))
            {
                this._CurrentRankDataIndex = -1;
                this._CurrentRank = this._ComplexRank[0, 0];
            }
            this._BlockID = blockID;
            _BlockElementsRefreshing = true;
            this.Dc.GetBlockStockListOrg(blockID, ReceiveCodes);
        }

        /// <summary>
        /// Replies for any block other than the current one are dropped, so after SetBlockId("a")
        /// then SetBlockId("b") a late reply for "a" changes nothing.
        /// </summary>
        private void ReceiveCodes(string blockID, List<int> blockStocks)
        {
            if (this._BlockID == blockID)
            {
                // A null or empty list leaves an empty element list and no selection.
                if (blockStocks == null || blockStocks.Count == 0)
                {
                    _BlockElements = new List<int>(0);
                    _CurrentRankDataIndex = -1;
                }
                else
                {
                    //如果原始的无内容，或者是数量与原始的不同，那么将索引设置为0
                    if (_BlockElements == null || _BlockElements.Count == 0)
                    {
                        this._CurrentRankDataIndex = 0;
                    }
                    else if (_BlockElements.Count != blockStocks.Count)
                    {
                        this._CurrentRankDataIndex = 0;
                    }
                    // Copies the received list into a new one that this control keeps.
                    _BlockElements = new List<int>(blockStocks);
                }
                // Cleared before RequestData is called, since RequestData returns early while the
                // flag is set.
                _BlockElementsRefreshing = false;
                if (_BlockElements == null || _BlockElements.Count == 0)
                {
                    // With no stocks there is nothing to request, so the panels are rebound to
                    // empty and the redraw is run through Invoke, which waits for the UI thread.
                    BindRankData();
                    ((CtrlCommon)ParentControl).Invoke(new SafeDrawChart(((CtrlCommon)ParentControl).InvalidateRegion), this);
                }
                else
                {
                    // With stocks, the redraw waits for the response handled in
                    // Cm_DoCMReceiveData.
                    this.RequestData();
                }
                
            }
        }

        /// <summary>
        /// Does nothing without a block id, without elements, or while a new element list is still
        /// pending.
        /// </summary>
        public override void RequestData()
        {
            if (string.IsNullOrEmpty(this._BlockID)
                || _BlockElements == null 
                || _BlockElements.Count == 0
                || _BlockElementsRefreshing)
            {
                return;
            }
            // The previous subscription is cancelled first so only one packet is active at a time.
            CancelSubscribeData();
            _ReqDataPacket = ReportFormRequestFieldMananger.GetCustomBlockReportDataPacket(this._BlockID);
            _ReqDataPacket.CustomCodeList = new List<int>(this._BlockElements);
            // Responses are matched on this id, so replies to earlier packets are ignored.
            CurrentMsgId = _ReqDataPacket.MsgId;
            Cm.Request(_ReqDataPacket);
        }

        /// <summary>
        /// Resends the current packet with IsPush turned off and forgets it; with no packet this
        /// does nothing.
        /// </summary>
        public override void CancelSubscribeData()
        {
            if (_ReqDataPacket != null)
            {
                _ReqDataPacket.IsPush = false;
                Cm.Request(_ReqDataPacket);
                _ReqDataPacket = null;
            }
        }

        /// <summary>
        /// Only a block report for the current message id counts, and only its MsgFinished status
        /// triggers the rebind and synchronous redraw.
        /// </summary>
        public override void Cm_DoCMReceiveData(object sender, EmQTCP.CMRecvDataEventArgs e)
        {
            if (e.DataPacket is ResBlockReportDataPacket && CurrentMsgId == e.DataPacket.MsgId)
            {
                ResBlockReportDataPacket resDataPacket = (ResBlockReportDataPacket)e.DataPacket;
                if (resDataPacket.PacketStatus == QTPacketStatus.MsgFinished && ParentControl is CtrlCommon)
                {
                    this.BindRankData();
                    ((CtrlCommon)ParentControl).Invoke(new SafeDrawChart(((CtrlCommon)ParentControl).InvalidateRegion), this);
                }
            }
        }

        /// <summary>
        /// Each panel gets a third of the width and height; RankSize is the number of whole rows
        /// that fit minus the title band, so Height 300 and row height 20 give h = 100, 100 / 20 =
        /// 5, minus 1 = 4 rows. Pixels lost to the integer divisions stay unused.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            if (Width <= 0 || Height <= 0)
            {
                return;
            }
            int w = Width / 3;
            int h = Height / 3;
            this._RankSize = h / _RankRowHeight - 1;
            if (this._RankSize < 0)
            {
                this._RankSize = 0;
            }

            for (int ii = 0; ii < _ComplexRank.GetLength(0); ii++)
            {
                for (int jj = 0; jj < _ComplexRank.GetLength(1); jj++)
                {
                    // Panels are placed relative to this control's Left and Top, with jj across
                    // and ii down.
                    _ComplexRank[ii, jj].ClientRectangle = new Rectangle(Left + jj * w, Top + ii * h, w, h);
                    _ComplexRank[ii, jj].RankSize = _RankSize;
                }
            }
        }

        /// <summary>
        /// Holds the lock so BindRankData cannot clear a panel's list while it is being drawn; each
        /// panel is clipped to its own rectangle plus one pixel, and an error in one panel is
        /// logged without stopping the others.
        /// </summary>
        public override void DrawBackground(Graphics graphics)
        {
            lock (_DataLocker)
            {
                graphics.FillRectangle(QuoteDrawService.BrushColorBackGround, this.ClientRectangle);
                foreach (QuoteChartBase chart in this.Charts)
                {
                    System.Drawing.Drawing2D.GraphicsState state = graphics.Save();
                    try
                    {
                        graphics.SetClip(new Rectangle(chart.ClientRectangle.X, chart.ClientRectangle.Y, chart.ClientRectangle.Width + 1, chart.ClientRectangle.Height + 1));
                        chart.DrawBackground(graphics);
                    }
                    catch (Exception ex)
                    {
                        LogUtilities.LogMessage(ex.Message);
                    }
                    finally
                    {
                        graphics.Restore(state);
                    }
                }

                //CtrlCommon之间才拷贝背景
                if (ParentControl is CtrlCommon)
                {
                    try
                    {
                        // Copies the painted area, from ClientRectangle's origin and Width by
                        // Height in size, into the saved image with BitBlt, then releases both
                        // device contexts.
                        CreateImgGraphics();
                        IntPtr memHDC = _imgGraphics.GetHdc();
                        IntPtr dcHDC = graphics.GetHdc();
                        QuoteControlBase.BitBlt(memHDC, 0, 0, Width, Height, dcHDC, ClientRectangle.X, ClientRectangle.Y, QuoteControlBase.SRCCOPY);
                        _imgGraphics.ReleaseHdc(memHDC);
                        graphics.ReleaseHdc(dcHDC);
                    }
                    catch (Exception ex)
                    {
                        LogUtilities.LogMessage(string.Format("QM_CustComplexRank GetDC 参数无效, error: {0}", ex.ToString()));
                    }
                }
            }
        }

        /// <summary>
        /// Only the current panel draws a line, at the current row index.
        /// </summary>
        public override void DrawForeground(System.Drawing.Graphics graphics)
        {
            if (this._CurrentRank != null)
            {
                this._CurrentRank.DrawCurrentLine(graphics, this._CurrentRankDataIndex);
            }
        }

        /// <summary>
        /// Left and Right move between panels in the same grid row, wrapping at the ends and
        /// keeping the row index. Up and Down move the row within a panel and spill into the panel
        /// above or below, wrapping top to bottom. Enter opens the selected stock, and other keys
        /// go to the base.
        /// </summary>
        public override bool OnKeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyData)
            {
                case Keys.Left:
                    {
                        // Finds the current panel; the find flag breaks the outer loop once it has
                        // moved.
                        for (int ii = 0; ii < this._ComplexRank.GetLength(0); ii++)
                        {
                            bool find = false;
                            for (int jj = 0; jj < this._ComplexRank.GetLength(1); jj++)
                            {
                                if (this._CurrentRank == this._ComplexRank[ii, jj])
                                {
                                    find = true;
                                    if (jj - 1 < 0)
                                    {
                                        // Moving left from the first column wraps to the last one.
                                        jj = this._ComplexRank.GetLength(1) - 1;
                                    }
                                    else
                                    {
                                        jj--;
                                    }
                                    this._CurrentRank = this._ComplexRank[ii, jj];
                                    break;
                                }
                            }
                            if (find)
                            {
                                break;
                            }
                        }
                        InvalidateForeground(this);
                        return true;
                    }
                case Keys.Right:
                    {
                        for (int ii = 0; ii < this._ComplexRank.GetLength(0); ii++)
                        {
                            bool find = false;
                            for (int jj = 0; jj < this._ComplexRank.GetLength(1); jj++)
                            {
                                if (this._CurrentRank == this._ComplexRank[ii, jj])
                                {
                                    find = true;
                                    // Moving right from the last column wraps to the first.
                                    if (jj + 1 < this._ComplexRank.GetLength(1))
                                    {
                                        jj++;
                                    }
                                    else
                                    {
                                        jj = 0;
                                    }
                                    this._CurrentRank = this._ComplexRank[ii, jj];
                                    break;
                                }
                            }
                            if (find)
                            {
                                break;
                            }
                        }
                        InvalidateForeground(this);
                        return true;
                    }
                case Keys.Up:
                    {
                        for (int ii = 0; ii < this._ComplexRank.GetLength(0); ii++)
                        {
                            bool find = false;
                            for (int jj = 0; jj < this._ComplexRank.GetLength(1); jj++)
                            {

                                if (this._CurrentRank == this._ComplexRank[ii, jj])
                                {
                                    find = true;
                                    // This uses _BlockElements; a block list not yet received
                                    // counts as empty for the Up and Down keys.
                                    int index = this._CurrentRankDataIndex - 1;
                                    // Past the top row, the selection goes to the last visible row
                                    // of the panel above, which is the smaller of RankSize and the
                                    // block size minus one: RankSize 8 with 20 stocks gives 7,
                                    // with 5 stocks gives 4, and with none it gives -1, meaning no
                                    // row.
                                    if (index < 0)
                                    {
                                        int elementCount = this._BlockElements == null ? 0 : this._BlockElements.Count;
                                        if (this._RankSize <= elementCount)
                                        {
                                            this._CurrentRankDataIndex = this._RankSize - 1;
                                        }
                                        else
                                        {
                                            this._CurrentRankDataIndex = elementCount - 1;
                                        }

                                        // The top grid row wraps to the bottom one.
                                        if (ii - 1 < 0)
                                        {
                                            ii = this._ComplexRank.GetLength(0) - 1;
                                        }
                                        else
                                        {
                                            ii--;
                                        }
                                    }
                                    else
                                    {
                                        this._CurrentRankDataIndex = index;
                                    }
                                    this._CurrentRank = this._ComplexRank[ii, jj];
                                    break;
                                }
                            }
                            if (find)
                            {
                                break;
                            }
                        }
                        InvalidateForeground(this);
                        return true;
                    }
                case Keys.Down:
                    {
                        for (int ii = 0; ii < this._ComplexRank.GetLength(0); ii++)
                        {
                            bool find = false;
                            for (int jj = 0; jj < this._ComplexRank.GetLength(1); jj++)
                            {

                                if (this._CurrentRank == this._ComplexRank[ii, jj])
                                {
                                    find = true;
                                    int index = this._CurrentRankDataIndex + 1;
                                    // Past the last visible row or the last block stock, or with
                                    // no block list, the selection moves to row 0 of the panel
                                    // below, wrapping the bottom grid row to the top; with
                                    // RankSize 8, index 7 steps to row 0 of the next panel.
                                    if (index >= this._RankSize || this._BlockElements == null || index >= this._BlockElements.Count)
                                    {
                                        this._CurrentRankDataIndex = 0;
                                        if (ii + 1 < this._ComplexRank.GetLength(0))
                                        {
                                            ii++;
                                        }
                                        else
                                        {
                                            ii = 0;
                                        }
                                    }
                                    else
                                    {
                                        this._CurrentRankDataIndex = index;
                                    }
                                    this._CurrentRank = this._ComplexRank[ii, jj];
                                    break;
                                }
                            }
                            if (find)
                            {
                                break;
                            }
                        }
                        InvalidateForeground(this);
                        return true;
                    }
                case Keys.Enter:
                    {
                        // Needs a selected row; GetCode returns 0 for a row beyond the panel's
                        // data, and then nothing opens.
                        if (this._CurrentRankDataIndex >= 0 && this._CurrentRank != null)
                        {
                            int code = this._CurrentRank.GetCode(this._CurrentRankDataIndex);
                            if (code != 0)
                            {
                                // Builds the navigation string from the internal stock code and
                                // hands it to GotoPage.
                                string url = string.Format("EM://quoteloader?view=quotestockview&type=trend&code={0}", code);
                                GotoPage(url);
                            }
                        }
                        return true;
                    }
            }
            return base.OnKeyDown(sender, e);
        }

        /// <summary>
        /// A left click selects the row under the pointer, and the foreground is redrawn only when
        /// a row was hit.
        /// </summary>
        public override void OnMouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                if (GetComplexRankData(e.X, e.Y))
                {
                    InvalidateForeground(this);
                }
            }
        }

        /// <summary>
        /// Selects the row under the pointer the same way as a click, then opens that stock.
        /// </summary>
        public override void OnMouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                if (GetComplexRankData(e.X, e.Y))
                {
                    if (_CurrentRank != null)
                    {
                        string url = string.Format("EM://quoteloader?view=quotestockview&type=trend&code={0}",
                            this._CurrentRank.GetCode(this._CurrentRankDataIndex));
                        GotoPage(url);
                    }
                }
            }
        }

        /// <summary>
        /// Finds the panel containing the point, then the row from the offset below its title band;
        /// with a panel top of 100, row height 20 and y = 165, (165 - 100 - 20) / 20 = 2, the third
        /// row. The row must be both visible and present in RankData.
        /// </summary>
        private bool GetComplexRankData(int mouseX, int mouseY)
        {
            QM_ComplexRankItem targetRankItem = null;
            for (int ii = 0; ii < _ComplexRank.GetLength(0); ii++)
            {
                for (int jj = 0; jj < _ComplexRank.GetLength(1); jj++)
                {
                    Rectangle rect = _ComplexRank[ii, jj].ClientRectangle;
                    if (rect.Contains(mouseX, mouseY))
                    {
                        targetRankItem = this._ComplexRank[ii, jj];
                        break;
                    }
                }
                if (targetRankItem != null)
                {
                    break;
                }
            }
            if (targetRankItem != null)
            {
                int index = (mouseY - targetRankItem.ClientRectangle.Y - _RankRowHeight) / _RankRowHeight;
                // A click on the title band gives a negative offset and selects nothing, since
                // integer division would round it toward zero onto the first stock.
                if (mouseY - targetRankItem.ClientRectangle.Y >= _RankRowHeight && index < this._RankSize && index < targetRankItem.RankData.Count)
                {
                    this._CurrentRank = targetRankItem;
                    this._CurrentRankDataIndex = index;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Clears and refills all nine panels under the lock, each from Dc's code list sorted by
        /// that panel's field and direction, keeping at most _RankMaxSize rows. A null list counts
        /// as empty. The timer, ReceiveCodes and the response handler all call it.
        /// </summary>
        private void BindRankData()
        {
            lock (_DataLocker)
            {
                //首先清除两维数组的各个元素
                for (int ii = 0; ii < this._ComplexRank.GetLength(0); ii++)
                {
                    for (int jj = 0; jj < this._ComplexRank.GetLength(1); jj++)
                    {
                        QM_ComplexRankItem rankItem = _ComplexRank[ii, jj];
                        rankItem.RankData.Clear();
                        List<int> rankList = Dc.GetQuoteCodeList(_BlockElements, rankItem.RankFieldIndex, rankItem.SortMode) ?? new List<int>(0);
                        for (int tt = 0; tt < _RankMaxSize && tt < rankList.Count; tt++)
                        {
                            QM_ComplexRankData rankData = new QM_ComplexRankData();
                            rankData.Code = rankList[tt];
                            // Each row stores its display strings at bind time, so drawing does
                            // not read the fields again.
                            rankData.StockCode = ReadFieldInfo.GetFieldValue(rankData.Code, "Code");
                            rankData.StockName = ReadFieldInfo.GetFieldValue(rankData.Code, "Name");
                            rankData.NowPrice = ReadFieldInfo.GetFieldValue(rankData.Code, "Now");
                            rankData.RankData = ReadFieldInfo.GetFieldValue(rankData.Code, rankItem.RankColumn);
                            rankItem.RankData.Add(rankData);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Stops the timer, detaches its Tick handler and disposes it before the base cleanup, so
        /// no tick can call BindRankData after disposal.
        /// </summary>
        public override void Dispose()
        {
            if (this._DataRefreshTimer.Enabled)
            {
                _DataRefreshTimer.Stop();
            }
            _DataRefreshTimer.Tick -= _DataRefreshTimer_Tick;
            _DataRefreshTimer.Dispose();
            base.Dispose();
        }
    }
}
