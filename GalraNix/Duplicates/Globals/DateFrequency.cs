using System.ComponentModel;

namespace GalraNix.Globals
{
    /// <summary>
    /// 参数-日期频率类型
    /// </summary>
    public enum DateFrequency
    {
        /// <summary>
        /// 日
        /// </summary>
        [Description("日")]
        day = 0,
        /// <summary>
        /// 周
        /// </summary>
        [Description("周")]
        week,
        /// <summary>
        /// 月
        /// </summary>
        [Description("月")]
        month,
        /// <summary>
        /// 年
        /// </summary>
        [Description("年")]
        year,
        /// <summary>
        /// 可取日期最小频率
        /// </summary>
        [Description("起始日期")]
        mindate,
        /// <summary>
        /// 可取日期最大频率
        /// </summary>
        [Description("结束日期")]
        maxdate
    }    
}
