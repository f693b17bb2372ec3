using System;
using System.Drawing;
using LorreNor;
using SolveZa.Base;
using SolveZa.Service;

namespace SolveZa.InfoPanel
{
    /// <summary>
    /// 信息栏里的分价表：每行一个成交价位，价格（按昨收着涨跌色）、成交量（手）和量柱（红为外盘、绿为内盘）。
    /// 数据取 Dc.GetPriceStatusData(Code)，由 FenJiaContainer 订阅并给出起始行与行数。
    /// </summary>
    class FenJia : QuoteControlBase
    {
        /// <summary>
        /// 从第 startIndex 个价位起画 count 行（不足时画到末尾）。
        /// </summary>
        public void DrawData(Graphics graphics, int startIndex, int count)
        {
            PriceStatusDataRec data = Code == 0 ? null : Dc.GetPriceStatusData(Code);
            if (data == null || data.PriceStatusList == null || data.PriceStatusList.Count == 0)
            {
                return;
            }
            double maxVolume = 0;
            foreach (OnePriceStatus item in data.PriceStatusList)
            {
                maxVolume = Math.Max(maxVolume, item.BuyVolume + item.SellVolume);
            }
            float preClose = Dc.GetFieldDataSingle(Code, FieldIndex.PreClose);
            string format = SecurityAttribute.GetPriceAccuracy(Code);
            Font font = QuoteFontManager.CurrentQuoteFont.Font9;
            int priceWidth = ClientRectangle.Width * 3 / 10;
            int volumeWidth = ClientRectangle.Width * 3 / 10;
            int barLeft = ClientRectangle.X + priceWidth + volumeWidth + 4;
            int barWidth = ClientRectangle.Right - barLeft - 2;
            for (int i = 0; i < count && startIndex + i < data.PriceStatusList.Count; i++)
            {
                OnePriceStatus item = data.PriceStatusList[startIndex + i];
                int y = ClientRectangle.Y + i * RowHeight;
                SolidBrush priceBrush = item.Price > preClose ? QuoteDrawService.BrushColorUp : (item.Price < preClose ? QuoteDrawService.BrushColorDown : QuoteDrawService.BrushColorNormal);
                DrawTools.DrawNumber(graphics, item.Price.ToString(format), priceBrush.Color, new Rectangle(ClientRectangle.X, y, priceWidth, RowHeight), QuoteDrawService.StringFormat_VCenter_HRight);
                long hand = DrawTools.ConvertVolForDetailHand((long)(item.BuyVolume + item.SellVolume), Market);
                DrawTools.DrawNumber(graphics, hand.ToString(), QuoteDrawService.BrushColorVolumn.Color, new Rectangle(ClientRectangle.X + priceWidth, y, volumeWidth, RowHeight), QuoteDrawService.StringFormat_VCenter_HRight);
                if (maxVolume > 0 && barWidth > 0)
                {
                    int buyWidth = (int)(barWidth * item.BuyVolume / maxVolume);
                    int sellWidth = (int)(barWidth * item.SellVolume / maxVolume);
                    graphics.FillRectangle(QuoteDrawService.BrushColorUp, barLeft, y + 3, buyWidth, RowHeight - 6);
                    graphics.FillRectangle(QuoteDrawService.BrushColorDown, barLeft + buyWidth, y + 3, sellWidth, RowHeight - 6);
                }
            }
        }
    }
}
