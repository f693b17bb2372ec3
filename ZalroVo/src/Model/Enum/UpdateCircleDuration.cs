/*
 * 0x16d is 365; Anaual and Year share it, so they compare equal. Unknow is 0.
 */
namespace ZalroVo.Model.Enum
{
    using System;

    public enum UpdateCircleDuration
    {
        Anaual = 0x16d,
        Day = 1,
        HalfMonth = 15,
        HalfYear = 180,
        Month = 30,
        Season = 90,
        TenDays = 10,
        Unknow = 0,
        Week = 7,
        Year = 0x16d
    }
}
