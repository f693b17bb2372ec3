/*
 * Builds and runs index quote queries through the shared IApp data-query service.
 * GetIndexQuoteRequestList turns each index code into one request filtered on an ENDDATE range and
 * that code, and GetIndexQuote sends the whole list to DataQuery.Query in a single call and
 * returns the resulting DataSet.
 */
using System;
using System.Collections.Generic;
using CyriTo;
using LanraVel;
using GalraNix;
using System.Data;

namespace BrisaTia.Dao
{
    public class IndexDao
    {
        /// <summary>
        /// Resolved once when the class is first used; both methods query through it.
        /// </summary>
        private static IApp clientQuery = ServiceHelper.GetService<IApp>();

        #region request
        /// <summary>
        /// 根据参数获取指数行情
        /// </summary>
        public static DataSet GetIndexQuote(string[] Array_IndexCode, DateTime StartDate, DateTime EndDate, string SourceName)
        {
            return clientQuery.DataQuery.Query(IndexDao.GetIndexQuoteRequestList(Array_IndexCode, StartDate,  EndDate,  SourceName));
        }

        /// <summary>
        /// 获取指数请求方法
        /// </summary>
        public static List<DataTransmission> GetIndexQuoteRequestList(string[] Array_IndexCode, DateTime StartDate, DateTime EndDate, string SourceName)
        {
            List<DataTransmission> listDataTramission = new List<DataTransmission>();
            for (int i = 0, iCount = Array_IndexCode.Length; i < iCount; i++)
            {
                DataTransmission tran = new DataTransmission();
                tran.DataSource = SourceName;
                // Suffixing the loop position keeps table names distinct even when a code repeats,
                // e.g. codes {"A","A"} give tables "A_0" and "A_1".
                tran.DataTableName = Array_IndexCode[i] + "_" + i;

                List<Expression> wheres = new List<Expression>();
                // Both bounds are inclusive (Ge and Le), and the dates are sent as yyyy-MM-dd
                // strings, so any time of day is dropped.
                wheres.Add(Expression.Ge("ENDDATE", StartDate.ToString("yyyy-MM-dd")));
                wheres.Add(Expression.Le("ENDDATE",EndDate.ToString("yyyy-MM-dd")));
                wheres.Add(Expression.Eq("INDEXCODE", Array_IndexCode[i]));

                tran.Filters = wheres;

                List<Order> orders = new List<Order>();
                orders.Add(new Order("ENDDATE", true));
                tran.Orders = orders;
                listDataTramission.Add(tran);
            }
            return listDataTramission;
        }
        #endregion
    }
}
