/*
 * Loads indicator and category tree data, industry categories and chosen field sets through the
 * shared app.DataQuery service. Each method turns its arguments into one or more DataTransmission
 * requests, sends them in a single Query call and returns the resulting DataSet. Exceptions are
 * logged through LogHelper instead of being thrown. After a logged failure the two
 * GetAllTreeListData overloads return an empty DataSet, while GetAllIndustryCategory and
 * GetAllIndexData return null.
 */
using System;
using System.Collections.Generic;
using LanraVel;
using System.Data;
using System.Collections;
using GalraNix.Helper;
using BrisaTia.Entity;
using CyriTo;

namespace BrisaTia.Dao
{
    /// <summary>
    /// 标准分类指标相关数据 --- 按证券类别 --- 指标分类 --- A股市场 --- 地区
    /// </summary>
    public class TreeDataService : BaseDataService
    {
        /// <summary>
        /// Resolved once and shared by all instances and calls.
        /// </summary>
        private static IApp app = ServiceHelper.GetService<IApp>();

        /// <summary>
        /// Both requests reuse the same ISUSABLE = 1 expression, set as Selector rather than
        /// Filters. Here the first argument is the indicator source and the second the category
        /// source, the reverse of the three-argument overload.
        /// </summary>
        public DataSet GetAllTreeListData(string analysisIndicator, string analysisIndicatorCategory)
        {
            DataSet dataSet = new DataSet();
            try
            {
                List<DataTransmission> dataTransmissionList = new List<DataTransmission>();
                DataTransmission dataTransmissionInfo = new DataTransmission();
                dataTransmissionInfo.DataSource = analysisIndicator;
                Expression expression = Expression.Eq("ISUSABLE", 1);
                dataTransmissionInfo.Selector = new List<Expression>();
                dataTransmissionInfo.Selector.Add(expression);
                dataTransmissionList.Add(dataTransmissionInfo);
                DataTransmission dataTransmissionInfo2 = new DataTransmission();
                dataTransmissionInfo2.DataSource = analysisIndicatorCategory;
                dataTransmissionInfo2.Selector = new List<Expression>();
                dataTransmissionInfo2.Selector.Add(expression);
                dataTransmissionList.Add(dataTransmissionInfo2);
                dataSet = app.DataQuery.Query(dataTransmissionList);
            }
            catch (Exception ex)
            {
                LogHelper.Error("获取指标数和指标类别出现异常！", ex);
            }
            return dataSet;

        }

        /// <summary>
        /// Takes the category source first and the indicator source second; modType picks the code
        /// prefix and is "stock" when the table is null.
        /// </summary>
        public DataSet GetAllTreeListData(string analysisIndicatorCategory, string analysisIndicator, Hashtable AnalysisUrlParameters)
        {
            string modType = "stock";
            if (AnalysisUrlParameters != null)
            {
                // A table without a modType entry, or with a non-string value there, gives null,
                // which the switch sends to the default 101% prefix.
                modType = AnalysisUrlParameters["modType"] as string;
            }
            Expression expression = Expression.Eq("ISUSABLE", 1);
            Expression exp = null;
            switch (modType)
            {
                case "stock":
                    exp = Expression.Like("CATEGORYCODE", "101%");
                    break;
                case "fund":
                    exp = Expression.Like("CATEGORYCODE", "102%");
                    break;
                default:
                    exp = Expression.Like("CATEGORYCODE", "101%");
                    break;
            }
            DataSet dataSet = new DataSet();
            try
            {
                // The same filter list instance, usable rows with the chosen prefix, is assigned
                // to both requests, so a change to ppp affects both.
                List<Expression> ppp = new List<Expression>();
                ppp.Add(expression);
                ppp.Add(exp);
                List<DataTransmission> dataTransmissionList = new List<DataTransmission>();
                DataTransmission dataTransmissionInfo = new DataTransmission();
                dataTransmissionInfo.DataSource = analysisIndicator;
                dataTransmissionInfo.Filters = ppp;
                // The indicator source is ordered by ORDERNUM then CATEGORYCODE, and the category
                // source below by ORDERNUM then INDICATORCODE.
                List<Order> order = new List<Order>();
                Order order1 = new Order("ORDERNUM", true);
                Order order2 = new Order("CATEGORYCODE", true);
                order.Add(order1);
                order.Add(order2);
                dataTransmissionInfo.Orders = order;
                dataTransmissionList.Add(dataTransmissionInfo);


                DataTransmission dataTransmissionInfo2 = new DataTransmission();
                dataTransmissionInfo2.DataSource = analysisIndicatorCategory;
                dataTransmissionInfo2.Filters = ppp;
                List<Order> order3 = new List<Order>();
                Order order13 = new Order("ORDERNUM", true);
                Order order23 = new Order("INDICATORCODE", true);
                order3.Add(order13);
                order3.Add(order23);
                dataTransmissionInfo2.Orders = order3;
                dataTransmissionList.Add(dataTransmissionInfo2);
                dataSet = app.DataQuery.Query(dataTransmissionList);
            }
            catch (Exception ex)
            {
                LogHelper.Error("获取指标数和指标类别出现异常！", ex);
            }
            return dataSet;

        }
        /// <summary>
        /// 获取证券类别或指数类别所有数据
        /// </summary>
        /// <param name="industryCategory">数据表名</param>
        /// <param name="condition">条件，IndustryCategory：证券类别；SWIndustryCategory：指数类别</param>
        /// <returns></returns>
        public DataSet GetAllIndustryCategory(string industryCategory, string condition)
        {
            DataSet dataSet = new DataSet();
            try
            {
                List<DataTransmission> dataTransmissionInfoList = new List<DataTransmission>();
                DataTransmission dataTransmissionInfo = new DataTransmission();
                dataTransmissionInfo.DataSource = industryCategory;
                // condition is matched against BOARDTYPE by equality.
                dataTransmissionInfo.Selector = new List<Expression>() { Expression.Eq("BOARDTYPE", condition) };
                dataTransmissionInfoList.Add(dataTransmissionInfo);
                dataSet = app.DataQuery.Query(dataTransmissionInfoList);
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex);
                // Failure returns null, not the empty DataSet created above, so callers must check
                // for null.
                return null;
            }
            return dataSet;
        }

        /// <summary>
        /// 按数据源获取指定字段的记录
        /// </summary>
        /// <returns>数据集</returns>
        public DataSet GetAllIndexData(Dictionary<string, List<string>> dictionary)
        {
            DataSet dataSet = new DataSet();
            try
            {
                List<DataTransmission> dataTransmissionInfoList = new List<DataTransmission>();
                // One request per dictionary key, each limited to the listed fields. An empty
                // dictionary sends an empty request list; a null dictionary throws inside the try,
                // so the method returns null.
                foreach (string key in dictionary.Keys)
                {
                    DataTransmission dataTransmissionInfo = new DataTransmission();
                    dataTransmissionInfo.DataSource = key;
                    dataTransmissionInfo.Fields = dictionary[key].ToArray();
                    dataTransmissionInfoList.Add(dataTransmissionInfo);
                }
                dataSet = app.DataQuery.Query(dataTransmissionInfoList);
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex);
                return null;
            }
            return dataSet;
        }
    }
}
