/*
 * Builds quote requests for one or more codes over a date window and runs them through the shared
 * query service, one result table per code. Each code gets its own DataTransmission with inclusive
 * ENDDATE bounds, a code equality filter and an ENDDATE ordering. Each table is named as the code,
 * an underscore and its position. GetStockQuote hands request building to GetStockQuoteReuqestList
 * and queries the returned list. GetIndexAndStockQuote builds its own stock requests and, only for
 * chart type "QSX", appends index requests whose positions continue after the stocks.
 */
using System;
using System.Collections.Generic;
using LanraVel;
using CyriTo;
using System.Data;

namespace BrisaTia.Dao
{
    public class StockDao
    {
        /// <summary>
        /// Query entry point resolved once on first use of the class and shared by every method.
        /// </summary>
        private static IApp clientQuery = ServiceHelper.GetService<IApp>();
        /// <summary>
        /// 获取股票行情数据
        /// </summary>
        /// <returns></returns>
        public static DataSet GetStockQuote(String[] Array_StockCode, DateTime StartDate, DateTime EndDate, string SourceName)
        {           
            DataSet ds = clientQuery.DataQuery.Query(GetStockQuoteReuqestList(Array_StockCode, StartDate, EndDate, SourceName));
            return ds;
        }

        public static DataSet GetIndexAndStockQuote(String StockSourceName, String IndexSourceName, String[] Array_StockCode, String[] Array_IndexCode, DateTime StartDate, DateTime EndDate, String ChartType)
        {

            List<DataTransmission> dataTransmissionList = new List<DataTransmission>();
            // Array_StockCode must not be null; an empty array adds no stock requests.
            for (int i = 0; i < Array_StockCode.Length; i++)
            {
                DataTransmission dataTransmission = new DataTransmission();
                dataTransmission.DataSource = StockSourceName;
                // The position suffix keeps table names unique when a code repeats:
                // {"600000","600000"} gives 600000_0 and 600000_1.
                dataTransmission.DataTableName = Array_StockCode[i] + "_" + i;
                List<Expression> ExpressionList = new List<Expression>();
                // Bounds are passed as DateTime values here, whereas GetStockQuoteReuqestList
                // formats them as strings.
                ExpressionList.Add(Expression.Ge("ENDDATE", StartDate));
                ExpressionList.Add(Expression.Le("ENDDATE", EndDate));
                ExpressionList.Add(Expression.Eq("SECURITYCODE", Array_StockCode[i]));
                dataTransmission.Filters = ExpressionList;
                List<Order> OrderList = new List<Order>();
                OrderList.Add(new Order("ENDDATE", true));
                dataTransmission.Orders = OrderList;
                dataTransmissionList.Add(dataTransmission);
            }
            // Index requests are added only for "QSX". For any other chart type Array_IndexCode is
            // never read and may be null.
            if (ChartType == "QSX")
            {
                // kj continues the numbering after the stocks, so index tables never share a name
                // with stock tables. With 2 stocks and index code {"000001"}, the index table is
                // 000001_2.
                int kj = Array_StockCode.Length;
                for (int i = 0; i < Array_IndexCode.Length; i++)
                {
                    DataTransmission dataTransmission = new DataTransmission();
                    dataTransmission.DataSource = IndexSourceName;
                    dataTransmission.DataTableName = Array_IndexCode[i] + "_" + kj;
                    List<Expression> ExpressionList = new List<Expression>();
                    ExpressionList.Add(Expression.Ge("ENDDATE", StartDate));
                    ExpressionList.Add(Expression.Le("ENDDATE", EndDate));
                    ExpressionList.Add(Expression.Eq("INDEXCODE", Array_IndexCode[i]));
                    dataTransmission.Filters = ExpressionList;
                    List<Order> OrderList = new List<Order>();
                    OrderList.Add(new Order("ENDDATE", true));
                    dataTransmission.Orders = OrderList;

                    dataTransmissionList.Add(dataTransmission);
                    kj++;
                }
            }

            DataSet ds = clientQuery.DataQuery.Query(dataTransmissionList);

            return ds;
        }

        public static List<DataTransmission> GetStockQuoteReuqestList(String[] Array_StockCode, DateTime StartDate, DateTime EndDate, String SourceName)
        {

            List<DataTransmission> dataTransmissionList = new List<DataTransmission>();
            for (int i = 0; i < Array_StockCode.Length; i++)
            {
                DataTransmission dataTransmission = new DataTransmission();
                dataTransmission.DataSource = SourceName;
                dataTransmission.DataTableName = Array_StockCode[i] + "_" + i; ;
                List<Expression> ExpressionList = new List<Expression>();
                // Dates are sent as yyyy-MM-dd text, so any time of day on StartDate or EndDate is
                // dropped and only the date is compared.
                ExpressionList.Add(Expression.Ge("ENDDATE", StartDate.ToString("yyyy-MM-dd")));
                ExpressionList.Add(Expression.Le("ENDDATE", EndDate.ToString("yyyy-MM-dd")));
                ExpressionList.Add(Expression.Eq("SECURITYCODE", Array_StockCode[i]));
                dataTransmission.Filters = ExpressionList;
                List<Order> OrderList = new List<Order>();
                OrderList.Add(new Order("ENDDATE", true));
                dataTransmission.Orders = OrderList;

                dataTransmissionList.Add(dataTransmission);
            }
            return dataTransmissionList;
        }
    }
}
