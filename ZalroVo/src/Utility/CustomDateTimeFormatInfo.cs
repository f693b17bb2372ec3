using System;
using System.Globalization;

namespace ZalroVo.Utility
{
    /// <summary>
    /// 日期列的显示：列中的日期文本按用户选择的日期格式显示
    /// </summary>
    public class CustomDateTimeFormatInfo : IFormatProvider, ICustomFormatter
    {
        public object GetFormat(Type formatType)
        {
            return formatType == typeof(ICustomFormatter) ? this : null;
        }

        public string Format(string format, object arg, IFormatProvider formatProvider)
        {
            DateTime date;
            if (arg is DateTime) return ((DateTime)arg).ToString(format);
            string text = Convert.ToString(arg);
            if (text.Length == 4) text += "-12-31";
            else if (text.Length == 7 && DateTime.TryParse(text + "-01", out date)) return date.AddMonths(1).AddDays(-1).ToString(format);
            return DateTime.TryParse(text, CultureInfo.CurrentCulture, DateTimeStyles.None, out date) ? date.ToString(format) : text;
        }
    }
}
