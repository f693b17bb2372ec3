using System.Drawing;
using LorreNor;

namespace SolveZa.TrendWidgets
{
    /// <summary>
    /// 分时图的时间横坐标：在每个交易时段的开始处和最后收盘处标出时间（H:mm）
    /// </summary>
    public class TrendXTime : TrendChartBase
    {
        public override bool GetRowsCountAndRowsHeigth()
        {
            TrendContainer container = ParentControl as TrendContainer;
            if (ClientRectangle.Height < 1 || ClientRectangle.Width < 1 || container == null)
            {
                return false;
            }
            ChartWidth = (ClientRectangle.Width - PreXWidth - SufXWidth) * 1f / (CountWidth + PreTimeCount + SufTimeCount + container.TempCallAuction);
            return true;
        }

        public override void DrawBackground(Graphics graphics)
        {
            if (ClientRectangle.Width < 1 || ClientRectangle.Height < 1 || !GetRowsCountAndRowsHeigth())
            {
                return;
            }
            base.DrawBackground(graphics);
            TrendContainer container = (TrendContainer)ParentControl;
            MarketTime marketTime = TimeUtilities.GetMarketTime(Market);
            float left = ClientRectangle.X + PreXWidth + container.TempCallAuction * ChartWidth;
            int minutes = 0;
            for (int i = 0; i < marketTime.TrendTimeList.Count; i++)
            {
                TrendTimeUtility session = marketTime.TrendTimeList[i];
                DrawTime(graphics, session.Open, left + minutes * ChartWidth, i == 0 ? StringAlignment.Near : StringAlignment.Center);
                minutes += ToMinutes(session.Close) - ToMinutes(session.Open);
                if (i == marketTime.TrendTimeList.Count - 1)
                {
                    DrawTime(graphics, session.Close, left + minutes * ChartWidth, StringAlignment.Far);
                }
            }
        }

        private static int ToMinutes(int hhmmss)
        {
            return hhmmss / 10000 * 60 + hhmmss / 100 % 100;
        }

        private void DrawTime(Graphics graphics, int time, float x, StringAlignment alignment)
        {
            string text = (time / 10000) + ":" + ((time % 10000) / 100).ToString("00");
            SizeF size = graphics.MeasureString(text, QuoteFontManager.CurrentQuoteFont.FontArial9);
            float textX = alignment == StringAlignment.Near ? x : (alignment == StringAlignment.Far ? x - size.Width : x - size.Width / 2);
            graphics.DrawString(text, QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorTitleContext, textX, ClientRectangle.Y + 1);
        }
    }
}
