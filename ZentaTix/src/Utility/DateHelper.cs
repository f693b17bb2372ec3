using System;
using System.Collections.Generic;
using LanraVel;

namespace ZentaTix.Utility
{
    /// <summary>
    /// 周期日期判断
    /// </summary>
    public static class DateHelper
    {
        /// <summary>
        /// date是否为dates中其所在周期(周、月、年)的最后一个日期；日周期(及其它)每个日期都是
        /// </summary>
        public static bool IsLastOfCircle(DateTime date, CircleType circle, List<DateTime> dates)
        {
            DateTime day = date.Date;
            foreach (DateTime other in dates)
            {
                DateTime d = other.Date;
                if (d > day && SameCircle(day, d, circle))
                    return false;
            }
            return true;
        }

        private static bool SameCircle(DateTime a, DateTime b, CircleType circle)
        {
            switch (circle)
            {
                case CircleType.Week:
                    return WeekStart(a) == WeekStart(b);
                case CircleType.Month:
                    return a.Year == b.Year && a.Month == b.Month;
                case CircleType.Year:
                    return a.Year == b.Year;
                default:
                    return a == b;
            }
        }

        /// <summary>周一为一周的开始</summary>
        private static DateTime WeekStart(DateTime d)
        {
            return d.AddDays(-(((int)d.DayOfWeek + 6) % 7));
        }
    }
}
