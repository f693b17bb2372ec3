using System.Drawing;
using DalsaVexInd;
using LorreNor;

namespace SolveZa.TrendWidgetsUpdate
{
    /// <summary>
    /// 成交量柱：每分钟一根，从图底向上，高度按 MaxValue（手）折算；价格不低于上一分钟为涨色，否则跌色
    /// </summary>
    public class DrawVolume : DrawBase
    {
        public override void DrawImageCurrent(Graphics graphics, QuoteDataStru quoteData)
        {
            if (ParentChart == null || ParentContainer == null || ParentChart.DataCurrentDay == null || ParentChart.DataArea.Height < 1
                || ParentChart.MaxValue <= 0)
                return;
            MarketTime marketTime = TimeUtilities.GetMarketTime(ParentChart.Code);
            // 集合竞价阶段不画当天的量
            if (TimeUtilities.IsCallAuction(ParentChart.Code, Dc.GetTradeDate(ParentChart.Code), Dc.ServerDate, marketTime.LastTradeTime))
                return;
            float share = 1f / ParentContainer.DayCount;
            float left = ParentChart.DataArea.X + (1f - share) * ParentChart.ChartWidth * ParentChart.CountWidth
                + ParentContainer.TempCallAuction * ParentChart.ChartWidth * share;
            PaintDay(graphics, ParentChart.DataCurrentDay.MintDatas, ParentChart.LastPointIndex, left, share, ParentChart.DataCurrentDay.PreClose);
        }

        public override void DrawImagePrevious(Graphics graphics, QuoteDataStru quoteData)
        {
            if (ParentChart == null || ParentContainer == null || ParentChart.DataPastDayDic == null || ParentChart.MaxValue <= 0)
                return;
            var dates = Dc.GetHisTradeDate(ParentChart.Code);
            if (dates == null)
                return;
            float share = 1f / ParentContainer.DayCount;
            // 历史第 i+1 天画在第 DayCount-2-i 栏，越早越靠左
            for (int i = 0; i < ParentContainer.DayCount - 1 && i + 1 < dates.Count; i++)
            {
                OneDayTrendDataRec oneDay;
                if (!ParentChart.DataPastDayDic.TryGetValue(dates[i + 1], out oneDay) || oneDay.MintDatas == null)
                    continue;
                float left = ParentChart.DataArea.X + (ParentContainer.DayCount - 2 - i) * share * ParentChart.ChartWidth
                    * (ParentChart.CountWidth + ParentChart.PreTimeCount + ParentChart.SufTimeCount);
                PaintDay(graphics, oneDay.MintDatas, oneDay.MintDatas.Length - 1, left, share, oneDay.PreClose);
            }
        }

        private void PaintDay(Graphics graphics, OneMinuteDataRec[] minutes, int lastIndex, float left, float share, float preClose)
        {
            float bottom = ParentChart.DataArea.Y + ParentChart._chartHeight * ParentChart._countHeight;
            float prePrice = preClose;
            for (int j = 0; j <= lastIndex && j < minutes.Length; j++)
            {
                OneMinuteDataRec minute = minutes[j];
                if (minute == null)
                    continue;
                float x = j * 1f / (ParentChart.DataCountOneDay - 1) * ParentChart.ChartWidth
                    * (ParentChart.CountWidth + ParentChart.PreTimeCount + ParentChart.SufTimeCount) * share + left;
                // 纵坐标按手（MaxValue 同样按手折算）
                float y = ParentChart.GetPositionByValue(Service.DrawTools.ConvertVolForTrendHand(minute.Volume, ParentContainer.Market));
                Pen pen = minute.Price >= prePrice ? QuoteDrawService.PenUp : QuoteDrawService.PenDownKLine;
                graphics.DrawLine(pen, x, bottom, x, y < ParentChart.DataArea.Y ? ParentChart.DataArea.Y : y);
                if (!minute.Price.Equals(0f))
                    prePrice = minute.Price;
            }
        }
    }
}
