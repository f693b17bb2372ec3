/*
 * Shows a live table that ranks contributions to an index, for either the futures or the stock
 * market, and lets the user open an entry's page. SubscribeData sends two requests, one for the
 * stock list and one for the block list. Each reply makes Cm_DoCMReceiveData reload both lists
 * from Dc into a fixed 20-by-4 grid and repaint on the UI thread. DrawBackground renders two
 * header rows and the visible slice of the grid, offset by the scroll position. Clicks, the wheel
 * and double clicks move or use the selected row and column, which the same drawing code
 * highlights.
 */
#region

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using LorreNor;
using SolveZa.Base;
using SolveZa.CommonControls;
using EmQTCP;

#endregion

namespace SolveZa.ContribPoints
{
    public class ContribPointsContainer : QuoteControlBase
    {
        /// <summary>
        /// Selected row, counted from the first visible data row rather than from the start of the
        /// grid, so the grid entry is currentIndex + mouseIndex. A value of -1 means no row is
        /// selected.
        /// </summary>
        private int mouseIndex = -1;
        /// <summary>
        /// Selected quarter of the table, 0 to 3, matching grid column indexes 0 to 3. A value of
        /// -1 means the click fell outside them.
        /// </summary>
        private int mousePosition = -1;
        /// <summary>
        /// Fixed grid of 20 rows of four cells that DrawBackground reads and the receive handler
        /// overwrites in place.
        /// </summary>
        private                 ContribItemList _data;
        /// <summary>
        /// Last lists fetched from Dc; they are replaced wholesale on each reply and may be null.
        /// </summary>
        private                 List<ContributionDataRec> blockData = new List<ContributionDataRec>();
        private                 List<ContributionDataRec> stockData = new List<ContributionDataRec>();

        public ContribPointsContainer()
        {
            _data = new ContribItemList();
            vScroll = new VScrollContainer();
            // The scroll bar gets the visible row count and the fixed total of 20 rows, so its
            // range matches the grid size.
            vScroll.SetScrollData(VisibleRowCount, 20);
            // Scrolling only moves currentIndex and repaints; the data is not reloaded.
            vScroll.PositionChanged += vScroll_PositionChanged;
            // Adding the scroll bar to Charts makes it a child element of this control.
            Charts.Add(vScroll);
        }
        private VScrollContainer vScroll;

        /// <summary>
        /// Index of the first grid row drawn in the top data row, as set by the scroll bar.
        /// </summary>
        private int currentIndex;

        private void vScroll_PositionChanged(int pos)
        {
            currentIndex = pos;
            InvalidateRegion(this);
        }

        public override void SubscribeData()
        {
            // Both packets are always sent together in one Request call; a market other than the
            // two handled sends nothing.
            ReqContributionBlockDataPacket req1 = new ReqContributionBlockDataPacket();
            ReqContributionStockDataPacket req2 = new ReqContributionStockDataPacket();
            List<DataPacket> lst = new List<DataPacket>();
            // MarketFlag 0 selects the futures request and 1 the stock request; the receive
            // handler must query Dc with the matching ReqMarketType.
            if (Market == MarketType.CNFuturesSubscribe)
            {
                req1.MarketFlag = 0;
                req2.MarketFlag = 0;
                lst.Add(req1);
                lst.Add(req2);
                Cm.Request(lst);
            }
            else if (Market == MarketType.CNStockSubscribe)
            {
                req1.MarketFlag = 1;
                req2.MarketFlag = 1;
                lst.Add(req1);
                lst.Add(req2);
                Cm.Request(lst);
            }
        }

        public override void Cm_DoCMReceiveData(object sender, CMRecvDataEventArgs e)
        {
            // Either reply type triggers a full reload of both lists, so one reply for one list
            // also refreshes the other from whatever Dc currently holds.
            if (e.DataPacket is ResContributionBlockDataPacket || e.DataPacket is ResContributionStockDataPacket)
            {
                // The handler runs off the UI thread; the handle check comes first because Invoke
                // needs a created window handle, and the cast below needs CtrlCommon.
                if (ParentControl.IsHandleCreated && ParentControl is CtrlCommon)
                {
                    if (Market == MarketType.CNFuturesSubscribe)
                    {
                        // The boolean argument picks the list: false goes to blockData and true to
                        // stockData.
                        blockData = Dc.GetContributionData(ReqMarketType.MT_FUTURES, false);
                        stockData = Dc.GetContributionData(ReqMarketType.MT_FUTURES, true);
                    }
                    else if (Market == MarketType.CNStockSubscribe)
                    {
                        blockData = Dc.GetContributionData(ReqMarketType.MT_SH, false);
                        stockData = Dc.GetContributionData(ReqMarketType.MT_SH, true);
                    }
                    if (stockData != null)
                    {
                        // Grid column 0 takes the first entries of the stock list in order, at
                        // most 20. Name is looked up from Dc by code, and Value is taken from the
                        // record's Price.
                        for (int i = 0; i < 20 && i < stockData.Count; i++)
                        {
                            _data.DataList[i][0].Name = Dc.GetFieldDataString(stockData[i].Code, FieldIndex.name);
                            _data.DataList[i][0].Value = stockData[i].Price;
                            _data.DataList[i][0].Code = stockData[i].Code;
                        }
                        // Grid column 1 is filled from the end of the stock list backward, so row
                        // 0 holds the last record. With 30 records, rows 0 to 19 take records 29
                        // down to 10.
                        int j = stockData.Count - 1;
                        int k = 0;
                        while (j > 0)
                        {
                            // The grid has only 20 rows, so filling stops once k reaches 20.
                            if (k == 20)
                            {
                                break;
                            }
                            _data.DataList[k][1].Name = Dc.GetFieldDataString(stockData[j].Code, FieldIndex.name);
                            _data.DataList[k][1].Value = stockData[j].Price;
                            _data.DataList[k][1].Code = stockData[j].Code;
                            j--;
                            k++;
                        }
                    }
                    if (blockData != null)
                    {
                        // Block list, laid out like the stock list: column 2 is filled from its
                        // start and column 3 from its end.
                        for (int i = 0; i < 20 && i < blockData.Count; i++)
                        {
                            _data.DataList[i][2].Name = Dc.GetFieldDataString(blockData[i].Code, FieldIndex.name);
                            _data.DataList[i][2].Value = blockData[i].Price;
                            _data.DataList[i][2].Code = blockData[i].Code;
                        }
                        int j = blockData.Count - 1;
                        int k = 0;
                        while (j > 0)
                        {
                            if (k == 20)
                            {
                                break;
                            }
                            _data.DataList[k][3].Name = Dc.GetFieldDataString(blockData[j].Code, FieldIndex.name);
                            _data.DataList[k][3].Value = blockData[j].Price;
                            _data.DataList[k][3].Code = blockData[j].Code;
                            j--;
                            k++;
                        }
                    }
                    // The repaint is marshalled through Invoke, so InvalidateRegion runs on the
                    // thread that owns the parent control.
                    SafeDrawChart invoker = ((CtrlCommon)ParentControl).InvalidateRegion;
                    ((CtrlCommon)ParentControl).Invoke(invoker, this);
                }
            }
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            // The scroll bar fills a 15-pixel strip on the right, starting one RowHeight below the
            // top, below the title row. Every column width elsewhere subtracts the same 15 pixels.
            vScroll.ClientRectangle = new Rectangle(ClientRectangle.X + ClientRectangle.Width - 15, Convert.ToInt32(ClientRectangle.Y + RowHeight), 15, Convert.ToInt32(ClientRectangle.Height - RowHeight));
            // Resizing changes VisibleRowCount, so the scroll range is set again.
            vScroll.SetScrollData(VisibleRowCount, 20);
            InvalidateRegion(this);
        }


        public override void DrawBackground(Graphics graphics)
        {
            base.DrawBackground(graphics);
            // First header row: a filled title band, with its left half labelling the stock
            // columns and its right half the block columns.
            RectangleF rect = new RectangleF(ClientRectangle.X, ClientRectangle.Y, ClientRectangle.Width, RowHeight);
            graphics.FillRectangle(QuoteDrawService.BrushColorTitleBackground, rect);
            rect = new RectangleF(ClientRectangle.X, ClientRectangle.Y, ClientRectangle.Width / 2.0f, RowHeight);

            graphics.DrawString("个股贡献指数点数", QuoteFontManager.CurrentQuoteFont.Font10, QuoteDrawService.BrushColorSame, rect, QuoteDrawService.StringFormat_VCenter_HCenter);
            rect = new RectangleF(ClientRectangle.X + ClientRectangle.Width / 2.0f, ClientRectangle.Y, ClientRectangle.Width / 2.0f, RowHeight);

            graphics.DrawString("板块贡献指数点数", QuoteFontManager.CurrentQuoteFont.Font10, QuoteDrawService.BrushColorSame, rect, QuoteDrawService.StringFormat_VCenter_HCenter);

            // Second header row: the width minus the scroll strip is split into eight equal
            // columns. With a width of 415, each column is (415 - 15) / 8 = 50 pixels, and column
            // n starts at X + 50 * n.
            rect = new RectangleF(ClientRectangle.X, ClientRectangle.Y + RowHeight, (ClientRectangle.Width - 15) / 8.0f, RowHeight);

            graphics.DrawString("股票名称", QuoteFontManager.CurrentQuoteFont.Font10, QuoteDrawService.BrushColorSame, rect, QuoteDrawService.StringFormat_VCenter_HCenter);
            rect = new RectangleF(ClientRectangle.X + (ClientRectangle.Width - 15) / 8.0f, ClientRectangle.Y + RowHeight, (ClientRectangle.Width - 15) / 8.0f, RowHeight);
            graphics.DrawString("最高贡献点数", QuoteFontManager.CurrentQuoteFont.Font10, QuoteDrawService.BrushColorSame, rect, QuoteDrawService.StringFormat_VCenter_HCenter);
            rect = new RectangleF(ClientRectangle.X + ((ClientRectangle.Width - 15) / 8.0f)*2, ClientRectangle.Y + RowHeight, (ClientRectangle.Width - 15) / 8.0f, RowHeight);

            graphics.DrawString("股票名称", QuoteFontManager.CurrentQuoteFont.Font10, QuoteDrawService.BrushColorSame, rect, QuoteDrawService.StringFormat_VCenter_HCenter);
            rect = new RectangleF(ClientRectangle.X + ((ClientRectangle.Width - 15) / 8.0f)*3, ClientRectangle.Y + RowHeight, (ClientRectangle.Width - 15) / 8.0f, RowHeight);
            graphics.DrawString("最低贡献点数", QuoteFontManager.CurrentQuoteFont.Font10, QuoteDrawService.BrushColorSame, rect, QuoteDrawService.StringFormat_VCenter_HCenter);

            rect = new RectangleF(ClientRectangle.X + ((ClientRectangle.Width - 15) / 8.0f)*4, ClientRectangle.Y + RowHeight, (ClientRectangle.Width - 15) / 8.0f, RowHeight);
            graphics.DrawString("板块名称", QuoteFontManager.CurrentQuoteFont.Font10, QuoteDrawService.BrushColorSame, rect, QuoteDrawService.StringFormat_VCenter_HCenter);

            rect = new RectangleF(ClientRectangle.X + ((ClientRectangle.Width - 15) / 8.0f)*5, ClientRectangle.Y + RowHeight, (ClientRectangle.Width - 15) / 8.0f, RowHeight);
            graphics.DrawString("最高贡献点数", QuoteFontManager.CurrentQuoteFont.Font10, QuoteDrawService.BrushColorSame, rect, QuoteDrawService.StringFormat_VCenter_HCenter);
            rect = new RectangleF(ClientRectangle.X + ((ClientRectangle.Width - 15) / 8.0f)*6, ClientRectangle.Y + RowHeight, (ClientRectangle.Width - 15) / 8.0f, RowHeight);
            graphics.DrawString("板块名称", QuoteFontManager.CurrentQuoteFont.Font10, QuoteDrawService.BrushColorSame, rect, QuoteDrawService.StringFormat_VCenter_HCenter);
            rect = new RectangleF(ClientRectangle.X + ((ClientRectangle.Width - 15) / 8.0f)*7, ClientRectangle.Y + RowHeight, (ClientRectangle.Width - 15) / 8.0f, RowHeight);
            graphics.DrawString("最低贡献点数", QuoteFontManager.CurrentQuoteFont.Font10, QuoteDrawService.BrushColorSame, rect, QuoteDrawService.StringFormat_VCenter_HCenter);

            // Two rows of the visible count go to headers, so VisibleRowCount - 2 data rows fit.
            // Data row i is drawn at Y + (i + 2) * RowHeight.
            for (int i = 0; i < VisibleRowCount - 2; i++)
            {
                // Drawing stops at the end of the 20-row grid. With currentIndex 15 and 10 visible
                // data rows, only grid rows 15 to 19 are drawn.
                if (i >= 20 || i + currentIndex >= 20)
                {
                    return;
                }
                // The highlight is drawn before the row text so the text stays on top of the fill.
                if (i == mouseIndex)
                {
                    switch (mousePosition)
                    {
                        case 0:
                        {
                            // A highlight cell is a quarter of the table width and covers one name
                            // column and its value column. With a width of 415, quarter 2 starts
                            // at X + 200 and is 100 pixels wide.
                            Rectangle frameSel = new Rectangle(ClientRectangle.X,
                                Convert.ToInt32(ClientRectangle.Y + (i + 2)*RowHeight), (ClientRectangle.Width - 15)/4,
                                Convert.ToInt32(RowHeight));
                            graphics.FillRectangle(QuoteDrawService.BrushColorBlue, frameSel);
                            graphics.DrawRectangle(QuoteDrawService.PenFrameDash, frameSel);
                            break;
                        }
                        case 1:
                        {
                            Rectangle frameSel = new Rectangle(ClientRectangle.X + (ClientRectangle.Width - 15)/4,
                                Convert.ToInt32(ClientRectangle.Y + (i + 2)*RowHeight), (ClientRectangle.Width - 15)/4,
                                Convert.ToInt32(RowHeight));
                            graphics.FillRectangle(QuoteDrawService.BrushColorBlue, frameSel);
                            graphics.DrawRectangle(QuoteDrawService.PenFrameDash, frameSel);
                            break;
                        }
                        case 2:
                        {
                            Rectangle frameSel = new Rectangle(ClientRectangle.X + 2*(ClientRectangle.Width - 15)/4,
                                Convert.ToInt32(ClientRectangle.Y + (i + 2)*RowHeight), (ClientRectangle.Width - 15)/4,
                                Convert.ToInt32(RowHeight));
                            graphics.FillRectangle(QuoteDrawService.BrushColorBlue, frameSel);
                            graphics.DrawRectangle(QuoteDrawService.PenFrameDash, frameSel);
                            break;
                        }
                        case 3:
                        {
                            Rectangle frameSel = new Rectangle(ClientRectangle.X + 3*(ClientRectangle.Width - 15)/4, Convert.ToInt32(ClientRectangle.Y + (i + 2)*RowHeight), (ClientRectangle.Width - 15)/4, Convert.ToInt32(RowHeight));
                            graphics.FillRectangle(QuoteDrawService.BrushColorBlue, frameSel);
                            graphics.DrawRectangle(QuoteDrawService.PenFrameDash, frameSel);
                            break;
                        }
                    }
                }

                // Each grid column uses two text columns: a centered name and a right-aligned
                // value with two decimals, coloured by its sign.
                rect = new RectangleF(ClientRectangle.X, ClientRectangle.Y + (i + 2)*RowHeight, (ClientRectangle.Width - 15)/8.0f, RowHeight);
                graphics.DrawString(_data.DataList[i + currentIndex][0].Name, QuoteFontManager.CurrentQuoteFont.Font10, QuoteDrawService.BrushColorSame, rect, QuoteDrawService.StringFormat_VCenter_HCenter);
                rect = new RectangleF(ClientRectangle.X + (ClientRectangle.Width - 15)/8.0f, ClientRectangle.Y + (i + 2)*RowHeight, (ClientRectangle.Width - 15)/8.0f, RowHeight);
                graphics.DrawString(_data.DataList[i + currentIndex][0].Value.ToString("F2"), QuoteFontManager.CurrentQuoteFont.Font10, GetBrush(_data.DataList[i + currentIndex][0].Value), rect, QuoteDrawService.StringFormat_VCenter_HRight);
                rect = new RectangleF(ClientRectangle.X + ((ClientRectangle.Width - 15)/8.0f)*2, ClientRectangle.Y + (i + 2)*RowHeight, (ClientRectangle.Width - 15)/8.0f, RowHeight);

                graphics.DrawString(_data.DataList[i + currentIndex][1].Name, QuoteFontManager.CurrentQuoteFont.Font10, QuoteDrawService.BrushColorSame, rect, QuoteDrawService.StringFormat_VCenter_HCenter);
                rect = new RectangleF(ClientRectangle.X + ((ClientRectangle.Width - 15)/8.0f)*3, ClientRectangle.Y + (i + 2)*RowHeight, (ClientRectangle.Width - 15)/8.0f, RowHeight);
                graphics.DrawString(_data.DataList[i + currentIndex][1].Value.ToString("F2"), QuoteFontManager.CurrentQuoteFont.Font10, GetBrush(_data.DataList[i + currentIndex][1].Value), rect, QuoteDrawService.StringFormat_VCenter_HRight);

                rect = new RectangleF(ClientRectangle.X + ((ClientRectangle.Width - 15)/8.0f)*4, ClientRectangle.Y + (i + 2)*RowHeight, (ClientRectangle.Width - 15)/8.0f, RowHeight);
                graphics.DrawString(_data.DataList[i + currentIndex][2].Name, QuoteFontManager.CurrentQuoteFont.Font10, QuoteDrawService.BrushColorSame, rect, QuoteDrawService.StringFormat_VCenter_HCenter);
                rect = new RectangleF(ClientRectangle.X + ((ClientRectangle.Width - 15)/8.0f)*5, ClientRectangle.Y + (i + 2)*RowHeight, (ClientRectangle.Width - 15)/8.0f, RowHeight);
                graphics.DrawString(_data.DataList[i + currentIndex][2].Value.ToString("F2"), QuoteFontManager.CurrentQuoteFont.Font10, GetBrush(_data.DataList[i + currentIndex][2].Value), rect, QuoteDrawService.StringFormat_VCenter_HRight);
                rect = new RectangleF(ClientRectangle.X + ((ClientRectangle.Width - 15)/8.0f)*6, ClientRectangle.Y + (i + 2)*RowHeight, (ClientRectangle.Width - 15)/8.0f, RowHeight);
                graphics.DrawString(_data.DataList[i + currentIndex][3].Name, QuoteFontManager.CurrentQuoteFont.Font10, QuoteDrawService.BrushColorSame, rect, QuoteDrawService.StringFormat_VCenter_HCenter);
                rect = new RectangleF(ClientRectangle.X + ((ClientRectangle.Width - 15)/8.0f)*7, ClientRectangle.Y + (i + 2)*RowHeight, (ClientRectangle.Width - 15)/8.0f, RowHeight);
                graphics.DrawString(_data.DataList[i + currentIndex][3].Value.ToString("F2"), QuoteFontManager.CurrentQuoteFont.Font10, GetBrush(_data.DataList[i + currentIndex][3].Value), rect, QuoteDrawService.StringFormat_VCenter_HRight);
            }
        }

        public override bool OnMouseWheel(object sender, MouseEventArgs e)
        {
            // A positive Delta (wheel up) moves the selection up, and a negative one moves it
            // down. Each step changes it by at most one row.
            if (e.Delta > 0 && mouseIndex > 0)
            {
                mouseIndex--;
            }
            if (e.Delta < 0 && mouseIndex < VisibleRowCount - 2)
            {
                mouseIndex++;
            }
            // When the selection moves past the last visible data row (VisibleRowCount - 3) or
            // reaches the top, it is pulled back one row and the wheel is forwarded to the scroll
            // bar. The list then scrolls under a fixed selection. With VisibleRowCount 12, a
            // selection of 9 moved to 10 returns to 9 and the view scrolls.
            if (mouseIndex > VisibleRowCount - 3 || mouseIndex == 0)
            {
                if (mouseIndex > 0)
                {
                    mouseIndex--;
                }
                if (mouseIndex == 0)
                {
                    InvalidateRegion(this);
                }
                vScroll.OnMouseWheel(sender, e);
            }
            else
            {
                InvalidateRegion(this);
            }
            // Returns true in every case.
            return true;
        }

        public override void OnMouseClick(object sender, MouseEventArgs e)
        {
            base.OnMouseClick(sender, e);
            // Key is the row and Value is the quarter, and either can be -1. Both are stored, so a
            // click outside the data clears the selection.
            KeyValuePair<int, int> mouseinx = CalculateMouseIndex(e.X, e.Y);
            mouseIndex = mouseinx.Key;
            mousePosition = mouseinx.Value;
            // A click outside any data row does not repaint here, so an old highlight stays until
            // the next repaint.
            if (mouseIndex >= 0)
            {
                InvalidateRegion(this);
            }
        }

        public override void OnMouseDoubleClick(object sender, MouseEventArgs e)
        {
            base.OnMouseDoubleClick(sender, e);
            // Requires both a row and a quarter. The grid entry is found by adding the scroll
            // offset to the visible row.
            if (mouseIndex >= 0 && mousePosition >= 0 && mouseIndex + currentIndex < _data.DataList.Count)
            {
                // The selected cell's Code is formatted into a navigation string that GotoPage
                // opens.
                string url = string.Format("EM://quoteloader?view=quotestockview&type=trend&code={0}", _data.DataList[currentIndex + mouseIndex][mousePosition].Code);
                GotoPage(url);
            }
        }

        /// <summary>
        /// 计算鼠标所在的位置
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        private KeyValuePair<int, int> CalculateMouseIndex(int x, int y)
        {
            // Rows are measured from the top of the control, and the two header rows are
            // subtracted. The quotient is rounded down, so any point in a row maps to that row. With
            // RowHeight 20 and y 95 pixels below the top, 95 / 20 = 4.75 becomes 4, and 4 - 2
            // gives data row 2. A value of -1 means no data row.
            int h = (int)Math.Floor((double)(y - ClientRectangle.Y)/RowHeight) - 2;
            // Rows beyond the grid's 20 entries, after adding the scroll offset, count as no row.
            if (h < 0 || h + currentIndex >= _data.DataList.Count)
            {
                h = -1;
            }
            // Integer division by the quarter width picks the column. With a width of 415 and x
            // 230 pixels from the left, 230 / 100 gives column 2.
            int v = Convert.ToInt32(x - ClientRectangle.X)/((ClientRectangle.Width - 15)/4);
            // Points over the scroll strip, or past the fourth quarter because of integer
            // rounding, count as no column.
            if (x > ClientRectangle.X + ClientRectangle.Width - 15 || v > 3)
            {
                v = -1;
            }
            return new KeyValuePair<int, int>(h, v);
        }

        private Brush GetBrush(float val)
        {
            // Chooses the value colour by sign only: 1.5 draws with the up brush, 0 with the
            // neutral brush, and -0.3 with the down brush.
            if (val > 0)
            {
                return QuoteDrawService.BrushColorUp;
            }
            if (val == 0)
            {
                return QuoteDrawService.BrushColorSame;
            }
            return QuoteDrawService.BrushColorDown;
        }

        #region Nested type: ContribItem

        /// <summary>
        /// One cell of the grid: the code used for navigation, the display name and the value drawn
        /// with two decimals.
        /// </summary>
        private class ContribItem
        {
            private int _code1;
            private string _name;
            private float _value;

            public int Code
            {
                get { return _code1; }
                set { _code1 = value; }
            }
            public string Name
            {
                get { return _name; }
                set { _name = value; }
            }

            public float Value
            {
                get { return _value; }
                set { _value = value; }
            }
        }

        #endregion

        #region Nested type: ContribItemList

        /// <summary>
        /// Preallocates all 20 rows of four cells so the receive and draw code can index any row
        /// from 0 to 19 without creating or null-checking items. The code in this class never
        /// resizes the list.
        /// </summary>
        private class ContribItemList
        {
            private readonly List<ContribItem[]> _data;

            public ContribItemList()
            {
                _data = new List<ContribItem[]>(20);
                for (int i = 0; i < 20; i++)
                {
                    // Slots 0 to 3 are the stock-front, stock-back, block-front and block-back
                    // columns filled by Cm_DoCMReceiveData.
                    ContribItem[] item = new ContribItem[4];
                    item[0] = new ContribItem();
                    item[1] = new ContribItem();
                    item[2] = new ContribItem();
                    item[3] = new ContribItem();
                    _data.Add(item);
                }
            }

            public List<ContribItem[]> DataList
            {
                get { return _data; }
            }
        }

        #endregion
    }
}
