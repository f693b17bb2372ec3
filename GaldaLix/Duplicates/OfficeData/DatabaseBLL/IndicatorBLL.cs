/*
 * A static layer over IndicatorDao for indicator values, indicator definitions, the indicator
 * tree, trading calendars, PE/PB band data and security information. Every method forwards its
 * arguments unchanged to one IndicatorDao call and returns that call's result, with no checking,
 * caching or conversion here. The three GetIndicatorValue overloads that return object differ only
 * in their parameter types. The two methods that take a List<FunctionRequest> return nothing; they
 * pass the caller's list on as is.
 */
using System;
using System.Collections.Generic;
using BrisaTia.Dao;
using System.Data;
using GalraNix.Entity;
using BrisaTia.Entity;
using LanraVel;
using QuateMex.Entity;

namespace GaldaLix.OfficeData.DatabaseBLL
{
    /// <summary>
    /// 指标查询字段通用BLL
    /// </summary>
    public class IndicatorBLL
    {
        /// <summary>
        /// 获取指标值
        /// </summary>
        /// <returns></returns>
        public static object GetIndicatorValue(IList<DQParameter> dqList, String datasource,  String fieldName)
        {
            // The overload for a list of DQParameter values, with no indicator code.
            return IndicatorDao.GetIndicatorValue(dqList, datasource, fieldName);
        }

        /// <summary>
        /// 获取指标值
        /// </summary>
        /// <returns></returns>
        public static object GetIndicatorValue(string code, IList<ObjectParamter> dqList, string datasource, string fieldName)
        {
            // The only value overload that also takes an indicator code; calling with a string
            // first and an ObjectParamter list selects this one.
            return IndicatorDao.GetIndicatorValue(code, dqList, datasource, fieldName);
        }

        /// <summary>
        /// 获取指标序列
        /// </summary>
        public static void GetIndicatorValue(List<FunctionRequest> allFinalcials)
        {
            // Despite sharing the GetIndicatorValue name, this overload calls the DAO's ByIndex
            // method, and the same list object is handed on.
            IndicatorDao.GetIndicatorValueByIndex(allFinalcials);
        }
        /// <summary>
        /// 根据财务项目代码查询项目序列值
        /// </summary>
        /// <param name="allFinalcials"></param>
        public static void GetFinancialIndicatorValue(List<FunctionRequest> allFinalcials)
        {
            // The financial-item variant, which forwards the list to the DAO's financial ByIndex
            // method instead.
            IndicatorDao.GetFinancialIndicatorValueByIndex(allFinalcials);
        }

        /// <summary>
        /// 获取指标值
        /// </summary>
        /// <returns></returns>
        public static object GetIndicatorValue(IList<ObjectParamter> dqList, string datasource, string fieldName)
        {
            // Same parameters as the code overload minus the code, so the compiler picks it when
            // the first argument is an ObjectParamter list.
            return IndicatorDao.GetIndicatorValue(dqList, datasource, fieldName);
        }


        /// <summary>
        /// 获取指标的获取方式
        /// </summary>
        /// <param name="indicatorcode"></param>
        /// <returns></returns>
        public static DataSet GetGetIndicator(string indicatorcode)
        {
            // Returns a whole DataSet for a single indicator code; the overload below, which also
            // takes an index, returns one Indicator object.
            return IndicatorDao.GetGetIndicator(indicatorcode);
        }

        /// <summary>
        /// 获取指标代码
        /// </summary>
        /// <param name="indicatorCode"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        public static Indicator GetGetIndicator(string indicatorCode, int index)
        {
            return IndicatorDao.GetGetIndicator(indicatorCode, index);
        }

        /// <summary>
        /// 获取指标树
        /// </summary>
        /// <returns></returns>
        public static DataSet GetIndicatorTreeListDataSet()
        {
            // Takes no arguments; the tree data comes entirely from the DAO.
            return IndicatorDao.GetIndicatorTreeListDataSet();
        }

        /// <summary>
        /// 根据时间段和时间类型，获取行情数据交易日历
        /// </summary>
        /// <returns></returns>
        public static DataTable GetTradingDayByTag(DateTime startDate, DateTime endDate, bool dateSort)
        {
            // The date range and the dateSort flag are passed through without any check on their
            // order.
            return IndicatorDao.GetTradingDayByTag(startDate, endDate, dateSort);
        }
        /// <summary>
        /// 取股票PE和PB趋势区间最大/小值数据            
        /// </summary>
        /// <param name="ArraySecuCode">证券代码数组</param>
        /// <param name="startDate">开始时间</param>
        /// <param name="endDate">结束时间</param>
        /// <returns>PE和PB趋势区间最大/小值数据</returns>
        public static DataSet GetPE_PB_Bands_Data(String[] ArraySecuCode, DateTime startDate, DateTime endDate)
        {
            // The security code array and both dates go to the DAO untouched.
            return IndicatorDao.GetPE_PB_Bands_Data(ArraySecuCode, startDate, endDate);
        }
        /// <summary>
        /// 综合证券信息表
        /// </summary>
        /// <param name="SouceName">证券代码数组</param>
        /// <returns>综合证券信息表</returns>
        public static DataTable GetSecuCodeInfo(string SouceName)
        {
            // Takes a single string, not an array, and passes it straight to the DAO.
            return IndicatorDao.GetSecuCodeInfo(SouceName);
        }
    }
}
