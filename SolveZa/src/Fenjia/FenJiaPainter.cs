/*
 * Draws a price-by-volume table with GDI+: a title line, a header row of field names, then one row
 * per price with sequence number, price, buy volume, sell volume, total volume and a two-colour
 * volume bar. ConvertToPriceDataUsing turns PriceData into display rows and records the largest
 * total volume, which PaintData later uses to scale the bars. CalculateHeightAndWidth must run
 * after ClientRectangle is set and before painting, because every position depends on the
 * RowsCount and SerialNumWidth it computes. PaintFanJia draws from row Pos, filling the left half
 * of the table first and then the right half, so at most 2 × RowsCount rows show. Every column
 * edge comes from CalaulatePosY as a multiple of SerialNumWidth inside one half.
 */
using LorreNor;
using SolveZa.Service;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;




namespace SolveZa.Fenjia
{

    /// <summary>
    /// 分时价量表格绘图逻辑方法,提供总体画图方法(PaintFanjia)
    /// </summary>
    public class FenJiaPainter
    {

        #region public字段
        /// <summary>
        /// Must be set before ConvertToPriceDataUsing runs, because that method reads
        /// ParentContainer.Market for every row.
        /// </summary>
        public FenJiaContianer ParentContainer;


        #endregion

        #region 私有成员

        /// <summary>
        /// Header texts in column order; index i here is the fieldCount that CalaulatePosY maps to
        /// column i.
        /// </summary>
        string[] Titles;

        /// <summary>
        /// Pixels left below the last whole data row, i.e. the remainder of the data area height
        /// divided by ChartHeight.
        /// </summary>
        int SufHeight;

        /// <summary>
        /// Width of one layout unit in pixels; every column width is a ratio times this value, and
        /// the sequence-number column is exactly one unit.
        /// </summary>
        float SerialNumWidth;
        /// <summary>
        /// Price column width in units; the buy and sell volume columns also use this ratio.
        /// </summary>
        float PriceWidthRatio;
        float TotalVolumeWidthRatio;
        float VolumeChartWidthRatio;
        /// <summary>
        /// Largest TotalVolume found by the last ConvertToPriceDataUsing call; it is the
        /// denominator for the bar lengths in PaintData.
        /// </summary>
        double MaxTotalVolume;




        #endregion

        #region 字段及属性
        /// <summary>
        /// Format string passed to Price.ToString when the price cell is drawn.
        /// </summary>
        public string StrFormat;
        LorreNor.PriceStatusDataRec _priceData;
        /// <summary>
        /// Raw source data; ConvertToPriceDataUsing reads it and returns null while it is null.
        /// </summary>
        public LorreNor.PriceStatusDataRec PriceData
        {
            get { return _priceData; }
            set { _priceData = value; }
        }
        List<OnePriceDataStru> _priceDataUsing;
        /// <summary>
        /// Rows that are painted, indexed from Pos; when null, PaintDataRow draws no data.
        /// </summary>
        public List<OnePriceDataStru> PriceDataUsing
        {
            get { return _priceDataUsing; }
            set { _priceDataUsing = value; }
        }

        /// <summary>
        /// Width kept free at the right edge of ClientRectangle; it is taken out of the width
        /// shared by the columns, and frame lines stop 1 px before it.
        /// </summary>
        int _vScrollToolWidth;
        /// <summary>
        /// 滚动条宽度
        /// </summary>
        public int VScrollToolWidth
        {
            get { return _vScrollToolWidth; }
            set { _vScrollToolWidth = value; }
        }
        Rectangle _clientRectangle;
        /// <summary>
        ///  画图区域
        /// </summary>
        public Rectangle ClientRectangle
        {
            get { return _clientRectangle; }
            set { _clientRectangle = value; }
        }
        string _stockName;
        public string StockName
        {
            get { return _stockName; }
            set { _stockName = value; }
        }
        /// <summary>
        /// Number of side-by-side halves the width is split into; the drawing loops still assume
        /// exactly two halves (2 × Titles.Length edges, left and right row sets).
        /// </summary>
        int _widthTotalCount;
        public int WidthTotalCount
        {
            get { return _widthTotalCount; }
            set { _widthTotalCount = value; }
        }
        /// <summary>
        /// Data rows that fit in one half, set by CalculateHeightAndWidth.
        /// </summary>
        int _rowsCount;
        public int RowsCount
        {
            get { return _rowsCount; }
            set { _rowsCount = value; }
        }
        /// <summary>
        /// Index in PriceDataUsing of the first row shown at the top left; -1 makes PaintDataRow
        /// draw no data rows.
        /// </summary>
        int _pos;
        /// <summary>
        /// 数据滚动位置
        /// </summary>
        public int Pos
        {
            get { return _pos; }
            set { _pos = value; }
        }
        /// <summary>
        /// Price reference point: PaintData colours a price with the up brush above it, the down
        /// brush below it, and the same brush when equal.
        /// </summary>
        float _preClose;
        /// <summary>
        /// 昨收价，上下透明条的中间位置
        /// </summary>
        public float PreClose
        {
            get { return _preClose; }
            set { _preClose = value; }
        }

        /// <summary>
        /// Heights of the title line, the header row and each data row, each derived from a base
        /// pixel size by QuoteFontManager.Caculate_Dpi_PX.
        /// </summary>
        public int FirstTitleHeight = QuoteFontManager.Caculate_Dpi_PX(30);
        int SecondTitleHeight = QuoteFontManager.Caculate_Dpi_PX(20);
        int ChartHeight = QuoteFontManager.Caculate_Dpi_PX(20);
        #endregion

        #region 初始化方法
        /// <summary>
        /// 实例化FenJiaPainter对象
        /// </summary>
        public FenJiaPainter()
        {
            Titles = new string[] { "序号", "价格", "外盘", "内盘", "成交手数", "成交图表" };
            VScrollToolWidth = 15;
            WidthTotalCount = 2;
            // The units per half add up to 1 + 3 × 1.5 + 2 + 2.5 = 10, so with two halves the
            // usable width is split into 20 units.
            PriceWidthRatio = 1.5f;
            TotalVolumeWidthRatio = 2;
            VolumeChartWidthRatio = 2.5f;
        }


        /// <summary>
        /// 把PriceData初始化为PriceDataUsing
        /// </summary>
        /// <returns></returns>
        public List<OnePriceDataStru> ConvertToPriceDataUsing()
        {
            if (PriceData == null)
            {
                // No source data gives null rather than an empty list, so callers that assign this
                // to PriceDataUsing leave PaintDataRow with nothing to draw.
                return null;
            }

            // Reset so that a maximum from earlier data cannot shorten the bars for the new data;
            // with an empty list it stays 0.
            MaxTotalVolume = 0;

            List<OnePriceDataStru> onePriceDataList = new List<OnePriceDataStru>();

            List<LorreNor.OnePriceStatus> priceList = PriceData.PriceStatusList;
            for (int i = 0; i < priceList.Count; i++)
            {
                OnePriceDataStru tempOnePriceData = new OnePriceDataStru();
                // The sequence number is the zero-based index in the source list, so the first row
                // shows 0.
                tempOnePriceData.SerialNum = i;
                tempOnePriceData.Price = priceList[i].Price;
                // Convert.ToInt32 throws if the converted volume falls outside the int range.
                tempOnePriceData.BuyVolume = Convert.ToInt32(DrawTools.ConvertVolForDetailHand((long)priceList[i].BuyVolume, ParentContainer.Market));
                tempOnePriceData.SellVolume = Convert.ToInt32(DrawTools.ConvertVolForDetailHand((long)priceList[i].SellVolume, ParentContainer.Market));
                // Total is converted from the raw buy + sell sum, not built by adding the two
                // converted values.
                tempOnePriceData.TotalVolume = Convert.ToInt32(DrawTools.ConvertVolForDetailHand((long)(priceList[i].BuyVolume + priceList[i].SellVolume), ParentContainer.Market));
                if (tempOnePriceData.TotalVolume > MaxTotalVolume)
                {
                    MaxTotalVolume = tempOnePriceData.TotalVolume;
                }
                onePriceDataList.Add(tempOnePriceData);
            }
            return onePriceDataList;
        }

        #endregion


        #region 绘图方法

        /// <summary>
        /// 负责绘制价量表的图
        /// </summary>
        /// <param name="g"></param>
        public void PaintFanJia(Graphics g)
        {
            // The header is drawn before the rows and the rows after it, and each step reads the
            // sizes set by CalculateHeightAndWidth.
            PaintFirstTitle(g);
            PaintFieldNameRow(g);
            PaintDataRow(g);
        }

        /// <summary>
        ///绘制价量表的标题
        /// </summary>
        /// <param name="g"></param>
        private void PaintFirstTitle(Graphics g)
        {
            // The title band runs across the full client width, scrollbar strip included, and is
            // FirstTitleHeight tall.
            Rectangle rect = new Rectangle(ClientRectangle.X, ClientRectangle.Y, ClientRectangle.Width, FirstTitleHeight);

            StringBuilder totleTitle = new StringBuilder(StockName);
            totleTitle.Append("分价表");

            // The text is StockName followed by a fixed suffix; a null StockName leaves just the
            // suffix, since the StringBuilder then starts empty.
            g.DrawString(totleTitle.ToString(), QuoteFontManager.CurrentQuoteFont.Font16B, QuoteDrawService.BruDealDetailTextColor, rect, QuoteDrawService.StringFormat_VCenter_HCenter);

        }

        /// <summary>
        /// 绘制字段名行
        /// </summary>
        /// <param name="g"></param>
        private void PaintFieldNameRow(Graphics g)
        {
            // Top and bottom borders of the header row, stopping 1 px short of the scrollbar
            // strip.
            g.DrawLine(QuoteDrawService.PenDealDetailFrameColor,
                ClientRectangle.X, ClientRectangle.Y + FirstTitleHeight,
                ClientRectangle.X + ClientRectangle.Width - VScrollToolWidth - 1, ClientRectangle.Y + FirstTitleHeight);
            g.DrawLine(QuoteDrawService.PenDealDetailFrameColor,
                ClientRectangle.X, ClientRectangle.Y + FirstTitleHeight + SecondTitleHeight,
                ClientRectangle.X + ClientRectangle.Width - VScrollToolWidth - 1, ClientRectangle.Y + FirstTitleHeight + SecondTitleHeight);

            // Vertical column dividers and field names are drawn on both halves of the header.
            GenerateYLineAndTitleName(g);
        }
        private void PaintDataRow(Graphics g)
        {
            // Pos of -1, or no rows, means only the title and header are painted.
            if (PriceDataUsing == null || Pos == -1)
            {
                return;
            }
            int tableRowCount;
            int tableRowCountMax;
            if (PriceDataUsing.Count - Pos <= RowsCount)
            {
                for (tableRowCount = Pos; tableRowCount < PriceDataUsing.Count; tableRowCount++)
                {
                    // Bottom border of the row, spanning the sequence through total-volume columns
                    // (1 + 4.5 + 2 = 7.5 units); the chart column gets no horizontal line.
                    g.DrawLine(QuoteDrawService.PenDealDetailFrameColor,
                    ClientRectangle.X,
                    ClientRectangle.Y + FirstTitleHeight + SecondTitleHeight + (tableRowCount + 1 - Pos) * ChartHeight,
                    ClientRectangle.X + (1 + 3 * PriceWidthRatio + TotalVolumeWidthRatio) * SerialNumWidth, ClientRectangle.Y + FirstTitleHeight + SecondTitleHeight + (tableRowCount + 1 - Pos) * ChartHeight);
                    // Row index within the half is tableRowCount − Pos, and half 0 is the left
                    // one.
                    PaintData(tableRowCount - Pos, 0, g, tableRowCount);
                }
                // true makes GenerateYLineAndDataRow draw only the left half's dividers, each
                // PriceDataUsing.Count − Pos rows long.
                GenerateYLineAndDataRow(true, PriceDataUsing.Count - Pos, g);
                return;
            }

            // Case 2: the left half is filled with exactly RowsCount rows, starting at Pos.
            for (tableRowCount = Pos; tableRowCount < Pos + RowsCount; tableRowCount++)
            {
                g.DrawLine(QuoteDrawService.PenDealDetailFrameColor,
                ClientRectangle.X,
                ClientRectangle.Y + FirstTitleHeight + SecondTitleHeight + (tableRowCount + 1 - Pos) * ChartHeight,
                ClientRectangle.X + (1 + 3 * PriceWidthRatio + TotalVolumeWidthRatio) * SerialNumWidth, ClientRectangle.Y + FirstTitleHeight + SecondTitleHeight + (tableRowCount + 1 - Pos) * ChartHeight);
                PaintData(tableRowCount - Pos, 0, g, tableRowCount);
            }

            // The right half takes the next rows up to a limit of Pos + 2 × RowsCount. For
            // example, Count 15, Pos 0 and RowsCount 10 put rows 10–14 on the right, so the limit
            // is 15 and rowSum is 5.
            tableRowCountMax = PriceDataUsing.Count;
            if (PriceDataUsing.Count > Pos + RowsCount * 2)
            {
                tableRowCountMax = Pos + RowsCount * 2;
            }

            for (tableRowCount = Pos + RowsCount; tableRowCount < tableRowCountMax; tableRowCount++)
            {
                // This line starts at 10 units, where the right half begins, and ends 2.5 units
                // plus 1 px before the scrollbar strip, so it also covers only the text columns.
                g.DrawLine(QuoteDrawService.PenDealDetailFrameColor,
                    ClientRectangle.X + (1 + 3 * PriceWidthRatio + TotalVolumeWidthRatio + VolumeChartWidthRatio) * SerialNumWidth,
                    ClientRectangle.Y + FirstTitleHeight + SecondTitleHeight + (tableRowCount - Pos - RowsCount + 1) * ChartHeight,
                    ClientRectangle.X + ClientRectangle.Width - VScrollToolWidth - VolumeChartWidthRatio * SerialNumWidth - 1, ClientRectangle.Y + FirstTitleHeight + SecondTitleHeight + (tableRowCount - Pos - RowsCount + 1) * ChartHeight);
                PaintData(tableRowCount - Pos - RowsCount, 1, g, tableRowCount);
            }
            // rowSum is the number of rows in the right half; the left half's dividers always span
            // the full RowsCount.
            GenerateYLineAndDataRow(false, tableRowCountMax - Pos - RowsCount, g);


        }


        #endregion

        /// <summary>
        /// 计算RowsCount,SufHeight,SerialNumWidth
        /// </summary>
        public void CalculateHeightAndWidth()
        {
            // A zero-sized area leaves the earlier RowsCount, SufHeight and SerialNumWidth as they
            // were (all 0 before the first successful call).
            if (ClientRectangle.Width == 0 || ClientRectangle.Height == 0)
            {
                return;
            }

            // Integer division gives whole rows only. For example, a height of 255 with header
            // heights 30 + 20 and ChartHeight 20 gives 10 rows, with 5 px left in SufHeight.
            RowsCount = (ClientRectangle.Height - FirstTitleHeight - SecondTitleHeight) / ChartHeight;
            SufHeight = (ClientRectangle.Height - FirstTitleHeight - SecondTitleHeight) - RowsCount * ChartHeight;
            // Width minus the scrollbar strip, divided by WidthTotalCount × 10 units. For example,
            // Width 415 gives (415 − 15) / 20 = 20 px per unit.
            SerialNumWidth = (ClientRectangle.Width - VScrollToolWidth) * 1.0f / (WidthTotalCount * (1 + 3 * PriceWidthRatio + (TotalVolumeWidthRatio + VolumeChartWidthRatio)));
        }

        private void GenerateYLineAndTitleName(Graphics g)
        {
            //x 方向画线
            float positionX;
            float increaseWidth;
            int totalCount;
            int fieldCount;
            // Covers 12 column edges: i / 6 picks the half (0 or 1) and i % 6 the field within it;
            // 6 equals Titles.Length.
            for (int i = 0; i < 2 * Titles.Length; i++) //0 1 2 3 4 5  6  7 8 9 10 11
            {
                totalCount = (i) / (6);//2s
                fieldCount = (i) % (6);//6s

                CalaulatePosY(totalCount, fieldCount, out positionX, out increaseWidth);

                //Y位置
                g.DrawLine(QuoteDrawService.PenDealDetailFrameColor, positionX, ClientRectangle.Y + FirstTitleHeight, positionX, ClientRectangle.Y + FirstTitleHeight + SecondTitleHeight);


                //画字
                RectangleF showRect = new RectangleF(positionX - increaseWidth, ClientRectangle.Y + FirstTitleHeight + 2, increaseWidth, SecondTitleHeight);
                // The text box spans from positionX − increaseWidth to positionX because
                // CalaulatePosY returns the column's right edge; it is shifted 2 px down.
                g.DrawString(Titles[fieldCount].ToString(), QuoteFontManager.CurrentQuoteFont.Font10, QuoteDrawService.BruDealDetailTextColor, showRect, QuoteDrawService.StringFormat_VCenter_HCenter);
            }
        }

        private void GenerateYLineAndDataRow(bool flag, int rowSum, Graphics g)
        {
            float positionX;
            float increaseWidth;
            int totalCount;
            int fieldCount;
            int i;

            //x 方向画线
            if (flag)
            {
                // Flag true: only the six left-half columns, so totalCount is always 0.
                for (i = 0; i < Titles.Length; i++) //0 1 2 3 4 5  6  7 8 9 10 11
                {
                    totalCount = (i) / (Titles.Length);//2s
                    fieldCount = (i) % (Titles.Length);//6s

                    CalaulatePosY(totalCount, fieldCount, out positionX, out increaseWidth);
                    //Y位置
                    if (i != Titles.Length - 1)
                    {
                        // The chart column's right edge (i = 5) is skipped here, so the left half
                        // has no closing line on its right.
                        g.DrawLine(QuoteDrawService.PenDealDetailFrameColor, positionX, ClientRectangle.Y + FirstTitleHeight + SecondTitleHeight, positionX, ClientRectangle.Y + FirstTitleHeight + SecondTitleHeight + rowSum * ChartHeight);
                    }
                }
                return;
            }

            // Flag false: both halves. Edges 0–4 (the left half's inner dividers) span RowsCount
            // rows, edges 5–10 span rowSum rows, and edge 11, next to the scrollbar strip, is not
            // drawn.
            for (i = 0; i < 2 * Titles.Length; i++) //0 1 2 3 4 5  6  7 8 9 10 11
            {
                totalCount = (i) / (Titles.Length);//2s
                fieldCount = (i) % (Titles.Length);//6s

                CalaulatePosY(totalCount, fieldCount, out positionX, out increaseWidth);
                //Y位置
                if (i != 2 * Titles.Length - 1)
                {
                    if (i < Titles.Length - 1)
                    {
                        g.DrawLine(QuoteDrawService.PenDealDetailFrameColor, positionX, ClientRectangle.Y + FirstTitleHeight + SecondTitleHeight, positionX, ClientRectangle.Y + FirstTitleHeight + SecondTitleHeight + RowsCount * ChartHeight);
                    }
                    else
                    {
                        g.DrawLine(QuoteDrawService.PenDealDetailFrameColor, positionX, ClientRectangle.Y + FirstTitleHeight + SecondTitleHeight, positionX, ClientRectangle.Y + FirstTitleHeight + SecondTitleHeight + rowSum * ChartHeight);
                    }
                }
            }


        }

        /// <summary>
        ///  根据totalCount（左右列数），fieldcount（左中右，字段数）计算出positonX位置，与width
        /// </summary>
        /// <param name="totalCount"></param>
        /// <param name="fieldCount"></param>
        /// <param name="positionX"></param>
        /// <param name="increaseWidth"></param>
        private void CalaulatePosY(int totalCount, int fieldCount, out float positionX, out float increaseWidth)
        {
            // A fieldCount outside 0–5 returns 0 for both outputs.
            positionX = 0;
            increaseWidth = 0;
            // positionX is the right edge of the column: the half offset (totalCount /
            // WidthTotalCount of the usable width) plus the units up to and including that column.
            // For example, with unit 20, X 0 and usable width 400, field 3 in half 1 gives 200 +
            // 5.5 × 20 = 310, with width 30.
            switch (fieldCount)
            {
                case 0:
                    positionX = ClientRectangle.X + totalCount * 1.0f / WidthTotalCount * (ClientRectangle.Width - VScrollToolWidth) + (SerialNumWidth);
                    increaseWidth = SerialNumWidth;
                    break;
                case 1:
                    positionX = ClientRectangle.X + totalCount * 1.0f / WidthTotalCount * (ClientRectangle.Width - VScrollToolWidth) + (1 + PriceWidthRatio) * (SerialNumWidth);
                    increaseWidth = PriceWidthRatio * (SerialNumWidth);
                    break;
                case 2:
                    positionX = ClientRectangle.X + totalCount * 1.0f / WidthTotalCount * (ClientRectangle.Width - VScrollToolWidth) + (1 + PriceWidthRatio * 2) * (SerialNumWidth);
                    increaseWidth = PriceWidthRatio * (SerialNumWidth);
                    break;
                case 3:
                    positionX = ClientRectangle.X + totalCount * 1.0f / WidthTotalCount * (ClientRectangle.Width - VScrollToolWidth) + (1 + PriceWidthRatio * 3) * (SerialNumWidth);
                    increaseWidth = PriceWidthRatio * (SerialNumWidth);
                    break;
                case 4:
                    positionX = ClientRectangle.X + totalCount * 1.0f / WidthTotalCount * (ClientRectangle.Width - VScrollToolWidth) + (1 + PriceWidthRatio * 3 + TotalVolumeWidthRatio) * (SerialNumWidth);
                    increaseWidth = TotalVolumeWidthRatio * (SerialNumWidth);
                    break;
                case 5:
                    // The last column's edge is pulled 1 px left, so in half 0 it lands at 10 × 20
                    // − 1 = 199 rather than on the boundary between the halves.
                    positionX = ClientRectangle.X + totalCount * 1.0f / WidthTotalCount * (ClientRectangle.Width - VScrollToolWidth) + (1 + PriceWidthRatio * 3 + TotalVolumeWidthRatio + VolumeChartWidthRatio) * (SerialNumWidth) - 1;
                    increaseWidth = VolumeChartWidthRatio * (SerialNumWidth);
                    break;
            }
        }

        /// <summary>
        /// 把数据对应填入矩形图内
        /// </summary>
        /// <param name="rowNum">行号</param>
        /// <param name="totalWidthNum">值为0或1</param>
        /// <param name="g">Graphics对象</param>
        /// <param name="position">数据在PriceDataUsing中的位置</param>
        private void PaintData(int rowNum, int totalWidthNum, Graphics g, int position)
        {
            // Cell rectangles sit left to right at unit offsets 0, 1, 2.5, 4 and 5.5 inside the
            // half chosen by totalWidthNum, with their top at row rowNum below the header.
            RectangleF showRectNum = new RectangleF(ClientRectangle.X + totalWidthNum * 1.0f / WidthTotalCount * (ClientRectangle.Width - VScrollToolWidth), ClientRectangle.Y + FirstTitleHeight + SecondTitleHeight + rowNum * ChartHeight, SerialNumWidth, ChartHeight);
            RectangleF showRectPrice = new RectangleF(ClientRectangle.X + totalWidthNum * 1.0f / WidthTotalCount * (ClientRectangle.Width - VScrollToolWidth) + SerialNumWidth, ClientRectangle.Y + FirstTitleHeight + SecondTitleHeight + rowNum * ChartHeight, PriceWidthRatio * SerialNumWidth, ChartHeight);
            RectangleF showRectBuyVolume = new RectangleF(ClientRectangle.X + totalWidthNum * 1.0f / WidthTotalCount * (ClientRectangle.Width - VScrollToolWidth) + (1 + PriceWidthRatio) * SerialNumWidth, ClientRectangle.Y + FirstTitleHeight + SecondTitleHeight + rowNum * ChartHeight, PriceWidthRatio * SerialNumWidth, ChartHeight);
            RectangleF showRectSellVolume = new RectangleF(ClientRectangle.X + totalWidthNum * 1.0f / WidthTotalCount * (ClientRectangle.Width - VScrollToolWidth) + (1 + 2 * PriceWidthRatio) * SerialNumWidth, ClientRectangle.Y + FirstTitleHeight + SecondTitleHeight + rowNum * ChartHeight, PriceWidthRatio * SerialNumWidth, ChartHeight);
            RectangleF showRectTotalVolume = new RectangleF(ClientRectangle.X + totalWidthNum * 1.0f / WidthTotalCount * (ClientRectangle.Width - VScrollToolWidth) + (1 + 3 * PriceWidthRatio) * SerialNumWidth, ClientRectangle.Y + FirstTitleHeight + SecondTitleHeight + rowNum * ChartHeight, TotalVolumeWidthRatio * SerialNumWidth, ChartHeight);

            // The sequence number is centred; the price and volume cells are right-aligned.
            DrawTools.DrawNumber(g, PriceDataUsing[position].SerialNum.ToString(), QuoteDrawService.BrushColorSame.Color, showRectNum, QuoteDrawService.StringFormat_VCenter_HCenter);
            SolidBrush brushPrice;
            if (PriceDataUsing[position].Price > PreClose)
            {
                brushPrice = QuoteDrawService.BrushColorUp;
            }
            else if (PriceDataUsing[position].Price < PreClose)
            {
                brushPrice = QuoteDrawService.BrushColorDown;
            }
            else
            {
                brushPrice = QuoteDrawService.BrushColorSame;
            }
            DrawTools.DrawNumber(g, PriceDataUsing[position].Price.ToString(StrFormat), brushPrice.Color, showRectPrice, QuoteDrawService.StringFormat_VCenter_HRight);
            DrawTools.DrawNumber(g, PriceDataUsing[position].BuyVolume.ToString(), QuoteDrawService.BrushColorUp.Color, showRectBuyVolume, QuoteDrawService.StringFormat_VCenter_HRight);
            DrawTools.DrawNumber(g, PriceDataUsing[position].SellVolume.ToString(), QuoteDrawService.BrushColorDown.Color, showRectSellVolume, QuoteDrawService.StringFormat_VCenter_HRight);
            DrawTools.DrawNumber(g, PriceDataUsing[position].TotalVolume.ToString(), QuoteDrawService.BrushColorVolumn.Color, showRectTotalVolume, QuoteDrawService.StringFormat_VCenter_HRight);
            //画量条
            g.FillRectangle(QuoteDrawService.BrushColorUp, ClientRectangle.X + totalWidthNum * 1.0f / WidthTotalCount * (ClientRectangle.Width - VScrollToolWidth) + (1 + 3 * PriceWidthRatio + TotalVolumeWidthRatio) * SerialNumWidth, ClientRectangle.Y + FirstTitleHeight + SecondTitleHeight + rowNum * ChartHeight + 1, Convert.ToSingle(PriceDataUsing[position].BuyVolume / MaxTotalVolume * (VolumeChartWidthRatio * SerialNumWidth - 1)), ChartHeight - 2);
            // The sell segment is placed right after the buy segment and uses the same scale. For
            // example, Sell 200 gives 9.8 px starting at 14.7 px, so the busiest price nearly
            // fills the 49 px column.
            g.FillRectangle(QuoteDrawService.BrushColorDown, ClientRectangle.X + totalWidthNum * 1.0f / WidthTotalCount * (ClientRectangle.Width - VScrollToolWidth) + (1 + 3 * PriceWidthRatio + TotalVolumeWidthRatio) * SerialNumWidth + Convert.ToSingle(PriceDataUsing[position].BuyVolume / MaxTotalVolume * (VolumeChartWidthRatio * SerialNumWidth - 1)), ClientRectangle.Y + FirstTitleHeight + SecondTitleHeight + rowNum * ChartHeight + 1, Convert.ToSingle(PriceDataUsing[position].SellVolume / MaxTotalVolume * (VolumeChartWidthRatio * SerialNumWidth - 1)), ChartHeight - 2);


        }

    }


}
