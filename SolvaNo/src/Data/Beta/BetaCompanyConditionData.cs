/*
 * Builds company-level beta conditions from the shared base conditions by copying the stock,
 * index, period, date range, return type and leverage settings into a new instance.
 */
namespace SolvaNo.Data.Beta
{
    #region Beta计算条件数据
    /// <summary>
    /// Beta计算条件数据
    /// </summary>
    public class BetaCompanyConditionData : BetaBaseConditionData
    {
        #region BetaCompanyConditionData
        /// <summary>
        /// 根据基础数据转化为公司Beta数据
        /// </summary>
        /// <param name="baseData"></param>
        /// <returns></returns>
        public static BetaCompanyConditionData Copy(BetaBaseConditionData baseData)
        {
            // Only the nine values below are carried over; anything else keeps what the new
            // instance starts with, and baseData is left unchanged.
            BetaCompanyConditionData companyData = new BetaCompanyConditionData();
            companyData.StockCode = baseData.StockCode;
            companyData.StockNm = baseData.StockNm;
            companyData.IndexCode = baseData.IndexCode;
            companyData.CalculatePeriod = baseData.CalculatePeriod;
            companyData.DtBegin = baseData.DtBegin;
            companyData.DtEnd = baseData.DtEnd;            
            companyData.ProfitRateType = baseData.ProfitRateType;            
            companyData.EliminateLeverDE = baseData.EliminateLeverDE;
            companyData.UserDefine = baseData.UserDefine;

            return companyData;
        }
        #endregion
    }
    #endregion
}
