/*
 * Turns a field value into display text and picks the brush to draw it with, switching on the
 * FieldIndex of the column. Each call starts from value.ToString, or an empty string for null,
 * with the same-color brush, and each case replaces the text, the brush or both; fields without a
 * case keep those defaults. Date fields go through DateTimeFormat, which expands an 8-character
 * value into dashed form.
 */
using System;
using System.Drawing;
using LorreNor;

namespace SolveZa.Service
{
    internal class SimpleReportGridDrawTools
    {
        /// <summary>
        /// Fieldindex to string 通常表格
        /// </summary>
        public static string ConvertToString(FieldIndex fieldIndex, object value, out SolidBrush brush)
        {
            string resultValue = string.Empty;
            brush = QuoteDrawService.BrushColorSame;
            if (value != null)
            {
                resultValue = value.ToString();
            }

            switch (fieldIndex)
            {
                // Both date fields share DateTimeFormat, and the brush stays at the default.
                case FieldIndex.ShortDate: //108
                case FieldIndex.ShortDateTime://109
                    resultValue = DateTimeFormat(value);
                    break;
                case FieldIndex.UpDownRange: //302 涨跌幅
                case FieldIndex.UpDownAmount://304
                case FieldIndex.UpDownRange5Day://306
                case FieldIndex.UpDownRange20Day://307
                case FieldIndex.UpDownRange60Day://308
                case FieldIndex.CloseAveragePrice://309
                case FieldIndex.UpDownRangeYear://311
                    // These cases unbox value straight to float, so they need a boxed float, not
                    // null or another numeric type. The sign picks the brush: 1.234 prints as 1.23
                    // in the up color, -0.5 as -0.50 in the down color, 0 as 0.00 in the equal
                    // color.
                    float sortFieldValue = (float)value;
                    resultValue = sortFieldValue.ToString("F2");
                    if (sortFieldValue > 0)
                    {
                        brush = QuoteDrawService.BrushColorUp;
                    }
                    else if (sortFieldValue < 0)
                    {
                        brush = QuoteDrawService.BrushColorDown;
                    }
                    else
                    {
                        brush = QuoteDrawService.BrushColorEqual;
                    }
                    break;
                case FieldIndex.EMGrade://除权日
                    // Null is treated like 0 and prints as --. An 8-character value keeps only its
                    // last four characters as two pairs, so 12345678 becomes 56/78; any other
                    // length is shown unchanged.
                    string dateValue = value != null ? value.ToString() : "0";
                    if (dateValue == "0")
                    {
                        resultValue = "--";
                    }
                    else if (dateValue.Length == 8)
                    {
                        resultValue = string.Format("{0}/{1}", dateValue.Substring(4, 2), dateValue.Substring(6, 2));
                    }
                    else
                    {
                        resultValue = dateValue;
                    }
                    brush = QuoteDrawService.BrushColorEqual;
                    break;
                case FieldIndex.ChangeHandXrxd://533
                case FieldIndex.ChangeHand5Day://534
                case FieldIndex.ChangeHand10Day://535
                    if (value == null)
                    {
                        resultValue = "--";
                        break;
                    }
                    // Convert.ToSingle accepts any numeric type here. The value is divided by 100
                    // and then formatted with P2, which multiplies by 100 again: 350 gives 3.5,
                    // printed as 350.00 with the culture's percent sign.
                    float sortChangeHandValue = Convert.ToSingle(value) / 100f;
                    resultValue = sortChangeHandValue.ToString("P2");
                    break;
                case FieldIndex.MineCode:
                    // Code, name and Vr call ToString on value with no null check, so these fields
                    // need a non-null value; each picks its own brush.
                    resultValue = value.ToString();
                    brush = QuoteDrawService.BrushColorCode;
                    break;
                case FieldIndex.CnName: //名称
                    resultValue = value.ToString();
                    brush = QuoteDrawService.BrushColorName;
                    break;
                case FieldIndex.Vr:
                    resultValue = value.ToString();
                    brush = QuoteDrawService.BrushColorEqual;
                    break;
                case FieldIndex.EmRating:
                    // value must unbox to EmratingValue; a rating not listed keeps the ToString
                    // text set at the start, and every rating gets the equal color.
                    EmratingValue rateValue = (EmratingValue)value;
                    switch (rateValue)
                    {
                        case EmratingValue.MRatingSell:
                            resultValue = "卖出";
                            break;
                        case EmratingValue.MRatingReduce:
                            resultValue = "减持";
                            break;
                        case EmratingValue.MRatingAvoid:
                            resultValue = "回避";
                            break;
                        case EmratingValue.MRatingNeutral:
                            resultValue = "中性";
                            break;
                        case EmratingValue.MRatingHolding:
                            resultValue = "持有";
                            break;
                        case EmratingValue.MRatingBuy:
                            resultValue = "增持";
                            break;
                        case EmratingValue.MRatingStrongBuy: 
                            resultValue = "买入";
                            break;
                        default:
                            break;
                    }
                    brush = QuoteDrawService.BrushColorEqual;
                    break;

                case FieldIndex.DateFrequency:
                    // Unboxed as DateFrequency; an unlisted value keeps its ToString text, and the
                    // brush is left at the default same color.
                    DateFrequency EMdateFreValue = (DateFrequency)value;
                    switch (EMdateFreValue)
                    {
                        case DateFrequency.INVALID:
                            resultValue = "未知";
                            break;
                        case DateFrequency.DAILY:
                            resultValue = "日";
                            break;
                        case DateFrequency.WEEKLY:
                            resultValue = "周";
                            break;
                        case DateFrequency.XUANBAO:
                            resultValue = "旬";
                            break;
                        case DateFrequency.BANYUE:
                            resultValue = "半月";
                            break;
                        case DateFrequency.MONTHLY:
                            resultValue = "月";
                            break;
                        case DateFrequency.SEASONAL:
                            resultValue = "季";
                            break;
                        case DateFrequency.HALFYEAR:
                            resultValue = "半年";
                            break;
                        case DateFrequency.YEAR:
                            resultValue = "年";
                            break;
                        case DateFrequency.UNUSUAL:
                            resultValue = "不定期";
                            break;
                    }
                    break;
            }

            return resultValue;
        }

        /// <summary>
        /// 通用 时间类型数据格式化
        /// </summary>
        private static string DateTimeFormat(object value)
        {
            string resultValue = null;
            // Null becomes 0, so it prints as --.
            var sourceValue = value == null ? "0" : value.ToString();
            if (sourceValue == "0")
            {
                resultValue = "--";
            }
            else if (sourceValue.Length == 8)
            {
                // The value is split 4-2-2, so 12345678 becomes 1234-56-78; any other non-zero
                // text is returned unchanged.
                resultValue = string.Format("{0}-{1}-{2}", sourceValue.Substring(0, 4), sourceValue.Substring(4, 2),
                    sourceValue.Substring(6, 2));
            }
            else
            {
                resultValue = sourceValue;
            }
            return resultValue;
        }
    }
}
