namespace LanraVel
{
    /// <summary>
    /// 计算周期。Spellings of the same period share one value (Day = DAY = Daily = 日 = Day_1 ...), so callers that name it differently still agree.
    /// </summary>
    public enum CircleType
    {
        NoType = 0,
        Day = 1,
        DAY = 1,
        Daily = 1,
        日 = 1,
        Day_1 = 1,
        Week = 2,
        WEEK = 2,
        Weekly = 2,
        周 = 2,
        Month = 3,
        MONTH = 3,
        Monthly = 3,
        Months = 3,
        月 = 3,
        Year = 4,
        YEAR = 4,
        Yearly = 4,
        Years = 4,
        年 = 4,
        GJD = 5,
        Report = 6,
        Interval = 7,
        DECLINE = 8,
    }
}
