/*
 * Lays out four rank lists side by side: plain and five-minute rises and falls for two blocks,
 * each list a StockRank with a top and a bottom rank type. The container subscribes one rank
 * request per block and, on a rank response, marshals a repaint to the UI thread. CurrentIndex
 * records which list has focus. Clicks choose it by position, and Left and Right move it with
 * wrap-around, carrying the selected row across. Every key press is first handed to the focused
 * list. OnSizeChanged splits the width into four columns, and DrawBackground draws a divider after
 * each of the first three.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using LorreNor;
using SolveZa.Base ;

namespace SolveZa.FullView
{
    internal class StockRankContainer : QuoteControlBase
    {
        StockRank _shDiffer;
        StockRank _sh5MDiffer;
        StockRank _szDiffer;
        StockRank _sz5MDiffer;
        /// <summary>
        /// Holds the four lists in column order 0 to 3. CurrentIndex and LastColIndex index into
        /// it, and the wrap limits in OnKeyDown assume exactly four entries.
        /// </summary>
        List<StockRank> _ranks;
        public StockRankContainer()
        {
            // The two lists of each block share a BlockId and differ only in rank types:
            // Increase/Decrease versus the five-minute pair.
            _shDiffer = new StockRank();
            _shDiffer.Title = "沪A涨跌";
            _shDiffer.BlockId = "001005";
            _shDiffer.ColIndex = 0;
            _shDiffer.RankTypeTop = RankType.Increase;
            _shDiffer.RankTypeBottom = RankType.Decrease;

            _sh5MDiffer = new StockRank();
            _sh5MDiffer.Title = "沪5分钟涨跌";
            _sh5MDiffer.BlockId = "001005";
            _sh5MDiffer.ColIndex = 1;
            _sh5MDiffer.RankTypeTop = RankType.Percent5MIncrease;
            _sh5MDiffer.RankTypeBottom = RankType.Percent5MDecrease;

            _szDiffer = new StockRank();
            _szDiffer.Title = "深A涨跌";
            _szDiffer.BlockId = "001006";
            _szDiffer.ColIndex = 2;
            _szDiffer.RankTypeTop = RankType.Increase;
            _szDiffer.RankTypeBottom = RankType.Decrease;

            _sz5MDiffer = new StockRank();
            _sz5MDiffer.Title = "深5分钟涨跌";
            _sz5MDiffer.BlockId = "001006";
            _sz5MDiffer.ColIndex = 3;
            _sz5MDiffer.RankTypeTop = RankType.Percent5MIncrease;
            _sz5MDiffer.RankTypeBottom = RankType.Percent5MDecrease;


            // The lists are added to Charts in the same column order as in _ranks.
            Charts.Add(_shDiffer);
            Charts.Add(_sh5MDiffer);
            Charts.Add(_szDiffer);
            Charts.Add(_sz5MDiffer);

            _ranks = new List<StockRank>(4);
            _ranks.Add(_shDiffer);
            _ranks.Add(_sh5MDiffer);
            _ranks.Add(_szDiffer);
            _ranks.Add(_sz5MDiffer);

        }

        /// <summary>
        /// The column that had focus before the latest change; OnKeyDown reads the row to carry
        /// over from it.
        /// </summary>
        int _lastColIndex;
        int LastColIndex
        {
            get { return _lastColIndex; }
            set { _lastColIndex = value; }
        }

        /// <summary>
        /// The focused column. It defaults to 0, so the first list has focus at start.
        /// </summary>
        int _currentIndex;
        int CurrentIndex
        {
            get { return _currentIndex; }
            set { _currentIndex = value; }
        }
        protected override void OnSizeChanged(System.EventArgs e)
        {
            // Each of the first three columns is Width / 4 wide. The last column, whose width is
            // firstRight, takes the remainder so the columns fill the width exactly. Example:
            // Width 403 gives 100, 100, 100 and 103, with the last column starting at X + 300.
            int width = ClientRectangle.Width / 4;
            int firstRight = ClientRectangle.Width - width * 3;
            _shDiffer.ClientRectangle = new Rectangle(ClientRectangle.X, ClientRectangle.Y, width, ClientRectangle.Height);
            _sh5MDiffer.ClientRectangle = new Rectangle(ClientRectangle.X + width, ClientRectangle.Y, width, ClientRectangle.Height);
            _szDiffer.ClientRectangle = new Rectangle(ClientRectangle.X + width * 2, ClientRectangle.Y, width, ClientRectangle.Height);
            _sz5MDiffer.ClientRectangle = new Rectangle(ClientRectangle.X + width * 3, ClientRectangle.Y, firstRight, ClientRectangle.Height);
            base.OnSizeChanged(e);
        }

        /// <summary>
        /// Makes one request per block, both with RankEnum SH_SZFocus, rather than a request per
        /// list.
        /// </summary>
        public override List<DataPacket> AddSubscribePacket()
        {
            ReqRankOrgDataPacket packet = new ReqRankOrgDataPacket("001005");
            packet.RankEnum = RankType.SH_SZFocus;
            ReqRankOrgDataPacket packet2 = new ReqRankOrgDataPacket("001006");
            packet2.RankEnum = RankType.SH_SZFocus;
            return new List<DataPacket>(2) { packet, packet2 };
        }
        /// <summary>
        /// Any ResRankOrgDataPacket triggers a repaint, whichever block it is for; other packet
        /// types are ignored.
        /// </summary>
        public override void Cm_DoCMReceiveData(object sender, EmQTCP.CMRecvDataEventArgs e)
        {
            if (e.DataPacket is ResRankOrgDataPacket)
            {

                // Invoke needs a created, undisposed handle, and the redraw goes through
                // CtrlCommon.InvalidateRegion, so all of these are checked first.
                if (ParentControl != null
                    && ParentControl.IsHandleCreated && !ParentControl.IsDisposed && ParentControl is CtrlCommon)
                {

                    SafeDrawChart handle = new SafeDrawChart((ParentControl as CtrlCommon).InvalidateRegion);
                    // Invoke runs the redraw on the UI thread and blocks the receiving thread
                    // until the redraw returns.
                    ParentControl.Invoke(handle, new object[] { this });
                }
            }
        }
        #region 绘图相关

        public override void DrawBackground(Graphics graphics)
        {
            base.DrawBackground(graphics);
           
            // Dividers sit only on the right edges of the first three columns; the last column has
            // none.
            graphics.DrawLine(QuoteDrawService.PenColorInfopanelInnerTitleBkg, _shDiffer.Right, _shDiffer.Top, _shDiffer.Right, _shDiffer.Bottom);
            graphics.DrawLine(QuoteDrawService.PenColorInfopanelInnerTitleBkg, _sh5MDiffer.Right, _sh5MDiffer.Top, _sh5MDiffer.Right, _sh5MDiffer.Bottom);
            graphics.DrawLine(QuoteDrawService.PenColorInfopanelInnerTitleBkg, _szDiffer.Right, _szDiffer.Top, _szDiffer.Right, _szDiffer.Bottom);
        }
        #endregion
        #region 响应用户操作
        /// <summary>
        /// Every list's row is reset to 0, and the list under the pointer becomes the focused one.
        /// </summary>
        public override void OnMouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            for (int i = 0; i < _ranks.Count; i++)
            {
                _ranks[i].CurrentRowIndex = 0;
                // If the click hits no column, CurrentIndex stays as it was, and the click still
                // goes to that list below.
                if (_ranks[i].ClientRectangle.Contains(e.Location))
                {
                    LastColIndex = CurrentIndex;
                    CurrentIndex = i;


                }
            }

            // The click is forwarded after the reset, so only the focused list can select a row
            // from it.
            _ranks[CurrentIndex].OnMouseDown(sender, e);
            InvalidateRegion(this);
        }

        public override bool OnKeyDown(object sender, KeyEventArgs e)
        {
            // The focused list receives every key first, whatever the key; its own result is not
            // used here.
            _ranks[CurrentIndex].OnKeyDown(sender, e);
            bool handled = false;//已经捕获按键值，不需要其他业务逻辑处理
            int index = 0;
            switch (e.KeyCode)
            {

                // Left moves focus one column left, wrapping from 0 to 3, and keeps the row. For
                // example, from column 0 at row 5, focus goes to column 3 at row 5, and the other
                // lists return to row 0.
                case Keys.Left:

                    LastColIndex = CurrentIndex;
                    CurrentIndex -= 1;
                    if (CurrentIndex < 0)
                    {
                        CurrentIndex = 3;
                    }
                    // The row is read from the old column before every list is reset; read
                    // afterwards, it would always be 0.
                    index = _ranks[LastColIndex].CurrentRowIndex;
                    foreach (StockRank item in _ranks)
                    {
                        item.CurrentRowIndex = 0;
                    }
                    _ranks[CurrentIndex].CurrentRowIndex = index;
                    InvalidateRegion(this);
                    handled = true;
                    break;
                // Right mirrors Left, wrapping from 3 to 0.
                case Keys.Right:
                    LastColIndex = CurrentIndex;
                    CurrentIndex += 1;
                    if (CurrentIndex > 3)
                    {
                        CurrentIndex = 0;
                    }
                    index = _ranks[LastColIndex].CurrentRowIndex;
                    foreach (StockRank item in _ranks)
                    {
                        item.CurrentRowIndex = 0;
                    }
                    _ranks[CurrentIndex].CurrentRowIndex = index;
                    InvalidateRegion(this);
                    handled = true;
                    break;

            }
            // Returns true only for Left and Right; every other key reports unhandled even though
            // the focused list has already received it.
            return handled;
        }
        #endregion
        /// <summary>
        /// Each list is disposed once through its field; _ranks holds the same objects, so it is
        /// only cleared.
        /// </summary>
        public override void Dispose()
        {
            if (_shDiffer != null)
            {
                _shDiffer.Dispose();
                _shDiffer = null;
            }
            if (_sh5MDiffer != null)
            {
                _sh5MDiffer.Dispose();
                _sh5MDiffer = null;
            }
            if (_szDiffer != null)
            {
                _szDiffer.Dispose();
                _szDiffer = null;
            }
            if (_sz5MDiffer != null)
            {
                _sz5MDiffer.Dispose();
                _sz5MDiffer = null;
            }
            if (_ranks != null)
            {
                _ranks.Clear();
                _ranks = null;
            }
            base.Dispose();
        }
    }
}
