/*
 * Fetches the data behind the index analysis grids: report-command tables for point and
 * time-series calculations, per-source field sets for the basic, parent and sub grids, index
 * constituent codes, the index tree, trading dates and the latest named rate. Every source query
 * goes through the lazily cached UniqueQuery. ConstValues.GetTableName maps an analysis type and a
 * circle to a dictionary of source name → field list. The parent grid reads the first entry and
 * the sub grid reads the second. Sources listed in ConstValues.StatisticsSource get
 * StatisticsEngName and DataTableName set and use the statistics query calls.
 * GetParentGridBasicTable writes each code's latest date into the control's DicIndexRightEndDate,
 * and GetSubGridBasicTable reads that map, so the parent call must run first for the sub grid to
 * be pinned to that date.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using LanraVel;
using DorsaTec;
using ZentaTix.Models;
using CyriTo;
using ZentaTix.Custom.CustomControls;
using log4net;
using DraviNix;

namespace ZentaTix.Utility {
    public static class DataRetriveHelper {

        #region Fields

        /// <summary>
        /// ParentPK is the index-code column that every source query filters and orders on. SunPK
        /// is the constituent-code column read back from the constituent source.
        /// </summary>
        public const String ParentPK = "INDEXCODE";
        public const String SunPK = "SECURITYCODE";

        /// <summary>
        /// Key looked up in the market → trading-date dictionary that QueryTradingDate returns.
        /// </summary>
        const string DEFAULT_MARKET_TYPE = "CNSESH";    // 默认市场
        static DorsaTec.DataQuery _uniqueQuery;

        #endregion

        #region properites
        static ClientCommonDataService _clientCommonDataService = null;

        /// <summary>
        /// Fetched from ClientCallBack on first access and cached afterwards; a null result is not
        /// cached, so the next access asks again.
        /// </summary>
        public static ClientCommonDataService ClientService
        {
            get
            {
                if (_clientCommonDataService == null)
                {
                    _clientCommonDataService = ClientCallBack.GetInstance().CommonDataService;
                }
                return _clientCommonDataService;

            }
        }
        #endregion


        /// <summary>
        /// 获取最新一条数据
        /// </summary>
        public static string GetLatestRate()
        {
            string rateStr = null;
            // "F2" rounds to two decimals, so 3.456 becomes "3.46".
            rateStr = ClientService.GetLastestRfinRate("一年定存利率").ToString("F2");
            return rateStr;
        }

        /// <summary>
        /// 获取交易时间
        /// </summary>
        public static List<DateTime> GetIndexTradeDate()
        {
            List<DateTime> dicTradeDates = null;
            Dictionary<string, List<DateTime>> dateDic = ClientService.QueryTradingDate();
            // Returns null when the service gives no dictionary or it has no entry for the default
            // market; both branches return the same variable.
            if (dateDic != null && dateDic.TryGetValue(DEFAULT_MARKET_TYPE, out dicTradeDates))
            {
                return dicTradeDates;
            }
            else return dicTradeDates;
        }

        /// <summary>
        /// Fetched once from the IApp service and reused by every query in this class.
        /// </summary>
        public static DorsaTec.DataQuery UniqueQuery {
            get {
                if (_uniqueQuery == null) {
                    var service = ServiceHelper.GetService<IApp>();
                    _uniqueQuery = service.DataQuery;
                }
                return _uniqueQuery;
            }
        }

        public static DataTable GetCalIndexTable(CalIndexArgument param) {
            DataTable result = null;
            try {
                // The command text comes from GetRptCmd with report name TPAnalysis, and the
                // wanted result columns are TPAnalysisReturnCols joined with commas.
                var cmd = GetRptCmd(param, "TPAnalysis");
                result = ZenraBex.Requestor.GetDataTable(cmd, String.Join(",", CustomQueryHelper.Constant.TPAnalysisReturnCols), "--", "Index", "F4", true);

            }
            catch (Exception ex) {
                throw ex;
            }

            return result;
        }

        /// <summary>
        /// 得到时间序列表格数据
        /// </summary>
        /// <returns></returns>
        public static System.Data.DataTable GetTimeSeriesCalIndexTable(CalIndexArgument param)
        {
            // Same request shape as GetCalIndexTable, but it uses the TSAnalysis report and its
            // own return-column list.
            string cmd = GetRptCmd(param, "TSAnalysis");
            return ZenraBex.Requestor.GetDataTable(cmd, String.Join(",", CustomQueryHelper.Constant.TSAnalysisReturnCols), null, "Index");

        }

        /// <summary>
        /// 得到左边表格数据源
        /// </summary>
        /// <param name="param">数据条件</param>
        /// <param name="analysisType">当前体系</param>
        /// <returns></returns>
        public static DataTable[] GetBasicTables(CalIndexArgument param, AnalysisType analysisType) {
            // Returns one table per source that GetTableName lists for this analysis type and
            // param.Circle, queried for all of param.Codes.
            Dictionary<string, IEnumerable<string>> nsFields = ConstValues.GetTableName(analysisType, param.Circle);
            return GetGridsData(nsFields, param.Codes, param.StartDate, param.EndDate);
        }

		/// <summary>
		/// 对比行情，自动查询获取的数据
		/// </summary>
		/// <param name="indexCode"></param>
		/// <param name="circel"></param>
		/// <param name="sDate"></param>
		/// <param name="eDate"></param>
		/// <param name="analysisType"></param>
		/// <returns></returns>
        public static DataTable GetSubBasicTable(string indexCode, CircleType circel, DateTime sDate, DateTime eDate, AnalysisType analysisType) {
			Dictionary<string, IEnumerable<string>> nsFields = ConstValues.GetTableName(analysisType, circel);
			// 一级指数的所有指标，都在二级指数的源数据中，所以此处，只取第二张表的所有指标即可
            if (nsFields.Count == 2) {
                var newDic = (from p in nsFields.Skip(1)
                              select p).ToDictionary(p => p.Key, p => p.Value);
                nsFields = newDic;                
            }
            // Queries only the one code and returns the first table, which belongs to whichever
            // source is left in nsFields.
            return GetGridsData(nsFields, new string[] { indexCode }, sDate, eDate)[0];
        }

        /// <summary>
        /// Builds one space-separated key=value line. For Codes {"X1","X2"} it contains "
        /// codes=X1,X2". Dates use the yyyyMMdd format, and enums are written as their integer
        /// values.
        /// </summary>
        private static String GetRptCmd(CalIndexArgument param, String rptName) {
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("rpt name={0}", rptName);
            sb.AppendFormat(" {0}={1}", "codes", String.Join(",", param.Codes));
            sb.AppendFormat(" {0}={1}", "start", param.StartDate.ToString("yyyyMMdd"));
            sb.AppendFormat(" {0}={1}", "end", param.EndDate.ToString("yyyyMMdd"));
            sb.AppendFormat(" {0}={1}", "circle", (int)param.Circle);
            sb.AppendFormat(" {0}={1}", "method", (int)param.CalType);
            sb.AppendFormat(" {0}={1}", "block", (int)param.Block);
            // Missing values fall back to index "000001", rate "0.035" and sample "52".
            sb.AppendFormat(" {0}={1}", "index", param.IndexCode ?? "000001");
            sb.AppendFormat(" {0}={1}", "rate", param.Rate.HasValue ? param.Rate.Value.ToString() : "0.035");
            sb.AppendFormat(" {0}={1}", "sample", param.SampleNum.HasValue ? param.SampleNum.Value.ToString() : "52");
            return sb.ToString();
        }

        /// <summary>
        /// Returns the distinct SECURITYCODE values that ISPE_SHIDIANZSCFCF lists under the given
        /// INDEXCODE.
        /// </summary>
        internal static string[] GetVariertCodes(string currIndexCode) {
            List<DataTransmission> paramList = new List<DataTransmission>();
            DataTransmission param = new DataTransmission {
                Fields = new String[] { SunPK },
                DataSource = "ISPE_SHIDIANZSCFCF",
                Filters = new List<Expression> { Expression.Eq(ParentPK, currIndexCode) },
                MaxResult = int.MaxValue
            };
            paramList.Add(param);

            // MaxResult int.MaxValue asks for every matching row, with no page limit.
            DataTable dt = UniqueQuery.Query(paramList).Tables[0];
            return GetVarietyFromDt(dt);
        }

        /// <summary>
        /// Reads SECURITYCODE from every row and drops repeats, keeping first-seen order. An empty
        /// table gives an empty array.
        /// </summary>
        public static string[] GetVarietyFromDt(DataTable dt) {
            List<string> codes = new List<string>();
            foreach (DataRow dr in dt.Rows) {
                codes.Add(dr[SunPK].ToString());
            }
            return codes.Distinct().ToArray();
        }
        /// <summary>
        /// 为表格获取数据
        /// </summary>
        /// <param name="dic"> 包含取哪些字段的数据</param>
        /// <param name="codes">要取数据的指数列表</param>
        /// <param name="sDate">数据起始时间</param>
        /// <param name="eDate">数据结束时间</param>
        /// <returns></returns>
        public static DataTable[] GetGridsData(Dictionary<string, IEnumerable<string>> dic, String[] codes, DateTime sDate, DateTime eDate) {
            List<DataTable> dtList = new List<DataTable>();
            DataSet ds = null;
            List<DataTransmission> transModel = new List<DataTransmission>();

            string msg = string.Empty;
            int count = dic.Count;
            // The date field is taken from the first source and drives that source's range filter.
            string dateFied = ConstValues.DicSourceDateFieldName[(dic.ElementAt(0).Key)];
            List<Expression> filters = new List<Expression>();
            List<Expression> filters1 = new List<Expression>();

            // The first source is filtered on all requested codes within sDate..eDate inclusive.
            filters.AddRange(new Expression[] { Expression.In(ParentPK, codes), Expression.Ge(dateFied, sDate), Expression.Le(dateFied, eDate) });
            // The second source uses its own date field and is filtered on codes[0] only, so codes
            // must not be empty when two sources are given.
            if (count == 2) {
                string secondDic = dic.ElementAt(1).Key;
                string secondDel = ConstValues.DicSourceDateFieldName[secondDic];
                // This filter uses secondDel, the date field of the second source.
                filters1.AddRange(new Expression[] { Expression.Eq(ParentPK, codes[0]), Expression.Ge(secondDel, sDate), Expression.Le(secondDel, eDate) });
            }

            // The loop picks filters by position from these two slots, so only one or two sources
            // are supported.
            List<Expression>[] eachDicFilter = new List<Expression>[] { filters, filters1 };
            try {
                // The statistics flag comes from the first source alone and is applied to every
                // model in the batch.
                var isStatistics = ConstValues.StatisticsSource.Contains(dic.First().Key);

                for (int i = 0; i < count; i++) {
                    var item = dic.ElementAt(i);

                    DataTransmission model = new DataTransmission {
                        Fields = item.Value.ToArray(),
                        Filters = eachDicFilter[i],
                        Orders = new List<Order> { new Order(ParentPK, true) },
                        MaxResult = int.MaxValue,
                    };

                    model.DataSource = item.Key;
                    if (isStatistics) {
                        model.StatisticsEngName = item.Key;
                        model.DataTableName = item.Key;
                    }
                    transModel.Add(model);

                }

                // All models go in a single QueryStatics call, and the returned tables are copied
                // into the result array in DataSet order.
                ds = UniqueQuery.QueryStatics(transModel).Data;
                foreach (DataTable dt in ds.Tables) {

                    dtList.Add(dt);
                }
            }
            catch (Exception ex) {
                // The message is logged at debug level and the exception is rethrown, so callers
                // still see the failure.
                msg += ex.Message;
                LoggerHelper.Log.Debug(msg);
                throw ex;
            }
            return dtList.ToArray();
        }
        /// <summary>
        /// 获取指数库
        /// </summary>
        /// <returns></returns>
        public static DataTable GetIndexTreeDataSource() {
            // Returns the ISPE_BLOCKTREE rows. Any exception is logged and null is returned
            // instead.
            DataTable dt = null;
            try {
                List<DataTransmission> paramList = new List<DataTransmission>();
                //选取ISPE_BLOCKTREE树中需要的字段
                DataTransmission param = new DataTransmission() {
                    Fields = new string[] { "UNIQUEID", "PARENTID", "CODE", "NAME", "BLOCK", "CATEGORY" },
                    DataSource = "ISPE_BLOCKTREE",
                    MaxResult = int.MaxValue
                };
                paramList.Add(param);
          
                DataSet ds = UniqueQuery.Query(paramList);
                dt = ds.Tables[0];
                return dt;
            }
            catch (Exception ex) {
                ModuleLoggerHelper.WriteServerErrorLog(ex);
                return dt;
            }


        }
        /// <summary>
        /// 为父表格获取数据
        /// </summary>
        /// <param name="control">右侧控件，提供查询条件</param>
        /// <returns></returns>
        public static DataTable GetParentGridBasicTable(RightPartControlBase control) {
            DataTable dt = null;
            Dictionary<string, DateTime> dtDic = new Dictionary<string, DateTime>();
            // 将另一个体系的数据带过来，复合此体系的表格结构
            var CircleType = (control.CurrAnalysisType == AnalysisType.TradeTimeSeriesAnalysis || control.CurrAnalysisType == AnalysisType.FinanceTimeSeriesAnalysis) ? control.ParamBasicCircel : control.ParamCalCircel;

            Dictionary<string, IEnumerable<string>> nsFields = ConstValues.GetTableName(control.CurrAnalysisType, CircleType);
            // With no sources it returns null and leaves DicIndexRightEndDate unchanged.
            if (nsFields.Count == 0)
                return dt;
            var item = nsFields.ElementAt(0);
            // 源数据是否有统计共享
            bool isStatistics = ConstValues.StatisticsSource.Contains(item.Key);
            string dateFiled = ConstValues.DicSourceDateFieldName[item.Key];

            #region 获取共同的时间段的数据（时间序列体系的表格）
            DataTransmission param = new DataTransmission {
                Fields = item.Value.ToArray(),
                Orders = new List<Order> { new Order(dateFiled, false) },
                DataSource = item.Key,
                MaxResult = int.MaxValue,
            };

                // The time of day is stripped. The one-year default start is only used in the
                // branch where no start date is given.
                DateTime endDate = control.ParamEndDate.Date;
            // 默认查取1年的数据
            DateTime startDate = endDate.AddYears(-1);
            // With an explicit start date, one query covers all codes over startDate..endDate.
            if (control.ParamStartDate.HasValue) {
                startDate = control.ParamStartDate.Value.Date;
                param.Filters = new List<Expression> { Expression.In(ParentPK, control.ParamCodes), Expression.Ge(dateFiled, startDate), Expression.Le(dateFiled, endDate) };
                if (isStatistics) {
                    param.StatisticsEngName = item.Key;
                    param.DataTableName = item.Key;
                    dt = UniqueQuery.QueryStatics(param).Data.Tables[0];
                }
                else
                    dt = UniqueQuery.Query(new List<DataTransmission> { param }).Tables[0];

                // Time-series analyses record no per-code dates, so the map written to the control
                // stays empty for them.
                if (!ConstValues.DicThisAnalysisIsTimeSeriser[control.CurrAnalysisType]) {
                    // 对查询出来的结果取共同的日期段来查询
                    foreach (DataRow itemDr in dt.Rows) {
                        // A code may appear in more than one row; rows are sorted by date
                        // descending, so only each code's first (latest) row is kept.
                        if (!dtDic.ContainsKey(itemDr[ParentPK].ToString()))
                            dtDic.Add(itemDr[ParentPK].ToString(), DateTime.Parse(itemDr[dateFiled].ToString()));
                    }
                }

            }
            else {
                // Without a start date, each code is queried on its own for at most one row in the
                // last year, so three codes mean three queries and up to three merged rows.
                foreach (var itemCode in control.ParamCodes) {
                    param = new DataTransmission {
                        Fields = item.Value.ToArray(),
                        Orders = new List<Order> { new Order(dateFiled, false) },
                        DataSource = item.Key,
                        Filters = new List<Expression> { Expression.Eq(ParentPK, itemCode), Expression.Ge(dateFiled, startDate), Expression.Le(dateFiled, endDate) },
                        FirstResult = 0,
                        MaxResult = 1,
                    };

                    DataTable singleDt = null;
                    if (isStatistics) {
                        param.StatisticsEngName = item.Key;
                        param.DataTableName = item.Key;
                        singleDt = UniqueQuery.QueryStaticsForPaging(param).ResultData;
                    }
                    else {
                        //每个指数取最近一条数据
                        singleDt = UniqueQuery.QueryForPagging(param).ResultData;
                    }

                    // 得到 父表格的所有数据
                    if (dt == null)
                        dt = singleDt;
                    else
                        dt.Merge(singleDt);
                    // Add throws ArgumentException if ParamCodes repeats a code that returned a
                    // row.
                    if (singleDt != null && singleDt.Rows.Count > 0 && !ConstValues.DicThisAnalysisIsTimeSeriser[control.CurrAnalysisType])
                        // 取出父表的每个Code对应的最后的日期，
                        dtDic.Add(itemCode, DateTime.Parse(singleDt.Rows[0][dateFiled].ToString()));
                }

            }
            // Replaces the control's map on every call; GetSubGridBasicTable reads it to pin the
            // sub grid's date.
            control.DicIndexRightEndDate = dtDic;
            #endregion

            return dt;
        }

        /// <summary>
        /// 得到子表格的数据
        /// </summary>
        /// <param name="control"></param>
        /// <returns></returns>
        internal static DataTable GetSubGridBasicTable(RightPartControlBase control) {
            // Queries the second source for the currently selected index code.
            DataTable dt = null;
            BlockType currentCompounBlockType;
            string indexCode = control.CurrentSelectIndex;

            // Only the key's presence matters here; the block type read out is not used
            // afterwards.
            if (!control.DicCurrentIndex2ComponentBlock.TryGetValue(indexCode, out currentCompounBlockType)) {
                ModuleLoggerHelper.WriteInfoLog("Can NOT get select index code.");
                return null;
            }
			Dictionary<string, IEnumerable<string>> nsFields = ConstValues.GetTableName(control.CurrAnalysisType, control.ParamBasicCircel);
            // ElementAt(1) throws when GetTableName returns fewer than two sources.
            var item = nsFields.ElementAt(1);
            bool isStatistics = ConstValues.StatisticsSource.Contains(item.Key);
            var dateFiled = ConstValues.DicSourceDateFieldName[item.Key];
            var param = new DataTransmission {
                Fields = item.Value.ToArray(),
                Filters = new List<Expression> { Expression.Eq(ParentPK, indexCode) },
                Orders = new List<Order> { new Order(dateFiled, false) },
                DataSource = item.Key,
                MaxResult = int.MaxValue,

            };
            DateTime endDate = control.ParamEndDate.Date;
            // 默认查取1年的数据
            DateTime startDate = endDate.AddYears(-1);
            DateTime queryDate;
            // An explicit start date gives a range filter of startDate..endDate.
            if (control.ParamStartDate.HasValue) {
                startDate = control.ParamStartDate.Value.Date;
                param.Filters.Add(Expression.Ge(dateFiled, startDate));
                param.Filters.Add(Expression.Le(dateFiled, endDate));
            }
            else {
                // 查询共同的时间段的结果
                if (control.DicIndexRightEndDate.TryGetValue(indexCode, out queryDate)) {
                    param.Filters.Add(Expression.Eq(dateFiled, queryDate));
                }
            }
            // Statistics sources go through QueryStatics; other sources use the plain Query call.
            if (isStatistics) {
                param.StatisticsEngName = item.Key;
                param.DataTableName = item.Key;
                dt = UniqueQuery.QueryStatics(param).Data.Tables[0];
            }
            else
                
                dt = UniqueQuery.Query(new List<DataTransmission> { param }).Tables[0];

            return dt;
        }
    }
}
