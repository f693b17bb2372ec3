/*
 * Draws the horizontal time axis under a compact K-line chart: a strip of five-pixel ticks with
 * year, month, day or clock labels set under the parent TinyKLineContainer's visible bars.
 * SetChartRect fixes CoordXArea, which every tick position and the right-edge fit test measure
 * against. DrawBackground clears the strip and, only when the container holds bars, passes through
 * DrawCoordinatX into DrawDetail. DrawDetail picks a labelling scheme from the bar cycle and then
 * from BarWidth, walks the visible window bar by bar, and marks bars where the month, the day or a
 * chosen minute step changes against the bar before. ModifyData clamps the container's window
 * fields.
 */
using System;
using LorreNor;
using System.Drawing;
using SolveZa.Service;

namespace SolveZa.KlineTinyComponent
{
    /// <summary>
    /// Keeps no fields of its own. Each drawing call reads KData, CurrentIndex, CurrentNumber,
    /// BarWidth, MaxBarWidth and KLineCycle from ParentControl cast to TinyKLineContainer, and
    /// CoordXArea and DataArea are inherited. The component therefore only works when hosted by
    /// that container type.
    /// </summary>
    public class KLineCoordX : KLineBase
    {
        /// <summary>
        /// Adds no setup of its own. CoordXArea is assigned later by SetChartRect, which has to run
        /// before any drawing because DrawDetail and JudgeOutOfBorder read CoordXArea for every
        /// tick and label.
        /// </summary>
        public KLineCoordX()
            : base()
        {

        }

        /// <summary>
        /// CoordXArea is derived from ClientRectangle at call time, so a change in the control's
        /// size reaches tick positions and the right-edge test only after this method runs again.
        /// </summary>
        public override void SetChartRect()
        {
            // Two pixels are trimmed from the right before AdjustCoordXRect sees the rectangle: a
            // client area of 400 by 20 at (0,0) is handed on as (0, 0, 398, 20). The resulting
            // CoordXArea width, after whatever AdjustCoordXRect does to it, is the right edge
            // every label is tested against.
            CoordXArea = AdjustCoordXRect(new System.Drawing.Rectangle(ClientRectangle.X, ClientRectangle.Y,
                ClientRectangle.Width - 2, ClientRectangle.Height));
        }

        /// <summary>
        /// Clears the strip before any check, so a chart with no container or no bars still shows a
        /// painted background. The fill starts one pixel below the top of the client rectangle and
        /// is one pixel shorter, so the top row of the client rectangle is left unpainted.
        /// </summary>
        public override void DrawBackground(System.Drawing.Graphics graphics)
        {
            // This is a direct cast. A ParentControl of another type throws InvalidCastException
            // here, while a null ParentControl simply yields null, which the guard below catches
            // after the fill has been done.
            TinyKLineContainer TinyContainer = (TinyKLineContainer)ParentControl;
            // 绘制背景色
            graphics.FillRectangle(QuoteDrawService.BrushColorBackGround,
                                     ClientRectangle.X, ClientRectangle.Y + 1, ClientRectangle.Width, ClientRectangle.Height - 1);
            // A null container, a null KData or zero bars end drawing after the fill. DrawDetail
            // indexes KData without a null or empty check of its own and relies on this guard
            // having passed.
            if (TinyContainer == null || TinyContainer.KData == null || TinyContainer.KData.Count == 0)
            {
                return;
            }

            // Reached only with at least one bar in KData; the tick and label work is handed on
            // through DrawCoordinatX.
            DrawCoordinatX(graphics);
        }


        //显示坐标刻度
        private void DrawDetail(System.Drawing.Graphics Graph)
        {
            // Chooses a scheme by KLineCycle, then by BarWidth band, and for selected bars draws a
            // tick and an optional label. It is private and called only from DrawCoordinatX, which
            // runs only after DrawBackground has confirmed a container and a non-empty KData, so
            // the cast result is used without a null test. The label font passed to
            // JudgeOutOfBorder is always the same FontArial9 used by DrawString, so the fit test
            // measures exactly the text that would be drawn.
            TinyKLineContainer TinyContainer = (TinyKLineContainer)ParentControl;
            // A negative window start or count leaves the axis blank. A CurrentNumber of zero
            // passes this test, but then every loop below runs zero times and only the seed reads
            // of KData happen.
            if (TinyContainer.CurrentNumber < 0 || TinyContainer.CurrentIndex < 0)
            {
                return;
            }
            // String tracker of the previous bar's month, used by the daily, weekly and monthly
            // cases and by the coarse intraday bands that label months. Each band reseeds it
            // before its loop, so no value carries over between bands.
            string strLastDate = "";
            // Integer tracker of the previous bar's combined date, used by intraday bands to
            // detect a new day. Because it holds the whole date integer, any change of year, month
            // or day counts as a new day.
            int IntLastDate = 0;
            // Each case tests its BarWidth bands with separate if statements, not else-if, so the
            // band tests themselves decide what is drawn. Wider bars get finer labels, narrower
            // bars coarser ones. A KLineCycle value that has no case here matches nothing in the
            // switch, and the axis stays blank apart from the background.
            switch (TinyContainer.KLineCycle)
            {
                #region 日线
                // Daily bars use four bands keyed to BarWidth and the container's MaxBarWidth.
                // They range from a tick on every bar at or above MaxBarWidth down to every second
                // January at 0.10 pixel or less.
                case KLineCycle.CycleDay:
                    // With BarWidth strictly between 1 and MaxBarWidth, every month change gets a
                    // tick. January is labelled with the year and every other month with its month
                    // text.
                    if (TinyContainer.BarWidth > 1 && TinyContainer.BarWidth < TinyContainer.MaxBarWidth)
                    {
                        // Seeding from the bar just left of the window lets the first visible bar
                        // get a tick when it opens a new month. At CurrentIndex 0 there is no
                        // earlier bar, so the first bar serves as its own predecessor.
                        if (TinyContainer.CurrentIndex > 0)
                        {
                            strLastDate = TinyContainer.KData[TinyContainer.CurrentIndex - 1].Month.ToString();
                        }
                        else
                        {
                            strLastDate = TinyContainer.KData[TinyContainer.CurrentIndex].Month.ToString();
                        }
                        // i is the slot inside the visible window and drives the x position; index
                        // is the matching position in KData. For CurrentIndex 40 and CurrentNumber
                        // 30, slots 0 to 29 map to bars 40 to 69.
                        for (int i = 0; i < TinyContainer.CurrentNumber; i++)
                        {
                            int index = TinyContainer.CurrentIndex + i;
                            // Ends the whole DrawDetail call, not just this loop, once the window
                            // runs past the last bar. With 100 bars, CurrentIndex 95 and
                            // CurrentNumber 10, only slots 0 to 4 are processed.
                            if (index >= TinyContainer.KData.Count)
                            {
                                return;
                            }
                            int date = 0;
                            // CombineKlineDataDate turns the bar into one date integer. The
                            // intraday bands read its last four digits as month and day (date %
                            // 10000 / 100 and date % 10000 % 100); in the daily bands it is
                            // consumed only by MonthConvert, YearConvert and DayConvert.
                            date = KlineAndTrendCommonTool.CombineKlineDataDate(TinyContainer.KData[index]);
                            string strDate = MonthConvert(date);
                            // Bars inside an unchanged month draw nothing at all, tick included.
                            // Only the first bar of a new month is marked.
                            if (strDate != strLastDate)
                            {
                                // Slot i sits 1.75 bar widths in from CoordXArea.X, each slot is
                                // 1.5 bar widths wide, and one pixel is added. With CoordXArea.X 0
                                // and BarWidth 4, slot 0 lands at 8 and slot 2 at (1.75 + 3) * 4 +
                                // 1 = 20. Every band in this method uses this same formula.
                                float posiX = CoordXArea.X + (1.75f + 1.5f * i) * TinyContainer.BarWidth + 1;
                                // A vertical tick five pixels long hangs from the top of
                                // CoordXArea. It is drawn before the fit test, so a bar whose
                                // label is dropped for lack of room still keeps its tick.
                                Graph.DrawLine(QuoteDrawService.PenTrendFrame, new PointF(posiX, CoordXArea.Y), new PointF(posiX, CoordXArea.Y + 5));
                                // The year label is tried only for January. If the year text would
                                // run past the right edge, control falls to the else branch, which
                                // still tries the month text, so a January close to the edge can
                                // show its month string instead of the year.
                                if (strDate == "01" && JudgeOutOfBorder(YearConvert(date), QuoteFontManager.CurrentQuoteFont.FontArial9, posiX, Graph))
                                {
                                    // Year labels use BrushColorSame and plain month labels use
                                    // BrushColorKlineTrendCor, so the two levels are told apart by
                                    // colour. Both are drawn with the text's top-left corner at
                                    // the tick.
                                    Graph.DrawString(YearConvert(date),
                                                        QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorSame, new PointF(posiX, CoordXArea.Y));
                                }
                                else if (JudgeOutOfBorder(strDate, QuoteFontManager.CurrentQuoteFont.FontArial9, posiX, Graph))
                                {
                                    // This branch is reached for any non-January month change, or
                                    // for a January whose year text does not fit. It draws nothing
                                    // when the month text does not fit either.
                                    Graph.DrawString(strDate, QuoteFontManager.CurrentQuoteFont.FontArial9,
                                                        QuoteDrawService.BrushColorKlineTrendCor, new PointF(posiX, CoordXArea.Y));
                                }
                                // The tracker only moves on a change. This matches updating it on
                                // every bar, because an unchanged month would leave it equal
                                // anyway.
                                strLastDate = strDate;
                            }

                        }

                    }

                    // From just above 0.10 up to 1 pixel, month changes are ignored except
                    // January. A January bar gets a tick and a year label when the year text fits.
                    if (TinyContainer.BarWidth <= 1 && TinyContainer.BarWidth > 0.10)
                    {
                        // Seeded the same way as the band above. When a window opens in
                        // mid-January with CurrentIndex above 0, its predecessor is also a January
                        // bar, so the left edge is not marked as a new year.
                        if (TinyContainer.CurrentIndex > 0)
                        {
                            strLastDate = TinyContainer.KData[TinyContainer.CurrentIndex - 1].Month.ToString();
                        }
                        else
                        {
                            strLastDate = TinyContainer.KData[TinyContainer.CurrentIndex].Month.ToString();
                        }
                        // Slots here are at most 1.5 pixels apart, for example 0.75 pixel at
                        // BarWidth 0.5. That is why this band marks only year starts.
                        for (int i = 0; i < TinyContainer.CurrentNumber; i++)
                        {
                            int index = TinyContainer.CurrentIndex + i;
                            if (index >= TinyContainer.KData.Count)
                            {
                                return;
                            }
                            int date = KlineAndTrendCommonTool.CombineKlineDataDate(TinyContainer.KData[index]);

                            // Year starts are recognised only when MonthConvert returns exactly
                            // "01" for January; any other January text would never match the test
                            // below.
                            string strDate = MonthConvert(date);
                            //显示年份
                            if (strDate == "01" && strLastDate != strDate)
                            {
                                // x is computed only for year-start bars, so each calendar year
                                // contributes at most one tick in this band. At BarWidth 0.5, slot
                                // 200 lands at (1.75 + 300) * 0.5 + 1 = 151.875.
                                float posiX = CoordXArea.X + (1.75f + 1.5f * i) * TinyContainer.BarWidth + 1;
                                Graph.DrawLine(QuoteDrawService.PenTrendFrame, new PointF(posiX, CoordXArea.Y), new PointF(posiX, CoordXArea.Y + 5));
                                if (JudgeOutOfBorder(YearConvert(date), QuoteFontManager.CurrentQuoteFont.FontArial9, posiX, Graph))
                                {
                                    Graph.DrawString(YearConvert(date),
                                                        QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorSame,
                                                        new PointF(posiX, CoordXArea.Y));
                                }
                            }
                            // Updated on every bar, so each bar is compared with its immediate
                            // neighbour. Months 12, 01, 01 give a tick on the first 01 only.
                            strLastDate = strDate;

                        }
                    }

                    // At 0.10 pixel or less, year starts are even closer together. Only every
                    // second January crossing in the window is marked.
                    if (TinyContainer.BarWidth <= 0.10)
                    {
                        if (TinyContainer.CurrentIndex > 0)
                        {
                            strLastDate = TinyContainer.KData[TinyContainer.CurrentIndex - 1].Month.ToString();
                        }
                        else
                        {
                            strLastDate = TinyContainer.KData[TinyContainer.CurrentIndex].Month.ToString();
                        }
                        // Counts the January crossings met so far in this window and restarts at
                        // zero on every draw. Which years get labels therefore depends on where
                        // the window begins: scrolling by one year can swap the labelled and
                        // unlabelled years.
                        int YearCount = 0;
                        for (int i = 0; i < TinyContainer.CurrentNumber; i++)
                        {
                            int index = TinyContainer.CurrentIndex + i;
                            if (index >= TinyContainer.KData.Count)
                            {
                                return;
                            }
                            int date = KlineAndTrendCommonTool.CombineKlineDataDate(TinyContainer.KData[index]);

                            string strDate = MonthConvert(date);
                            //显示年份
                            if (strDate == "01" && strLastDate != strDate)
                            {
                                // Incremented for every January crossing, whether or not it ends
                                // up drawn, so the odd/even alternation follows the crossings in
                                // order.
                                YearCount++;
                                // Odd counts are skipped. With crossings into three successive
                                // years in view, the first and third stay blank and the second
                                // gets a tick and a label.
                                if (YearCount % 2 == 0)
                                {
                                    // At BarWidth 0.05, slot 100 lands at (1.75 + 150) * 0.05 + 1
                                    // = 8.5875 pixels from CoordXArea.X.
                                    float posiX = CoordXArea.X + (1.75f + 1.5f * i) * TinyContainer.BarWidth + 1;
                                    Graph.DrawLine(QuoteDrawService.PenTrendFrame, new PointF(posiX, CoordXArea.Y), new PointF(posiX, CoordXArea.Y + 5));
                                    if (JudgeOutOfBorder(YearConvert(date), QuoteFontManager.CurrentQuoteFont.FontArial9, posiX, Graph))
                                    {
                                        Graph.DrawString(YearConvert(date),
                                                            QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorSame,
                                                            new PointF(posiX, CoordXArea.Y));
                                    }
                                }
                            }
                            // Moves on every bar, skipped crossings included, so a later January
                            // in the same run is not counted twice.
                            strLastDate = strDate;

                        }
                    }

                    // At or above MaxBarWidth every bar gets a tick. Its label is the day when the
                    // month is unchanged, or the month text on the first bar of a new month.
                    if (TinyContainer.BarWidth >= TinyContainer.MaxBarWidth)
                    {
                        if (TinyContainer.CurrentIndex > 0)
                        {
                            strLastDate = TinyContainer.KData[TinyContainer.CurrentIndex - 1].Month.ToString();
                        }
                        else
                        {
                            strLastDate = TinyContainer.KData[TinyContainer.CurrentIndex].Month.ToString();
                        }
                        // Unlike the narrower daily bands, nothing is filtered here, so the number
                        // of ticks equals the number of visible bars.
                        for (int i = 0; i < TinyContainer.CurrentNumber; i++)
                        {
                            int index = TinyContainer.CurrentIndex + i;
                            if (index >= TinyContainer.KData.Count)
                            {
                                return;
                            }
                            int date = KlineAndTrendCommonTool.CombineKlineDataDate(TinyContainer.KData[index]);
                            string strDate = MonthConvert(date);
                            // Position and tick are computed for every bar, before any label
                            // decision.
                            float posiX = CoordXArea.X + (1.75f + 1.5f * i) * TinyContainer.BarWidth + 1;
                            Graph.DrawLine(QuoteDrawService.PenTrendFrame, new PointF(posiX, CoordXArea.Y), new PointF(posiX, CoordXArea.Y + 5));
                            //显示日
                            if (strDate == strLastDate && JudgeOutOfBorder(DayConvert(date), QuoteFontManager.CurrentQuoteFont.FontArial9, posiX, Graph))
                            {
                                // Day labels come from DayConvert and use BrushColorSame, while
                                // month labels use BrushColorKlineTrendCor. If a day label would
                                // overflow, the else branch tries the month text instead, so a bar
                                // near the right edge can show its month even inside an unchanged
                                // month.
                                Graph.DrawString(DayConvert(date),
                                                    QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorSame,
                                                    new PointF(posiX, CoordXArea.Y));
                            }
                            else if (JudgeOutOfBorder(strDate, QuoteFontManager.CurrentQuoteFont.FontArial9, posiX, Graph))//显示月
                            {
                                // Reached for the first bar of a new month, or for a same-month
                                // bar whose day text did not fit. Nothing is drawn when the month
                                // text does not fit either.
                                Graph.DrawString(strDate,
                                                    QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorKlineTrendCor,
                                                    new PointF(posiX, CoordXArea.Y));
                            }
                            // Set on every bar, so each comparison is with the immediate
                            // neighbour, and a day label appears on every bar after the first bar
                            // of a month.
                            strLastDate = strDate;
                        }
                    }

                    // Ends the daily case once every band whose BarWidth test held has run.
                    break;
                #endregion 日线

                #region 周线
                // Weekly bars use four bands: above 3 and below 10, 10 and up, above 0.30 up to 3,
                // and 0.30 or less. Between them they cover every BarWidth, and each draws at most
                // one tick per month change.
                case KLineCycle.CycleWeek:
                    // Strictly between 3 and 10, every month change gets a tick, but only the
                    // quarter starts and January carry a label.
                    if (TinyContainer.BarWidth > 3 && TinyContainer.BarWidth < 10)
                    {
                        // Seeded from the week before the window, so a visible first week that
                        // opens a month is marked.
                        if (TinyContainer.CurrentIndex > 0)
                        {
                            strLastDate = TinyContainer.KData[TinyContainer.CurrentIndex - 1].Month.ToString();
                        }
                        else
                        {
                            strLastDate = TinyContainer.KData[TinyContainer.CurrentIndex].Month.ToString();
                        }
                        for (int i = 0; i < TinyContainer.CurrentNumber; i++)
                        {
                            int index = TinyContainer.CurrentIndex + i;
                            if (index >= TinyContainer.KData.Count)
                            {
                                return;
                            }
                            // date starts at 0 and is overwritten at once; only the combined value
                            // is used.
                            int date = 0;
                            date = KlineAndTrendCommonTool.CombineKlineDataDate(TinyContainer.KData[index]);

                            string strDate = MonthConvert(date);
                            // Weeks inside an unchanged month draw nothing.
                            if (strDate != strLastDate)
                            {
                                // At BarWidth 5, slot 0 lands at 1.75 * 5 + 1 = 9.75 and slot 1 at
                                // 3.25 * 5 + 1 = 17.25, 7.5 pixels apart.
                                float posiX = CoordXArea.X + (1.75f + 1.5f * i) * TinyContainer.BarWidth + 1;
                                Graph.DrawLine(QuoteDrawService.PenTrendFrame, new PointF(posiX, CoordXArea.Y), new PointF(posiX, CoordXArea.Y + 5));
                                // January shows the year when it fits. April, July and October
                                // show their month text, and every other month keeps a bare tick.
                                // A January whose year text would overflow also stays unlabelled,
                                // because the quarter test does not include "01".
                                if (strDate == "01" && JudgeOutOfBorder(YearConvert(date), QuoteFontManager.CurrentQuoteFont.FontArial9, posiX, Graph))
                                {
                                    Graph.DrawString(YearConvert(date),
                                                        QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorSame, new PointF(posiX, CoordXArea.Y));
                                }
                                else if (strDate == "04" || strDate == "07" || strDate == "10")
                                {
                                    // The quarter label is still subject to the right-edge test; a
                                    // failing one leaves only the tick.
                                    if (JudgeOutOfBorder(strDate, QuoteFontManager.CurrentQuoteFont.FontArial9, posiX, Graph))
                                    {
                                        Graph.DrawString(strDate, QuoteFontManager.CurrentQuoteFont.FontArial9,
                                                            QuoteDrawService.BrushColorKlineTrendCor, new PointF(posiX, CoordXArea.Y));
                                    }
                                }
                                // Updated only on a change, so it always holds the month of the
                                // last tick placed.
                                strLastDate = strDate;
                            }

                        }

                    }

                    // At 10 and above, every month change gets a label: January the year, other
                    // months their month text. As in the daily band, a January that does not fit
                    // falls back to the month text.
                    if (TinyContainer.BarWidth >= 10)
                    {
                        if (TinyContainer.CurrentIndex > 0)
                        {
                            strLastDate = TinyContainer.KData[TinyContainer.CurrentIndex - 1].Month.ToString();
                        }
                        else
                        {
                            strLastDate = TinyContainer.KData[TinyContainer.CurrentIndex].Month.ToString();
                        }
                        for (int i = 0; i < TinyContainer.CurrentNumber; i++)
                        {
                            int index = TinyContainer.CurrentIndex + i;
                            if (index >= TinyContainer.KData.Count)
                            {
                                return;
                            }
                            int date = KlineAndTrendCommonTool.CombineKlineDataDate(TinyContainer.KData[index]);
                            string strDate = MonthConvert(date);

                            if (strDate != strLastDate)
                            {
                                // At BarWidth 10, slot 4 lands at (1.75 + 6) * 10 + 1 = 78.5.
                                float posiX = CoordXArea.X + (1.75f + 1.5f * i) * TinyContainer.BarWidth + 1;
                                Graph.DrawLine(QuoteDrawService.PenTrendFrame, new PointF(posiX, CoordXArea.Y), new PointF(posiX, CoordXArea.Y + 5));
                                if (strDate == "01" && JudgeOutOfBorder(YearConvert(date), QuoteFontManager.CurrentQuoteFont.FontArial9, posiX, Graph))
                                {
                                    Graph.DrawString(YearConvert(date),
                                                        QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorSame, new PointF(posiX, CoordXArea.Y));
                                }
                                else if (JudgeOutOfBorder(strDate, QuoteFontManager.CurrentQuoteFont.FontArial9, posiX, Graph))
                                {
                                    Graph.DrawString(strDate, QuoteFontManager.CurrentQuoteFont.FontArial9,
                                                        QuoteDrawService.BrushColorKlineTrendCor, new PointF(posiX, CoordXArea.Y));
                                }
                                strLastDate = strDate;
                            }

                        }

                    }

                    // Above 0.30 up to 3, only January crossings are marked, each with a tick and
                    // a year label.
                    if (TinyContainer.BarWidth <= 3 && TinyContainer.BarWidth > 0.30)
                    {
                        if (TinyContainer.CurrentIndex > 0)
                        {
                            strLastDate = TinyContainer.KData[TinyContainer.CurrentIndex - 1].Month.ToString();
                        }
                        else
                        {
                            strLastDate = TinyContainer.KData[TinyContainer.CurrentIndex].Month.ToString();
                        }
                        // Every visible week is visited, but x is computed only for year starts.
                        for (int i = 0; i < TinyContainer.CurrentNumber; i++)
                        {
                            int index = TinyContainer.CurrentIndex + i;
                            if (index >= TinyContainer.KData.Count)
                            {
                                return;
                            }
                            int date = KlineAndTrendCommonTool.CombineKlineDataDate(TinyContainer.KData[index]);

                            string strDate = MonthConvert(date);
                            //显示年份
                            if (strDate == "01" && strLastDate != strDate)
                            {
                                // At BarWidth 2, slot 26 lands at (1.75 + 39) * 2 + 1 = 82.5.
                                float posiX = CoordXArea.X + (1.75f + 1.5f * i) * TinyContainer.BarWidth + 1;
                                Graph.DrawLine(QuoteDrawService.PenTrendFrame, new PointF(posiX, CoordXArea.Y), new PointF(posiX, CoordXArea.Y + 5));
                                if (JudgeOutOfBorder(YearConvert(date), QuoteFontManager.CurrentQuoteFont.FontArial9, posiX, Graph))
                                {
                                    Graph.DrawString(YearConvert(date),
                                                        QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorSame,
                                                        new PointF(posiX, CoordXArea.Y));
                                }
                            }
                            // Updated on every week, so consecutive January weeks produce only one
                            // tick.
                            strLastDate = strDate;

                        }
                    }

                    // At 0.30 or less, only every second January crossing is marked, counted
                    // exactly as in the narrowest daily band.
                    if (TinyContainer.BarWidth <= 0.30)
                    {
                        if (TinyContainer.CurrentIndex > 0)
                        {
                            strLastDate = TinyContainer.KData[TinyContainer.CurrentIndex - 1].Month.ToString();
                        }
                        else
                        {
                            strLastDate = TinyContainer.KData[TinyContainer.CurrentIndex].Month.ToString();
                        }
                        // Counter local to this band and this draw; it starts at zero each time
                        // the window is painted.
                        int YearCount = 0;
                        for (int i = 0; i < TinyContainer.CurrentNumber; i++)
                        {
                            int index = TinyContainer.CurrentIndex + i;
                            if (index >= TinyContainer.KData.Count)
                            {
                                return;
                            }
                            int date = KlineAndTrendCommonTool.CombineKlineDataDate(TinyContainer.KData[index]);

                            string strDate = MonthConvert(date);
                            //显示年份
                            if (strDate == "01" && strLastDate != strDate)
                            {
                                // The count advances on every crossing, so with crossings at slots
                                // 10, 62 and 114, only slot 62 is labelled.
                                YearCount++;
                                if (YearCount % 2 == 0)
                                {
                                    float posiX = CoordXArea.X + (1.75f + 1.5f * i) * TinyContainer.BarWidth + 1;
                                    Graph.DrawLine(QuoteDrawService.PenTrendFrame, new PointF(posiX, CoordXArea.Y), new PointF(posiX, CoordXArea.Y + 5));
                                    if (JudgeOutOfBorder(YearConvert(date), QuoteFontManager.CurrentQuoteFont.FontArial9, posiX, Graph))
                                    {
                                        Graph.DrawString(YearConvert(date),
                                                            QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorSame,
                                                            new PointF(posiX, CoordXArea.Y));
                                    }
                                }
                            }
                            // Set on every week, whether or not a tick was drawn.
                            strLastDate = strDate;

                        }
                    }
                    // Ends the weekly case after whichever bands matched.
                    break;
                #endregion 周线

                #region 月线
                // Monthly bars use one scheme for every BarWidth: a tick and a year label at each
                // January that follows a non-January bar.
                case KLineCycle.CycleMonth:
                    // The seed uses the bar before the window where there is one; at CurrentIndex
                    // 0 the first bar serves as its own predecessor.
                    if (TinyContainer.CurrentIndex > 0)
                    {
                        strLastDate = TinyContainer.KData[TinyContainer.CurrentIndex - 1].Month.ToString();
                    }
                    else
                    {
                        strLastDate = TinyContainer.KData[TinyContainer.CurrentIndex].Month.ToString();
                    }
                    // Each slot is one month, so a year start appears about once every twelve
                    // slots.
                    for (int i = 0; i < TinyContainer.CurrentNumber; i++)
                    {
                        int index = TinyContainer.CurrentIndex + i;
                        if (index >= TinyContainer.KData.Count)
                        {
                            return;
                        }
                        int date = KlineAndTrendCommonTool.CombineKlineDataDate(TinyContainer.KData[index]);
                        string strDate = MonthConvert(date);
                        // Bars for months 11, 12, 01, 02 give one tick, at the third slot. At
                        // BarWidth 10 that slot lands at (1.75 + 3) * 10 + 1 = 48.5.
                        if (strDate == "01" && strLastDate != strDate)
                        {
                            float posiX = CoordXArea.X + (1.75f + 1.5f * i) * TinyContainer.BarWidth + 1;
                            Graph.DrawLine(QuoteDrawService.PenTrendFrame, new PointF(posiX, CoordXArea.Y), new PointF(posiX, CoordXArea.Y + 5));
                            // There is no month-text fall-back here: a January whose year text
                            // would overflow keeps only its tick.
                            if (JudgeOutOfBorder(YearConvert(date), QuoteFontManager.CurrentQuoteFont.FontArial9, posiX, Graph))
                            {
                                Graph.DrawString(YearConvert(date),
                                                    QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorSame, new PointF(posiX, CoordXArea.Y));
                            }
                        }
                        // Updated on every bar, so each bar is judged against its immediate
                        // neighbour.
                        strLastDate = strDate;

                    }

                    // Ends the monthly case.
                    break;
                #endregion 月线

                #region 1分钟线
                // One-minute bars use seven bands. From the widest down, same-day bars are
                // labelled every bar at 25 and up, then on even minutes, multiples of 5, multiples
                // of 10, :00 and :30, and whole hours; below 1 pixel only day changes are shown.
                case KLineCycle.CycleMint1:
                    // At 25 and above, every bar gets a tick. A bar on the same day as the one
                    // before it gets H:MM, and the first bar of a new day gets M/DD.
                    if (TinyContainer.BarWidth >= 25)
                    {
                        // Seeded with the date of the bar left of the window, so a window whose
                        // first bar opens a new day shows the date there.
                        if (TinyContainer.CurrentIndex > 0)
                        {
                            IntLastDate = KlineAndTrendCommonTool.CombineKlineDataDate(TinyContainer.KData[TinyContainer.CurrentIndex - 1]);
                        }
                        else
                        {
                            IntLastDate = KlineAndTrendCommonTool.CombineKlineDataDate(TinyContainer.KData[TinyContainer.CurrentIndex]);
                        }
                        for (int i = 0; i < TinyContainer.CurrentNumber; i++)
                        {
                            // date starts at 0 and is overwritten from the bar before use.
                            int date = 0;
                            int index = TinyContainer.CurrentIndex + i;
                            if (index >= TinyContainer.KData.Count)
                            {
                                return;
                            }
                            date = KlineAndTrendCommonTool.CombineKlineDataDate(TinyContainer.KData[index]);
                            // CombineKlineDataTime gives an integer read as HHMMSS: time / 10000
                            // is the hour and time % 10000 / 100 the minute. For 93500 that gives
                            // 9 and 35, drawn as "9:35"; the minute is padded by ToString("D2")
                            // and the hour is not.
                            int time = KlineAndTrendCommonTool.CombineKlineDataTime(TinyContainer.KData[index]);
                            // At BarWidth 30, slot 3 lands at (1.75 + 4.5) * 30 + 1 = 188.5 pixels
                            // from CoordXArea.X.
                            float posiX = CoordXArea.X + (1.75f + 1.5f * i) * TinyContainer.BarWidth + 1;
                            Graph.DrawLine(QuoteDrawService.PenTrendFrame, new PointF(posiX, CoordXArea.Y), new PointF(posiX, CoordXArea.Y + 5));
                            // If the time text would overflow, control falls to the else branch,
                            // which draws the date text when that fits. A same-day bar near the
                            // right edge can therefore show M/DD instead of its time.
                            if (date == IntLastDate && JudgeOutOfBorder(time / 10000 + ":" + (time % 10000 / 100).ToString("D2"),
                                QuoteFontManager.CurrentQuoteFont.FontArial9, posiX, Graph))
                            {
                                // Times are drawn with BrushColorKlineTrendCor and dates with
                                // BrushColorSame, so a day change stands out from the times around
                                // it.
                                Graph.DrawString((time / 10000 + ":" + (time % 10000 / 100).ToString("D2")),
                                                    QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorKlineTrendCor,
                                                    new PointF(posiX, CoordXArea.Y));
                            }
                            else if (JudgeOutOfBorder((date % 10000 / 100 + "/" + (date % 10000 % 100).ToString("D2")),
                                QuoteFontManager.CurrentQuoteFont.FontArial9, posiX, Graph))
                            {
                                // The date shows the month without padding and the day padded to
                                // two digits. When the date's last four digits are 1105, date %
                                // 10000 is 1105, giving 11 and 5, drawn as "11/05".
                                Graph.DrawString((date % 10000 / 100 + "/" + (date % 10000 % 100).ToString("D2")),
                                                    QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorSame,
                                                    new PointF(posiX, CoordXArea.Y));
                            }
                            // Set on every bar, so only the first bar of each day takes the date
                            // branch.
                            IntLastDate = date;

                        }

                    }

                    // From 15 up to but not including 25, same-day bars are marked on even minutes
                    // only, and 150000 (15:00:00 in this arithmetic) is left out. New-day bars
                    // always get a tick and a date. Every other bar draws nothing, tick included.
                    if (TinyContainer.BarWidth < 25 && TinyContainer.BarWidth >= 15f)
                    {
                        if (TinyContainer.CurrentIndex > 0)
                        {
                            IntLastDate = KlineAndTrendCommonTool.CombineKlineDataDate(TinyContainer.KData[TinyContainer.CurrentIndex - 1]);
                        }
                        else
                        {
                            IntLastDate = KlineAndTrendCommonTool.CombineKlineDataDate(TinyContainer.KData[TinyContainer.CurrentIndex]);
                        }
                        for (int i = 0; i < TinyContainer.CurrentNumber; i++)
                        {
                            int date = 0;
                            int index = TinyContainer.CurrentIndex + i;
                            if (index >= TinyContainer.KData.Count)
                            {
                                return;
                            }
                            date = KlineAndTrendCommonTool.CombineKlineDataDate(TinyContainer.KData[index]);
                            int time = KlineAndTrendCommonTool.CombineKlineDataTime(TinyContainer.KData[index]);
                            float posiX = CoordXArea.X + (1.75f + 1.5f * i) * TinyContainer.BarWidth + 1;
                            // For 143000: 143000 % 10000 = 3000, / 100 = 30, and 30 % 2 = 0, so it
                            // qualifies. 143100 gives 31 and is skipped.
                            if (date == IntLastDate && time % 10000 / 100 % 2 == 0 && time != 150000)
                            {
                                // The tick is inside the branch, so skipped bars leave gaps in the
                                // tick row rather than bare ticks.
                                Graph.DrawLine(QuoteDrawService.PenTrendFrame, new PointF(posiX, CoordXArea.Y), new PointF(posiX, CoordXArea.Y + 5));
                                if (JudgeOutOfBorder(time / 10000 + ":" + (time % 10000 / 100).ToString("D2"),
                                    QuoteFontManager.CurrentQuoteFont.FontArial9, posiX, Graph))
                                {
                                    Graph.DrawString((time / 10000 + ":" + (time % 10000 / 100).ToString("D2")),
                                                        QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorKlineTrendCor,
                                                        new PointF(posiX, CoordXArea.Y));
                                }
                            }
                            else if (date != IntLastDate)
                            {
                                // Reached for the first bar of a new day whatever its minute. A
                                // same-day bar that fails the minute filter matches neither branch
                                // and is left blank.
                                Graph.DrawLine(QuoteDrawService.PenTrendFrame, new PointF(posiX, CoordXArea.Y), new PointF(posiX, CoordXArea.Y + 5));
                                if (JudgeOutOfBorder((date % 10000 / 100 + "/" + (date % 10000 % 100).ToString("D2")),
                                    QuoteFontManager.CurrentQuoteFont.FontArial9, posiX, Graph))
                                {
                                    Graph.DrawString((date % 10000 / 100 + "/" + (date % 10000 % 100).ToString("D2")),
                                                        QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorSame,
                                                        new PointF(posiX, CoordXArea.Y));
                                }
                            }
                            // Set on every bar, so one day change produces one date label.
                            IntLastDate = date;

                        }

                    }

                    // From 8 up to but not including 15, same-day marks fall on minutes divisible
                    // by 5.
                    if (TinyContainer.BarWidth < 15 && TinyContainer.BarWidth >= 8)
                    {
                        if (TinyContainer.CurrentIndex > 0)
                        {
                            IntLastDate = KlineAndTrendCommonTool.CombineKlineDataDate(TinyContainer.KData[TinyContainer.CurrentIndex - 1]);
                        }
                        else
                        {
                            IntLastDate = KlineAndTrendCommonTool.CombineKlineDataDate(TinyContainer.KData[TinyContainer.CurrentIndex]);
                        }
                        for (int i = 0; i < TinyContainer.CurrentNumber; i++)
                        {
                            int date = 0;
                            int index = TinyContainer.CurrentIndex + i;
                            if (index >= TinyContainer.KData.Count)
                            {
                                return;
                            }
                            date = KlineAndTrendCommonTool.CombineKlineDataDate(TinyContainer.KData[index]);
                            int time = KlineAndTrendCommonTool.CombineKlineDataTime(TinyContainer.KData[index]);
                            float posiX = CoordXArea.X + (1.75f + 1.5f * i) * TinyContainer.BarWidth + 1;
                            // For 94000 the minute is 4000 / 100 = 40 and 40 % 5 = 0, so it
                            // qualifies; 93700 gives 37 and is skipped. 150000 stays excluded.
                            if (date == IntLastDate && time % 10000 / 100 % 5 == 0 && time != 150000)
                            {
                                Graph.DrawLine(QuoteDrawService.PenTrendFrame, new PointF(posiX, CoordXArea.Y), new PointF(posiX, CoordXArea.Y + 5));
                                if (JudgeOutOfBorder(time / 10000 + ":" + (time % 10000 / 100).ToString("D2"),
                                    QuoteFontManager.CurrentQuoteFont.FontArial9, posiX, Graph))
                                {
                                    Graph.DrawString(time / 10000 + ":" + (time % 10000 / 100).ToString("D2"),
                                                        QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorKlineTrendCor,
                                                        new PointF(posiX, CoordXArea.Y));
                                }
                            }
                            else if (date != IntLastDate)
                            {
                                Graph.DrawLine(QuoteDrawService.PenTrendFrame, new PointF(posiX, CoordXArea.Y), new PointF(posiX, CoordXArea.Y + 5));
                                if (JudgeOutOfBorder(date % 10000 / 100 + "/" + (date % 10000 % 100).ToString("D2"),
                                    QuoteFontManager.CurrentQuoteFont.FontArial9, posiX, Graph))
                                {
                                    Graph.DrawString((date % 10000 / 100 + "/" + (date % 10000 % 100).ToString("D2")),
                                                     QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorSame,
                                                     new PointF(posiX, CoordXArea.Y));
                                }

                            }
                            IntLastDate = date;

                        }
                    }

                    // From 4 up to but not including 8, same-day marks fall on minutes divisible
                    // by 10.
                    if (TinyContainer.BarWidth < 8 && TinyContainer.BarWidth >= 4)
                    {
                        if (TinyContainer.CurrentIndex > 0)
                        {
                            IntLastDate = KlineAndTrendCommonTool.CombineKlineDataDate(TinyContainer.KData[TinyContainer.CurrentIndex - 1]);
                        }
                        else
                        {
                            IntLastDate = KlineAndTrendCommonTool.CombineKlineDataDate(TinyContainer.KData[TinyContainer.CurrentIndex]);
                        }
                        for (int i = 0; i < TinyContainer.CurrentNumber; i++)
                        {
                            int date = 0;
                            int index = TinyContainer.CurrentIndex + i;
                            if (index >= TinyContainer.KData.Count)
                            {
                                return;
                            }
                            date = KlineAndTrendCommonTool.CombineKlineDataDate(TinyContainer.KData[index]);
                            int time = KlineAndTrendCommonTool.CombineKlineDataTime(TinyContainer.KData[index]);
                            float posiX = CoordXArea.X + (1.75f + 1.5f * i) * TinyContainer.BarWidth + 1;
                            // 105000 gives minute 50, which qualifies; 105500 gives 55, which is
                            // skipped.
                            if (date == IntLastDate && time % 10000 / 100 % 10 == 0 && time != 150000)
                            {
                                Graph.DrawLine(QuoteDrawService.PenTrendFrame, new PointF(posiX, CoordXArea.Y), new PointF(posiX, CoordXArea.Y + 5));
                                if (JudgeOutOfBorder(time / 10000 + ":" + (time % 10000 / 100).ToString("D2"),
                                    QuoteFontManager.CurrentQuoteFont.FontArial9, posiX, Graph))
                                {
                                    Graph.DrawString(time / 10000 + ":" + (time % 10000 / 100).ToString("D2"),
                                                        QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorKlineTrendCor,
                                                        new PointF(posiX, CoordXArea.Y));
                                }
                            }
                            else if (date != IntLastDate)
                            {
                                Graph.DrawLine(QuoteDrawService.PenTrendFrame, new PointF(posiX, CoordXArea.Y), new PointF(posiX, CoordXArea.Y + 5));
                                if (JudgeOutOfBorder(date % 10000 / 100 + "/" + (date % 10000 % 100).ToString("D2"),
                                    QuoteFontManager.CurrentQuoteFont.FontArial9, posiX, Graph))
                                {
                                    Graph.DrawString((date % 10000 / 100 + "/" + (date % 10000 % 100).ToString("D2")),
                                                     QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorSame,
                                                     new PointF(posiX, CoordXArea.Y));
                                }
                            }
                            IntLastDate = date;

                        }
                    }

                    // From 2 up to but not including 4, same-day marks fall on :00 and :30 only.
                    if (TinyContainer.BarWidth < 4 && TinyContainer.BarWidth >= 2)
                    {
                        if (TinyContainer.CurrentIndex > 0)
                        {
                            IntLastDate = KlineAndTrendCommonTool.CombineKlineDataDate(TinyContainer.KData[TinyContainer.CurrentIndex - 1]);
                        }
                        else
                        {
                            IntLastDate = KlineAndTrendCommonTool.CombineKlineDataDate(TinyContainer.KData[TinyContainer.CurrentIndex]);
                        }
                        for (int i = 0; i < TinyContainer.CurrentNumber; i++)
                        {
                            int date = 0;
                            int index = TinyContainer.CurrentIndex + i;
                            if (index >= TinyContainer.KData.Count)
                            {
                                return;
                            }
                            date = KlineAndTrendCommonTool.CombineKlineDataDate(TinyContainer.KData[index]);
                            int time = KlineAndTrendCommonTool.CombineKlineDataTime(TinyContainer.KData[index]);
                            float posiX = CoordXArea.X + (1.75f + 1.5f * i) * TinyContainer.BarWidth + 1;
                            // Minute 0 or 30 gives a remainder of 0; for 113000 the minute is 30,
                            // so it qualifies.
                            if (date == IntLastDate && time % 10000 / 100 % 30 == 0 && time != 150000)
                            {
                                Graph.DrawLine(QuoteDrawService.PenTrendFrame, new PointF(posiX, CoordXArea.Y), new PointF(posiX, CoordXArea.Y + 5));
                                if (JudgeOutOfBorder(time / 10000 + ":" + (time % 10000 / 100).ToString("D2"),
                                    QuoteFontManager.CurrentQuoteFont.FontArial9, posiX, Graph))
                                {
                                    Graph.DrawString(time / 10000 + ":" + (time % 10000 / 100).ToString("D2"),
                                                        QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorKlineTrendCor,
                                                        new PointF(posiX, CoordXArea.Y));
                                }
                            }
                            else if (date != IntLastDate)
                            {
                                Graph.DrawLine(QuoteDrawService.PenTrendFrame, new PointF(posiX, CoordXArea.Y), new PointF(posiX, CoordXArea.Y + 5));
                                if (JudgeOutOfBorder(date % 10000 / 100 + "/" + (date % 10000 % 100).ToString("D2"),
                                    QuoteFontManager.CurrentQuoteFont.FontArial9, posiX, Graph))
                                {
                                    Graph.DrawString((date % 10000 / 100 + "/" + (date % 10000 % 100).ToString("D2")),
                                                     QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorSame,
                                                     new PointF(posiX, CoordXArea.Y));
                                }
                            }
                            IntLastDate = date;

                        }
                    }

                    // From 1 up to but not including 2, same-day marks fall only on whole hours,
                    // where the minute part is 0. 150000 is still excluded.
                    if (TinyContainer.BarWidth < 2 && TinyContainer.BarWidth >= 1)
                    {
                        if (TinyContainer.CurrentIndex > 0)
                        {
                            IntLastDate = KlineAndTrendCommonTool.CombineKlineDataDate(TinyContainer.KData[TinyContainer.CurrentIndex - 1]);
                        }
                        else
                        {
                            IntLastDate = KlineAndTrendCommonTool.CombineKlineDataDate(TinyContainer.KData[TinyContainer.CurrentIndex]);
                        }
                        for (int i = 0; i < TinyContainer.CurrentNumber; i++)
                        {
                            int date = 0;
                            int index = TinyContainer.CurrentIndex + i;
                            if (index >= TinyContainer.KData.Count)
                            {
                                return;
                            }
                            date = KlineAndTrendCommonTool.CombineKlineDataDate(TinyContainer.KData[index]);
                            int time = KlineAndTrendCommonTool.CombineKlineDataTime(TinyContainer.KData[index]);
                            float posiX = CoordXArea.X + (1.75f + 1.5f * i) * TinyContainer.BarWidth + 1;
                            // 140000 gives minute 0 and qualifies; 140100 gives 1 and does not.
                            if (date == IntLastDate && time % 10000 / 100 == 0 && time != 150000)
                            {
                                Graph.DrawLine(QuoteDrawService.PenTrendFrame, new PointF(posiX, CoordXArea.Y), new PointF(posiX, CoordXArea.Y + 5));
                                if (JudgeOutOfBorder(time / 10000 + ":" + (time % 10000 / 100).ToString("D2"),
                                    QuoteFontManager.CurrentQuoteFont.FontArial9, posiX, Graph))
                                {
                                    Graph.DrawString(time / 10000 + ":" + (time % 10000 / 100).ToString("D2"),
                                                        QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorKlineTrendCor,
                                                        new PointF(posiX, CoordXArea.Y));
                                }
                            }
                            else if (date != IntLastDate)
                            {
                                Graph.DrawLine(QuoteDrawService.PenTrendFrame, new PointF(posiX, CoordXArea.Y), new PointF(posiX, CoordXArea.Y + 5));
                                if (JudgeOutOfBorder(date % 10000 / 100 + "/" + (date % 10000 % 100).ToString("D2"),
                                    QuoteFontManager.CurrentQuoteFont.FontArial9, posiX, Graph))
                                {
                                    Graph.DrawString((date % 10000 / 100 + "/" + (date % 10000 % 100).ToString("D2")),
                                                     QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorSame,
                                                     new PointF(posiX, CoordXArea.Y));
                                }
                            }
                            IntLastDate = date;

                        }
                    }

                    // Below 1 pixel there are no time labels: only day changes get a tick and a
                    // date, and here the date is drawn with BrushColorKlineTrendCor rather than
                    // BrushColorSame. CombineKlineDataTime is not called in this band.
                    if (TinyContainer.BarWidth < 1)
                    {
                        if (TinyContainer.CurrentIndex > 0)
                        {
                            IntLastDate = KlineAndTrendCommonTool.CombineKlineDataDate(TinyContainer.KData[TinyContainer.CurrentIndex - 1]);
                        }
                        else
                        {
                            IntLastDate = KlineAndTrendCommonTool.CombineKlineDataDate(TinyContainer.KData[TinyContainer.CurrentIndex]);
                        }
                        for (int i = 0; i < TinyContainer.CurrentNumber; i++)
                        {
                            int date = 0;
                            int index = TinyContainer.CurrentIndex + i;
                            if (index >= TinyContainer.KData.Count)
                            {
                                return;
                            }
                            date = KlineAndTrendCommonTool.CombineKlineDataDate(TinyContainer.KData[index]);
                            // x is computed for every bar but used only when the day changes.
                            float posiX = CoordXArea.X + (1.75f + 1.5f * i) * TinyContainer.BarWidth + 1;
                            if (date != IntLastDate)
                            {
                                Graph.DrawLine(QuoteDrawService.PenTrendFrame, new PointF(posiX, CoordXArea.Y), new PointF(posiX, CoordXArea.Y + 5));
                                if (JudgeOutOfBorder(date % 10000 / 100 + "/" + (date % 10000 % 100).ToString("D2"),
                                    QuoteFontManager.CurrentQuoteFont.FontArial9, posiX, Graph))
                                {
                                    Graph.DrawString((date % 10000 / 100 + "/" + (date % 10000 % 100).ToString("D2")),
                                                     QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorKlineTrendCor,
                                                     new PointF(posiX, CoordXArea.Y));
                                }
                            }
                            IntLastDate = date;

                        }
                    }

                    // Ends the one-minute case.
                    break;
                #endregion

                #region 5分钟线
                // Five-minute bars use six bands, from marks every five minutes at 25 and up down
                // to month labels at 0.5 or less.
                case KLineCycle.CycleMint5:
                    // At 25 and above, same-day bars are marked on minutes divisible by 5.
                    if (TinyContainer.BarWidth >= 25)
                    {
                        if (TinyContainer.CurrentIndex > 0)
                        {
                            IntLastDate = KlineAndTrendCommonTool.CombineKlineDataDate(TinyContainer.KData[TinyContainer.CurrentIndex - 1]);
                        }
                        else
                        {
                            IntLastDate = KlineAndTrendCommonTool.CombineKlineDataDate(TinyContainer.KData[TinyContainer.CurrentIndex]);
                        }
                        for (int i = 0; i < TinyContainer.CurrentNumber; i++)
                        {
                            int date = 0;
                            int index = TinyContainer.CurrentIndex + i;
                            if (index >= TinyContainer.KData.Count)
                            {
                                return;
                            }
                            date = KlineAndTrendCommonTool.CombineKlineDataDate(TinyContainer.KData[index]);
                            int time = KlineAndTrendCommonTool.CombineKlineDataTime(TinyContainer.KData[index]);
                            float posiX = CoordXArea.X + (1.75f + 1.5f * i) * TinyContainer.BarWidth + 1;
                            // This filter has no 150000 exclusion, unlike the narrower bands, so a
                            // bar at 15:00 is labelled here.
                            if (date == IntLastDate && time % 10000 / 100 % 5 == 0)
                            {
                                Graph.DrawLine(QuoteDrawService.PenTrendFrame, new PointF(posiX, CoordXArea.Y), new PointF(posiX, CoordXArea.Y + 5));
                                if (JudgeOutOfBorder(time / 10000 + ":" + (time % 10000 / 100).ToString("D2"),
                                    QuoteFontManager.CurrentQuoteFont.FontArial9, posiX, Graph))
                                {
                                    Graph.DrawString((time / 10000 + ":" + (time % 10000 / 100).ToString("D2")),
                                                        QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorKlineTrendCor,
                                                        new PointF(posiX, CoordXArea.Y));
                                }
                            }
                            else if (date != IntLastDate)
                            {
                                Graph.DrawLine(QuoteDrawService.PenTrendFrame, new PointF(posiX, CoordXArea.Y), new PointF(posiX, CoordXArea.Y + 5));
                                if (JudgeOutOfBorder((date % 10000 / 100 + "/" + (date % 10000 % 100).ToString("D2")),
                                    QuoteFontManager.CurrentQuoteFont.FontArial9, posiX, Graph))
                                {
                                    Graph.DrawString((date % 10000 / 100 + "/" + (date % 10000 % 100).ToString("D2")),
                                                        QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorSame,
                                                        new PointF(posiX, CoordXArea.Y));
                                }
                            }
                            IntLastDate = date;

                        }

                    }

                    // From 15 up to but not including 25, same-day marks fall on multiples of ten
                    // minutes, with 150000 excluded.
                    if (TinyContainer.BarWidth < 25 && TinyContainer.BarWidth >= 15)
                    {
                        if (TinyContainer.CurrentIndex > 0)
                        {
                            IntLastDate = KlineAndTrendCommonTool.CombineKlineDataDate(TinyContainer.KData[TinyContainer.CurrentIndex - 1]);
                        }
                        else
                        {
                            IntLastDate = KlineAndTrendCommonTool.CombineKlineDataDate(TinyContainer.KData[TinyContainer.CurrentIndex]);
                        }
                        for (int i = 0; i < TinyContainer.CurrentNumber; i++)
                        {
                            int date = 0;
                            int index = TinyContainer.CurrentIndex + i;
                            if (index >= TinyContainer.KData.Count)
                            {
                                return;
                            }
                            date = KlineAndTrendCommonTool.CombineKlineDataDate(TinyContainer.KData[index]);
                            int time = KlineAndTrendCommonTool.CombineKlineDataTime(TinyContainer.KData[index]);
                            float posiX = CoordXArea.X + (1.75f + 1.5f * i) * TinyContainer.BarWidth + 1;
                            // 101000 gives minute 10 and qualifies; 101500 gives 15 and is
                            // skipped.
                            if (date == IntLastDate && time % 10000 / 100 % 10 == 0 && time != 150000)
                            {
                                Graph.DrawLine(QuoteDrawService.PenTrendFrame, new PointF(posiX, CoordXArea.Y), new PointF(posiX, CoordXArea.Y + 5));
                                if (JudgeOutOfBorder(time / 10000 + ":" + (time % 10000 / 100).ToString("D2"),
                                    QuoteFontManager.CurrentQuoteFont.FontArial9, posiX, Graph))
                                {
                                    Graph.DrawString((time / 10000 + ":" + (time % 10000 / 100).ToString("D2")),
                                                        QuoteFontManager.CurrentQuoteFont.FontArial9,
                                                        QuoteDrawService.BrushColorKlineTrendCor, new PointF(posiX, CoordXArea.Y));
                                }
                            }
                            else if (date != IntLastDate)
                            {
                                Graph.DrawLine(QuoteDrawService.PenTrendFrame, new PointF(posiX, CoordXArea.Y), new PointF(posiX, CoordXArea.Y + 5));
                                if (JudgeOutOfBorder((date % 10000 / 100 + "/" + (date % 10000 % 100).ToString("D2")),
                                    QuoteFontManager.CurrentQuoteFont.FontArial9, posiX, Graph))
                                {
                                    Graph.DrawString((date % 10000 / 100 + "/" + (date % 10000 % 100).ToString("D2")),
                                                        QuoteFontManager.CurrentQuoteFont.FontArial9,
                                                         QuoteDrawService.BrushColorSame, new PointF(posiX, CoordXArea.Y));
                                }
                            }

                            IntLastDate = date;

                        }

                    }

                    // From 8 up to but not including 15, same-day marks fall on :00 and :30.
                    if (TinyContainer.BarWidth < 15 && TinyContainer.BarWidth >= 8)
                    {
                        if (TinyContainer.CurrentIndex > 0)
                        {
                            IntLastDate = KlineAndTrendCommonTool.CombineKlineDataDate(TinyContainer.KData[TinyContainer.CurrentIndex - 1]);
                        }
                        else
                        {
                            IntLastDate = KlineAndTrendCommonTool.CombineKlineDataDate(TinyContainer.KData[TinyContainer.CurrentIndex]);
                        }
                        for (int i = 0; i < TinyContainer.CurrentNumber; i++)
                        {
                            int date = 0;
                            int index = TinyContainer.CurrentIndex + i;
                            if (index >= TinyContainer.KData.Count)
                            {
                                return;
                            }
                            date = KlineAndTrendCommonTool.CombineKlineDataDate(TinyContainer.KData[index]);
                            int time = KlineAndTrendCommonTool.CombineKlineDataTime(TinyContainer.KData[index]);
                            float posiX = CoordXArea.X + (1.75f + 1.5f * i) * TinyContainer.BarWidth + 1;
                            // 133000 gives minute 30 and qualifies; 133500 gives 35 and does not.
                            if (date == IntLastDate && time % 10000 / 100 % 30 == 0 && time != 150000)
                            {
                                Graph.DrawLine(QuoteDrawService.PenTrendFrame, new PointF(posiX, CoordXArea.Y), new PointF(posiX, CoordXArea.Y + 5));
                                if (JudgeOutOfBorder(time / 10000 + ":" + (time % 10000 / 100).ToString("D2"),
                                    QuoteFontManager.CurrentQuoteFont.FontArial9, posiX, Graph))
                                {
                                    Graph.DrawString(time / 10000 + ":" + (time % 10000 / 100).ToString("D2"),
                                                        QuoteFontManager.CurrentQuoteFont.FontArial9,
                                                        QuoteDrawService.BrushColorKlineTrendCor, new PointF(posiX, CoordXArea.Y));
                                }
                            }
                            else if (date != IntLastDate)
                            {
                                Graph.DrawLine(QuoteDrawService.PenTrendFrame, new PointF(posiX, CoordXArea.Y), new PointF(posiX, CoordXArea.Y + 5));
                                if (JudgeOutOfBorder(date % 10000 / 100 + "/" + (date % 10000 % 100).ToString("D2"),
                                    QuoteFontManager.CurrentQuoteFont.FontArial9, posiX, Graph))
                                {
                                    Graph.DrawString((date % 10000 / 100 + "/" + (date % 10000 % 100).ToString("D2")),
                                                     QuoteFontManager.CurrentQuoteFont.FontArial9,
                                                     QuoteDrawService.BrushColorSame, new PointF(posiX, CoordXArea.Y));
                                }
                            }
                            IntLastDate = date;

                        }

                    }


                    // From 4 up to but not including 8, same-day marks fall on whole hours only.
                    if (TinyContainer.BarWidth < 8 && TinyContainer.BarWidth >= 4)
                    {
                        if (TinyContainer.CurrentIndex > 0)
                        {
                            IntLastDate = KlineAndTrendCommonTool.CombineKlineDataDate(TinyContainer.KData[TinyContainer.CurrentIndex - 1]);
                        }
                        else
                        {
                            IntLastDate = KlineAndTrendCommonTool.CombineKlineDataDate(TinyContainer.KData[TinyContainer.CurrentIndex]);
                        }
                        for (int i = 0; i < TinyContainer.CurrentNumber; i++)
                        {
                            int date = 0;
                            int index = TinyContainer.CurrentIndex + i;
                            if (index >= TinyContainer.KData.Count)
                            {
                                return;
                            }
                            date = KlineAndTrendCommonTool.CombineKlineDataDate(TinyContainer.KData[index]);
                            int time = KlineAndTrendCommonTool.CombineKlineDataTime(TinyContainer.KData[index]);
                            float posiX = CoordXArea.X + (1.75f + 1.5f * i) * TinyContainer.BarWidth + 1;
                            // 110000 qualifies with minute 0; 150000 is excluded even though its
                            // minute is also 0.
                            if (date == IntLastDate && time % 10000 / 100 == 0 && time != 150000)
                            {
                                Graph.DrawLine(QuoteDrawService.PenTrendFrame, new PointF(posiX, CoordXArea.Y), new PointF(posiX, CoordXArea.Y + 5));
                                if (JudgeOutOfBorder(time / 10000 + ":" + (time % 10000 / 100).ToString("D2"),
                                    QuoteFontManager.CurrentQuoteFont.FontArial9, posiX, Graph))
                                {
                                    Graph.DrawString(time / 10000 + ":" + (time % 10000 / 100).ToString("D2"),
                                                        QuoteFontManager.CurrentQuoteFont.FontArial9,
                                                        QuoteDrawService.BrushColorKlineTrendCor, new PointF(posiX, CoordXArea.Y));
                                }
                            }
                            else if (date != IntLastDate)
                            {
                                Graph.DrawLine(QuoteDrawService.PenTrendFrame, new PointF(posiX, CoordXArea.Y), new PointF(posiX, CoordXArea.Y + 5));
                                if (JudgeOutOfBorder(date % 10000 / 100 + "/" + (date % 10000 % 100).ToString("D2"),
                                    QuoteFontManager.CurrentQuoteFont.FontArial9, posiX, Graph))
                                {
                                    Graph.DrawString((date % 10000 / 100 + "/" + (date % 10000 % 100).ToString("D2")),
                                                     QuoteFontManager.CurrentQuoteFont.FontArial9,
                                                     QuoteDrawService.BrushColorSame, new PointF(posiX, CoordXArea.Y));
                                }
                            }
                            IntLastDate = date;

                        }
                    }

                    // Above 0.5 and below 4, only day changes are marked, with the date drawn in
                    // BrushColorKlineTrendCor. At BarWidth 2, slot 10 lands at (1.75 + 15) * 2 + 1
                    // = 34.5.
                    if (TinyContainer.BarWidth < 4 && TinyContainer.BarWidth > 0.5)
                    {
                        if (TinyContainer.CurrentIndex > 0)
                        {
                            IntLastDate = KlineAndTrendCommonTool.CombineKlineDataDate(TinyContainer.KData[TinyContainer.CurrentIndex - 1]);
                        }
                        else
                        {
                            IntLastDate = KlineAndTrendCommonTool.CombineKlineDataDate(TinyContainer.KData[TinyContainer.CurrentIndex]);
                        }
                        for (int i = 0; i < TinyContainer.CurrentNumber; i++)
                        {
                            int date = 0;
                            int index = TinyContainer.CurrentIndex + i;
                            if (index >= TinyContainer.KData.Count)
                            {
                                return;
                            }
                            date = KlineAndTrendCommonTool.CombineKlineDataDate(TinyContainer.KData[index]);
                            float posiX = CoordXArea.X + (1.75f + 1.5f * i) * TinyContainer.BarWidth + 1;

                            if (date != IntLastDate)
                            {
                                Graph.DrawLine(QuoteDrawService.PenTrendFrame, new PointF(posiX, CoordXArea.Y), new PointF(posiX, CoordXArea.Y + 5));
                                if (JudgeOutOfBorder(date % 10000 / 100 + "/" + (date % 10000 % 100).ToString("D2"),
                                    QuoteFontManager.CurrentQuoteFont.FontArial9, posiX, Graph))
                                {
                                    Graph.DrawString((date % 10000 / 100 + "/" + (date % 10000 % 100).ToString("D2")),
                                                     QuoteFontManager.CurrentQuoteFont.FontArial9,
                                                     QuoteDrawService.BrushColorKlineTrendCor, new PointF(posiX, CoordXArea.Y));
                                }
                            }
                            IntLastDate = date;

                        }
                    }

                    // At 0.5 or less the band switches to the string month tracker. Each month
                    // change gets a tick, January shows the year, other months show their month
                    // text, and a January whose year does not fit falls back to the month text.
                    if (TinyContainer.BarWidth <= 0.5)
                    {
                        if (TinyContainer.CurrentIndex > 0)
                        {
                            strLastDate = TinyContainer.KData[TinyContainer.CurrentIndex - 1].Month.ToString();
                        }
                        else
                        {
                            strLastDate = TinyContainer.KData[TinyContainer.CurrentIndex].Month.ToString();
                        }
                        for (int i = 0; i < TinyContainer.CurrentNumber; i++)
                        {
                            int index = TinyContainer.CurrentIndex + i;
                            if (index >= TinyContainer.KData.Count)
                            {
                                return;
                            }
                            int date = KlineAndTrendCommonTool.CombineKlineDataDate(TinyContainer.KData[index]);
                            string strDate = MonthConvert(date);
                            if (strDate != strLastDate)
                            {
                                // At BarWidth 0.5, adjacent slots are 0.75 pixel apart, which is
                                // why only month changes are marked here.
                                float posiX = CoordXArea.X + (1.75f + 1.5f * i) * TinyContainer.BarWidth + 1;
                                Graph.DrawLine(QuoteDrawService.PenTrendFrame, new PointF(posiX, CoordXArea.Y), new PointF(posiX, CoordXArea.Y + 5));
                                if (strDate == "01" && JudgeOutOfBorder(YearConvert(date),
                                    QuoteFontManager.CurrentQuoteFont.FontArial9, posiX, Graph))
                                {
                                    Graph.DrawString(YearConvert(date),
                                                        QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorSame, new PointF(posiX, CoordXArea.Y));
                                }
                                else if (JudgeOutOfBorder(strDate,
                                    QuoteFontManager.CurrentQuoteFont.FontArial9, posiX, Graph))
                                {
                                    Graph.DrawString(strDate,
                                                        QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorKlineTrendCor, new PointF(posiX, CoordXArea.Y));
                                }
                                // Moved only on a change, so it always holds the month of the last
                                // tick.
                                strLastDate = strDate;
                            }

                        }
                    }

                    // Ends the five-minute case.
                    break;
                #endregion

                #region 15分钟线
                // Fifteen-minute bars use five bands: quarter hours, half hours, whole hours, days
                // and months, from widest to narrowest.
                case KLineCycle.CycleMint15:
                    // At 25 and above, same-day bars are marked on minutes divisible by 15.
                    if (TinyContainer.BarWidth >= 25)
                    {
                        if (TinyContainer.CurrentIndex > 0)
                        {
                            IntLastDate = KlineAndTrendCommonTool.CombineKlineDataDate(TinyContainer.KData[TinyContainer.CurrentIndex - 1]);
                        }
                        else
                        {
                            IntLastDate = KlineAndTrendCommonTool.CombineKlineDataDate(TinyContainer.KData[TinyContainer.CurrentIndex]);
                        }
                        for (int i = 0; i < TinyContainer.CurrentNumber; i++)
                        {
                            int date = 0;
                            int index = TinyContainer.CurrentIndex + i;
                            if (index >= TinyContainer.KData.Count)
                            {
                                return;
                            }
                            date = KlineAndTrendCommonTool.CombineKlineDataDate(TinyContainer.KData[index]);
                            int time = KlineAndTrendCommonTool.CombineKlineDataTime(TinyContainer.KData[index]);
                            float posiX = CoordXArea.X + (1.75f + 1.5f * i) * TinyContainer.BarWidth + 1;
                            // 94500 gives minute 45 and qualifies; 95000 gives 50 and does not.
                            // There is no 150000 exclusion in this band.
                            if (date == IntLastDate && time % 10000 / 100 % 15 == 0)
                            {
                                Graph.DrawLine(QuoteDrawService.PenTrendFrame, new PointF(posiX, CoordXArea.Y), new PointF(posiX, CoordXArea.Y + 5));
                                if (JudgeOutOfBorder(time / 10000 + ":" + (time % 10000 / 100).ToString("D2"),
                                    QuoteFontManager.CurrentQuoteFont.FontArial9, posiX, Graph))
                                {
                                    Graph.DrawString(time / 10000 + ":" + (time % 10000 / 100).ToString("D2"),
                                                        QuoteFontManager.CurrentQuoteFont.FontArial9,
                                                        QuoteDrawService.BrushColorKlineTrendCor, new PointF(posiX, CoordXArea.Y));
                                }
                            }
                            else if (date != IntLastDate)
                            {
                                Graph.DrawLine(QuoteDrawService.PenTrendFrame, new PointF(posiX, CoordXArea.Y), new PointF(posiX, CoordXArea.Y + 5));
                                if (JudgeOutOfBorder(date % 10000 / 100 + "/" + (date % 10000 % 100).ToString("D2"),
                                    QuoteFontManager.CurrentQuoteFont.FontArial9, posiX, Graph))
                                {
                                    Graph.DrawString(date % 10000 / 100 + "/" + (date % 10000 % 100).ToString("D2"),
                                                        QuoteFontManager.CurrentQuoteFont.FontArial9,
                                                        QuoteDrawService.BrushColorSame, new PointF(posiX, CoordXArea.Y));
                                }
                            }
                            IntLastDate = date;

                        }

                    }

                    // From 15 up to but not including 25, same-day marks fall on :00 and :30, with
                    // 150000 excluded.
                    if (TinyContainer.BarWidth < 25 && TinyContainer.BarWidth >= 15)
                    {
                        if (TinyContainer.CurrentIndex > 0)
                        {
                            IntLastDate = KlineAndTrendCommonTool.CombineKlineDataDate(TinyContainer.KData[TinyContainer.CurrentIndex - 1]);
                        }
                        else
                        {
                            IntLastDate = KlineAndTrendCommonTool.CombineKlineDataDate(TinyContainer.KData[TinyContainer.CurrentIndex]);
                        }
                        for (int i = 0; i < TinyContainer.CurrentNumber; i++)
                        {
                            int date = 0;
                            int index = TinyContainer.CurrentIndex + i;
                            if (index >= TinyContainer.KData.Count)
                            {
                                return;
                            }
                            date = KlineAndTrendCommonTool.CombineKlineDataDate(TinyContainer.KData[index]);
                            int time = KlineAndTrendCommonTool.CombineKlineDataTime(TinyContainer.KData[index]);
                            float posiX = CoordXArea.X + (1.75f + 1.5f * i) * TinyContainer.BarWidth + 1;
                            // 103000 qualifies with minute 30; 104500 does not.
                            if (date == IntLastDate && time % 10000 / 100 % 30 == 0 && time != 150000)
                            {
                                Graph.DrawLine(QuoteDrawService.PenTrendFrame, new PointF(posiX, CoordXArea.Y), new PointF(posiX, CoordXArea.Y + 5));
                                if (JudgeOutOfBorder(time / 10000 + ":" + (time % 10000 / 100).ToString("D2"),
                                    QuoteFontManager.CurrentQuoteFont.FontArial9, posiX, Graph))
                                {
                                    Graph.DrawString(time / 10000 + ":" + (time % 10000 / 100).ToString("D2"),
                                                        QuoteFontManager.CurrentQuoteFont.FontArial9,
                                                        QuoteDrawService.BrushColorKlineTrendCor, new PointF(posiX, CoordXArea.Y));
                                }
                            }
                            else if (date != IntLastDate)
                            {
                                Graph.DrawLine(QuoteDrawService.PenTrendFrame, new PointF(posiX, CoordXArea.Y), new PointF(posiX, CoordXArea.Y + 5));
                                if (JudgeOutOfBorder(date % 10000 / 100 + "/" + (date % 10000 % 100).ToString("D2"),
                                    QuoteFontManager.CurrentQuoteFont.FontArial9, posiX, Graph))
                                {
                                    Graph.DrawString(date % 10000 / 100 + "/" + (date % 10000 % 100).ToString("D2"),
                                                        QuoteFontManager.CurrentQuoteFont.FontArial9,
                                                        QuoteDrawService.BrushColorSame, new PointF(posiX, CoordXArea.Y));
                                }
                            }
                            IntLastDate = date;

                        }

                    }

                    // From 6 up to but not including 15, same-day marks fall on whole hours.
                    if (TinyContainer.BarWidth < 15 && TinyContainer.BarWidth >= 6)
                    {
                        if (TinyContainer.CurrentIndex > 0)
                        {
                            IntLastDate = KlineAndTrendCommonTool.CombineKlineDataDate(TinyContainer.KData[TinyContainer.CurrentIndex - 1]);
                        }
                        else
                        {
                            IntLastDate = KlineAndTrendCommonTool.CombineKlineDataDate(TinyContainer.KData[TinyContainer.CurrentIndex]);
                        }
                        for (int i = 0; i < TinyContainer.CurrentNumber; i++)
                        {
                            int date = 0;
                            int index = TinyContainer.CurrentIndex + i;
                            if (index >= TinyContainer.KData.Count)
                            {
                                return;
                            }
                            date = KlineAndTrendCommonTool.CombineKlineDataDate(TinyContainer.KData[index]);
                            int time = KlineAndTrendCommonTool.CombineKlineDataTime(TinyContainer.KData[index]);
                            float posiX = CoordXArea.X + (1.75f + 1.5f * i) * TinyContainer.BarWidth + 1;
                            // Both 100000 and 150000 are excluded. So 11:00 and 14:00 are
                            // labelled, while 10:00 and 15:00 are not.
                            if (date == IntLastDate && time % 10000 / 100 == 0 && time != 150000 && time != 100000)
                            {
                                Graph.DrawLine(QuoteDrawService.PenTrendFrame, new PointF(posiX, CoordXArea.Y), new PointF(posiX, CoordXArea.Y + 5));
                                if (JudgeOutOfBorder(time / 10000 + ":" + (time % 10000 / 100).ToString("D2"),
                                    QuoteFontManager.CurrentQuoteFont.FontArial9, posiX, Graph))
                                {
                                    Graph.DrawString(time / 10000 + ":" + (time % 10000 / 100).ToString("D2"),
                                                        QuoteFontManager.CurrentQuoteFont.FontArial9,
                                                        QuoteDrawService.BrushColorKlineTrendCor, new PointF(posiX, CoordXArea.Y));
                                }
                            }
                            else if (date != IntLastDate)
                            {
                                Graph.DrawLine(QuoteDrawService.PenTrendFrame, new PointF(posiX, CoordXArea.Y), new PointF(posiX, CoordXArea.Y + 5));
                                if (JudgeOutOfBorder(date % 10000 / 100 + "/" + (date % 10000 % 100).ToString("D2"),
                                    QuoteFontManager.CurrentQuoteFont.FontArial9, posiX, Graph))
                                {
                                    Graph.DrawString(date % 10000 / 100 + "/" + (date % 10000 % 100).ToString("D2"),
                                                        QuoteFontManager.CurrentQuoteFont.FontArial9,
                                                        QuoteDrawService.BrushColorSame, new PointF(posiX, CoordXArea.Y));
                                }
                            }
                            IntLastDate = date;

                        }
                    }

                    // Above 2 and below 6, only day changes are marked, with the date in
                    // BrushColorKlineTrendCor. A BarWidth of exactly 6 belongs to the band above,
                    // and exactly 2 to the band below.
                    if (TinyContainer.BarWidth < 6 && TinyContainer.BarWidth > 2)
                    {
                        if (TinyContainer.CurrentIndex > 0)
                        {
                            IntLastDate = KlineAndTrendCommonTool.CombineKlineDataDate(TinyContainer.KData[TinyContainer.CurrentIndex - 1]);
                        }
                        else
                        {
                            IntLastDate = KlineAndTrendCommonTool.CombineKlineDataDate(TinyContainer.KData[TinyContainer.CurrentIndex]);
                        }
                        for (int i = 0; i < TinyContainer.CurrentNumber; i++)
                        {
                            int date = 0;
                            int index = TinyContainer.CurrentIndex + i;
                            if (index >= TinyContainer.KData.Count)
                            {
                                return;
                            }
                            date = KlineAndTrendCommonTool.CombineKlineDataDate(TinyContainer.KData[index]);
                            float posiX = CoordXArea.X + (1.75f + 1.5f * i) * TinyContainer.BarWidth + 1;
                            if (date != IntLastDate)
                            {
                                Graph.DrawLine(QuoteDrawService.PenTrendFrame, new PointF(posiX, CoordXArea.Y), new PointF(posiX, CoordXArea.Y + 5));
                                if (JudgeOutOfBorder(date % 10000 / 100 + "/" + (date % 10000 % 100).ToString("D2"),
                                    QuoteFontManager.CurrentQuoteFont.FontArial9, posiX, Graph))
                                {
                                    Graph.DrawString(date % 10000 / 100 + "/" + (date % 10000 % 100).ToString("D2"),
                                                        QuoteFontManager.CurrentQuoteFont.FontArial9,
                                                        QuoteDrawService.BrushColorKlineTrendCor, new PointF(posiX, CoordXArea.Y));
                                }
                            }
                            IntLastDate = date;

                        }
                    }

                    // At 2 or less, month changes are marked, January with the year and others
                    // with the month text.
                    if (TinyContainer.BarWidth <= 2)
                    {
                        if (TinyContainer.CurrentIndex > 0)
                        {
                            strLastDate = TinyContainer.KData[TinyContainer.CurrentIndex - 1].Month.ToString();
                        }
                        else
                        {
                            strLastDate = TinyContainer.KData[TinyContainer.CurrentIndex].Month.ToString();
                        }
                        for (int i = 0; i < TinyContainer.CurrentNumber; i++)
                        {
                            int index = TinyContainer.CurrentIndex + i;
                            if (index >= TinyContainer.KData.Count)
                            {
                                return;
                            }
                            int date = KlineAndTrendCommonTool.CombineKlineDataDate(TinyContainer.KData[index]);
                            string strDate = MonthConvert(date);
                            if (strDate != strLastDate)
                            {
                                float posiX = CoordXArea.X + (1.75f + 1.5f * i) * TinyContainer.BarWidth + 1;
                                Graph.DrawLine(QuoteDrawService.PenTrendFrame, new PointF(posiX, CoordXArea.Y), new PointF(posiX, CoordXArea.Y + 5));
                                if (strDate == "01" && JudgeOutOfBorder(YearConvert(date),
                                    QuoteFontManager.CurrentQuoteFont.FontArial9, posiX, Graph))
                                {
                                    Graph.DrawString(YearConvert(date),
                                                        QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorSame, new PointF(posiX, CoordXArea.Y));
                                }
                                else if (JudgeOutOfBorder(strDate,
                                    QuoteFontManager.CurrentQuoteFont.FontArial9, posiX, Graph))
                                {
                                    Graph.DrawString(strDate,
                                                        QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorKlineTrendCor, new PointF(posiX, CoordXArea.Y));
                                }
                                strLastDate = strDate;
                            }

                        }
                    }

                    // Ends the fifteen-minute case.
                    break;
                #endregion

                #region 半小时线
                // Half-hour bars use four bands: half hours, whole hours, days and months.
                case KLineCycle.CycleMint30:
                    // At 25 and above, same-day bars are marked when the minute is 0 or 30. No
                    // time of day is excluded.
                    if (TinyContainer.BarWidth >= 25)
                    {
                        if (TinyContainer.CurrentIndex > 0)
                        {
                            IntLastDate = KlineAndTrendCommonTool.CombineKlineDataDate(TinyContainer.KData[TinyContainer.CurrentIndex - 1]);
                        }
                        else
                        {
                            IntLastDate = KlineAndTrendCommonTool.CombineKlineDataDate(TinyContainer.KData[TinyContainer.CurrentIndex]);
                        }
                        for (int i = 0; i < TinyContainer.CurrentNumber; i++)
                        {
                            int date = 0;
                            int index = TinyContainer.CurrentIndex + i;
                            if (index >= TinyContainer.KData.Count)
                            {
                                return;
                            }
                            date = KlineAndTrendCommonTool.CombineKlineDataDate(TinyContainer.KData[index]);
                            int time = KlineAndTrendCommonTool.CombineKlineDataTime(TinyContainer.KData[index]);
                            float posiX = CoordXArea.X + (1.75f + 1.5f * i) * TinyContainer.BarWidth + 1;
                            // 143000 gives minute 30 and qualifies, as does 150000 in this band.
                            if (date == IntLastDate && time % 10000 / 100 % 30 == 0)
                            {
                                Graph.DrawLine(QuoteDrawService.PenTrendFrame, new PointF(posiX, CoordXArea.Y), new PointF(posiX, CoordXArea.Y + 5));
                                if (JudgeOutOfBorder(time / 10000 + ":" + (time % 10000 / 100).ToString("D2"),
                                    QuoteFontManager.CurrentQuoteFont.FontArial9, posiX, Graph))
                                {
                                    Graph.DrawString(time / 10000 + ":" + (time % 10000 / 100).ToString("D2"),
                                                        QuoteFontManager.CurrentQuoteFont.FontArial9,
                                                        QuoteDrawService.BrushColorKlineTrendCor, new PointF(posiX, CoordXArea.Y));
                                }
                            }
                            else if (date != IntLastDate)
                            {
                                Graph.DrawLine(QuoteDrawService.PenTrendFrame, new PointF(posiX, CoordXArea.Y), new PointF(posiX, CoordXArea.Y + 5));
                                if (JudgeOutOfBorder(date % 10000 / 100 + "/" + (date % 10000 % 100).ToString("D2"),
                                    QuoteFontManager.CurrentQuoteFont.FontArial9, posiX, Graph))
                                {
                                    Graph.DrawString(date % 10000 / 100 + "/" + (date % 10000 % 100).ToString("D2"),
                                                        QuoteFontManager.CurrentQuoteFont.FontArial9,
                                                        QuoteDrawService.BrushColorSame, new PointF(posiX, CoordXArea.Y));
                                }
                            }
                            IntLastDate = date;

                        }

                    }

                    // From 15 up to but not including 25, same-day marks fall on whole hours, with
                    // 150000 excluded.
                    if (TinyContainer.BarWidth < 25 && TinyContainer.BarWidth >= 15)
                    {
                        if (TinyContainer.CurrentIndex > 0)
                        {
                            IntLastDate = KlineAndTrendCommonTool.CombineKlineDataDate(TinyContainer.KData[TinyContainer.CurrentIndex - 1]);
                        }
                        else
                        {
                            IntLastDate = KlineAndTrendCommonTool.CombineKlineDataDate(TinyContainer.KData[TinyContainer.CurrentIndex]);
                        }
                        for (int i = 0; i < TinyContainer.CurrentNumber; i++)
                        {
                            int date = 0;
                            int index = TinyContainer.CurrentIndex + i;
                            if (index >= TinyContainer.KData.Count)
                            {
                                return;
                            }
                            date = KlineAndTrendCommonTool.CombineKlineDataDate(TinyContainer.KData[index]);
                            int time = KlineAndTrendCommonTool.CombineKlineDataTime(TinyContainer.KData[index]);
                            float posiX = CoordXArea.X + (1.75f + 1.5f * i) * TinyContainer.BarWidth + 1;
                            // 130000 qualifies; 133000 has minute 30 and does not.
                            if (date == IntLastDate && time % 10000 / 100 == 0 && time != 150000)
                            {
                                Graph.DrawLine(QuoteDrawService.PenTrendFrame, new PointF(posiX, CoordXArea.Y), new PointF(posiX, CoordXArea.Y + 5));
                                if (JudgeOutOfBorder(time / 10000 + ":" + (time % 10000 / 100).ToString("D2"),
                                    QuoteFontManager.CurrentQuoteFont.FontArial9, posiX, Graph))
                                {
                                    Graph.DrawString(time / 10000 + ":" + (time % 10000 / 100).ToString("D2"),
                                                        QuoteFontManager.CurrentQuoteFont.FontArial9,
                                                        QuoteDrawService.BrushColorKlineTrendCor, new PointF(posiX, CoordXArea.Y));
                                }
                            }
                            else if (date != IntLastDate)
                            {
                                Graph.DrawLine(QuoteDrawService.PenTrendFrame, new PointF(posiX, CoordXArea.Y), new PointF(posiX, CoordXArea.Y + 5));
                                if (JudgeOutOfBorder(date % 10000 / 100 + "/" + (date % 10000 % 100).ToString("D2"),
                                    QuoteFontManager.CurrentQuoteFont.FontArial9, posiX, Graph))
                                {
                                    Graph.DrawString(date % 10000 / 100 + "/" + (date % 10000 % 100).ToString("D2"),
                                                        QuoteFontManager.CurrentQuoteFont.FontArial9,
                                                        QuoteDrawService.BrushColorSame, new PointF(posiX, CoordXArea.Y));
                                }
                            }
                            IntLastDate = date;

                        }

                    }

                    // Above 4 and below 15, only day changes are marked.
                    if (TinyContainer.BarWidth < 15 && TinyContainer.BarWidth > 4)
                    {
                        if (TinyContainer.CurrentIndex > 0)
                        {
                            IntLastDate = KlineAndTrendCommonTool.CombineKlineDataDate(TinyContainer.KData[TinyContainer.CurrentIndex - 1]);
                        }
                        else
                        {
                            IntLastDate = KlineAndTrendCommonTool.CombineKlineDataDate(TinyContainer.KData[TinyContainer.CurrentIndex]);
                        }
                        for (int i = 0; i < TinyContainer.CurrentNumber; i++)
                        {
                            int date = 0;
                            int index = TinyContainer.CurrentIndex + i;
                            if (index >= TinyContainer.KData.Count)
                            {
                                return;
                            }
                            date = KlineAndTrendCommonTool.CombineKlineDataDate(TinyContainer.KData[index]);
                            float posiX = CoordXArea.X + (1.75f + 1.5f * i) * TinyContainer.BarWidth + 1;
                            if (date != IntLastDate)
                            {
                                Graph.DrawLine(QuoteDrawService.PenTrendFrame, new PointF(posiX, CoordXArea.Y), new PointF(posiX, CoordXArea.Y + 5));
                                if (JudgeOutOfBorder(date % 10000 / 100 + "/" + (date % 10000 % 100).ToString("D2"),
                                    QuoteFontManager.CurrentQuoteFont.FontArial9, posiX, Graph))
                                {
                                    Graph.DrawString(date % 10000 / 100 + "/" + (date % 10000 % 100).ToString("D2"),
                                                        QuoteFontManager.CurrentQuoteFont.FontArial9,
                                                        QuoteDrawService.BrushColorKlineTrendCor, new PointF(posiX, CoordXArea.Y));
                                }
                            }
                            IntLastDate = date;

                        }
                    }

                    // At 4 or less, month changes are marked, January with the year.
                    if (TinyContainer.BarWidth <= 4)
                    {
                        if (TinyContainer.CurrentIndex > 0)
                        {
                            strLastDate = TinyContainer.KData[TinyContainer.CurrentIndex - 1].Month.ToString();
                        }
                        else
                        {
                            strLastDate = TinyContainer.KData[TinyContainer.CurrentIndex].Month.ToString();
                        }
                        for (int i = 0; i < TinyContainer.CurrentNumber; i++)
                        {
                            int index = TinyContainer.CurrentIndex + i;
                            if (index >= TinyContainer.KData.Count)
                            {
                                return;
                            }
                            int date = KlineAndTrendCommonTool.CombineKlineDataDate(TinyContainer.KData[index]);
                            string strDate = MonthConvert(date);
                            if (strDate != strLastDate)
                            {
                                float posiX = CoordXArea.X + (1.75f + 1.5f * i) * TinyContainer.BarWidth + 1;
                                Graph.DrawLine(QuoteDrawService.PenTrendFrame, new PointF(posiX, CoordXArea.Y), new PointF(posiX, CoordXArea.Y + 5));
                                if (strDate == "01" && JudgeOutOfBorder(YearConvert(date),
                                    QuoteFontManager.CurrentQuoteFont.FontArial9, posiX, Graph))
                                {
                                    Graph.DrawString(YearConvert(date),
                                                        QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorSame, new PointF(posiX, CoordXArea.Y));
                                }
                                else if (JudgeOutOfBorder(strDate,
                                    QuoteFontManager.CurrentQuoteFont.FontArial9, posiX, Graph))
                                {
                                    Graph.DrawString(strDate,
                                                        QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorKlineTrendCor, new PointF(posiX, CoordXArea.Y));
                                }
                                strLastDate = strDate;
                            }

                        }
                    }

                    // Ends the half-hour case.
                    break;
                #endregion

                #region 小时线
                // Hourly bars use three bands: every bar, days only, and months only.
                case KLineCycle.CycleMint60:
                    // At 25 and above, every same-day bar is labelled with H:MM, without any
                    // minute filter.
                    if (TinyContainer.BarWidth >= 25)
                    {
                        if (TinyContainer.CurrentIndex > 0)
                        {
                            IntLastDate = KlineAndTrendCommonTool.CombineKlineDataDate(TinyContainer.KData[TinyContainer.CurrentIndex - 1]);
                        }
                        else
                        {
                            IntLastDate = KlineAndTrendCommonTool.CombineKlineDataDate(TinyContainer.KData[TinyContainer.CurrentIndex]);
                        }
                        for (int i = 0; i < TinyContainer.CurrentNumber; i++)
                        {
                            int date = 0;
                            int index = TinyContainer.CurrentIndex + i;
                            if (index >= TinyContainer.KData.Count)
                            {
                                return;
                            }
                            date = KlineAndTrendCommonTool.CombineKlineDataDate(TinyContainer.KData[index]);
                            int time = KlineAndTrendCommonTool.CombineKlineDataTime(TinyContainer.KData[index]);
                            float posiX = CoordXArea.X + (1.75f + 1.5f * i) * TinyContainer.BarWidth + 1;
                            // The fit test is not part of this condition, so a time label that
                            // would overflow is just skipped rather than handed to the date
                            // branch; the else-if is the plain complement of this test.
                            if (date == IntLastDate)
                            {
                                Graph.DrawLine(QuoteDrawService.PenTrendFrame, new PointF(posiX, CoordXArea.Y), new PointF(posiX, CoordXArea.Y + 5));
                                if (JudgeOutOfBorder(time / 10000 + ":" + (time % 10000 / 100).ToString("D2"),
                                    QuoteFontManager.CurrentQuoteFont.FontArial9, posiX, Graph))
                                {
                                    Graph.DrawString(time / 10000 + ":" + (time % 10000 / 100).ToString("D2"),
                                                        QuoteFontManager.CurrentQuoteFont.FontArial9,
                                                        QuoteDrawService.BrushColorKlineTrendCor, new PointF(posiX, CoordXArea.Y));
                                }
                            }
                            else if (date != IntLastDate)
                            {
                                Graph.DrawLine(QuoteDrawService.PenTrendFrame, new PointF(posiX, CoordXArea.Y), new PointF(posiX, CoordXArea.Y + 5));
                                if (JudgeOutOfBorder((date % 10000 / 100 + "/" + (date % 10000 % 100).ToString("D2")),
                                    QuoteFontManager.CurrentQuoteFont.FontArial9, posiX, Graph))
                                {
                                    Graph.DrawString((date % 10000 / 100 + "/" + (date % 10000 % 100).ToString("D2")),
                                                        QuoteFontManager.CurrentQuoteFont.FontArial9,
                                                        QuoteDrawService.BrushColorSame, new PointF(posiX, CoordXArea.Y));
                                }
                            }
                            IntLastDate = date;

                        }

                    }

                    // Above 8 and below 25, only day changes are marked. A BarWidth of exactly 25
                    // goes to the band above, and exactly 8 to the band below.
                    if (TinyContainer.BarWidth < 25 && TinyContainer.BarWidth > 8)
                    {
                        if (TinyContainer.CurrentIndex > 0)
                        {
                            IntLastDate = KlineAndTrendCommonTool.CombineKlineDataDate(TinyContainer.KData[TinyContainer.CurrentIndex - 1]);
                        }
                        else
                        {
                            IntLastDate = KlineAndTrendCommonTool.CombineKlineDataDate(TinyContainer.KData[TinyContainer.CurrentIndex]);
                        }
                        for (int i = 0; i < TinyContainer.CurrentNumber; i++)
                        {
                            int date = 0;
                            int index = TinyContainer.CurrentIndex + i;
                            if (index >= TinyContainer.KData.Count)
                            {
                                return;
                            }
                            date = KlineAndTrendCommonTool.CombineKlineDataDate(TinyContainer.KData[index]);
                            float posiX = CoordXArea.X + (1.75f + 1.5f * i) * TinyContainer.BarWidth + 1;
                            if (date != IntLastDate)
                            {
                                Graph.DrawLine(QuoteDrawService.PenTrendFrame, new PointF(posiX, CoordXArea.Y), new PointF(posiX, CoordXArea.Y + 5));
                                if (JudgeOutOfBorder(date % 10000 / 100 + "/" + (date % 10000 % 100).ToString("D2"),
                                    QuoteFontManager.CurrentQuoteFont.FontArial9, posiX, Graph))
                                {
                                    Graph.DrawString(date % 10000 / 100 + "/" + (date % 10000 % 100).ToString("D2"),
                                                        QuoteFontManager.CurrentQuoteFont.FontArial9,
                                                        QuoteDrawService.BrushColorKlineTrendCor, new PointF(posiX, CoordXArea.Y));
                                }
                            }
                            IntLastDate = date;

                        }

                    }

                    // At 8 or less, month changes are marked, January with the year.
                    if (TinyContainer.BarWidth <= 8)
                    {
                        if (TinyContainer.CurrentIndex > 0)
                        {
                            strLastDate = TinyContainer.KData[TinyContainer.CurrentIndex - 1].Month.ToString();
                        }
                        else
                        {
                            strLastDate = TinyContainer.KData[TinyContainer.CurrentIndex].Month.ToString();
                        }
                        for (int i = 0; i < TinyContainer.CurrentNumber; i++)
                        {
                            int index = TinyContainer.CurrentIndex + i;
                            if (index >= TinyContainer.KData.Count)
                            {
                                return;
                            }
                            int date = KlineAndTrendCommonTool.CombineKlineDataDate(TinyContainer.KData[index]);
                            string strDate = MonthConvert(date);
                            if (strDate != strLastDate)
                            {
                                float posiX = CoordXArea.X + (1.75f + 1.5f * i) * TinyContainer.BarWidth + 1;
                                Graph.DrawLine(QuoteDrawService.PenTrendFrame, new PointF(posiX, CoordXArea.Y), new PointF(posiX, CoordXArea.Y + 5));
                                if (strDate == "01" && JudgeOutOfBorder(YearConvert(date),
                                    QuoteFontManager.CurrentQuoteFont.FontArial9, posiX, Graph))
                                {
                                    Graph.DrawString(YearConvert(date),
                                                        QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorSame, new PointF(posiX, CoordXArea.Y));
                                }
                                else if (JudgeOutOfBorder(strDate,
                                    QuoteFontManager.CurrentQuoteFont.FontArial9, posiX, Graph))
                                {
                                    Graph.DrawString(strDate,
                                                        QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorKlineTrendCor, new PointF(posiX, CoordXArea.Y));
                                }
                                strLastDate = strDate;
                            }

                        }

                    }


                    // Ends the hourly case.
                    break;
                #endregion

                #region 半日线
                // Two-hour bars use the same three-band pattern as hourly bars, with the month
                // band starting at 15 instead of 8.
                case KLineCycle.CycleMint120:
                    // At 25 and above, every same-day bar gets H:MM and the first bar of a new day
                    // gets M/DD.
                    if (TinyContainer.BarWidth >= 25)
                    {
                        if (TinyContainer.CurrentIndex > 0)
                        {
                            IntLastDate = KlineAndTrendCommonTool.CombineKlineDataDate(TinyContainer.KData[TinyContainer.CurrentIndex - 1]);
                        }
                        else
                        {
                            IntLastDate = KlineAndTrendCommonTool.CombineKlineDataDate(TinyContainer.KData[TinyContainer.CurrentIndex]);
                        }
                        for (int i = 0; i < TinyContainer.CurrentNumber; i++)
                        {
                            int date = 0;
                            int index = TinyContainer.CurrentIndex + i;
                            if (index >= TinyContainer.KData.Count)
                            {
                                return;
                            }
                            date = KlineAndTrendCommonTool.CombineKlineDataDate(TinyContainer.KData[index]);
                            int time = KlineAndTrendCommonTool.CombineKlineDataTime(TinyContainer.KData[index]);
                            float posiX = CoordXArea.X + (1.75f + 1.5f * i) * TinyContainer.BarWidth + 1;
                            // As in the hourly band, an overflowing time label is skipped rather
                            // than replaced by the date.
                            if (date == IntLastDate)
                            {
                                Graph.DrawLine(QuoteDrawService.PenTrendFrame, new PointF(posiX, CoordXArea.Y), new PointF(posiX, CoordXArea.Y + 5));
                                if (JudgeOutOfBorder(time / 10000 + ":" + (time % 10000 / 100).ToString("D2"),
                                    QuoteFontManager.CurrentQuoteFont.FontArial9, posiX, Graph))
                                {
                                    Graph.DrawString(time / 10000 + ":" + (time % 10000 / 100).ToString("D2"),
                                                        QuoteFontManager.CurrentQuoteFont.FontArial9,
                                                        QuoteDrawService.BrushColorKlineTrendCor, new PointF(posiX, CoordXArea.Y));
                                }
                            }
                            else if (date != IntLastDate)
                            {
                                Graph.DrawLine(QuoteDrawService.PenTrendFrame, new PointF(posiX, CoordXArea.Y), new PointF(posiX, CoordXArea.Y + 5));
                                if (JudgeOutOfBorder(date % 10000 / 100 + "/" + (date % 10000 % 100).ToString("D2"),
                                    QuoteFontManager.CurrentQuoteFont.FontArial9, posiX, Graph))
                                {
                                    Graph.DrawString(date % 10000 / 100 + "/" + (date % 10000 % 100).ToString("D2"),
                                                        QuoteFontManager.CurrentQuoteFont.FontArial9,
                                                        QuoteDrawService.BrushColorSame, new PointF(posiX, CoordXArea.Y));
                                }
                            }
                            IntLastDate = date;

                        }

                    }

                    // Above 15 and below 25, only day changes are marked. Exactly 25 belongs to
                    // the band above, and exactly 15 to the band below.
                    if (TinyContainer.BarWidth < 25 && TinyContainer.BarWidth > 15)
                    {
                        if (TinyContainer.CurrentIndex > 0)
                        {
                            IntLastDate = KlineAndTrendCommonTool.CombineKlineDataDate(TinyContainer.KData[TinyContainer.CurrentIndex - 1]);
                        }
                        else
                        {
                            IntLastDate = KlineAndTrendCommonTool.CombineKlineDataDate(TinyContainer.KData[TinyContainer.CurrentIndex]);
                        }
                        for (int i = 0; i < TinyContainer.CurrentNumber; i++)
                        {
                            int date = 0;
                            int index = TinyContainer.CurrentIndex + i;
                            if (index >= TinyContainer.KData.Count)
                            {
                                return;
                            }
                            date = KlineAndTrendCommonTool.CombineKlineDataDate(TinyContainer.KData[index]);
                            float posiX = CoordXArea.X + (1.75f + 1.5f * i) * TinyContainer.BarWidth + 1;
                            if (date != IntLastDate)
                            {
                                Graph.DrawLine(QuoteDrawService.PenTrendFrame, new PointF(posiX, CoordXArea.Y), new PointF(posiX, CoordXArea.Y + 5));
                                if (JudgeOutOfBorder(date % 10000 / 100 + "/" + (date % 10000 % 100).ToString("D2"),
                                    QuoteFontManager.CurrentQuoteFont.FontArial9, posiX, Graph))
                                {
                                    Graph.DrawString(date % 10000 / 100 + "/" + (date % 10000 % 100).ToString("D2"),
                                                        QuoteFontManager.CurrentQuoteFont.FontArial9,
                                                        QuoteDrawService.BrushColorKlineTrendCor, new PointF(posiX, CoordXArea.Y));
                                }
                            }
                            IntLastDate = date;

                        }

                    }

                    // At 15 or less, month changes are marked, January with the year.
                    if (TinyContainer.BarWidth <= 15)
                    {
                        if (TinyContainer.CurrentIndex > 0)
                        {
                            strLastDate = TinyContainer.KData[TinyContainer.CurrentIndex - 1].Month.ToString();
                        }
                        else
                        {
                            strLastDate = TinyContainer.KData[TinyContainer.CurrentIndex].Month.ToString();
                        }
                        for (int i = 0; i < TinyContainer.CurrentNumber; i++)
                        {
                            int index = TinyContainer.CurrentIndex + i;
                            if (index >= TinyContainer.KData.Count)
                            {
                                return;
                            }
                            int date = KlineAndTrendCommonTool.CombineKlineDataDate(TinyContainer.KData[index]);
                            string strDate = MonthConvert(date);
                            if (strDate != strLastDate)
                            {
                                float posiX = CoordXArea.X + (1.75f + 1.5f * i) * TinyContainer.BarWidth + 1;
                                Graph.DrawLine(QuoteDrawService.PenTrendFrame, new PointF(posiX, CoordXArea.Y), new PointF(posiX, CoordXArea.Y + 5));
                                if (strDate == "01" && JudgeOutOfBorder(YearConvert(date),
                                    QuoteFontManager.CurrentQuoteFont.FontArial9, posiX, Graph))
                                {
                                    Graph.DrawString(YearConvert(date),
                                                        QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorSame, new PointF(posiX, CoordXArea.Y));
                                }
                                else if (JudgeOutOfBorder(strDate,
                                    QuoteFontManager.CurrentQuoteFont.FontArial9, posiX, Graph))
                                {
                                    Graph.DrawString(strDate,
                                                        QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorKlineTrendCor, new PointF(posiX, CoordXArea.Y));
                                }
                                strLastDate = strDate;
                            }

                        }
                    }

                    // Ends the two-hour case; other cycle values never reach any band.
                    break;
                #endregion
            }
        }

        /// <summary>
        /// Returns true when the label fits and false when it would not. The result is false only
        /// for a non-empty string whose measured width, drawn from posiX, would pass the right edge
        /// of CoordXArea. Example: posiX 380 with a label 22 pixels wide against a CoordXArea from
        /// 0 with width 398 gives 402 &gt; 398, so false. Only the right edge is tested, because
        /// the label starts at posiX.
        /// </summary>
        private bool JudgeOutOfBorder(string str, Font font, float posiX, Graphics gra)
        {
            bool flag = true;
            // The width comes from the Graphics object and font actually used for drawing, so the
            // test follows the current font and device.
            float strWidth = gra.MeasureString(str, font).Width;
            // An empty string always passes, whatever its measured width.
            if (!string.IsNullOrEmpty(str) && posiX + strWidth > CoordXArea.X + CoordXArea.Width)
            {
                flag = false;
            }
            return flag;
        }

        /// <summary>
        /// Clamps the parent container's window fields CurrentIndex, CurrentNumber and
        /// CurrentOffset. It aims to keep CurrentIndex + CurrentOffset + CurrentNumber within
        /// KData.Count, recomputing CurrentNumber from the DataArea width when the window is too
        /// long. It writes the container's fields, not fields of this class, and it indexes
        /// KData.Count without a null test.
        /// </summary>
        private void ModifyData()
        {
            TinyKLineContainer TinyContainer = (TinyKLineContainer)ParentControl;
            // A negative start is pulled to 0 first, so the sums below start from a valid index.
            if (TinyContainer.CurrentIndex < 0)
            {
                TinyContainer.CurrentIndex = 0;
            }
            // When the requested count does not fit in the bars left after offset and start, the
            // count is rebuilt from how many 1.5-bar-wide slots fit across DataArea, minus one,
            // and the offset takes the rest. Example: width 300 and BarWidth 4 give 300 / 6 = 50,
            // so CurrentNumber 49; with 120 bars and CurrentIndex 0, CurrentOffset becomes 71.
            if (TinyContainer.CurrentNumber > TinyContainer.KData.Count - TinyContainer.CurrentOffset - TinyContainer.CurrentIndex)
            {
                // Convert.ToInt32 on a double rounds to the nearest integer, with halves going to
                // even, rather than truncating. For example, 300 / (3 * 1.5) = 66.67 becomes 67
                // and then 66. A BarWidth of 0 makes the quotient infinite or NaN, and
                // Convert.ToInt32 then throws OverflowException, so BarWidth has to be positive
                // here.
                TinyContainer.CurrentNumber = (System.Convert.ToInt32(DataArea.Width / (TinyContainer.BarWidth * 1.5))) - 1;
                TinyContainer.CurrentOffset = TinyContainer.KData.Count - TinyContainer.CurrentNumber - TinyContainer.CurrentIndex;
            }
            // A start at or beyond the end is moved back so the window finishes before the offset.
            // For example, 100 bars with offset 0 and count 20 give CurrentIndex 80.
            if (TinyContainer.CurrentIndex >= TinyContainer.KData.Count)
            {
                TinyContainer.CurrentIndex = TinyContainer.KData.Count - TinyContainer.CurrentOffset - TinyContainer.CurrentNumber;
            }
            // This is the final overrun test. If start, offset and count still exceed the bars,
            // the window restarts at 0 with the recomputed count and the offset absorbing what
            // remains. When the count alone exceeds the bars, that offset comes out negative, and
            // the next check takes care of it.
            if (TinyContainer.CurrentIndex + TinyContainer.CurrentOffset + TinyContainer.CurrentNumber > TinyContainer.KData.Count)
            {
                TinyContainer.CurrentIndex = 0;
                TinyContainer.CurrentNumber = (System.Convert.ToInt32(DataArea.Width / (TinyContainer.BarWidth * 1.5))) - 1;
                TinyContainer.CurrentOffset = TinyContainer.KData.Count - TinyContainer.CurrentNumber - TinyContainer.CurrentIndex;
            }
            // Clamped last, so after this call CurrentOffset is never negative. The sum test above
            // is not run again after this clamp.
            if (TinyContainer.CurrentOffset < 0)
            {
                TinyContainer.CurrentOffset = 0;
            }
        }

        /// <summary>
        /// A single forwarding step from DrawBackground to DrawDetail. Anything added here runs
        /// after the background fill and after the data check has passed.
        /// </summary>
        private void DrawCoordinatX(System.Drawing.Graphics graph)
        {
            DrawDetail(graph);
        }
    }
}
