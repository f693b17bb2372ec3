using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Text;

namespace GalraNix.Helper
{
    /// <summary>
    /// 通用计算类(名称用于日志)
    /// </summary>
    public class CommonCalculation
    {
        private readonly string name;

        // GB2312 一级汉字按拼音首字母分区的起始区位码(A..Z，无 I、U、V)
        private static readonly int[] areaStarts = { 0xB0A1, 0xB0C5, 0xB2C1, 0xB4EE, 0xB6EA, 0xB7A2, 0xB8C1, 0xB9FE, 0xBBF7, 0xBFA6, 0xC0AC, 0xC2E8, 0xC4C3, 0xC5B6, 0xC5BE, 0xC6DA, 0xC8BB, 0xC8F6, 0xCBFA, 0xCDDA, 0xCEF4, 0xD1B9, 0xD4D1, 0xD7FA };
        private const string areaLetters = "ABCDEFGHJKLMNOPQRSTWXYZ";

        public CommonCalculation(string name)
        {
            this.name = name;
        }

        /// <summary>
        /// 字符串转整数，不能转换时为0
        /// </summary>
        public int ConvertStrToInt(string value)
        {
            int result;
            return int.TryParse(value, out result) ? result : 0;
        }

        /// <summary>
        /// 取汉字拼音首字母(其他字符原样保留，字母转大写)
        /// </summary>
        public string GetHeadCharacters(string text)
        {
            StringBuilder sb = new StringBuilder();
            if (string.IsNullOrEmpty(text))
            {
                return string.Empty;
            }
            Encoding gb = Encoding.GetEncoding(936);
            foreach (char c in text)
            {
                byte[] bytes = gb.GetBytes(c.ToString());
                if (bytes.Length < 2)
                {
                    sb.Append(char.ToUpperInvariant(c));
                    continue;
                }
                int code = bytes[0] * 256 + bytes[1];
                char head = c;
                for (int i = 0; i < areaLetters.Length; i++)
                {
                    if (code >= areaStarts[i] && code < areaStarts[i + 1])
                    {
                        head = areaLetters[i];
                        break;
                    }
                }
                sb.Append(head);
            }
            return sb.ToString();
        }

        /// <summary>
        /// 日期步长
        /// </summary>
        public enum em_Step
        {
            Day,
            Week,
            Month,
            Quarter,
            HalfYear,
            Year
        }

        /// <summary>
        /// 字符串转浮点数，不能转换时为0
        /// </summary>
        public double ConvertStrToDouble(string value)
        {
            double result;
            return double.TryParse(value, out result) ? result : 0;
        }

        /// <summary>
        /// 字符串转日期，不能转换时为 DateTime.MinValue
        /// </summary>
        public DateTime ConvertStrToDateTime(string value)
        {
            DateTime result;
            return DateTime.TryParse(value, out result) ? result : DateTime.MinValue;
        }

        /// <summary>
        /// 用 value 更新最小值与最大值
        /// </summary>
        public void NumberSort(ref double min, ref double max, double value)
        {
            if (value < min) min = value;
            if (value > max) max = value;
        }

        /// <summary>
        /// 除法，除数为0时为0
        /// </summary>
        public double DivisonDouble(double dividend, double divisor)
        {
            return divisor == 0 ? 0 : dividend / divisor;
        }

        /// <summary>
        /// Excel 列名(1 为 A，27 为 AA)
        /// </summary>
        public string GetColumnName(int columnNumber)
        {
            string name = string.Empty;
            while (columnNumber > 0)
            {
                int rest = (columnNumber - 1) % 26;
                name = (char)('A' + rest) + name;
                columnNumber = (columnNumber - 1) / 26;
            }
            return name;
        }

        /// <summary>
        /// 表格内容转二维数组(行 × 列，不含列名)
        /// </summary>
        public object[,] ConvertDataTableToArray(DataTable table)
        {
            if (table == null)
            {
                return new object[0, 0];
            }
            object[,] result = new object[table.Rows.Count, table.Columns.Count];
            for (int i = 0; i < table.Rows.Count; i++)
            {
                for (int j = 0; j < table.Columns.Count; j++)
                {
                    result[i, j] = table.Rows[i][j];
                }
            }
            return result;
        }

        /// <summary>
        /// 二维数组转置(一列变一行)
        /// </summary>
        public object[,] ConvertArrayFormal(object[,] data)
        {
            object[,] result = new object[data.GetLength(1), data.GetLength(0)];
            for (int i = 0; i < data.GetLength(0); i++)
            {
                for (int j = 0; j < data.GetLength(1); j++)
                {
                    result[j, i] = data[i, j];
                }
            }
            return result;
        }

        /// <summary>
        /// 起止日期间按间隔(0 日,1 周,2 月,3 季,4 半年,5 年)取的自然日；bulkFilling 为 true 时向下填一列，否则向右填一行
        /// </summary>
        public object[,] GetDate(DateTime startTime, DateTime endTime, bool ascending, bool bulkFilling, int dataInterval)
        {
            List<DateTime> days = new List<DateTime>();
            for (DateTime day = startTime.Date; day <= endTime.Date; day = NextDate(day, (em_Step)dataInterval))
            {
                days.Add(day);
            }
            return ToArray(days, ascending, bulkFilling);
        }

        /// <summary>
        /// 从交易日列表(yyyyMMdd)取起止日期间每个步长周期的最后一个交易日
        /// </summary>
        public static object[,] GetTargetTradeDayList(List<int> tradeDayList, DateTime startTime, DateTime endTime, em_Step step, bool ascending, bool bulkFilling)
        {
            List<DateTime> days = new List<DateTime>();
            if (tradeDayList != null)
            {
                List<int> sorted = new List<int>(tradeDayList);
                sorted.Sort();
                foreach (int value in sorted)
                {
                    DateTime day;
                    if (!DateTime.TryParseExact(value.ToString(), "yyyyMMdd", null, System.Globalization.DateTimeStyles.None, out day)
                        || day < startTime.Date || day > endTime.Date)
                    {
                        continue;
                    }
                    if (days.Count > 0 && PeriodKey(days[days.Count - 1], step) == PeriodKey(day, step))
                    {
                        days[days.Count - 1] = day;
                    }
                    else
                    {
                        days.Add(day);
                    }
                }
            }
            return ToArray(days, ascending, bulkFilling);
        }

        /// <summary>
        /// 取 count 个色相均匀分布的颜色(saturation、lightness 为 0~1 的饱和度与亮度)
        /// </summary>
        public List<Color> GetColor(int count, float saturation, float lightness)
        {
            List<Color> colors = new List<Color>();
            for (int i = 0; i < count; i++)
            {
                double h = 360.0 * i / Math.Max(count, 1);
                double c = (1 - Math.Abs(2 * lightness - 1)) * saturation;
                double x = c * (1 - Math.Abs(h / 60 % 2 - 1));
                double m = lightness - c / 2;
                double r = 0, g = 0, b = 0;
                if (h < 60) { r = c; g = x; }
                else if (h < 120) { r = x; g = c; }
                else if (h < 180) { g = c; b = x; }
                else if (h < 240) { g = x; b = c; }
                else if (h < 300) { r = x; b = c; }
                else { r = c; b = x; }
                colors.Add(Color.FromArgb((int)((r + m) * 255), (int)((g + m) * 255), (int)((b + m) * 255)));
            }
            return colors;
        }

        private static DateTime NextDate(DateTime day, em_Step step)
        {
            switch (step)
            {
                case em_Step.Week: return day.AddDays(7);
                case em_Step.Month: return day.AddMonths(1);
                case em_Step.Quarter: return day.AddMonths(3);
                case em_Step.HalfYear: return day.AddMonths(6);
                case em_Step.Year: return day.AddYears(1);
                default: return day.AddDays(1);
            }
        }

        private static int PeriodKey(DateTime day, em_Step step)
        {
            switch (step)
            {
                case em_Step.Week: return (int)(day.Date - new DateTime(1900, 1, 1)).TotalDays / 7;
                case em_Step.Month: return day.Year * 12 + day.Month;
                case em_Step.Quarter: return day.Year * 4 + (day.Month - 1) / 3;
                case em_Step.HalfYear: return day.Year * 2 + (day.Month - 1) / 6;
                case em_Step.Year: return day.Year;
                default: return (int)(day.Date - new DateTime(1900, 1, 1)).TotalDays;
            }
        }

        private static object[,] ToArray(List<DateTime> days, bool ascending, bool bulkFilling)
        {
            if (!ascending)
            {
                days.Reverse();
            }
            object[,] result = bulkFilling ? new object[days.Count, 1] : new object[1, days.Count];
            for (int i = 0; i < days.Count; i++)
            {
                if (bulkFilling) result[i, 0] = days[i]; else result[0, i] = days[i];
            }
            return result;
        }
    }
}
