/*
 * Paints the price layers of a multi-day minute trend chart, reading layout and data from
 * `ParentChart` and `ParentContainer`. `DrawImageCurrent` draws the current day, which occupies
 * the rightmost day slot. It draws, in this order: order-book bars, index up/down bars, overlaid
 * series, the average line, the price line and news icons, so later layers paint over earlier
 * ones. `DrawImagePrevious` draws the average and price lines of past days into the slots to the
 * left. Almost every x position uses one formula: point index divided by (`DataCountOneDay` - 1),
 * times `ChartWidth` × (`CountWidth` + `PreTimeCount` + `SufTimeCount`) × the day's fraction of
 * the width, plus the day's left edge. The current-day layers also add a call-auction offset of
 * `TempCallAuction` × `ChartWidth` × fraction. `DrawNewsPoint` also writes the icon positions back
 * into `ParentChart`.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using LorreNor;
using DalsaVexInd;
using SolveZa.Service;

namespace SolveZa.TrendWidgetsUpdate
{
    public class DrawPrice : DrawBase
    {
        // 标识大单超级买盘/卖盘的颜色列表
        protected List<Color> BigBlockColorList;


        /// <summary>
        /// Six colours. Overlay series r in `DrawSuperpositionBigBoard` is drawn with entry r.
        /// </summary>
        public DrawPrice()
            : base()
        {
            // 大单的颜色定义
            BigBlockColorList = new List<Color>();
            BigBlockColorList.Add(Color.FromArgb(255, 100, 210));
            BigBlockColorList.Add(Color.FromArgb(255, 72, 0));
            BigBlockColorList.Add(Color.FromArgb(63, 200, 255));
            BigBlockColorList.Add(Color.FromArgb(0, 255, 0));
            BigBlockColorList.Add(Color.FromArgb(0, 255, 255));
            BigBlockColorList.Add(Color.FromArgb(0, 0, 255));

        }

        /// <summary>
        /// 显示K线的时候调用该函数
        /// </summary>
        public override void DrawImageCurrent(System.Drawing.Graphics graphics,QuoteDataStru quoteData)
        {

            if (ParentContainer == null || ParentChart == null || ParentChart.DataCurrentDay == null)
            {
                return;
            }

            // For example, `DayCount` 5 gives 0.2 of the page width per day.
            float rateDayCurrent = 1f / ParentContainer.DayCount;//单日图宽度占单页图宽度比例
            // Places the current day last. With `DayCount` 1 the left edge is `DataArea.X`.
            float intialXDayCurrent = ParentChart.DataArea.X + (1 - rateDayCurrent) * ParentChart.ChartWidth * ParentChart.CountWidth; //单日图左边界横坐标

            // 画买卖点提示
            DrawMaiMaiDangMark(graphics, rateDayCurrent, intialXDayCurrent);

            if (ParentChart.Code == ParentChart._shIndexCode || ParentChart.Code == ParentChart._szIndexCode)
            {
                // Index up/down bars are drawn only for the two index codes, and only when the
                // shown day is the current trade date.
                if ((ParentChart.Code == ParentChart._shIndexCode || ParentChart.Code == ParentChart._szIndexCode) && ParentChart.DataCurrentDay.Date == Dc.GetTradeDate(ParentChart.Code))
                {
                    // 画指数涨跌的竖线
                    DrawIndexGreenRedLine(graphics, rateDayCurrent, intialXDayCurrent);
                }
            }

            // 画叠加的大单指标
            DrawSuperpositionBigBoard(graphics, rateDayCurrent, intialXDayCurrent);

            // 均线
            if (ParentChart._drawType == 1 || ((ParentChart._drawType == 2)
                 && (ParentChart.Code == ParentChart._shIndexCode || ParentChart.Code == ParentChart._szIndexCode)
                && (ParentChart.DataCurrentDay.Date == Dc.GetTradeDate(ParentChart.Code))))
            {
                // Drawn for `_drawType` 1 always. For `_drawType` 2 it is drawn only for the two
                // index codes on the current trade date; for any other type it is not drawn.
                DrawAverageLineAccordingCurrentData(graphics, rateDayCurrent, intialXDayCurrent);
            }
            // 价格线
            DrawLineAccordingCurrentData(graphics, rateDayCurrent, intialXDayCurrent);

            //新闻
            DrawNewsPoint(graphics);

        }

        /// <summary>
        /// 根据缓存数据（过去n日）绘制对应的区域
        /// </summary>
        public override void DrawImagePrevious(System.Drawing.Graphics graphics, QuoteDataStru quoteData)
        {

			//均线
			if (ParentChart._drawType == 1 || ParentChart._drawType == 3)
			{
				// Past days show their average line for `_drawType` 1 or 3, which is not the same
				// set of types as the current day.
				DrawAverageLineAccordingPreviousData(graphics);
			}
            // 价格线
            DrawLineAccordingPreviousData(graphics);

        }

        #region 叠加大单
        /// <summary>
        /// Each overlay series with a nonzero `PreClose` and an entry in `SuperposedRateDatas`
        /// under its `Code` becomes one polyline. Its y values come from `GetPositionByRate`, using
        /// the offset index `m - beginIndex`.
        /// </summary>
        private void DrawSuperpositionBigBoard(Graphics g, float rateDayCurrent, float intialXDayCurrent)
        {
            if (ParentContainer == null
                 || ParentChart == null
                 || ParentChart.DataCurrentDay == null
                 || ParentChart.SuperposedRawDatas == null
                 || ParentChart.SuperposedRawDatas.Count == 0
                 || ParentChart.LastPointIndex <= 0
                 || (ParentChart.MaxValue == 0 && ParentChart.MinValue == 0))
            {
                return;
            }
            float tempCallAuction = ParentContainer.TempCallAuction;
            int beginIndex = 0;
            // endIndex is reset for every overlay, so a shortened endIndex from one series does
            // not carry over to the series after it.
            int endIndex = ParentChart.LastPointIndex;

            PointF[] rec = null;

            int m = 0;

            for (int r = 0; r < ParentChart.SuperposedRawDatas.Count; r++)
            {
                if (ParentChart.SuperposedRawDatas[r] == null || ParentChart.SuperposedRawDatas[r].PreClose.Equals(0))
                {
                    continue;
                }

                SolidBrush myBrush = new SolidBrush(this.BigBlockColorList[r]);
                Pen myPen = new Pen(myBrush);

                endIndex = ParentChart.LastPointIndex;
                rec = new PointF[ParentChart.LastPointIndex + 1];
                // For `Ind_SZ` and `Ind_HK`, points start at column 15 and `endIndex` is capped by
                // the series length. For example, with `LastPointIndex` 200 and 100 minutes,
                // `endIndex` = min(99 + 15, 200) = 114 and `rec` holds 100 points.
                if (ParentChart.Market == MarketType.Ind_SZ || ParentChart.Market == MarketType.Ind_HK)
                {
                    beginIndex = 15;
                    if (ParentChart.LastPointIndex > ParentChart.SuperposedRawDatas[r].MintDatas.Length - 1)
                    {
                        endIndex = Math.Min((ParentChart.SuperposedRawDatas[r].MintDatas.Length - 1) + beginIndex, ParentChart.LastPointIndex);
                    }
                    rec = new PointF[endIndex - beginIndex + 1];
                }
                float[] positions = null;
                // A series with no rate positions draws nothing.
                if (!ParentChart.SuperposedRateDatas.TryGetValue(ParentChart.SuperposedRawDatas[r].Code, out positions))
                {
                    continue;
                }
                for (m = beginIndex; m <= endIndex; m++)
                {
                    float posY = ParentChart.GetPositionByRate(m - beginIndex, positions);
                    // x uses `m` itself, not `m - beginIndex`, so a shifted series begins at
                    // column `beginIndex` on screen.
                    rec[m - beginIndex] = new PointF(m / (float)(ParentChart.DataCountOneDay - 1) * ParentChart.ChartWidth * (ParentChart.CountWidth + ParentChart.PreTimeCount + ParentChart.SufTimeCount) * rateDayCurrent + tempCallAuction * ParentChart.ChartWidth * rateDayCurrent + intialXDayCurrent, posY);
                }
                if (rec.Length == 1)
                {
                    // A single point is drawn as a zero-length line, as the price line does.
                    g.DrawLine(myPen, rec[0], rec[0]);
                }
                else
                {
                    g.DrawLines(myPen, rec);
                }

                myBrush.Dispose();
                myPen.Dispose();
            }
        }
        #endregion

        #region 均线
        /// <summary>
        /// 绘制当天成交均价线
        /// </summary>
        private void DrawAverageLineAccordingCurrentData(Graphics g, float rateDayCurrent, float intialXDayCurrent)
        {
            // A LastPointIndex of 0 draws no average line at all, even when the first minute
            // already has a value; -1 (no minute yet) draws none either.
            if (ParentChart == null
                || ParentContainer == null
                || ParentChart.DataCurrentDay == null
                || ParentChart.LastPointIndex <= 0)
            {
                return;
            }
            float tempCallAuction = ParentContainer.TempCallAuction;

            // One point per minute from 0 through `LastPointIndex`.
            PointF[] rec = new PointF[ParentChart.LastPointIndex + 1];
            for (int r = 0; r <= ParentChart.LastPointIndex; r++)
            {
                float aver = 0;
                if (r == 0)
                {
                    // The first minute passes -1 instead of its index, as every curve in this
                    // class does for its first point.
                    aver = Convert.ToSingle(ParentChart.GetPositionYByAverPrice(ParentChart.DataCurrentDay.MintDatas[r].AverPrice, -1, ParentChart.DataCurrentDay, ParentChart.DataCurrentDay.PreClose));
                }
                else
                {
                    aver = Convert.ToSingle(ParentChart.GetPositionYByAverPrice(ParentChart.DataCurrentDay.MintDatas[r].AverPrice, r, ParentChart.DataCurrentDay, ParentChart.DataCurrentDay.PreClose));
                }
                // For example, with `DataCountOneDay` 241 and r = 120, x sits at 120/240 = half of
                // the day's scaled width past the auction offset.
                rec[r] = new PointF(r / (float)(ParentChart.DataCountOneDay - 1) * ParentChart.ChartWidth * (ParentChart.CountWidth + ParentChart.PreTimeCount + ParentChart.SufTimeCount) * rateDayCurrent + intialXDayCurrent + tempCallAuction * ParentChart.ChartWidth * rateDayCurrent, aver);
            }
            if (rec.Length == 1)
            {
                // The average line is drawn with `QuoteDrawService.PenVolume`, not the price pen.
                g.DrawLine(QuoteDrawService.PenVolume, rec[0], rec[0]);
            }
            else
            {
                g.DrawLines(QuoteDrawService.PenVolume, rec);
            }

        }


        /// <summary>
        /// 绘制历史均价线
        /// </summary>
        private void DrawAverageLineAccordingPreviousData(Graphics g)
        {
            if (ParentContainer == null
                || ParentChart == null
                || ParentChart.DataPastDayDic == null
                || ParentChart.DataCurrentDay == null
                || Dc.GetHisTradeDate(ParentChart.Code) == null
                || Dc.GetHisTradeDate(ParentChart.Code).Count <= 0)
            {
                return;
            }

            float rateOneDay = 1 / (float)ParentContainer.DayCount;
            // Runs at most `DayCount` - 1 times, and only while historical date r + 1 exists. Date
            // r + 1 goes to slot `DayCount` - 1 - (r + 1). With `DayCount` 5, r = 0..3 fill slots
            // 3, 2, 1, 0, right to left.
            for (int r = 0; r < ParentContainer.DayCount - 1 && r + 1 < Dc.GetHisTradeDate(ParentChart.Code).Count; r++)
            {
                OneDayTrendDataRec preData = null;

                // Days with no cached entry in `DataPastDayDic` leave their slot empty.
                if (ParentChart.DataPastDayDic.TryGetValue(Dc.GetHisTradeDate(ParentChart.Code)[r + 1], out preData))
                {
                    PointF[] rec = new PointF[preData.MintDatas.Length];
                    // Past days use the full (`CountWidth` + `PreTimeCount` + `SufTimeCount`)
                    // width per slot and no auction offset.
                    float intialXDayPrevious = ParentChart.DataArea.X + (ParentContainer.DayCount - 1 - (r + 1)) * rateOneDay * ParentChart.ChartWidth * (ParentChart.CountWidth + ParentChart.PreTimeCount + ParentChart.SufTimeCount);
                    for (int i = 0; i < preData.MintDatas.Length; i++)
                    {
                        float aver = 0;
                        if (i == 0)
                        {
                            // The average is rounded to four decimals by a format-and-parse round
                            // trip. The y scale uses the current day's `PreClose`, so every past
                            // day shares today's vertical scale.
                            aver = Convert.ToSingle(ParentChart.GetPositionYByAverPrice(float.Parse(preData.MintDatas[i].AverPrice.ToString("F4")), -1, preData, ParentChart.DataCurrentDay.PreClose));
                        }
                        else
                        {
                            aver = Convert.ToSingle(ParentChart.GetPositionYByAverPrice(float.Parse(preData.MintDatas[i].AverPrice.ToString("F4")), i, preData, ParentChart.DataCurrentDay.PreClose));
                        }
                        // x has no call-auction offset, unlike the current day's curves.
                        rec[i] = new PointF(i / (float)(ParentChart.DataCountOneDay - 1) * ParentChart.ChartWidth * (ParentChart.CountWidth + ParentChart.PreTimeCount + ParentChart.SufTimeCount) * rateOneDay + intialXDayPrevious, aver);
                    }

                    if (rec.Length == 1)
                    {
                        g.DrawLine(QuoteDrawService.PenVolume, rec[0], rec[0]);
                    }
                    else
                    {
                        g.DrawLines(QuoteDrawService.PenVolume, rec);
                    }

                }



            }
        }
        #endregion

        #region 价格线

        /// <summary>
        /// 绘制当前日期的价格线
        /// </summary>
        /// <param name="rateDayCurrent">当前日期占屏幕的比例</param>
        /// <param name="intialXDayCurrent">当前日期在屏幕上的初始位置</param>
        private void DrawLineAccordingCurrentData(Graphics g, float rateDayCurrent, float intialXDayCurrent)
        {
            if (ParentChart == null
                || ParentContainer == null
                || ParentChart.DataCurrentDay == null)
            {
                return;
            }

            #region 画实线
            float tempCallAuction = ParentContainer.TempCallAuction;

            MarketTime marketTime = TimeUtilities.GetMarketTime(ParentContainer.Code);
            // While `isCallAuction` is true the main price line is skipped, but the call-auction
            // line below may still be drawn.
            bool isCallAuction = TimeUtilities.IsCallAuction(ParentContainer.Code, Dc.GetTradeDate(ParentChart.Code), Dc.ServerDate, marketTime.LastTradeTime);
            List<PointF> recCurrent = new List<PointF>();


            // A `LastPointIndex` of -1 adds no points.
            for (int r = 0; r <= ParentChart.LastPointIndex; r++)
            {
                float priceCurrent = 0;
                if (ParentChart.DataCurrentDay != null)
                {
                    priceCurrent = ParentChart.DataCurrentDay.MintDatas[r].Price;

                    //y坐标
                    float posY = 0;
                    if (r == 0)
                    {
                        posY = Convert.ToSingle(ParentChart.GetPositionYByPrice(priceCurrent, -1, ParentChart.DataCurrentDay, ParentChart.DataCurrentDay.PreClose));
                    }
                    else
                    {
                        posY = Convert.ToSingle(ParentChart.GetPositionYByPrice(priceCurrent, r, ParentChart.DataCurrentDay, ParentChart.DataCurrentDay.PreClose));
                    }

                    // Same x formula as the average line, so each price point lines up with its
                    // average point.
                    recCurrent.Add(new PointF(r / (float)(ParentChart.DataCountOneDay - 1) * ParentChart.ChartWidth * (ParentChart.CountWidth + ParentChart.PreTimeCount + ParentChart.SufTimeCount) * rateDayCurrent + tempCallAuction * ParentChart.ChartWidth * rateDayCurrent + intialXDayCurrent, posY));
                }
            }

            // Graphics.DrawLines throws when given fewer than two points, so a single point is
            // drawn as a zero-length line instead, and no point (no data yet) draws nothing.
            if (recCurrent.Count == 1 && !isCallAuction)
            {
                g.DrawLine(QuoteDrawService.PenSame, recCurrent[0], recCurrent[0]);
            }
            else if (!isCallAuction && recCurrent.Count > 1)
            {
                g.DrawLines(QuoteDrawService.PenSame, recCurrent.ToArray());
            }

            //绘制集合竞价昨日价格线
            if (tempCallAuction.Equals(0))
            {
                // A zero `TempCallAuction` gives the auction strip no width, so there is nothing
                // more to draw.
                return;
            }

            List<PointF> recCallAuction = new List<PointF>();
            // Takes auction prices from `PreMintDatas` up to `LastPointIndexCallAuction`.
            for (int r = 0; r <= ParentChart.LastPointIndexCallAuction; r++)
            {
                if (ParentChart.DataCurrentDay != null)
                {
                    float priceCur = ParentChart.DataCurrentDay.PreMintDatas[r].Price;

                    float posY = 0;
                    if (r == 0)
                    {
                        posY = Convert.ToSingle(ParentChart.GetPositionYByCallAuctionData(priceCur, -1, ParentChart.DataCurrentDay.PreMintDatas, ParentChart.DataCurrentDay.PreClose));
                    }
                    else
                    {
                        posY = Convert.ToSingle(ParentChart.GetPositionYByCallAuctionData(priceCur, r, ParentChart.DataCurrentDay.PreMintDatas, ParentChart.DataCurrentDay.PreClose));
                    }

                    // Spreads the auction points over a strip `ChartWidth` × `TempCallAuction`
                    // wide, starting at the day's left edge. The divisor is the array length, so
                    // with 10 entries the last point sits at 9/10 of the strip.
                    recCallAuction.Add(new PointF(r / (float)(ParentChart.DataCurrentDay.PreMintDatas.Length) * ParentChart.ChartWidth * tempCallAuction + intialXDayCurrent, posY));
                }
            }

            if (recCallAuction.Count == 1)
            {
                g.DrawLine(QuoteDrawService.PenSame, recCallAuction[0], recCallAuction[0]);
            }
            else
            {
                g.DrawLines(QuoteDrawService.PenSame, recCallAuction.ToArray());
            }

            // Joins the last auction point to the first minute point only when the auction series
            // is complete and the day has at least one minute.
            if (ParentChart.LastPointIndex >= 0 && ParentChart.DataCurrentDay != null
                && ParentChart.LastPointIndexCallAuction == ParentChart.DataCurrentDay.PreMintDatas.Length - 1)
            {
                g.DrawLine(QuoteDrawService.PenSame, recCallAuction[ParentChart.LastPointIndexCallAuction], recCurrent[0]);
            }
            #endregion
        }
        #endregion


        #region 新闻
        /// <summary>
        /// Groups today's news by minute index. Items published at or before the first session's
        /// open go to index 0. Items strictly inside a session go to the index from
        /// `GetPointFromTime`. All others are dropped. An index with one item shows
        /// `SingleInfoImage`; an index with several shows `MultiInfoImage`.
        /// </summary>
        private void DrawNewsPoint(Graphics g)
        {
            if (ParentContainer == null || ParentChart == null || ParentChart.DataCurrentDay == null
                || ParentChart.NewsDataList == null)
            {
                return;
            }

            float tempCallAuction = ParentContainer.TempCallAuction;
            MarketTime marketTime = TimeUtilities.GetMarketTime(ParentChart.Code);
            
            float rateDayCurrent = 1 / (float)ParentContainer.DayCount;//单日图宽度占单页图宽度比例
            // This edge is computed here with the auction offset already added and not scaled by
            // the day fraction, so x below adds no separate offset.
            float intialXDayCurrent = ParentChart.DataArea.X + (1 - rateDayCurrent) * ParentChart.ChartWidth * ParentChart.CountWidth + tempCallAuction * ParentChart.ChartWidth; //单日图左边界横坐标

            // Rebuilt on every paint, so the stored positions always match the icons just drawn.
            // Entry k of `DataNewsPosiX` pairs with entry k of `DataNewsIndex`.
            ParentChart.DataNewsPosiX = new List<int>();
            ParentChart.DataNewsIndex = new List<int>();
            RectangleF recF = new RectangleF();
            Dictionary<int, List<OneInfoMineOrgDataRec>> orgNewsDic = new Dictionary<int, List<OneInfoMineOrgDataRec>>();
            int index;
            foreach (OneInfoMineOrgDataRec newsRec in ParentChart.NewsDataList)
            {
                if (newsRec.PublishDate == Dc.GetTradeDate(ParentChart.Code) && newsRec.PublishTime <= marketTime.TrendTimeList[0].Open)
                {
                    index = 0;

                    if (orgNewsDic.ContainsKey(index))
                    {
                        orgNewsDic[index].Add(newsRec);
                    }
                    else
                    {
                        List<OneInfoMineOrgDataRec> newsList = new List<OneInfoMineOrgDataRec>();
                        newsList.Add(newsRec);
                        orgNewsDic.Add(index, newsList);
                    }
                    continue;
                }

                if (newsRec.PublishDate == Dc.GetTradeDate(ParentChart.Code))
                {
                    bool isBetweenInterval = false;
                    foreach (TrendTimeUtility time in marketTime.TrendTimeList)
                    {
                        // Both bounds are exclusive, so a time equal to a session's open or close
                        // is not counted as inside it.
                        if (newsRec.PublishTime > time.Open && newsRec.PublishTime < time.Close)
                        {
                            isBetweenInterval = true;
                            break;
                        }
                    }

                    if (isBetweenInterval)
                    {
                        index = TimeUtilities.GetPointFromTime(newsRec.PublishTime, ParentChart.Code);

                        if (orgNewsDic.ContainsKey(index))
                        {
                            orgNewsDic[index].Add(newsRec);
                        }
                        else
                        {
                            List<OneInfoMineOrgDataRec> newsList = new List<OneInfoMineOrgDataRec>();
                            newsList.Add(newsRec);
                            orgNewsDic.Add(index, newsList); 
                        }
                    }
                }
            }

            // Nearest-neighbour sampling and a half-pixel offset keep the icons from being blurred
            // while scaled and placed.
            g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor;

            g.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.Half;

            float indexX;
            foreach (KeyValuePair<int, List<OneInfoMineOrgDataRec>> kv in orgNewsDic)
            {
                indexX = kv.Key / (float)(ParentChart.DataCountOneDay - 1) * ParentChart.ChartWidth * (ParentChart.CountWidth + ParentChart.PreTimeCount + ParentChart.SufTimeCount) * rateDayCurrent + intialXDayCurrent;
                if (kv.Value.Count == 1)
                {
                    // Centres the icon horizontally on the minute and raises its top one third of
                    // its height above the data area.
                    recF = new RectangleF(indexX - Dc.SingleInfoImage.Width / (float)2, ParentChart.DataArea.Y - Dc.SingleInfoImage.Height / (float)3, Dc.SingleInfoImage.Width, Dc.SingleInfoImage.Height);

                    ParentChart.DataNewsPosiX.Add(Convert.ToInt32(indexX));
                    ParentChart.DataNewsIndex.Add(kv.Key);
                    g.DrawImage(Dc.SingleInfoImage, recF);
                }
                else if (kv.Value.Count > 1)
                {
                    recF = new RectangleF(indexX - Dc.MultiInfoImage.Width / (float)2, ParentChart.DataArea.Y - Dc.MultiInfoImage.Height / (float)3, Dc.MultiInfoImage.Width, Dc.MultiInfoImage.Height);

                    ParentChart.DataNewsPosiX.Add(Convert.ToInt32(indexX));
                    ParentChart.DataNewsIndex.Add(kv.Key);
                    g.DrawImage(Dc.MultiInfoImage, recF);
                 }
            }

            //恢复默认值
            g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.Bilinear;

            g.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.Default;
        }
        #endregion

        #region 历史数据
        /// <summary>
        /// 绘制过去日期的价格线条
        /// </summary>
        private void DrawLineAccordingPreviousData(Graphics g)
        {
            if (ParentChart == null
                || ParentContainer == null
                || ParentChart.DataPastDayDic == null
                || ParentChart.DataCurrentDay == null
                || Dc.GetHisTradeDate(ParentChart.Code) == null || Dc.GetHisTradeDate(ParentChart.Code).Count <= 0)
            {
                return;
            }
            float rateOneDay = 1 / (float)ParentContainer.DayCount;
            for (int r = 0; r < ParentContainer.DayCount - 1 && r + 1 < Dc.GetHisTradeDate(ParentChart.Code).Count; r++)
            {
                //画历史数据的价格线
                float intialXDayPrevious = ParentChart.DataArea.X + (ParentContainer.DayCount - 1 - (r + 1)) * rateOneDay * ParentChart.ChartWidth * (ParentChart.CountWidth + ParentChart.PreTimeCount + ParentChart.SufTimeCount);
                OneDayTrendDataRec PreData = null;
                if (ParentChart.DataPastDayDic.TryGetValue(Dc.GetHisTradeDate(ParentChart.Code)[r + 1], out PreData))
                {
                    // One point per stored minute of that day.
                    PointF[] rec = new PointF[PreData.MintDatas.Length];
                    for (int i = 0; i < PreData.MintDatas.Length; i++)
                    {
                        float price = PreData.MintDatas[i].Price;
                        if (0 == i)
                        {
                            // A zero price is filled in: the first minute uses the day's
                            // `PreClose`, and later minutes use the previous minute's stored
                            // `Price`. For example, 10.0, 0, 10.2 plots as 10.0, 10.0, 10.2.
                            if (PreData.MintDatas[i].Price.Equals(0))
                            {
                                price = PreData.PreClose;
                            }
                        }
                        else
                        {
                            if (PreData.MintDatas[i].Price.Equals(0))
                            {
                                price = PreData.MintDatas[i - 1].Price;
                            }
                        }


                        float posY = 0;
                        if (i == 0)
                        {
                            // As with the averages, the scale uses the current day's `PreClose`.
                            posY = Convert.ToSingle(ParentChart.GetPositionYByPrice(price, -1, PreData, ParentChart.DataCurrentDay.PreClose));
                        }
                        else
                        {
                            posY = Convert.ToSingle(ParentChart.GetPositionYByPrice(price, i, PreData, ParentChart.DataCurrentDay.PreClose));
                        }
                        rec[i] = new PointF(i / (float)(ParentChart.DataCountOneDay - 1) * ParentChart.ChartWidth * (ParentChart.CountWidth + ParentChart.PreTimeCount + ParentChart.SufTimeCount) * rateOneDay + intialXDayPrevious, posY);
                    }
                    if (rec.Length == 1)
                    {
                        g.DrawLine(QuoteDrawService.PenSame, rec[0], rec[0]);
                    }
                    else
                    {
                        g.DrawLines(QuoteDrawService.PenSame, rec);
                    }

                }


            }
        }
        #endregion

        #region 买卖档标记
        /// <summary>
        /// Draws horizontal volume bars at order-book price levels, plus a label with the largest
        /// volume.
        /// </summary>
        private void DrawMaiMaiDangMark(Graphics g, float rateDayCurrent, float intialXDayCurrent)
        {
            if (ParentChart == null
                 || ParentContainer == null
                 || ParentChart.DataCurrentDay == null
                 || ParentContainer.OrderDetailData == null
                 )
            {
                return;
            }
            int newSellCount = 0;
            int newBuyCount = 0;

            // In the default state each side shows at most `StandardCount` levels; in `Full` every
            // level is shown. Any other state leaves both counts at 0, which returns below. For
            // example, `StandardCount` 5 with 8 sells and 3 buys shows 5 and 3.
            if (ParentContainer.OrderDetailState == default(EntrustedState))
            {
                if (ParentContainer.OrderDetailData.SellDetail.Count >= ParentContainer.StandardCount)
                {
                    newSellCount = ParentContainer.StandardCount;
                }
                else
                {
                    newSellCount = ParentContainer.OrderDetailData.SellDetail.Count;
                }

                if (ParentContainer.OrderDetailData.BuyDetail.Count >= ParentContainer.StandardCount)
                {
                    newBuyCount = ParentContainer.StandardCount;
                }
                else
                {
                    newBuyCount = ParentContainer.OrderDetailData.BuyDetail.Count;
                }
            }
            else if (ParentContainer.OrderDetailState == EntrustedState.Full)
            {
                newSellCount = ParentContainer.OrderDetailData.SellDetail.Count;
                newBuyCount = ParentContainer.OrderDetailData.BuyDetail.Count;
            }

            if (newSellCount == 0 && newBuyCount == 0)
            {
                return;
            }

            float lineX = 0;
            float lineXTextReal = 0;
            float tempCallAuction = ParentContainer.TempCallAuction;
            // The bars are placed in the half of the current day that the price line has not
            // reached yet. Before mid-day their right edge is at the day's middle; after it, at
            // the day's right end. The label starts at the left edge of that half.
            if (ParentChart.LastPointIndex < ParentChart.DataCountOneDay / 2)
            {
                lineXTextReal = (tempCallAuction * ParentChart.ChartWidth * rateDayCurrent + intialXDayCurrent);
                lineX = tempCallAuction * ParentChart.ChartWidth * rateDayCurrent + intialXDayCurrent + ParentChart.ChartWidth * ParentChart.CountWidth / 2 * rateDayCurrent;
            }
            else
            {
                lineXTextReal = tempCallAuction * ParentChart.ChartWidth * rateDayCurrent + intialXDayCurrent + ParentChart.ChartWidth * ParentChart.CountWidth / 2 * rateDayCurrent;
                lineX = tempCallAuction * ParentChart.ChartWidth * rateDayCurrent + intialXDayCurrent + ParentChart.ChartWidth * ParentChart.CountWidth * rateDayCurrent;
            }
            //示比较柱状图长度参考值
            float orderDetailBarWidth = ParentChart.ChartWidth * ParentChart.CountWidth / 2 * rateDayCurrent;

            //买卖档标记
            for (int r = 0; r < newSellCount; r++)
            {
                // Levels whose price lies outside the `MinValue`..`MaxValue` range are skipped.
                if (ParentContainer.OrderDetailData.SellDetail[r].Price > ParentChart.MaxValue || ParentContainer.OrderDetailData.SellDetail[r].Price < ParentChart.MinValue)
                {
                    continue;
                }

                float tempWidth = ((float)ParentContainer.OrderDetailData.SellDetail[r].Volume) / ParentContainer.OrderDetailMaxVolume * orderDetailBarWidth;
                var tempPosY =Convert.ToSingle(ParentChart.GetPositionYByPrice(ParentContainer.OrderDetailData.SellDetail[r].Price, -1, ParentChart.DataCurrentDay, ParentChart.DataCurrentDay.PreClose));

                

                // Each bar is 3 px tall, centred on its price, and extends left from `lineX`.
                var rect = new RectangleF(lineX - tempWidth, tempPosY - 1.5f, tempWidth, 3f);
                // A sell bar touching the top of the data area is clamped to a 1.5 px strip on the
                // top edge.
                if (rect.Y <= ParentChart.DataArea.Y)
                {
                    rect = new RectangleF(lineX - tempWidth, ParentChart.DataArea.Y, tempWidth, 1.5f);
                }

                g.FillRectangle(QuoteDrawService.BrushTrendMaimaiDown, rect);
            }

            for (int r = 0; r < newBuyCount; r++)
            {
                if (ParentContainer.OrderDetailData.BuyDetail[r].Price > ParentChart.MaxValue || ParentContainer.OrderDetailData.BuyDetail[r].Price < ParentChart.MinValue)
                {
                    continue;
                }


                float tempWidth = ((float)ParentContainer.OrderDetailData.BuyDetail[r].Volume) / ParentContainer.OrderDetailMaxVolume * orderDetailBarWidth;
                var tempPosY =Convert.ToSingle(ParentChart.GetPositionYByPrice(ParentContainer.OrderDetailData.BuyDetail[r].Price, -1, ParentChart.DataCurrentDay, ParentChart.DataCurrentDay.PreClose));
                var rect = new RectangleF(lineX - tempWidth, tempPosY - 1.5f, tempWidth, 3f);

                // A buy bar reaching the bottom (top + `_chartHeight` × `_countHeight`) is clamped
                // to a 1.5 px strip on the bottom edge.
                if (rect.Y + rect.Height >= (ParentChart.DataArea.Y + ParentChart._chartHeight * ParentChart._countHeight))
                {
                    rect = new RectangleF(lineX - tempWidth, (ParentChart.DataArea.Y + ParentChart._chartHeight * ParentChart._countHeight - 1.5f), tempWidth, 1.5f);
                }
                g.FillRectangle(QuoteDrawService.BrushTrendMaimaiUp, rect);

            }

            // The label rectangle is sized to the measured text width, so the string is not
            // clipped.
            string strText = DrawTools.ConvertVolForDetailHand(ParentContainer.OrderDetailMaxVolume,ParentContainer.Market) + "手";
            float orderDetailMaxVolumeStrLength = g.MeasureString(strText, QuoteFontManager.CurrentQuoteFont.Font10B).Width;
            DrawTools.DrawChineseAndNumber(g, strText, QuoteDrawService.BrushColorMaimaiTitle, QuoteFontManager.CurrentQuoteFont.Font10B, new RectangleF(lineXTextReal + 5f, ParentChart.DataArea.Y + 5f, orderDetailMaxVolumeStrLength, QuoteFontManager.CurrentQuoteFont.Font10B.Height), StringFormat.GenericDefault);
        }
        #endregion

        #region 指数绘制红黄线

        /// <summary>
        /// 绘制指数上涨下跌竖线
        /// </summary>
        private void DrawIndexGreenRedLine(Graphics g, float rateDayCurrent, float intialXDayCurrent)
        {
            // Bars are drawn only when `LastPointIndex` is not 0 and `RedGreenData` is present.
            if (ParentChart == null || ParentContainer == null || ParentChart.DataCurrentDay == null || ParentContainer.RedGreenData == null
                || ParentChart.LastPointIndex == 0)
            {
                return;
            }



            float tempCallAuction = ParentContainer.TempCallAuction;
            OneDayRedGreenDataRec RedGreenData = ParentContainer.RedGreenData;
            // Bars grow from the vertical middle of the data area.
            float maxDifferenceHeigth = (ParentChart._chartHeight * ParentChart._countHeight) / 2f + ParentChart.DataArea.Y;
            float DifferenceInsideAndOutSide = CalculateDifferenceInsideAndOutSide();
            // One pen is reused for all bars; only its colour changes, and it is disposed after
            // the loop.
            Pen pen = new Pen(QuoteDrawService.PenDownKLine.Color);
            for (int index = 0; index < RedGreenData.MintDatas.Length; index++)
            {
                float height = 0;
                // A bar's height is its fast-minus-slow difference divided by the largest absolute
                // difference, then multiplied by _chartHeight. For example, a difference half the
                // maximum reaches half of _chartHeight from the middle. If every difference is
                // zero, the height stays zero.
                height = DifferenceInsideAndOutSide == 0 ? 0 : ((RedGreenData.MintDatas[index].Fast - RedGreenData.MintDatas[index].Slow) * 1) / DifferenceInsideAndOutSide * ParentChart._chartHeight;
                float posX = index / (float)(ParentChart.DataCountOneDay - 1) * ParentChart.ChartWidth * (ParentChart.CountWidth + ParentChart.PreTimeCount + ParentChart.SufTimeCount) * rateDayCurrent + intialXDayCurrent + tempCallAuction * ParentChart.ChartWidth * rateDayCurrent;
                // A negative difference gets the down colour and its bar extends below the middle.
                // A zero or positive difference gets the up colour; zero gives a zero-length bar.
                if (RedGreenData.MintDatas[index].Fast - RedGreenData.MintDatas[index].Slow < 0)
                {
                    pen.Color = QuoteDrawService.PenDownKLine.Color;
                }
                else
                {
                    pen.Color = QuoteDrawService.PenUp.Color;
                }

                g.DrawLine(pen, posX, maxDifferenceHeigth, posX, maxDifferenceHeigth - height);
            }
            pen.Dispose();
        }

        /// <summary>
        /// 绘制上涨下跌柱状线计算，用以同比
        /// </summary>
        private float CalculateDifferenceInsideAndOutSide()
        {
            float maxdifference = 0;
            foreach (OneMintRedGreen item in ParentContainer.RedGreenData.MintDatas)
            {
                if (item.Fast - item.Slow > maxdifference)
                {
                    maxdifference = item.Fast - item.Slow;
                }
                if ((item.Fast - item.Slow) * -1 > maxdifference)
                {
                    maxdifference = (item.Fast - item.Slow) * -1;
                }
            }
            return maxdifference;

        }
        #endregion

        /// <summary>
        /// Adds nothing to the base disposal.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
        }
    }
}
