/*
 * Enumerations shared by the forecast code. ForecastType numbers match the codes in
 * Constant.AnalysisTreeData. ReportType values select the date step in
 * CollectionHelper.GetNextTitle.
 */
namespace PriviVio.Common
{
    public enum ForecastType
    {
        GDP=1,
        Invest =2,
        Industry =3,
        Consumption =4,
        Trade = 5,
        Inflation=6,
        MonetaryPolicy=7,
        MoneySupply =8,
        CreditQuota=9,
        BorrowSaveRate=10,
        ExchangeRate=11
    }

    public enum ForecastValueType
    {
        ActualValue=0,
        Ave=1,
        LastMonth=2,
        Latest=3,
        Max=4,
        Min=5
    }

    public enum ReportType
    {
        /// <summary>
        /// The values are not contiguous (5, 6, 8), so they must not be treated as indexes.
        /// </summary>
        MonthRPT=5,
        SeasonRPT=6,
        YearRPT=8
    }
    /// <summary>
    /// PriviVio.Model declares a delegate with the same name and signature.
    /// </summary>
    public delegate void ShowMeaage(string msg);
}
