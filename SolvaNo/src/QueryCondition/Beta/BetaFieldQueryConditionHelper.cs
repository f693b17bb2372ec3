/*
 * Builds the list of DataTransmission query descriptions used to compute Beta for a set of stocks
 * against one index. The public GenerateQueryCompanyCondition picks price tables from the
 * CalculatePeriod text, then appends listing-date queries and financial, dividend, share and
 * market-value queries. Private helpers build each group from the same BetaFieldConditionData,
 * reading the stock codes, the index code and the DtBegin/DtEnd window. Each call returns new
 * transmission objects, so no state is kept between calls. The daily and periodic price helpers
 * give their results the same DataTableName values, so the price entries carry the same names
 * whichever period is chosen.
 */
using System.Collections.Generic;
using System.Linq;

using LanraVel;

using SolvaNo.Data.Beta;
using SolvaNo.Common;

namespace SolvaNo.QueryCondition.Beta
{
    /// <summary>
    /// 特殊行业类型的Beta估值指标查询条件
    /// </summary>
    public class BetaFieldQueryConditionHelper
    {

        #region 特殊行业计算条件

        /// <summary>
        /// Returns four transmissions, all filtered by the same stock codes. The financial, share
        /// and market-value queries keep rows dated on or before DtEnd, with no lower bound,
        /// ordering or row limit, so the whole history up to DtEnd comes back. The dividend query
        /// has no date filter at all.
        /// </summary>
        private static List<DataTransmission> GenerateQueryStockValueInfoCondition(BetaFieldConditionData conditionData)
        {
            List<DataTransmission> lstDataTransmission = new List<DataTransmission>();

            // Converted once and shared by every filter below. A null LstStockCd throws here,
            // before any condition is built.
            string[] codes = conditionData.LstStockCd.ToArray();

            #region 股票财务数据条件

            DataTransmission financialTransmission = new DataTransmission()
            {
                DataSource = "SEV_FINANCIALDATA",
                Fields = new string[]{"SECURITYCODE"
             ,"SUMLIAB"
             ,"REPORTDATE"
             ,"SUMPARENTEQUITY"
             ,"STBORROW"
             ,"NONLLIABONEYEAR"
             ,"LTBORROW"
             ,"MONETARYFUND"
             ,"TRADEFASSET"
             ,"BILLPAY"
             ,"OTHERLLIAB"
             ,"OTHERNONLLIAB"
                                     }
            };

            financialTransmission.Filters.Add(Expression.In("SECURITYCODE", codes));
            // Le is inclusive, so a report dated exactly on DtEnd is kept.
            financialTransmission.Filters.Add(Expression.Le("REPORTDATE", conditionData.DtEnd));

            financialTransmission.DataTableName = "SEV_FINANCIALDATA";
            lstDataTransmission.Add(financialTransmission);

            #endregion

            #region 股票数据条件

            DataTransmission stockInfoTransmission = new DataTransmission()
            {
                DataSource = "SEV_LANNUALREPDPS",
                Fields = new string[]{ "SECURITYCODE"
                    , "PAYYEAR"
                    ,"DEC_DPS"
                 }
            };

            // No date filter is added for this source, so every PAYYEAR present for the codes is
            // requested.
            stockInfoTransmission.Filters.Add(Expression.In("SECURITYCODE", codes));
            stockInfoTransmission.DataTableName = "SEV_LANNUALREPDPS";
            lstDataTransmission.Add(stockInfoTransmission);

            #endregion

            #region 股票流通股条件

            DataTransmission stockExTransmission = new DataTransmission()
            {
                DataSource = "SEV_STOCKSHARE",
                Fields = new string[] { "SECURITYCODE"
             , "CHANGEDATE"
             ,"TOTALSHARE"
             ,"CSHARE"
         }
            };

            stockExTransmission.Filters.Add(Expression.In("SECURITYCODE", codes));
            stockExTransmission.Filters.Add(Expression.Le("CHANGEDATE", conditionData.DtEnd));
            stockExTransmission.DataTableName = "SEV_STOCKSHARE";
            lstDataTransmission.Add(stockExTransmission);

            #endregion

            #region 股票市值净值数据条件

            DataTransmission stockClassTransmission = new DataTransmission()
            {
                DataSource = "SEV_SNEWMKTVALUE",
                Fields = new string[] { "STOCKCODE"
            ,"TDAY"
             ,"GQJZ"
             ,"ZSZ"
             ,"NEW"
        }
            };

            // This source is matched on STOCKCODE and dated by TDAY, not SECURITYCODE and
            // REPORTDATE. The WACC helper queries the same source through SECUCODE and TDATE.
            stockClassTransmission.Filters.Add(Expression.In("STOCKCODE", codes));
            stockClassTransmission.Filters.Add(Expression.Le("TDAY", conditionData.DtEnd));
            stockClassTransmission.DataTableName = "SEV_SNEWMKTVALUE";
            lstDataTransmission.Add(stockClassTransmission);

            #endregion

            return lstDataTransmission;
        }
        #endregion
        #region 上市时间
        /// <summary>
        /// 生成查询上市截至日期以及上市日期的条件
        /// </summary>
        private static List<DataTransmission> GenerateQueryListingendCondition(BetaFieldConditionData conditionData)
        {
            // Returns two queries on the same source, told apart by INT_CODETYPE (1 for the stock
            // codes, 4 for the index code) and by the _STOCK/_INDEX suffix on DataTableName.
            List<DataTransmission> lstDataTransmission = new List<DataTransmission>();

            string[] codes = conditionData.LstStockCd.ToArray();

            #region 股票上市数据条件

            DataTransmission financialTransmission = new DataTransmission()
            {
                DataSource = "IND_LISTINGENDDATE",
                Fields = new string[] { "CODE", "LISTINGDATE", "DAT_ENDDATE"
             }
            };

            financialTransmission.Filters.Add(Expression.In("CODE", codes));
            financialTransmission.Filters.Add(Expression.Eq("INT_CODETYPE", 1));
            // Keeps a code only if it was listed strictly before DtBegin and its end date is after
            // DtEnd or not set. A code listed on DtBegin itself fails because Lt is strict, and
            // one ending exactly on DtEnd fails because Gt is strict.
            financialTransmission.Filters.Add(
                Expression.And(
                Expression.Lt("LISTINGDATE", conditionData.DtBegin),
                Expression.Or(
                Expression.Gt("DAT_ENDDATE", conditionData.DtEnd),
                Expression.IsNull("DAT_ENDDATE"))
                ));

            financialTransmission.DataTableName = "IND_LISTINGENDDATE_STOCK";
            lstDataTransmission.Add(financialTransmission);

            #endregion

            #region 指数上市条件

            DataTransmission indexListTransmission = new DataTransmission()
            {
                DataSource = "IND_LISTINGENDDATE",
                Fields = new string[]{"CODE", "LISTINGDATE", "DAT_ENDDATE"
             }
            };

            indexListTransmission.Filters.Add(Expression.Eq("CODE", conditionData.IndexCode));
            indexListTransmission.Filters.Add(Expression.Eq("INT_CODETYPE", 4));
            indexListTransmission.Filters.Add(
                Expression.And(
                Expression.Lt("LISTINGDATE", conditionData.DtBegin),
                Expression.Or(
                Expression.Gt("DAT_ENDDATE", conditionData.DtEnd),
                Expression.IsNull("DAT_ENDDATE"))
                ));

            // Sorted with the earliest listing first and, for equal listing dates, the latest or
            // open end date first. No ordering is requested for the stock listing query.
            indexListTransmission.Orders.Add(Order.Asc("LISTINGDATE"));
            indexListTransmission.Orders.Add(Order.Desc("DAT_ENDDATE"));

            indexListTransmission.DataTableName = "IND_LISTINGENDDATE_INDEX";
            lstDataTransmission.Add(indexListTransmission);

            #endregion

            return lstDataTransmission;
        }
        #endregion

        #region 股票涨跌幅
        /// <summary>
        /// Reads daily prices with an inclusive TDATE window from DtBegin to DtEnd. Both ends are
        /// kept, so a window whose begin and end fall on the same trading day yields one row per
        /// code.
        /// </summary>
        private static List<DataTransmission> GenerateQueryDayCondition(BetaFieldConditionData conditionData)
        {
            List<DataTransmission> lstDataTransmission = new List<DataTransmission>();

            string[] codes = conditionData.LstStockCd.ToArray();

            #region 股票条件

            DataTransmission stockTransmission = new DataTransmission()
            {
                DataSource = "IND_STOCKDAILYPRICE",
                Fields = new string[]{
                    "CODE",
                    "TDATE",
                    "ZDF",
                    "DSZDF"}
            };

            stockTransmission.Filters.Add(Expression.In("CODE", codes));
            stockTransmission.Filters.Add(
                Expression.And
                    (Expression.Ge("TDATE", conditionData.DtBegin),
                    Expression.Le("TDATE", conditionData.DtEnd)));

            // The name differs from the DataSource and matches the one used by
            // GenerateQueryCondition, so daily and periodic stock results share the name
            // IND_STOCKPRICE.
            stockTransmission.DataTableName = "IND_STOCKPRICE";
            lstDataTransmission.Add(stockTransmission);

            #endregion
            #region 指数条件

            DataTransmission indexTransmission = new DataTransmission()
            {
                DataSource = "IND_INDEXDAILYPRICE",
                Fields = new string[]{"CODE",
                "TDATE",
             "ZDF", "DSZDF"}
            };

            indexTransmission.Filters.Add(Expression.Eq("CODE", conditionData.IndexCode));
            indexTransmission.Filters.Add(Expression.And
                (Expression.Ge("TDATE", conditionData.DtBegin),
                Expression.Le("TDATE", conditionData.DtEnd)));

            // Only the index rows are sorted by date. The stock query has no ordering.
            indexTransmission.Orders.Add(Order.Asc("TDATE"));

            indexTransmission.DataTableName = "IND_INDEXPRICE";
            lstDataTransmission.Add(indexTransmission);

            #endregion

            return lstDataTransmission;
        }
        #endregion

        #region 公司Beta条件

        /// <summary>
        /// Periodic form of the price queries. The caller passes the stock and index table names,
        /// and each row has a TSDATE start and a TNDATE end. The filter keeps a period only if it
        /// starts on or after DtBegin and ends on or before DtEnd, so a week that starts before
        /// DtBegin is dropped even if it ends inside the window.
        /// </summary>
        private static List<DataTransmission> GenerateQueryCondition(BetaFieldConditionData conditionData, string stockTableSource, string indexTableSource)
        {
            List<DataTransmission> lstDataTransmission = new List<DataTransmission>();

            string[] codes = conditionData.LstStockCd.ToArray();

            #region 股票条件

            DataTransmission stockTransmission = new DataTransmission()
            {
                DataSource = stockTableSource,
                Fields = new string[]{"CODE",
                "TSDATE",
                "TNDATE",
                "ZDF",
                "DSZDF"}
            };

            // Unlike the daily query, the fields use TSDATE/TNDATE in place of TDATE, so the
            // periodic source tables must expose those columns.
            stockTransmission.Filters.Add(Expression.In("CODE", codes));
            stockTransmission.Filters.Add(
                Expression.And
                    (Expression.Ge("TSDATE", conditionData.DtBegin),
                    Expression.Le("TNDATE", conditionData.DtEnd)));

            stockTransmission.DataTableName = "IND_STOCKPRICE";
            lstDataTransmission.Add(stockTransmission);

            #endregion
            #region 指数条件

            DataTransmission indexTransmission = new DataTransmission()
            {
                DataSource = indexTableSource,
                Fields = new string[]{"CODE",
                "TSDATE",
                "TNDATE",
                "ZDF",
                "DSZDF"}
            };

            indexTransmission.Filters.Add(Expression.Eq("CODE", conditionData.IndexCode));
            indexTransmission.Filters.Add(Expression.And
                (Expression.Ge("TSDATE", conditionData.DtBegin),
                Expression.Le("TNDATE", conditionData.DtEnd)));

            // The index rows are ordered by start date and then by end date. The stock rows are
            // left unordered, as in the daily query.
            indexTransmission.Orders.Add(Order.Asc("TSDATE"));
            indexTransmission.Orders.Add(Order.Asc("TNDATE"));

            indexTransmission.DataTableName = "IND_INDEXPRICE";
            lstDataTransmission.Add(indexTransmission);

            #endregion

            return lstDataTransmission;
        }




        #endregion

        /// <summary>
        /// 生成公司Beta估值指标计算的查询条件
        /// </summary>
        public static List<DataTransmission> GenerateQueryCompanyCondition(BetaFieldConditionData conditionData)
        {
            // This empty list is the result of the price part when no case matches.
            List<DataTransmission> lstDataTransmission = new List<DataTransmission>();

            // An exact, case-sensitive match on the period text: 日 selects daily tables, 周 weekly,
            // 月 monthly and 年 yearly. Any other value, including null, reaches default and adds no
            // price queries. The result then holds only the six listing and value queries instead
            // of eight.
            switch (conditionData.CalculatePeriod)
            {
                case "日":
                    lstDataTransmission = GenerateQueryDayCondition(conditionData);
                    break;
                case "周":
                    lstDataTransmission = GenerateQueryCondition(conditionData, "IND_STOCKWEEKLYPRICE", "IND_INDEXWEEKLYPRICE");
                    break;
                case "月":
                    lstDataTransmission = GenerateQueryCondition(conditionData, "IND_STOCKMONTHLYPRICE", "IND_INDEXMONTHLYPRICE");
                    break;
                case "年":
                    lstDataTransmission = GenerateQueryCondition(conditionData, "IND_STOCKYEARLYPRICE", "IND_INDEXYEARLYPRICE");
                    break;
                default:
                    break;
            }
            //加入数据查询的条件
            lstDataTransmission.AddRange(GenerateQueryListingendCondition(conditionData));
            lstDataTransmission.AddRange(GenerateQueryStockValueInfoCondition(conditionData));

            return lstDataTransmission;
        }
    }
}
