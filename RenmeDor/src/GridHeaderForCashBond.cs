/*
 * Holds the grid header definitions and report command templates for cash bond views as string
 * constants. Each header string starts with a caret and lists comma-separated key|label pairs.
 * Further carets split the columns into groups, and a bare label with no key, such as 买入 or 卖出,
 * ends the group it captions. Each CMD template pairs with the header constant just before it and
 * names the same keys, in the same order, after columns=.
 */
namespace RenmeDor
{
    /// <summary>
    ///标题栏变量定义
    /// </summary>
    public class GridHeaderForCashBond
    {
        //日内报价名细

        public const string JinRiBaoJiaMingXi = "^emCode|债券代码,time|报价时间,今日报价^initiator|报价方,buySpeed|速度,buyAmount|面额(万元),buyNetPrice|净价,buyYtm|收益率(%),买入^deltaNPrice|净价差额,deltaYtm|收益率差(%),价差^,sellInitiator|报价方,sellSpeed|速度,sellAmount|面额(万元),sellNetPrice|净价,sellYtm|收益率(%),卖出";
        /// <summary>
        /// Placeholder {0} takes the bond code in a composite format call. The columns list must
        /// stay in step with the keys of JinRiBaoJiaMingXi, so adding or reordering a column means
        /// editing both constants.
        /// </summary>
        public const string JinRiBaoJiaMingXiCMD = "rpt name=DoubleBid emCode={0} columns=emCode,time,initiator,buySpeed,buyAmount,buyNetPrice,buyYtm,deltaNPrice,deltaYtm,sellInitiator,sellSpeed,sellAmount,sellNetPrice,sellYtm";

        //最近行情 债券 报价
        public const string ZuiXinHangqing = "^Column0|债券代码,Column1|债券简称,Column3|最新净价,Column4|最新收益率,Column5|成交量(万元),Column6|净价涨跌幅(%),Column7|收益率涨跌幅(%),Column8|加权平均净价,Column9|加权平均收益率,Column10|开盘净价,Column11|最高净价,Column12|最低净价,Column13|开盘收益率,Column14|最高收益率,Column15|最低收益率,";

        /// <summary>
        /// This header and the other market-data headers use positional ColumnN keys rather than
        /// field names. Column2 is not listed, and the string ends with a trailing comma instead of
        /// a group caption.
        /// </summary>
        public const string RiNeiHangqing = "^Column0|债券代码,Column1|债券简称,Column3|时间,Column4|最新净价,Column5|最新收益率,Column6|累计成交量(万元),Column7|净价涨跌幅(%),Column8|收益率涨跌幅(%),Column9|加权平均净价,Column10|加权平均收益率,";

        //历史报价每日合并表头

        public const string JinYiYueLiShiBaoJia = "^emCode|债券代码,date|报价日期,time|报价时间,历史报价^initiator|报价方,buySpeed|速度,buyAmount|面额(万元),buyNetPrice|净价,buyYtm|收益率(%),买入^deltaNPrice|净价差额,deltaYtm|收益率差(%),价差^sellInitiator|报价方,sellSpeed|速度,sellAmount|面总(万元),sellNetPrice|净价,sellYtm|收益率(%),卖出";

        /// <summary>
        /// The placeholders fill in order: {0} is the bond code, {1} is startDate and {2} is
        /// endDate. The column list matches JinYiYueLiShiBaoJia, which adds date after emCode
        /// compared with the same-day template.
        /// </summary>
        public const string JinYiYueLiShiBaoJiaCMD = "rpt name=BidHistory emCode={0} startDate={1} endDate={2} columns=emCode,date,time,initiator,buySpeed,buyAmount,buyNetPrice,buyYtm,deltaNPrice,deltaYtm,sellInitiator,sellSpeed,sellAmount,sellNetPrice,sellYtm";

        //历史行情参数

        public const string JinYiYueRiHangQing = "^Column0|债券代码,Column1|债券简称,Column3|成交日期,Column4|收盘净价,Column5|收盘收益率,Column6|成交量(万元),Column7|净价涨跌幅(%),Column8|收益率涨跌幅(%),Column9|加权平均净价,Column10|加权平均收益率,Column11|开盘净价,Column12|最高净价,Column13|最低净价,Column14|开盘收益率,Column15|最高收益率,Column16|最低收益率,empty";

        //历史行情日内
        //2012-2-23增加加权平均价格

        public const string JinYiYueRiNeiHangQing = "^Column0|债券代码,Column1|债券简称,Column3|成交日期,Column4|时间,Column5|成交净价,Column6|成交收益率,Column7|累计成交量(万元),Column8|净价涨跌幅(%),Column9|收益率涨跌幅(%),Column10|加权平均净价,Column11|加权平均收益率,empty";

        //文字
        public const string HAlignmentString = "交易面额(万元), 资金成本,结算金额,持有期收益率,复利年收益率,不计资金成本持有期收益率,\r\n单利年收益率,扣除资金成本资本利得(税后),利息收入(税后),再投资收益(税后),收益合计,扣除成本后收益\r\n回购券面额(万元),资金占用天数(天),最新回购利率(%),回购利率(%),折算比例,结算金额(元),应计利息,\r\n正回购方首次成交金额(元),\r\n到期还款金额(元),回购利息(元),总损益(元)\r\n最新收益率 ,最新净价 成交收益率,\r\n收益率差(%),价差 面额(万元),\r\n卖出收盘收益率,行政到期年限,开盘利率,最高利率,最低利率,最新利率,累计成交量(万元),加权平均利率,前收盘利率,\r\n前加权平均利率,回购期限(天),拆借期限(天)，最新拆借利率,到期结算日,拆借利率(%),期初金额(万元),期末金额(万元)\r\n买入信息,全价差额\r\n净价差额,收益率差(BP),买卖价差\r\n券面总额(万元),收益率,卖出信息\r\n净价,全价,收益率(%),最近成交\r\n票面/参考利率(%) 收盘净价,收盘收益率,成交量(万元),净价涨跌幅(%),收益率涨跌幅(%),加权平均净价,\r\n加权平均收益率,麦考利久期\r\n开盘净价,最高净价,最低净价,开盘收益率,最高收益率,最低收益率,剩余年限，\r\n票面利率/参考利率(%),净价价差 收益率价差(bp)，\r\n成交净价,成交全价,数量(手),买入价,卖出价,成交量(手),成交金额(百万),成交面额(万元),修正久期,凸性，\r\n中债估价基点价值,中债估价凸性,中债估价修正久期,中债估价收益率(%),中债估价全价,中债估价净价,前加权平均净价，前加权平均收益率,\r\n发行总额(万元),已转股面额(万元),已回售面额(万元),已赎回面额(万元),债券余额(万元),利差,平均卖出报价,平均买入报价,买卖报价差,\r\n期间利息收入(元),首次交易净价(元),首次应计利息(元),首次交易全价(元),首次交易收益率(%),col10|到期交易净价(元),col11|到期应计利息(元),\r\ncol12|到期交易全价(元),col13|到期交易收益率(%),卖出净价(元),col18|卖出全价(元),col19|卖出手续费(元)col21|买入净价(元),\r\ncol22|买入全价(元),col23|买入手续费(元)|发行总额(万元),Column3|已转股面额(万元),Column4|已回售面额(万元),Column5|已赎回面额(万元),\r\n|转股溢价率(%),Column3|纯债溢价率(%),Column4|平价底价溢价率(%)|债券余额(万元)`,转股价，触发价，第1年，第2年第3年第4年第5年第6年";
   }
}
