using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using DorsaTec;
using EmSocketClient;
using LanraVel;
using TalreRo.BaseControls;
using TalreRo.SpecialEntity.Entity;

namespace TalreRo.SpecialCommon
{
    /// <summary>
    /// 专题数据请求: turns a report's filters into a data-server request (DataQuery, data source = table name)
    /// and runs it, synchronously or with a result handler; also reads the layout XML of a topic.
    /// </summary>
    public static class DataHelper
    {
        private static readonly DataQuery Query = new DataQuery();

        /// <summary>
        /// Request for a data source: the filters become conditions (FILTER operator on BindParam), orderby the
        /// sort (true = ascending). Empty values and filters without a parameter name are left out.
        /// </summary>
        public static DataTransmission BuildRequest(string dataSource, List<FilterMode> filters, string[] fields,
            Dictionary<string, bool> orderby, string statisticsEngName)
        {
            var dt = new DataTransmission();
            dt.DataSource = dataSource;
            dt.Fields = fields;
            dt.StatisticsEngName = statisticsEngName;
            dt.Filters = new List<Expression>();
            if (filters != null)
            {
                foreach (FilterMode f in filters)
                {
                    Expression e = ToExpression(f);
                    if (e != null) dt.Filters.Add(e);
                }
            }
            if (orderby != null)
            {
                dt.Orders = orderby.Select(kv => new Order(kv.Key, kv.Value)).ToList();
            }
            return dt;
        }

        /// <summary>
        /// One filter as a condition; a combo-box item's Value is used, a list (IN) of values as its items, LIKE and
        /// BAOHANS (contains) match the value anywhere in the column.
        /// </summary>
        public static Expression ToExpression(FilterMode f)
        {
            if (f == null || string.IsNullOrEmpty(f.BindParam) || f.Value == null) return null;
            object v = f.Value is ComboxItem ? ((ComboxItem)f.Value).Value : f.Value;
            if (v is string && ((string)v).Length == 0) return null;
            switch (f.Filter)
            {
                case FILTER.DAYU: return Expression.Gt(f.BindParam, v);
                case FILTER.DAYUDENGYU: return Expression.Ge(f.BindParam, v);
                case FILTER.XIAOYU: return Expression.Lt(f.BindParam, v);
                case FILTER.XIAOYUDENGYU: return Expression.Le(f.BindParam, v);
                case FILTER.LIKE:
                case FILTER.BAOHANS:
                    string text = Convert.ToString(v);
                    return Expression.Like(f.BindParam, text.Contains("%") ? text : "%" + text + "%");
                case FILTER.IN:
                case FILTER.OR:
                    object[] values = v is string ? ((string)v).Split(',') : v is IEnumerable ? ((IEnumerable)v).Cast<object>().ToArray() : new[] { v };
                    return Expression.In(f.BindParam, values);
                case FILTER.NULL:
                case FILTER.UNKONW:
                    return null;
                default: return Expression.Eq(f.BindParam, v);
            }
        }

        /// <summary>
        /// Queries a data source. With a handler the request runs in the background (counted in the form's running
        /// requests, its id kept in the form's query ids so closing the page cancels it) and null is returned;
        /// without, the data set.
        /// notCalcDate names date fields whose filters are left out.
        /// </summary>
        public static DataSet QueryData(string dataSource, List<FilterMode> filters, string[] fields,
            Dictionary<string, bool> orderby, Dictionary<string, bool> notCalcDate, bool isGroup,
            string statisticsEngName, DelegateMgr.QueryHandle handler = null, IForm form = null)
        {
            if (notCalcDate != null && filters != null)
                filters = filters.Where(f => f == null || f.BindParam == null || !notCalcDate.ContainsKey(f.BindParam) || notCalcDate[f.BindParam]).ToList();
            DataTransmission dt = BuildRequest(dataSource, filters, fields, orderby, statisticsEngName);
            if (handler == null)
            {
                ResultData r = Query.QueryStatics(dt);
                return r == null ? null : r.Data;
            }
            if (form != null)
            {
                lock (form.LockRequestCount) form.CurRequestCount++;
            }
            string threadId;
            Query.QueryStatics(dt, out threadId, handler);
            if (form != null && form.CommonContant != null && threadId != null)
            {
                lock (form.CommonContant.QueryThreadIds) form.CommonContant.QueryThreadIds.Add(threadId);
            }
            return null;
        }

        /// <summary>
        /// Queries one page (rows first .. first + max) of a data source; the handler gets a PagingData.
        /// </summary>
        public static void QueryPageData(string dataSource, List<FilterMode> filters, string[] fields, object selector,
            Dictionary<string, bool> orderby, bool isGroup, string statisticsEngName, DelegateMgr.SendBackHandle handler,
            IForm form, int first, int max, object arguments)
        {
            DataTransmission dt = BuildRequest(dataSource, filters, fields, orderby, statisticsEngName);
            dt.FirstResult = first;
            dt.MaxResult = max;
            dt.IsPaging = true;
            dt.Arguments = arguments;
            string threadId;
            Query.QueryForPagging(dt, out threadId, handler);
        }

        /// <summary>
        /// Cancels a running request by its id.
        /// </summary>
        public static void CancelQuery(string threadId)
        {
            if (!string.IsNullOrEmpty(threadId)) Query.CancelRequest(TcpService.ChannelDataService, threadId);
        }

        /// <summary>
        /// The layout XML of a topic (table MOD_SPECIALTOPICXML), the newest version not above the one asked for;
        /// null when the topic has none.
        /// </summary>
        public static string GetXmlInfo(string code, string version)
        {
            var filters = new List<FilterMode> { new FilterMode("SPECIALTOPICCODE", FILTER.DENGYU, code) };
            DataSet ds = QueryData("MOD_SPECIALTOPICXML", filters, null, new Dictionary<string, bool> { { "VERSION", false } }, null, false, null);
            if (ds == null || ds.Tables.Count == 0) return null;
            int v;
            bool hasVersion = int.TryParse(version, out v);
            foreach (DataRow r in ds.Tables[0].Rows)
            {
                if (!hasVersion || r["VERSION"] == DBNull.Value || Convert.ToInt32(r["VERSION"]) <= v)
                    return r["XMLCONTENT"] as string;
            }
            return null;
        }

        /// <summary>
        /// The topics of the given codes (joined by '&amp;') as records ended by '}' with fields split on '◎':
        /// version, code, show-block flag, important flag, category code (FavoritesBussiness.InitFacMod).
        /// </summary>
        public static string QuerySpecialCodeInfos(string input)
        {
            DataSet ds = QueryData("MOD_SPECIALTOPIC", null, null, new Dictionary<string, bool> { { "SPECIALTOPICCODE", true } }, null, false, null);
            if (ds == null || ds.Tables.Count == 0 || string.IsNullOrEmpty(input)) return string.Empty;
            var codes = new HashSet<string>(input.Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries));
            return string.Concat(ds.Tables[0].Rows.Cast<DataRow>()
                .Where(r => codes.Contains(Convert.ToString(r["SPECIALTOPICCODE"])))
                .Select(r => string.Join("◎", r["VERSION"], r["SPECIALTOPICCODE"], r["ISSHOWBLOCK"], r["IMPORTANT"], r["CATEGORYCODE"]) + "}"));
        }

        /// <summary>
        /// Runs an indicator command ("$TableName=..,..") synchronously; the answer is a DataSet.
        /// </summary>
        public static object QueryIndicate(string cmd)
        {
            return Query.QueryIndicate(cmd);
        }

        /// <summary>
        /// Runs a macro report command ("$-edbrpt\r\n$rpt(name=..|columns=..)") synchronously; the answer is a DataSet.
        /// </summary>
        public static object QueryRptIndicate(string cmd)
        {
            return Query.QueryMacroIndicate(cmd);
        }
    }
}
