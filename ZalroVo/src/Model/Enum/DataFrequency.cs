/*
 * Explicit codes listed out of numeric order; Unknow is 0 and the default, UnRegular 9,
 * DailyUpdateExceptWeekEnd 10.
 */
namespace ZalroVo.Model.Enum
{
    using System;

    public enum DataFrequency
    {
        DailyUpdate = 1,
        DailyUpdateExceptWeekEnd = 10,
        HalfMonthUpdate = 4,
        HalfYearUpdate = 7,
        MonthlyUpdate = 5,
        SeasonUpdate = 6,
        TenDaysUpdate = 3,
        Unknow = 0,
        UnRegular = 9,
        WeeklyUpdate = 2,
        YearUpdate = 8
    }
}
