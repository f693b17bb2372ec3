using System;

namespace LordeRex.DataService
{
    /// <summary>
    /// 参数取值用到的日期数据
    /// </summary>
    public class DataServiceHelper
    {
        /// <summary>
        /// 最近的一份报表的日期：今天或之前最近的季末（3/31、6/30、9/30、12/31）
        /// </summary>
        public static DateTime GetLastestReportDateOnlyOne()
        {
            DateTime today = DateTime.Today;
            DateTime quarterStart = new DateTime(today.Year, (today.Month - 1) / 3 * 3 + 1, 1);
            // 今天恰为季末时取今天，否则取上一季末（本季第一天的前一天）
            if (quarterStart.AddMonths(3).AddDays(-1) == today)
            {
                return today;
            }
            return quarterStart.AddDays(-1);
        }
    }
}
