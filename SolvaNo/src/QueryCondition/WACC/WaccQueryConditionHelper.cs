/*
 * Builds the queries needed for a WACC calculation for one stock against one index from a
 * WaccCalculateConditionData. GenerateCalculateQueryCondition joins two groups in a fixed order:
 * the latest financial report and the two latest market-value rows up to DtEnd, then the weekly
 * stock and index returns inside the DtBegin/DtEnd window. Every filter uses the single StockCode
 * or IndexCode rather than a list of codes.
 */
using System.Collections.Generic;

using LanraVel;

using SolvaNo.Data.Common;
using SolvaNo.Common;


namespace SolvaNo.QueryCondition.WACC
{
    /// <summary>
    /// WACC估值指标查询条件
    /// </summary>
    public class WaccQueryConditionHelper
    {

        #region 查询WACC估值指标计算条件

        /// <summary>
        /// Descending REPORTDATE with FirstResult 0 and MaxResult 1 asks for only the newest report
        /// dated on or before DtEnd. This version also fetches COMPANYCODE and STR_BAOGAOQI.
        /// </summary>
        private static List<DataTransmission> GenerateQueryStockValueInfoCondition(WaccCalculateConditionData conditionData)
        {
            List<DataTransmission> lstDataTransmission = new List<DataTransmission>();

            #region 股票财务数据条件

            DataTransmission financialTransmission = new DataTransmission()
            {
                DataSource = "SEV_FINANCIALDATA",
                Fields = new string[]
                {"COMPANYCODE"
                ,"SECURITYCODE"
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
             ,"STR_BAOGAOQI"
                                     }
            };

            financialTransmission.Filters.Add(Expression.Eq(
                "SECURITYCODE", conditionData.StockCode));
            financialTransmission.Filters.Add(Expression.Le(
                "REPORTDATE", conditionData.DtEnd)
                );

            financialTransmission.Orders.Add(Order.Desc("REPORTDATE"));
            
            financialTransmission.FirstResult = 0;
            financialTransmission.MaxResult = 1;

            financialTransmission.DataTableName = "SEV_FINANCIALDATA";
            lstDataTransmission.Add(financialTransmission);

            #endregion

            #region 股票市值净资产数据条件

            // Matched on SECUCODE and dated by TDATE. Descending order with MaxResult 2 asks for
            // the two newest rows up to DtEnd, so the newest one comes first.
            DataTransmission stockClassTransmission = new DataTransmission()
            {
                DataSource = "SEV_SNEWMKTVALUE",
                Fields = new string[]
                {"SECUCODE"
             ,"TDATE"
             ,"GQJZ"
             ,"ZSZ"
                                    }
            };

            stockClassTransmission.Filters.Add(Expression.Eq("SECUCODE", conditionData.StockCode));
            stockClassTransmission.Filters.Add(Expression.Le("TDATE", conditionData.DtEnd));
            stockClassTransmission.Orders.Add(Order.Desc("TDATE"));
            stockClassTransmission.FirstResult = 0;
            stockClassTransmission.MaxResult = 2;

            stockClassTransmission.DataTableName = "SEV_SNEWMKTVALUE";
            lstDataTransmission.Add(stockClassTransmission);

            #endregion
            return lstDataTransmission;
        }
        #endregion

        #region 股票及指数
        /// <summary>
        /// Weekly rows are kept only if they start on or after DtBegin and end on or before DtEnd,
        /// so a week that straddles either edge is excluded. The code column STR_CODE is filtered
        /// on but not requested, since each query covers one code.
        /// </summary>
        private static List<DataTransmission> GenerateQueryWeekInfoCondition(WaccCalculateConditionData conditionData)
        {
            List<DataTransmission> lstDataTransmission = new List<DataTransmission>();

            #region 股票条件

            DataTransmission stockTransmission = new DataTransmission()
            {
                DataSource = "IND_STOCKWEEKLYPRICE",
                Fields = new string[]{
                    "DAT_TSDATE",
                    "DAT_TNDATE",
                    "DEC_ZDF",
                    "DEC_DSZDF"}
            };

            stockTransmission.Filters.Add(Expression.Eq("STR_CODE", conditionData.StockCode));
            stockTransmission.Filters.Add(
                Expression.And
                    (Expression.Ge("DAT_TSDATE", conditionData.DtBegin),
                    Expression.Le("DAT_TNDATE", conditionData.DtEnd)));

            // Both stock and index rows are sorted by start and then end date, so each list runs
            // in date order.
            stockTransmission.Orders.Add(Order.Asc("DAT_TSDATE"));
            stockTransmission.Orders.Add(Order.Asc("DAT_TNDATE"));

            // Here DataTableName equals the DataSource, unlike the Beta helper, which renames
            // weekly results to IND_STOCKPRICE and IND_INDEXPRICE.
            stockTransmission.DataTableName = "IND_STOCKWEEKLYPRICE";
            lstDataTransmission.Add(stockTransmission);

            #endregion
            #region 指数条件

            DataTransmission indexTransmission = new DataTransmission()
            {
                DataSource = "IND_INDEXWEEKLYPRICE",
                Fields = new string[]{"DAT_TSDATE",
                "DAT_TNDATE",
             "DEC_ZDF", "DEC_DSZDF"}
            };

            indexTransmission.Filters.Add(Expression.Eq("STR_CODE", conditionData.IndexCode));
            indexTransmission.Filters.Add(Expression.And
                (Expression.Ge("DAT_TSDATE", conditionData.DtBegin),
                Expression.Le("DAT_TNDATE", conditionData.DtEnd)));

            indexTransmission.Orders.Add(Order.Asc("DAT_TSDATE"));
            indexTransmission.Orders.Add(Order.Asc("DAT_TNDATE"));

            indexTransmission.DataTableName = "IND_INDEXWEEKLYPRICE";
            lstDataTransmission.Add(indexTransmission);

            #endregion

            return lstDataTransmission;
        }
        #endregion


        public static List<DataTransmission> GenerateCalculateQueryCondition(WaccCalculateConditionData conditionData)
        {
            // Four entries in this order: financial, market value, weekly stock, weekly index.
            List<DataTransmission> lstDataTransmission = new List<DataTransmission>();
            //数据查询条件
            lstDataTransmission.AddRange(GenerateQueryStockValueInfoCondition(conditionData));
             lstDataTransmission.AddRange(GenerateQueryWeekInfoCondition(conditionData));

            return lstDataTransmission;
        }
    }
}
