/*
 * Draws a bar chart for each minute, centered on a mid-height baseline, from each minute's
 * NeiWaiCha value. Positive values rise in the up color, and zero or negative values drop in the
 * down color. Bar length is the value's share of ParentChart.MaxValue times half the chart height.
 * The chart is split into DayCount equal columns. Earlier days fill the columns from the
 * right-hand side leftward, and the current day takes the last column.
 */
using System;
using System.Drawing;
using DalsaVexInd;
using LorreNor;

namespace SolveZa.TrendWidgetsUpdate
{
    public class DrawNeiWaiPanCha : DrawBase
    {
        /// <summary>
        /// Skips drawing when there is no parent or the data area is under 1 px in either
        /// direction.
        /// </summary>
        public override void DrawImageCurrent(Graphics graphics, QuoteDataStru quoteData)
        {
            // 图像区域太小或是数据为空时，不画图
            if (ParentChart == null || ParentContainer == null || ParentChart.DataArea.Height < 1 || ParentChart.DataArea.Width < 1)
                return;

            // 画当前图形
            PaintData(graphics);
        }

        public override void DrawImagePrevious(Graphics graphics, QuoteDataStru quoteData)
        {
            base.DrawImagePrevious(graphics, quoteData);
            // 画历史图形
            PaintDataPrevious(graphics);
        }

        /// <summary>
        /// Walks the history trade dates from index 1, so index 0 is never drawn here. Date i+1
        /// goes in column DayCount-2-i. With DayCount 3, date 1 goes to column 1 and date 2 goes to
        /// column 0. Days missing from DataPastDayDic leave their column empty.
        /// </summary>
        private void PaintDataPrevious(Graphics graphics)
        {
            if (ParentContainer == null || ParentChart == null || ParentChart.DataPastDayDic == null || Dc.GetHisTradeDate(ParentChart.Code) == null 
                || Dc.GetHisTradeDate(ParentChart.Code).Count <= 0 || ParentChart.MaxValue.Equals(0))
                return;

            // Each day's share of the width.
            float length1 = 1f / ParentContainer.DayCount;//分栏宽度

            float top;
            float maxCountWidth;
            top = ParentChart.DataArea.Y + ParentChart._chartHeight * ParentChart._countHeight / 2;

            for (int i = 0; i < ParentContainer.DayCount - 1 && i + 1 < Dc.GetHisTradeDate(ParentChart.Code).Count; i++)
            {
                OneDayTrendDataRec oneDay = null;
                if (ParentChart.DataPastDayDic.TryGetValue(Dc.GetHisTradeDate(ParentChart.Code)[i + 1], out oneDay))
                {
                    float left = ParentChart.DataArea.X + (ParentContainer.DayCount - 1 - (i + 1)) * length1 * ParentChart.ChartWidth * (ParentChart.CountWidth + ParentChart.PreTimeCount + ParentChart.SufTimeCount);
                    for (int j = 0; j < oneDay.MintDatas.Length; j++)
                    {
                        // Spreads the minute points evenly across one day's column. Point j sits
                        // at j/(DataCountOneDay-1) of the column width.
                        float x = j * 1f / (ParentChart.DataCountOneDay - 1) * ParentChart.ChartWidth * (ParentChart.CountWidth + ParentChart.PreTimeCount + ParentChart.SufTimeCount) * length1 + left;
                        PointF pointStart = new PointF(x, top);

                        float lineLength = GetLineLengthByData(oneDay.MintDatas[j].NeiWaiCha);
                        PointF pointEnd;
                        Pen pen;
                        // A value of 0 takes this branch and draws a zero-length line.
                        if (oneDay.MintDatas[j].NeiWaiCha > 0)
                        {
                            pointEnd = new PointF(x, top - lineLength);
                            pen = QuoteDrawService.PenUp;
                        }
                        else
                        {
                            pointEnd = new PointF(x, top + lineLength);
                            pen = QuoteDrawService.PenDownKLine;
                        }
                        graphics.DrawLine(pen, pointStart, pointEnd);
                    }
                }
            }
        }

        /// <summary>
        /// Draws points 0 through LastPointIndex inclusive for the current day. Nothing is drawn
        /// during call auction.
        /// </summary>
        private void PaintData(Graphics graphics)
        {
            if (ParentChart.DataCurrentDay == null ||ParentChart. MaxValue.Equals(0) || ParentContainer == null)
            {
                return;
            }

            float tmpCallAuction = ParentContainer.TempCallAuction;
            MarketTime mktTime = TimeUtilities.GetMarketTime(ParentChart.Code);
            bool callAuction = TimeUtilities.IsCallAuction(ParentChart.Code, Dc.GetTradeDate(ParentChart.Code), Dc.ServerDate, mktTime.LastTradeTime);

            float length1 = 1f / ParentContainer.DayCount;//分栏宽度

            //当前日绘图起始X坐标
            float left = ParentChart.DataArea.X + (1f - length1) * ParentChart.ChartWidth * ParentChart.CountWidth

                + tmpCallAuction * ParentChart.ChartWidth * length1;//(1f - length1)是前面几天的宽度，

            //坐标
            float top = ParentChart.DataArea.Y + ParentChart._chartHeight * ParentChart._countHeight / 2; ;

            if (callAuction) return;

            for (int j = 0; j <= ParentChart.LastPointIndex; j++)
            {
                float x = j * 1f / (ParentChart.DataCountOneDay - 1) * ParentChart.ChartWidth * (ParentChart.CountWidth + ParentChart.PreTimeCount + ParentChart.SufTimeCount) * length1 + left;
                PointF pointStart = new PointF(x, top);

                float lineLength = GetLineLengthByData(ParentChart.DataCurrentDay.MintDatas[j].NeiWaiCha);
                PointF pointEnd;
                Pen pen;
                if (ParentChart.DataCurrentDay.MintDatas[j].NeiWaiCha > 0)
                {
                    pointEnd = new PointF(x, top - lineLength);
                    pen = QuoteDrawService.PenUp;
                }
                else
                {
                    pointEnd = new PointF(x, top + lineLength);
                    pen = QuoteDrawService.PenDownKLine;
                }
                graphics.DrawLine(pen, pointStart, pointEnd);
            }
        }

        private float GetLineLengthByData(long value)
        {
            float length = 0;
            float height = ParentChart._chartHeight * ParentChart._countHeight / 2;                                
            // For example, with a half height of 50 px and a MaxValue of 2000, a value of -500
            // gives 12.5 px. Callers only reach this after checking that MaxValue is not 0.
            length = (Math.Abs(value)) / (ParentChart. MaxValue * 1f) * height;
            return length;
        }
    }
}
