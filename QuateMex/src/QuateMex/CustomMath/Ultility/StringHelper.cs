using System;
using System.Globalization;

namespace QuateMex.CustomMath.Ultility
{
    /// <summary>
    /// 判断表达式中参数文本的类型（数字、日期、布尔）
    /// </summary>
    public static class StringHelper
    {
        /// <summary>
        /// 是否数字，如 "12"、"-3.5"
        /// </summary>
        public static bool IsNumber(string text)
        {
            double value;
            return !string.IsNullOrEmpty(text) && double.TryParse(text.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out value);
        }

        /// <summary>
        /// 是否日期，如 "2015-03-09"
        /// </summary>
        public static bool IsDate(string text)
        {
            DateTime value;
            return !string.IsNullOrEmpty(text) && !IsNumber(text) && DateTime.TryParse(text.Trim(), out value);
        }

        /// <summary>
        /// 是否布尔值 "true"/"false"（不分大小写）
        /// </summary>
        public static bool IsBool(string text)
        {
            bool value;
            return !string.IsNullOrEmpty(text) && bool.TryParse(text.Trim(), out value);
        }
    }
}
