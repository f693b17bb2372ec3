using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using ZalroVo.Entity;
using ZalroVo.Model.Enum;

namespace ZalroVo.Utility
{
    public partial class FormulaLibary
    {
        #region 数值转换

        /// <summary>
        /// 序列值转为数值序列：空串或非数字为 null，日期与顺序不变
        /// </summary>
        public static List<KeyValuePair<DateTime, double?>> GetNumValuesList(List<KeyValuePair<DateTime, string>> seriesValues)
        {
            var list = new List<KeyValuePair<DateTime, double?>>(seriesValues == null ? 0 : seriesValues.Count);
            if (seriesValues == null) return list;
            foreach (var item in seriesValues)
            {
                double d;
                double? value = double.TryParse(item.Value, NumberStyles.Float, CultureInfo.CurrentCulture, out d) ? d : null;
                list.Add(new KeyValuePair<DateTime, double?>(item.Key, value));
            }
            return list;
        }

        /// <summary>
        /// 序列值按日期取数值（同一日期取最后一条）
        /// </summary>
        public static Dictionary<DateTime, double?> GetNumValuesDic(List<KeyValuePair<DateTime, string>> seriesValues)
        {
            var dic = new Dictionary<DateTime, double?>();
            foreach (var item in GetNumValuesList(seriesValues))
            {
                dic[item.Key] = item.Value;
            }
            return dic;
        }

        /// <summary>
        /// 参数不合法时返回空序列
        /// </summary>
        private static MacroIndicatorValue ReturnEmptyValue(MacroIndicatorValue originalValue)
        {
            originalValue.SeriesValues = new List<KeyValuePair<DateTime, string>>();
            return originalValue;
        }

        #endregion

        #region 降频分组

        /// <summary>
        /// 一年十二个月
        /// </summary>
        private static readonly int[] DurationListFor12 = new[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12 };

        /// <summary>
        /// 每年的期数（年 1，半年 2，季 4）
        /// </summary>
        private static readonly Dictionary<OptionFrequency, int> DicFrequencyMonthListCount = new Dictionary<OptionFrequency, int>
        {
            { OptionFrequency.Annual, 1 }, { OptionFrequency.Year, 1 }, { OptionFrequency.HalfYear, 2 }, { OptionFrequency.Season, 4 }, { OptionFrequency.Month, 12 }
        };

        private static readonly Dictionary<DownFrequencyAction, GroupAction> DicDownFrequencyAction = new Dictionary<DownFrequencyAction, GroupAction>
        {
            { DownFrequencyAction.SumValue, GroupActionSumValue },
            { DownFrequencyAction.AverageValue, (g, y, m, n) => GroupActionAverageValue(g, y, m, n) },
            { DownFrequencyAction.FirstRecord, GroupActionFirstRecord },
            { DownFrequencyAction.LastRecord, GroupActionLastRecord },
            { DownFrequencyAction.TheNthRecord, GroupActionTheNthRecord },
            { DownFrequencyAction.MaxValue, GroupActionMaxValue },
            { DownFrequencyAction.MinValue, GroupActionMinValue },
            { DownFrequencyAction.StepSum, GroupActionStepSum }
        };

        /// <summary>
        /// 周降频：一周的结果记在该周的周五（逐步求和保留各自日期）
        /// </summary>
        private static readonly Dictionary<DownFrequencyAction, GroupActionForWeek> DicDownFrequencyActionForWeek =
            ((DownFrequencyAction[])System.Enum.GetValues(typeof(DownFrequencyAction))).ToDictionary(a => a, a => (GroupActionForWeek)((g, n) =>
            {
                var rows = DicDownFrequencyAction[a](g, g[0].Key.Year, g[0].Key.Month, n);
                if (a == DownFrequencyAction.StepSum) return rows;
                DateTime friday = g[0].Key.Date.AddDays(4 - ((int)g[0].Key.DayOfWeek + 6) % 7);
                return rows.Select(x => new KeyValuePair<DateTime, string>(friday, x.Value)).ToList();
            }));

        /// <summary>
        /// 一年内各期包含的月份；第 0 行是以 firstEndNum 月结束的一期，其后按时间顺序
        /// </summary>
        private static List<List<int>> GetMonthDrationList(OptionFrequency frequency, int firstEndNum)
        {
            int periods = DicFrequencyMonthListCount[frequency];
            int months = 12 / periods;
            var list = new List<List<int>>(periods);
            for (int p = 0; p < periods; p++)
            {
                int end = firstEndNum + p * months;
                var row = new List<int>(months);
                for (int i = months - 1; i >= 0; i--)
                {
                    row.Add(((end - i - 1) % 12 + 12) % 12 + 1);
                }
                list.Add(row);
            }
            return list;
        }

        #endregion

        /// <summary>
        /// 指数化：基期值对应 basePoint，其余值按比例换算；基期无值或为 0 时返回空序列
        /// </summary>
        public static MacroIndicatorValue Index(MacroIndicatorValue originalValue, DateTime basetime, double basePoint)
        {
            var values = GetNumValuesList(originalValue.SeriesValues);
            var baseItem = values.FirstOrDefault(x => x.Key.Date == basetime.Date);
            if (!baseItem.Value.HasValue || baseItem.Value.Value == 0)
            {
                Logger.Write("基期没有数据或基期值为0.");
                return ReturnEmptyValue(originalValue);
            }
            double baseValue = baseItem.Value.Value;
            originalValue.SeriesValues = values.Select(x => new KeyValuePair<DateTime, string>(x.Key,
                x.Value.HasValue ? (x.Value.Value / baseValue * basePoint).ToString() : string.Empty)).ToList();
            return originalValue;
        }
    }
}
