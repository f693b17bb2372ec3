using System;
using System.Collections.Generic;
using System.Data;

namespace TalreRo.SpecialCommon
{
    /// <summary>
    /// 专题公共数据缓存: small reference tables the reports read often (macro indicators, report dates, report
    /// types), queried once from the data server and kept until ClearCache.
    /// </summary>
    public static class DataCache
    {
        private static readonly Dictionary<string, DataTable> Cache = new Dictionary<string, DataTable>();

        private static DataTable Get(string source)
        {
            lock (Cache)
            {
                DataTable t;
                if (Cache.TryGetValue(source, out t)) return t;
                DataSet ds = DataHelper.QueryData(source, null, null, null, null, false, null);
                t = ds != null && ds.Tables.Count > 0 ? ds.Tables[0] : new DataTable(source);
                Cache[source] = t;
                return t;
            }
        }

        public static void ClearCache()
        {
            lock (Cache)
            {
                foreach (DataTable t in Cache.Values) t.Dispose();
                Cache.Clear();
            }
        }

        /// <summary>
        /// 宏观经济指标 (macro indicators for the macro chart panels)
        /// </summary>
        public static DataTable QueryMAC_JJZBTB()
        {
            return Get("MAC_JJZBTB");
        }

        /// <summary>
        /// 宏观经济指标统计 (the grid under the macro charts)
        /// </summary>
        public static DataTable QueryMAC_JJZBTB_TJ()
        {
            return Get("MAC_JJZBTB_TJ");
        }

        /// <summary>
        /// 最新报告期 (report dates with year, month and report type)
        /// </summary>
        public static DataTable QueryModMaxreportdate()
        {
            return Get("MOD_MAXREPORTDATE");
        }

        /// <summary>
        /// 报告类型下拉 (report types)
        /// </summary>
        public static DataTable QueryModReporttypexlk()
        {
            return Get("MOD_REPORTTYPEXLK");
        }

        /// <summary>
        /// 融资融券最新月份
        /// </summary>
        public static DataTable QuerySPE_MARGINTRADER_MAXMONTH()
        {
            return Get("SPE_MARGINTRADER_MAXMONTH");
        }
    }
}
