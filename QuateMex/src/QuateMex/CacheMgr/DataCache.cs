/*
 * Process-wide static caches for data tables: two string-keyed dictionaries, a trading-day table,
 * three indicator tables exposed through properties, and a Hashtable of result tables keyed by a
 * data source name plus its parameters. SetKeyDataCache and ContainsKey both build their key
 * through BuildKey, so a stored table is found only when the same name and parameter pairs produce
 * the same key string. CacheClear empties only that Hashtable; the dictionaries and table
 * properties keep their contents.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;

namespace QuateMex.CacheMgr
{
    /// <summary>
    /// Every member is static, so all callers in the process share the same caches.
    /// </summary>
    public static class DataCache
    {
        #region 通过参数缓存数据

        /// <summary>
        /// "全球通用取数参数"缓存
        /// </summary>
        public static readonly IDictionary<string, DataTable> GlobalCommonInfoCache = new Dictionary<string, DataTable>();
        /// <summary>
        /// "函数调用指标"，用于缓存从服务器拿到的参数下拉菜单的值。
        /// </summary>
        public static readonly IDictionary<string, DataTable> ParamDropCache = new Dictionary<string, DataTable>();
     
        /// <summary>
        /// 锁
        /// </summary>
        public static readonly object Lockhelper = new object();
        

        /// <summary>
        /// IndexBrowser中处理指标所用的“交易日哈希”，供io中的getParamsData()调用
        /// </summary>
        public static DataTable AllTradingDay = new DataTable();
        
        #endregion

        #region 通过主键值缓存数据

        /// <summary>
        /// 通过主键缓存数据,数据源,参数列表
        /// </summary>
        private static readonly Hashtable HtCache = new Hashtable();

        /// <summary>
        /// 缓存的KEY
        /// </summary>
        /// <param name="sourceEngName"></param>
        /// <param name="paramsList"></param>
        /// <param name="data"></param>
        public static void SetKeyDataCache(string sourceEngName, Hashtable paramsList, DataTable data)
        {

            string key = BuildKey(sourceEngName, paramsList);

            // Indexer assignment adds or overwrites, so storing again under an equal key replaces
            // the earlier table.
            HtCache[key] = data;

        }

        /// <summary>
        /// 缓存的KEY
        /// </summary>
        /// <param name="sourceEngName"></param>
        /// <param name="paramsList"></param>
        public static Boolean ContainsKey(string sourceEngName, Hashtable paramsList)
        {
            return HtCache.ContainsKey(BuildKey(sourceEngName, paramsList));
        }

        public static DataTable Indexes
        {
            get { return _Indexes; }
            set { _Indexes = value; }
        }

        /// <summary>
        /// 缓存所有基础指标信息
        /// </summary>
        private static DataTable _Indexes;

        public static DataTable IndexCategorys
        {
            get { return _IndexCategorys; }
            set { _IndexCategorys = value; }
        }

        /// <summary>
        /// 缓存所有指标分类信息
        /// </summary>
        private static DataTable _IndexCategorys;

        public static DataTable IndexUnits
        {
            get { return _IndexUnits; }
            set { _IndexUnits = value; }
        }

        /// <summary>
        /// 缓存指标单位信息
        /// </summary>
        private static DataTable _IndexUnits;

        /// <summary>
        /// 清空所有缓存
        /// </summary>
        public static void CacheClear()
        {
            // Only the key-based cache is cleared; GlobalCommonInfoCache, ParamDropCache,
            // AllTradingDay, Indexes, IndexCategorys and IndexUnits are left as they are.
            HtCache.Clear();
        }

        /// <summary>
        /// 通过数据源名称和参数 构建缓存的KEY
        /// </summary>
        /// <param name="sourceEngName"></param>
        /// <param name="paramsList"></param>
        /// <returns></returns>
        public static string BuildKey(string sourceEngName, Hashtable paramsList)
        {
            StringBuilder sbKey = new StringBuilder();
            sbKey.Append(sourceEngName);
            sbKey.Append("&");
            // paramsList must not be null, because foreach over null throws; pairs are appended in
            // the Hashtable's own enumeration order.
            foreach (DictionaryEntry de in paramsList)
            {
                sbKey.Append(de.Key);
                sbKey.Append("&");
                sbKey.Append(de.Value);
                sbKey.Append("&");
            }
            // Example: source "SRC" with {A:1, B:2} builds "SRC&A&1&B&2&" and returns
            // "SRC&A&1&B&2". With no parameters the result is just "SRC". TrimEnd removes every
            // trailing '&', so an empty last value vanishes too: {A:""} gives "SRC&A".
            return sbKey.ToString().TrimEnd('&');
        }

        #endregion
       
    }
   
}
