using System;
using System.Collections.Generic;

namespace QualaFen.Models
{
    /// <summary>
    /// 历史查询每一天对应的信息
    /// </summary>
    public class HistoryInfo
    {
        /// <summary>
        /// 收盘日期
        /// </summary>
        public DateTime CloseDate { get; set; }

        /// <summary>
        /// 历史品种权重列表
        /// </summary>
        public List<VariertWeight> HistoryVariertWeightList { get; set; }

    }

    /// <summary>
    /// 品种对象和权重信息
    /// </summary>
    public class VariertWeight
    {
        /// <summary>
        /// 指标品种信息
        /// </summary>
        public Variety CurrentVariety { get; set; }

        /// <summary>
        /// 品种对应权重
        /// </summary>
        public double Weight { get; set; }
    }
}
