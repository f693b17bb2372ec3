/*
 * Draws a fixed-layout data box for one minute of a trend chart: a header row, then a name row and
 * a right-aligned value row for each entry in the parent form's title list. DrawBackground picks
 * the minute record from the container's current-day data (regular minutes or call-auction
 * pre-minutes) or from a past day found by trade date. It adds up the cumulative amount through
 * CalculateVolumeAmount, formats each field, and colors price-related values through GetColor
 * against the previous close. When no usable data exists, DrawEmpty draws the same layout with
 * every value shown as "----". Layout comes from the form that is ParentControl's parent, and data
 * comes from ParentContainer.
 */
namespace SolveZa.TrendWidgetsUpdate
{
    using LorreNor;
    using SolveZa.Base;
    using SolveZa.Service;
    using DalsaVexDataCore;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Text;

    public class TrendLabel : QuoteControlBase
    {
        /// <summary>
        /// Source of chart data, cursor position and formats. Dispose sets it to null, and after
        /// that DrawBackground paints only the base background.
        /// </summary>
        public TrendContainer ParentContainer;

        public override void DrawBackground(Graphics graphics)
        {
            base.DrawBackground(graphics);
            // The form supplies _rowHeight and _titleList, which set the whole layout; the cast
            // requires ParentControl.Parent to be a TrendLabelForm.
            TrendLabelForm parent = (TrendLabelForm) base.ParentControl.Parent;
            if ((this.ParentContainer == null) || (parent == null))
            {
                return;
            }
            // Box height is one header row plus two rows per title: with 8 titles and a 20 px row
            // height that is 20 × 17 = 340 px. Width comes from the container's PreXWidth, not
            // from this control's width.
            graphics.FillRectangle(QuoteDrawService.BrushColorLabelBG, (float) base.ClientRectangle.X, (float) base.ClientRectangle.Y, (float) parent.ParentContainer.PreXWidth, (float) ((int) ((double) parent._rowHeight * ((parent._titleList.Count * 2) + 1))));
            graphics.DrawRectangle(QuoteDrawService.PenColorCode, (float) base.ClientRectangle.X, (float) base.ClientRectangle.Y, (float) parent.ParentContainer.PreXWidth, (float) ((int) ((double) parent._rowHeight * ((parent._titleList.Count * 2) + 1))));
            int num = 0;
            // Time at the cursor's X position, read later as hours = num / 10000 and minutes =
            // (num % 10000) / 100, so 93500 shows as 09:35.
            num = this.ParentContainer.ChartPrice.GetTimeValue(true, this.ParentContainer.PositionX);
            float tempCallAuction = this.ParentContainer.TempCallAuction;
            int num4;
            OneMinuteDataRec[] recArray;
            OneMinuteDataRec rec;
            double d = 0.0;
            long num5 = 0L;
            OneDayTrendDataRec rec2;
            // A CurrentDayIndex of -1 selects the current day; any other value picks a past day.
            if (this.ParentContainer.CurrentDayIndex == -1)
            {
                if (this.ParentContainer.ChartPrice.DataCurrentDay == null)
                {
                    this.DrawEmpty(graphics, parent);
                    return;
                }
                // A zero TempCallAuction means there is no call-auction segment, so CurrentIndex
                // points straight into the regular minute records.
                if (tempCallAuction.Equals((float) 0f))
                {
                    rec = this.ParentContainer.ChartPrice.DataCurrentDay.MintDatas[this.ParentContainer.CurrentIndex];
                    recArray = this.ParentContainer.ChartPrice.DataCurrentDay.MintDatas;
                    num4 = this.ParentContainer.CurrentIndex;
                    this.CalculateVolumeAmount(recArray, num4, ref d, ref num5);
                }
                else if (this.ParentContainer.CurrentIndex < this.ParentContainer.ChartPrice.DataCurrentDay.PreMintDatas.Length)
                {
                    // While the cursor is still inside the pre-minute records, those records are
                    // used and only they are summed.
                    rec = this.ParentContainer.ChartPrice.DataCurrentDay.PreMintDatas[this.ParentContainer.CurrentIndex];
                    recArray = this.ParentContainer.ChartPrice.DataCurrentDay.PreMintDatas;
                    num4 = this.ParentContainer.CurrentIndex;
                    this.CalculateVolumeAmount(recArray, num4, ref d, ref num5);
                }
                else
                {
                    // Past the call-auction points, CurrentIndex is shifted back by
                    // LastPointIndexCallAuction + 1: with LastPointIndexCallAuction 9 and
                    // CurrentIndex 12 the record is MintDatas[2].
                    rec = this.ParentContainer.ChartPrice.DataCurrentDay.MintDatas[(this.ParentContainer.CurrentIndex - this.ParentContainer.ChartPrice.LastPointIndexCallAuction) - 1];
                    recArray = this.ParentContainer.ChartPrice.DataCurrentDay.MintDatas;
                    num4 = (this.ParentContainer.CurrentIndex - this.ParentContainer.ChartPrice.LastPointIndexCallAuction) - 1;
                    // The totals first take in every pre-minute record and then the regular
                    // minutes up to num4, because CalculateVolumeAmount adds into d and num5
                    // without resetting them.
                    this.CalculateVolumeAmount(this.ParentContainer.ChartPrice.DataCurrentDay.PreMintDatas, this.ParentContainer.ChartPrice.DataCurrentDay.PreMintDatas.Length - 1, ref d, ref num5);
                    this.CalculateVolumeAmount(recArray, num4, ref d, ref num5);
                }
            }
            else
            {
                // With no historical trade dates for the code, no past day can be found.
                if ((DataCenterCore.CreateInstance().GetHisTradeDate(this.ParentContainer.Code) == null) || (DataCenterCore.CreateInstance().GetHisTradeDate(this.ParentContainer.Code).Count <= 0))
                {
                    this.DrawEmpty(graphics, parent);
                    return;
                }
                // The trade date at position CurrentDayIndex + 1 in the history list is the key
                // into DataPastDayDic; a day whose data is not loaded shows the empty layout.
                if (this.ParentContainer.ChartPrice.DataPastDayDic.TryGetValue(DataCenterCore.CreateInstance().GetHisTradeDate(this.ParentContainer.Code)[this.ParentContainer.CurrentDayIndex + 1], out rec2))
                {
                    rec = rec2.MintDatas[this.ParentContainer.CurrentIndex];
                    recArray = rec2.MintDatas;
                    num4 = this.ParentContainer.CurrentIndex;
                    this.CalculateVolumeAmount(recArray, num4, ref d, ref num5);
                }
                else
                {
                    this.DrawEmpty(graphics, parent);
                    return;
                }
            }
            Font font2 = QuoteFontManager.CurrentQuoteFont.Font8;
            float num2 = this.ParentContainer.ChartPrice.GetPrice(rec.Price, this.ParentContainer.ChartPrice.DataCurrentDay, num4);
            // Falls back to the previous close when the day has no high, low or record price, or
            // when GetPrice returns zero, so an untraded minute shows an unchanged price instead
            // of 0.
            if ((this.ParentContainer.ChartPrice.DataCurrentDay.High.Equals((float) 0f) && this.ParentContainer.ChartPrice.DataCurrentDay.Low.Equals((float) 0f) && rec.Price.Equals((float) 0f)) || num2.Equals((float) 0f))
            {
                num2 = this.ParentContainer.ChartPrice.DataCurrentDay.PreClose;
            }
            // The reference close comes from the current day's data in both the current-day and
            // past-day branches.
            float preClose = this.ParentContainer.ChartPrice.DataCurrentDay.PreClose;
            // Row counter; row 0 holds the header, so the first title name goes on row 1.
            int num3 = 1;
            Rectangle rect = base.ClientRectangle;
            Rectangle rectangle = new Rectangle(rect.X, base.ClientRectangle.Y, base.ClientRectangle.Width, parent._rowHeight);
            graphics.DrawString("[可拖动]", font2, QuoteDrawService.BrushColorTopBannerMenuOn, rectangle, QuoteDrawService.StringFormat_VCenter_HCenter);
            foreach (KeyValuePair<string, FieldIndex> pair in parent._titleList)
            {
                long num11;
                string str3;
                double num12;
                Rectangle rectangle3;
                Color brushColorCode = QuoteDrawService.BrushColorCode.Color;
                StringBuilder builder = new StringBuilder();
                if (pair.Value == FieldIndex.E_RCV_OffsetTime)
                {
                    builder.Append((num / 10000).ToString("00") + ":" + ((num % 10000) / 100).ToString("00"));
                    brushColorCode = this.GetColor(pair.Value, 0f, 0f);
                }
                else if (pair.Value == FieldIndex.E_RCV_Price)
                {
                    builder.Append(num2.ToString(this.ParentContainer.PriceFormat));
                    brushColorCode = this.GetColor(pair.Value, num2, preClose);
                }
                else if (pair.Value == FieldIndex.E_RCV_Increase)
                {
                    if (num2 < preClose)
                    {
                        // Change is shown as an arrow plus the absolute difference: a previous
                        // close of 10.00 and a price of 9.50 give ▼0.50 with a two-decimal format.
                        builder.Append("▼" + (preClose - num2).ToString(this.ParentContainer.PriceFormat));
                    }
                    else if (num2 > preClose)
                    {
                        builder.Append("▲" + (num2 - preClose).ToString(this.ParentContainer.PriceFormat));
                    }
                    else
                    {
                        // An unchanged price always shows 0.00, whatever PriceFormat is.
                        builder.Append("0.00");
                    }
                    brushColorCode = this.GetColor(pair.Value, num2, preClose);
                }
                else if (pair.Value == FieldIndex.E_RCV_ShockRam)
                {
                    if (num2 < preClose)
                    {
                        // Percent change against the previous close, to two decimals: going from
                        // 10.00 to 9.50 gives (0.50 × 100) / 10.00 = -5.00%.
                        builder.Append("-" + (((preClose - num2) * 100f) / preClose).ToString("F2") + "%");
                    }
                    else if (num2 > preClose)
                    {
                        builder.Append("+" + (((num2 - preClose) * 100f) / preClose).ToString("F2") + "%");
                    }
                    else
                    {
                        builder.Append("0.00%");
                    }
                    brushColorCode = this.GetColor(pair.Value, num2, preClose);
                }
                else if (pair.Value == FieldIndex.E_RCV_AverPrice)
                {
                    float averPrice = this.ParentContainer.ChartPrice.GetAverPrice(rec.AverPrice, this.ParentContainer.ChartPrice.DataCurrentDay, num4);
                    builder.Append(averPrice.ToString(this.ParentContainer.PriceFormat));
                    brushColorCode = this.GetColor(pair.Value, averPrice, preClose);
                }
                else if (pair.Value == FieldIndex.E_RCV_Amount)
                {
                    // Shows only this minute's volume, converted for the market through
                    // ConvertVolForTrendHand and then shortened by NumberConvert.
                    num11 = DrawTools.ConvertVolForTrendHand(rec.Volume, this.ParentContainer.Market);
                    builder.Append(this.ParentContainer.ChartPrice.NumberConvert(num11));
                    brushColorCode = this.GetColor(pair.Value, 0f, 0f);
                }
                else if (pair.Value == FieldIndex.E_RCV_AmountValue)
                {
                    // The cumulative money amount is shown under the AmountValue title, while the
                    // Amount title shows only this minute's volume.
                    builder.Append(this.ParentContainer.ChartPrice.NumberConvert((long) d));
                    brushColorCode = this.GetColor(pair.Value, 0f, 0f);
                }
                else if (pair.Value == FieldIndex.E_RCV_TurnOverRatio)
                {
                    str3 = "----";
                    num12 = DataCenterCore.CreateInstance().GetFieldDataDouble(this.ParentContainer.Code, FieldIndex.E_RCV_LiquidityShare);
                    if (!num12.Equals((double) 0.0))
                    {
                        // Turnover is this minute's Volume against the liquid share count, to
                        // three decimals. When the share count is zero, the field stays "----"
                        // instead of dividing by zero.
                        str3 = ((rec.Volume * 100.0) / num12).ToString("F3") + "%";
                    }
                    builder.Append(str3);
                    brushColorCode = this.GetColor(pair.Value, 0f, 0f);
                }
                else if ((pair.Value == FieldIndex.E_RCV_CommittedBuyOrder) || (pair.Value == FieldIndex.E_RCV_CommittedSellOrder))
                {
                    // These two fields always show the placeholder; no order data is read for
                    // them.
                    builder.Append("----");
                    brushColorCode = this.GetColor(pair.Value, 0f, 0f);
                }
                // A title that matches no branch above still gets both rows, with an empty value
                // string in the default color.
                Rectangle clientRectangle = base.ClientRectangle;
                Rectangle rectangle2 = new Rectangle(clientRectangle.X, base.ClientRectangle.Y + (num3 * parent._rowHeight), base.ClientRectangle.Width, parent._rowHeight);
                // The name is left-aligned on one row and the value right-aligned on the next;
                // num3 advances twice per title, matching the height of the background box.
                graphics.DrawString(pair.Key, font2, QuoteDrawService.BrushColorCode, rectangle2, QuoteDrawService.StringFormat_VCenter_HLeft);
                num3++;
                clientRectangle = base.ClientRectangle;
                rectangle3 = new Rectangle(clientRectangle.X, base.ClientRectangle.Y + (num3 * parent._rowHeight), base.ClientRectangle.Width, parent._rowHeight);
                DrawTools.DrawNumber(graphics, builder.ToString(), brushColorCode, rectangle3, QuoteDrawService.StringFormat_VCenter_HRight);
                num3++;
            }
        }

        /// <summary>
        /// Only the four price-like fields are colored by direction: the up color when value is
        /// above valuesecond, the down color when below, and the default otherwise. Every other
        /// field keeps the default color whatever its arguments are.
        /// </summary>
        private Color GetColor(FieldIndex field, float value, float valuesecond)
        {
            Color color = QuoteDrawService.BrushColorCode.Color;
            switch (field)
            {
                case FieldIndex.E_RCV_Price:
                case FieldIndex.E_RCV_Increase:
                case FieldIndex.E_RCV_ShockRam:
                case FieldIndex.E_RCV_AverPrice:
                    if (value > valuesecond)
                    {
                        color = QuoteDrawService.BrushColorUp.Color;
                    }
                    else if (value < valuesecond)
                    {
                        color = QuoteDrawService.BrushColorDown.Color;
                    }
                    else
                    {
                        color = QuoteDrawService.BrushColorCode.Color;
                    }
                    break;
            }
            return color;
        }

        public override void Dispose()
        {
            base.Dispose();
            // Clears the container reference after base disposal, so the label no longer holds on
            // to the container.
            this.ParentContainer = null;
        }

        /// <summary>
        /// Adds the Amount and the market-converted Volume of records 0 through index (inclusive)
        /// into the ref totals without resetting them, so calls can be chained across arrays. An
        /// index of -1 adds nothing, and index must be below tempData.Length.
        /// </summary>
        private void CalculateVolumeAmount(OneMinuteDataRec[] tempData, int index, ref double tAmount, ref long tVolume)
        {
            for (int i = 0; i <= index; i++)
            {
                tAmount += tempData[i].Amount;
                tVolume += DrawTools.ConvertVolForTrendHand(tempData[i].Volume, this.ParentContainer.Market);
            }
        }

        /// <summary>
        /// Mirrors DrawBackground's row layout, header included, but writes ---- for every value in
        /// the default color. It draws no background and relies on the box the caller has already
        /// filled.
        /// </summary>
        private void DrawEmpty(Graphics graphics, TrendLabelForm parentForm)
        {
            Font font2 = QuoteFontManager.CurrentQuoteFont.Font8;
            int num = 1;
            Rectangle clientRectangle = base.ClientRectangle;
            Rectangle rectangle = new Rectangle(clientRectangle.X, base.ClientRectangle.Y, base.ClientRectangle.Width, parentForm._rowHeight);
            graphics.DrawString("[可拖动]", font2, QuoteDrawService.BrushColorTopBannerMenuOn, rectangle, QuoteDrawService.StringFormat_VCenter_HCenter);
            foreach (KeyValuePair<string, FieldIndex> pair in parentForm._titleList)
            {
                Color brushColorCode = QuoteDrawService.BrushColorCode.Color;
                clientRectangle = base.ClientRectangle;
                Rectangle rectangle2 = new Rectangle(clientRectangle.X, base.ClientRectangle.Y + (num * parentForm._rowHeight), base.ClientRectangle.Width, parentForm._rowHeight);
                graphics.DrawString(pair.Key, font2, QuoteDrawService.BrushColorCode, rectangle2, QuoteDrawService.StringFormat_VCenter_HLeft);
                num++;
                clientRectangle = base.ClientRectangle;
                Rectangle rect = new Rectangle(clientRectangle.X, base.ClientRectangle.Y + (num * parentForm._rowHeight), base.ClientRectangle.Width, parentForm._rowHeight);
                DrawTools.DrawNumber(graphics, "----", brushColorCode, rect, QuoteDrawService.StringFormat_VCenter_HRight);
                num++;
            }
        }
    }
}
