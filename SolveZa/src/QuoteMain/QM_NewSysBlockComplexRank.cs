/*
 * Shows nine stock rankings for one block in a 3x3 grid and lets the user move a highlighted row
 * among them with keys or the mouse. SetBlockId picks the block and resets the selection.
 * SubscribeData sends a push request for it. Each matching reply is read from Dc, copied into the
 * nine cells by BindRankData and repainted through the parent control. _CurrentRank and
 * _CurrentRankDataIndex form one selection that drawing, keyboard and mouse code all read and
 * change. _DataLocker keeps binding and background painting from overlapping.
 */
using System;
using System.Collections.Generic;
using System.Linq;
#region
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using LorreNor;
using EmQTCP;
using DalsaVexDataCore;
using DalsaVexDataIO;
using SolveZa.Base;

#endregion
namespace SolveZa.QuoteMain
{
    /// <summary>
    /// Grid of rank cells: rising ranks in row 0, the matching falling ranks in row 1, and
    /// amplitude, volume ratio and total amount in row 2.
    /// </summary>
    class QM_NewSysBlockComplexRank : QM_NewComplexRank
    {
        /// <summary>
        /// Indexed [row, col]; every navigation loop walks it row by row and finds the selected
        /// cell by reference.
        /// </summary>
        private QM_ComplexRankItem[,] _ComplexRank;
        /// <summary>
        /// Cell that owns the highlight; it is only ever set to one of the cells of _ComplexRank.
        /// </summary>
        private QM_ComplexRankItem _CurrentRank;
        /// <summary>
        /// Data row within _CurrentRank's list; -1 means nothing is selected yet, which Enter
        /// treats as no action and the first data reply turns into 0.
        /// </summary>
        private int _CurrentRankDataIndex;
        /// <summary>
        /// Data rows that fit in one cell below its header row, set in OnSizeChanged; it stays 0
        /// until a positive size is seen.
        /// </summary>
        private int _RankSize;
        /// <summary>
        /// Row height in pixels, the font height plus 4; it drives layout, mouse hit tests and the
        /// visible row count.
        /// </summary>
        private int _RankRowHeight = Convert.ToInt32(QuoteFontManager.CurrentQuoteFont.SzChsFont10B.Height) + 4;
        /// <summary>
        /// Upper limit on entries copied into each cell, whatever the reply holds.
        /// </summary>
        private int _RankMaxSize = 15;
        private string _BlockID = string.Empty;
        private OrgDataPacket _ReqDataPacket;
        /// <summary>
        /// Rows actually shown, taken from cell [0,0] alone in BindRankData; Up and Down use it as
        /// the wrap limit for every cell.
        /// </summary>
        private int _ShowCount;
        private object _DataLocker = new object();

        /// <summary>
        /// Each cell gets its title, the RankType used as key into the reply's RankData, and the
        /// field name read for its value column. Both cells of a rise/fall pair share one field and
        /// differ only in RankType. Charts gets the cells in row-major order, which is the order
        /// DrawBackground paints them.
        /// </summary>
        public QM_NewSysBlockComplexRank()
        {
            _ComplexRank = new QM_ComplexRankItem[3, 3];

            _ComplexRank[0, 0] = new QM_ComplexRankItem("涨幅排名", RankType.Differ, _RankRowHeight, "DifferRange");
            _ComplexRank[0, 1] = new QM_ComplexRankItem("5分钟涨幅", RankType.Differ5Mint, _RankRowHeight, "DifferRange5Mint");
            _ComplexRank[0, 2] = new QM_ComplexRankItem("委比前几名", RankType.WeiBi, _RankRowHeight, "Weibi");
            _ComplexRank[1, 0] = new QM_ComplexRankItem("跌幅排名", RankType.Differ_, _RankRowHeight, "DifferRange");
            _ComplexRank[1, 1] = new QM_ComplexRankItem("5分钟跌幅", RankType.Differ5Mint_, _RankRowHeight, "DifferRange5Mint");
            _ComplexRank[1, 2] = new QM_ComplexRankItem("委比后几名", RankType.WeiBi_, _RankRowHeight, "Weibi");
            _ComplexRank[2, 0] = new QM_ComplexRankItem("振幅排名", RankType.Amplitude, _RankRowHeight, "Delta_Report");
            _ComplexRank[2, 1] = new QM_ComplexRankItem("量比排名", RankType.VolumeRatio, _RankRowHeight, "VolumeRatio_Report");
            _ComplexRank[2, 2] = new QM_ComplexRankItem("总金额排名", RankType.Volume, _RankRowHeight, "Volume");

            Charts.Add(_ComplexRank[0, 0]);
            Charts.Add(_ComplexRank[0, 1]);
            Charts.Add(_ComplexRank[0, 2]);
            Charts.Add(_ComplexRank[1, 0]);
            Charts.Add(_ComplexRank[1, 1]);
            Charts.Add(_ComplexRank[1, 2]);
            Charts.Add(_ComplexRank[2, 0]);
            Charts.Add(_ComplexRank[2, 1]);
            Charts.Add(_ComplexRank[2, 2]);

            _CurrentRank = _ComplexRank[0, 0];
            _CurrentRankDataIndex = -1;

            _isSaveImg = true;
        }

        /// <summary>
        /// The comparison ignores case, so an id differing only in case keeps the selection and
        /// _ShowCount. A new block resets to the first cell with no row chosen; it does not
        /// resubscribe by itself.
        /// </summary>
        public override void SetBlockId(string blockID)
        {
            if (!string.Equals(_BlockID, blockID, StringComparison.OrdinalIgnoreCase))
            {
                _CurrentRankDataIndex = -1;
                _CurrentRank = _ComplexRank[0, 0];
                _ShowCount = 0;
                _BlockID = blockID;
            }
        }

        public override void RequestData()
        {
            base.RequestData();
        }

        /// <summary>
        /// Without a block id there is nothing to ask for. The old request is cancelled first so
        /// only one push request stays live.
        /// </summary>
        public override void SubscribeData()
        {
            if (string.IsNullOrEmpty(_BlockID))
                return;

            CancelSubscribeData();

            _ReqDataPacket = new ReqRankOrgDataPacket(_BlockID);
            // Cm_DoCMReceiveData matches replies against this id, so replies to an earlier request
            // are ignored.
            CurrentMsgId = _ReqDataPacket.MsgId;
            Cm.Request(_ReqDataPacket);
        }

        /// <summary>
        /// Stopping re-sends the same packet with IsPush cleared, then drops it so a second call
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
        /// The reply itself is only matched by type and id; the ranking data is read from Dc for
        /// the current block. Nothing is bound unless the parent is a CtrlCommon, because the
        /// repaint goes through its InvalidateRegion, run via Invoke on the control's thread.
        /// </summary>
        public override void Cm_DoCMReceiveData(object sender, CMRecvDataEventArgs e)
        {
            if (e.DataPacket is ResRankOrgDataPacket && CurrentMsgId == e.DataPacket.MsgId)
            {
                RankOrgDataRec data = Dc.GetRankOrgData(_BlockID);
                if (data != null && ParentControl is CtrlCommon)
                {
                    // 排名第一个为默认选中样式
                    if (_CurrentRankDataIndex == -1)
                        _CurrentRankDataIndex = 0;

                    BindRankData(data);
                    QuoteControlBase.SafeDrawChart sdc = ((CtrlCommon)ParentControl).InvalidateRegion;
                    ((CtrlCommon)ParentControl).Invoke(sdc, this);
                }
            }
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            // A zero or negative size leaves the previous layout in place.
            if (Width <= 0 || Height <= 0)
                return;

            int itemWidth = Width / 3;
            int itemHeight = Height / 3;

            // One row of each cell is its header, hence the minus one. Example: Height 300 and row
            // height 20 give itemHeight 100, 100 / 20 = 5 rows, so 4 data rows. A cell shorter
            // than two rows gives 0.
            _RankSize = itemHeight / _RankRowHeight - 1;
            if (_RankSize < 0)
                _RankSize = 0;

            for (int row = 0; row < _ComplexRank.GetLength(0); row++)
            {
                for (int col = 0; col < _ComplexRank.GetLength(1); col++)
                {
                    // Cells are placed relative to this chart's Left and Top; pixels left over
                    // from the integer division by 3 are not covered by any cell.
                    _ComplexRank[row, col].ClientRectangle = new Rectangle(Left + col * itemWidth, Top + row * itemHeight,
                                                                           itemWidth, itemHeight);
                    _ComplexRank[row, col].RankSize = _RankSize;
                }
            }
        }

        /// <summary>
        /// Holds _DataLocker for the whole pass so BindRankData cannot clear or refill a cell's
        /// list while it is being painted.
        /// </summary>
        public override void DrawBackground(Graphics graphics)
        {
            lock (_DataLocker)
            {
                // 绘图区域背景默认Clear
                graphics.FillRectangle(QuoteDrawService.BrushColorBackGround, ClientRectangle);

                foreach (QuoteChartBase item in Charts)
                {
                    GraphicsState state = graphics.Save();
                    try
                    {
                        // The clip is one pixel wider and taller than the cell so its right and
                        // bottom edge lines survive. A failing cell is logged and the rest still
                        // paint, and Restore removes the clip either way.
                        graphics.SetClip(new Rectangle(item.ClientRectangle.X, item.ClientRectangle.Y, item.ClientRectangle.Width + 1, item.ClientRectangle.Height + 1));
                        item.DrawBackground(graphics);
                    }
                    catch (Exception e)
                    {
                        LogUtilities.LogMessage(e.Message);
                    }
                    finally
                    {
                        graphics.Restore(state);
                    }
                }

                if (ParentControl is CtrlCommon)
                {
                    // 绘图完成，Copy一份图形对象
                    try
                    {
                        CreateImgGraphics();
                        // The composed background is copied into the saved image so later
                        // foreground redraws can restore it without repainting every cell.
                        // Each device context taken is released also when a later step fails (no gdi32 or no
                        // device context of the screen graphics under mono); the error is only logged.
                        IntPtr destDC = _imgGraphics.GetHdc();
                        try
                        {
                            IntPtr srcDC = graphics.GetHdc();
                            try
                            {
                                QuoteControlBase.BitBlt(destDC, 0, 0, Width, Height, srcDC, ClientRectangle.X, ClientRectangle.Y, SRCCOPY);
                            }
                            finally
                            {
                                graphics.ReleaseHdc(srcDC);
                            }
                        }
                        finally
                        {
                            _imgGraphics.ReleaseHdc(destDC);
                        }
                    }
                    catch (Exception e)
                    {
                        LogUtilities.LogMessage(string.Format("QM_CustComplexRank GetDC 参数无效, error: {0}", e.ToString()));
                    }
                }
            }
        }

        /// <summary>
        /// Only the highlight of the selected row is drawn here; the nine lists themselves are
        /// painted in DrawBackground.
        /// </summary>
        public override void DrawForeground(Graphics graphics)
        {
            if (_CurrentRank != null)
                _CurrentRank.DrawCurrentLine(graphics, _CurrentRankDataIndex);
        }

        /// <summary>
        /// Left and Right change the column within the same grid row, wrapping at the ends and
        /// keeping the data row index. Up and Down change the data row and spill into the previous
        /// or next grid row, same column, when leaving the shown range. Each handled key returns
        /// true.
        /// </summary>
        public override bool OnKeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyData)
            {
                case Keys.Left:
                    #region Key_Left
                    // Once the selected cell is found and col reassigned, the inner break plus the
                    // isFindRank check stop both loops, so the changed loop variable never drives
                    // further scanning.
                    for (int row = 0; row < _ComplexRank.GetLength(0); row++)
                    {
                        bool isFindRank = false;
                        for (int col = 0; col < _ComplexRank.GetLength(1); col++)
                        {
                            if (_CurrentRank == _ComplexRank[row, col])
                            {
                                isFindRank = true;
                                // Example: Left from column 0 wraps to column 2, Right from column
                                // 2 wraps to column 0.
                                if (col - 1 < 0)
                                    col = _ComplexRank.GetLength(1) - 1;
                                else
                                    col = col - 1;

                                _CurrentRank = _ComplexRank[row, col];
                                break;
                            }
                        }

                        if (isFindRank)
                            break;
                    }
                    InvalidateForeground(this);
                    return true;
                    #endregion
                case Keys.Right:
                    #region Key_Right
                    for (int row = 0; row < _ComplexRank.GetLength(0); row++)
                    {
                        bool isFindRank = false;
                        for (int col = 0; col < _ComplexRank.GetLength(1); col++)
                        {
                            if (_CurrentRank == _ComplexRank[row, col])
                            {
                                isFindRank = true;
                                if (col + 1 < _ComplexRank.GetLength(1))
                                    col = col + 1;
                                else
                                    col = 0;

                                _CurrentRank = _ComplexRank[row, col];
                                break;
                            }
                        }

                        if (isFindRank)
                            break;
                    }
                    InvalidateForeground(this);
                    return true;
                    #endregion
                case Keys.Up:
                    #region Key_Up
                    for (int row = 0; row < _ComplexRank.GetLength(0); row++)
                    {
                        bool isFindRank = false;
                        for (int col = 0; col < _ComplexRank.GetLength(1); col++)
                        {
                            if (_CurrentRank == _ComplexRank[row, col])
                            {
                                isFindRank = true;
                                int index = _CurrentRankDataIndex - 1;
                                // Moving above the first row lands on the last shown row of the
                                // cell above; from grid row 0 it wraps to row 2. Example: cell
                                // [0,1], index 0, _ShowCount 4 gives cell [2,1], index 3.
                                if (index < 0)
                                {
                                    _CurrentRankDataIndex = _ShowCount - 1;
                                    if (row - 1 < 0)
                                        row = _ComplexRank.GetLength(0) - 1;
                                    else
                                        row = row - 1;
                                }
                                else
                                {
                                    _CurrentRankDataIndex = index;
                                }

                                _CurrentRank = _ComplexRank[row, col];
                                break;
                            }
                        }

                        if (isFindRank)
                            break;
                    }
                    InvalidateForeground(this);
                    return true;
                    #endregion
                case Keys.Down:
                    #region Key_Down
                    for (int row = 0; row < _ComplexRank.GetLength(0); row++)
                    {
                        bool isFindRank = false;
                        for (int col = 0; col < _ComplexRank.GetLength(1); col++)
                        {
                            if (_CurrentRank == _ComplexRank[row, col])
                            {
                                isFindRank = true;
                                int index = _CurrentRankDataIndex + 1;
                                // Moving past the last shown row goes to row 0 of the cell below,
                                // wrapping from grid row 2 to row 0. Example: cell [2,2], index 3,
                                // _ShowCount 4 gives cell [0,2], index 0.
                                if (index >= _ShowCount)
                                {
                                    _CurrentRankDataIndex = 0;
                                    if (row + 1 < _ComplexRank.GetLength(0))
                                        row = row + 1;
                                    else
                                        row = 0;
                                }
                                else
                                {
                                    _CurrentRankDataIndex = index;
                                }

                                _CurrentRank = _ComplexRank[row, col];
                                break;
                            }
                        }

                        if (isFindRank)
                            break;
                    }
                    InvalidateForeground(this);
                    return true;
                    #endregion
                case Keys.Enter:
                    #region Key_Enter
                    // A code of 0 from GetCode is taken as no stock, so no page opens.
                    if (_CurrentRankDataIndex >= 0 && _CurrentRank != null)
                    {
                        int code = _CurrentRank.GetCode(_CurrentRankDataIndex);
                        if (code != 0)
                        {
                            // Opens the trend view for the selected stock's code.
                            string command = string.Format("EM://quoteloader?view=quotestockview&type=trend&code={0}", code);
                            GotoPage(command);
                        }
                    }
                    return true;
                    #endregion
                default:
                    return base.OnKeyDown(sender, e);
            }
        }

        /// <summary>
        /// Only a left click on a data row changes the selection, and only then is the foreground
        /// redrawn.
        /// </summary>
        public override void OnMouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left && GetComplexRankData(e.X, e.Y))
                InvalidateForeground(this);
        }

        /// <summary>
        /// A left double click on a data row selects it as OnMouseDown does, then opens the trend
        /// view for that row's code.
        /// </summary>
        public override void OnMouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left && GetComplexRankData(e.X, e.Y) && _CurrentRank != null)
            {
                string command = string.Format("EM://quoteloader?view=quotestockview&type=trend&code={0}", _CurrentRank.GetCode(_CurrentRankDataIndex));
                GotoPage(command);
            }
        }

        /// <summary>
        /// Finds the cell under the point, then the data row from the distance below the cell's
        /// header row. Example: cell top 100, row height 20, mouseY 165 gives (165 - 100 - 20) / 20
        /// = 2. The row must be visible and hold data; otherwise the selection is left as it was
        /// and false is returned.
        /// </summary>
        private bool GetComplexRankData(int mouseX, int mouseY)
        {
            QM_ComplexRankItem complexRank = null;
            for (int row = 0; row < _ComplexRank.GetLength(0); row++)
            {
                for (int col = 0; col < _ComplexRank.GetLength(1); col++)
                {
                    Rectangle clientRect = _ComplexRank[row, col].ClientRectangle;
                    if (clientRect.Contains(mouseX, mouseY))
                    {
                        complexRank = _ComplexRank[row, col];
                        break;
                    }
                }

                if (complexRank != null)
                    break;
            }

            if (complexRank != null)
            {
                int dataIndex = (mouseY - complexRank.ClientRectangle.Y - _RankRowHeight) / _RankRowHeight;
                // The header check is needed because integer division truncates toward zero:
                // mouseY 110 in the example gives -10 / 20 = 0, which would pick row 0 from a
                // click on the header.
                if (mouseY - complexRank.ClientRectangle.Y >= _RankRowHeight && dataIndex < _RankSize && dataIndex < complexRank.RankData.Count)
                {
                    _CurrentRank = complexRank;
                    _CurrentRankDataIndex = dataIndex;
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Rebuilds every cell's list from the reply under _DataLocker. A RankType missing from
        /// data.RankData yields an empty list, and at most _RankMaxSize codes are kept, in the
        /// reply's order.
        /// </summary>
        private void BindRankData(RankOrgDataRec data)
        {
            lock (_DataLocker)
            {
                bool isFindShowCount = false;
                for (int row = 0; row < _ComplexRank.GetLength(0); row++)
                {
                    for (int col = 0; col < _ComplexRank.GetLength(1); col++)
                    {
                        QM_ComplexRankItem item = _ComplexRank[row, col];
                        item.RankData.Clear();

                        List<int> rankDataCodeList = null;
                        data.RankData.TryGetValue(item.RankType, out rankDataCodeList);
                        if (rankDataCodeList == null)
                            rankDataCodeList = new List<int>(0);

                        for (int i = 0; i < _RankMaxSize && i < rankDataCodeList.Count; i++)
                        {
                            QM_ComplexRankData rankData = new QM_ComplexRankData();
                            rankData.Code = rankDataCodeList[i];
                            // Code, name, current price and the cell's own RankColumn field are
                            // each read by stock code through ReadFieldInfo.
                            rankData.StockCode = ReadFieldInfo.GetFieldValue(rankData.Code, "Code");
                            rankData.StockName = ReadFieldInfo.GetFieldValue(rankData.Code, "Name");
                            rankData.NowPrice = ReadFieldInfo.GetFieldValue(rankData.Code, "Now");
                            rankData.RankData = ReadFieldInfo.GetFieldValue(rankData.Code, item.RankColumn);
                            item.RankData.Add(rankData);
                        }

                        // _ShowCount comes from the first cell visited, [0,0], as the smaller of
                        // _RankSize and its entry count. Example: _RankSize 4 with 15 entries
                        // gives 4; with 2 entries it gives 2.
                        if (!isFindShowCount)
                        {
                            _ShowCount = _RankSize <= item.RankData.Count ? _RankSize : item.RankData.Count;
                            isFindShowCount = true;
                        }
                    }
                }
            }
        }
    }
}
