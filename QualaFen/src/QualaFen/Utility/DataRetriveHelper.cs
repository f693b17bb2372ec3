/*
 * Builds DataTransmission requests for the index tables and runs them through one DataQuery, taken
 * from the application service on first use. Each method fills in a field list, a source table
 * name, an INDEXCODE filter where needed, and an ordering. It then sends its requests in one Query
 * call and returns the first result table. GetSysIndexData instead hands its requests, an out
 * thread id and a handler to a different Query overload. Table names are written out as literals
 * that match the constants in Const, so a renamed table must be changed in both places.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using LanraVel;
using EmSocketClient;
using CyriTo;
using DorsaTec;

namespace QualaFen.Utility
{
    public static class DataRetriveHelper
    {
        static DataQuery _uniqueQuery;
        public static DataQuery UniqueQuery
        {
            get
            {
                // Only the first access looks up the service; later calls reuse the cached
                // DataQuery.
                if (_uniqueQuery == null)
                {
                    var app = ServiceHelper.GetService<IApp>();
                    _uniqueQuery = app.DataQuery;
                }
                return _uniqueQuery;
            }
        }
        /// <summary>
        /// 获取指数树数据
        /// </summary>
        public static DataTable GetIndexTreeData()
        {
            DataTable dt = null;
            try
            {
                List<DataTransmission> dtList = new List<DataTransmission>();

                // MaxResult of int.MaxValue asks for every row, so the whole tree is returned in
                // one table.
                DataTransmission dt1 = new DataTransmission
                {
                    Fields = new string[7] { "UNIQUEID", "PARENTID", "CODE", "NAME", "BLOCK", "CATEGORY", "UNIQUECODE" },
                    DataSource = "ISPE_BLOCKTREE",
                    MaxResult = int.MaxValue
                };
                dtList.Add(dt1);
                var dataSet = UniqueQuery.Query(dtList);
                dt = dataSet.Tables[0];
                return dt;

            }
            catch (Exception ex)
            {
                // Failures are only logged here, not rethrown.
                ModuleLoggerHelper.WriteServerErrorLog(ex);
            }
            // Reached only through the catch, before dt is assigned, so callers get null on any
            // failure and must check for it.
            return dt;

        }
        /// <summary>
        /// 获取主流指数分类节点
        /// </summary>
        public static DataTable GetIndexGroupBasicData()
        {
            // There is no try/catch here, so a failed query throws to the caller instead of
            // returning null.
            var dtList = new List<DataTransmission>();
            var dt = new DataTransmission
            {
                Fields = new string[] { "INDEXCODE", "INDEXNAME", "LCLOSE", "OPEN" },
                DataSource = "ISPE_FENLEIJIEDIAN",
                MaxResult=int.MaxValue,
            };
            dt.Orders=new List<Order>{new Order("ID",true)};
            dtList.Add(dt);
            var dataSet=UniqueQuery.Query(dtList);
            return dataSet.Tables[0];
        }
        /// <summary>
        /// 获取指数属性(index_sys_property)
        /// </summary>
        public static DataTable GetSysIndexProperty(string indexCode)
        {
            // Asks for the same fields from the same table as the second request in
            // GetSysIndexData, but runs synchronously.
            DataTable dt = null;
            try
            {
                List<DataTransmission> dtList = new List<DataTransmission>();
                DataTransmission dt1 = new DataTransmission
                {
                    Fields = new string[] { "INDEXNAME", "INDEXCODE", "STR_BANKUAI", "STR_LEIBIE", "MAKERNAME", "BASICDATE", "BASICPOINT" },
                    DataSource = "ISPE_ZHISHUSHUXING",
                    Filters = new List<Expression> { Expression.Eq("INDEXCODE", indexCode) },
                    MaxResult = int.MaxValue
                };
                dtList.Add(dt1);
                dt = UniqueQuery.Query(dtList).Tables[0];
            }
            catch (Exception ex)
            {
                // A failure shows its message in a dialog and the method returns null.
                MessageBox.Show(ex.Message);
            }
            return dt;
        }
        /// <summary>
        /// 获取指数值数据，异步
        /// </summary>
        public static void GetSysIndexData(string indexCode,out string threadId,DelegateMgr.QueryHandle handel)
        {
            // Requests index values for the given code ordered by TDATE, the index's property row,
            // and its in/out records ordered by OPDATE, all filtered by the same code.
            var dtList = new List<DataTransmission>();
            var dt1 = new DataTransmission()
            {
                Fields = new string[9] { "TDATE", "OPEN", "HIGH", "LOW", "NEW", "UAD","CHG","TVOL","TVAL" },
                DataSource = "ISPE_ZHISHUSHUJU",
                Filters = new List<Expression> { Expression.Eq("INDEXCODE", indexCode) },
                MaxResult = int.MaxValue,
                Orders=new List<Order>{new Order("TDATE",false)}
            };
            dtList.Add(dt1);

            var dtList1 = new List<DataTransmission>();
            var dt3 = new DataTransmission
            {
                Fields = new string[] { "INDEXNAME", "INDEXCODE", "STR_BANKUAI", "STR_LEIBIE", "MAKERNAME", "BASICDATE", "BASICPOINT" },
                DataSource = "ISPE_ZHISHUSHUXING",
                Filters = new List<Expression> { Expression.Eq("INDEXCODE", indexCode) },
                MaxResult = int.MaxValue
            };
            // Added to the same list as the value request, so all three requests travel in one
            // Query call.
            dtList.Add(dt3);

            var dt4 = new DataTransmission
            {
                Fields = new string[] { "SECUCODE", "SECUNAME", "OPDATE", "QUANSHU", "TYPE" },
                DataSource = "ISPE_JINCHUJL",
                Filters = new List<Expression> { Expression.Eq("INDEXCODE", indexCode) },
                Orders = new List<Order> { new Order("OPDATE", false) },
                MaxResult = int.MaxValue
            };
            dtList.Add(dt4);
            // threadId and the handler are passed straight to UniqueQuery.Query; no table is
            // returned here, so results come only through that overload.
            UniqueQuery.Query(dtList, out threadId, handel);
           
        }
        /// <summary>
        /// Returns component fields for one index without ordering; there is no try/catch, so a
        /// failed query throws to the caller.
        /// </summary>
        public static DataTable GetSysLastestVarieryBaseData(string indexCode)
        {
            var dtList = new List<DataTransmission>();
            DataTransmission dt1 = new DataTransmission
            {
                Fields = new string[9] { "SECURITYCODE", "SECURITYNAME", "SECINDEXR","LCLOSE",
            "OPEN","ISHARE","CSHARE","STR_PUBLISHNAMEZJH3","STR_PUBLISHNAMEDC3" },
                DataSource = "ISPE_ZHISHUSHUJU",
                Filters = new List<Expression> { Expression.Eq("INDEXCODE", indexCode) },
                MaxResult = int.MaxValue
            };
            dtList.Add(dt1);
            var dataSet = UniqueQuery.Query(dtList);
            return dataSet.Tables[0];
        }

        /// <summary>
        /// Filters on endDate.Date, which drops the time of day, so any time on the same day
        /// selects the same weight snapshot; there is no try/catch, so a failed query throws to the
        /// caller.
        /// </summary>
        internal static DataTable GetSysIndexHistoryWeight(string indexCode, DateTime endDate)
        {
            var dtList = new List<DataTransmission>();
            DataTransmission dt1 = new DataTransmission
            {
                Fields = new string[] { "SECURITYCODE", "SECURITYNAME", "SECINDEXR",  
                "STR_PUBLISHNAMEZJH3","STR_PUBLISHNAMEDC3","TDATE" },
                DataSource = "ISPE_LISHICFQZ",
                Filters = new List<Expression> { Expression.Eq("INDEXCODE", indexCode),
            Expression.Eq("TDATE",endDate.Date)},
                MaxResult = int.MaxValue
            };
            dtList.Add(dt1);
            var dataSet = UniqueQuery.Query(dtList);
            return dataSet.Tables[0];
        }

        /// <summary>
        /// Runs the same request as the third one in GetSysIndexData, synchronously, and returns
        /// its rows ordered by OPDATE with the same flag.
        /// </summary>
        internal static DataTable GetSysIndexInOutRec(string indexCode)
        {
            var dtList = new List<DataTransmission>();

            DataTransmission dt1 = new DataTransmission
            {
                Fields = new string[5] { "SECUCODE", "SECUNAME", "OPDATE", "QUANSHU", "TYPE" },
                DataSource = "ISPE_JINCHUJL",
                Filters = new List<Expression> { Expression.Eq("INDEXCODE", indexCode) },
                MaxResult = int.MaxValue,
                Orders = new List<Order> { new Order("OPDATE", false) }
            };
            dtList.Add(dt1);
            var dataSet = UniqueQuery.Query(dtList);
            return dataSet.Tables[0];
        }
    }
}
