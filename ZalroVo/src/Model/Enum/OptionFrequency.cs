namespace ZalroVo.Model.Enum
{
    using System;

    /// <summary>
    /// 时间频率的展示。
    /// </summary>
    public enum OptionFrequency
    {
        /// <summary>
        /// 未知频率
        /// </summary>
        Unknow = -1,
        /// <summary>
        /// 年度
        /// </summary>
        Annual = 0,
        /// <summary>
        /// 年
        /// </summary>
        Year = 1,
        /// <summary>
        /// 半年
        /// </summary>
        HalfYear = 2,
        /// <summary>
        /// 季
        /// </summary>
        Season = 3,
        /// <summary>
        /// 月
        /// </summary>
        Month = 4,
        /// <summary>
        /// Week, WorkDay and Day continue the sequence at 5, 6 and 7. Because Unknow is -1,
        /// default(OptionFrequency) is Annual, not Unknow.
        /// </summary>
        Week = 5,
        WorkDay = 6,
        Day = 7
    }
}
