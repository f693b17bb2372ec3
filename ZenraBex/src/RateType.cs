using System.ComponentModel;

namespace ZenraBex
{
    /// <summary>
    /// RateType 利率类型
    /// </summary>
    public enum RateType
    {
        /// <summary>
        /// 3月定存
        /// </summary>
        [Description("3月定存")]
        ThreeMonth = 0,

        /// <summary>
        /// 半年定存
        /// </summary>
        [Description("半年定存")]
        HalfYear = 1,

        /// <summary>
        /// 1年定存
        /// </summary>
        [Description("1年定存")]
        OneYear = 2,

        /// <summary>
        /// 回购定盘
        /// </summary>
        [Description("回购定盘")]
        SevenDayRepoFixedRate = 5,

        /// <summary>
        /// 7天回购
        /// </summary>
        [Description("7天回购")]
        SevenDayRepoRate = 7,



        /// <summary>
        /// Shibor
        /// </summary>
        Shibor = 8,

        /// <summary>
        /// Libor美元
        /// </summary>
        [Description("Libor美元")]
        LiborUsd = 9,
    }
}
