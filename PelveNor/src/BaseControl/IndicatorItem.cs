namespace QuateMex.DataService
{
    /// <summary>
    /// 一个待查询的指标：指标编号、参数串与参数键值(键、值交替)。
    /// 调用方(AnalysisMainControl2.cs)以 QuateMex.DataService.IndicatorItem 称呼它，QuateMex 中没有，写在这里。
    /// </summary>
    public class IndicatorItem
    {
        public string IndexID { get; set; }

        public string ParString { get; set; }

        public string[] ParKeys { get; set; }
    }
}
