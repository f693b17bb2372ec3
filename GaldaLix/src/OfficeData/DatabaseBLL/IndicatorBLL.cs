/*
 * Static pass-through layer from indicator callers to IndicatorDao. Each method forwards its
 * arguments unchanged and returns the DAO result, adding no checks, caching or conversion. The
 * GetIndicatorValue overloads differ only in how the query parameters are supplied: as a
 * DQParameter list, as an ObjectParamter list with or without a code, or as a batch of
 * FunctionRequest objects.
 */
using System;
using System.Collections.Generic;
using QuateMex.Entity;
using System.Data;
using BrisaTia.Dao;
using BrisaTia.Entity;
using LanraVel;
using QuateMex;
namespace GaldaLix.OfficeData.DatabaseBLL
{
    /// <summary>
    ///   指标业务逻辑
    /// </summary>
    public class IndicatorBLL
    {

        /// <summary>
        /// 获取指标数据
        /// </summary>
        public static object GetIndicatorValue(IList<DQParameter> dqList, string datasource, string fieldName)
        {
            // Overloads are resolved by parameter type: a DQParameter list lands here, while an
            // ObjectParamter list without a code goes to the overload further down.
            return IndicatorDao.GetIndicatorValue(dqList, datasource, fieldName);
        }

        /// <summary>
        /// 获取指标数据
        /// </summary>
        public static object GetIndicatorValue(string code, IList<ObjectParamter> dqList, string datasource, string fieldName)
        {
            // The code is forwarded as a separate first argument alongside the ObjectParamter
            // list.
            return IndicatorDao.GetIndicatorValue(code,dqList, datasource, fieldName);
        }


        /// <summary>
        /// 用索引列表的方式获取指标数据
        /// </summary>
        /// <param name="allFinalcials"></param>
        public static void GetIndicatorValue(List<FunctionRequest> allFinalcials)
        {
            // The batch form returns no value; the whole request list goes to the DAO in one call
            // instead of one indicator per call.
            IndicatorDao.GetIndicatorValueByIndex(allFinalcials);
        }

        public static void GetFinancialIndicatorValue(List<FunctionRequest> allFinalcials)
        {
            // Same batch shape, routed to the DAO's financial-indicator variant instead of the
            // general one.
            IndicatorDao.GetFinancialIndicatorValueByIndex(allFinalcials);
        }
      

        /// <summary>
        /// 获取指标值
        /// </summary>
        /// <param name="dqList"></param>
        /// <param name="datasource"></param>
        /// <param name="fieldName"></param>
        /// <returns></returns>
        public static object GetIndicatorValue(IList<ObjectParamter> dqList, string datasource, string fieldName)
        {
            return IndicatorDao.GetIndicatorValue(dqList, datasource, fieldName);
        }

        /// <summary>
        ///  获取指标
        /// </summary>
        /// <param name="indicatorcode">指标代码</param>
        /// <returns></returns>
        public static DataSet GetGetIndicator(string indicatorcode)
        {
            return IndicatorDao.GetGetIndicator(indicatorcode);
        }

        /// <summary>
        /// 通过索引获取获取指标
        /// </summary>
        /// <param name="indicatorCode">指标代码</param>
        /// <param name="index">自定义指标的相应索引唯一索引</param>
        /// <returns></returns>
        public static Indicator GetGetIndicator(string indicatorCode, int index)
        {
            // Unlike the one-argument overload, which returns a DataSet, this returns a single
            // Indicator selected by code and index.
            return IndicatorDao.GetGetIndicator(indicatorCode, index);
        }

        /// <summary>
        /// 获取指标生成树表数据
        /// </summary>
        /// <returns></returns>
        public static DataSet GetIndicatorTreeListDataSet()
        {
            return IndicatorDao.GetIndicatorTreeListDataSet();

        }

        /// <summary>
        /// 根据起始日期、终止日期获取一个交易日数据集
        /// </summary>
        /// <param name="startDate"></param>
        /// <param name="endDate"></param>
        /// <returns></returns>
        public static DataTable GetTradingDayByTag(DateTime startDate, DateTime endDate, bool dateSort)
        {
            // dateSort is forwarded as given; the ordering it selects is applied by the DAO, not
            // here.
            return IndicatorDao.GetTradingDayByTag(startDate, endDate, dateSort);
        }

        /// <summary>
        /// 获取PE,PB波段数据
        /// </summary>
        /// <param name="ArraySecuCode">secucode</param>
        /// <param name="startDate">开始日期</param>
        /// <param name="endDate">结束日期</param>
        /// <returns></returns>
        public static DataSet GetPE_PB_Bands_Data(string[] ArraySecuCode, DateTime startDate, DateTime endDate)
        {
            // The whole code array and date range go in one call, and one DataSet comes back for
            // all codes.
            return IndicatorDao.GetPE_PB_Bands_Data(ArraySecuCode, startDate, endDate);
        }
       
        /// <summary>
        /// 获取指定数据源的SecuCode
        /// </summary>
        /// <param name="SouceName">数据源名称</param>
        /// <returns></returns>
        public static DataTable GetSecuCodeInfo(string SouceName)
        {
            return IndicatorDao.GetSecuCodeInfo(SouceName);
        }
    }
}
