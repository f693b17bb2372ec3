/*
 * Defines string constants only: header text and data-key layouts for grids covering bond
 * analysis, holding-period return, pledged and outright repo, lending, market quotes and tax
 * settings. Most blocks come in pairs, a Chinese label list and a field or ColumnN key list of the
 * same length, matched by position once each is split on commas. Other constants use "key|label"
 * entries, where each '^'-separated group ends with an unkeyed label that names the group. Some
 * layouts begin with a "{0}" composite-format slot. Nothing here is computed, so paired lists stay
 * consistent only if they are edited together.
 */
namespace RenmeDor
{
    /// <summary>
    /// Because the members are const, C# copies their values into each referencing assembly at
    /// compile time. After editing a layout, assemblies that use it must be rebuilt to see the
    /// change. The class holds no instance state.
    /// </summary>
    public class GridHeaderConst
    {
        /// <summary>
        /// 现券分析 表头定义部分
        /// </summary>
        
       
        /// <summary>
        /// 固定利率债券 -> 债券基本情况 表头
        /// </summary>
        public const string FixedBondBaseInfoHeader = "代码,发行年限,发行日期,简称,发行量(亿),上市日期,债券类型,发行价格,起息日期,上市市场,票面利率(%),到期日期,付息频率,担保人,剩余年限,债券评级,担保方式,剩余天数";
        /// <summary>
        /// Keys line up with FixedBondBaseInfoHeader by index, 18 entries each: 代码 takes emCode,
        /// the 4th label 简称 takes bondName, and the 18th label 剩余天数 takes remainDays. Inserting a
        /// label without a matching key would shift every later column onto the wrong field.
        /// </summary>
        public const string FixedBondBaseInfoColumn = "emCode,issurePeriod,issureDate,bondName,issureVolume,marketDate,bondType,issurePrice,startDate,tradeMarket,couponRate,dueDate,frequency,guarantor,remainYears,bondRating,guarantyWay,remainDays";

        /// <summary>
        /// Same layout as the plain fixed-rate header, with three option entries (行权日期, 行权价格(元) and
        /// 距行权日年限) inserted after 到期日期, giving 21 labels.
        /// </summary>
        public const string FixedIncludedBondBaseInfoHeader = "代码,发行年限,发行日期,简称,发行量(亿),上市日期,债券类型,发行价格,起息日期,上市市场,票面利率(%),到期日期,行权日期,行权价格(元),距行权日年限,付息频率,担保人,剩余年限,债券评级,担保方式,剩余天数";
        /// <summary>
        /// Keys mirror the 21 labels above. exerciseDate, exercisePrice and years2Exercise occupy
        /// positions 13 to 15, so the shared tail from frequency onward sits three places later
        /// than in FixedBondBaseInfoColumn.
        /// </summary>
        public const string FixedIncludedBondBaseInfoColumn = "emCode,issurePeriod,issureDate,bondName,issureVolume,marketDate,bondType,issurePrice,startDate,tradeMarket,couponRate,dueDate,exerciseDate,exercisePrice,years2Exercise,frequency,guarantor,remainYears,bondRating,guarantyWay,remainDays";

        /// <summary>
        /// 固定利率债券 -> 估值及久期分析 表头
        /// </summary>
        public const string FixedBondAnalysisFirstRow = "中债估值,历史分析,即时分析,模拟分析";
        /// <summary>
        /// The first cell is the composite-format slot {0} rather than a fixed title, and the text
        /// has no other braces, so formatting it with string.Format changes only that cell. The 13
        /// entries pair by position with FixedBondAnalysisColumnField.
        /// </summary>
        public const string FixedBondAnalysisColumnName = "{0},交易日期,清算速度,结算日期,剩余年限,债券净价,债券全价,应计利息,收益率,修正久期,麦考利久期,凸性,基点价值";
        /// <summary>
        /// Matched to FixedBondAnalysisColumnName by index: the {0} slot pairs with bondName, 修正久期
        /// with modifiedDuration, 麦考利久期 with MecDuration and 基点价值 with pointValue.
        /// </summary>
        public const string FixedBondAnalysisColumnField = "bondName,tradeDate,liquidationSpeed,balanceDate,remainYears,netPrice,fullPrice,interest,yield,modifiedDuration,MecDuration,convexity,pointValue";

        /// <summary>
        /// 固定利率债券 -> 现金流 表头
        /// </summary>
        public const string FixedBondCashFlowHeader = "现金流发生日,现金流,票面利率";
        /// <summary>
        /// Generic keys for the three cash-flow labels: Column0 is the flow date 现金流发生日, Column1
        /// the amount 现金流 and Column2 the coupon rate 票面利率.
        /// </summary>
        public const string FixedBondCashFlowColumn = "Column0,Column1,Column2";

        /// <summary>
        /// 固定利率债券 日内成交分析 价格明细报表 表头
        /// </summary>
        public const string FixedBondDayPriceDetial =
            "Column1|序号,Column2|报价方式,Column3|报价时间,Column4|报价方,今日报价^Column5|速度,Column6|面额(万元),Column7|净价,Column8|收益率(%),买入^" +
            "Column9|净价差额,Column10|收益率差(BP),价差^Column11|收益率(%),Column12|净价,Column13|面额(万元),Column14|速度,卖出";

        /// <summary>
        /// 固定利率债券 日内成交分析 行情 表头
        /// </summary>
        public const string FixedBondDayQuotation =
            "Column1|序号,Column2|债券代码,Column3|债券简称,Column4|交易方式,Column5|最新净价,Column6|最新收益率,Column7|成交量(万元),Column8|涨跌幅(%),Column91|加权平均净价,Column9|加权平均收益率,Column10|开盘净价,Column11|最高净价,Column12|最低净价,Column13|开盘收益率,Column14|最高收益率,Column15|最低收益率,2012-04-05";

        /// <summary>
        /// 固定利率债券 日内成交分析 历史成交明细报表 表头
        /// </summary>
        public const string FixedBondDayTurnoverDetial =
            "Column1|序号,Column2|债券代码,Column3|债券简称,Column4|时间,Column5|交易方式,Column6|最新净价,Column7|最新收益率,Column8|成交量(万元),Column9|涨跌幅(%),Column10|加权平均净价,Column11|加权平均收益率";
        /// <summary>
        /// 固定利率债券 月度成交分析 每日报价明细报表 表头
        /// </summary>
        public const string FixedBondMonthHistoryPrice =
            "Column1|序号,Column2|报价方式,Column3|报价日期,Column4|报价时间,Column5|报价方,报价^Column6|速度,Column7|面额(万元),Column8|净价,Column9|收益率(%),买入^Column10|净价差额,Column11|收益率差(BP),价差^Column12|收益率(%),Column13|净价,Column14|面额(万元),Column15|速度,卖出";

        /// <summary>
        /// 固定利率债券 月度成交分析 每日行情 表头
        /// </summary>            
        public const string FixedBondMonthDayQuotation =
            "Column1|序号,Column2|债券代码,Column3|债券简称,Column4|成交日期,Column5|交易方式,Column6|收盘净价,Column7|收盘收益率,Column8|成交量(万元),Column9|涨跌幅(%),Column10|加权平均净价,Column11|加权平均收益率,Column12|开盘净价,Column13|最高净价,Column14|最低净价,Column15|开盘收益率,Column16|最高收益率,Column17|最低收益率";

        /// <summary>
        /// 固定利率债券 月度成交分析 成交汇总 表头
        /// </summary>
        public const string FixedBondMonthTurnoverDetial =
            "Column1|序号,Column2|债券代码,Column3|债券简称,Column41|成交日期,Column4|时间,Column5|交易方式,Column6|成交净价,Column7|成交收益率,Column8|成交量(万元),Column9|涨跌幅(%),Column10|加权平均净价,Column11|加权平均收益率";

        /// <summary>
        ///  固定利率债券 现券分析 计算结果
        /// </summary>
        public const string FixedBondCalculateResult =
            "Column2|结算日期,Column3|代码,Column4|简称,Column5|剩余年限,Column6|交易日期,Column7|清算速度,Column9|净价,Column10|全价,Column11|应计利息,Column12|收益率,Column13|修正久期,Column14|麦考利久期,Column15|凸性,Column18|基点价值,Column21|付息频率,Column22|票面利率,Column16|起息日期,Column17|到期日期";


        /// <summary>
        /// 浮动利率债券 专用报表
        /// </summary>
        #region 浮动利率债券
        /// <summary>
        /// 浮动利率 -> 债券基本情况 表头
        /// </summary>
        public const string FloatingBondBaseInfoHeader = "代码,发行年限,发行日期,简称,发行量(亿),上市日期,债券类型,发行价格,起息日期,上市市场,票面利率(%),到期日期,付息频率,担保人,剩余年限,债券评级,担保方式,剩余天数,固定利差(%),基础利率(%),基础利率说明";
        /// <summary>
        /// Has 21 keys matching FloatingBondBaseInfoHeader by position. The first 18 are identical
        /// to FixedBondBaseInfoColumn, and the last three, benchSpread, rateTermDay and
        /// benchRateDes, carry 固定利差(%), 基础利率(%) and 基础利率说明 in that order.
        /// </summary>
        public const string FloatingBondBaseInfoColumn = "emCode,issurePeriod,issureDate,bondName,issureVolume,marketDate,bondType,issurePrice,startDate,tradeMarket,couponRate,dueDate,frequency,guarantor,remainYears,bondRating,guarantyWay,remainDays,benchSpread,rateTermDay,benchRateDes";

        /// <summary>
        /// 浮动利率债券 -> 估值及久期分析 表头
        /// </summary>
        public const string FloatingBondAnalysisFirstRow = "中债估值,历史分析,即时分析,模拟分析";
        /// <summary>
        /// Starts with the {0} slot like the fixed-rate analysis header. After 收益率 it replaces the
        /// duration and convexity columns with spread measures, for 16 labels in all, paired with
        /// FloatingBondAnalysisColumnField.
        /// </summary>
        public const string FloatingBondAnalysisColumnName = "{0},交易日期,清算速度,结算日期,剩余年限,债券净价,债券全价,应计利息,收益率,市场利差(%),有效利差(%),基础久期,利差久期,一年内久期,利差凸性,基点价值";
        /// <summary>
        /// Index-matched with the 16 labels above. Positions 10 to 15 are marketSpreads,
        /// effectiveSpreads, baseDuration, spreadsDuration, yearDuration and convexity; convexity
        /// here sits under 利差凸性, not 凸性.
        /// </summary>
        public const string FloatingBondAnalysisColumnField = "bondName,tradeDate,liquidationSpeed,balanceDate,remainYears,netPrice,fullPrice,interest,yield,marketSpreads,effectiveSpreads,baseDuration,spreadsDuration,yearDuration,convexity,pointValue";
        
        /// <summary>
        /// 浮动利率债券 -> 现金流 表头
        /// </summary>
        public const string FloatingBondCashFlowHeader = "现金流发生日,现金流,票面利率,基础利率,固定利差";
        /// <summary>
        /// Extends the fixed-rate cash-flow keys to five, with Column3 and Column4 carrying 基础利率
        /// and 固定利差.
        /// </summary>
        public const string FloatingBondCashFlowColumn = "Column0,Column1,Column2,Column3,Column4";


        /// <summary>
        /// 浮动利率债券 日内成交分析 专用表头
        /// </summary>
        public const string FloatingBondDayPriceDetial =
            "Column1|序号,Column2|报价方式,Column3|报价时间,Column4|报价方,今日报价^Column5|速度,Column6|面额(万元),Column7|净价,Column8|收益率(%),买入^" +
            "Column9|净价差额,Column10|收益率差(BP),价差^Column11|收益率(%),Column12|净价,Column13|面额(万元),Column14|速度,卖出";

        /// <summary>
        /// 浮动利率债券 日内成交分析 行情 表头
        /// </summary>
        public const string FloatingBondDayQuotation =
            "Column1|序号,Column2|债券代码,Column3|债券简称,Column4|交易方式,Column5|最新净价,Column6|最新收益率,Column7|成交量(万元),Column8|涨跌幅(%),Column91|加权平均净价,Column9|加权平均收益率,Column10|开盘净价,Column11|最高净价,Column12|最低净价,Column13|开盘收益率,Column14|最高收益率,Column15|最低收益率,2012-04-05";

        /// <summary>
        /// 浮动利率债券 日内成交分析 历史成交明细报表 表头
        /// </summary>
        public const string FloatingBondDayTurnoverDetial =
            "Column1|序号,Column2|债券代码,Column3|债券简称,Column4|时间,Column5|交易方式,Column6|最新净价,Column7|最新收益率,Column8|成交量(万元),Column9|涨跌幅(%),Column10|加权平均净价,Column11|加权平均收益率";
        /// <summary>
        /// 浮动利率债券 月度成交分析 每日报价明细报表 表头
        /// </summary>
        public const string FloatingBondMonthHistoryPrice =
            "Column1|序号,Column2|报价方式,Column3|报价日期,Column4|报价时间,Column5|报价方,报价^Column6|速度,Column7|面额(万元),Column8|净价,Column9|收益率(%),买入^Column10|净价差额,Column11|收益率差(BP),价差^Column12|收益率(%),Column13|净价,Column14|面额(万元),Column15|速度,卖出";

        /// <summary>
        /// 浮动利率债券 月度成交分析 每日行情 表头
        /// </summary>            
        public const string FloatingBondMonthDayQuotation =
            "Column1|序号,Column2|债券代码,Column3|债券简称,Column4|成交日期,Column5|交易方式,Column6|收盘净价,Column7|收盘收益率,Column8|成交量(万元),Column9|涨跌幅(%),Column10|加权平均净价,Column11|加权平均收益率,Column12|开盘净价,Column13|最高净价,Column14|最低净价,Column15|开盘收益率,Column16|最高收益率,Column17|最低收益率";

        /// <summary>
        /// 浮动利率债券 月度成交分析 成交汇总 表头
        /// </summary>
        public const string FloatingBondMonthTurnoverDetial =
            "Column1|序号,Column2|债券代码,Column3|债券简称,Column41|成交日期,Column4|时间,Column5|交易方式,Column6|成交净价,Column7|成交收益率,Column8|成交量(万元),Column9|涨跌幅(%),Column10|加权平均净价,Column11|加权平均收益率";

        /// <summary>
        ///  浮动利率债券 现券分析 计算结果
        /// </summary>
        public const string FloatingBondCalculateResult =
            "Column2|结算日期,Column3|代码,Column4|简称,Column5|剩余年限,Column6|交易日期,Column7|清算速度,Column9|净价,Column10|全价,Column11|应计利息,Column12|收益率(%),Column13|市场利差(%),Column14|有效利差(%),Column15|基础久期,Column16|利差久期,Column17|一年内久期,Column18|利差凸性,Column19|基点价值,Column20|付息频率,Column21|票面利率,Column22|起息日期,Column23|到期日期";

        #endregion

        /// <summary>
        /// 含权债券 专用表头
        /// </summary>
        #region 含权债券
        /// <summary>
        /// 含权债券 -> 估值及久期分析
        /// </summary>
        public const string IncludingBondAnalysisColumnName = "{0},交易日期,清算速度,结算日期,债券净价,债券全价,应计利息,到期年限,收益率,行权到期年限,赎回/回售收益率,有效久期,有效凸性,基点价值";
        /// <summary>
        /// Has five entries, one more than the fixed and floating first rows, because the China
        /// bond valuation appears twice: to maturity (到期) and to exercise (行权).
        /// </summary>
        public const string IncludingBondAnalysisFirstRow = "中债估值(到期),中债估值(行权),历史分析,即时分析,模拟分析";
        /// <summary>
        /// Positional keys for IncludingBondAnalysisColumnName, 14 on each side. dueYears and
        /// execDueYears separate years to maturity from years to exercise, and saleYield sits under
        /// 赎回/回售收益率; there is no remainYears key as in the fixed-rate list.
        /// </summary>
        public const string IncludingBondAnalysisColumnField = "bondName,tradeDate,liquidationSpeed,balanceDate,netPrice,fullPrice,interest,dueYears,yield,execDueYears,saleYield,duration,convexity,pointValue";

        /// <summary>
        /// 含权债券 日内成交分析 价格明细报表 表头
        /// </summary>
        public const string IncludingBondDayPriceDetial =
            "Column1|序号,Column2|报价方式,Column3|报价时间,Column4|报价方,今日报价^Column5|速度,Column6|面额(万元),Column7|净价,Column8|收益率(%),买入^" +
            "Column9|净价差额,Column10|收益率差(BP),价差^Column11|收益率(%),Column12|净价,Column13|面额(万元),Column14|速度,卖出";

        /// <summary>
        /// 含权债券 日内成交分析 行情 表头
        /// </summary>
        public const string IncludingBondDayQuotation =
            "Column1|序号,Column2|债券代码,Column3|债券简称,Column4|交易方式,Column5|最新净价,Column6|最新收益率,Column7|成交量(万元),Column8|涨跌幅(%),Column91|加权平均净价,Column9|加权平均收益率,Column10|开盘净价,Column11|最高净价,Column12|最低净价,Column13|开盘收益率,Column14|最高收益率,Column15|最低收益率,2012-04-05";

        /// <summary>
        /// 含权债券 日内成交分析 成交明细报表 表头
        /// </summary>
        public const string IncludingBondDayTurnoverDetial =
            "Column1|序号,Column2|债券代码,Column3|债券简称,Column4|时间,Column5|交易方式,Column6|最新净价,Column7|最新收益率,Column8|成交量(万元),Column9|涨跌幅(%),Column10|加权平均净价,Column11|加权平均收益率";
        /// <summary>
        /// 含权债券 月度成交分析 每日报价明细报表 表头
        /// </summary>
        public const string IncludingBondMonthHistoryPrice =
            "Column1|序号,Column2|报价方式,Column3|报价日期,Column4|报价时间,Column5|报价方,报价^Column6|速度,Column7|面额(万元),Column8|净价,Column9|收益率(%),买入^Column10|净价差额,Column11|收益率差(BP),价差^Column12|收益率(%),Column13|净价,Column14|面额(万元),Column15|速度,卖出";

        /// <summary>
        /// 含权债券 月度成交分析 每日行情 表头
        /// </summary>            
        public const string IncludingBondMonthDayQuotation =
            "Column1|序号,Column2|债券代码,Column3|债券简称,Column4|成交日期,Column5|交易方式,Column6|收盘净价,Column7|收盘收益率,Column8|成交量(万元),Column9|涨跌幅(%),Column10|加权平均净价,Column11|加权平均收益率,Column12|开盘净价,Column13|最高净价,Column14|最低净价,Column15|开盘收益率,Column16|最高收益率,Column17|最低收益率";

        /// <summary>
        /// 含权债券 月度成交分析 成交汇总 表头
        /// </summary>
        public const string IncludingBondMonthTurnoverDetial =
            "Column1|序号,Column2|债券代码,Column3|债券简称,Column41|成交日期,Column4|时间,Column5|交易方式,Column6|成交净价,Column7|成交收益率,Column8|成交量(万元),Column9|涨跌幅(%),Column10|加权平均净价,Column11|加权平均收益率";

        /// <summary>
        ///  含权债券 现券分析 计算结果
        /// </summary>
        public const string IncludingBondCalculateResult =
            "Column2|结算日期,Column3|代码,Column4|简称,Column6|交易日期,Column7|清算速度,Column9|净价,Column10|全价,Column11|应计利息,Column5|到期年限,Column12|收益率,Column13|行权到期年限,Column14|赎回/回售收益率,Column15|有效久期,Column16|有效凸性,Column18|基点价值,Column20|付息频率,Column21|票面利率,Column22|起息日期,Column23|到期日期";

        #endregion

        /// <summary>
        /// 可转债专用报表
        /// </summary>
        #region 可转债
        /// <summary>
        /// 可转债 -> 转股条款 -> 可转债余额预警
        /// </summary>
        public const string ConvertibleBondBalanceWarn =
            "Column0|债券代码,Column1|债券名称,Column2|发行总额(万元),Column3|已转股面额(万元),Column4|已回售面额(万元),Column5|已赎回面额(万元),Column6|债券余额(万元),Column7|余额占比";
        /// <summary>
        /// 可转债 -> 转股条款 -> 转股溢价率散点图
        /// </summary>
        public const string ConvertibleBondScatter =
            "Column0|证券代码,Column1|证券简称,Column2|转股溢价率(%),Column3|纯债溢价率(%),Column4|平价底价溢价率(%),Column5|类型,Column6|日期";
        /// <summary>
        /// 可转债 -> 转股条款 -> 转股进度
        /// </summary>
        public const string ConvertibleBondProvisionProgress =
            "Column0|债券代码,Column1|债券名称,Column2|余额占比, ^Column3|日期,Column4|进度条,进入转股期^Column5|日期,Column6|进度条,进入赎回期^Column7|日期,Column8|进度条,进入回售期^Column9|日期,Column10|进度条,到期日期^Column11|下次付息日,  ";
        /// <summary>
        /// 可转债 -> 转股条款 -> 回售条款
        /// </summary>
        public const string ConvertibleBondBackSaleTrack =
            "Column0|债券代码,Column1|债券名称,Column2|触发条件,Column3|回售起始日,Column4|回售价,Column5|转股价,Column6|触发价,Column7|触发进度,Column8|进度条,Column9|触发情况,Column10|触发日期,Column11|触发次数,Column12|每年可回售次数,Column13|回售条款";
        /// <summary>
        /// 可转债 -> 转股条款 -> 赎回条款
        /// </summary>
        public const string ConvertibleBondRansomTrack =
            "Column0|债券代码,Column1|债券名称,Column2|触发条件,Column3|赎回起始日,Column4|赎回价,Column5|转股价,Column6|触发价,Column7|触发进度,Column8|进度条,Column9|触发情况,Column10|触发日期,Column11|触发次数,Column12|每年可赎回次数,Column13|赎回条款";
        /// <summary>
        /// 可转债 -> 转股条款 -> 修正条款
        /// </summary>
        public const string ConvertibleBondCorrectTrack =
            "Column0|债券代码,Column1|债券名称,Column2|触发条件,Column3|修正起始日,Column4|转股价,Column5|触发价,Column6|触发进度,Column7|进度条,Column8|触发情况,Column9|触发日期,Column10|触发次数,Column11|修正价格底线说明,Column12|向下修正条款";
        /// <summary>
        /// 可转债 -> 回售 / 赎回条款 -> 分页配息情况赎回条款
        /// </summary>
        public const string ConvertibleBondInterestRate =
            "Column0|债券代码,Column1|债券名称, ^Column2|第1年,Column3|第2年,Column4|第3年,Column5|第4年,Column6|第5年,Column7|第6年,第N年利率^Column8|利率说明,Column9|补偿利率,Column10|补偿利率说明,  ";

        #endregion

        /// <summary>
        /// 假期收益类型专用表头 
        /// </summary>
        #region 假期收益

        #region 持有期交易
        //报价钱前三行
        public const string HoldingPeriodTradeFirstRow = "买入,卖出";
        /// <summary>
        /// Leads with a single-space label, so the first column has a blank heading; nine trade
        /// labels follow, ten entries in all, matched to col1 to col10.
        /// </summary>
        public const string HoldingPeriodTradeColumnName = " ,交易日期,清算速度,结算日期,剩余年限,净价,全价,应计利息,收益率(%),结算金额(元)";
        /// <summary>
        /// The numbering follows list position, so col1 is the blank first column and col10 is
        /// 结算金额(元).
        /// </summary>
        public const string HoldingPeriodTradeColumnField = "col1,col2,col3,col4,col5,col6,col7,col8,col9,col10";

        #endregion
        #region 持有期损益
        //第一列不定
        //首行第一列需要合并单元格:投资收入,减:投资成本..
        //第二列为 持有期投资
        //第三列为 买入到期 
        //第四列为 买入卖出

        /// <summary>
        /// 假期收益类型 -- 持有期收益
        /// </summary>
        public const string HoldingPeriodYieldFirstRow = "持有期收益率,复利年收益率,单利年收益率";
        /// <summary>
        /// Has three entries: a blank first heading, then the yields without and with the funding
        /// cost deducted.
        /// </summary>
        public const string HoldingPeriodYieldColumnName = " ,不计资金成本,扣除资金成本";
        /// <summary>
        /// col1 pairs with the blank heading, col2 with 不计资金成本 and col3 with 扣除资金成本.
        /// </summary>
        public const string HoldingPeriodYieldColumnField = "col1,col2,col3";
        /// <summary>
        /// 假期收益类型专用列名  -- 持有期损益
        /// </summary>
        public const string HoldingPeriodProfitLossColumnName = "卖出交易收入,    减:买入交易支出,资本利得,    减:营业税,    减:卖出手续费,    减:买入手续费,一.资本利得(税后),    应计利息变化,        加:付息收入,    利息收入,        减:利息税,二.利息收入(税后),三.再投资收益(税后),四.收益合计,    减:资金成本,五.扣除资金成本后收益";
        /// <summary>
        /// Keys col1 to col16 match the 16 profit-and-loss labels by position; for example, col7 is
        /// 一.资本利得(税后) and col16 is 五.扣除资金成本后收益. The labels' leading spaces (four or eight) are part
        /// of the values and show nesting, so trimming entries while splitting would flatten that
        /// indentation.
        /// </summary>
        public const string HoldingPeriodProfitLossColumnField = "col1,col2,col3,col4,col5,col6,col7,col8,col9,col10,col11,col12,col13,col14,col15,col16";
        //1.现金流详情
        public const string HoldingPeriodCashFlowIndicator = "投资开始,投资结束,期间派息";
        /// <summary>
        /// Uses the key|label form, unlike the plain cash-flow lists: Column0 is the time 时间 and
        /// Column1 the amount 金额, shown alongside the three indicator names above.
        /// </summary>
        public const string HoldingPeriodCashFlowColumn = "Column0|时间,Column1|金额";
        #endregion
        
        #region 债券信息

        
        /// <summary>
        /// The 18 labels interleave two sequences instead of following one reading order; see the
        /// key order in HoldingPeriodBondInfoColumn.
        /// </summary>
        public const string HoldingPeriodBondInfoHeader = "债券简称,发行期限,债券类型,剩余年限,当期票面利率(%),剩余天数,最新债券评级,最新份额(亿元),最新主体评级,下一付息日,上市地点,距付息日天数,发行日期,付息频率,起息日期,内含特殊条款,到期日期,条款行权日";
        /// <summary>
        /// Keys match labels by position, not by number: 债券简称 takes Column0, 发行期限 Column6, 债券类型
        /// Column1, and so on, alternating between Column0–5, 9, 11, 12 and Column6–8, 13–17, 21.
        /// Reordering either list alone puts labels over the wrong data.
        /// </summary>
        public const string HoldingPeriodBondInfoColumn = "Column0,Column6,Column1,Column7,Column2,Column8,Column3,Column13,Column4,Column14,Column5,Column15,Column9,Column16,Column11,Column17,Column12,Column21";
        #endregion


        #region 行情查询
        /// <summary>
        /// 假期收益类型专用报表
        /// </summary>
        #region 持有期收益 日内价格明细

        public const string HoldingPeriodDayPriceDetial =
            "Column1|序号,Column2|报价方式,Column3|报价时间,Column4|报价方,今日报价^Column5|速度,Column6|面额(万元),Column7|净价,Column8|收益率(%),买入^" +
            "Column9|净价差额,Column10|收益率差(BP),价差^Column11|收益率(%),Column12|净价,Column13|面额(万元),Column14|速度,卖出";

        #endregion

        #region 持有期收益 日内价格行情

        /// <summary>
        /// Each entry is key|label, and the keys are identifiers rather than ordinals: Column91 for
        /// 加权平均净价 sits between Column8 and Column9. The last entry has no key, as in
        /// FixedBondDayQuotation.
        /// </summary>
        public const string HoldingPeriodDayQuotation =
            "Column1|序号,Column2|债券代码,Column3|债券简称,Column4|交易方式,Column5|最新净价,Column6|最新收益率,Column7|成交量(万元),Column8|涨跌幅(%),Column91|加权平均净价,Column9|加权平均收益率,Column10|开盘净价,Column11|最高净价,Column12|最低净价,Column13|开盘收益率,Column14|最高收益率,Column15|最低收益率,2012-04-05";

        #endregion


        #region 持有期收益 日内历史成交明细报表
        /// <summary>
        /// Has eleven keyed columns, Column1 to Column11 in numeric order, and no unkeyed trailing
        /// entry, unlike HoldingPeriodDayQuotation.
        /// </summary>
        public const string HoldingPeriodDayTurnoverDetial =
            "Column1|序号,Column2|债券代码,Column3|债券简称,Column4|时间,Column5|交易方式,Column6|最新净价,Column7|最新收益率,Column8|成交量(万元),Column9|涨跌幅(%),Column10|加权平均净价,Column11|加权平均收益率";
        #endregion

        #region 持有期收益 月度每日报价明细
        /// <summary>
        /// Four '^'-separated groups, each ending with an unkeyed caption: 报价 over Column1–5, 买入
        /// over the bid side Column6–9, 价差 over the spread Column10–11, and 卖出 over the offer side
        /// Column12–15. The offer side lists its columns in the reverse order of the bid side.
        /// </summary>
        public const string HoldingPeriodMonthHistoryPrice =
            "Column1|序号,Column2|报价方式,Column3|报价日期,Column4|报价时间,Column5|报价方,报价^Column6|速度,Column7|面额(万元),Column8|净价,Column9|收益率(%),买入^Column10|净价差额,Column11|收益率差(BP),价差^Column12|收益率(%),Column13|净价,Column14|面额(万元),Column15|速度,卖出";
        #endregion

        #region 持有期收益 月度每日行情

        /// <summary>
        /// Has seventeen keyed columns, Column1 to Column17 in order, with closing labels (收盘净价,
        /// 收盘收益率) where the intraday quote layout uses latest ones.
        /// </summary>
        public const string HoldingPeriodMonthDayQuotation =
            "Column1|序号,Column2|债券代码,Column3|债券简称,Column4|成交日期,Column5|交易方式,Column6|收盘净价,Column7|收盘收益率,Column8|成交量(万元),Column9|涨跌幅(%),Column10|加权平均净价,Column11|加权平均收益率,Column12|开盘净价,Column13|最高净价,Column14|最低净价,Column15|开盘收益率,Column16|最高收益率,Column17|最低收益率";
        #endregion

        #region 持有期收益 月度成交汇总
        /// <summary>
        /// The date column 成交日期 uses key Column41 and sits between Column3 and Column4, so keys
        /// cannot be assumed to follow display order numerically.
        /// </summary>
        public const string HoldingPeriodMonthTurnoverDetial =
            "Column1|序号,Column2|债券代码,Column3|债券简称,Column41|成交日期,Column4|时间,Column5|交易方式,Column6|成交净价,Column7|成交收益率,Column8|成交量(万元),Column9|涨跌幅(%),Column10|加权平均净价,Column11|加权平均收益率";
        #endregion

        #region 计算结果
        /// <summary>
        /// Six '^'-separated groups. The first (code, name, face amount, funding cost) ends with a
        /// single-space caption; the rest are captioned 买入, 卖出, 不计资金成本, 扣除资金成本 and 持有期损益(元). Labels
        /// repeat across groups, e.g. 结算日期 under 买入 (Column5) and under 卖出 (Column9), so the keys
        /// Column1 to Column23, not the label text, tell columns apart.
        /// </summary>
        public const string HoldingPeriodCalculateResult =
            "Column1|债券代码,Column2|债券简称,Column3|交易面额(万元),Column4|资金成本, ^Column5|结算日期,Column6|净价,Column7|全价,Column8|结算金额,买入^Column9|结算日期,Column10|净价,Column11|全价,Column12|结算金额,卖出^Column13|持有期收益率,Column14|复利年收益率,Column15|单利年收益率,不计资金成本^Column16|持有期收益率,Column17|复利年收益率,Column18|单利年收益率,扣除资金成本^Column19|资本利得(税后),Column20|利息收入(税后),Column21|再投资收益(税后),Column22|收益合计,Column23|扣除成本后收益,持有期损益(元)";
        #endregion

        #endregion
        #endregion

        /// <summary>
        /// 质押式交易分析专用表头  
        /// </summary>
        #region 质押式交易分析
        #region 报价前两行  券信息
        public const string PledgedRepoTradeHeader =
            "回购券面额(万元),折算比例,交易日期,回购期限(天),清算速度,最新回购利率(%),首次结算日期,到期结算日期,首次结算应计利息,到期结算应计利息,资金占用天数,回购利率(%),首次结算金额(元),到期结算金额(元),首次结算方式,到期结算方式";
        /// <summary>
        /// Sixteen generic keys matched by position to PledgedRepoTradeHeader; for example, col6 is
        /// 最新回购利率(%) and col16 is 到期结算方式.
        /// </summary>
        public const string PledgedRepoTradeColumn = "col1,col2,col3,col4,col5,col6,col7,col8,col9,col10,col11,col12,col13,col14,col15,col16";
        #endregion

        #region 质押式回购损益

        /// <summary>
        /// Two party captions, 正回购方 and 逆回购方, for the repo profit-and-loss block below.
        /// </summary>
        public const string PledgedRepoRepurchaseFirstRow = "正回购方,逆回购方";
        /// <summary>
        /// Eight labels: a caption column 期间损益(元), then line items ending in 总损益, with the 减: and
        /// 加: prefixes marking subtracted and added items.
        /// </summary>
        public const string PledgedRepoRepurchaseHeader =
            "期间损益(元),首次成交金额,到期还款金额,回购利息,减:回购手续费,加:期间利息收入,减:债券利息税,总损益";
        /// <summary>
        /// Eight keys for eight labels, but the numbering skips col7: 减:债券利息税 pairs with col8 and
        /// 总损益 with col9, and no label is paired with col7.
        /// </summary>
        public const string PledgedRepoRepurchaseColumn = "col1,col2,col3,col4,col5,col6,col8,col9";
        #endregion
        #region 债券信息
        /// <summary>
        /// Twenty-one bond-info labels in a single reading order, matched to Column0 through
        /// Column20 below.
        /// </summary>
        public const string PledgedRepoBondInfoHeader = "债券简称,债券类型,当期票面利率(%),最新债券评级,最新主体评级,上市地点,发行期限,剩余年限,剩余天数,发行日期,上市日期,起息日期,到期日期,最新份额(亿元),下一付息日,距付息日天数,付息频率,内含特殊条款,前收盘全价,最新全价,最新到期收益率";
        /// <summary>
        /// Unlike HoldingPeriodBondInfoColumn, these keys run in order, so the n-th label takes
        /// Column(n-1): 债券简称 is Column0 and 最新到期收益率 is Column20.
        /// </summary>
        public const string PledgedRepoBondInfoColumn = "Column0,Column1,Column2,Column3,Column4,Column5,Column6,Column7,Column8,Column9,Column10,Column11,Column12,Column13,Column14,Column15,Column16,Column17,Column18,Column19,Column20";
        #endregion


        #region 行情查询
        /// <summary>
        /// 质押式交易分析专用报表
        /// </summary>

        #region 质押式交易分析 日内行情

        public const string PledgedRepoDayQuotation =
            "Column1|序号,Column2|回购代码,Column3|开盘利率,Column4|最高利率,Column5|最低利率,Column6|最新利率,Column7|成交量(万元),Column8|加权平均利率,Column91|前收盘利率,Column9|前加权平均利率,2012-04-05";

        #endregion

        #region 质押式交易分析 日内历史成交明细报表
        /// <summary>
        /// Keys Column1 to Column11 in order, then one unkeyed entry at the end, as in
        /// PledgedRepoDayQuotation.
        /// </summary>
        public const string PledgedRepoDayTurnoverDetial =
            "Column1|序号,Column2|回购代码,Column3|时间,Column4|开盘利率,Column5|最高利率,Column6|最低利率,Column7|最新利率,Column8|成交量(万元),Column9|加权平均利率,Column10|前收盘利率,Column11|前加权平均利率,2012-04-05";
        #endregion
        #region 质押式交易分析 每日行情

        /// <summary>
        /// Same eleven-column shape as the intraday detail, with 日期 in place of 时间, 收盘利率 in place
        /// of 最新利率, and no unkeyed trailing entry.
        /// </summary>
        public const string PledgedRepoMonthDayQuotation =
            "Column1|序号,Column2|回购代码,Column3|日期,Column4|开盘利率,Column5|最高利率,Column6|最低利率,Column7|收盘利率,Column8|成交量(万元),Column9|加权平均利率,Column10|前收盘利率,Column11|前加权平均利率";
        #endregion
        #endregion

        #region 计算结果
        //回购简称  回购期限（天）   回购券面额（万元）   资金占用天数（天）    最新回购利率（%）    回购利率（%）     结算速度      抵押券债券简称       抵押券折算比例
        //交易日    结算日      应计利息    结算金额（元）  首次结算方式      首次交易    结算日  应计利息    结算金额（元）  到期结算方式   到期交易       首次成交金额（元）   到期还款金额（元） 回购利息（元） 总损益（元）  正回购方        首次成交金额（元）   到期还款金额（元） 回购利息（元） 总损益（元）    逆回购方
        public const string PledgedRepoCalculateResult =
            "Column2|回购简称,Column3|回购期限(天),Column4|回购券面额(万元),Column5|资金占用天数(天),Column6|最新回购利率(%),Column7|回购利率(%),Column8|清算速度,Column9|抵押券,Column10|折算比例, " +
            "^Column12|交易日,Column13|结算日,Column14|应计利息,Column15|结算金额(元),Column11|首次结算方式,首次交易" +
            "^Column17|结算日,Column18|应计利息,Columna19|结算金额(元),Column111|到期结算方式,到期交易" +
            "^Column20|首次成交金额(元),Column21|到期还款金额(元),Column22|回购利息(元),Column23|总损益(元),正回购方" +
            "^Column24|首次成交金额(元),Column25|到期还款金额(元),Column26|回购利息(元),Column27|总损益(元),逆回购方";
        #endregion
        #endregion
        /// <summary>
        /// 买断式交易分析专用表头  
        /// </summary>
        #region 买断式交易分析 单券（现金流不定）
        #region 债券信息   同质押式交易分析保持一致
        public const string OutrightSingleBondInfoHeader = "债券简称,发行日期,债券类型,上市日期,当期票面利率,起息日期,最新评级,到期日期,上市地点,最新份额(亿元),发行期限,付息频率,剩余年限,内含特殊条款,剩余天数,条款行权日,下一付息日,前收盘全价,距付息日天数, ";
        /// <summary>
        /// The header ends with a single-space label and this list with an empty key after the
        /// final comma. String.Split(',') keeps that empty last item, giving 20 entries on each
        /// side. The order interleaves as in HoldingPeriodBondInfoColumn, e.g. 发行日期 takes Column9
        /// and 条款行权日 takes Column21.
        /// </summary>
        public const string OutrightSingleBondInfoField = "Column0,Column9,Column1,Column10,Column2,Column11,Column3,Column12,Column5,Column13,Column6,Column16,Column7,Column17,Column8,Column21,Column14,Column19,Column15,";
        #endregion
        #region 报价前两行
        /// <summary>
        /// Two captions, 首次交易 and 到期交易, for the first and maturity legs.
        /// </summary>
        public const string OutrightSingleTradeFirstRow = "首次交易,到期交易";
        /// <summary>
        /// Eleven labels beginning with the unit label 单位(元), paired by position with col1 to
        /// col11.
        /// </summary>
        public const string OutrightSingleTradeHeader = "单位(元),交易日期,清算速度,结算日期,债券净价,债券全价,应计利息,收益率(%),资金占用天数,回购利率(%),回购券面额(万元)";
        /// <summary>
        /// col1 takes 单位(元), col8 takes 收益率(%) and col11 takes 回购券面额(万元).
        /// </summary>
        public const string OutrightSingleTradeField = "col1,col2,col3,col4,col5,col6,col7,col8,col9,col10,col11";
        #endregion
        #region 损益
        /// <summary>
        /// Same two party captions as the pledged repo block.
        /// </summary>
        public const string OutrightSingleRepurchaseFirstRow = "正回购方,逆回购方";
        /// <summary>
        /// Ten labels plus an empty one produced by the final comma, so a comma split yields 11
        /// items to match col1 to col11. Compared with the pledged version, it adds 回购净损益 and
        /// 加:债券买卖损益 before 总损益.
        /// </summary>
        public const string OutrightSingleRepurchaseHeader = "投资损益(元),首次成交金额,到期还款金额,回购利息,减:回购手续费,加:期间利息收入,减:债券利息税,回购净损益,加:债券买卖损益,总损益,";
        /// <summary>
        /// col11 therefore pairs with the empty last label, and 总损益 is col10.
        /// </summary>
        public const string OutrightSingleRepurchaseField = "col1,col2,col3,col4,col5,col6,col7,col8,col9,col10,col11";
        #endregion
        #region 买卖情况
        /// <summary>
        /// Ten labels for the sale and buy-back dates, prices and fees, ending with the resulting
        /// 买卖损益(元).
        /// </summary>
        public const string OutrightSingleSellHeader = "卖出日期,卖出净价,卖出全价,买入日期,买入净价,买入全价,买卖券面额(万元),卖出手续费(元),买入手续费(元),买卖损益(元)";
        /// <summary>
        /// Positional keys: col1 is 卖出日期, col4 is 买入日期, col7 is 买卖券面额(万元) and col10 is 买卖损益(元).
        /// </summary>
        public const string OutrightSingleSellField = "col1,col2,col3,col4,col5,col6,col7,col8,col9,col10";
        #endregion
        #region 行情查询
        //指标名称   开盘利率 最高利率   最低利率  最新利率   成交量   加权平均利率  昨收利率  前加权平均利率   
        public const string OutrightSingleDayQuotation =
            "^Column0|交易品种,Column1|开盘利率,Column2|最高利率,Column3|最低利率,Column4|最新利率,Column5|成交量(万元),Column6|加权平均利率,Column7|前收盘利率,Column8|前加权平均利率,empty";
        //指标名称   时间   开盘利率 最高利率   最低利率  最新利率   成交量   加权平均利率  昨收利率  前加权平均利率   
        public const string OutrightSingleDayTurnoverDetial =
            "^Column0|交易品种,Column1|时间,Column2|开盘利率,Column3|最高利率,Column4|最低利率,Column5|最新利率,Column6|成交量(万元),Column7|加权平均利率,Column8|前收盘利率,Column9|前加权平均利率,empty";
        //指标名称   日期   开盘利率  最高利率   最低利率  收盘利率   成交量  加权平均利率  昨收利率   前加权平均利率
        public const string OutrightSingleMonthDayQuotation =
            "^Column0|交易品种,Column1|交易日期,Column2|开盘利率,Column3|最高利率,Column4|最低利率,Column5|最新利率,Column6|成交量(万元),Column7|加权平均利率,Column8|前收盘利率,Column9|前加权平均利率,empty";

        #endregion
        #region 计算结果
        //回购简称  回购期限（天）   回购券面额（万元）   回购利率     抵押券
        //首次交易日期  清算速度    净价    全价    收益率  
        //到期交易日期   清算速度   净价    全价    收益率   
        //首次成交金额  到期还款金额 回购利息 总损益 正回购 
        //首次成交金额  到期还款金额 回购利息 总损益 逆回购
        public const string OutrightSingleCalculateResult =
            "Column2|回购简称,Column3|回购期限(天),Column4|回购券面额(万元),Column5|回购利率(%),Column6|抵押券, " +
            // 首次交易
            "^Column7|首次交易日期,Column111|清算速度,Column8|净价,Column9|全价,Column10|收益率,首次交易" + 
            // 到期交易
            "^Column12|到期交易日期,Column112|清算速度,Column13|净价,Column14|全价,Column15|收益率,到期交易" +
            "^Column17|首次成交金额,Column18|到期还款金额,Columna19|回购利息,Column20|总损益,正回购" +
            "^Column21|首次成交金额,col2|到期还款金额,col3|回购利息,col4|总损益,逆回购";
            

        #endregion
        #endregion
        #region 买断式交易分析 多券（现金流不定）
        #region 债券信息
        /// <summary>
        /// Identical to OutrightSingleBondInfoHeader, single-space final label included, giving 20
        /// entries after a comma split.
        /// </summary>
        public const string OutrightMultiBondInfoHeader = "债券简称,发行日期,债券类型,上市日期,当期票面利率,起息日期,最新评级,到期日期,上市地点,最新份额(亿元),发行期限,付息频率,剩余年限,内含特殊条款,剩余天数,条款行权日,下一付息日,前收盘全价,距付息日天数, ";
        /// <summary>
        /// Identical to OutrightSingleBondInfoField, with the same interleaved key order and empty
        /// final key, so the pair stays matched at 20 items.
        /// </summary>
        public const string OutrightMultiBondInfoField = "Column0,Column9,Column1,Column10,Column2,Column11,Column3,Column12,Column5,Column13,Column6,Column16,Column7,Column17,Column8,Column21,Column14,Column19,Column15,";
        #endregion
        #region 报价及追加交易 全制表头
        /// <summary>
        /// Seven labels plus a single-space eighth, matching col1 to col8 below.
        /// </summary>
        public const string OutrightMultiTradeHeader = "清算速度,回购期限(天),首次交易日期,资金占用天数,首次结算日期,到期结算日期,回购利率(%), ";
        /// <summary>
        /// col1 is 清算速度, col7 is 回购利率(%), and col8 pairs with the blank label.
        /// </summary>
        public const string OutrightMultiTradeField = "col1,col2,col3,col4,col5,col6,col7,col8";
        #endregion
        #region 追加质押 第一列不定（收益分析）
        /// <summary>
        /// Leg captions 首次交易 and 到期交易 for the additional-pledge return table.
        /// </summary>
        public const string OutrightMultiAddTradeFirstRow = "首次交易,到期交易";
        /// <summary>
        /// Seven labels starting with 单位(元), one per key in OutrightMultiAddTradeField.
        /// </summary>
        public const string OutrightMultiAddTradeHeader =
            "单位(元),结算日期,债券净价,债券全价,应计利息,收益率(%),期间利息收入";
        /// <summary>
        /// col1 to col7 by position; col7 is 期间利息收入.
        /// </summary>
        public const string OutrightMultiAddTradeField = "col1,col2,col3,col4,col5,col6,col7";
        #endregion
        #region 追加买卖情况 全制表头
        /// <summary>
        /// Eight labels that alternate sell and buy figures: dates, net prices, full prices, then
        /// fees.
        /// </summary>
        public const string OutrightMultiAddSellInfoHeader =
            "卖出日期,买入日期,卖出净价(元),买入净价(元),卖出全价(元),买入全价(元),卖出手续费(元),买入手续费(元)";
        /// <summary>
        /// col1 is 卖出日期 and col2 is 买入日期, through to col8, 买入手续费(元).
        /// </summary>
        public const string OutrightMultiAddSellInfoField = "col1,col2,col3,col4,col5,col6,col7,col8";
        #endregion
        #region 买断式交易分析 多券收益情况 第一列不定
        /// <summary>
        /// Party captions, as in the single-bond block.
        /// </summary>
        public const string OutrightMultiRepurchaseFirstRow = "正回购方,逆回购方";
        /// <summary>
        /// Ten labels, the first a single space that leaves the caption column untitled.
        /// OutrightSingleRepurchaseHeader instead titles that column and ends with an empty label.
        /// </summary>
        public const string OutrightMultiRepurchaseHeader =
            " ,首次成交金额,到期还款金额,回购利息,减:回购手续费,加:期间利息收入,减:债券利息税,回购净损益,加:债券买卖损益,总损益";
        /// <summary>
        /// col1 pairs with the blank heading and col10 with 总损益; there is no trailing empty item,
        /// so there are ten entries on each side.
        /// </summary>
        public const string OutrightMultiRepurchaseField = "col1,col2,col3,col4,col5,col6,col7,col8,col9,col10";
        #endregion
        #region 买卖情况 表头
        /// <summary>
        /// Six labels for the repo summary, matched to col1 to col6.
        /// </summary>
        public const string OutrightMultiSellHeader = "回购券面额,回购利率,回购手续费,期间利息收入,首次成交金额,到期还款金额";
        /// <summary>
        /// Runs from col1, 回购券面额, to col6, 到期还款金额, in label order.
        /// </summary>
        public const string OutrightMultiSellField = "col1,col2,col3,col4,col5,col6";
        #endregion

        /// <summary>
        /// Twenty-two key|label entries with lowercase keys col2 to col23 and no '^' groups.
        /// First-leg figures occupy col6–col9, maturity-leg figures col10–col13, the tax setting
        /// col14, and the interim sale and buy-back details col15–col23.
        /// </summary>
        public const string OutrightMultiMortgageSecurities =
            "col2|债券代码,col3|债券简称,col4|券面总额(万元),col5|期间利息收入(元),col6|首次交易净价(元),col7|首次应计利息(元),col8|首次交易全价(元),col9|首次交易收益率(%),col10|到期交易净价(元),col11|到期应计利息(元),col12|到期交易全价(元),col13|到期交易收益率(%),col14|税费设定,col15|期间卖出,col16|卖出日期,col17|卖出净价(元),col18|卖出全价(元),col19|卖出手续费(元),col20|买入日期,col21|买入净价(元),col22|买入全价(元),col23|买入手续费(元)";

        #region 行情查询
        /// <summary>
        /// 日内 历史行情
        /// </summary>
        public const string OutrightMultiDayQuotation =
            "Column1|序号,Column2|交易品种,Column3|开盘利率,Column4|最高利率,Column5|最低利率,Column6|最新利率,Column7|成交量(万元),Column8|加权平均利率,Column91|前收盘利率,Column9|前加权平均利率,2012-04-09";
        /// <summary>
        /// 行内 历史成交明细
        /// </summary>
        public const string OutrightMultiDayTurnoverDetial =
            "Column1|序号,Column2|交易品种,Column3|时间,Column4|开盘利率,Column5|最高利率,Column6|最低利率,Column7|最新利率,Column8|成交量(万元),Column9|加权平均利率,Column10|前收盘利率,Column11|前加权平均利率,2012-04-09";
        /// <summary>
        /// 日内 每日行情
        /// </summary>
        public const string OutrightMultiMonthDayQuotation =
            "Column1|序号,Column2|交易品种,Column3|交易日期,Column4|开盘利率,Column5|最高利率,Column6|最低利率,Column7|最新利率,Column8|成交量(万元),Column9|加权平均利率,Column10|前收盘利率,Column11|前加权平均利率";
        
        /// <summary>
        /// 拆借
        /// 最新行情
        /// </summary>
        public const string LasetQuotationChaiJie = "^Column0|拆借代码,Column1|开盘利率,Column2|最高利率,Column3|最低利率,Column4|最新利率,Column5|成交量(万元),Column6|加权平均利率,Column7|前收盘利率,Column8|前加权平均利率,empty";
        /// <summary>
        /// 拆借
        /// 日内行情
        /// </summary>
        public const string RiNeiQuotationChaiJie = "^Column0|拆借代码,Column1|时间,Column2|开盘利率,Column3|最高利率,Column4|最低利率,Column5|最新利率,Column6|累计成交量(万元),Column7|加权平均利率,Column8|前收盘利率,Column9|前加权平均利率,empty";
        /// <summary>
        /// 回购
        /// 最新行情
        /// </summary>
        public const string LasetQuotationHuiGou = "^Column0|回购代码,Column1|开盘利率,Column2|最高利率,Column3|最低利率,Column4|最新利率,Column5|成交量(万元),Column6|加权平均利率,Column7|前收盘利率,Column8|前加权平均利率,empty";
        /// <summary>
        /// 回购
        /// 日内行情
        /// </summary>
        public const string RiNeiQuotationHuiGou = "^Column0|回购代码,Column1|时间,Column2|开盘利率,Column3|最高利率,Column4|最低利率,Column5|最新利率,Column6|累计成交量(万元),Column7|加权平均利率,Column8|前收盘利率,Column9|前加权平均利率,empty";
        /// <summary>
        /// 拆借回购
        /// 月内行情
        /// </summary>
        public const string JinyiyueQuotation = "^Column0|拆借代码,Column1|时间,Column2|开盘利率,Column3|最高利率,Column4|最低利率,Column5|最新利率,Column6|成交量(万元),Column7|加权平均利率,Column8|前收盘利率,Column9|前加权平均利率,empty";

        /// <summary>
        /// 拆借 
        /// 最新 日内成交明细
        /// </summary>
        public const string LasetQuotationRiNeiChaiJie = "^Column0|拆借代码,Column1|时间,Column2|开盘利率,Column3|最高利率,Column4|最低利率,Column5|最新利率,Column6|累计成交量(万元),Column7|加权平均利率,Column8|前收盘利率,Column9|前加权平均利率,empty";
        /// <summary>
        /// 回购
        /// 最新 日内成交明细
        /// </summary>
        public const string LasetQuotationRiNeiHuiGou = "^Column0|回购代码,Column1|时间,Column2|开盘利率,Column3|最高利率,Column4|最低利率,Column5|最新利率,Column6|累计成交量(万元),Column7|加权平均利率,Column8|前收盘利率,Column9|前加权平均利率,empty";

        /// <summary>
        /// 需要设置文本对齐方式的列
        /// </summary>
        public const string NeedSetHAlignment = "开盘利率，最高利率，最低利率，最新利率，成交量(万元),累计成交量(万元),加权平均利率，前收盘利率，前加权平均利率";
        #endregion

        #region 远期 行情查询
        /// <summary>
        /// 远期
        /// 净价
        /// </summary>
        public const string YuanQiJingJia = "^Column0|交易品种,Column1|债券代码,Column2|债券简称,@@{0}^Column3|开盘远期净价,Column4|最高远期净价,Column5|最低远期净价,Column6|最新远期净价,Column7|加权平均远期净价,Column8|涨跌幅(%),Column9|前收盘远期净价,Column10|前加权平均远期净价,empty";
        /// <summary>
        /// 远期
        /// 收益率
        /// </summary>
        public const string YuanQiShouyilv = "^Column0|交易品种,Column1|债券代码,Column2|债券简称,@@{0}^Column11|开盘收益率,Column12|最高收益率,Column13|最低收益率,Column14|最新收益率,Column15|加权平均收益率,Column16|前收盘收益率,Column17|前加权平均收益率,empty";
        /// <summary>
        /// 远期
        /// 全部
        /// </summary>
        public const string YuanQiQuanBu = "^Column0|交易品种,Column1|债券代码,Column2|债券简称,@@{0}^Column3|开盘远期净价,Column4|最高远期净价,Column5|最低远期净价,Column6|最新远期净价,Column7|加权平均远期净价,Column8|涨跌幅(%),Column9|前收盘远期净价,Column10|前加权平均远期净价,Column11|开盘收益率,Column12|最高收益率,Column13|最低收益率,Column14|最新收益率,Column15|加权平均收益率,Column16|前收盘收益率,Column17|前加权平均收益率,empty";


        /// <summary>
        /// 远期
        /// 月内/历史
        /// 净价
        /// </summary>
        public const string YuanQiJingJia_lishi = "^Column0|债券代码,Column1|债券简称,Column2|交易日期,Column3|交易品种,@@^Column4|开盘远期净价,Column5|最高远期净价,Column6|最低远期净价,Column7|收盘远期净价,Column8|加权平均远期净价,Column9|涨跌幅(%),Column10|前收盘远期净价,Column11|前加权平均远期净价,##";
        /// <summary>
        /// 远期
        /// 月内/历史
        /// 收益率
        /// </summary>
        public const string YuanQiShouyilv_lishi = "^Column0|债券代码,Column1|债券简称,Column2|交易日期,Column3|交易品种,@@^Column12|开盘收益率,Column13|最高收益率,Column14|最低收益率,Column15|收盘收益率,Column16|加权平均收益率,Column17|前收盘收益率,Column18|前加权平均收益率,##";
        /// <summary>
        /// 远期
        /// 月内/历史
        /// 全部
        /// </summary>
        public const string YuanQiQuanBu_lishi = "^Column0|债券代码,Column1|债券简称,Column2|交易日期,Column3|交易品种,@@^Column4|开盘远期净价,Column5|最高远期净价,Column6|最低远期净价,Column7|收盘远期净价,Column8|加权平均远期净价,Column9|涨跌幅(%),Column10|前收盘远期净价,Column11|前加权平均远期净价,Column12|开盘收益率,Column13|最高收益率,Column14|最低收益率,Column15|收盘收益率,Column16|加权平均收益率,Column17|前收盘收益率,Column18|前加权平均收益率,##";

        /// <summary>
        /// Names the forward net-price and yield columns for horizontal alignment, matching the
        /// full forward layouts above. Its entries keep the ColumnN|label form except the first,
        /// which is a bare label.
        /// </summary>
        public const string YuanQiQuanBuNeedSetHAlignment =
            "开盘远期净价,Column4|最高远期净价,Column5|最低远期净价,Column6|最新远期净价,Column7|加权平均远期净价,Column8|涨跌幅(%),Column9|前收盘远期净价,Column10|前加权平均远期净价,Column11|开盘收益率,Column12|最高收益率,Column13|最低收益率,Column14|收盘收益率,Column15|加权平均收益率,Column16|前收盘收益率,Column17|前加权平均收益率";
        #endregion

        #endregion

        #region 拆借回购
        /// <summary>
        /// 拆借回购
        /// 交易信息明细
        /// </summary>
        public const string LendingAnalysisTradeInfoHeader = "清算速度, ,交易日期,结算日期,拆借期限(天),资金占用天数,到期交易日,最新拆借利率(%),到期结算日,拆借利率(%),期初金额(万元),期末金额(万元)";
        /// <summary>
        /// Twelve generic keys for the twelve LendingAnalysisTradeInfoHeader labels. The second
        /// label there is a single space, so col2 is the untitled column, and col12 is 期末金额(万元).
        /// </summary>
        public const string LendingAnalysisTradeInfoField = "col1,col2,col3,col4,col5,col6,col7,col8,col9,col10,col11,col12";

        #region 日内历史成交明细
        /// <summary>
        /// 拆借回购
        /// 日内历史成交明细
        /// </summary>
        public const string LendingAnalysisDayTurnoverDetial =
            "Column1|序号,Column2|拆借代码,Column3|时间,Column4|开盘利率,Column5|最新利率,Column6|最高利率,Column7|最低利率,Column8|成交量(万元),Column9|加权平均利率,Column10|前收盘利率,Column11|前加权平均利率,2012-04-09";
        #endregion

        #region 每日行情
        /// <summary>
        /// 拆借回购
        /// 每日行情
        /// </summary>
        public const string LendingAnalysisMonthDayQuotation = "^Column0|拆借代码,Column1|日期,Column2|开盘利率,Column3|最高利率,Column4|最低利率,Column5|收盘利率,Column6|成交量(万元),Column7|加权平均利率,Column8|前收盘利率,Column9|前加权平均利率,empty";
        #endregion

        #region 计算结果
        /// <summary>
        /// 拆借回购
        /// 计算结果
        /// </summary>
        public const string LendingAnalysisCalculateResult =
            "Column2|拆借代码,Column3|清算速度,Column4|交易日期,Column5|结算日期,Column6|拆借期限(天),Column7|资金占用天数,Column8|到期交易日,Column9|最新拆借利率,Column10|到期结算日,Column11|拆借利率(%),Column12|期初金额(万元),Column13|期末金额(万元)";
        #endregion
        #endregion

        #region 交易税费设置

        #region 交易 交易所 竞价 公司债 上海交易所
        /// <summary>
        /// Six labels in three rate/minimum pairs. 起点(元) appears three times, so only the keys in
        /// TaxSettingTradeBondSHField tell the minimums apart.
        /// </summary>
        public const string TaxSettingTradeBondSHHeader = "佣金(%),起点(元),经手费(%),起点(元),证管费(%),起点(元)";
        /// <summary>
        /// By position: commission/commissionPoint, handlingFee/handlingPoint and
        /// manageFee/managePoint, each rate followed by its minimum charge.
        /// </summary>
        public const string TaxSettingTradeBondSHField = "commission,commissionPoint,handlingFee,handlingPoint,manageFee,managePoint";
        /// <summary>
        /// Row captions: the first entry, 类别, titles the caption column, and the remaining eight
        /// name bond types, giving nine entries.
        /// </summary>
        public const string TaxSettingTradeBondSHRowName = "类别,国债,地方政府债,企业债,公司债,可转债,可分离可转债,金融债,资产支持证券";
        #endregion

        #region 交易 交易所 竞价 公司债 深圳交易所
        /// <summary>
        /// Same shape as the Shanghai header. The third fee is labelled 监管费 here instead of 证管费 but
        /// still maps to manageFee.
        /// </summary>
        public const string TaxSettingTradeBondSZHeader = "佣金(%),起点(元),经手费(%),起点(元),监管费(%),起点(元)";
        /// <summary>
        /// Identical keys to TaxSettingTradeBondSHField, so settings for both exchanges share field
        /// names.
        /// </summary>
        public const string TaxSettingTradeBondSZField = "commission,commissionPoint,handlingFee,handlingPoint,manageFee,managePoint";
        /// <summary>
        /// 类别 plus seven bond types; 金融债 from the Shanghai list is absent, giving eight entries.
        /// </summary>
        public const string TaxSettingTradeBondSZRowName = "类别,国债,地方政府债,企业债,公司债,可转债,可分离可转债,资产支持证券";
        #endregion

        #region 交易 银行间 成交单 银行间
        /// <summary>
        /// Two interbank fees: a front-office charge per ten million yuan and a back-office charge
        /// per trade.
        /// </summary>
        public const string TaxSettingTradeBondBankHeader = "前台(元/千万),后台(元/每笔)";
        /// <summary>
        /// reception pairs with 前台(元/千万) and backstage with 后台(元/每笔).
        /// </summary>
        public const string TaxSettingTradeBondBankField = "reception,backstage";
        /// <summary>
        /// 类别 plus ten interbank bond types, for 11 entries.
        /// </summary>
        public const string TaxSettingTradeBondBankRowName = "类别,国债,地方政府债,央行票据,企业债,金融债,短期融资券,中期票据,国际机构债,资产支持证券,政府支持债券";
        #endregion

        #region 交易 银行间 成交单 银行间柜台
        /// <summary>
        /// Same fee labels as the interbank header.
        /// </summary>
        public const string TaxSettingTradeBondOTCHeader = "前台(元/千万),后台(元/每笔)";
        /// <summary>
        /// Same keys as TaxSettingTradeBondBankField.
        /// </summary>
        public const string TaxSettingTradeBondOTCField = "reception,backstage";
        /// <summary>
        /// 类别 plus nine types. Compared with the interbank list, it adds 集合票据 and lacks 国际机构债 and
        /// 政府支持债券, for 10 entries.
        /// </summary>
        public const string TaxSettingTradeBondOTCRowName = "类别,国债,地方政府债,央行票据,企业债,金融债,短期融资券,中期票据,集合票据,资产支持证券";
        #endregion

        #region 交易 交易所 回购 上海交易所
        /// <summary>
        /// Four labels: commission and handling fee, each with a minimum. There is no third fee,
        /// unlike the bond tables.
        /// </summary>
        public const string TaxSettingTradeVarietiesSHHeader = "佣金(%),起点(元),经手费(%),起点(元)";
        /// <summary>
        /// commission, commissionPoint, handlingFee and handlingPoint, in label order.
        /// </summary>
        public const string TaxSettingTradeVarietiesSHField = "commission,commissionPoint,handlingFee,handlingPoint";
        /// <summary>
        /// 天期 titles the caption column, followed by twelve repo terms from 1天 to 365天.
        /// </summary>
        public const string TaxSettingTradeVarietiesSHRowName = "天期,1天,2天,3天,4天,7天,14天,28天,63天,91天,182天,273天,365天";
        #endregion

        #region 交易 交易所 回购 深圳交易所
        /// <summary>
        /// Same labels as the Shanghai repo fee header.
        /// </summary>
        public const string TaxSettingTradeVarietiesSZHeader = "佣金(%),起点(元),经手费(%),起点(元)";
        /// <summary>
        /// Same keys as TaxSettingTradeVarietiesSHField.
        /// </summary>
        public const string TaxSettingTradeVarietiesSZField = "commission,commissionPoint,handlingFee,handlingPoint";
        /// <summary>
        /// Same term list as Shanghai: 天期 plus twelve terms.
        /// </summary>
        public const string TaxSettingTradeVarietiesSZRowName = "天期,1天,2天,3天,4天,7天,14天,28天,63天,91天,182天,273天,365天";
        #endregion

        #region 交易 银行间 成交单 回购银行间
        /// <summary>
        /// Three labels: a front-office fee, then separate back-office fees for single-bond and
        /// multi-bond collateral.
        /// </summary>
        public const string TaxSettingTradeVarietiesBankHeader = "前台(元/千万),后台单券抵押(元/每笔),后台多券抵押(元/每笔)";
        /// <summary>
        /// reception, backstageSingle and backstageMulti follow the three labels in order.
        /// </summary>
        public const string TaxSettingTradeVarietiesBankField = "reception,backstageSingle,backstageMulti";
        /// <summary>
        /// 天期 plus thirteen interbank repo terms, which include 21天, 30天 and 61天 in place of the
        /// exchange terms 28天 and 63天.
        /// </summary>
        public const string TaxSettingTradeVarietiesBankRowName = "天期,1天,2天,3天,4天,7天,14天,21天,30天,61天,91天,182天,273天,365天";
        #endregion

        #region 交易 银行间 成交单 回购银行间柜台
        /// <summary>
        /// Same three fee labels as the interbank repo header.
        /// </summary>
        public const string TaxSettingTradeVarietiesOTCHeader = "前台(元/千万),后台单券抵押(元/每笔),后台多券抵押(元/每笔)";
        /// <summary>
        /// Same keys as TaxSettingTradeVarietiesBankField.
        /// </summary>
        public const string TaxSettingTradeVarietiesOTCField = "reception,backstageSingle,backstageMulti";
        /// <summary>
        /// Same 14-entry term list as TaxSettingTradeVarietiesBankRowName.
        /// </summary>
        public const string TaxSettingTradeVarietiesOTCRowName = "天期,1天,2天,3天,4天,7天,14天,21天,30天,61天,91天,182天,273天,365天";
        #endregion

        #endregion

        #region 假期收益 公司方税收
        /// <summary>
        /// Three company-side rates: interest income tax, business tax and reinvestment return.
        /// </summary>
        public const string TaxSettingCompanyTaxHeader = "利息所得税(%),营业税(%),再投资收益率(%)";
        /// <summary>
        /// By position, interestIncome pairs with 利息所得税(%), businessTax with 营业税(%) and gainsTax
        /// with 再投资收益率(%), the reinvestment rate.
        /// </summary>
        public const string TaxSettingCompanyTaxField = "interestIncome,businessTax,gainsTax";
        /// <summary>
        /// 税种 titles the caption column, followed by sixteen instruments: bond types plus 同业拆借 and
        /// 回购, for 17 entries.
        /// </summary>
        public const string TaxSettingCompanyTaxRowName = "税种,国债,地方政府债,央行票据,金融债,次级债,企业债,公司债,短期融资券,中期票据,国际机构债,可转债,可分离转债存债,政府支持债券,资产支持证券,同业拆借,回购";
        #endregion

        #region 持有期收益 交易基准期限设置
        /// <summary>
        /// A single benchmark-term column, measured in days.
        /// </summary>
        public const string TaxSettingPeriodHeader = "基准期限(天)";
        /// <summary>
        /// The one key, period, pairs with 基准期限(天).
        /// </summary>
        public const string TaxSettingPeriodField = "period";
        /// <summary>
        /// 品种 plus four market rows: Shanghai and Shenzhen exchange repo, interbank repo and
        /// interbank lending.
        /// </summary>
        public const string TaxSettingPeriodRowName = "品种,上交所回购,深交所回购,银行间回购,银行间拆借";
        #endregion

        #region 持有期收益 其他税费设置
        /// <summary>
        /// One rate column, in percent.
        /// </summary>
        public const string TaxSettingOtherTaxesHeader = "税率(%)";
        /// <summary>
        /// taxRate pairs with 税率(%).
        /// </summary>
        public const string TaxSettingOtherTaxesField = "taxRate";
        /// <summary>
        /// 税种 titles the caption column, followed by a single row, 企业所得税.
        /// </summary>
        public const string TaxSettingOtherTaxesRowName = "税种,企业所得税";
        #endregion
    }

}
