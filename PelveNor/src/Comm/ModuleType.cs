namespace PelveNor.Comm
{
    public enum ModuleType
    {
        /// <summary>
        /// Values run 0 to 6 in declared order, so inserting a member shifts later values.
        /// </summary>
        StockFiter = 0,//股票筛选
        FundFiter,//基金筛选
        BondFiter,//债券筛选
        StockBrowser,//股票浏览
        FundBrowser,//基金浏览
        BondBrowser,//债券浏览
        FinancialCompare,//财务对比
    }
}
