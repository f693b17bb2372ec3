/*
 * Builds stock quote queries for the shared IApp data-query service. GetStockQuoteReuqestList
 * makes one request per stock code, filtered on an ENDDATE range and SECURITYCODE, and
 * GetStockQuote runs that list in one DataQuery.Query call. GetIndexAndStockQuote builds its own
 * stock requests, passing the dates as DateTime values rather than text. When ChartType is "QSX",
 * it also appends one index request per index code, then runs the whole list at once.
 */
using System;
using System.Collections.Generic;
using System.Data;
using CyriTo;
using LanraVel;
using GalraNix.Enumerate;
using GalraNix.Helper;

namespace BrisaTia.Dao
{
    public class StockDao
    {
        /// <summary>
        /// Resolved once at type initialization and shared by every query method in the class.
        /// </summary>
        static IApp clientQuery = ServiceHelper.GetService<IApp>();

        /// <summary>
        /// 根据参数获取股票行情
        /// </summary>
        public static DataSet GetStockQuote(string[] Array_StockCode, DateTime StartDate, DateTime EndDate, string SourceName)
        {
            return clientQuery.DataQuery.Query(GetStockQuoteReuqestList(Array_StockCode, StartDate, EndDate, SourceName));
        }

        /// <summary>
        /// 根据参数获取股票相对指数行情
        /// </summary>
        public static DataSet GetIndexAndStockQuote(string StockSourceName, string IndexSourceName, string[] Array_StockCode, string[] Array_IndexCode, DateTime StartDate, DateTime EndDate, string ChartType)
        {
            List<DataTransmission> listDataTramission = new List<DataTransmission>();
            for (int i = 0, iCount = Array_StockCode.Length; i < iCount; i++)
            {
                DataTransmission tran = new DataTransmission();
                tran.DataSource = StockSourceName;
                // Stock tables are named code_position, so the first stock code yields a table
                // ending in "_0".
                tran.DataTableName = Array_StockCode[i] + "_" + i;

                List<Expression> wheres = new List<Expression>();
                wheres.Add(Expression.Ge("ENDDATE", StartDate));
                wheres.Add(Expression.Le("ENDDATE", EndDate));
                wheres.Add(Expression.Eq("SECURITYCODE", Array_StockCode[i]));
                tran.Filters = wheres;

                List<Order> orders = new List<Order>();
                orders.Add(new Order("ENDDATE", true));
                tran.Orders = orders;
                listDataTramission.Add(tran);
            }

            // Index requests are added only for an exact, case-sensitive "QSX"; for any other
            // value Array_IndexCode is never read, so it may be null.
            if (ChartType == "QSX")
            {
                // Index table suffixes continue after the stock positions so no name repeats: with
                // stocks {"A","B"} and index {"I"}, the tables are "A_0", "B_1" and "I_2".
                int strLength = Array_StockCode.Length;
                for (int i = 0, iCount = Array_IndexCode.Length; i < iCount; i++)
                {
                    DataTransmission tran = new DataTransmission();
                    tran.DataSource = IndexSourceName;
                    tran.DataTableName = Array_IndexCode[i] + "_" + strLength;

                    List<Expression> wheres = new List<Expression>();
                    wheres.Add(Expression.Ge("ENDDATE", StartDate));
                    wheres.Add(Expression.Le("ENDDATE", EndDate));
                    wheres.Add(Expression.Eq("INDEXCODE", Array_IndexCode[i]));

                    tran.Filters = wheres;

                    List<Order> orders = new List<Order>();
                    orders.Add(new Order("ENDDATE", true));
                    tran.Orders = orders;
                    listDataTramission.Add(tran);
                    strLength++;
                }
            }
            // Stock and index requests go out in one call, stocks first, so the caller can tell
            // them apart by table suffix.
            return clientQuery.DataQuery.Query(listDataTramission);
        }

        /// <summary>
        /// 获取股票行情请求方法
        /// </summary>
        public static List<DataTransmission> GetStockQuoteReuqestList(string[] Array_StockCode, DateTime StartDate, DateTime EndDate, string SourceName)
        {
            List<DataTransmission> listDataTramission = new List<DataTransmission>();

            for (int i = 0, iCount = Array_StockCode.Length; i < iCount; i++)
            {
                DataTransmission tran = new DataTransmission();
                tran.DataSource = SourceName;
                tran.DataTableName = Array_StockCode[i] + "_" + i;

                List<Expression> wheres = new List<Expression>();
                // Unlike GetIndexAndStockQuote, this list sends the dates as yyyy-MM-dd strings;
                // both bounds are inclusive.
                wheres.Add(Expression.Ge("ENDDATE", StartDate.ToString("yyyy-MM-dd")));
                wheres.Add(Expression.Le("ENDDATE", EndDate.ToString("yyyy-MM-dd")));
                wheres.Add(Expression.Eq("SECURITYCODE", Array_StockCode[i]));
                tran.Filters = wheres;

                List<Order> orders = new List<Order>();
                orders.Add(new Order("ENDDATE", true));
                tran.Orders = orders;
                listDataTramission.Add(tran);
            }

            return listDataTramission;
        }
    }
}
