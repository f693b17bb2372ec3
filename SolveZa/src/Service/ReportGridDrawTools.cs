/*
 * Turns report grid cell values into display text plus a brush, and into typed export values. Both
 * paths look up a per-market ReportColumnFormat from the stock code and the column's Format key.
 * They then run a format string through ConvertFormat, a small language of colon-separated codes.
 * Display colouring compares the value with zero or another field of the same code through
 * GenericCompare, picking the format's Gt, Eq or Lt colour name, which GetBrush maps to a shared
 * brush. Export text is parsed back into the column's export type by FormatObject.
 */
using System;
using LorreNor;
using System.Collections.Generic;
using DalsaVexDataCore;
using System.Drawing;

namespace SolveZa.Service
{
    class ReportGridDrawTools
    {
        /// <summary>
        /// Configuration and data-center instances fetched once when the type is first used and
        /// shared by every call.
        /// </summary>
        static ReportConfigMananger _Cfg = ReportConfigMananger.GetInstance();
        static DataCenterCore _Dc = DataCenterCore.CreateInstance();
        /// <summary>
        /// Returns the cell text and sets brush. The brush starts as BrushColorSame, and every path
        /// except column 9001 replaces it.
        /// </summary>
        public static string Format(int code, object value, GridColumn col, out SolidBrush brush)
        {
            string str = string.Empty;
            brush = QuoteDrawService.BrushColorSame;
            // Column 9001 shows a count indicator. The value is a dictionary of info lists, and
            // the combined count of its CompanyNews and LatestNotice entries maps to "1" for one,
            // "2" for more, and "-1" for none or a non-dictionary value.
            if ((int)col.BindIndex == 9001)
            {
                int combo = 0;
                Dictionary<InfoMineOrg, List<OneInfoMineOrgDataRec>> dic
                    = value as Dictionary<InfoMineOrg, List<OneInfoMineOrgDataRec>>;
                if (dic != null)
                {
                    if (dic.ContainsKey(InfoMineOrg.CompanyNews))
                    {
                        combo += dic[InfoMineOrg.CompanyNews].Count;
                    }
                    if (dic.ContainsKey(LorreNor.InfoMineOrg.LatestNotice))
                    {
                        combo += dic[InfoMineOrg.LatestNotice].Count;
                    }
                }
                if (combo == 1)
                {
                    str = "1";
                }
                else if (combo > 1)
                {
                    str = "2";
                }
                else
                {
                    str = "-1";
                }
            }
            else
            {
                bool isNullR = false;
                MarketType em = _Dc.GetMarketType(code);
                ReportColumnFormat fm = _Cfg.GetReportColumnFormat(em, col.Format);
                // Null shows "--". When no format is found, the next block overwrites this with an
                // empty string.
                if (value == null)
                {
                    str = "--";
                    brush = QuoteDrawService.BrushColorNormal;
                    isNullR = true;
                }
                // No format: raw ToString text in the normal brush, and no colouring or conversion
                // happens further down.
                if (fm == null)
                {
                    str = value == null ? "" : value.ToString();
                    brush = QuoteDrawService.BrushColorNormal;
                }
                // CheckNull columns treat a numeric zero as missing, so an Int32 0 shows "--".
                // This applies even when no format was found.
                if (col.CheckNull && value != null)
                {
                    if (col.ReportFieldConfig.DataTypeStr == "Single" || col.ReportFieldConfig.DataTypeStr == "Double"
                        || col.ReportFieldConfig.DataTypeStr == "Int16" || col.ReportFieldConfig.DataTypeStr == "Int32"
                        || col.ReportFieldConfig.DataTypeStr == "Int64")
                    {
                        if (Convert.ToDouble(value) == 0d)
                        {
                            str = "--";
                            isNullR = true;
                        }
                    }
                }
                // Missing values take the format's default colour with no comparison.
                if (isNullR && fm != null)
                {
                    brush = GetBrush(fm.DefColor);
                }
                else if (!isNullR && fm != null)
                {
                    string colorName = fm.DefColor;
                    object compareValue = null;
                    // Without CompareTo, the colour stays DefColor. "{$zero}" compares against 0.
                    // Any other text must be a FieldIndex member name, since Enum.Parse throws
                    // otherwise, and that field's value for the same code is fetched as a double.
                    if (!string.IsNullOrEmpty(fm.CompareTo))
                    {
                        if (fm.CompareTo == "{$zero}")
                        {
                            compareValue = 0;
                        }
                        else
                        {
                            FieldIndex field = (FieldIndex)Enum.Parse(typeof(FieldIndex), fm.CompareTo);
                            compareValue = _Dc.GetFieldDataDouble(code, field);
                        }
                        // Both sides are converted to the column's type before comparing, so a
                        // double field read for an Int32 column is rounded by Convert.ToInt32.
                        // Other type names keep DefColor. Example: Double 12.5 against {$zero}
                        // yields GtColor.
                        switch (col.ReportFieldConfig.DataTypeStr)
                        {
                            case "Single":
                                colorName = GenericCompare<float, float>.Compare(Convert.ToSingle(value),
                                    Convert.ToSingle(compareValue), fm);
                                break;
                            case "Double":
                                colorName = GenericCompare<double, double>.Compare(Convert.ToDouble(value),
                                    Convert.ToDouble(compareValue), fm);
                                break;
                            case "Int16":
                                colorName = GenericCompare<Int16, Int16>.Compare(Convert.ToInt16(value),
                                    Convert.ToInt16(compareValue), fm);
                                break;
                            case "Int32":
                                colorName = GenericCompare<Int32, Int32>.Compare(Convert.ToInt32(value),
                                    Convert.ToInt32(compareValue), fm);
                                break;
                            case "Int64":
                                colorName = GenericCompare<Int64, Int64>.Compare(Convert.ToInt64(value),
                                    Convert.ToInt64(compareValue), fm);
                                break;
                        }
                    }
                    brush = GetBrush(colorName);
                    // Display text uses fm.Format, while ExportFormat uses fm.ExportFormat, so
                    // screen and export text can differ.
                    str = ConvertFormat(value, fm.Format);
                    if ((int)col.BindIndex == 354)
                    {
                        int date = 0;
                        if (date > 0)
                        {
                            int month = SecurityAttribute.GetQuarterBGRQ(date);
                            if (month == 1)
                            {
                                str += "①";
                            }
                            else if (month == 2)
                            {
                                str += "②";
                            }
                            else if (month == 3)
                            {
                                str += "③";
                            }
                            else if (month == 4)
                            {
                                str += "④";
                            }
                        }
                    }
                    // The suffix is appended after formatting: "F:2" with suffix "%" turns 3.456
                    // into "3.46%".
                    if (!string.IsNullOrEmpty(fm.Suffix))
                    {
                        str += fm.Suffix;
                    }
                }
            }
            return str;
        }

        /// <summary>
        /// Returns the export value: a float, double, Int16, Int32 or Int64 when ExportTypeStr
        /// names one, otherwise a string. A null value becomes an empty string, which a numeric
        /// type turns into 0. Example: 0.1234 with ExportFormat "F:2" and type Double exports 0.12.
        /// </summary>
        public static object ExportFormat(int code, object value, GridColumn col)
        {
            string str = null;
            ReportColumnFormat fm = null;
            if (value == null)
            {
                str = string.Empty;
            }
            else
            {
                MarketType em = _Dc.GetMarketType(code);
                fm = _Cfg.GetReportColumnFormat(em, col.Format);
                if (fm == null)
                {
                    str = value.ToString();
                }
                else
                {
                    str = ConvertFormat(value, fm.ExportFormat);
                }
            }
            // The parse sees the text without the suffix; the suffix is kept only for text exports.
            object result = FormatObject(str, col.ReportFieldConfig.ExportTypeStr);
            if (result is string && fm != null && !string.IsNullOrEmpty(fm.Suffix))
            {
                result = str + fm.Suffix;
            }
            return result;
        }

        /// <summary>
        /// Maps a colour name from the format config to a shared brush. "Normal" and unknown names
        /// get BrushColorEqual, the same as "PriceSame", not BrushColorNormal.
        /// </summary>
        static SolidBrush GetBrush(string colorName)
        {
            switch (colorName)
            {
                case "SerialNumber":
                    return QuoteDrawService.BrushCommonTextColor;
                case "Code":
                    return QuoteDrawService.BrushColorCode;
                case "Name":
                    return QuoteDrawService.BrushColorName;
                case "PriceUp":
                    return QuoteDrawService.BrushColorUp;
                case "PriceDown":
                    return QuoteDrawService.BrushColorDown;
                case "PriceSame":
                case "Normal":
                case "VolumeValue":
                    return QuoteDrawService.BrushColorEqual;
                case "AmountValue":
                    return QuoteDrawService.BrushColorAmount;
                default:
                    return QuoteDrawService.BrushColorEqual;
            }
        }

        /// <summary>
        /// 格式化列值
        /// </summary>
        /// <param name="value"></param>
        /// <param name="format"></param>
        /// <returns></returns>
        static string ConvertFormat(object value, string format)
        {
            // An empty format returns plain ToString. Otherwise the first part selects the rule: F
            // and P take a digit count from the second part. A, S, M and D add, subtract, multiply
            // or divide by the integer in the second part and print with the third part's
            // decimals. Money and Volume use unit tiers. Missing parts throw
            // IndexOutOfRangeException.
            string str = string.Empty;
            if (string.IsNullOrEmpty(format))
            {
                str = value.ToString();
            }
            else
            {
                //浮点数
                string[] fms = format.Split(':');
                if (fms[0] == "F")
                {
                    double tv = Convert.ToDouble(value);
                    str = tv.ToString("F" + fms[1]);
                }
                //百分比
                else if (fms[0] == "P")
                {
                    double tv = Convert.ToDouble(value);
                    // P multiplies by 100 and appends the culture's percent symbol, so 0.0523 with
                    // "P:2" shows 5.23 plus that symbol.
                    str = tv.ToString("P" + fms[1]);
                }
                //数值加
                else if (fms[0] == "A")
                {
                    double tv = Convert.ToDouble(value) + Convert.ToInt32(fms[1]);
                    str = tv.ToString("F" + fms[2]);
                }
                //数值减
                else if (fms[0] == "S")
                {
                    double tv = Convert.ToDouble(value) - Convert.ToInt32(fms[1]);
                    str = tv.ToString("F" + fms[2]);
                }
                //数值乘
                else if (fms[0] == "M")
                {
                    double tv = Convert.ToDouble(value) * Convert.ToInt32(fms[1]);
                    str = tv.ToString("F" + fms[2]);
                }
                //数值除
                else if (fms[0] == "D")
                {
                    // Example: 12345 with "D:100:2" gives "123.45".
                    str = (Convert.ToDouble(value) / Convert.ToInt32(fms[1])).ToString("F" + fms[2]);
                }
                //金额格式
                else if (fms[0] == "Money")
                {
                    str = ConvertMoneyFormat(value);
                }
                //手数格式
                else if (fms[0] == "Volume")
                {
                    str = ConvertVolumnFormat(value, fms);
                }
                //默认格式转换
                else
                {
                    str = value.ToString();
                }
            }
            return str;
        }

        static string ConvertMoneyFormat(object value)
        {
            // The tiers test vl, the amount in units of ten thousand (万). At least 1,000,000 of
            // those prints whole 亿 (10^8); at least 10,000 prints 亿 with two decimals; at least
            // 100 prints whole 万; at least 1 prints 万 with two decimals; anything smaller prints
            // the raw amount with two decimals. Negatives use the same tiers by magnitude.
            // Example: 123,456,789 gives vl 12,345.68 and "1.23亿".
            double vt = Convert.ToDouble(value);
            double vl = vt / 10000d;
            if (vl >= 1000000 || vl <= -1000000)
            {
                return string.Format("{0:F0}亿", vl / 10000d);
            }
            else if (vl >= 10000 || vl <= -10000)
            {
                return string.Format("{0:F2}亿", vl / 10000d);
            }
            else if (vl >= 100 || vl <= -100)
            {
                return string.Format("{0:F0}万", vl);
            }
            else if (vl >= 1 || vl <= -1)
            {
                return string.Format("{0:F2}万", vl);
            }
            else
            {
                return string.Format("{0:F2}", vt);
            }
        }

        static string ConvertVolumnFormat(object value, string[] format)
        {
            // Uses the same tiers as ConvertMoneyFormat after an optional A/S/M/D adjustment from
            // parts 1 and 2; a bare "Volume" skips it. Below one 万 it prints a whole number.
            // Example: 5,000,000 with "Volume:D:100" becomes 50,000, then "5.00万".
            double vt = Convert.ToDouble(value);
            double vc = vt;
            if (format.Length > 1)
            {
                if (format[1] == "A")
                {
                    vc = vt + Convert.ToInt32(format[2]);
                }
                else if (format[1] == "S")
                {
                    vc = vt - Convert.ToInt32(format[2]);
                }
                else if (format[1] == "M")
                {
                    vc = vt * Convert.ToInt32(format[2]);
                }
                else if (format[1] == "D")
                {
                    vc = vt / Convert.ToInt32(format[2]);
                }
            }
            double vl = vc / 10000d;
            if (vl >= 1000000 || vl <= -1000000)
            {
                return string.Format("{0:F0}亿", vl / 10000d);
            }
            else if (vl >= 10000 || vl <= -10000)
            {
                return string.Format("{0:F2}亿", vl / 10000d);
            }
            else if (vl >= 100 || vl <= -100)
            {
                return string.Format("{0:F0}万", vl);
            }
            else if (vl >= 1 || vl <= -1)
            {
                return string.Format("{0:F2}万", vl);
            }
            else
            {
                return string.Format("{0:F0}", vc);
            }
        }

        /// <summary>
        /// Parses export text into the named type. Text that fails to parse, including an empty
        /// string, yields 0 of that type, and unrecognised type names return the text unchanged.
        /// TryParse uses the current culture.
        /// </summary>
        static object FormatObject(string objStr, string dataTypeStr)
        {
            object vl = objStr;
            switch (dataTypeStr)
            {
                case "Single":
                    float vFloat = 0.0f;
                    Single.TryParse(objStr, out vFloat);
                    vl = vFloat;
                    break;
                case "Double":
                    double vDouble = 0d;
                    Double.TryParse(objStr, out vDouble);
                    vl = vDouble;
                    break;
                case "Int16":
                    Int16 vInt16 = 0;
                    Int16.TryParse(objStr, out vInt16);
                    vl = vInt16;
                    break;
                case "Int32":
                    Int32 vInt32 = 0;
                    Int32.TryParse(objStr, out vInt32);
                    vl = vInt32;
                    break;
                case "Int64":
                    Int64 vInt64 = 0;
                    Int64.TryParse(objStr, out vInt64);
                    vl = vInt64;
                    break;
            }
            return vl;
        }
    }

    /// <summary>
    /// Maps the sign of t1.CompareTo(t2) to the format's colour names: positive gives GtColor, zero
    /// gives EqColor, negative gives LtColor.
    /// </summary>
    class GenericCompare<T1, T2> where T1 : IComparable<T2>
    {
        public static string Compare(T1 t1, T2 t2, ReportColumnFormat format)
        {
            int c = t1.CompareTo(t2);
            if (c > 0)
            {
                return format.GtColor;
            }
            else if (c == 0)
            {
                return format.EqColor;
            }
            return format.LtColor;
        }
    }
}
