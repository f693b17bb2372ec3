namespace QualaFen.Models
{
    /// <summary>
    /// 指数成份品种
    /// </summary>
    public class Variety
    {
        public string VarietyCode { get; set; }
        public string VarietyName { get; set; }
        /// <summary>
        /// 证监会行业
        /// </summary>
        public string SecuritiesIndustry { get; set; }
        /// <summary>
        /// 申万行业
        /// </summary>
        public string ShenyinWanguoIndustry { get; set; }
    }
}
