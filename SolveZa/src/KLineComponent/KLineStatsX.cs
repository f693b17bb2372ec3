/*
 * Draws the hover label on the K-line chart's horizontal axis. DrawStatsX maps a bar index to a
 * date and time through SearchDate, and DrawDetail formats them, keeps the label inside the axis
 * area and paints it as a filled box with centred text. Minute and half-minute cycles show month,
 * day and time; other cycles show year, month, day and weekday. The parent control is expected to
 * be a KLineContainer with loaded KData.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SolveZa.Base;
using LorreNor;
using SolveZa.Service;

namespace SolveZa.KLineComponent
{
    class KLineStatsX : KLineBase
    {

        /// <summary>
        /// 调整*横坐标*当前数据可视区域的大小
        /// </summary>
        public override void SetChartRect()
        {
            CoordXArea = AdjustCoordXRect(ClientRectangle);
        }


        /// <summary>
        /// 搜索日期、时间
        /// </summary>
        private int SearchDate(int index,out int time)
        {
            // Returns the bar's date and puts its time into time; 0 for both means no bar was
            // found, and DrawDetail then draws nothing.
            try
            {
                time = 0;
                KLineContainer litc = (KLineContainer)(this.ParentControl);
                if (litc.KData == null)
                {
                    return 0;
                }

                if (index < 0)
                {
                    return 0;
                }


                // Past the end the last bar is used, so hovering to the right of the data still
                // shows the newest date.
                if (index >= litc.KData.Count)
                {
                    time = KlineAndTrendCommonTool.CombineKlineDataTime(litc.KData[litc.KData.Count - 1]);
                    return KlineAndTrendCommonTool.CombineKlineDataDate(litc.KData[litc.KData.Count - 1]);
                }
                else if (index < litc.CurrentIndex)
                {
                    // Indexes to the left of the visible window snap to its first bar,
                    // CurrentIndex.
                    time = KlineAndTrendCommonTool.CombineKlineDataTime(litc.KData[litc.CurrentIndex]);
                    return KlineAndTrendCommonTool.CombineKlineDataDate(litc.KData[litc.CurrentIndex]);
                }
                else
                {
                    time = KlineAndTrendCommonTool.CombineKlineDataTime(litc.KData[index]);
                    return KlineAndTrendCommonTool.CombineKlineDataDate(litc.KData[index]);

                }
            }
            catch (Exception)
            {
                // Any failure, including a parent of the wrong type, becomes the no-bar result.
                time = 0;
                return 0;
            }

        }

        /// <summary>
        ///画横坐标详情
        /// </summary>
        /// <param name="graph"></param>
        /// <param name="x"></param>
        /// <param name="index"></param>
        public void DrawStatsX(Graphics graph, float x, int index)
        {
            KLineContainer litc = (KLineContainer)(this.ParentControl);
            // No label is drawn without loaded bars.
            if (litc == null || litc.KData == null || litc.KData.Count == 0)
            {
                return;
            }
            int time;
            int date=SearchDate(index,out time);
            DrawDetail(graph, x,date,time);
        }

        /// <summary>
        /// 画出详情
        /// </summary>
        private void DrawDetail(Graphics graph, float x, int date, int time)
        {
            KLineContainer litc = (KLineContainer)ParentControl;
            Rectangle rect1 = litc.KlineCoordX.CorXButContainer.RightButtonList[0].PositionRect;
            // The label may not start over this button, so its width plus 2 px becomes the left
            // limit.
            int rightButWidth = rect1.Width + 2; //缩小/放大按钮宽度
            string text = "";
            #region 判断x轴类型
            if (ParentControl is SolveZa.KLineComponent.KLineContainer)
            {
                // Half-minute and 1, 5, 15, 30 and 60 minute cycles get a time in the label.
                if ((ParentControl as SolveZa.KLineComponent.KLineContainer).KLineCycle == KLineCycle.HalfMinute
                    || (ParentControl as SolveZa.KLineComponent.KLineContainer).KLineCycle == KLineCycle.CycleMint1
                    || (ParentControl as SolveZa.KLineComponent.KLineContainer).KLineCycle == KLineCycle.CycleMint5
                    || (ParentControl as SolveZa.KLineComponent.KLineContainer).KLineCycle == KLineCycle.CycleMint15
                    || (ParentControl as SolveZa.KLineComponent.KLineContainer).KLineCycle == KLineCycle.CycleMint30
                    || (ParentControl as SolveZa.KLineComponent.KLineContainer).KLineCycle == KLineCycle.CycleMint60)
                {
                    // Both parts must be non-zero; a time of 0 is the same value SearchDate
                    // returns for no bar.
                    if (date != 0 && time != 0)
                    {
                        string month = MonthConvert(date);
                        string day = DayConvert(date);

                        // The hour is not padded but the minutes are: time 93500 gives 93500 /
                        // 10000 = 9 and (93500 % 10000) / 100 = 35, ending the label in ,9:35.
                        text = month + "/" + day + "," + (time / 10000) + ":" + ((time % 10000) / 100).ToString("D2");
                    }
                }
                else if (date != 0)
                {
                    string year = YearConvert(date);
                    string month = MonthConvert(date);
                    string day = DayConvert(date);

                    // The year, month and day strings are parsed back into numbers for CalWeek,
                    // which supplies the weekday part.
                    text = year + "/" + month + "/" + day + "/" + CalWeek(Convert.ToInt16(year), Convert.ToInt16(month), Convert.ToInt16(day));
                }
            }
            else if (date != 0)
            {
                string year = YearConvert(date);
                string month = MonthConvert(date);
                string day = DayConvert(date);

                text = year + "/" + month + "/" + day + "/" + CalWeek(Convert.ToInt16(year), Convert.ToInt16(month), Convert.ToInt16(day));
            }
            #endregion

            // No label when the date is missing, or the time for an intraday cycle.
            if (string.IsNullOrEmpty(text))
            {
                return;
            }

            // The label width is the measured text plus 5 px of padding.
            int width = Convert.ToInt32(graph.MeasureString(text, QuoteFontManager.CurrentQuoteFont.FontArial9).Width) + 5;
            // Keeps the label inside the axis: it never starts over the buttons, and a label that
            // would pass the right edge is shifted left, so an axis from 0 to 500, a width of 120
            // and x 420 give x 380.
            if (x <= ClientRectangle.X + rightButWidth)
            {
                x = ClientRectangle.X + rightButWidth;
            }
            else if (x + width >= CoordXArea.X + CoordXArea.Width)
            {
                x = CoordXArea.X + CoordXArea.Width - width;
            }
            // The box spans the axis height less 3 px, starting 1 px below its top.
            Rectangle rect = new Rectangle((int)x, CoordXArea.Y + 1,
                                           width, CoordXArea.Height - 3);

            graph.FillRectangle(QuoteDrawService.BrushColorQuoteBorder, rect);
            graph.DrawString(text, QuoteFontManager.CurrentQuoteFont.FontArial9,
                             QuoteDrawService.BrushColorTitleContext, rect, QuoteDrawService.StringFormat_VCenter_HCenter);
        }


    }
}
