/*
 * Turns a sequence search condition into LanraVel DataTransmission query requests. The public
 * GenerateQuerySearchCondition dispatches on MarketType to one of three private builders. Each
 * builder picks a data source name from CalcPeriod and requests the given fields. It filters rows
 * to the condition's security codes and an inclusive date range, sorts them by code and then date,
 * and names the result table the same for every period. The returned list holds exactly one
 * request, or none when the market type is not Stock, Fund or Index.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LanraVel;
using BraraTo.Common;
using BraraTo.Data;

namespace BraraTo.QueryCondition
{
    /// <summary>
    /// 检索条件辅助类
    /// </summary>
    public class SequenceQueryConditionHelper
    {
        /// <summary>
        /// 生成股票检索条件
        /// </summary>
        private static List<LanraVel.DataTransmission> GenerateQueryStockSearchCondition(Data.SequenceSearchConditionData conditionData,List<string> lstFields)
        {
            // If CalcPeriod matches none of the four cases, this stays an empty string and the
            // request is still built and returned with it.
            string sDataSourceName = "";
            switch (conditionData.CalcPeriod)
            { 
                case CalculatePeriod.Day:
                    sDataSourceName = "SPE_HQXLGPRI";
                    break;

                case CalculatePeriod.Week:
                    sDataSourceName = "SPE_HQXLGPZHOU";
                    break;

                case CalculatePeriod.Month:
                    sDataSourceName = "SPE_HQXLGPYUE";
                    break;

                case CalculatePeriod.Year:
                    sDataSourceName = "SPE_HQXLGPNIAN";
                    break;

                default:
                    break;
            }

            List<LanraVel.DataTransmission> lstTransmission = new List<DataTransmission>();

            LanraVel.DataTransmission tran = new DataTransmission();
            tran.DataSource = sDataSourceName;
            // ToArray copies the field names at build time, so later changes to lstFields do not
            // alter this request.
            tran.Fields = lstFields.ToArray();
            tran.Filters.Add(Expression.In("SECURITYCODE", conditionData.LstSearchSecurityCds.ToArray()));
            // Ge and Le make both ends inclusive, so rows whose ENDDATE equals DtStart or DtEnd
            // are both returned.
            tran.Filters.Add(Expression.And(Expression.Ge("ENDDATE", conditionData.DtStart), Expression.Le("ENDDATE", conditionData.DtEnd)));
            // Sorting by code first and date second keeps each security's rows contiguous and in
            // chronological order.
            tran.Orders.Add(Order.Asc("SECURITYCODE"));
            tran.Orders.Add(Order.Asc("ENDDATE"));
            // The table name stays the same whether the source is daily, weekly, monthly or
            // yearly, so a consumer can read the result under one name for any period.
            tran.DataTableName = "SPE_HQXLGP";
            lstTransmission.Add(tran);
            return lstTransmission;
        }

        /// <summary>
        /// 生成基金检索条件
        /// </summary>
        private static List<LanraVel.DataTransmission> GenerateQueryFundSearchCondition(Data.SequenceSearchConditionData conditionData, List<string> lstFields)
        {
            string sDataSourceName = "";
            switch (conditionData.CalcPeriod)
            {
                case CalculatePeriod.Day:
                    sDataSourceName = "FSPE_HQXLJJRI";
                    break;

                case CalculatePeriod.Week:
                    sDataSourceName = "FSPE_HQXLJJZHOU";
                    break;

                case CalculatePeriod.Month:
                    sDataSourceName = "FSPE_HQXLJJYUE";
                    break;

                case CalculatePeriod.Year:
                    sDataSourceName = "FSPE_HQXLNIAN";
                    break;

                default:
                    break;
            }

            List<LanraVel.DataTransmission> lstTransmission = new List<DataTransmission>();

            LanraVel.DataTransmission tran = new DataTransmission();
            tran.DataSource = sDataSourceName;
            tran.Fields = lstFields.ToArray();
            // Funds filter and sort on STR_FUNDCODE and DAT_CHANGEDATE instead of SECURITYCODE and
            // ENDDATE. The structure is otherwise the same as the stock builder.
            tran.Filters.Add(Expression.In("STR_FUNDCODE", conditionData.LstSearchSecurityCds.ToArray()));
            tran.Filters.Add(Expression.And(Expression.Ge("DAT_CHANGEDATE", conditionData.DtStart), Expression.Le("DAT_CHANGEDATE", conditionData.DtEnd)));
            tran.Orders.Add(Order.Asc("STR_FUNDCODE"));
            tran.Orders.Add(Order.Asc("DAT_CHANGEDATE"));
            tran.DataTableName = "FSPE_HQXLJJ";
            lstTransmission.Add(tran);
            return lstTransmission;
        }

        /// <summary>
        /// 生成指数检索条件
        /// </summary>
        private static List<LanraVel.DataTransmission> GenerateQueryIndexSearchCondition(Data.SequenceSearchConditionData conditionData,List<string> lstFields)
        {
            string sDataSourceName = "";
            switch (conditionData.CalcPeriod)
            {
                case CalculatePeriod.Day:
                    sDataSourceName = "ISPE_ZSHQXLRI";
                    break;

                case CalculatePeriod.Week:
                    sDataSourceName = "ISPE_ZSHQXLZHOU";
                    break;

                case CalculatePeriod.Month:
                    sDataSourceName = "ISPE_ZSHQXLYUE";
                    break;

                case CalculatePeriod.Year:
                    sDataSourceName = "ISPE_ZSHQXLNIAN";
                    break;

                default:
                    break; 
            }

            List<LanraVel.DataTransmission> lstTransmission = new List<DataTransmission>();

            LanraVel.DataTransmission tran = new DataTransmission();
            tran.DataSource = sDataSourceName;
            tran.Fields = lstFields.ToArray();
            // Indexes key on INDEXCODE but share the ENDDATE date column with stocks.
            tran.Filters.Add(Expression.In("INDEXCODE", conditionData.LstSearchSecurityCds.ToArray()));
            tran.Filters.Add(Expression.And(Expression.Ge("ENDDATE", conditionData.DtStart), Expression.Le("ENDDATE", conditionData.DtEnd)));
            tran.Orders.Add(Order.Asc("INDEXCODE"));
            tran.Orders.Add(Order.Asc("ENDDATE"));
            tran.DataTableName = "ISPE_ZSHQXL";
            lstTransmission.Add(tran);
            return lstTransmission;
        }

        /// <summary>
        /// 生成检索条件
        /// </summary>
        public static List<LanraVel.DataTransmission> GenerateQuerySearchCondition(Data.SequenceSearchConditionData conditionData,List<string> lstFields)
        {
            // Only MarketType decides which builder runs; CalcPeriod is resolved later inside the
            // chosen builder.
            switch (conditionData.MarketType)
            { 
                case MarketType.Stock:
                    return GenerateQueryStockSearchCondition(conditionData, lstFields);

                case MarketType.Fund:
                    return GenerateQueryFundSearchCondition(conditionData, lstFields);

                case MarketType.Index:
                    return GenerateQueryIndexSearchCondition(conditionData, lstFields);

                default:
                    break; 
            }

            // An unmatched market type yields an empty list rather than null, so callers can
            // iterate the result without a null check.
            return new List<DataTransmission>();
        }
    }
}
