/*
 * Builds DataTransmission query descriptions for the forecast data sources and passes them to
 * MongoRetriverCom.UniqueQuery. The date lookup runs synchronously and returns a table. The other
 * methods hand a callback to the query layer and return nothing. Filters and sort orders come from
 * FiltersBLL. Every method catches exceptions and only logs them. The date lookup then returns
 * null. In the callback methods, if the exception is raised before the query is sent, the callback
 * is never called.
 */
using System;
using System.Collections.Generic;
using EmSocketClient;
using LanraVel;
using PriviVio.BLL;
using PriviVio.Model;
using System.Data;
namespace PriviVio.DAL
{
    /// <summary>
    /// 连接器
    /// </summary>
    public sealed class MongoAdapter
    {
        #region 常量
        private const string MacroSourceName = "MAC_NEW_FORECAST_SHOUYE";
        private const string MarketSourceName = "MAC_NEW_FORECAST_ZQSHOUYE";
        private const string MarketStaticName = "MAC_NEW_FORECAST_ZQSHOUYE";
        private const string MarketDetailSourceName = "MAC_NEW_FORECAST_ZQXIANGXI";
        
        /// <summary>
        /// The four fields read by GetDatesMaxOrMinData from the latest-month source.
        /// </summary>
        private static  readonly string[] DatesFields = new string[] { "STR_SJZXYF", "STR_YCZXYF", "STR_SJZXNF", "STR_YCZXNF" };
        /// <summary>
        /// Used by both the fact request and the forecast request in GetMacroViewData, so the two
        /// result tables have the same columns.
        /// </summary>
        private static  readonly string[] MacroMainViewFields = new string[] { "STR_INDEXCODE", "STR_PAIXU", "STR_ZHIBIAOMINGCHENG", "STR_BAOGAOQI", "DEC_DATA" };
        #endregion

        #region 四个日期 - STR_SJZXYF , STR_YCZXYF ,STR_SJZXNF,STR_YCZXNF
        /// <summary>
        /// 四个日期 - STR_SJZXYF , STR_YCZXYF ,STR_SJZXNF,STR_YCZXNF
        /// 本方法用于加载宏观原始数据最新定格的日期
        /// </summary>
        public static DataTable GetDatesMaxOrMinData()
        {
            DataTable rtnResult = null;
            try
            {
                DataTransmission dt = new DataTransmission();
                dt.Fields = DatesFields;
                dt.DataSource = "MAC_NEW_FORECAST_ZUIXINYUEFEN";
                // int.MaxValue places no limit on the number of rows returned.
                dt.MaxResult = int.MaxValue;
                List<DataTransmission> dts = new List<DataTransmission>(1);
                dts.Add(dt);
                // Only the first table of the result is used. If the query throws, the catch below
                // leaves rtnResult null, so callers must check for null.
                rtnResult = MongoRetriverCom.UniqueQuery.Query(dts).Tables[0];
            }
            catch (Exception err)
            {
                Logger.Write(err);
            }

            return rtnResult;
        }
        #endregion

        #region IN宏观
        /// <summary>
        /// IN宏观
        /// MAC_NEW_FORECAST_SHOUYE
        /// </summary>
        /// <param name="factFilters"></param>
        /// <param name="foreacastFilters"></param>
        /// <param name="ActionAfterGetValueData"></param>
        public static void GetMacroViewData( 
            List<FilterMode> factFilters,
            List<FilterMode> foreacastFilters,
            DelegateMgr.QueryHandle ActionAfterGetValueData)
        {
            try
            {
                // Both requests go into one list, so a single Query call fetches both tables and
                // passes them to the callback.
                List<DataTransmission> dts = new List<DataTransmission>(2);

                DataTransmission dtFact = new DataTransmission();
                dtFact.Fields = MacroMainViewFields;
                dtFact.DataSource = MacroSourceName;
                // The table names "FactData" and "ForeaData" are how the callback tells the two
                // result sets apart. The requests use the same source, fields and order and differ
                // only in their filters.
                dtFact.DataTableName = "FactData";
                dtFact.MaxResult = int.MaxValue;
                dtFact.Orders = FiltersBLL.GetOrders();
                dtFact.Selector = FiltersBLL.ConvertFilters2Expresses(factFilters);
                dts.Add(dtFact);

                DataTransmission dtFore = new DataTransmission();
                dtFore.Fields = MacroMainViewFields;
                dtFore.DataSource = MacroSourceName;
                dtFore.DataTableName = "ForeaData";
                dtFore.MaxResult = int.MaxValue;
                dtFore.Orders = FiltersBLL.GetOrders();
                dtFore.Selector = FiltersBLL.ConvertFilters2Expresses(foreacastFilters);
                dts.Add(dtFore);
                MongoRetriverCom.UniqueQuery.Query(dts, ActionAfterGetValueData);
            }
            catch (Exception err)
            {
                Logger.Write(err);
            }
        }
        #endregion

        #region for new
        /// <summary>
        /// 功能说明：获取市场观点数据。
        /// 包括：1、汇总数据表数据；
        /// </summary>
        /// <param name="ficters"></param>
        /// <param name="ActionAfterGetValueData"></param>
        public static void GetMarketViewData(List<FilterMode> ficters, DelegateMgr.QueryHandle ActionAfterGetValueData)
        {
            try
            {
                List<DataTransmission> dts = new List<DataTransmission>(1);
                // No field list is set. This request gives a statistics name and is sent through
                // QueryStatics, not Query.
                DataTransmission dtSum = new DataTransmission();
                dtSum.DataSource = MarketDetailSourceName;
                dtSum.StatisticsEngName = "MAC_NEW_FORECAST_ZQSHOUYE";
                dtSum.MaxResult = int.MaxValue;
                // Sorted by STR_PAIXU with a true flag, whereas the detail query below sorts by
                // STR_BAOGAOQI with false.
                dtSum.Orders = FiltersBLL.GetOrders("STR_PAIXU", true);
                dtSum.Selector = FiltersBLL.ConvertFilters2Expresses(ficters);
                dts.Add(dtSum);
                //个数情况dtSum
                MongoRetriverCom.UniqueQuery.QueryStatics(dts, ActionAfterGetValueData);
            }
            catch (Exception err)
            {
                Logger.Write(err);
            }
        }
        #endregion

        #region 市场观点数据明细
        /// <summary>
        /// 市场观点数据明细
        /// </summary>
        /// <param name="ficters"></param>
        /// <param name="ActionAfterGetValueData"></param>
        public static void GetMarketDetailViewData(List<FilterMode> ficters, DelegateMgr.QueryHandle ActionAfterGetValueData)
        {
            try
            {
                List<DataTransmission> dts = new List<DataTransmission>(1);
                //获取原始数据
                //MAC_NEW_FORECAST_ZQXIANGXI
                DataTransmission dt = new DataTransmission();
                dt.DataSource = MarketDetailSourceName;
                // Field list for the detail grid, read from Constant.
                dt.Fields = Constant.MarketDetailGridFileds;
                dt.MaxResult = int.MaxValue;
                dt.Orders = FiltersBLL.GetOrders("STR_BAOGAOQI", false);
                dt.Selector = FiltersBLL.ConvertFilters2Expresses(ficters);
                dts.Add(dt);
                // Same asynchronous path as GetMacroViewData, but with a single result table.
                MongoRetriverCom.UniqueQuery.Query(dts, ActionAfterGetValueData);

            }
            catch (Exception err)
            {
                Logger.Write(err);
            }
        }
        #endregion
    }
}
