/*
 * Draws a tick-by-tick trade table onto a Graphics surface: a title strip, a grid of repeated
 * groups of four columns (time, price, change, volume), a header row and the visible ticks. Layout
 * is worked out once, on the first Paint, from ClientRectangle; it picks how many column groups
 * fit and how many rows the area holds, and every later drawing step reads FieldWidth, RowsCount
 * and WidthTotalCount from that result. Paint runs the title, grid, header and data steps in that
 * order, each guarded separately. The title step also refreshes the parent container's Market,
 * which the data step then uses to convert volumes. Ticks fill one group top to bottom before
 * moving to the next, starting at Pos.
 */
using LorreNor;
using SolveZa.Service;
using DalsaVexDataCore;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace SolveZa.ZhubiChengJiao
{
    /// <summary>
    /// Holds the layout state and the data to draw; PaintTitle dereferences ParentContainer, and
    /// the data steps read TickDealDatas, Pos, PreClose and StrFormat, so these are set before
    /// Paint is called.
    /// </summary>
    class ZhubiDealPainter
    {
        /// <summary>
        /// Supplies Code for the market lookup in PaintTitle and receives the resulting Market,
        /// which PaintByData passes on to the volume conversion.
        /// </summary>
        public ZhubiDealContainer ParentContainer;
        /// <summary>
        /// Number of four-column groups laid side by side; CalculateWidthAndCount sets it to a
        /// value from 1 to WidthTotalMaxCount.
        /// </summary>
        public int WidthTotalCount
        {
            get { return _widthTotalCount; }
            set { _widthTotalCount = value; }
        }
        /// <summary>
        /// Data rows per group, not counting the header row; multiplied by WidthTotalCount it gives
        /// how many ticks fit on screen.
        /// </summary>
        public int RowsCount
        {
            get { return _rowsCount; }
            set { _rowsCount = value; }
        }
        /// <summary>
        /// Width of a one-unit column (price or change); the time and volume columns are Multiple
        /// times wider.
        /// </summary>
        private float FieldWidth = 0f;
        /// <summary>
        /// Leftover pixels below the last full row, so the vertical grid lines stop at the last row
        /// boundary instead of the control's bottom.
        /// </summary>
        private float SufHeight = 0f;
        private string[] Fields = { "时间", "成交价", "涨跌", "手数" };
        private int FieldHeight = QuoteFontManager.Caculate_Dpi_PX(20);
        public int TitileHeight = QuoteFontManager.Caculate_Dpi_PX(30);
        /// <summary>
        /// Pixels reserved on the right, excluded from the width the column groups share.
        /// </summary>
        public int ScrollToolWidth = 15;
        /// <summary>
        /// Exclusive bounds that a candidate FieldWidth must fall between to be accepted.
        /// </summary>
        private int MinFieldWidth = 40;
        private int MaxFieldWidth = 80;
        /// <summary>
        /// Width ratio of the time and volume columns to the price and change columns; with 1.5,
        /// one group spans 5 field widths.
        /// </summary>
        private float Multiple = 1.5f;
        private int WidthTotalMaxCount = 4;
        private int FieldCount = 0;

        public List<OneTickDataRec> TickDealDatas
        {
            get
            {
                return this._tickDealDatas;
            }
            set
            {
                this._tickDealDatas = value;
            }
        }
        /// <summary>
        /// Index into TickDealDatas of the first visible tick; PaintDataRow clamps it into range
        /// before drawing.
        /// </summary>
        public int Pos
        {
            get
            {
                return this._pos;
            }
            set
            {
                this._pos = value;
            }
        }
        public string StockName
        {
            get
            {
                return this._stockName;
            }
            set
            {
                this._stockName = value;
            }
        }
        public Rectangle ClientRectangle
        {
            get
            {
                return this._clientRectangle;
            }
            set
            {
                this._clientRectangle = value;
            }
        }
        /// <summary>
        /// Previous close, in the same units as the displayed price (raw Price divided by 1000); it
        /// decides the up, down or same colour and the change value.
        /// </summary>
        public float PreClose;

        /// <summary>
        /// Set after the first Paint so layout is computed only once; nothing here resets it, so a
        /// later change of ClientRectangle is not reflected until CalculateWidthAndCount is called
        /// again.
        /// </summary>
        private bool IsPostBackFlag = false;
        /// <summary>
        /// Numeric format string for price and change; the price is also rounded through it before
        /// any comparison.
        /// </summary>
        public string StrFormat;

        private int _widthTotalCount = 0;
        private int _rowsCount = 0;
        private List<OneTickDataRec> _tickDealDatas;
        private int _pos = 0;
        private string _stockName;
        private Rectangle _clientRectangle;

        public ZhubiDealPainter()
        {
            FieldCount = Fields.Length;
        }

        /// <summary>
        /// Fits rows by integer division, subtracting one for the header row, then tries group
        /// counts from WidthTotalMaxCount down to 1 and keeps the first whose field width lies
        /// strictly between MinFieldWidth and MaxFieldWidth. If none does, the four-group values
        /// set before the loop stay. Example: a usable width of 800 gives 800/20 = 40 for four
        /// groups, which is not above 40, so three groups at about 53.3 are chosen.
        /// </summary>
        public void CalculateWidthAndCount()
        {
            // E.g. with FieldHeight 20 and TitileHeight 30, a height of 235 gives 205/20 = 10
            // rows, minus the header row = 9 data rows, and SufHeight 235 - 30 - 200 = 5.
            this.RowsCount = (this.ClientRectangle.Height - this.TitileHeight) / FieldHeight - 1;
            SufHeight = ClientRectangle.Height - this.TitileHeight - (RowsCount + 1) * FieldHeight;
            var lastFieldWidth = 0f;
            this.WidthTotalCount = WidthTotalMaxCount;
            // The scroll width and 2 extra pixels are excluded; the division is in float because
            // Multiple is a float.
            FieldWidth = (this.ClientRectangle.Width - this.ScrollToolWidth - 2) / (WidthTotalMaxCount * (2 + 2 * Multiple));

            for (var i = this.WidthTotalMaxCount; i > 0; i--)
            {
                lastFieldWidth = (this.ClientRectangle.Width - this.ScrollToolWidth - 2) / (i * (2 + 2 * Multiple));
                if (lastFieldWidth > this.MinFieldWidth && lastFieldWidth < MaxFieldWidth)
                {
                    this.WidthTotalCount = i;
                    this.FieldWidth = lastFieldWidth;
                    break;
                }
            }
        }

        /// <summary>
        /// The four steps run in order, each in its own try block, so an exception in one is logged
        /// and the remaining steps still draw.
        /// </summary>
        public void Paint(Graphics g)
        {
            if(!IsPostBackFlag)
            {
                CalculateWidthAndCount();
                IsPostBackFlag = true;
            }
            
            try
            {
                PaintTitle(g);
            }
            catch (Exception ex)
            {
                LogUtilities.LogMessage("drawTitle Exception:" + ex.Message);
            }
            try
            {
                PaintChart(g);
            }
            catch (Exception ex)
            {
                LogUtilities.LogMessage("drawTable Exception:" + ex.Message);
            }
            try
            {
                PaintFieldName(g);
            }
            catch (Exception ex)
            {
                LogUtilities.LogMessage("drawField Exception:" + ex.Message);
            };
            try
            {
                PaintDataRow(g);
            }
            catch (Exception ex)
            {
                LogUtilities.LogMessage("drawData Exception:" + ex.Message);
            }
        }

        /// <summary>
        /// Centres the title in the top strip, then looks up the market for the parent's code and
        /// stores it, which PaintByData relies on for the volume conversion.
        /// </summary>
        private void PaintTitle(Graphics g)
        {
            Rectangle rectangle;
            rectangle = new Rectangle(this.ClientRectangle.X, this.ClientRectangle.Y, this.ClientRectangle.Width, this.TitileHeight);
            string title = "";
            if (this.TickDealDatas == null)
            {
                title = this.StockName + "逐笔明细";
            }
            else
            {
                title = this.StockName + "逐笔明细";
            }
            g.DrawString(title
                , QuoteFontManager.CurrentQuoteFont.Font16B
                , QuoteDrawService.BruDealDetailTextColor
                , rectangle
                , QuoteDrawService.StringFormat_VCenter_HCenter);

            this.ParentContainer.Market = DataCenterCore.CreateInstance().GetMarketType(this.ParentContainer.Code);
            switch (this.ParentContainer.Market)
            {
                case MarketType.MarketTypeHuA:
                case MarketType.MarketTypeHuB:
                case MarketType.MarketTypeShangZhiHuA:
                case MarketType.MarketTypeShangZhiHuB:
                case MarketType.MarketTypeZheng125:
                case MarketType.MarketTypeZheng126:
                case MarketType.MarketTypeZheng127:
                case MarketType.MarketTypeZheng128:
                case MarketType.MarketTypeSHZhiShuHuA:
                case MarketType.MarketTypeSZHuA:
                case MarketType.MarketTypeSZHuB:
                case MarketType.MarketTypeSZZhiShuHuA:
                case MarketType.MarketTypeZhengWangShangA:
                case MarketType.MarketTypeZhengWangShangB:
                case MarketType.MarketTypeZhengWangShenA:
                case MarketType.MarketTypeZhengWangShenB:
                case MarketType.MarketTypeWaiHuiCheng:
                case MarketType.MarketTypeStockOrZhiShu:
                case MarketType.MarketTypeShangkeHuA:
                case MarketType.MarketTypeShenkeHuA:
                    {
                        // The legend box starts just right of the centred title and runs to the
                        // right edge, so right-aligned text cannot overlap the title; it explains
                        // the highlight colours PaintByData uses for trades worth 200000 or more.
                        var titleDayWidth = g.MeasureString(title, QuoteFontManager.CurrentQuoteFont.Font16B).Width;
                        RectangleF rectangleF2 = new RectangleF(ClientRectangle.X + ClientRectangle.Width / 2F + titleDayWidth / 2, ClientRectangle.Y,
                            ClientRectangle.Width / 2F - titleDayWidth / 2, TitileHeight);

                        g.DrawString("青色和紫色的现手分别表示成交金额大于20万的内外盘分时成交 ", QuoteFontManager.CurrentQuoteFont.Font9, QuoteDrawService.BrushColorSame, rectangleF2, QuoteDrawService.StringFormat_VCenter_HRight);
                    }
                    break;
                // These markets, like every value not listed above, get no legend.
                case MarketType.MarketTypeHangQingPaiHangBang:
                case MarketType.MarketTypeShiJieZhiShu:
                case MarketType.MarketTypeWaiHuiJiJin:
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// For each group, draws five vertical lines at the column boundaries; j == 4 does not
        /// advance currentX, so a group's last line and the next group's first line share an x. The
        /// horizontal lines then run from the left edge to the final x, the right edge of the last
        /// group.
        /// </summary>
        private void PaintChart(Graphics g)
        {
            float currentX = ClientRectangle.X;
            for (var i = 0; i < WidthTotalCount; i++)
            {
                for (var j = 0; j <= FieldCount; j++)
                {
                    //绘制竖线
                    var p1 = new PointF(currentX, ClientRectangle.Y + this.TitileHeight);
                    var p2 = new PointF(currentX, ClientRectangle.Y + ClientRectangle.Height - SufHeight);
                    g.DrawLine(QuoteDrawService.PenDealDetailFrameColor, p1, p2);
                    //竖线移到下一个栏位
                    if (j == 1 || j == 2)
                    {
                        currentX += FieldWidth;
                    }
                    // Time (j 0) and volume (j 3) are the wide columns; price and change advance
                    // by one field width.
                    if (j == 0 || j == 3)
                    {
                        currentX += FieldWidth * Multiple;
                    }
                }
            }//end for

            //绘制横线
            var currentY = ClientRectangle.Y + this.TitileHeight;
            // RowsCount + 2 lines bound the header row and every data row; the last one meets the
            // bottom of the vertical lines because SufHeight was excluded from them.
            for (var i = 0; i <= RowsCount + 1; i++)
            {
                var p1 = new PointF(ClientRectangle.X, currentY);
                var p2 = new PointF(currentX, currentY);
                g.DrawLine(QuoteDrawService.PenDealDetailFrameColor, p1, p2);
                //横线移到下一个栏位
                currentY += FieldHeight;
            }
        }//end chart
        /// <summary>
        /// Walks the same column widths as PaintChart so each header label is centred in its cell,
        /// 2 pixels below the title strip.
        /// </summary>
        private void PaintFieldName(Graphics g)
        {
            float currentX = this.ClientRectangle.X + 0;
            for (var i = 0; i < this.WidthTotalCount; i++)
            {
                for (var j = 1; j <= this.FieldCount; j++)
                {
                    RectangleF fieldNameRectangle;
                    if (j == 2 || j == 3)
                    {
                        fieldNameRectangle = new RectangleF(currentX,
                            this.ClientRectangle.Y + this.TitileHeight + 2,
                            FieldWidth, FieldHeight);
                        currentX += FieldWidth;
                    }
                    else
                    {
                        // The drawn width is rounded to an int while currentX advances by the
                        // unrounded value, so later cells stay aligned with the grid lines.
                        fieldNameRectangle = new RectangleF(currentX,
                            this.ClientRectangle.Y + this.TitileHeight + 2,
                            Convert.ToInt32(FieldWidth * this.Multiple), FieldHeight);
                        currentX += FieldWidth * Multiple;
                    }

                    g.DrawString(this.Fields[j - 1],
                        QuoteFontManager.CurrentQuoteFont.Font10,
                        QuoteDrawService.BruDealDetailTextColor,
                        fieldNameRectangle, QuoteDrawService.StringFormat_VCenter_HCenter);
                }
            }
        }
        /// <summary>
        /// Clamps Pos so the window never runs past the end, then fills the visible slots. Capacity
        /// is WidthTotalCount * RowsCount; with fewer ticks than that, Pos ends at 0 and the second
        /// loop draws them all.
        /// </summary>
        private void PaintDataRow(Graphics g)
        {
            if (this.TickDealDatas == null)
            {
                return;
            }
            // Example: with 100 ticks, capacity 27 and Pos 90, Pos becomes 73, so slots 0 to 26
            // show ticks 73 to 99. With 10 ticks the bound is negative and the next check resets
            // Pos to 0.
            if (this.Pos > this.TickDealDatas.Count - this.WidthTotalCount * this.RowsCount)
            {
                this.Pos = this.TickDealDatas.Count - this.WidthTotalCount * this.RowsCount;
            }
            if (this.Pos < 0)
            {
                this.Pos = 0;
            }

            var timeFlag = 1;
            //数据够多
            if (this.TickDealDatas.Count - this.Pos + 1 > this.WidthTotalCount * this.RowsCount)
            {
                //数据够填充外框
                for (var i = 0; i < this.WidthTotalCount * this.RowsCount; i++)
                {
                    var currentTickData = this.TickDealDatas[this.Pos + i];
                    OneTickDataRec preTickData = null;
                    //数据没用完
                    if (this.Pos != 0 || i != 0)
                    {
                        preTickData = this.TickDealDatas[this.Pos + i - 1];
                    }

                    //当显示非第一条时要判断时间和前一个时间是否相同，
                    //如果相同不再显示时间
                    if (i != 0 && this.TickDealDatas[this.Pos + i].Time == this.TickDealDatas[this.Pos + i - 1].Time)
                    {
                        timeFlag++;
                    }
                    else
                    {
                        timeFlag = 1;
                    }

                    // i is the slot, not the list index, because PaintByData derives the row and
                    // column from it.
                    this.PaintByData(currentTickData, preTickData, i, g, timeFlag);
                }//end for
                return;
            }

            //所有显示的数据
            for (var i = this.Pos; i < this.TickDealDatas.Count; i++)
            {
                var currentTickData = this.TickDealDatas[i];
                OneTickDataRec preTickData = null;
                if (i > 0)
                {
                    preTickData = this.TickDealDatas[i - 1];
                }
                //当显示非第一条时要判断时间和前一个时间是否相同，
                //如果相同不再显示时间
                if (i != this.Pos && this.TickDealDatas[i].Time == this.TickDealDatas[i - 1].Time)
                {
                    timeFlag++;
                }
                else
                {
                    timeFlag = 1;
                }
                this.PaintByData(currentTickData, preTickData, i, g, timeFlag);

            }//end for
        }

        /// <summary>
        /// Places one tick in its cell and draws the time, the price with an arrow against the
        /// previous tick, the change from PreClose and the coloured volume. index is a slot number
        /// filled column by column: with 9 rows, index 12 is row 3 of group 1.
        /// </summary>
        private void PaintByData(OneTickDataRec data, OneTickDataRec preData, int index, Graphics g, int timeFlag)
        {
            var rowIndex = index % this.RowsCount;
            var columnIndex = index / this.RowsCount;
            //时间
            var timeY = this.ClientRectangle.Y + this.TitileHeight + (rowIndex + 1) * this.FieldHeight;
            var timeX = this.ClientRectangle.X + columnIndex * ((2 + 2 * this.Multiple) * this.FieldWidth);
            //成交价
            var volumeX = this.ClientRectangle.X + columnIndex * ((2 + 2 * this.Multiple) * this.FieldWidth) + this.Multiple * this.FieldWidth;
            //涨跌
            var chgX = this.ClientRectangle.X + columnIndex * ((2 + 2 * this.Multiple) * this.FieldWidth) + (1 + this.Multiple) * this.FieldWidth;
            //手数
            var amountX = this.ClientRectangle.X + columnIndex * ((2 + 2 * this.Multiple) * this.FieldWidth) + (2 + this.Multiple) * this.FieldWidth;
            var timeRec = new RectangleF(timeX, timeY, this.Multiple * this.FieldWidth, this.FieldHeight);
            var volumeRec = new RectangleF(volumeX, timeY, 1 * this.FieldWidth, this.FieldHeight);
            var chgRec = new RectangleF(chgX, timeY, 1 * this.FieldWidth, this.FieldHeight);
            var amountRec = new RectangleF(amountX, timeY, 1 * this.Multiple * this.FieldWidth, this.FieldHeight);

            //绘制时间
            var strTimeStr = ConvertDatetimeFromInt(data.Time);
            // A repeated time shows its run count in the volume colour instead of the clock time.
            if (timeFlag != 1)
            {
                strTimeStr = timeFlag.ToString();
                DrawTools.DrawNumber(g, strTimeStr, QuoteDrawService.BrushColorVolumn.Color, timeRec, QuoteDrawService.StringFormat_VCenter_HCenter);
            }
            else
            {
                DrawTools.DrawNumber(g, strTimeStr, QuoteDrawService.BrushColorSame.Color, timeRec, QuoteDrawService.StringFormat_VCenter_HCenter);
            }

            //绘制成交
            var p = float.Parse((data.Price / 1000.0f).ToString(this.StrFormat));
            var chg = 0F;
            SolidBrush colorBrush;
            // chg is always the absolute difference; the direction shows only through the brush
            // colour.
            if (p > this.PreClose)
            {
                colorBrush = QuoteDrawService.BrushColorUp;
                chg = p - PreClose;
            }
            else if (p < this.PreClose)
            {
                colorBrush = QuoteDrawService.BrushColorDown;
                chg = PreClose - p;
            }
            else
            {
                colorBrush = QuoteDrawService.BrushColorSame;
                chg = 0;
            }

            // The price box is narrowed by 10 pixels, leaving room for the arrow drawn 8 pixels
            // before its right edge.
            DrawTools.DrawNumber(g, p.ToString(this.StrFormat), colorBrush.Color, new RectangleF(volumeRec.X, volumeRec.Y, volumeRec.Width - 10, volumeRec.Height), QuoteDrawService.StringFormat_VCenter_HRight);
            //比较现价和前一个现价的大小
            if (preData != null)
            {
                //绘制向上和向下图片
                //图片左边和栏位字符串等起始坐标，图片靠右对齐
                g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor;
                g.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.Half;
                // The arrow compares raw integer prices, and equal prices draw no arrow.
                if (data.Price > preData.Price)
                {
                    g.DrawImage(DataCenterCore.CreateInstance().PriceUpImg, new RectangleF(volumeRec.X + volumeRec.Width - 8, volumeRec.Y + 4, DataCenterCore.CreateInstance().PriceUpImg.Width, DataCenterCore.CreateInstance().PriceUpImg.Height));
                }
                else if (data.Price < preData.Price)
                {
                    g.DrawImage(DataCenterCore.CreateInstance().PriceDownImg, new RectangleF(volumeRec.X + volumeRec.Width - 8, volumeRec.Y + 4, DataCenterCore.CreateInstance().PriceDownImg.Width, DataCenterCore.CreateInstance().PriceDownImg.Height));
                }
                // These settings are set to Bilinear and Default afterwards, for the drawing that
                // follows.
                g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.Bilinear;
                g.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.Default;
            }
            DrawTools.DrawNumber(g, chg.ToString(this.StrFormat), colorBrush.Color, chgRec, QuoteDrawService.StringFormat_VCenter_HRight);

            {
                SolidBrush colorBrush2;
                // Flag 1 is the inner side; 0 and every other value take the outer-side colours. A
                // trade value (Volume times the displayed price) of 200000 or more switches to the
                // highlight brush.
                switch (data.Flag)
                {
                    case 1://内盘
                        if (data.Volume * p >= 200000.0)
                        {
                            colorBrush2 = QuoteDrawService.BrushColorAmount;
                        }
                        else
                        {
                            colorBrush2 = QuoteDrawService.BrushColorDown;
                        }
                        break;
                    case 0://外盘
                    default:
                        if (data.Volume * p >= 200000.0)
                        {
                            colorBrush2 = QuoteDrawService.BrushColorLiangbi;
                        }
                        else
                        {
                            colorBrush2 = QuoteDrawService.BrushColorUp;
                        }
                        break;
                }

                // The volume text goes through the market-specific conversion, using the Market
                // stored by PaintTitle.
                DrawTools.DrawNumber(g,
                    DrawTools.ConvertVolForDetailHand(data.Volume, this.ParentContainer.Market)
                        .ToString(),
                    colorBrush2.Color, amountRec, QuoteDrawService.StringFormat_VCenter_HRight);
            }
        }

        /// <summary>
        /// Reads the value as HHMMSS, zero-padded to six digits: 93005 becomes 093005 and then
        /// 09:30:05.
        /// </summary>
        private string ConvertDatetimeFromInt(int value)
        {
            var tempDateTimeStr = value.ToString("D6");
            var hourStr = tempDateTimeStr.Substring(0, 2);
            var minuteStr = tempDateTimeStr.Substring(2, 2);
            var secondStr = tempDateTimeStr.Substring(4, 2);
            return hourStr + ":" + minuteStr + ":" + secondStr;
        }
    }
}
