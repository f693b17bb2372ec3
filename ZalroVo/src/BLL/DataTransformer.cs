/*
 * Converts data tables from local files and from a remote service (MongoRetriver) into the objects
 * the UI binds to, and back into merged tables. Tree loading goes through TransformToList, which
 * builds DetailBindingType nodes that wrap MacroIndicator entities; it picks a two- or
 * four-decimal format with GetIsAboutRate and moves ten-day and half-month dates to period ends
 * with DoSpecialWorkForDate. Series loading fetches one table per indicator, named by OldMacroID,
 * and turns each into date/value pairs; dates for monthly and coarser frequencies are moved to the
 * period end. The Merge methods align several series on one shared descending date list built by
 * Insert2List, keeping a row cursor per series. Every member is static, and the only shared field
 * is the Keys array used by EncryptDES.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Data;
using DevExpress.XtraTreeList.Nodes;
using ZalroVo.Entity;
using ZalroVo.DAL;
using ZalroVo.Model.Delegates;
using ZalroVo.Utility;
using ZalroVo.Model.Enum;


namespace ZalroVo.BLL
{
    /// <summary>EDB数据处理相关类<para/>
    /// 从服务检索数据，转换为界面显示数据，或之相反的转换
    /// </summary>
    public sealed class DataTransformer
    {
        #region 基本运算
        /// <summary>
        /// Suffixes for formatted numbers; GetWanUnit and GetYiUnit append the last two.
        /// </summary>
        public const string PercentUnit = "%";
        public const string PerThousandUnit = "‰";
        public const string WanUnit = "万";
        public const string YiUnit = "亿";
        private const string IndicatorServiceDateFormat = "yyyyMMdd";
        /// <summary>
        /// Column names read by name from each per-indicator table in ChanegTable2Series; the
        /// public merge also names its first output column with Field_DATE.
        /// </summary>
        private const string Field_DATE = "Date";
        private const string Field_VALUE = "Result";

        /// <summary>
        /// Divides by ten thousand, formats with the given .NET numeric format and appends the
        /// unit. For example, 123456 with "N2" gives 12.3456, formatted as "12.35万" in a culture
        /// whose decimal separator is a dot.
        /// </summary>
        public static string GetWanUnit(double d,string format)
        {
            return (d/10000).ToString(format)+WanUnit;
        }
        /// <summary>
        /// Works like GetWanUnit but divides by 10000 * 10000 = 100,000,000. That product still
        /// fits in an int, so the constant does not overflow before the double division. For
        /// example, 250000000 with "N1" gives "2.5亿".
        /// </summary>
        public static string GetYiUnit(double d, string format)
        {
            return (d / (10000 * 10000)).ToString(format) + YiUnit;
        }

        #endregion


        /// <summary>返回树的类型列表数据（来自本地文件）
        /// </summary>
        /// <returns></returns>
        public static List<DetailBindingType> GetTreeCategoryDataFromLocal(Model.Enum.MacroDataType  type)
        {
            // Converts with isJustCategory true and no parent node, so inside TransformToList only
            // the tree type decides whether the rate format applies.
            DataTable dt = LocalDataRetriver.GetTreeCategoryTableFromFile(type);
            return TransformToList(dt, true, null, type);
        }

        /// <summary>得到树 对应节点下的叶子节点数据（来自数据中心）
        /// </summary>
        /// <param name="node"></param>
        /// <param name="treeType"></param>
        /// <returns></returns>
        public static List<DetailBindingType> GetTreeLeafNodeData(TreeListNode pNode, Model.Enum.MacroDataType treeType)
        {
            //是否是叶子结点，进入
            List<DetailBindingType> result = new List<DetailBindingType>(0);
            // A null node gives an empty list rather than an exception.
            if (pNode == null)
            {
                return result;
            }
            // The node's bound record must be a DetailBindingType whose Entity is a MacroIndicator
            // with a non-empty MacroCode; if any of these is missing, the service is never called.
            DetailBindingType SerialTypeProperty = pNode.TreeList.GetDataRecordByNode(pNode) as DetailBindingType;
            if (SerialTypeProperty == null) { return result; }

            MacroIndicator mi = SerialTypeProperty.Entity as MacroIndicator;
            string st = string.Empty;
            if (mi != null) { st = mi.MacroCode; }
            if (string.IsNullOrEmpty(st)) { return result; }
            // Child rows are fetched by MacroCode, and the table is disposed after conversion. The
            // node itself is passed on so that GetIsAboutRate can look for rate keywords in this
            // node and its ancestors.
            using (DataTable dt = MongoRetriver.GetDescendantDataByService(st, treeType))
            {
                if (dt.Rows.Count == 0) { return result; }//无数据带出
                result = TransformToList(dt, false, pNode, treeType);
            }

            return result;
        }

        /// <summary>取得多个指标的值列表
        /// </summary>
        /// <param name="indicateCodes"></param>
        /// <returns></returns>
        public static List<MacroIndicatorValue> GetMutiIndicatorValues(List<MacroIndicator> indicators)
        {
            // Expects a non-empty list, because indicators[0] supplies the tree type for the whole
            // request. An empty list throws inside the try, and the exception is logged and
            // rethrown.
            List<MacroIndicatorValue> result = new List<MacroIndicatorValue>(indicators.Count);
            DataSet ds = null;
            string[] ids = null;
            try
            {
                // Each repeated OldMacroID is requested once. The result is still built per
                // indicator, so repeats each get their own series from the same returned table.
                ids = indicators.Select(x => x.OldMacroID).Distinct().ToArray();

                MacroDataType type = indicators[0].TreeType;
                ds = MongoRetriver.GetMutiIndicatorValuesFromService(ids, type);
                // Uses the DataSet overload, which expects one table per OldMacroID.
                result = GetValueListFromTable(indicators, ds);
            }
            catch (Exception ex)
            {
                // Failures are logged and rethrown. The finally block still disposes the DataSet
                // and clears the id array.
                Logger.Write(ex);
                throw;
            }
            finally
            {
                if (ds != null) { ds.Dispose(); }
                if (ids != null) { Array.Clear(ids, 0, ids.Length); }
            }
            return result;
        }

        /// <summary>把指标数据表转化为指标时间序列集合.默认新疆macroid在前
        /// </summary>
        /// <param name="indicators"></param>
        /// <param name="dt"></param>
        /// <returns></returns>
        public static List<MacroIndicatorValue> GetValueListFromTable(List<MacroIndicator> indicators, DataTable dt)
        {
            int cnt = indicators.Count;
            List<MacroIndicatorValue> list = new List<MacroIndicatorValue>(cnt);
            // An empty indicator list or an empty table returns an empty list before the layout is
            // examined.
            if (indicators.Count == 0) { return list; }
            if (dt.Rows.Count == 0) { return list; }

            try
            {
                bool isCloumnFormate = false;//确定是否是时间为列,指标为行这种的格式
                // The layout is detected from the column names. A STR_MACROID column means long
                // format, with one row per indicator observation. Without it, the wide format is
                // assumed: a DATE column plus VALUE0, VALUE1 and so on.
                foreach (DataColumn item in dt.Columns)
                {
                    if (item.ColumnName == "STR_MACROID")
                    {
                        isCloumnFormate = true;
                        break;
                    }
                }

                string filter;
                DataRow[] results;
                SortedList<DateTime, string> pairs;
                MacroIndicatorValue indicatorValue;
                if (isCloumnFormate)
                {
                    foreach (MacroIndicator indicator in indicators)
                    {
                        // Builds a DataTable filter expression such as STR_MACROID='X1'. Select
                        // returns an empty array when no row matches, which produces an empty
                        // series for that indicator.
                        filter = string.Format("{0}='{1}'", "STR_MACROID", indicator.OldMacroID);
                        results = dt.Select(filter);
                        // ConvertRowsToPairs normalizes each date and uses it as the key. The
                        // series therefore comes back in ascending date order, and a later row
                        // with the same normalized date replaces the earlier one.
                        pairs = ConvertRowsToPairs(results, indicator);
                        indicatorValue = new MacroIndicatorValue();
                        indicatorValue.Indicator = indicator;
                        indicatorValue.SeriesValues = pairs.ToList();

                        list.Add(indicatorValue);
                    }
                }
                else//少数特殊情况，是按时间为行，值为列这种格式，本方法只取多个指标的一些单值作为时间序列
                {
                    // In the wide format, indicator i is read from column VALUE{i}. The order of
                    // the indicator list must match the column order of the table.
                    for (int i = 0; i < indicators.Count; i++)
                    {
                        pairs = new SortedList<DateTime, string>();

                        foreach (DataRow row in dt.Rows)
                        {
                            try
                            {
                                // DATE is expanded by its length. A four-character year such as
                                // 2012 becomes 2012-01-01. Any other value has -01 appended, so
                                // 2012-10 becomes 2012-10-01.
                                string date = row["DATE"].ToString();
                                if (date.Length == 4)
                                {
                                    date = string.Format("{0}-01-01", date);
                                }
                                else
                                {
                                    date = string.Format("{0}-01", date);
                                }
                                // Convert.ToDateTime parses with the current culture. A failure is
                                // logged and rethrown, which aborts the conversion of every
                                // indicator.
                                DateTime time = Convert.ToDateTime(date);
                                string columnName = string.Format("VALUE{0}", i);
                                // Assigning through the indexer keeps the last value for a
                                // repeated date, where Add would throw.
                                pairs[time] = row[columnName].ToString();
                            }
                            catch (Exception ex)
                            {
                                Logger.Write(ex);
                                throw;
                            }
                        }
                        indicatorValue = new MacroIndicatorValue();
                        indicatorValue.Indicator = indicators[i];
                        indicatorValue.SeriesValues = pairs.ToList();
                        list.Add(indicatorValue);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Write(ex);
                throw;
            }

            return list;
        }

        /// <summary>把指标数据集转化为指标时间序列集合,每一张表对应一个指标
        /// </summary>
        /// <param name="indicators"></param>
        /// <param name="ds"></param>
        /// <returns></returns>
        public static List<MacroIndicatorValue> GetValueListFromTable(List<MacroIndicator> indicators, DataSet ds)
        {
            int cnt = indicators.Count;
            List<MacroIndicatorValue> list = new List<MacroIndicatorValue>(cnt);
            // Each empty-input case writes a log line and returns an empty list instead of
            // throwing.
            if (indicators.Count == 0) {
                Logger.Write("输入的原始指标为空！");
                return list; }
            if (ds == null)
            {
                Logger.Write("返回指标值Dataset为空(ds == null)！");
                return list;
            }
            if (ds.Tables.Count == 0)
            {
                Logger.Write("返回指标值Dataset为空(ds.Tables.Count == 0)！");
                return list; 
            }
            try
            {
                MacroIndicatorValue indicatorValue;
                DataFrequency currFrequency;
                foreach (MacroIndicator indicator in indicators)
                {
                    indicatorValue = new MacroIndicatorValue();
                    indicatorValue.Indicator = indicator;
                    // Indicators with formulas are dated by OriginalFrequency and all others by
                    // CurrFrequency; ConvertRowsToPairs applies the same rule.
                    currFrequency = indicatorValue.Indicator.Formulas == null ? indicatorValue.Indicator.CurrFrequency : indicatorValue.Indicator.OriginalFrequency;
                    // When the table for an indicator is missing, the indicator gets an empty
                    // series and a log line rather than an error. The result therefore has one
                    // entry per input indicator, in input order.
                    if (ds.Tables.IndexOf(indicator.OldMacroID) < 0)
                    {
                        indicatorValue.SeriesValues = new List<KeyValuePair<DateTime, string>>(0);
                        Logger.Write(indicator.OldMacroID + " not return datas!");
                    }
                    else
                    {
                        indicatorValue.SeriesValues = ChanegTable2Series(ds.Tables[indicator.OldMacroID], currFrequency);
                    }
                    list.Add(indicatorValue);
                }
            }
            catch (Exception ex)
            {
                Logger.Write(ex);
                throw;
            }

            return list;
        }

        /// <summary>
        /// 合并表，转化数据结构
        /// </summary>
        /// <param name="ds"></param>
        /// <returns></returns>
        public static DataTable MergeIndicatorsValues(DataSet ds,string[] ids)
        {
            DataTable result = new DataTable();
            if (ds == null)
            {
                Logger.Write("返回指标值Dataset为空(ds == null)！");
                return result;
            }
            if (ds.Tables.Count == 0)
            {
                Logger.Write("返回指标值Dataset为空(ds.Tables.Count == 0)！");
                return result;
            }
            // The first pass collects every distinct date across all tables, and Insert2List keeps
            // the list in descending order. Contains is a linear scan, so this pass grows
            // quadratically with the number of dates.
            List<DateTime> times = new List<DateTime>();
            foreach (DataTable dt in ds.Tables)
            {
                foreach (DataRow row in dt.Rows)
                {
                    // Column 0 of every source table is read as the date and column 1 as the
                    // value.
                    DateTime time = Convert.ToDateTime(row[0]);
                    if (!times.Contains(time))
                    {
                        Insert2List(times, time);
                    }
                }
            }
            result.Columns.Add(Field_DATE, typeof(DateTime));
            // index[i] is a row cursor into the table for ids[i]. Output columns follow id
            // positions (Result0, Result1 and so on), so a repeated id still gets its own column.
            int[] index = new int[ids.Length];
            for (int i = 0; i < ids.Length; i++)
            {
                result.Columns.Add(string.Format("Result{0}", i), typeof(double));
                index[i] = 0;
            }
            foreach (DateTime time in times)
            {
                try
                {
                    DataRow row = result.NewRow();
                    row[0] = time;
                    for (int i = 0; i < ids.Length; i++)
                    {
                        // The table is looked up by name for every output date. If ids holds a
                        // duplicate, both positions read the same table, each with its own cursor.
                        DataTable dt = SelectDataTable(ids[i], ds);
                        if (dt != null && index[i] < dt.Rows.Count)
                        {
                            // A cursor advances only when the date of its current row equals the
                            // output date. The output dates run newest first, so a source table
                            // fills its cells only when its rows are also ordered newest first;
                            // otherwise its cells stay DBNull.
                            DateTime rowtime = Convert.ToDateTime(dt.Rows[index[i]][0]);
                            if (rowtime == time)
                            {
                                // A series with no row for this date leaves its cell DBNull. The
                                // column is typed double, so the value is converted when it is
                                // assigned.
                                row[i + 1] = dt.Rows[index[i]][1];
                                index[i]++;
                            }
                        }
                    }
                    // If building a row fails, for example on an unparsable date or a value that
                    // cannot become a double, the bare catch drops that date's row without
                    // logging.
                    result.Rows.Add(row);
                }
                catch
                {                    
                }                
            }
            return result;
        }

        /// <summary>
        /// 合并Excel中的指标值
        /// </summary>
        /// <param name="ds"></param>
        /// <param name="ids"></param>
        /// <returns></returns>
        private static DataTable MergeExcelIndicatorsValues(DataSet ds, string[] ids)
        {
            DataTable result = new DataTable();
            if (ds == null)
            {
                Logger.Write("返回指标值Dataset为空(ds == null)！");
                return result;
            }
            if (ds.Tables.Count == 0)
            {
                Logger.Write("返回指标值Dataset为空(ds.Tables.Count == 0)！");
                return result;
            }
            List<DateTime> times = new List<DateTime>();
            List<string> cnames = new List<string>(ids.Length);
            foreach (DataTable dt in ds.Tables)
            {
                foreach (DataRow row in dt.Rows)
                {
                    DateTime time = Convert.ToDateTime(row[0]);
                    if (!times.Contains(time))
                    {
                        Insert2List(times, time);
                    }
                }
            }
            result.Columns.Add(Field_DATE, typeof(DateTime));
            int[] index = new int[ids.Length];
            for (int i = 0; i < ids.Length; i++)
            {
                //Excel中的名字
                string name1 = ds.Tables[ids[i]].Columns[1].ColumnName;
                // Output columns are named after each source table's value column plus the
                // position. For example, value column "Price" at position 2 becomes "Price 2", so
                // names stay distinct even for repeated ids. ds.Tables[ids[i]] must find the
                // table, or this step throws before any row is built.
                string name2 = string.Format("{0} {1}", name1, i.ToString());
                result.Columns.Add(name2, typeof(double));
                index[i] = 0;
            }
            foreach (DateTime time in times)
            {
                try
                {
                    DataRow row = result.NewRow();
                    row[0] = time;
                    for (int i = 0; i < ids.Length; i++)
                    {
                        // Uses the same descending cursor matching as the public
                        // MergeIndicatorsValues, so source rows must also be ordered newest first.
                        DataTable dt = SelectDataTable(ids[i], ds);
                        if (dt != null && index[i] < dt.Rows.Count)
                        {
                            DateTime rowtime = Convert.ToDateTime(dt.Rows[index[i]][0]);
                            if (rowtime == time)
                            {
                                row[i + 1] = dt.Rows[index[i]][1];
                                index[i]++;
                            }
                        }
                    }
                    result.Rows.Add(row);
                }
                catch
                {
                }
            }
            return result;
        }

        /// <summary>
        /// 去除重复的数据元素
        /// </summary>
        /// <param name="ids"></param>
        /// <returns></returns>
        public static string[] Filter(string[] ids)
        {
            // Keeps each string at its first position. For example, {a, b, a, c} gives {a, b, c}.
            // Strings are compared by ordinal equality, which is case-sensitive.
            List<string> list = new List<string>();
            foreach (string id in ids)
            {
                if (!list.Contains(id))
                {
                    list.Add(id);
                }
            }
            return list.ToArray();
        }

        /// <summary>
        /// 获取多个指标的值（EXCEL数据源）
        /// </summary>
        /// <param name="ids"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public static DataTable GetEdbIndicatorsValueForExcel(string[] ids, MacroDataType type)
        {
            // The request uses the ids with duplicates removed, but the merge receives the
            // original array. Every requested position, repeats included, therefore gets its own
            // column filled from the one returned table.
            string[] nids = Filter(ids);
            DataSet ds = MongoRetriver.GetExcelMutiIndicatorValuesFromService(nids, type);
            return MergeExcelIndicatorsValues(ds, ids);
        }
        /// <summary>
        /// 查找DataTable
        /// </summary>
        /// <param name="strId"></param>
        /// <param name="ds"></param>
        /// <returns></returns>
        private static DataTable SelectDataTable(string strId, DataSet ds)
        {
            // Linear search by exact TableName. It returns null when no table matches, and the
            // merges then leave that column empty.
            foreach (DataTable dt in ds.Tables)
            {
                if (dt.TableName == strId)
                {
                    return dt;
                }
            }
            return null;
        }
        /// <summary>
        /// 合并表，转化数据结构---原始接口，会引起表名改变
        /// </summary>
        /// <param name="ds"></param>
        /// <returns></returns>
        private static DataTable MergeIndicatorsValues(DataSet ds)
        {
            DataTable  result = new DataTable();
            if (ds == null)
            {
                Logger.Write("返回指标值Dataset为空(ds == null)！");
                return result;
            }
            if (ds.Tables.Count == 0)
            {
                Logger.Write("返回指标值Dataset为空(ds.Tables.Count == 0)！");
                return result; 
            }
            List<DateTime> times = new List<DateTime>();
            foreach (DataTable dt in ds.Tables)
            {
                foreach (DataRow row in dt.Rows)
                {
                    DateTime time = Convert.ToDateTime(row[0]);
                    if (!times.Contains(time))
                    {
                        Insert2List(times, time);
                    }
                }
            }
            result.Columns.Add(Field_DATE, typeof(DateTime));
            // Columns here follow the table order of the DataSet, not a list of ids, so Result{i}
            // refers to whatever table sits at position i.
            int[] index = new int[ds.Tables.Count];
            for (int i = 0; i < ds.Tables.Count; i++)
            {
                result.Columns.Add(string.Format("Result{0}", i), typeof(double));
                index[i] = 0;
            }
            foreach (DateTime time in times)
            {
                try
                {
                    DataRow row = result.NewRow();
                    row[0] = time;
                    for (int i = 0; i < ds.Tables.Count; i++)
                    {
                        // Uses the same newest-first cursor matching as the public overload, but
                        // reaches each table by index instead of by name.
                        if (index[i] < ds.Tables[i].Rows.Count)
                        {
                            DateTime rowtime = Convert.ToDateTime(ds.Tables[i].Rows[index[i]][0]);
                            if (rowtime == time)
                            {
                                row[i + 1] = ds.Tables[i].Rows[index[i]][1];
                                index[i]++;
                            }
                        }
                    }
                    result.Rows.Add(row);
                }
                catch
                {
                }
            }
            return result;
        }

        private static void Insert2List(List<DateTime> list, DateTime time)
        {
            try
            {
                // Keeps the list in descending order. It walks past every element later than time
                // and inserts before the first element that is not later. For example, [2012,
                // 2010] with 2011 stops at index 1 and gives [2012, 2011, 2010]; with 2009 the
                // walk runs off the end and appends.
                if (list.Count == 0) { list.Add(time); return; }
                int i = 0;
                DateTime t = list[i];
                while (t > time) { 
                    i++;
                    if (i + 1 > list.Count) { list.Add(time); return; } 
                    t = list[i]; 
                }
                // An equal date would be inserted in front of its twin. Every caller checks
                // Contains first, so each date appears only once.
                list.Insert(i, time);
            }
            catch 
            { 
            }            
        }

        /// <summary>把左右两列的数据表转换为日期-值的对应集合。
        /// 主要处理特殊的时间如旬、半旬数据。
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="Frequency"></param>
        /// <returns></returns>
        private static List<KeyValuePair<DateTime, string>> ChanegTable2Series(DataTable dt, DataFrequency Frequency)
        {
            List<KeyValuePair<DateTime, string>> list = new List<KeyValuePair<DateTime, string>>(dt.Rows.Count);
            if (dt == null || dt.Rows.Count == 0)
            {
                Logger.Write("指标[{0}]值为空！", dt.TableName);
                return list;
            }
            // Only these six frequencies have their dates moved. DoSpecialWorkForDate leaves every
            // other frequency unchanged, so this check only skips the call.
            bool needAdjustValueDate = new List<DataFrequency> { DataFrequency.MonthlyUpdate, DataFrequency.SeasonUpdate, DataFrequency.HalfYearUpdate, DataFrequency.YearUpdate, DataFrequency.TenDaysUpdate, DataFrequency.HalfMonthUpdate }.Contains(Frequency);
            DateTime d;
            string value;
            KeyValuePair<DateTime, string> pair;
            foreach (DataRow row in dt.Rows)
            {
                // Reads the Date and Result columns by name. Values stay strings; a DBNull value
                // becomes an empty string through ToString.
                d = Convert.ToDateTime(row[Field_DATE]);
                value = row[Field_VALUE].ToString();
                if (needAdjustValueDate)
                {
                    d = DoSpecialWorkForDate(d, Frequency);
                }
                pair = new KeyValuePair<DateTime, string>(d, value);
                // Rows keep the table's order, and repeated dates are not merged, unlike in
                // ConvertRowsToPairs.
                list.Add(pair);
            }

            return list;
        }

        /// <summary>改变日期	
        /// </summary>
        /// <param name="date"></param>
        /// <param name="currFrequency"></param>
        /// <returns></returns>
        private static DateTime DoSpecialWorkForDate(DateTime date, DataFrequency currFrequency)
        {
            DateTime d = date;
            switch (currFrequency)
            {
                // For half-month data, a date on day 1 becomes day 15 (1 + 14). Any other day is
                // moved back 15 days, forward one month and back one day. From the 16th this lands
                // on the month end, for example 2012-02-16 → 2012-02-01 → 2012-03-01 → 2012-02-29.
                case DataFrequency.HalfMonthUpdate:
                    if (date.Day != 1)
                    {
                        d = d.AddDays(-15);
                        d = d.AddMonths(1);
                        d = d.AddDays(-1);
                    }
                    else
                    {
                        d = date.AddDays(14);
                    }
                    break;
                // For ten-day data, days 5 and 15 move forward five days, to the 10th and the
                // 20th. Day 25 goes back 24 days to the 1st, then forward a month and back a day
                // to the month end, for example 2013-04-25 → 2013-04-01 → 2013-05-01 → 2013-04-30.
                // All other days, including dates already shifted, are returned unchanged.
                case DataFrequency.TenDaysUpdate:
                    switch (date.Day)
                    {
                        case 5:
                        case 15:
                            d = d.AddDays(5);
                            break;
                        case 25:
                            d = d.AddDays(-24);
                            d = d.AddMonths(1);
                            d = d.AddDays(-1);
                            break;
                        default:
                            break;
                    }
                    break;
                case DataFrequency.MonthlyUpdate:
                case DataFrequency.SeasonUpdate:
                case DataFrequency.HalfYearUpdate:
                case DataFrequency.YearUpdate:
                    // For monthly and coarser frequencies, the date moves one month forward and
                    // then one day back. The result is the month end only when the input falls on
                    // the 1st, for example 2012-03-01 → 2012-04-01 → 2012-03-31.
                    d = d.AddMonths(1).AddDays(-1);
                    break;
                default:
                    break;
            }
            return d;
        }

        /// <summary>把数据表转化为排序列表
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="indicator"></param>
        /// <returns></returns>
        private static SortedList<DateTime, string> ConvertRowsToPairs(DataRow[] rows, MacroIndicator indicator)
        {
            int cnt = rows.Length;
            SortedList<DateTime, string> d = new SortedList<DateTime, string>(cnt);
            // The same frequency choice as the DataSet overload: OriginalFrequency when the
            // indicator has formulas, otherwise CurrFrequency.
            DataFrequency currFrequency = indicator.Formulas == null ? indicator.CurrFrequency : indicator.OriginalFrequency;
            var list = new List<DataFrequency> { DataFrequency.MonthlyUpdate, DataFrequency.SeasonUpdate, DataFrequency.HalfYearUpdate, DataFrequency.YearUpdate, DataFrequency.TenDaysUpdate, DataFrequency.HalfMonthUpdate };
            bool needAdjustValueDate = list.Contains(currFrequency);
            DateTime t;
            // The correction function is always looked up by OriginalFrequency, whatever
            // currFrequency is. It is applied to every parsed date before the frequency-specific
            // shift.
            FuncGetNewDateFromOld dataCorrectFunc = UtilityDataHelp.DicDataFrequencyLastDateFunc[indicator.OriginalFrequency];
            DateTime date;

            for (int i = 0; i < cnt; i++)
            {
                // A row whose DAT_OBSERVEDATE does not parse is skipped without logging, so the
                // series can be shorter than the rows selected.
                if (DateTime.TryParse(rows[i]["DAT_OBSERVEDATE"].ToString(), out date))
                {
                    t = dataCorrectFunc(date);
                    //修正数据时间与频率不符的情况
                    if (needAdjustValueDate)
                    {
                        t = DoSpecialWorkForDate(t, currFrequency);
                    }
                    string value = rows[i]["DEC_NUMERICALVALUE"].ToString();
                    // Assigning through the indexer means two rows that normalize to the same date
                    // keep the later value. SortedList keeps the keys ascending.
                    d[t] = value;
                }
            }

            return d;
        }

        #region 类型转换

        /// <summary>转换成list类型 绑定到树
        /// </summary>
        /// <param name="list"></param>
        /// <param name="isJustCategory"></param>
        /// <returns></returns>
        private static List<DetailBindingType> TransformToList(DataTable table, bool isJustCategory, TreeListNode pNode, Model.Enum.MacroDataType treeType)
        {
            // Builds nodes in four near-identical branches chosen by two flags: rate-related or
            // not (format "N4" or "N2"), and category-only or leaf detail. An empty table returns
            // an empty list before any format is chosen.
            List<DetailBindingType> result = new List<DetailBindingType>(0);
            if (table.Rows.Count == 0)
            {
                return result;
            }
            try
            {
                int pop;
                string format = "N2";
                result.Capacity = table.Rows.Count;
                // In the branches that apply date shifts, only ten-day and half-month frequencies
                // have their dates moved.
                List<DataFrequency> filters = new List<DataFrequency>(2) { DataFrequency.TenDaysUpdate, DataFrequency.HalfMonthUpdate };

                // GetIsAboutRate checks the tree type first and then walks pNode and its
                // ancestors. When pNode is null, only the tree type decides.
                if (GetIsAboutRate(pNode, treeType))
                {
                    format = "N4";
                    if (isJustCategory)
                    {
                        foreach (DataRow row in table.Rows)
                        {
                            // An empty or non-numeric STR_UPDATEFREQUENCY becomes frequency 0. The
                            // cast does not check that the number is a defined member, and
                            // DataFrequencyNamesDic must supply a name for the resulting value.
                            DataFrequency tempFrequency = (DataFrequency)(int.TryParse(row["STR_UPDATEFREQUENCY"].ToString(), out pop) ? pop : 0);
                            // Rate category rows set their dates through FormatDateTime only. They
                            // leave the frequencies, update time and format unset, and, unlike
                            // non-rate category rows, read no description or image index.
                            MacroIndicator mi = new MacroIndicator();//每一行表示一个indidcator实例
                            mi.MacroCode = row["STR_MACROCODE"].ToString();//结点ID-Code
                            mi.ParentCode = row["STR_PARENTCODE"].ToString();
                            mi.MacroName = row["STR_MACRONAME"].ToString();
                            mi.DataSource = row["STR_DATASOURCE"].ToString();
                            mi.EndDate = FormatDateTime(row["STR_ENDDATE"].ToString());
                            mi.MacroID = row["STR_MACROID"].ToString();
                            mi.Region = row["STR_REGION"].ToString();
                            mi.StartDate = FormatDateTime(row["STR_STARTDATE"].ToString());
                            mi.Unit = row["STR_UNIT"].ToString();
                            mi.Flag = row["STR_FLAG"].ToString();
                            mi.OldMacroID = row["STR_MACROID"].ToString();
                            mi.TreeType = treeType;
                            mi.CurrentFrequencyText = ConstValues.DataFrequencyNamesDic[tempFrequency];
                            // Category nodes carry the indicator only as Entity. Their detail
                            // columns are set to empty strings so that they show blank.
                            DetailBindingType node = new DetailBindingType();
                            node.ID = mi.MacroCode;
                            node.ParentID = mi.ParentCode;
                            node.Name = mi.MacroName;
                            node.Entity = mi;
                            node.Category = mi.Flag;
                            node.MacroID = string.Empty;
                            node.UpdateFrequency = string.Empty;
                            node.Unit = string.Empty;
                            node.StartDate = string.Empty;
                            node.EndDate = string.Empty;
                            node.DataSource = string.Empty;
                            node.Region = string.Empty;
                            result.Add(node);
                        }
                    }
                    else
                    {
                        foreach (DataRow row in table.Rows)
                        {
                            DataFrequency tempFrequency = (DataFrequency)(int.TryParse(row["STR_UPDATEFREQUENCY"].ToString(), out pop) ? pop : 0);
                            MacroIndicator mi = new MacroIndicator();//每一行表示一个indidcator实例
                            mi.MacroCode = row["STR_MACROCODE"].ToString();//结点ID-Code
                            mi.ParentCode = row["STR_PARENTCODE"].ToString();
                            mi.MacroName = row["STR_MACRONAME"].ToString();
                            mi.DataSource = row["STR_DATASOURCE"].ToString();
                            mi.MacroID = row["STR_MACROID"].ToString();
                            mi.Region = row["STR_REGION"].ToString();
                            mi.Unit = row["STR_UNIT"].ToString();
                            mi.Flag = row["STR_FLAG"].ToString();
                            mi.OldMacroID = row["STR_MACROID"].ToString();
                            mi.TreeType = treeType;
                            mi.OriginalFrequency = tempFrequency;
                            mi.CurrFrequency = tempFrequency;
                            // ResverNo carries the numeric format chosen above and is copied to
                            // DataFormate on the node, which is how rate leaves get four decimals.
                            mi.ResverNo = format;
                            mi.CurrentFrequencyText = ConstValues.DataFrequencyNamesDic[tempFrequency];

                            // For ten-day and half-month series, each raw date is normalized by
                            // FormatDateTime, parsed, shifted and reformatted. For example,
                            // 20130425 becomes 2013-04-25, then 2013-04-30. A date that fails to
                            // parse throws, and the outer catch rethrows it, so the whole list is
                            // lost.
                            bool isSpecial = filters.Contains(tempFrequency);
                            if (isSpecial)
                            {
                                mi.StartDate = DoSpecialWorkForDate(
                                    Convert.ToDateTime(FormatDateTime(row["STR_STARTDATE"].ToString())), mi.CurrFrequency).ToString("yyyy-MM-dd");
                                mi.EndDate = DoSpecialWorkForDate(
                                    Convert.ToDateTime(FormatDateTime(row["STR_ENDDATE"].ToString())), mi.CurrFrequency).ToString("yyyy-MM-dd");
                                mi.UpdateTime = DoSpecialWorkForDate(
                                    Convert.ToDateTime(FormatDateTime(row["STR_GXDATE"].ToString())), mi.CurrFrequency)
                                    .ToString("yyyy-MM-dd");
                            }
                            else
                            {
                                // Other frequencies keep the string from FormatDateTime as it is,
                                // with no parsing.
                                mi.StartDate = FormatDateTime(row["STR_STARTDATE"].ToString());
                                mi.EndDate = FormatDateTime(row["STR_ENDDATE"].ToString());
                                mi.UpdateTime = FormatDateTime(row["STR_GXDATE"].ToString());
                            }

                            DetailBindingType node1 = new DetailBindingType();
                            node1.ID = mi.MacroCode;
                            node1.ParentID = mi.ParentCode;
                            node1.Name = mi.MacroName;
                            node1.Entity = mi;
                            node1.Category = mi.Flag;
                            node1.MacroID = mi.MacroID;
                            node1.UpdateFrequency = mi.CurrentFrequencyText;
                            node1.Unit = mi.Unit;
                            node1.StartDate = mi.StartDate;
                            node1.EndDate = mi.EndDate;
                            node1.DataSource = mi.DataSource;
                            node1.Region = mi.Region;
                            node1.DataFormate = mi.ResverNo;
                            result.Add(node1);
                        }
                    }
                }
                else
                {
                    if (isJustCategory)
                    {
                        foreach (DataRow row in table.Rows)
                        {
                            DataFrequency tempFrequency = (DataFrequency)(int.TryParse(row["STR_UPDATEFREQUENCY"].ToString(), out pop) ? pop : 0);
                            MacroIndicator mi = new MacroIndicator();//每一行表示一个indidcator实例
                            mi.MacroCode = row["STR_MACROCODE"].ToString();//结点ID-Code
                            mi.ParentCode = row["STR_PARENTCODE"].ToString();
                            mi.MacroName = row["STR_MACRONAME"].ToString();
                            mi.DataSource = row["STR_DATASOURCE"].ToString();
                            mi.MacroID = row["STR_MACROID"].ToString();
                            mi.Region = row["STR_REGION"].ToString();
                            mi.Unit = row["STR_UNIT"].ToString();
                            mi.Flag = row["STR_FLAG"].ToString();
                            mi.OldMacroID = row["STR_MACROID"].ToString();
                            mi.TreeType = treeType;
                            mi.CurrentFrequencyText = ConstValues.DataFrequencyNamesDic[tempFrequency];

                            mi.Desc = row["STR_DESCRIPTION"].ToString();
                            // STR_ISDESCRIPTION must be an integer string: 0 gives image index -2,
                            // and any other number gives 0. A non-integer throws int.Parse, which
                            // aborts the whole list through the outer catch.
                            mi.ImgIndex = int.Parse(row["STR_ISDESCRIPTION"].ToString()) == 0 ? -2 : 0;
                            bool isSpecial = filters.Contains(tempFrequency);
                            if (isSpecial)
                            {
                                mi.StartDate = DoSpecialWorkForDate(
                                    Convert.ToDateTime(FormatDateTime(row["STR_STARTDATE"].ToString())), mi.CurrFrequency).ToString("yyyy-MM-dd");
                                mi.EndDate = DoSpecialWorkForDate(
                                    Convert.ToDateTime(FormatDateTime(row["STR_ENDDATE"].ToString())), mi.CurrFrequency).ToString("yyyy-MM-dd");
                            }
                            else
                            {
                                mi.StartDate = FormatDateTime(row["STR_STARTDATE"].ToString());
                                mi.EndDate = FormatDateTime(row["STR_ENDDATE"].ToString());
                            }

                            DetailBindingType node = new DetailBindingType();
                            node.Name = mi.MacroName;

                            node.ID = mi.MacroCode;
                            node.ParentID = mi.ParentCode;
                            node.Entity = mi;
                            node.Category = mi.Flag;
                            node.MacroID = string.Empty;
                            node.UpdateFrequency = string.Empty;
                            node.Unit = string.Empty;
                            node.StartDate = string.Empty;
                            node.EndDate = string.Empty;
                            node.DataSource = string.Empty;
                            node.Region = string.Empty;
                            // The category node copies the indicator's image index, so rows
                            // without a description carry -2 on the node as well.
                            node.ImgIndex = mi.ImgIndex;
                            result.Add(node);
                        }
                    }
                    else
                    {
                        foreach (DataRow row in table.Rows)
                        {
                            DataFrequency tempFrequency = (DataFrequency)(int.TryParse(row["STR_UPDATEFREQUENCY"].ToString(), out pop) ? pop : 0);
                            MacroIndicator mi = new MacroIndicator();//每一行表示一个indidcator实例
                            mi.MacroCode = row["STR_MACROCODE"].ToString();//结点ID-Code
                            mi.ParentCode = row["STR_PARENTCODE"].ToString();
                            mi.MacroName = row["STR_MACRONAME"].ToString();
                            mi.DataSource = row["STR_DATASOURCE"].ToString();
                            mi.MacroID = row["STR_MACROID"].ToString();
                            mi.Region = row["STR_REGION"].ToString();
                            mi.Unit = row["STR_UNIT"].ToString();
                            mi.Flag = row["STR_FLAG"].ToString();
                            mi.OldMacroID = row["STR_MACROID"].ToString();
                            mi.TreeType = treeType;
                            mi.OriginalFrequency = tempFrequency;
                            mi.CurrFrequency = tempFrequency;
                            // As in the rate detail branch, the chosen format is stored on the
                            // indicator and later copied to the node's DataFormate.
                            mi.ResverNo = format;
                            mi.CurrentFrequencyText = ConstValues.DataFrequencyNamesDic[tempFrequency];

                            mi.Desc = row["STR_DESCRIPTION"].ToString();
                            mi.ImgIndex = int.Parse(row["STR_ISDESCRIPTION"].ToString()) == 0 ? -2 : 0;
                            bool isSpecial = filters.Contains(tempFrequency);
                            if (isSpecial)
                            {
                                mi.StartDate = DoSpecialWorkForDate(
                                    Convert.ToDateTime(FormatDateTime(row["STR_STARTDATE"].ToString())), mi.CurrFrequency).ToString("yyyy-MM-dd");
                                mi.EndDate = DoSpecialWorkForDate(
                                    Convert.ToDateTime(FormatDateTime(row["STR_ENDDATE"].ToString())), mi.CurrFrequency).ToString("yyyy-MM-dd");
                                mi.UpdateTime = DoSpecialWorkForDate(
                                    Convert.ToDateTime(FormatDateTime(row["STR_GXDATE"].ToString())), mi.CurrFrequency).ToString("yyyy-MM-dd");
                            }
                            else
                            {
                                mi.StartDate = FormatDateTime(row["STR_STARTDATE"].ToString());
                                mi.EndDate = FormatDateTime(row["STR_ENDDATE"].ToString());
                                mi.UpdateTime = FormatDateTime(row["STR_GXDATE"].ToString());
                            }

                            // Leaf nodes copy the indicator's fields into the node's columns,
                            // including the frequency name, image index and display format.
                            DetailBindingType node1 = new DetailBindingType();
                            node1.ID = mi.MacroCode;
                            node1.ParentID = mi.ParentCode;
                            node1.Name = mi.MacroName;
                            node1.Entity = mi;
                            node1.Category = mi.Flag;
                            node1.MacroID = mi.MacroID;
                            node1.UpdateFrequency = mi.CurrentFrequencyText;
                            node1.Unit = mi.Unit;
                            node1.StartDate = mi.StartDate;
                            node1.EndDate = mi.EndDate;
                            node1.DataSource = mi.DataSource;
                            node1.Region = mi.Region;
                            node1.ImgIndex = mi.ImgIndex;
                            node1.DataFormate = mi.ResverNo;
                            result.Add(node1);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure on any row discards the whole list: the exception is logged and
                // rethrown.
                Logger.Write(ex);
                throw;
            }

            return result;
        }

        /// <summary>判断是否是利率，是利率则自动4位小数
        /// </summary>
        /// <param name="pNode"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        private static bool GetIsAboutRate(TreeListNode pNode, Model.Enum.MacroDataType treeType)
        {
            // The Rate tree type always counts as rate-related, whatever the node chain holds.
            if (treeType == MacroDataType.Rate)
            {
                return true;
            }
            TreeListNode node = pNode;
            while (node != null)
            {
                // Otherwise the node and each ancestor are checked for a Name containing 利率
                // (interest rate) or 汇率 (exchange rate). The first match returns true; reaching
                // the root returns false.
                if (node.GetValue("Name").ToString().Contains("利率") || node.GetValue("Name").ToString().Contains("汇率"))
                {
                    return true;
                }
                node = node.ParentNode;
            }
            return false;
        }
        #endregion

        #region 格式化字符串
        /// <summary>格式化日期为 2012-10-30 格式的日期字符串
		/// </summary>
		/// <param name="stringDate"></param>
		/// <returns></returns>
		public static string FormatDateTime(string stringDate)
		{
			// Null, empty and strings shorter than four characters are returned as they are.
			if (string.IsNullOrEmpty(stringDate) || stringDate.Length < 4)
			{
				return stringDate;
			}
			// Only lengths 6 and 8 are changed: 201210 becomes 2012-10, and 20121030 becomes
			// 2012-10-30. The second insert is at 7 because the first dash has shifted the text.
			// Any other length, including an already dashed 2012-10-30, passes through unchanged.
			switch (stringDate.Length)
			{
				case 6:
					stringDate = stringDate.Insert(4, "-");
					break;
				case 8:
					stringDate = stringDate.Insert(4, "-");
					stringDate = stringDate.Insert(7, "-");
					break;
				default:
					break;
			}
			return stringDate;
		}
        #endregion

        /// <summary>把DataRow转换为MacroIndicator
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        public static List<MacroIndicator> GenerateIndicators(List<DataRow> rows)
        {
            List<MacroIndicator> result = new List<MacroIndicator>();

            foreach (DataRow row in rows)
            {
                // Rows whose STR_FLAG is "1" are skipped; the remaining indicators keep their flag
                // value in Flag.
                if (row["STR_FLAG"].ToString() == "1") { continue; }
                int pop = 0;
                DataFrequency tempFrequency = (DataFrequency)(int.TryParse(row["STR_UPDATEFREQUENCY"].ToString(), out pop) ? pop : 0);
                MacroIndicator mi = new MacroIndicator();//每一行表示一个indidcator实例
                mi.MacroCode = row["STR_MACROCODE"].ToString();//结点ID-Code
                mi.MacroID = row["STR_MACROID"].ToString();
                mi.OldMacroID = row["STR_MACROID"].ToString();
                mi.MacroName = row["STR_MACRONAME"].ToString();
                mi.ParentCode = row["STR_PARENTCODE"].ToString();
                mi.Unit = row["STR_UNIT"].ToString();
                mi.DataSource = row["STR_DATASOURCE"].ToString();
                mi.Flag = row["STR_FLAG"].ToString();
                mi.StartDate = FormatDateTime(row["STR_STARTDATE"].ToString());
                mi.EndDate = FormatDateTime(row["STR_ENDDATE"].ToString());
                mi.UpdateTime = FormatDateTime(row["STR_GXDATE"].ToString());
                mi.Region = row["STR_REGION"].ToString();
                // Only CurrFrequency is set here; OriginalFrequency, ResverNo and Desc are not
                // assigned.
                mi.CurrFrequency = tempFrequency;
                mi.CurrentFrequencyText = ConstValues.DataFrequencyNamesDic[tempFrequency];
                // MACORTYPE must hold a boxed int. The direct unboxing cast throws for any other
                // stored type, such as long or string.
                mi.TreeType = (Model.Enum.MacroDataType)((int)row["MACORTYPE"]);
                result.Add(mi);
            }

            return result;
        }

        /// <summary>根据查询到的指标数据结果集，生成DetailBindingType结构
        /// </summary>
        /// <param name="ds"></param>
        /// <param name="_pop"></param>
        /// <param name="pid"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        internal static List<DetailBindingType> GetMacroIndicatorsByData(DataSet ds, out int _pop, string pid, int id)
        {
            // _pop starts at id. If the DataSet is null, has no tables or has an empty first
            // table, _pop is returned unchanged and the method returns null rather than an empty
            // list.
            _pop = id;
            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    #region
                    // Only the first table of the DataSet is read; any further tables are ignored.
                    DataTable dt = ds.Tables[0];
                    if (dt != null && dt.Rows.Count > 0)
                    {
                        int pop = 0;
                        List<DataFrequency> filters = new List<DataFrequency>(2) { DataFrequency.TenDaysUpdate, DataFrequency.HalfMonthUpdate };
                        List<DetailBindingType> list = new List<DetailBindingType>();
                        foreach (DataRow row in dt.Rows)
                        {
                            MacroIndicator mi = new MacroIndicator();//每一行表示一个indidcator实例
                            DataFrequency tempFrequency = (DataFrequency)(int.TryParse(row["STR_UPDATEFREQUENCY"].ToString(), out pop) ? pop : 0);
                            mi.MacroCode = row["STR_MACROCODE"].ToString();//结点ID-Code
                            mi.MacroID = row["STR_MACROID"].ToString();
                            mi.DataSource = row["STR_DATASOURCE"].ToString();
                            mi.MacroName = row["STR_MACRONAME"].ToString();
                            mi.OldMacroID = row["STR_MACROID"].ToString();
                            mi.ParentCode = row["STR_PARENTCODE"].ToString();
                            mi.Unit = row["STR_UNIT"].ToString();
                            mi.Region = row["STR_REGION"].ToString();
                            mi.Desc = row["STR_DESCRIPTION"].ToString();
                            mi.CurrFrequency = tempFrequency;
                            mi.CurrentFrequencyText = ConstValues.DataFrequencyNamesDic[tempFrequency];
                            mi.Flag = row["STR_FLAG"].ToString();
                            mi.OriginalFrequency = tempFrequency;
                            // Only ten-day and half-month indicators have their start and end
                            // dates parsed and shifted to period ends, as in TransformToList.
                            bool isSpecial = filters.Contains(tempFrequency);
                            if (isSpecial)
                            {
                                mi.StartDate = DoSpecialWorkForDate(
                                    Convert.ToDateTime(FormatDateTime(row["STR_STARTDATE"].ToString())), mi.CurrFrequency).ToString("yyyy-MM-dd");
                                mi.EndDate = DoSpecialWorkForDate(
                                    Convert.ToDateTime(FormatDateTime(row["STR_ENDDATE"].ToString())), mi.CurrFrequency).ToString("yyyy-MM-dd");
                            }
                            else
                            {
                                mi.StartDate = FormatDateTime(row["STR_STARTDATE"].ToString());
                                mi.EndDate = FormatDateTime(row["STR_ENDDATE"].ToString());
                            }
                            DetailBindingType node = new DetailBindingType();
                            // Node IDs are consecutive numbers starting at id. For example, id 100
                            // with three rows gives 100, 101 and 102, and _pop ends at 103 so the
                            // caller can continue numbering from there.
                            node.ID = _pop.ToString();
                            node.Name = mi.MacroName;//结点name
                            // Every node gets the supplied pid as its parent, so all rows become
                            // children of one node.
                            node.ParentID = pid;//父
                            // Category "0" and CategoryCode "1" are the same fixed values for
                            // every node built here.
                            node.Category = "0";
                            node.Entity = mi;
                            node.CategoryCode = "1";
                            node.DataSource = mi.DataSource;
                            node.EndDate = mi.EndDate;
                            node.MacroID = mi.MacroID;
                            node.Region = mi.Region;
                            node.StartDate = mi.StartDate;
                            node.Unit = mi.Unit;
                            node.UpdateFrequency = mi.CurrentFrequencyText;
                            list.Add(node);
                            _pop++;
                        }

                        return list;
                    }//end if
                    return null;
                    #endregion
                }//end if
                return null;
            }
            return null;
        }

        #region 专题

        public static String EncryptDES(String encryptString, String encryptKey)
        {
            // Only the first eight characters of the key are used, encoded as UTF-8. A key shorter
            // than eight characters throws from Substring. DES takes an 8-byte key, so a
            // multi-byte character among those eight produces a key length that CreateEncryptor
            // rejects.
            var key = System.Text.Encoding.UTF8.GetBytes(encryptKey.Substring(0, 8));
            // Keys is passed as the IV on every call, so the same text and key always produce the
            // same output.
            var rgbIV = Keys;
            var inputByteArray = System.Text.Encoding.UTF8.GetBytes(encryptString);
            var dCSP = new System.Security.Cryptography.DESCryptoServiceProvider();
            var mStream = new System.IO.MemoryStream();
            var cStream = new System.Security.Cryptography.CryptoStream(mStream,
                dCSP.CreateEncryptor(key, rgbIV), System.Security.Cryptography.CryptoStreamMode.Write);
            // FlushFinalBlock pads and writes the last block. The returned value is the Base64
            // text of everything written to the memory stream.
            cStream.Write(inputByteArray, 0, inputByteArray.Length);
            cStream.FlushFinalBlock();
            return Convert.ToBase64String(mStream.ToArray());
        }

        /// <summary>
        /// IV array shared by every EncryptDES call.
        /// </summary>
        private static byte[] Keys = { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
        #endregion
        #region 加绿功能

        /// <summary>添加加绿指标
        /// </summary>
        /// <param name="result"></param>
        /// <param name="type"></param>
        public static List<MacroIndicator> UpdateIndicatorInfo(List<MacroIndicator> result, MacroDataType type)
        {
            // Dates are looked up by MacroID, whereas the series methods use OldMacroID.
            string[] ids = result.Select(x => x.MacroID).ToArray();

            DataTable dt = MongoRetriver.GetListData(ids, type);
            // Each entry holds the start, end and update dates, in that order. If STR_MACROID
            // repeats, the last row wins.
            Dictionary<string, string[]> results = new Dictionary<string, string[]>(dt.Rows.Count);
            try
            {
                foreach (DataRow row in dt.Rows)
                {
                    string id = row["STR_MACROID"].ToString();
                    results[id] = new string[3] { row["STR_STARTDATE"].ToString(), row["STR_ENDDATE"].ToString(), row["STR_GXDATE"].ToString() };
                }

                string[] newdates;
                foreach (MacroIndicator indicator in result)
                {
                    // Indicators with at least one formula get fixed data-source and region texts,
                    // whether or not the service returned dates for them.
                    if (indicator.Formulas != null && indicator.Formulas.Count > 0)
                    {
                        //公式加绿为choice数据
                        indicator.DataSource = "Choice数据";
                        indicator.Region = "中国";
                    }
                    // Indicators with no returned row keep their current dates. The others get all
                    // three dates reformatted by DateTimeHelper for their CurrFrequency.
                    if (results.TryGetValue(indicator.MacroID, out newdates))
                    {
                        indicator.StartDate = DateTimeHelper.FormateDateString(newdates[0], indicator.CurrFrequency);
                        indicator.EndDate = DateTimeHelper.FormateDateString(newdates[1], indicator.CurrFrequency);
                        indicator.UpdateTime = DateTimeHelper.FormateDateString(newdates[2], indicator.CurrFrequency);
                    }
                }
            }
            finally
            {
                // The finally block clears the id array, the table and every date array, even when
                // an update throws. The indicators are changed in place, and the same list is
                // returned.
                Array.Clear(ids, 0, ids.Length);
                dt.Clear(); dt.Dispose();
                foreach (var item in results)
                {
                    string[] inner = item.Value;
                    Array.Clear(item.Value, 0, inner.Length);
                    inner = null;
                }
                results.Clear();
                results = null;
            }
            return result;
        }
        #endregion
    }
}
