/*
 * Builds query descriptions for the company beta calculation as lists of DataTransmission objects.
 * Each one names a data source, the fields to return, filters, sort order, optional row limits and
 * a result table name. Every builder reads the stock code, index code and date range from a
 * BetaCompanyConditionData. Result names such as IND_STOCKPRICE, IND_INDEXPRICE, SEV_FINANCIALDATA
 * and SEV_SNEWMKTVALUE are the names WaccCalculateResultData.FormatData looks up in its DataSets.
 * GenerateQueryCompanyCondition returns only the listing-date query, and
 * GenerateQueryStockMarketValueInfoCondition takes its cutoff date from the caller.
 */
using System.Collections.Generic;
using LanraVel;
using SolvaNo.Data.Beta;
using SolvaNo.Common;
using SolvaNo.Data.Common;


namespace SolvaNo.QueryCondition.Beta
{
    /// <summary>
    /// 公司Beta查询条件格式化
    /// </summary>
    public class BetaCompanyQueryConditionHelper
    {


        /// <summary>
        /// 生成查询股票财务数据条件
        /// </summary>
        /// <param name="conditionData"></param>
        /// <returns></returns>
        private static List<DataTransmission> GenerateQueryStockValueInfoCondition(BetaCompanyConditionData conditionData)
        {
            // Three single-row queries for one stock: the latest financial report, a dividend row
            // and the latest share structure.
            DataTransmission transmission;
            List<DataTransmission> lstTransmission = new List<DataTransmission>();
            string dataSourceTableName = "SEV_FINANCIALDATA";
            string tableName = "SEV_FINANCIALDATA";

            //SEV_FINANCIALDATA
            transmission = new DataTransmission();
            transmission.DataSource = dataSourceTableName;
            transmission.Fields = new string[] { "SECURITYCODE", "DEC_JZW", "REPORTDATE", "SUMLIAB", "SUMPARENTEQUITY" };
            transmission.Filters.Add(Expression.Eq("SECURITYCODE", conditionData.StockCode));
            // Le with descending REPORTDATE and MaxResult 1 keeps only the most recent report
            // dated on or before DtEnd.
            transmission.Filters.Add(Expression.Le("REPORTDATE", conditionData.DtEnd));
            transmission.Orders.Add(Order.Desc("REPORTDATE"));
            // FirstResult 0 with MaxResult 1 asks for one row from the start of the ordered
            // result.
            transmission.FirstResult = 0;
            transmission.MaxResult = 1;
            transmission.DataTableName = tableName;
            lstTransmission.Add(transmission);


            //SEV_LANNUALREPDPS
            dataSourceTableName = "SEV_LANNUALREPDPS";
            tableName = "SEV_LANNUALREPDPS";
            transmission = new DataTransmission();
            transmission.DataSource = dataSourceTableName;
            transmission.Fields = new string[] { "SECURITYCODE", "PAYYEAR", "DEC_DPS" };
            // This query filters only by code and sets no order; MaxResult still limits it to one
            // row.
            transmission.Filters.Add(Expression.Eq("SECURITYCODE", conditionData.StockCode));
            transmission.FirstResult = 0;
            transmission.MaxResult = 1;
            transmission.DataTableName = tableName;
            lstTransmission.Add(transmission);

            //SEV_STOCKSHARE
            dataSourceTableName = "SEV_STOCKSHARE";
            tableName = "SEV_STOCKSHARE";
            transmission = new DataTransmission();
            transmission.DataSource = dataSourceTableName;
            transmission.Fields = new string[] { "SECURITYCODE", "CHANGEDATE", "TOTALSHARE", "CSHARE" };
            transmission.Filters.Add(Expression.Eq("SECURITYCODE", conditionData.StockCode));
            // As with the financial query, only the latest share change on or before DtEnd is
            // kept.
            transmission.Filters.Add(Expression.Le("CHANGEDATE", conditionData.DtEnd));
            transmission.Orders.Add(Order.Desc("CHANGEDATE"));
            transmission.FirstResult = 0;
            transmission.MaxResult = 1;
            // Each query carries its own DataTableName, which names its table in the result.
            transmission.DataTableName = tableName;
            lstTransmission.Add(transmission);

            return lstTransmission;
        }

        /// <summary>
        /// 生成查询股票市值数据条件
        /// </summary>
        /// <param name="conditionData"></param>
        /// <param name="reportDate"></param>
        /// <returns></returns>
        public static List<DataTransmission> GenerateQueryStockMarketValueInfoCondition(BetaCompanyConditionData conditionData, object reportDate)
        {
            // reportDate is passed to the filter as given, without conversion.
            DataTransmission transmission;
            List<DataTransmission> lstTransmission = new List<DataTransmission>();
            string dataSourceTableName = "SEV_SNEWMKTVALUE";
            string tableName = "SEV_SNEWMKTVALUE";

            //SEV_SNEWMKTVALUE
            transmission = new DataTransmission();
            transmission.DataSource = dataSourceTableName;
            transmission.Fields = new string[] { "SECUCODE", "TDATE", "GQJZ", "ZSZ", "NEW" };
            transmission.Filters.Add(Expression.Eq("SECUCODE", conditionData.StockCode));
            // With the descending date order, the single row returned is the latest one on or
            // before reportDate.
            transmission.Filters.Add(Expression.Le("TDATE", reportDate));
            transmission.Orders.Add(Order.Desc("TDATE"));
            transmission.FirstResult = 0;
            transmission.MaxResult = 1;
            transmission.DataTableName = tableName;
            lstTransmission.Add(transmission); 

            return lstTransmission;
        }


        #region 查询上市退市日
        /// <summary>
        /// 生成上市退市日条件
        /// </summary>
        /// <param name="conditionData"></param>
        /// <returns></returns>
        private static List<DataTransmission> GenerateQueryListingendCondition(BetaCompanyConditionData conditionData)
        {

            List<DataTransmission> lstTransmission = new List<DataTransmission>();
             
            DataTransmission transmission = new DataTransmission();
            transmission.DataSource = "IND_LISTINGENDDATE";
            transmission.Fields = new string[] { "STR_CODE", "DAT_LISTINGDATE", "DAT_ENDDATE" };
            // Only the first six characters of IndexCode are matched, so IndexCode must be at
            // least six characters long or Substring throws ArgumentOutOfRangeException.
            transmission.Filters.Add(Expression.Eq("STR_CODE", conditionData.IndexCode.Substring(0, 6)));
            transmission.Filters.Add(Expression.Eq("INT_CODETYPE", 4));
            // Keeps entries listed strictly before DtBegin whose end date is after DtEnd or
            // missing, that is, entries covering the whole requested period.
            transmission.Filters.Add(
                Expression.And(Expression.Lt("DAT_LISTINGDATE", conditionData.DtBegin),
                Expression.Or(Expression.Gt("DAT_ENDDATE", conditionData.DtEnd),
                 Expression.IsNull("DAT_ENDDATE")
                ))
            );

            // Earliest listing date first, and among equal listing dates the latest end date
            // first.
            transmission.Orders.Add(Order.Asc("DAT_LISTINGDATE"));
            transmission.Orders.Add(Order.Desc("DAT_ENDDATE"));
            // The result table is named IND_LISTINGENDDATE_INDEX rather than after its source.
            transmission.DataTableName = "IND_LISTINGENDDATE_INDEX";
            lstTransmission.Add(transmission);

            return lstTransmission;
        }
        #endregion

 
        #region 查询每天数据
        /// <summary>
        /// 生成按天查询条件
        /// </summary>
        /// <param name="conditionData"></param>
        /// <returns></returns>
        private static List<DataTransmission> GenerateQueryDayCondition(BetaCompanyConditionData conditionData)
        {
            DataTransmission transmission;
            List<DataTransmission> lstTransmission = new List<DataTransmission>();

            // The stock and index queries use the same date bounds and the same ascending order,
            // so both come back in matching date order.
            transmission = new DataTransmission();
            transmission.DataSource = "IND_STOCKDAILYPRICE";
            transmission.Fields = new string[] { "TDATE", "DEC_ZDF", "DEC_DSZDF" };
            transmission.Filters.Add(Expression.Eq("STR_CODE", conditionData.StockCode));
            // Ge and Le make both ends of the date range inclusive.
            transmission.Filters.Add(Expression.And(Expression.Ge("TDATE", conditionData.DtBegin), Expression.Le("TDATE", conditionData.DtEnd)));
            transmission.Orders.Add(Order.Asc("TDATE"));
            // Uses the same result names as GenerateQueryCondition, so daily or period data both
            // arrive under IND_STOCKPRICE and IND_INDEXPRICE.
            transmission.DataTableName = "IND_STOCKPRICE";
            lstTransmission.Add(transmission);
            
            transmission = new DataTransmission();
            transmission.DataSource = "IND_INDEXDAILYPRICE";
            transmission.Fields = new string[] { "TDATE", "DEC_ZDF", "DEC_DSZDF"};
            transmission.Filters.Add(Expression.Eq("STR_CODE", conditionData.IndexCode));
            transmission.Filters.Add(Expression.And(Expression.Ge("TDATE", conditionData.DtBegin), Expression.Le("TDATE", conditionData.DtEnd)));
            transmission.Orders.Add(Order.Asc("TDATE"));
            transmission.DataTableName = "IND_INDEXPRICE";
            lstTransmission.Add(transmission);

            return lstTransmission;
        }
        #endregion

        #region 查询beta值的数据
        /// <summary>
        /// 生成查询条件
        /// </summary>
        /// <param name="conditionData"></param>
        /// <param name="stockTableSource"></param>
        /// <param name="indexTableSource"></param>
        /// <returns></returns>
        private static List<DataTransmission> GenerateQueryCondition(BetaCompanyConditionData conditionData,string stockTableSource, string indexTableSource)
        {
            DataTransmission transmission;
            List<DataTransmission> lstTransmission = new List<DataTransmission>();

            transmission = new DataTransmission();
            // The caller chooses the source tables, so this builder serves any period table that
            // has DAT_TSDATE and DAT_TNDATE columns.
            transmission.DataSource = stockTableSource;
            transmission.Fields = new string[] { "DAT_TSDATE", "DAT_TNDATE", "DEC_ZDF", "DEC_DSZDF" };
            transmission.Filters.Add(Expression.Eq("STR_CODE", conditionData.StockCode));
            // A period is kept only if it starts on or after DtBegin and ends on or before DtEnd,
            // so one straddling either bound is left out.
            transmission.Filters.Add(Expression.And(Expression.Ge("DAT_TSDATE", conditionData.DtBegin), Expression.Le("DAT_TNDATE", conditionData.DtEnd)));
            // Rows are sorted by start date, then by end date.
            transmission.Orders.Add(Order.Asc("DAT_TSDATE"));
            transmission.Orders.Add(Order.Asc("DAT_TNDATE"));
            transmission.DataTableName = "IND_STOCKPRICE";
            lstTransmission.Add(transmission);

            transmission = new DataTransmission();
            transmission.DataSource = indexTableSource;
            transmission.Fields = new string[] { "DAT_TSDATE", "DAT_TNDATE", "DEC_ZDF", "DEC_DSZDF" };
            transmission.Filters.Add(Expression.Eq("STR_CODE", conditionData.IndexCode));
            transmission.Filters.Add(Expression.And(Expression.Ge("DAT_TSDATE", conditionData.DtBegin), Expression.Le("DAT_TNDATE", conditionData.DtEnd)));
            transmission.Orders.Add(Order.Asc("DAT_TSDATE"));
            transmission.Orders.Add(Order.Asc("DAT_TNDATE"));
            transmission.DataTableName = "IND_INDEXPRICE";
            lstTransmission.Add(transmission);
      
            return lstTransmission;
        }
        #endregion

        #region 公开方法
        /// <summary>
        /// 生成公司数据查询条件
        /// </summary>
        /// <param name="conditionData"></param>
        /// <returns></returns>
        public static List<DataTransmission> GenerateQueryCompanyCondition(BetaCompanyConditionData conditionData)
        {
            List<DataTransmission> lstTransmission = new List<DataTransmission>();

            // Only the listing-date query is added; ToArray copies its list before AddRange.
            lstTransmission.AddRange(GenerateQueryListingendCondition(conditionData).ToArray());
            return lstTransmission;
        }
        #endregion
    }
}
