/*
 * Helper routines for a compound growth percentage and for dates. Dates written with 年/月/日 marks,
 * or as hyphenated digits, become day-month-year text with English month abbreviations.
 * DateConvert relies on ConvertToEngMon for the month part, while the two ConvertToEng overloads
 * map small Chinese numerals or month numbers onto 1 to 4. All members are static and keep no
 * state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
namespace TalreRo.Business
{
    /// <summary>
    /// 各种常用数据计算类（批量）
    /// </summary>
    public class ComputeService
    {
        /// <summary>
        /// 复合增长率计算方法
        /// </summary>
        /// <param name="start"></param>
        /// <param name="end"></param>
        /// <param name="count"></param>
        /// <returns></returns>
        public static double CompoundGrowthRate(double start, double end,double count)
        {
            // Takes the count-th root of the growth ratio, subtracts 1 and scales to percent:
            // start 100, end 121 and count 2 give a ratio of 1.21, a root of 1.1 and a result of
            // 10. Dividing by the absolute start keeps the sign of the change when start is
            // negative. Start must be nonzero, and a ratio below zero makes Math.Pow return NaN.
            return (Math.Pow((1 + (end - start) / Math.Abs(start)), (1 / count)) - 1)*100;
        }
        /// <summary>
        /// 中文日期转换成英文日期
        /// </summary>
        /// <param name="str">日期字符串类型</param>
        /// <returns>返回转换后的日期字符串</returns>
        public static string DateConvert(string str)
        {
            string date = str;
            // With a day mark, 2020年3月5日 becomes 2020-3-5 and then 5-Mar-2020.
            if (str.Contains("日"))
            {
                date = str.Replace("年", "-");
                date = date.Replace("月", "-");
                date = date.Replace("日", "");
                // Assumes a four-digit year; the month is the text between the two hyphens, so
                // "2020年3月5日" takes "3".
                int index = date.IndexOf("-") + 1;
                string temp = date.Substring(index, date.LastIndexOf("-") - index);
                string month = ConvertToEngMon(temp);
                string year = date.Substring(0, 4);
                string day = date.Substring(date.LastIndexOf("-")+1);
                date = day + "-" + month + "-" + year;
            }
            else if (str.Contains("月"))
            {
                // For year and month only, 2020年3月 becomes 2020-3; the month after the hyphen is
                // converted and the year before it is kept, giving Mar-2020.
                date = str.Replace("年", "-");
                date = date.Replace("月", "");
                int index = date.IndexOf("-") + 1;
                string temp = date.Substring(index);
                string month = ConvertToEngMon(temp);
                date = date.Remove(index-1);
                date = month + "-" + date;
            }
            else
            {
                // Text already hyphenated as year-month-day is reordered, so 2020-03-05 gives
                // 05-Mar-2020; any other number of parts returns an empty string.
                string[] tem = str.Split('-');
                if (tem.Length != 3) return string.Empty;
                string month = tem[1];
                string temp = ConvertToEngMon(month);
                date = tem[2] + "-" + temp + "-" + tem[0];
            }
            return date;
        }

        public static int ConvertToEng(string str)
        {
            // Maps the numerals 一 to 四 onto 1 to 4; any other text, null included, matches no case
            // and returns 0.
            int i = 0;
            switch (str)
            {
                case "一":
                    i = 1;
                    break;
                case "二":
                    i = 2;
                    break;
                case "三":
                    i = 3;
                    break;
                case "四":
                    i = 4;
                    break;
            }
            return i;
        }

        public static int ConvertToEng(int month)
        {
            int i = 0;
            // Groups months into blocks of three: 1–3 give 1, 4–6 give 2, 7–9 give 3 and 10–12
            // give 4; anything outside 1 to 12 returns 0.
            switch (month)
            {
                case 1:
                case 2:
                case 3 :
                    return 1;
                case 4:
                case 5:
                case 6:
                    return 2;
                case 7:
                case 8:
                case 9:
                    return 3;
                case 10:
                case 11:
                case 12:
                    return 4;
                default:
                    return i;
            }
        }

        /// <summary>
        /// Months "01" to "12" are matched, and "1" to "9" as well; any other text is returned as
        /// given.
        /// </summary>
        public static string ConvertToEngMon(string str)
        {
            string result = str;
            // Padding only prefixes zeros up to two characters, so 7 matches 07, while 007 or an
            // empty string match nothing and come back unchanged.
            switch (str.PadLeft(2, '0'))
            {
                case "01":
                    result = "Jan";
                    break;
                case "02":
                    result = "Feb";
                    break;
                case "03":
                    result = "Mar";
                    break;
                case "04":
                    result = "Apr";
                    break;
                case "05":
                    result = "May";
                    break;
                case "06":
                    result = "Jun";
                    break;
                case "07":
                    result = "Jul";
                    break;
                case "08":
                    result = "Aug";
                    break;
                case "09":
                    result = "Sep";
                    break;
                case "10":
                    result = "Oct";
                    break;
                case "11":
                    result = "Nov";
                    break;
                case "12":
                    result = "Dec";
                    break;
            }
            return result;
        }
    }
}
