/*
 * Draws a draggable detail panel for one K-line bar. SearchData picks the bar to show from
 * ParentContainer's data and indexes, together with the bar before it. DrawDetial then lays out
 * one header row, then a label row and a value row for each entry in the parent KlineLabelForm's
 * _titleList. The panel's width, row height and title list all come from that form. Price-type
 * values are coloured by comparing them with the previous close. When no bar can be found,
 * DrawEmpty draws the same frame with dashes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using LorreNor;
using SolveZa.Base;

namespace SolveZa.KLineComponent
{
    public class KLineStatistics : QuoteControlBase
    {
        /// <summary>
        /// A two-slot array reused on every search: slot 0 holds the previous bar, or null when
        /// there is none, and slot 1 holds the bar to show. Callers get this same instance each
        /// time, so its contents change on the next search.
        /// </summary>
        private LorreNor.OneKLineDataRec[] resultSearch = new LorreNor.OneKLineDataRec[2];
        /// <summary>
        /// Supplies KData, CurrentIndex, CurrentKeyIndex, PriceFormat, Market, KLineCycle and Code.
        /// While it is null nothing is searched or drawn.
        /// </summary>
        public KLineContainer ParentContainer;
        /// <summary>
        /// Returns null when there is no container, no data, or a negative CurrentIndex. A single
        /// bar is returned with no previous bar. A key index past the end of the data falls back to
        /// the last two bars. For example, with 5 bars and CurrentKeyIndex 7, the result is bars 3
        /// and 4.
        /// </summary>
        private LorreNor.OneKLineDataRec[] SearchData()
        {
            if (this.ParentContainer == null)
                return null;
            List<LorreNor.OneKLineDataRec> kData = this.ParentContainer.KData;
            if (kData == null || kData.Count <= 0 || this.ParentContainer.CurrentIndex < 0)
                return null;
            if(kData.Count == 1)
            {
                resultSearch[0] = null;
                resultSearch[1] = kData[0];
                return resultSearch;
            }

            if (this.ParentContainer.CurrentKeyIndex >= kData.Count)     //如果正处于弹出菜单情况下 kData越界了
            {
                resultSearch[0] = kData[kData.Count - 2];
                resultSearch[1] = kData[kData.Count - 1];
                return resultSearch;
            }
            // A key index below CurrentIndex, negative ones included (CurrentIndex is at least 0
            // here), shows the bar at CurrentIndex. The previous slot stays empty only when
            // CurrentIndex is 0.
            if (this.ParentContainer.CurrentKeyIndex < this.ParentContainer.CurrentIndex)
            {
                if (this.ParentContainer.CurrentIndex - 1 >= 0)
                {
                    resultSearch[0] = kData[ParentContainer.CurrentIndex - 1];
                    resultSearch[1] = kData[ParentContainer.CurrentIndex];
                    return resultSearch;
                }
                else
                {
                    resultSearch[0] = null;
                    resultSearch[1] = kData[ParentContainer.CurrentIndex];
                    return resultSearch;
                }
            }

            // Otherwise the bar at CurrentKeyIndex is shown, and index 0 has no previous bar.
            if (this.ParentContainer.CurrentKeyIndex == 0)
            {
                resultSearch[0] = null;
                resultSearch[1] = kData[ParentContainer.CurrentKeyIndex];
                return resultSearch;
            }

            resultSearch[0] = kData[ParentContainer.CurrentKeyIndex - 1];
            resultSearch[1] = kData[ParentContainer.CurrentKeyIndex];
            return resultSearch;
        }

        public override void DrawBackground(System.Drawing.Graphics graphics)
        {
            base.DrawBackground(graphics);
            DrawDetial(graphics, SearchData());
        }

        /// <summary>
        /// Nothing is drawn without a container or a label form. A null search result draws the
        /// empty panel instead.
        /// </summary>
        private void DrawDetial(Graphics graph, LorreNor.OneKLineDataRec[] data)
        {
            KlineLabelForm lab = (KlineLabelForm)this.ParentControl.Parent;
            if (this.ParentContainer == null || lab == null)
                return;

            if (data == null)
            {
                DrawEmpty(graph, lab);
                return;
            }
            LorreNor.OneKLineDataRec last = data[0];
            LorreNor.OneKLineDataRec temp = data[1];
            float to = temp.Open;
            float tc = temp.Close;
            float th = temp.High;
            float tl = temp.Low;
            float lc = 0f;

            // Without a previous bar the bar's own open serves as the reference close. The change
            // and every percentage below are then measured against that open.
            if (last == null)
                lc = temp.Open;
            else
                lc = last.Close; //k线的收盘价 

            // For example, a previous close of 10.00 and a close of 10.50 give a change of 0.50
            // and an UpPercent of 5.00%.
            float ld = tc - lc; //涨跌 (k线的收盘价和上一条K线的收盘价之差)

            System.Drawing.Font labelFont = QuoteFontManager.CurrentQuoteFont.Font8;

            // The height is one header row, two rows per title, and one further row, which the
            // DateField title's month/day line uses.
            graph.FillRectangle(QuoteDrawService.BrushColorLabelBG, this.ClientRectangle.X, this.ClientRectangle.Y,  lab._labelWidth, lab._rowHeight * (lab._titleList.Count * 2 + 2));
  
            graph.DrawRectangle(QuoteDrawService.PenColorCode, this.ClientRectangle.X, this.ClientRectangle.Y, lab._labelWidth, lab._rowHeight * (lab._titleList.Count * 2 + 2));
            

            // The row counter starts at 1 because row 0 holds the drag marker.
            int c = 1;
            {
                Rectangle mr = this.ClientRectangle;
                Rectangle rect = new Rectangle(mr.X, this.ClientRectangle.Y, lab._labelWidth, lab._rowHeight);
                //这个标记用来告知用户可以拖动时间详情页
                graph.DrawString("[可拖动]", labelFont, QuoteDrawService.BrushColorTopBannerMenuOn, rect, QuoteDrawService.StringFormat_VCenter_HCenter);

                foreach (KeyValuePair<String, FieldIndex> title in lab._titleList)
                {
                    StringBuilder time = new StringBuilder();
                    StringBuilder yearMonthDay = new StringBuilder();
                    Color color = this.GetColor(title.Value, 0, 0);

                    if (title.Value == LorreNor.FieldIndex.DateField) //时间  
                    {
                        // The year goes on the value row, and month/day fills a third row drawn
                        // after it.
                        time.Append(temp.Year);
                        yearMonthDay.Append(temp.Month + "/" + temp.Day);
                    }
                    else if (title.Value == LorreNor.FieldIndex.TimeField)
                    {
                        // A combined time of 0 shows dashes. Otherwise minutes are padded to two
                        // digits, so hour 9, minute 5 shows as 9:05.
                        if (SolveZa.Service.KlineAndTrendCommonTool.CombineKlineDataTime(temp) == 0)
                            time.Append("--:--");
                        else
                            time.Append(temp.Hour + ":" + temp.Minute.ToString("D2"));
                    }
                    else if (title.Value == LorreNor.FieldIndex.KLineOpen) //开 
                    {
                        time.Append(to.ToString(ParentContainer.PriceFormat));
                        color = this.GetColor(title.Value, to, lc);
                    }
                    else if (title.Value == LorreNor.FieldIndex.KLineHigh) //高
                    {
                        time.Append(th.ToString(ParentContainer.PriceFormat));
                        color = this.GetColor(title.Value, th, lc);
                    }
                    else if (title.Value == LorreNor.FieldIndex.KLineLow) //低
                    {
                        time.Append(tl.ToString(ParentContainer.PriceFormat));
                        color = this.GetColor(title.Value, tl, lc);
                    }
                    else if (title.Value == LorreNor.FieldIndex.KLineClose) //收
                    {
                        time.Append(tc.ToString(ParentContainer.PriceFormat));
                        // Only the title with this exact key gets a percent sign after the close.
                        if (title.Key == "7日年化收益率")
                            time.Append("%");
                        color = this.GetColor(title.Value, tc, lc);
                    }
                    else if (title.Value == LorreNor.FieldIndex.UpDown)  //涨跌
                    {
                        float cv = ld;
                        // Under this key the change is multiplied by 100, so a change of 0.05
                        // shows as 5 in PriceFormat.
                        if (title.Key == "涨跌BP")
                            cv = ld*100;

                        time.Append(cv.ToString(ParentContainer.PriceFormat));
                        // Both change fields are coloured by the close against the reference
                        // close, not by their own sign value.
                        color = this.GetColor(title.Value, tc, lc);
                    }
                    else if (title.Value == LorreNor.FieldIndex.UpPercent) //涨跌幅
                    {
                        time.Append((ld / lc * 100).ToString("F2") + "%");
                        color = this.GetColor(title.Value, tc, lc);
                    }
                    else if (title.Value == LorreNor.FieldIndex.KLineVolume) //成交量
                    {
                        time.Append(NumberConvert(SolveZa.Service.DrawTools.ConvertVolForKlineHand(temp.Volume, ParentContainer.Market, ParentContainer.KLineCycle)));
                    }
                    else if (title.Value == LorreNor.FieldIndex.Amount) //成交额
                    {
                        time.Append(NumberConvert(temp.Amount));//成交金额
                    }
                    else if (title.Value == LorreNor.FieldIndex.Wave) //波动幅    
                    {
                        // The high-low range as a percentage of the reference close. For example,
                        // high 10.8, low 10.1 and reference 10 give 7.00%.
                        time.Append(((th - tl) / lc * 100).ToString("F2") + "%");
                    }
                    else if (title.Value == LorreNor.FieldIndex.Turnover) //换手率
                    {
                        // Turnover stays "----" when the share count read from the data core is 0.
                        string ov = "----";

                        double tempValue = 0.0;
                        // Market types in BMarketType divide by CurrentShare, and all others by
                        // FreeShare. Either way the converted volume is times 100 over that count,
                        // so a converted volume of 2,000,000 on 100,000,000 shares gives 2.00%.
                        if (LorreNor.SecurityAttribute.BMarketType.Contains(ParentContainer.Market))  //债券
                        {
                            tempValue = DalsaVexDataCore.DataCenterCore.CreateInstance().GetFieldDataDouble((ParentContainer.Code), LorreNor.FieldIndex.CurrentShare);
                            if (!tempValue.Equals(0))
                            {
                                double v1 = SolveZa.Service.DrawTools.ConvertVolForKlineStock(temp.Volume, ParentContainer.Market,
                                            ParentContainer.KLineCycle) * 100f / tempValue;
                                ov = v1.ToString("F2") + "%";
                            }

                        }
                        else //股票
                        {
                            tempValue = DalsaVexDataCore.DataCenterCore.CreateInstance().GetFieldDataDouble((ParentContainer.Code), FieldIndex.FreeShare); 
                            if (!tempValue.Equals(0))
                            {
                                var v2 = SolveZa.Service.DrawTools.ConvertVolForKlineStock(temp.Volume, ParentContainer.Market, ParentContainer.KLineCycle) * 100f /
                                  tempValue;
                                ov = v2.ToString("F2") + "%";
                            }
                        }

                        time.Append(ov);
                        color = this.GetColor(title.Value, 0, 0);
                    }
                    else if (title.Value == FieldIndex.CurFutureBuy1)
                    {
                        time.Append("----");
                    }
                    else if (title.Value == FieldIndex.CurFutureSell1)
                    {
                        time.Append("----");
                    }
                    else if (title.Value == FieldIndex.Positions)
                    {
                        time.Append("----");
                    }
                    // Each title takes a label row, then a value row, and a third month/day row
                    // only when yearMonthDay was filled. That is why c advances two or three times
                    // per title.
                    Rectangle ml = this.ClientRectangle;
                    Rectangle labelRect = new Rectangle(ml.X, this.ClientRectangle.Y + c * lab._rowHeight, lab._labelWidth, lab._rowHeight);
                    graph.DrawString(title.Key, labelFont, QuoteDrawService.BrushColorCode, labelRect, QuoteDrawService.StringFormat_VCenter_HLeft);
                    c++;
                    {
                        Rectangle ll = this.ClientRectangle;
                        Rectangle rect2 = new Rectangle(ll.X, this.ClientRectangle.Y + c * lab._rowHeight, lab._labelWidth, lab._rowHeight);
                        SolveZa.Service.DrawTools.DrawNumber(graph, time.ToString(), color, rect2, QuoteDrawService.StringFormat_VCenter_HRight);
                        c++;
                        if (!string.IsNullOrEmpty(yearMonthDay.ToString()))
                        {
                            Rectangle ln = this.ClientRectangle;
                            Rectangle rect3 = new Rectangle(ln.X, this.ClientRectangle.Y + c * lab._rowHeight, lab._labelWidth, lab._rowHeight);
                            SolveZa.Service.DrawTools.DrawNumber(graph, yearMonthDay.ToString(), color, rect3, QuoteDrawService.StringFormat_VCenter_HRight);
                            c++;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Uses the same frame and header as DrawDetial, but each title gets only a label row and a
        /// "----" value row, with no month/day row.
        /// </summary>
        private void DrawEmpty(Graphics graph, KlineLabelForm parentForm)
        {
            System.Drawing.Font labelFont = QuoteFontManager.CurrentQuoteFont.Font8;

            graph.FillRectangle(QuoteDrawService.BrushColorLabelBG, this.ClientRectangle.X, this.ClientRectangle.Y, parentForm._labelWidth, parentForm._rowHeight * (parentForm._titleList.Count * 2 + 2));
            graph.DrawRectangle(QuoteDrawService.PenColorCode, this.ClientRectangle.X, this.ClientRectangle.Y, parentForm._labelWidth, parentForm._rowHeight * (parentForm._titleList.Count * 2 + 2));

            int line = 1;
            {
                Rectangle mr = this.ClientRectangle;
                Rectangle rect = new Rectangle(mr.X, this.ClientRectangle.Y, parentForm._labelWidth, parentForm._rowHeight);
                //这个标记用来告知用户可以拖动时间详情页
                graph.DrawString("[可拖动]", labelFont, QuoteDrawService.BrushColorTopBannerMenuOn, rect, QuoteDrawService.StringFormat_VCenter_HCenter);

                foreach (KeyValuePair<String, FieldIndex> title in parentForm._titleList)
                {
                    Rectangle mt = this.ClientRectangle;
                    Rectangle labelRect = new Rectangle(mt.X, this.ClientRectangle.Y + line * parentForm._rowHeight, parentForm._labelWidth, parentForm._rowHeight);
                    graph.DrawString(title.Key, labelFont, QuoteDrawService.BrushColorCode, labelRect, QuoteDrawService.StringFormat_VCenter_HLeft);
                    line++;

                    Rectangle mx = this.ClientRectangle;
                    Rectangle rect2 = new Rectangle(mx.X, this.ClientRectangle.Y + line * parentForm._rowHeight, parentForm._labelWidth, parentForm._rowHeight);
                    SolveZa.Service.DrawTools.DrawNumber(graph, "----", QuoteDrawService.BrushColorCode.Color, rect2, QuoteDrawService.StringFormat_VCenter_HRight);
                    line++;
                }
            }
        }

        /// <summary>
        /// The six price and change fields get the up colour when the value is above lastClose, the
        /// down colour when below, and the theme's code colour when equal. Amount always gets
        /// ColorDownKline, and every other field gets the code colour.
        /// </summary>
        private Color GetColor(FieldIndex field, float tempValue, float lastClose)
        {
            Color color = ColorThemeManager.CurrentColorTheme.ColorCode;

            switch (field)
            {
                case LorreNor.FieldIndex.UpPercent:
                case LorreNor.FieldIndex.UpDown:
                case LorreNor.FieldIndex.KLineClose:
                case LorreNor.FieldIndex.KLineOpen:
                case LorreNor.FieldIndex.KLineHigh:
                case LorreNor.FieldIndex.KLineLow:

                    if (tempValue > lastClose)
                        color = ColorThemeManager.CurrentColorTheme.ColorUp;

                    if (tempValue < lastClose)
                        color = ColorThemeManager.CurrentColorTheme.ColorDown;

                    break;

                case LorreNor.FieldIndex.Amount:
                    color = ColorThemeManager.CurrentColorTheme.ColorDownKline;
                    break;
            }
            return color;
        }

        /// <summary>
        /// Reads a packed integer as groups of digits. For 123456 this gives "12", and MonthConvert
        /// and DayConvert give "34" and "56".
        /// </summary>
        private string YearConvert(int date)
        {
            return (date / 10000).ToString();
        }

        private string MonthConvert(int date)
        {
            return ((int)(date % 10000.0 / 100)).ToString("D2");
        }

        /// <summary>
        /// Scales by 亿 (1E+08) or 万 (1E+04) by magnitude, with negatives treated the same way.
        /// 2.5E+10 gives "250亿", 1.5E+08 gives "1.50亿", 2,345,678 gives "235万", 12,340 gives
        /// "1.23万", 0 gives "0.00", and 987.6 gives "988".
        /// </summary>
        private string NumberConvert(double value)
        {
            string result;
            double num = System.Convert.ToDouble(value);
            if (num >= 1E+10 || num <= -1E+10)
            {
                result = string.Format("{0:F0}亿", num / 1E+08);
            }
            else
            {
                if (num >= 1E+08 || num <= -1E+08)
                {
                    result = string.Format("{0:F2}亿", num / 1E+08);
                }
                else
                {
                    if (num >= 1000000.0 || num <= -1000000.0)
                    {
                        result = string.Format("{0:F0}万", num / 10000.0);
                    }
                    else
                    {
                        if (num >= 10000.0 || num <= -10000.0)
                        {
                            result = string.Format("{0:F2}万", num / 10000.0);
                        }
                        else
                        {
                            if (num.Equals(0))
                            {
                                result = "0.00";
                            }
                            else
                            {
                                result = num.ToString("F0");
                            }
                        }
                    }
                }
            }
            return result;
        }

        private string DayConvert(int date)
        {
            return ((date % 10000) % 100).ToString("D2");
        }

        /// <summary>
        /// Clearing the container first makes any later draw return before touching data.
        /// </summary>
        public override void Dispose()
        {
            ParentContainer = null;
            base.Dispose();
        }

    }
}
