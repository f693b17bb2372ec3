namespace PriviVio.Model
{
    /// <summary>
    /// 宏观预测与证券市场：明细表(MAC_NEW_FORECAST_ZQXIANGXI)的字段与列名
    /// </summary>
    public sealed class Constant
    {
        /// <summary>
        /// 明细表字段：指标、报告期、预测值、实际值、差值、与预测比较、市场涨跌幅
        /// </summary>
        public static readonly string[] MarketDetailGridFileds = new string[] { "STR_ZHIBIAOMINGCHENG", "STR_BAOGAOQI", "DEC_YUCEZHI", "DEC_SHIJIZHI", "DEC_CHAZHI", "STR_BIJIAO", "DEC_ZHANGDIEFU" };
        public static readonly string[] MarketDetailGridFiledsNames = new string[] { "指标名称", "报告期", "预测均值", "实际值", "实际值-预测值", "实际与预测比较", "公布后上证指数涨跌幅(%)" };
    }
}
