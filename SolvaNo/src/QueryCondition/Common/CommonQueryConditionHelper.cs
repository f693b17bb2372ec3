/*
 * Builds the query that fetches interest rates: a list holding one DataTransmission that asks the
 * SEV_RFINTRATE source for rate name, rate and execution date, sorted so the newest execution date
 * comes first.
 */
using System.Collections.Generic;

using SolvaNo.Data.Common;
using LanraVel;
namespace SolvaNo.QueryCondition.Common
{
    public class CommonQueryConditionHelper
    {
        #region 生成查询利率信息的方法

        public static List<DataTransmission> GenerateQueryRateInfoCondition(RateConditionData conditionData)
        {
            List<DataTransmission> queryConditionDT = new List<DataTransmission>();
            DataTransmission dTransRateInfo = new DataTransmission()
            {
                DataSource = "SEV_RFINTRATE",
                Fields = new string[]{"STR_RATENAME","RATE", "DAT_EXECDATE" }, 
                DataTableName = "SEV_RFINTRATE", 
            };
            // Sorting DAT_EXECDATE in descending order puts the most recently executed rate in the
            // first row.
            dTransRateInfo.Orders.Add(LanraVel.Order.Desc("DAT_EXECDATE"));
            queryConditionDT.Add(dTransRateInfo);
            return queryConditionDT;
        }

        #endregion
    }
}
