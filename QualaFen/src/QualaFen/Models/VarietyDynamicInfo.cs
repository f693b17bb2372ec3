namespace QualaFen.Models
{
    /// <summary>
    /// 品种最新交易信息；权数属性名与 WeightNumRuleType/WeightPercentRuleType 的成员名相同（DataTransformHelper 按名反射读取）
    /// </summary>
    public class VarietyDynamicInfo
    {
        public Variety CurrentVariety { get; set; }
        /// <summary>
        /// 总股本
        /// </summary>
        public double TotalShare { get; set; }
        /// <summary>
        /// 总股本（上证综指规则）
        /// </summary>
        public double TotalShareForSH { get; set; }
        /// <summary>
        /// 流通股本
        /// </summary>
        public double CirculationOfCapital { get; set; }
        /// <summary>
        /// 等比例股数
        /// </summary>
        public double SamePercentageShare { get; set; }
        /// <summary>
        /// 自定义股数/权重
        /// </summary>
        public double CustomShare { get; set; }
        /// <summary>
        /// 等权重
        /// </summary>
        public double SamePercent { get; set; }
    }
}
