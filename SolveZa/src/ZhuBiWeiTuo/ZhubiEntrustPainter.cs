using System;
using System.Collections.Generic;
using System.Drawing;
using LorreNor;

namespace SolveZa.ZhuBiWeiTuo
{
    /// <summary>
    /// 逐笔委托表：标题（股票名 + 逐笔委托），下面按列组排开 时间/委托价/方向/手数，
    /// 从 Pos 起一列一列往右填；列组数按宽度在 1..4 之间选，使每个字段宽 40..80 像素
    /// </summary>
    public class ZhubiEntrustPainter
    {
        public ZhuBiEntrustContainer ParentContainer;
        public int WidthTotalCount;
        public int RowsCount;
        public int TitileHeight = QuoteFontManager.Caculate_Dpi_PX(30);
        public int ScrollToolWidth = 15;
        public List<OneOrderDetailDataRec> OrderDealDatas;
        public int Pos = -1;
        public string StockName;
        public Rectangle ClientRectangle;
        public float PreClose;
        public string StrFormat = "0.00";

        private static readonly string[] Fields = { "时间", "委托价", "方向", "手数" };
        private readonly int _fieldHeight = QuoteFontManager.Caculate_Dpi_PX(20);
        private const int MinFieldWidth = 40;
        private const int MaxFieldWidth = 80;
        private const int WidthTotalMaxCount = 4;
        private float _fieldWidth;

        /// <summary>按区域算行数、列组数与字段宽（每组 5 个字段宽：时间 1.5、价 1、方向 1、手数 1.5）</summary>
        public void CalculateWidthAndCount()
        {
            RowsCount = (ClientRectangle.Height - TitileHeight) / _fieldHeight - 1;
            WidthTotalCount = WidthTotalMaxCount;
            _fieldWidth = (ClientRectangle.Width - ScrollToolWidth - 2) / (WidthTotalMaxCount * 5f);
            for (int i = WidthTotalMaxCount; i > 0; i--)
            {
                float width = (ClientRectangle.Width - ScrollToolWidth - 2) / (i * 5f);
                if (width > MinFieldWidth && width < MaxFieldWidth)
                {
                    WidthTotalCount = i;
                    _fieldWidth = width;
                    break;
                }
            }
        }

        public void Paint(Graphics g)
        {
            CalculateWidthAndCount();
            Rectangle title = new Rectangle(ClientRectangle.X, ClientRectangle.Y, ClientRectangle.Width, TitileHeight);
            g.DrawString(StockName + "逐笔委托", QuoteFontManager.CurrentQuoteFont.Font16B, QuoteDrawService.BruDealDetailTextColor, title, QuoteDrawService.StringFormat_VCenter_HCenter);
            if (RowsCount <= 0)
            {
                return;
            }
            float[] widths = { 1.5f, 1f, 1f, 1.5f };
            float groupWidth = _fieldWidth * 5;
            for (int group = 0; group < WidthTotalCount; group++)
            {
                float x = ClientRectangle.X + 1 + group * groupWidth;
                float y = ClientRectangle.Y + TitileHeight;
                float fx = x;
                for (int f = 0; f < Fields.Length; f++)
                {
                    RectangleF cell = new RectangleF(fx, y, widths[f] * _fieldWidth, _fieldHeight);
                    g.DrawString(Fields[f], QuoteFontManager.CurrentQuoteFont.Font10, QuoteDrawService.BruDealDetailTextColor, cell, QuoteDrawService.StringFormat_VCenter_HCenter);
                    fx += widths[f] * _fieldWidth;
                }
                if (group > 0)
                {
                    g.DrawLine(QuoteDrawService.PenQuoteBorderColor, x - 1, y, x - 1, ClientRectangle.Bottom);
                }
                for (int row = 0; row < RowsCount && OrderDealDatas != null; row++)
                {
                    int index = Math.Max(Pos, 0) + group * RowsCount + row;
                    if (index >= OrderDealDatas.Count)
                    {
                        break;
                    }
                    PaintRow(g, OrderDealDatas[index], x, y + (row + 1) * _fieldHeight, widths);
                }
            }
        }

        private void PaintRow(Graphics g, OneOrderDetailDataRec rec, float x, float y, float[] widths)
        {
            // 价格按千分之一元存
            float price = rec.Price / 1000f;
            Brush priceBrush = price > PreClose ? QuoteDrawService.BrushColorUp : (price < PreClose ? QuoteDrawService.BrushColorDown : QuoteDrawService.BrushColorEqual);
            string[] texts =
            {
                (rec.Time / 10000).ToString("00") + ":" + (rec.Time / 100 % 100).ToString("00") + ":" + (rec.Time % 100).ToString("00"),
                price.ToString(StrFormat),
                rec.Flag == 0 ? "买" : "卖",
                (rec.Volume / 100).ToString(),
            };
            Brush[] brushes = { QuoteDrawService.BruDealDetailTextColor, priceBrush, rec.Flag == 0 ? QuoteDrawService.BrushColorUp : QuoteDrawService.BrushColorDown, QuoteDrawService.BruDealDetailTextColor };
            float fx = x;
            for (int f = 0; f < texts.Length; f++)
            {
                RectangleF cell = new RectangleF(fx, y, widths[f] * _fieldWidth, _fieldHeight);
                g.DrawString(texts[f], QuoteFontManager.CurrentQuoteFont.FontArial10, brushes[f], cell, QuoteDrawService.StringFormat_VCenter_HRight);
                fx += widths[f] * _fieldWidth;
            }
        }
    }
}
