/*
 * Loads indicator definitions from the rows returned by IndicatorDataHelper.LoadIndexTreeData into
 * an in-memory dictionary and answers lookups against it. The load runs in the constructor, so the
 * first access to Instance builds the whole cache. Each row goes through CreateIndByDataRow, and
 * the non-null results are grouped by their NORVELIX value. Lookups then search either by
 * indicator code, by scanning every group, or by English name, through a direct key lookup on the
 * upper-cased argument.
 */
using System;
using System.Collections.Generic;
using System.Data;
using GalraNix.Entity;
using GalraNix.Helper;

namespace GalraNix.Manager
{
    /// <summary>
    /// 缓存数据管理模块(获得指标信息)
    /// </summary>
    public class CacheManager
    {
        #region 单体类的范本

        private static CacheManager _instance;

        public static CacheManager Instance
        {
            get
            {
                // The instance is created on first access and then reused, so the data load runs
                // only once through this property.
                if (_instance == null)
                    _instance = new CacheManager();
                return _instance;
            }
        }

        #endregion 单体类的范本


        #region 缓存指标

        /// <summary>
        /// 指标分类缓存(由于指标需要根据名字快速取出指标,暂将系统中的指标都放入内存)
        /// key为指标的EngName,value是全系统用这个英文名定义的指标List
        /// </summary>
        private Dictionary<string, List<IndicatorFunc>> dicIndCache = new Dictionary<string, List<IndicatorFunc>>();

        #endregion 缓存指标

        /// <summary>
        /// 构造函数 初始化缓存
        /// </summary>
        public CacheManager()
        {
            // Constructing a CacheManager directly, outside Instance, also runs a full load into a
            // separate dictionary.
            LoadAllCache();
        }

        /// <summary>
        /// 加载所有缓存
        /// </summary>
        public void LoadAllCache()
        {
            // The dictionary is not cleared first, so a second call appends each row's indicator
            // again to its existing group.
            this.LoadIndCache();
        }

        /// <summary>
        /// 通过指标编码获得指标IndicatorFunc
        /// </summary>
        public IndicatorFunc GetIndicatorByIndCode(String indCode)
        {
            // This scans every group, so the cost grows with the total number of cached
            // indicators. It returns the first match in dictionary enumeration order and then list
            // order, or null if no indicator has that code.
            foreach (string cachesKey in dicIndCache.Keys)
            {
                List<IndicatorFunc> lstTemp = dicIndCache[cachesKey];
                for (int i = 0, j = lstTemp.Count; i < j; i++)
                    if (lstTemp[i].FuncIndicatorCode == indCode)
                        return lstTemp[i];
            }
            return null;
        }

        /// <summary>
        /// 通过指标英文名获得指标Funcion
        /// </summary>
        /// <param name="func"></param>
        /// <returns></returns>
        public List<IndicatorFunc> GetIndicatorByFunc(String func)
        {
            List<IndicatorFunc> lstIndicator = null;
            // TryGetValue leaves the result null when the key is absent. A null func throws on
            // ToUpper before the lookup runs.
            dicIndCache.TryGetValue(func.ToUpper(), out lstIndicator);
            return lstIndicator;
        }

        /// <summary>
        ///  通过指标英文名获得指标(当多于一个时返回null,让用户修改公式)
        /// </summary>
        /// <param name="func"></param>
        /// <returns></returns>
        public IndicatorFunc GetIndicatorIDByFunc(String func)
        {
            IndicatorFunc indicatorFunc = null;
            List<IndicatorFunc> lstIndicator = GetIndicatorByFunc(func);
            // For example, a name shared by two indicators gives Count 2, so null is returned. A
            // name with exactly one indicator returns that indicator.
            if (lstIndicator != null && lstIndicator.Count == 1)
            {
                indicatorFunc = lstIndicator[0];
            }
            return indicatorFunc;
        }

        /// <summary>
        /// 通过func的名称获取IndicatorFunc
        /// </summary>
        /// <param name="funcName"></param>
        /// <returns></returns>
        public IndicatorFunc GetIndicatorByFuncName(String funcName)
        {
            IndicatorFunc indicatorFunc = null;
            List<IndicatorFunc> lstIndicator = GetIndicatorByFunc(funcName);
            // Unlike GetIndicatorIDByFunc, this returns the first indicator loaded for the name
            // even when several share it.
            if (lstIndicator != null && lstIndicator.Count > 0)
            {
                return lstIndicator[0];
            }
            return indicatorFunc;
        }

        /// <summary>
        /// 加载指标缓存
        /// </summary>
        public void LoadIndCache()
        {
            DataTable dtIndicators = IndicatorDataHelper.LoadIndexTreeData();

            // Rows are processed in table order, which fixes the order inside each name group.
            for (int i = 0, j = dtIndicators.Rows.Count; i < j; i++)
            {
                DataRow dr = dtIndicators.Rows[i];
                IndicatorFunc funInd = CreateIndByDataRow(dr);
                // Indicators with the same NORVELIX value are grouped under one key, in row
                // order. A null result from CreateIndByDataRow adds nothing.
                if (funInd != null)
                    if (dicIndCache.ContainsKey(funInd.FuncEngName))
                        dicIndCache[funInd.FuncEngName].Add(funInd);
                    else
                    {
                        List<IndicatorFunc> lstIndicatorFunc = new List<IndicatorFunc>();
                        lstIndicatorFunc.Add(funInd);
                        dicIndCache.Add(funInd.FuncEngName, lstIndicatorFunc);
                    }
            }
        }

        /// <summary>
        /// 通过DataRow构筑指标
        /// </summary>
        /// <param name="dr"></param>
        /// <returns></returns>
        private IndicatorFunc CreateIndByDataRow(DataRow dr)
        {
            IndicatorFunc indicatorFun = null;

            int iOrderNum = 0;//指标展示顺序
            int iType = 0;//指标类型

            try
            {
                // Only rows whose ISPCODE parses to 0 become indicators, and other values return
                // null. A non-numeric or empty ISPCODE makes int.Parse throw, and the exception is
                // logged below.
                if (int.Parse(dr["ISPCODE"].ToString()) == 0)
                {
                    indicatorFun = new IndicatorFunc();
                    indicatorFun.FuncCode = dr["INDICATORCODE"].ToString();
                    indicatorFun.FuncEngName = dr["NORVELIX"].ToString();
                    indicatorFun.CategoryCode = dr["CATEGORYCODE"].ToString();
                    indicatorFun.PCategoryCode = dr["PCATEGORYCODE"].ToString();
                    indicatorFun.FuncChiName = dr["CATEGORYNAME"].ToString();
                    indicatorFun.FuncDESC = dr["INDICATORDESC"].ToString();
                    indicatorFun.FuncSourceName = dr["DATASOURCEENGNAME"].ToString();
                    indicatorFun.FuncFileCol = dr["ENGNAME"].ToString();
                    indicatorFun.FuncParameter = dr["PARAMETERS"].ToString();
                    // INDICATORCODE feeds both FuncCode and FuncIndicatorCode, and
                    // GetIndicatorByIndCode matches on the latter.
                    indicatorFun.FuncIndicatorCode = dr["INDICATORCODE"].ToString();

                    // TryParse leaves iType at 0 when the text is not an integer. The same applies
                    // to ORDERNUM and DECIMALMARKER.
                    int.TryParse(dr["INDICATORTYPE"].ToString(), out iType);
                    indicatorFun.FuncType = iType;

                    int.TryParse(dr["ORDERNUM"].ToString(), out iOrderNum);
                    indicatorFun.OrderNum = iOrderNum;

                    indicatorFun.ShowFormat = dr["SHOWFORMAT"].ToString();
                    int iLength;
                    int.TryParse(dr["DECIMALMARKER"].ToString(), out iLength);
                    indicatorFun.FuncValueDecimal = iLength;
                    indicatorFun.FuncPYName = dr["PYNAME"].ToString();
                    // An empty SUBJECT is stored as null rather than as an empty string.
                    indicatorFun.FuncItemCode = string.IsNullOrEmpty(dr["SUBJECT"].ToString()) ? null : dr["SUBJECT"].ToString();
                    // A database null in this column is a DBNull value, not null, so its ToString
                    // yields an empty string.
                    indicatorFun.StaticsFieldName = dr["STATICNAME"] != null ? dr["STATICNAME"].ToString() : String.Empty;
                }
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex);
            }
            return indicatorFun;
        }
    }
}
