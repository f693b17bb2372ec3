/*
 * Holds two static lookup tables, both filled once in the static constructor. One maps each
 * DataFrequency update frequency to an UpdateCircleDuration. The other maps frequency codes,
 * stored as text in the database, to Chinese display labels. The fields are readonly references,
 * but the dictionaries themselves can still be changed.
 */
using ZalroVo.Model.Enum;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace ZalroVo.Model.Constant
{
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    public class FrequencyConstant
    {
        /// <summary>
        /// 频度对应的日期天数
        /// </summary>
        public static readonly Dictionary<DataFrequency, UpdateCircleDuration> DicEachCircleDays;

        /// <summary>
        /// Keys are the digit strings "0" to "9", so a numeric code must be turned into its string
        /// form before lookup; for example, code 6 becomes "6" and yields "季".
        /// </summary>
        public static readonly Dictionary<string, string> DicDBFrequencyChineseText;
        
        static FrequencyConstant()
        {
            #region 日期表示对象和天数对应表
            // Only the eight frequencies assigned below are keys; indexing with any other
            // DataFrequency throws KeyNotFoundException. The capacity of 11 is only an initial
            // size.
            DicEachCircleDays = new Dictionary<DataFrequency, UpdateCircleDuration>(11);
            {
                DicEachCircleDays[DataFrequency.DailyUpdate] = UpdateCircleDuration.Day;
                DicEachCircleDays[DataFrequency.WeeklyUpdate] = UpdateCircleDuration.Week;
                DicEachCircleDays[DataFrequency.TenDaysUpdate] = UpdateCircleDuration.TenDays;
                DicEachCircleDays[DataFrequency.HalfMonthUpdate] = UpdateCircleDuration.HalfMonth;
                DicEachCircleDays[DataFrequency.MonthlyUpdate] = UpdateCircleDuration.Month;
                DicEachCircleDays[DataFrequency.SeasonUpdate] = UpdateCircleDuration.Season;
                DicEachCircleDays[DataFrequency.HalfYearUpdate] = UpdateCircleDuration.HalfYear;
                DicEachCircleDays[DataFrequency.YearUpdate] = UpdateCircleDuration.Anaual;
            };
            #endregion

            #region 频度在数据库中的值 中文表示对应表
            DicDBFrequencyChineseText = new Dictionary<string, string>(11);
            DicDBFrequencyChineseText["0"] = "未知";
            DicDBFrequencyChineseText["1"] = "日";
            DicDBFrequencyChineseText["2"] = "周";
            DicDBFrequencyChineseText["3"] = "旬";
            DicDBFrequencyChineseText["4"] = "半月";
            DicDBFrequencyChineseText["5"] = "月";
            DicDBFrequencyChineseText["6"] = "季";
            DicDBFrequencyChineseText["7"] = "半年";
            DicDBFrequencyChineseText["8"] = "年";
            DicDBFrequencyChineseText["9"] = "不定期";
            #endregion
        }
    }
}
