namespace EvvaTra
{
    /// <summary>
    /// 绩效评价值的一行：行业、指标、企业规模、值类型下某年的当期值(DEC_PAVALUE)与同比变动(DEC_TONGBI)
    /// </summary>
    public class AssessDataView
    {
        public string STR_INDUSTRYCODE { get; set; }
        public string STR_INDUSTRYNAME { get; set; }
        public string STR_INDEXCODE { get; set; }
        public string STR_INDEXNAME { get; set; }
        public string STR_SCALE { get; set; }
        public string STR_VALUETYPE { get; set; }
        public string DEC_PAVALUE { get; set; }
        public string DEC_TONGBI { get; set; }
        /// <summary>
        /// 年份(如 "2019")
        /// </summary>
        public string DAT_DATE { get; set; }
        public int Year { get; set; }
    }
}
