using System;
using System.Drawing;
using LorreNor;

namespace DalsaVexDataCore
{
    /// <summary>
    /// 按显示格式名取字段的显示文本与颜色。格式名为字段名（FieldIndex），可带后缀：
    /// Detail（明细面板用，同字段）；板块的领涨股涨跌幅 DifferRangeLead1 是板块自己的字段，带正号；DifferRange/Difference 类带 % 或正负号（…Range、振幅 Delta、换手率 Turnover…、A/B A/H 溢价率 …PremiumRate、期权溢价率 OptionYJL 与隐含波动率 ImpliedVolatility 为小数，显示乘 100；量比与比价 …StockPriceRatio 两位小数）；
    /// 价格类按证券小数位数，量额类（含持仓量 OpenInterest）按万/亿缩写。颜色：与昨收比较的涨跌色，量额与名称为平盘色。
    /// </summary>
    public static class ReadFieldInfo
    {
        private static readonly string[] Suffixes = { "Detail" };

        /// <summary>格式名对应的字段；找不到返回 false</summary>
        public static bool TryGetField(string format, out FieldIndex field)
        {
            field = FieldIndex.Now;
            if (string.IsNullOrEmpty(format))
            {
                return false;
            }
            string name = format;
            foreach (string suffix in Suffixes)
            {
                if (name.EndsWith(suffix, StringComparison.Ordinal) && name.Length > suffix.Length)
                {
                    name = name.Substring(0, name.Length - suffix.Length);
                }
            }
            if (name.StartsWith("TinyTrend", StringComparison.Ordinal))
            {
                name = name.Substring("TinyTrend".Length);
            }
            return Enum.TryParse(name, out field) && Enum.IsDefined(typeof(FieldIndex), field);
        }

        /// <summary>显示文本</summary>
        public static string GetFieldValue(int code, string format)
        {
            string text;
            SolidBrush brush;
            GetFieldInfo(code, format, out text, out brush);
            return text;
        }

        /// <summary>显示文本与颜色；没有数据为 "—"</summary>
        public static void GetFieldInfo(int code, string format, out string text, out SolidBrush brush)
        {
            brush = QuoteDrawService.BrushColorEqual;
            text = ZeroRule.HorStr;
            FieldIndex field;
            if (!TryGetField(format, out field))
            {
                return;
            }
            object value = DllImportHelper.GetFieldData(code, field);
            if (value == null)
            {
                return;
            }
            if (value is string)
            {
                text = (string)value;
                return;
            }
            double number = Convert.ToDouble(value);
            string name = field.ToString();
            // 量比与 A/B、A/H 比价是倍数
            if (name == "VolumeRatio" || name.EndsWith("StockPriceRatio", StringComparison.Ordinal))
            {
                text = number.ToString("0.00");
                return;
            }
            bool isFraction = name.Contains("Range") || name == "Delta" || name.StartsWith("Turnover", StringComparison.Ordinal) || name.EndsWith("PremiumRate", StringComparison.Ordinal)
                || name == "OptionYJL" || name == "ImpliedVolatility";
            bool isRate = name.Contains("Rate") || name.Contains("Ratio") || name.Contains("Zdf") || isFraction;
            bool isAmount = name.Contains("Volume") || name.Contains("Amount") || name.Contains("SZ") || name.Contains("Flow") || name == "OpenInterest"
                || name == "ZGB" || name == "Ltg" || name == "JLR";
            if (isAmount)
            {
                // 总手：字段库里的成交量是股，按手（100 股）显示
                text = FormatAmount(name == "Volume" ? number / 100 : number);
                brush = name.Contains("Flow") ? SignBrush(number) : QuoteDrawService.BrushColorEqual;
                return;
            }
            if (isRate || name.Contains("Difference"))
            {
                if (DllImportHelper.EqualZero(number) && DllImportHelper.GetFieldDataSingle(code, FieldIndex.Now).Equals(0f))
                {
                    return;
                }
                // 涨跌幅类（…Range）、振幅（Delta）与换手率（Turnover…）在字段库里是小数（解码按 (现价-昨收)/昨收 写入），显示乘 100
                string num = (isFraction ? number * 100 : number).ToString(isRate ? "0.00" : SecurityAttribute.GetPriceAccuracy(code));
                text = (number > 0 && format.EndsWith("Lead1", StringComparison.Ordinal) ? "+" : string.Empty) + num + (isRate ? "%" : string.Empty);
                // 振幅、换手率不分涨跌，为平盘色
                brush = isFraction && !name.Contains("Range") && !name.EndsWith("PremiumRate", StringComparison.Ordinal) ? QuoteDrawService.BrushColorEqual : SignBrush(number);
                return;
            }
            if (DllImportHelper.EqualZero(number))
            {
                return;
            }
            text = number.ToString(SecurityAttribute.GetPriceAccuracy(code));
            float preClose = DllImportHelper.GetFieldDataSingle(code, FieldIndex.Zuoshoujia);
            brush = preClose.Equals(0f) ? QuoteDrawService.BrushColorEqual : SignBrush(number - preClose);
        }

        /// <summary>导出用的值与类型（不缩写）；没有数据返回 false</summary>
        public static bool TryGetFieldExportValue(int code, string format, out object value, out Type type)
        {
            value = null;
            type = typeof(string);
            FieldIndex field;
            if (!TryGetField(format, out field))
            {
                return false;
            }
            value = DllImportHelper.GetFieldData(code, field);
            if (value == null)
            {
                return false;
            }
            type = value.GetType();
            return true;
        }

        private static SolidBrush SignBrush(double delta)
        {
            if (delta > 0)
            {
                return QuoteDrawService.BrushColorUp;
            }
            return delta < 0 ? QuoteDrawService.BrushColorDown : QuoteDrawService.BrushColorEqual;
        }

        private static string FormatAmount(double number)
        {
            double abs = Math.Abs(number);
            if (abs >= 1e8)
            {
                return (number / 1e8).ToString("0.00") + "亿";
            }
            if (abs >= 1e4)
            {
                return (number / 1e4).ToString("0.00") + "万";
            }
            return number.ToString("0");
        }
    }
}
