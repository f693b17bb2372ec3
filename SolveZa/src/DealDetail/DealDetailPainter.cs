/*
 * Draws a scrolling table of trade-by-trade records (time, price, volume and, with a fourth field,
 * trade count) laid out as several side-by-side column groups of RowsCount rows each. Paint
 * computes the layout once and then draws the title, grid lines, field headers and data cells in
 * that order. All of these steps share FieldWidth, RowsCount and WidthTotalCount from
 * CalculateWidthAndCount. Records come from DealDatas starting at Pos and fill the first group top
 * to bottom before moving to the next. Each cell's colour depends on how the price compares with
 * PreClose and with the previous record, on the record's Flag and on the traded amount.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using LorreNor;
using DalsaVexDataIO;
using LanraVel;
using DalsaVexInd;
using DalsaVexDataCore;
using SolveZa.Service;


namespace SolveZa.DealDetail
{
    public class DealDetailPainter
    {
        /// <summary>
        /// Supplies the Market that selects the title hint and the volume colouring; it must be set
        /// before Paint, because PaintTitle reads it on every call.
        /// </summary>
        public DealDatailContainer ParentContainer;
        #region 布局相关控制参数
        /// <summary>
        /// Row height in pixels, used for the header row and for every data row; RowsCount and all
        /// row positions are multiples of it.
        /// </summary>
        private Int32 FieldHeight = QuoteFontManager.Caculate_Dpi_PX(20);
        /// <summary>
        /// Band at the top kept for the title; the grid starts this far below ClientRectangle.Y.
        /// </summary>
        public Int32 TitileHeight = QuoteFontManager.Caculate_Dpi_PX(30);
        public Int32 ScrollToolWidth = 15;//滚动条宽度
        /// <summary>
        /// 栏位宽度
        /// </summary>
        private float FieldWidth;
        /// <summary>
        /// 底部空白区域高度
        /// </summary>
        private float SufHeight;
        /// <summary>
        /// 栏位最窄宽度
        /// </summary>
        private Int32 MinFieldWidth = 40;
        /// <summary>
        /// 栏位最宽宽度，同时也可作为成交明细里面手数的区域大小
        /// </summary>
        private Int32 MaxFieldWidth = 80;
        /// <summary>
        /// 2/3栏的宽度倍数
        /// </summary>
        private float Multiple = 1.5f;
        #endregion
        #region 私有变量
        /// <summary>
        /// 宽度上最大个数
        /// </summary>
        private Int32 WidthTotalMaxCount = 5;
        #endregion
        #region 其它成员变量
        /// <summary>
        /// 栏位描述（如：时间，价格等）
        /// </summary>
        private string[] _fields;
        public string[] Fields
        {
            get { return _fields; }
            set { _fields = value; }
        }
        /// <summary>
        /// 总栏数
        /// </summary>
        public int FieldCount;
        /// <summary>
        /// 	左右分开的明细的个数
        /// </summary>
        private int _widthTotalCount;
        public int WidthTotalCount
        {
            get { return _widthTotalCount; }
            set { _widthTotalCount = value; }
        }
        /// <summary>
        /// 高度上最大个数
        /// </summary>
        private int _rowsCount;
        public int RowsCount
        {
            get { return _rowsCount; }
            set { _rowsCount = value; }
        }
        private List<OneDealDataRec> _dealDatas;
        public List<OneDealDataRec> DealDatas
        {
            get { return _dealDatas; }
            set { _dealDatas = value; }
        }
        /// <summary>
        /// Index in DealDatas of the first record shown; PaintDataRow clamps it so that a full page
        /// fits, so a caller may set any value.
        /// </summary>
        private int _pos;
        public int Pos
        {
            get { return _pos; }
            set { _pos = value; }
        }

        /// <summary>
        /// Reference price for colouring: after rounding with StrFormat, prices above it use the up
        /// brush and prices below it the down brush.
        /// </summary>
        public float PreClose;
        /// <summary>
        /// 当前股票的名字，绘制标题时使用
        /// </summary>
        private string _stockName;
        public string StockName
        {
            get { return _stockName; }
            set { _stockName = value; }
        }
        /// <summary>
        /// 客户区域
        /// </summary>
        private Rectangle _clientRectangle;
        public Rectangle ClientRectangle
        {
            get { return _clientRectangle; }
            set { _clientRectangle = value; }
        }
        #endregion

        /// <summary>
        /// Set after the first Paint so the layout is computed only once; nothing here clears it,
        /// so after a size change CalculateWidthAndCount has to be called directly.
        /// </summary>
        private bool IsPostBackFlag;

        /// <summary>
        /// Numeric format applied to Price, both to round it before the PreClose comparison and to
        /// produce the shown text; the formatted result must parse back as a float.
        /// </summary>
        public String StrFormat;


        //构造函数
        public DealDetailPainter()
        {
        }
        //计算列宽度和列个数
        public void CalculateWidthAndCount()
        {
            // One row is held back for the field-name header, and integer division drops any
            // partial row. Example: height 500, title 30 and row 20 give 470/20 = 23, so 22 data
            // rows.
            RowsCount = (ClientRectangle.Height - TitileHeight) / FieldHeight - 1;
            // Leftover pixels below the last grid line; with the numbers above, 500 - 30 - 23*20 =
            // 10. PaintChart ends its vertical lines above this strip.
            SufHeight = ClientRectangle.Height - TitileHeight - (RowsCount + 1) * FieldHeight;

            float CalFieldWidth = 0;
            WidthTotalCount = WidthTotalMaxCount;
            // A group is (FieldCount - 2) single-width fields plus two fields Multiple times
            // wider, so with 3 fields it spans 1 + 2*1.5 = 4 field widths. Two pixels and the
            // scroll bar width are kept free. This value remains if no count in the loop below
            // fits the range.
            FieldWidth = (ClientRectangle.Width - ScrollToolWidth - 2) / (WidthTotalMaxCount * (1.0f * (FieldCount - 2) + Multiple * 2));
            // Tries the most groups first and keeps the first count whose width lies strictly
            // between MinFieldWidth and MaxFieldWidth. Example: width 800 with 3 fields gives
            // 783/20 = 39.15 at 5 groups, which is too narrow, and 783/16 ≈ 48.9 at 4, so 4 groups
            // are used.
            for (Int32 count = WidthTotalMaxCount; count > 0; count--)
            {
                CalFieldWidth = (ClientRectangle.Width - ScrollToolWidth - 2) / (count * (1.0f * (FieldCount - 2) + Multiple * 2));
                if (CalFieldWidth > MinFieldWidth && CalFieldWidth < MaxFieldWidth)
                {
                    WidthTotalCount = count;
                    FieldWidth = CalFieldWidth;
                    return;
                }
            }
        }

        //用于画图
        public void Paint(Graphics g)
        {
            // The layout is computed on the first paint only; every drawing step below relies on
            // its results.
            if (IsPostBackFlag == false)
            {
                CalculateWidthAndCount();
                IsPostBackFlag = true;
            }
            
            PaintTitle(g);
            PaintChart(g);
            PaintFieldName(g);
            PaintDataRow(g);
        }

        //画标题
        private void PaintTitle(Graphics g)
        {
            Rectangle rect = new Rectangle(ClientRectangle.X, ClientRectangle.Y, ClientRectangle.Width, TitileHeight);
            StringBuilder titleRightTips = new StringBuilder(StockName);
            titleRightTips.Append("成交明细");
            g.DrawString(titleRightTips.ToString(), QuoteFontManager.CurrentQuoteFont.Font16B, QuoteDrawService.BruDealDetailTextColor, rect, QuoteDrawService.StringFormat_VCenter_HCenter);
            // Markets listed here get a hint in the right half of the title naming the colours
            // used for trades whose amount reaches 200000 (see PaintByData). Industry, Line, News
            // and any unlisted market draw no hint.
            switch (ParentContainer.Market) //标题显示提示内容
            {
                case MarketType.SH:
                case MarketType.SZ:
                case MarketType.HK:
                case MarketType.CF:
                case MarketType.DL:
                case MarketType.SF:
                case MarketType.ZZ:
                case MarketType.XA:
                case MarketType.HKI:
                case MarketType.USA:
                case MarketType.KWT:
                case MarketType.SHBLev1:
                case MarketType.SZBLev1:
                case MarketType.SP:
                case MarketType.ID:
                case MarketType.FD:
                case MarketType.HZ:
                case MarketType.Index:
                case MarketType.SHHK:
                case MarketType.SZHK:
                    float strTitleLength = g.MeasureString(titleRightTips.ToString(), QuoteFontManager.CurrentQuoteFont.Font16B).Width;
                    // The hint box starts just right of the centred title and runs to the right
                    // edge, so the right-aligned hint does not overlap the title.
                    RectangleF titleRect = new RectangleF(ClientRectangle.X + (ClientRectangle.Width) / 2.0f + strTitleLength / 2.0f, ClientRectangle.Y, (ClientRectangle.Width) / 2.0f - strTitleLength / 2.0f, TitileHeight);
                    g.DrawString("青色和紫色的现手分别表示成交金额大于20万的内外盘分时成交 ", QuoteFontManager.CurrentQuoteFont.Font9, QuoteDrawService.BrushColorSame, titleRect, QuoteDrawService.StringFormat_VCenter_HRight);//绘制提示内容
                    break;
                case MarketType.Industry:
                    break;
                case MarketType.Line:
                    break;
                case MarketType.News:
                    break;
            }            
        }

        //画图框
        private void PaintChart(Graphics g)
        {
            // Running x position; after the loops it holds the right edge of the last group, which
            // the horizontal lines reuse.
            float CurrentWidth = ClientRectangle.X;
            // 画垂直线
            for (int i = 0; i < WidthTotalCount; i++)
            {
                // Draws FieldCount + 1 boundaries per group and advances after each one by that
                // field's width. The last boundary adds nothing, so the next group's first line
                // falls on the same x. With 3 fields the lines fall at 0, 1, 2.5 and 4 field
                // widths.
                for (int j = 0; j <= FieldCount; j++)
                {
                    PointF ptStart = new PointF(CurrentWidth, ClientRectangle.Y + TitileHeight);
                    PointF ptEnd = new PointF(CurrentWidth, ClientRectangle.Y + ClientRectangle.Height - SufHeight);

                    g.DrawLine(QuoteDrawService.PenDealDetailFrameColor, ptStart, ptEnd);

                    // Field 1 and, when one exists, a fourth field are single width; fields 2 and
                    // 3 are Multiple wide. This matches the group width used in
                    // CalculateWidthAndCount.
                    if (j == 0 || (j == 3 && FieldCount > 3))
                    {
                        CurrentWidth += FieldWidth;
                    }
                    if ((j == 1) || (j == 2))
                    {
                        CurrentWidth += FieldWidth * Multiple;
                    }

                }
            }

            // 画水平线
            int Height = ClientRectangle.Y + TitileHeight;

            // RowsCount + 2 lines bound the header row and the RowsCount data rows; the last line
            // meets the bottom of the vertical lines.
            for (int i = 0; i <= RowsCount + 1; i++)
            {
                PointF ptStart = new PointF(ClientRectangle.X, Height);
                PointF ptEnd = new PointF(CurrentWidth, Height);

                g.DrawLine(QuoteDrawService.PenDealDetailFrameColor, ptStart, ptEnd);

                Height += FieldHeight;
            }            
        }
        private void PaintFieldName(Graphics g)
        {
            float CurrentWidth = ClientRectangle.X;

            for (int i = 0; i < WidthTotalCount; i++)
            {
                // Header labels use the same widths as the grid: field 1 and a fourth field are
                // one FieldWidth wide, the others Multiple times that. Fields must hold at least
                // FieldCount names.
                for (int j = 1; j <= FieldCount; j++)
                {
                    RectangleF rect;

                    if (j == 1 || (j == 4 && FieldCount == 4))
                    {
                        rect = new RectangleF(CurrentWidth, ClientRectangle.Y + TitileHeight + 2, FieldWidth, FieldHeight);
                        CurrentWidth += FieldWidth;
                    }
                    else
                    {
                        // The label box width is rounded to whole pixels, but x advances by the
                        // exact float width, so the labels stay in step with the grid lines.
                        rect = new RectangleF(CurrentWidth, ClientRectangle.Y + TitileHeight + 2, Convert.ToInt32(FieldWidth * Multiple), FieldHeight);
                        CurrentWidth += FieldWidth * Multiple;
                    }
                    g.DrawString(Fields[j - 1], QuoteFontManager.CurrentQuoteFont.Font10, QuoteDrawService.BruDealDetailTextColor, rect, QuoteDrawService.StringFormat_VCenter_HCenter);
                }

            }
        }


        /// <summary>
        /// Fills the visible slots, WidthTotalCount * RowsCount of them, from DealDatas starting at
        /// Pos; a null list draws nothing.
        /// </summary>
        private void PaintDataRow(Graphics g)
        {
            if (DealDatas == null)
                return;

            // Keeps Pos low enough that the page ends at the last record; with fewer records than
            // slots this goes negative, and the next check sets it to 0.
            if (Pos > DealDatas.Count - WidthTotalCount * RowsCount)
            {
                Pos = DealDatas.Count - WidthTotalCount * RowsCount;
            }
            if (Pos < 0)
            {
                Pos = 0;
            }
            // After clamping, this branch runs whenever there are at least as many records as
            // slots: records Pos .. Pos + slots - 1 fill slots 0 .. slots - 1.
            if (DealDatas.Count - Pos + 1 > WidthTotalCount * RowsCount)
            {
                for (int i = 0; i < WidthTotalCount * RowsCount; i++)
                {
                    OneDealDataRec data = DealDatas[Pos + i];
                    OneDealDataRec preData = null;
                    // Each record is compared with the one before it in the list, even at the top
                    // of the page; only record 0 has no predecessor.
                    if (!(Pos == 0 && i == 0))
                    {
                        preData = DealDatas[Pos + i - 1];
                    }

                    PaintByData(data, preData, i, g);
                }
            }
            else
            {
                // Reached only when the list holds fewer records than slots; Pos is then 0, so the
                // list index i is also the slot index.
                for (int i = Pos; i < DealDatas.Count; i++)
                {
                    OneDealDataRec data = DealDatas[i];
                    OneDealDataRec preData = null;
                    if (i > 0)
                    {
                        preData = DealDatas[i - 1];
                    }
                    PaintByData(data, preData, i, g);
                }
            }
        }

        /// <summary>
        /// 根据分时成交数据，绘制相应的列
        /// </summary>
        /// <param name="data"></param>
        /// <param name="index"></param>
        /// <param name="g"></param>
        private void PaintByData(OneDealDataRec data, OneDealDataRec preData, Int32 index, Graphics g)
        {
            // Slots fill down a group before moving right: with 22 rows, slot 30 lands in row 8 of
            // group 1. Here x is the row and y the group, not coordinates.
            int x = index % RowsCount;//第几行（从0开始）
            int y = index / RowsCount;//第几列（从0开始）

            // The + 1 skips the header row.
            int Height = ClientRectangle.Y + TitileHeight + (x + 1) * FieldHeight;
            // Cells start at 0, 1 and 2.5 field widths into the group, which matches the time,
            // price and volume columns of the grid when Multiple is 1.5.
            float Width1 = ClientRectangle.X + y * ((1.0f * (FieldCount - 2) + Multiple * 2) * FieldWidth);
            float Width2 = ClientRectangle.X + y * ((1.0f * (FieldCount - 2) + Multiple * 2) * FieldWidth) + 1.0f * FieldWidth;
            float Width3 = ClientRectangle.X + y * ((1.0f * (FieldCount - 2) + Multiple * 2) * FieldWidth) + 2.5f * FieldWidth;

            RectangleF time = new RectangleF(Width1, Height, 1.0f * FieldWidth, FieldHeight);
            RectangleF price = new RectangleF(Width2, Height, 1.5f * FieldWidth, FieldHeight);
            RectangleF vol = new RectangleF(Width3, Height, 1.5f * FieldWidth, FieldHeight);

            StringBuilder timeText = new StringBuilder(data.Hour.ToString("D2"));
            timeText.Append(":");
            timeText.Append(data.Mint.ToString("D2"));

            DrawTools.DrawNumber(g, timeText.ToString(), QuoteDrawService.BrushColorSame.Color, time, QuoteDrawService.StringFormat_VCenter_HCenter);

            // Formatting with StrFormat and parsing back rounds the price to its shown precision
            // before it is compared with PreClose and used in the amount.
            float ftPrice = float.Parse(data.Price.ToString(StrFormat));
            SolidBrush solidBrush;
            // Flag 4 records always use the neutral colour, whatever their price.
            if (ftPrice > PreClose && data.Flag != 4)
            {
                solidBrush = QuoteDrawService.BrushColorUp;
            }
            else if (ftPrice < PreClose && data.Flag != 4)
            {
                solidBrush = QuoteDrawService.BrushColorDown;
            }
            else
            {
                solidBrush = QuoteDrawService.BrushColorSame;
            }
            // The price box is 10 px narrower so that the arrow, drawn 8 px in from its right
            // edge, does not cover the digits.
            DrawTools.DrawNumber(g, ftPrice.ToString(StrFormat), solidBrush.Color, new RectangleF(price.X, price.Y, price.Width - 10, price.Height), QuoteDrawService.StringFormat_VCenter_HRight);
            //画箭头标记
            if (preData != null && data.Flag != 4)
            {
                // Arrows compare the raw Price with the previous record's price, and equal prices
                // draw no arrow. Nearest-neighbour sampling with half pixel offset keeps the small
                // images sharp.
                g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor;
                g.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.Half;

                if (data.Price > preData.Price)
                {
                    g.DrawImage(DalsaVexDataCore.DataCenterCore.CreateInstance().PriceUpImg, new RectangleF(price.X + price.Width - 8, price.Y + 4, DalsaVexDataCore.DataCenterCore.CreateInstance().PriceUpImg.Width, DalsaVexDataCore.DataCenterCore.CreateInstance().PriceUpImg.Height));
                }
                else if (data.Price < preData.Price)
                {
                    g.DrawImage(DalsaVexDataCore.DataCenterCore.CreateInstance().PriceDownImg, new RectangleF(price.X + price.Width - 8, price.Y + 4, DalsaVexDataCore.DataCenterCore.CreateInstance().PriceDownImg.Width, DalsaVexDataCore.DataCenterCore.CreateInstance().PriceDownImg.Height));
                }

                // Sets the fixed modes Bilinear and Default, not the values the Graphics had
                // before.
                g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.Bilinear;
                g.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.Default;
            }
            // Volume colour: for these markets a trade whose amount, Volume times the rounded
            // price, reaches 200000 gets a highlight brush. So 500 at 450.00 (225000) is
            // highlighted, while 400 at 450.00 (180000) is not.
            switch (ParentContainer.Market)
            {
                case MarketType.SH:
                case MarketType.SZ:
                case MarketType.HK:
                case MarketType.CF:
                case MarketType.DL:
                case MarketType.SF:
                case MarketType.ZZ:
                case MarketType.XA:
                case MarketType.HKI:
                case MarketType.USA:
                case MarketType.KWT:
                case MarketType.SP:
                case MarketType.SZBLev1:
                case MarketType.SHBLev1:
                case MarketType.ID:
                case MarketType.FD:
                case MarketType.HZ:
                case MarketType.Index:
                case MarketType.SHHK:
                case MarketType.SZHK:
                    // 设置分时成交的颜色和显示
                    switch (data.Flag)
                    {
                        case 1:
                            // Flag 1 uses the down-side brushes, Flag 4 the neutral one, and any
                            // other flag the up-side brushes.
                            solidBrush = data.Volume * ftPrice >= 200000 ? QuoteDrawService.BrushColorAmount : QuoteDrawService.BrushColorDown;
                            break;
                        case 4:
                            solidBrush = QuoteDrawService.BrushColorSame;
                            break;
                        default:
                            solidBrush = data.Volume * ftPrice >= 200000 ? QuoteDrawService.BrushColorLiangbi : QuoteDrawService.BrushColorUp;
                            break;
                    }
                    break;
                // Other markets go by the flag alone, with no amount threshold.
                default:  //非股票（A股，B股）市场分时成交颜色
                    switch (data.Flag)
                    {
                        case 1:
                            solidBrush = QuoteDrawService.BrushColorDown;
                            break;
                        case 4:
                            solidBrush = QuoteDrawService.BrushColorSame;
                            break;
                        default:
                            solidBrush = QuoteDrawService.BrushColorUp;
                            break;
                    }
                    break;
            }
            // The volume is converted for the market and shown with no decimals; Flag 4 rows show
            // a dash here and in the trade-count column.
            string volText = DrawTools.ConvertVolForDetailHand(data.Volume, ParentContainer.Market).ToString("F0");
            if (data.Flag == 4)
            {
                volText = "─";
            }
            DrawTools.DrawNumber(g, volText, solidBrush.Color, vol, QuoteDrawService.StringFormat_VCenter_HRight);
            // A fourth field shows TradeNum in the neutral colour, in a single-width cell 4 field
            // widths into the group.
            if (FieldCount == 4)
            {
                float Width4 = ClientRectangle.X + y * ((1.0f * (FieldCount - 2) + Multiple * 2) * FieldWidth) + 4.0f * FieldWidth;
                RectangleF reapetTxtRect = new RectangleF(Width4, Height, 1.0f * FieldWidth, FieldHeight);
                string txt = data.TradeNum.ToString();
                if (data.Flag == 4)
                {
                    txt = "─";
                }
                DrawTools.DrawNumber(g, txt, QuoteDrawService.BrushColorSame.Color, reapetTxtRect, QuoteDrawService.StringFormat_VCenter_HRight);
            }
        }
    }
}
