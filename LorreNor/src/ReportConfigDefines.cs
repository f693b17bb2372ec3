namespace LorreNor
{
    /// <summary>
    /// 报表网格配置的板块类型（ST_）与报表类型（Rep_）名，即 Report\ReportGridConfig.xml 里 Report 元素的 Sector、Type。
    /// </summary>
    public static class ReportConfigDefines
    {
        #region 板块类型
        public const string ST_AStock = "AStock";
        public const string ST_Index = "Index";
        public const string ST_HKStock = "HKStock";
        public const string ST_USAStock = "USAStock";
        public const string ST_Futures = "Futures";
        public const string ST_IndexFutures = "IndexFutures";
        public const string ST_Option = "Option";
        public const string ST_FundHeave = "FundHeave";
        public const string ST_MacroIndex = "MacroIndex";
        #endregion

        #region 报表类型
        public const string Rep_MarketQuote = "marketQuotation";
        public const string Rep_MarketQuoteSimple = "MarketQuoteSimple";
        public const string Rep_MarketQuoteMonitor = "MarketQuoteMonitor";
        public const string Rep_MarketQuoteZHP_Cust = "MarketQuoteZHP_Cust";
        public const string Rep_MarketQuoteZHP_Simple = "MarketQuoteZHP_Simple";
        public const string Rep_ZHP_MarketQuote = "ZHP_MarketQuote";
        public const string Rep_ZHP_MarketQuote_1 = "ZHP_MarketQuote_1";
        public const string Rep_ZHP_MarketQuote_2 = "ZHP_MarketQuote_2";
        public const string Rep_ZHP_MarketQuote_3 = "ZHP_MarketQuote_3";
        public const string Rep_ZHP_MarketQuote_4 = "ZHP_MarketQuote_4";
        public const string Rep_DDEDecision = "ddeDecision";
        public const string Rep_MoneyFlow = "moneyFlow";
        public const string Rep_PositionChange = "positionChange";
        public const string Rep_ProfitForecast = "profitForecast";
        public const string Rep_FinancialData = "financialData";
        public const string Rep_A_B_StockPriceRatio = "A_B_StockPriceRatio";
        public const string Rep_A_H_StockPriceRatio = "A_H_StockPriceRatio";
        public const string Rep_FundManager = "FundManager";
        public const string Rep_FundHeaveStock = "FundHeaveStock";
        public const string Rep_FundHeaveIndustry = "FundHeaveIndustry";
        public const string Rep_FundHeaveBond = "FundHeaveBond";
        public const string Rep_HeaveFund = "HeaveFund";
        public const string Rep_MacroIndexLeft = "MacroIndexLeft";
        public const string Rep_MacroIndexRight = "MacroIndexRight";
        public const string Rep_ResearchReport = "ResearchReport";
        public const string Rep_BondFuturePublicOperate = "BondFuturePublicOperate";
        #endregion
    }
}
