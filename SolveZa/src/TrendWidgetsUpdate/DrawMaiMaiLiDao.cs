/*
 * Draws the intraday buy/sell-pressure panel. For each minute it draws a vertical bar from the
 * panel's vertical centre, with a length taken from buy volume minus sell volume. It also draws
 * two polylines whose heights come from GetMaiMaiLiDaoPositionByData. DrawImageCurrent calls
 * PaintData, which draws today in the rightmost day slot up to LastPointIndex and draws nothing
 * during the call auction. DrawImagePrevious runs the base drawing and then PaintDataPrevious,
 * which fills the slots to the left with earlier trade dates. Both paths use the same per-point x
 * step, so minute spacing is the same in every day slot.
 */
using System;
using System.Drawing;

using LorreNor;
using DalsaVexDataCore;
using DalsaVexInd;

namespace SolveZa.TrendWidgetsUpdate
{
    /// <summary>
    /// 分时买卖力道
    /// </summary>
    public class DrawMaiMaiLiDao : DrawBase
    {
        #region 绘制当天
        /// <summary>
        /// 绘制图像
        /// </summary>
        public override void DrawImageCurrent(Graphics graphics, QuoteDataStru quoteData)
        {
            // Nothing is drawn when there is no chart or when the data area is narrower or shorter
            // than one pixel.
            if (ParentChart == null || ParentChart.DataArea.Height < 1 || ParentChart.DataArea.Width < 1) return;
            PaintData(graphics);
        }

        /// <summary>
        /// 绘制当天分时买卖力道
        /// </summary>
        /// <param name="graphics"></param>
        private void PaintData(Graphics graphics)
        {
            if (ParentContainer == null || ParentChart == null || ParentChart.DataCurrentDay == null
                || ParentChart.MaxValue.Equals(0f)) return;

            #region 计算参数

            //开盘集合竞价之前的部分宽度
            float CallAuctionLength = ParentContainer.TempCallAuction;
            //单个交易日的宽度
            float dayWidth = 1f / ParentContainer.DayCount;
            //当天首个点所在的画图坐标值
            float currentDayStartX = ParentChart.DataArea.X + (1f - dayWidth) * ParentChart.ChartWidth * ParentChart.CountWidth + CallAuctionLength * ParentChart.ChartWidth * dayWidth;

            #endregion

            #region 绘制线段

            //判断是否为集合竞价，之前的点没有绘制
            MarketTime marketTime = TimeUtilities.GetMarketTime(ParentChart.Code);
            // The auction result decides the whole current day: when it is true, PaintData returns
            // below before any bar or polyline is drawn.
            bool isCallAuction = TimeUtilities.IsCallAuction(ParentChart.Code, Dc.GetTradeDate(ParentChart.Code), Dc.ServerDate, marketTime.LastTradeTime);

            //数据Y坐标基准（在买卖力道的窗口中心）
            float yBasePointOffsetY = ParentChart.DataArea.Y + ParentChart._chartHeight * ParentChart._countHeight / 2f;
            //向上的点数组
            PointF[] upPoints = new PointF[ParentChart.LastPointIndex + 1];
            //向下的点数组
            PointF[] downPoints = new PointF[ParentChart.LastPointIndex + 1];

            //集合竞价不绘制
            if (isCallAuction)
                return;

            // The loop is inclusive up to LastPointIndex, which fills both arrays sized
            // LastPointIndex + 1, so MintDatas must hold at least that many entries. When
            // LastPointIndex is -1 the arrays are empty and both polyline branches are skipped.
            for (int i = 0; i <= ParentChart.LastPointIndex; i++)
            {
                // Point i sits at fraction i / (DataCountOneDay - 1) of one day span, which is
                // ChartWidth × (CountWidth + PreTimeCount + SufTimeCount) × dayWidth. For example,
                // with DataCountOneDay = 241, i = 120 lands halfway across the day.
                float bindX = i * 1f / (ParentChart.DataCountOneDay - 1f) * ParentChart.ChartWidth * (ParentChart.CountWidth + ParentChart.PreTimeCount + ParentChart.SufTimeCount) * dayWidth + currentDayStartX;
                //中心点
                PointF centerPoint = new PointF(bindX, yBasePointOffsetY);

                //根据数据来得到线段长度
                int dataLength = ParentChart.DataCurrentDay.MintDatas[i].BuyVolume - ParentChart.DataCurrentDay.MintDatas[i].SellVolume;
                // A zero difference is not positive, so it takes the downward branch with the down
                // pen and whatever length GetLineLengthByData gives for 0.
                float length = ParentChart.GetLineLengthByData(dataLength);                
                PointF bindPoint;
                Pen bindPen;
                //向上
                if (dataLength > 0)
                {
                    // GDI+ y grows downward, so subtracting the length draws the bar above the
                    // centre line for net buying.
                    bindPoint = new PointF(bindX, yBasePointOffsetY - length);
                    bindPen = QuoteDrawService.PenUp;
                }
                //向下
                else
                {
                    // Net selling, or a zero difference, draws the bar below the centre line.
                    bindPoint = new PointF(bindX, yBasePointOffsetY + length);
                    bindPen = QuoteDrawService.PenDownKLine;
                }

                //画线段
                graphics.DrawLine(bindPen, centerPoint, bindPoint);

                //买卖力道常数点
                float sameHeight = ParentChart.GetMaiMaiLiDaoPositionByData(i, ParentChart.DataCurrentDay.MintDatas, true);
                // Every minute adds a point to both arrays whatever the bar's direction. upPoints
                // holds the PenSame series and downPoints holds the PenVolume series.
                upPoints[i] = new PointF(bindX, sameHeight);
                //量比点
                float volumeHieght = ParentChart.GetMaiMaiLiDaoPositionByData(i, ParentChart.DataCurrentDay.MintDatas, false);
                downPoints[i] = new PointF(bindX, volumeHieght);                
            }
            #endregion

            #region 绘制折线

            //买卖力度常数
            if (upPoints.Length == 1)
            {
                // DrawLines is only given arrays of two or more points; a single point is drawn as
                // a line from itself to itself.
                graphics.DrawLine(QuoteDrawService.PenSame, upPoints[0], upPoints[0]);
            }
            else if (upPoints.Length > 1)
            {
                graphics.DrawLines(QuoteDrawService.PenSame, upPoints);
            }
            //量比
            if (downPoints.Length == 1)
            {
                // Uses the same single-point handling for the PenVolume series.
                graphics.DrawLine(QuoteDrawService.PenVolume, downPoints[0], downPoints[0]);
            }
            else if (downPoints.Length > 1)
            {
                graphics.DrawLines(QuoteDrawService.PenVolume, downPoints);
            }

            #endregion
        }

        #endregion

        #region 绘制历史数据
        /// <summary>
        /// 绘制图像
        /// </summary>
        public override void DrawImagePrevious(Graphics graphics, QuoteDataStru quoteData)
        {

            // The base drawing runs first, so the history bars and lines are painted over it.
            base.DrawImagePrevious(graphics, quoteData);

            PaintDataPrevious(graphics);
        }

        /// <summary>
        /// 绘制历史分时买卖力道
        /// </summary>
        /// <param name="graphics"></param>
        private void PaintDataPrevious(Graphics graphics)
        {
            // History needs at least one trade date. The loop below reads dates starting at index
            // 1, so a list holding only one date draws nothing.
            if (ParentContainer == null || ParentChart == null || ParentChart.DataPastDayDic == null
                || Dc.GetHisTradeDate(ParentChart.Code) == null || Dc.GetHisTradeDate(ParentChart.Code).Count <= 0)
                return;

            #region 计算参数

            //单个交易日的宽度
            float dayWidth = 1f / ParentContainer.DayCount;
            //从昨天开始画
            for (int j = 0; j < ParentContainer.DayCount - 1 && j + 1 < Dc.GetHisTradeDate(ParentChart.Code).Count; j++)
            {
                // Uses date index j + 1, so index 0 of the history dates is never drawn here. At
                // most DayCount - 1 earlier days are drawn. A date missing from DataPastDayDic
                // leaves its slot blank.
                OneDayTrendDataRec curDProces = null;
                if (ParentChart.DataPastDayDic.TryGetValue(Dc.GetHisTradeDate(ParentChart.Code)[j + 1], out curDProces))
                {
                    #region 绘制线段

                    //线段数组
                    PointF[] upPoints = new PointF[curDProces.MintDatas.Length];
                    // Both arrays are sized to the stored day's full MintDatas length, so every
                    // stored minute is drawn, unlike the current day, which stops at
                    // LastPointIndex.
                    PointF[] downPoints = new PointF[curDProces.MintDatas.Length];
                    //数据Y坐标基准（在买卖力道的窗口中心）
                    float yBasePointOffsetY = ParentChart.DataArea.Y + ParentChart._chartHeight * ParentChart._countHeight / 2f;
                    //该天起始点为Area起始点+[总交易天数-当前第几天-1]*单天长度
                    float dayStartPointOffsetX = ParentChart.DataArea.X + (ParentContainer.DayCount - 1 - (j + 1)) * dayWidth * ParentChart.ChartWidth * (ParentChart.CountWidth + ParentChart.PreTimeCount + ParentChart.SufTimeCount);

                    for (int i = 0; i < curDProces.MintDatas.Length; i++)
                    {
                        // The day starts at slot DayCount - 1 - (j + 1). For example, with
                        // DayCount = 5, j = 0 gives slot 3, right beside today's slot 4, and j = 3
                        // gives slot 0 at the far left.
                        float bindX = i * 1f / (ParentChart.DataCountOneDay - 1f) * ParentChart.ChartWidth * (ParentChart.CountWidth + ParentChart.PreTimeCount + ParentChart.SufTimeCount) * dayWidth + dayStartPointOffsetX;
                        //中心点
                        PointF centerPoint = new PointF(bindX, yBasePointOffsetY);

                        //根据数据来得到线段长度
                        int dataLength = curDProces.MintDatas[i].BuyVolume - curDProces.MintDatas[i].SellVolume;
                        // Bar length and direction follow the same rule as the current day: a zero
                        // difference draws downward.
                        float length = ParentChart.GetLineLengthByData(dataLength);
                        PointF bindPoint;
                        Pen bindPen;
                        //向上
                        if (dataLength > 0)
                        {
                            // Subtracting moves the point up on screen, so net buying rises above
                            // the centre line.
                            bindPoint = new PointF(bindX, yBasePointOffsetY - length);
                            bindPen = QuoteDrawService.PenUp;
                        }
                        //向下
                        else
                        {
                            bindPoint = new PointF(bindX, yBasePointOffsetY + length);
                            bindPen = QuoteDrawService.PenDownKLine;
                        }

                        //画线段
                        graphics.DrawLine(bindPen, centerPoint, bindPoint);

                        //买卖力道常数点
                        float sameHeight = ParentChart.GetMaiMaiLiDaoPositionByData(i, curDProces.MintDatas, true);
                        // Both polyline heights are computed from this day's MintDatas, not the
                        // current day's.
                        upPoints[i] = new PointF(bindX, sameHeight);
                        //量比点
                        float volumeHieght = ParentChart.GetMaiMaiLiDaoPositionByData(i, curDProces.MintDatas, false);
                        downPoints[i] = new PointF(bindX, volumeHieght);
                    }
                    #endregion

                    #region 绘制折线

                    //买卖力度常数
                    if (upPoints.Length == 1)
                    {
                        // Uses the same single-point handling as PaintData, since DrawLines is
                        // given at least two points.
                        graphics.DrawLine(QuoteDrawService.PenSame, upPoints[0], upPoints[0]);
                    }
                    else if (upPoints.Length > 1)
                    {
                        graphics.DrawLines(QuoteDrawService.PenSame, upPoints);
                    }
                    //量比
                    if (downPoints.Length == 1)
                    {
                        graphics.DrawLine(QuoteDrawService.PenVolume, downPoints[0], downPoints[0]);
                    }
                    else if (downPoints.Length > 1)
                    {
                        // The volume polyline is drawn after the constant line, so it appears on
                        // top where the two cross.
                        graphics.DrawLines(QuoteDrawService.PenVolume, downPoints);
                    }

                    #endregion
                }
            }
            #endregion
        }

        #endregion
    }
}
