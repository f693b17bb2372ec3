/*
 * Builds per-index-code quote requests for a date window on a caller-chosen data source and runs
 * them in one batch query. GetIndexQuote passes the list from GetIndexQuoteRequestList to a shared
 * service client. Each index code becomes its own named request, so each should yield its own
 * table in the returned DataSet.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace BrisaTia.Dao
{
    /// <summary>
    /// 摘要说明：IndexDao.cs
    /// 摘    要： 为业绩比较提供的可选数据
    /// </summary>
    public class IndexDao
    {
        /// <summary>
        /// The service is fetched once when the class is first used and shared by every later call.
        /// </summary>
        private static CyriTo.IApp clientQuery = CyriTo.ServiceHelper.GetService<CyriTo.IApp>();

        public static DataSet GetIndexQuote(string[] Array_IndexCode, DateTime StartDate, DateTime EndDate, string SourceName)
        {
            return clientQuery.DataQuery.Query(GetIndexQuoteRequestList(Array_IndexCode, StartDate, EndDate, SourceName));
        }

        public static List<LanraVel.DataTransmission> GetIndexQuoteRequestList(string[] Array_IndexCode, DateTime StartDate, DateTime EndDate, string SourceName)
        {
            List<LanraVel.DataTransmission> requestList = new List<LanraVel.DataTransmission>();
            // A null code array throws here. An empty array yields an empty request list.
            int ArrayLength = Array_IndexCode.Length;
            for (int j = 0; j < ArrayLength; j++)
            {
                LanraVel.DataTransmission request1 = new LanraVel.DataTransmission();
                request1.DataSource = SourceName;
                // Appending the loop index keeps table names unique even for repeated codes, e.g.
                // {"A","A"} gives "A_0" and "A_1".
                request1.DataTableName = Array_IndexCode[j] + "_" + j.ToString();
                List<LanraVel.Expression> expCondition = new List<LanraVel.Expression>();
                // Rebuilding the date from year, month and day drops the time of day, e.g.
                // 2020-03-05 14:30 becomes "2020-03-05". Both bounds are inclusive.
                expCondition.Add(LanraVel.Expression.Ge("ENDDATE", new DateTime(StartDate.Year, StartDate.Month, StartDate.Day).ToString("yyyy-MM-dd")));//截至日期>=开始日期
                expCondition.Add(LanraVel.Expression.Le("ENDDATE", new DateTime(EndDate.Year, EndDate.Month, EndDate.Day).ToString("yyyy-MM-dd")));//截至日期<=结束日期
                expCondition.Add(LanraVel.Expression.Eq("INDEXCODE", Array_IndexCode[j]));//指数代码
                request1.Filters = expCondition;
                List<LanraVel.Order> orderList = new List<LanraVel.Order>();
                // Each request's rows are ordered by ENDDATE.
                orderList.Add(new LanraVel.Order("ENDDATE", true));
                request1.Orders = orderList;
                requestList.Add(request1);
            }
            return requestList;
        }
    }
}
