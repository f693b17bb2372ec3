/*
 * Builds the DataTransmission requests that fetch data for a DDM calculation. Each request names a
 * data source, its fields, filters on the condition's codes and dates, an ordering and a result
 * table name. GenerateCalculateQueryCondition is the public entry and returns the stock-value
 * requests. The weekly stock and index price requests are built by a separate private method.
 */
using System.Collections.Generic;
using LanraVel;
using SolvaNo.Data.DDM;
using SolvaNo.Common;

namespace SolvaNo.QueryCondition.DDM
{
    public class DdmQueryConditionHelper
    {
        #region 查询条件

        /// <summary>
        /// 生成查询股权价值信息查询条件
        /// </summary>
        /// <param name="conditionData"></param>
        /// <returns></returns>
        private static List<DataTransmission> GenerateQueryStockValueInfoCondition(DdmCalculateConditionData conditionData)
        {
            // Both requests sort descending on their year or date field and set FirstResult 0 with
            // MaxResult 1, so each returns only the newest row for the stock.
            List<DataTransmission> lstCondition = new List<DataTransmission>();
            //年度送配股情况(SEV_LANNUALREPDPS)
            //每股股利（税前）DEC_DPS
            DataTransmission condition = new DataTransmission
            {
                DataSource = "SEV_LANNUALREPDPS",
                Fields = new string[]{
                    "SECURITYCODE",
                    "PAYYEAR",
                    "DEC_DPS"
                }
            };
            // The dividend source keys the stock as SECURITYCODE, while the market-value source
            // below uses SECUCODE; each filter must use its own source's field name.
            condition.Filters.Add(Expression.Eq("SECURITYCODE", conditionData.StockCode));
            condition.Orders.Add(Order.Desc("PAYYEAR"));
            condition.FirstResult = 0;
            condition.MaxResult = 1;
            condition.DataTableName = "SEV_LANNUALREPDPS";
            lstCondition.Add(condition);

            //特色证券市值指标(SEV_SNEWMKTVALUE)
            //最新价NEW
            condition = new DataTransmission
            {
                DataSource = "SEV_SNEWMKTVALUE",
                Fields = new string[]{
                    "SECUCODE",
                    "TDATE",
                    "NEW"
                }
            };
            condition.Filters.Add(Expression.Eq("SECUCODE", conditionData.StockCode));
            condition.Orders.Add(Order.Desc("TDATE"));
            condition.FirstResult = 0;
            condition.MaxResult = 1;
            condition.DataTableName = "SEV_SNEWMKTVALUE";
            lstCondition.Add(condition);

            return lstCondition;
        }

        /// <summary>
        /// 周数据(IND_STOCKWEEKLYPRICE,IND_INDEXWEEKLYPRICE)
        /// </summary>
        /// <param name="conditionData"></param>
        /// <returns></returns>
        private static List<DataTransmission> GenerateQueryWeekInfoCondition(DdmCalculateConditionData conditionData)
        {
            // Stock and index weekly prices are requested with the same fields and range, keyed by
            // STR_CODE: the stock code for the first and the index code for the second. No
            // MaxResult is set, so every matching week is returned, oldest first.
            List<DataTransmission> lstCondition = new List<DataTransmission>();
            DataTransmission condition = new DataTransmission
            {
                DataSource = "IND_STOCKWEEKLYPRICE",
                Fields = new string[]{
                    "DAT_TSDATE",
                    "DAT_TNDATE",
                    "DEC_ZDF",
                    "DEC_DSZDF",
                }
            };
            condition.Filters.Add(Expression.Eq("STR_CODE", conditionData.StockCode));
            // The range keeps weeks whose start is on or after DtBegin and whose end is on or
            // before DtEnd, so a week cut by either bound is left out.
            condition.Filters.Add(Expression.And(
                Expression.Ge("DAT_TSDATE", conditionData.DtBegin),
                Expression.Le("DAT_TNDATE", conditionData.DtEnd)));
            condition.Orders.Add(Order.Asc("DAT_TSDATE"));
            condition.Orders.Add(Order.Asc("DAT_TNDATE"));
            condition.DataTableName = "IND_STOCKWEEKLYPRICE";
            lstCondition.Add(condition);

            condition = new DataTransmission
            {
                DataSource = "IND_INDEXWEEKLYPRICE",
                Fields = new string[]{
                    "DAT_TSDATE",
                    "DAT_TNDATE",
                    "DEC_ZDF",
                    "DEC_DSZDF",
                }
            };
            condition.Filters.Add(Expression.Eq("STR_CODE", conditionData.IndexCode));
            condition.Filters.Add(Expression.And(
                Expression.Ge("DAT_TSDATE", conditionData.DtBegin),
                Expression.Le("DAT_TNDATE", conditionData.DtEnd)));
            condition.Orders.Add(Order.Asc("DAT_TSDATE"));
            condition.Orders.Add(Order.Asc("DAT_TNDATE"));
            condition.DataTableName = "IND_INDEXWEEKLYPRICE";
            lstCondition.Add(condition);

            return lstCondition;
        }

        /// <summary>
        /// 生成DDM估值模型计算使用的查询条件集合
        /// </summary>
        /// <param name="conditionData"></param>
        /// <returns></returns>
        public static List<DataTransmission> GenerateCalculateQueryCondition(DdmCalculateConditionData conditionData)
        {
            // The result is a new list holding the stock-value requests in the order they were
            // built: dividends first, then the latest market value.
            List<DataTransmission> lstCondition = new List<DataTransmission>();
            lstCondition.AddRange(GenerateQueryStockValueInfoCondition(conditionData).ToArray());
            return lstCondition;
        }
        #endregion
    }
}
