/*
 * Builds an in-memory cache of indicator function definitions and serves lookups from it. On first
 * access the singleton constructs itself, and the constructor loads the cache. Loading reads a
 * DataTable from IndicatorDataHelper and turns each row into an IndicatorFunc. Each one is grouped
 * under its FuncEngName in a dictionary. The public getters then search that dictionary either by
 * key or by scanning every entry.
 */
using System;
using System.Collections.Generic;
using GalraNix.Entity;
using System.Data;
using System.Windows.Forms;
using GalraNix.Helper;
namespace GalraNix.Manager
{
    /// <summary>
    /// 缓存管理
    /// </summary>
    public class CacheManager
    {
        private static CacheManager _instance;
        /// <summary>
        /// Creates the instance lazily on first read, so the data load in the constructor runs at
        /// that moment rather than at startup.
        /// </summary>
        public static CacheManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new CacheManager();
                }
                return _instance;
            }
        }

      

        /// <summary>
        /// 指标缓存,索引为指标函数名称
        /// </summary>
        private Dictionary<String, List<IndicatorFunc>> dicIndCache = new Dictionary<string, List<IndicatorFunc>>();
        #region 构造函数

        public CacheManager()
        {
            LoadAllCache();
        }

        #endregion

        #region 加载缓存

        public void LoadAllCache()
        {
            LoadIndCache();
        }

        #endregion

        #region 公共缓存函数

        /// <summary>
        /// 根据指标代码获取指标函数对象　
        /// </summary>
        /// <param name="indCode"></param>
        /// <returns></returns>
        public IndicatorFunc GetIndicatorByIndCode(string indCode)
        {
            // Linear scan over every group; the first match found in dictionary enumeration order
            // is returned, and null is returned when no entry has that code.
            foreach (String funcName in dicIndCache.Keys)
            {
                List<IndicatorFunc> lstFunc = dicIndCache[funcName];
                for (int i = 0, count = lstFunc.Count; i < count; i++)
                {
                    if (lstFunc[i].FuncIndicatorCode == indCode)
                    {
                        return lstFunc[i];
                    }
                }

            }
            return null;
        }

        public List<IndicatorFunc> GetIndicatorByFunc(string func)
        {
            List<IndicatorFunc> lstInd = null;
            // The argument is uppercased before the lookup, so it matches only keys stored in
            // uppercase form. TryGetValue leaves lstInd null for an unknown name. A null func
            // throws here.
            dicIndCache.TryGetValue(func.ToUpper(), out lstInd);
            return lstInd;
        }
        /// <summary>
        /// 按照指标函数获取指标函数　
        /// </summary>
        /// <param name="func"></param>
        /// <returns></returns>
        public IndicatorFunc GetIndicatorIDByFunc(string func)
        {
            IndicatorFunc indicator = null;
            List<IndicatorFunc> lstInd = GetIndicatorByFunc(func);
            // Returns an entry only when the name is unambiguous. For example, a name with two
            // entries gives null here, while GetIndicatorByFuncName would return the first of
            // them.
            if (lstInd != null && lstInd.Count == 1)
            {
                indicator = lstInd[0];
            }
            return indicator;
        }

        public IndicatorFunc GetIndicatorByFuncName(string funcName)
        {
            IndicatorFunc indicator = null;
            List<IndicatorFunc> lstInd = GetIndicatorByFunc(funcName);
            // Unlike GetIndicatorIDByFunc, this accepts any non-empty group and takes its first
            // entry, in the order the rows were loaded.
            if (lstInd != null && lstInd.Count > 0)
            {
                return lstInd[0];
            }
            return indicator;

        }
        #endregion

        #region 加载指标缓存
        /// <summary>
        /// 加载指标缓存
        /// </summary>
        public void LoadIndCache()
        {
              // Rows that CreateIndByDataRow rejects come back as null and are skipped. Existing
              // lists are appended to and never cleared, so calling this again adds each row's
              // entry once more.
              DataTable dtIndData = IndicatorDataHelper.LoadIndexTreeData();
            for (int i = 0, count = dtIndData.Rows.Count; i < count; i++)
            {
                DataRow dr = dtIndData.Rows[i];
                IndicatorFunc ind = CreateIndByDataRow(dr);
                if (ind != null)
                {
                    if (this.dicIndCache.ContainsKey(ind.FuncEngName))
                    {
                        dicIndCache[ind.FuncEngName].Add(ind);
                    }
                    else
                    {
                        List<IndicatorFunc> list = new List<IndicatorFunc>();
                        list.Add(ind);
                        dicIndCache.Add(ind.FuncEngName, list);
                    }
                }

            }
      
        }

        #endregion

        #region 数据DataRow转对象　
        /// <summary>
        /// 数据DataRow转对象
        /// </summary>
        /// <param name="dr"></param>
        /// <returns></returns>
        private IndicatorFunc CreateIndByDataRow(DataRow dr)
        {
            IndicatorFunc ind = null;
            int tempInt = 0;
            int indType = 0;
         
            // If ISPCODE is not an integer, int.Parse throws and the catch logs it, so the row
            // yields null. If the exception happens after ind is created, the partly filled object
            // is still returned.
            try
            {
                //如果不是区域指标，则加载到缓存
                if (int.Parse(dr["ISPCODE"].ToString()) == 0)
                {
                    ind = new IndicatorFunc();

                    ind.FuncCode = dr["INDICATORCODE"].ToString();
                    ind.FuncEngName = dr["NORVELIX"].ToString();
                    ind.CategoryCode = dr["CATEGORYCODE"].ToString();
                    ind.PCategoryCode = dr["PCATEGORYCODE"].ToString();
                    ind.FuncChiName = dr["CATEGORYNAME"].ToString();
                    ind.FuncDESC = dr["INDICATORDESC"].ToString();
                    ind.FuncSourceName = dr["DATASOURCEENGNAME"].ToString();
                    ind.FuncFileCol = dr["ENGNAME"].ToString();
                    ind.FuncParameter = dr["PARAMETERS"].ToString();
                    ind.FuncIndicatorCode = dr["INDICATORCODE"].ToString();
                    // TryParse sets its out value to 0 on failure. That is why reusing tempInt for
                    // later columns carries over no earlier value.
                    int.TryParse(dr["INDICATORTYPE"].ToString(), out indType);
                    ind.FuncType = indType;
                    int.TryParse(dr["ORDERNUM"].ToString(), out tempInt);
                    ind.OrderNum = tempInt;
                    ind.ShowFormat = dr["SHOWFORMAT"].ToString();
                    int.TryParse(dr["DECIMALMARKER"].ToString(), out tempInt);
                    ind.FuncValueDecimal = tempInt;
                    ind.FuncPYName = dr["PYNAME"].ToString();

                    // An empty SUBJECT is stored as null rather than as an empty string.
                    ind.FuncItemCode = string.IsNullOrEmpty(dr["SUBJECT"].ToString()) ? null : dr["SUBJECT"].ToString();
                    ind.StaticsFieldName = dr["STATICNAME"] != null ? dr["STATICNAME"].ToString() : string.Empty;
                    
                }

               
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex);
            }
            return ind;
        }
        #endregion

    }
}
