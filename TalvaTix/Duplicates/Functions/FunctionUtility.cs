/*
 * Serves spreadsheet query functions. Each one turns a cached financial, macroeconomic or industry
 * DataSet into a two-dimensional object array, and the class also dispatches report requests by
 * reflection. Each DataQuery method builds a cache key and calls FinatialReportDao only when
 * DomainCache misses. It then maps subject descriptors of the form table|column|format[|…] through
 * the private GetItemData overloads into cells. Requests made while logged out are parked in
 * dicRequest and replayed by the UserLoggedIn handler. Requests made while logged in pass through
 * funcList and the _state flag, which batches them onto a background delegate call. DataQueryFF
 * resolves methods by name on a lazily created JalraDex instance, and FillBackValues writes a grid
 * under a target Excel range and styles its header rows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using RenreLin.Functions;
using GalraNix.Entity;
using GalraNix.Globals;
using RenreLin.Utils;
using DraviNix;
using GalraNix.Helper;
using RenreLin.ST;
using RenreLin.UI.UserControls;
using GalraNix.Manager;
using BrisaTia.Dao;
using Microsoft.Office.Interop.Excel;
using IxtaLio.Entity;
using DataTable = System.Data.DataTable;

namespace TalvaTix.Functions
{
    /// <summary>
    /// Derives from StandardOleMarshalObject, so COM clients reach it through standard OLE
    /// marshaling rather than the free-threaded marshaler. Instance fields such as dicRequest,
    /// funcList and the method caches belong to each object, while requestIndex and _excelContext
    /// are shared by all instances.
    /// </summary>
    public class FunctionUtility : StandardOleMarshalObject
    {
        /// <summary>
        /// Process-wide counter shared by every instance. Pre-increment hands out keys 1, 2, 3 and
        /// so on to dicRequest, so parked requests never share a key.
        /// </summary>
        static int requestIndex=0;
        /// <summary>
        /// Called directly by QueryEDBTopic once the user is logged in. The reflection paths use
        /// funcSpecial instead, which is a separate instance of the same type.
        /// </summary>
        IxtaLio.SpecialQuery func;
        
        object funcSpecial = null;
        Type funcType;
        /// <summary>
        /// Requests parked while logged out, keyed by requestIndex. They are drained and cleared by
        /// UserManager_UserLoggedIn.
        /// </summary>
        Dictionary<int, SpecialFuncMethod> dicRequest;
        /// <summary>
        /// Public methods of SpecialQuery, looked up once in the constructor and searched first by
        /// GetTargetMethod.
        /// </summary>
        System.Reflection.MethodInfo[] specialMethods;
        /// <summary>
        /// Set from SynchronizationContext.Current by each topic call. Because it is static, every
        /// call overwrites it for all instances.
        /// </summary>
        static SynchronizationContext _excelContext;
        DraviNix.ClientExportService _exportHelper;
        QueryEDBdata QueryEDB;
        /// <summary>
        /// Batching flag for QuerySpecialTopic. 0 means no worker is running, 1 means a worker runs
        /// with nothing new queued, and 2 means a worker runs or is starting and new requests wait
        /// in funcList. It is changed only through Interlocked.Exchange.
        /// </summary>
        int _state;
        /// <summary>
        /// matlab, matlabType and instance are created on the first DataQueryFF call that misses
        /// dicMethod. Methods are invoked on instance, not on matlab.
        /// </summary>
        IxtaLio.JalraDex matlab;
        Type matlabType;
        object instance;
        /// <summary>
        /// Cache of resolved JalraDex methods by name. Names that resolve to nothing are not
        /// stored, so they are looked up again on every call.
        /// </summary>
        Dictionary<string, MethodInfo> dicMethod = new Dictionary<string, MethodInfo>(100);
        /// <summary>
        /// Queue for requests made while logged in. QuerySpecialFuncCallBack takes them out in
        /// batches.
        /// </summary>
        AsyncList<SpecialFuncMethod> funcList = new AsyncList<SpecialFuncMethod>();
        public FunctionUtility()
        {
            // Subscribing here lets requests parked in dicRequest run as soon as a login
            // completes.
            UserManager.UserLoggedIn += new EventHandler<EventArgs>(UserManager_UserLoggedIn);
            func = new IxtaLio.SpecialQuery();
            dicRequest = new Dictionary<int, SpecialFuncMethod>();
            funcType = typeof(IxtaLio.SpecialQuery);
            // funcSpecial is the target of every reflective Invoke in this class, both on login
            // replay and in the batch worker.
            funcSpecial = Activator.CreateInstance(funcType);
            specialMethods = funcType.GetMethods(BindingFlags.Public);
        }
        /// <summary>
        /// Replays every request parked while logged out against funcSpecial, in dictionary
        /// enumeration order. Names that do not resolve are skipped silently. If an Invoke throws,
        /// the loop ends before Clear and every entry stays in dicRequest.
        /// </summary>
        void UserManager_UserLoggedIn(object sender, EventArgs e)
        {
            foreach (var key in dicRequest.Keys)
            {
                MethodInfo method = GetTargetMethod(dicRequest[key].MethodName);
                if (method != null)
                {
                    method.Invoke(funcSpecial, dicRequest[key].MethodParameters);
                }
            }
            // Clearing after the loop rather than inside it keeps the collection unchanged while
            // its Keys are being enumerated.
            dicRequest.Clear();
        }
        /// <summary>
        /// (仅Excel版有效）根据方法名获得目标方法对象
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        MethodInfo GetTargetMethod(string name)
        {
            // Linear scan of the cached array by exact, case-sensitive name. The first match wins,
            // so among overloads the earlier array entry is used.
            for (int i = 0; i < specialMethods.Length; i++)
            {
                if (specialMethods[i].Name == name)
                {
                    return specialMethods[i];
                }
            }
            // Fallback lookup on the type itself. Type.GetMethod(string) searches public members
            // and throws AmbiguousMatchException when the name is overloaded.
            MethodInfo method = funcType.GetMethod(name);
            if (method != null)
                return method;

            return null;
        }
        /// <summary>
        /// 获取以年为单位的指定报表指标在给定年度中的数据
        /// </summary>
        /// <param name="ds">数据集</param>
        /// <param name="year">年度</param>
        /// <param name="subject">报表指标名称</param>
        /// <returns></returns>
        private object GetItemData(DataSet ds, int year, string subject)
        {
            // Default when no row carries the year-end date: the boxed double 0.0.
            object data = 0.0;
            // An empty subject yields empty text (a blank cell). A subject with no column part
            // yields null below, and a subject with no matching row yields 0.0.
            if (subject == "") return "";
            // Subject layout is table|column|format. For example, T|C|false reads column C of
            // table T as a plain number, and T|C alone defaults format to true.
            var temp = subject.Split('|');
            var tableName = temp[0];
            var columnName = temp.Length > 1 ? temp[1] : "";
            if (columnName == "") return null;
            // Convert.ToBoolean accepts true or false in any letter case; any other text throws
            // FormatException.
            var format = temp.Length > 2 ? Convert.ToBoolean(temp[2]) : true;
            // Annual figures are matched on the 31 December report date, so year Y gives the
            // filter REPORTDATE ='Y/12/31 0:00:00'. Only the first matching row is read.
            var rows = ds.Tables[tableName].Select(string.Format("REPORTDATE ='{0}'", new DateTime(year, 12, 31).ToString("yyyy/MM/dd") + " 0:00:00"));
            if (rows.Length > 0)
            {
                object value = rows[0][columnName];
                if (format)
                {
                    // With format true the cell gets formula text such as =1234.5/unit, so the
                    // sheet divides the value by whatever unit resolves to. A DBNull gives
                    // =0/unit.
                    data = Convert.IsDBNull(value) ? "=0/unit" : string.Format("={0}/unit", Convert.ToDouble(value));
                }
                else
                {
                    // With format false the result is a plain double. Both branches of the
                    // conditional are typed double, so DBNull gives 0.0.
                    data = Convert.IsDBNull(value) ? 0 : Convert.ToDouble(value);
                }
            }
            return data;
        }
        /// <summary>
        /// 获取以季为单位的指定报表指标在给定季度中的数据
        /// </summary>
        /// <param name="ds">数据集</param>
        /// <param name="date">季度</param>
        /// <param name="subject">报表指标名称</param>
        /// <returns></returns>
        private object GetItemData(DataSet ds, DateTime date, string subject)
        {
            object data = 0.0;
            if (subject == "") return "";
            var temp = subject.Split('|');
            var tableName = temp[0];
            var columnName = temp.Length > 1 ? temp[1] : "";
            if (columnName == "") return null;
            var format = temp.Length > 2 ? Convert.ToBoolean(temp[2]) : true;
            // Same lookup as the annual overload, but on the exact quarter-end date passed in. A
            // 30 June date gives REPORTDATE ='yyyy/06/30 0:00:00'.
            string filter = string.Format("REPORTDATE ='{0}'", date.ToString("yyyy/MM/dd") + " 0:00:00");
            var rows = ds.Tables[tableName].Select(filter);
            if (rows.Length > 0)
            {
                object value = rows[0][columnName];
                if (format)
                {
                    data = Convert.IsDBNull(value) ? "=0/unit" : string.Format("={0}/unit", Convert.ToDouble(value));
                }
                else
                {
                    data = Convert.IsDBNull(value) ? 0 : Convert.ToDouble(value);
                }
            }
            return data;
        }

        /// <summary>
        /// Returns the first 80 values of one column after sorting the whole table by DAT_DATADATE
        /// descending, so index 0 is the latest period. The table must hold at least 80 rows, or
        /// indexing past the end throws IndexOutOfRangeException. An empty subject or a missing
        /// column part returns null.
        /// </summary>
        private object[] GetItemData(DataSet ds, string subject)
        {
            if (subject == "") return null;
            var temp = subject.Split('|');
            var tableName = temp[0];
            var columnName = temp.Length > 1 ? temp[1] : "";
            if (columnName == "") return null;
            var format = temp.Length > 2 ? Convert.ToBoolean(temp[2]) : true;
            DataRow[] allRows;
            allRows = ds.Tables[tableName].Select("1=1","DAT_DATADATE DESC");
            // Fixed series length. Callers size their result grids from the array this returns, so
            // every series is 80 entries long.
            var N = 80;
            var values = new object[N];
            for (var i = 0; i < N; i++)
            {
                var src = allRows[i][columnName];
                // Date cells become year-month text in yyyy-MM form, so a date column can serve as
                // the time axis for the other series.
                if (src is DateTime)
                {
                    values[i] = ((DateTime)src).ToString("yyyy-MM");
                }
                else
                {
                    if (format)
                    {
                        values[i] = Convert.IsDBNull(src) ? "=0/unit" : string.Format("={0}/unit", Convert.ToDouble(src));
                    }
                    else
                    {
                        values[i] = Convert.IsDBNull(src) ? 0 : Convert.ToDouble(src);
                    }
                }
            }
            return values;
        }
        /// <summary>
        /// Produces the 80 most recent time-axis or value entries. If the column part is MACROID=x,
        /// the subject is table|MACROID=x|format|valueColumn|timeColumn, and rows whose MACROID
        /// equals x are sorted by timeColumn descending before valueColumn is read. Otherwise the
        /// subject is table|column|format|timeColumn, and the distinct timeColumn values are sorted
        /// descending.
        /// </summary>
        private object[] GetItemDataMICROID(DataSet ds, string subject)
        {
            if (subject == "") return null;
            var temp = subject.Split('|');
            var tableName = temp[0];
            var columnName = temp.Length > 1 ? temp[1] : "";
            if (columnName == "") return null;
            var format = temp.Length > 2 ? Convert.ToBoolean(temp[2]) : true;
            DataRow[] allRows = null;
            object[] values=null;
            if (columnName.StartsWith("MACROID"))
            {
                // temp[3] and temp[4] must exist; a subject with fewer parts throws
                // IndexOutOfRangeException.
                var timeCoulumn = temp[4];
                var macroidCoulumn = temp[3];
                var matcherTemp = columnName.Split('=');
                // Splitting MACROID=x on '=' builds the filter MACROID ='x'. Only the first two
                // pieces are used.
                var filterExpression = string.Format(matcherTemp[0] + " ='{0}'", matcherTemp[1]);
                allRows = ds.Tables[tableName].Select(filterExpression,timeCoulumn+" DESC");
                var N = 80;
                values = new object[N];
                for (var i = 0; i < N; i++)
                {
                    var src = allRows[i][macroidCoulumn];
                    if (src is DateTime)
                    {
                        values[i] = ((DateTime)src).ToString("yyyy-MM");
                    }
                    else
                    {
                        if (format)
                        {
                            values[i] = Convert.IsDBNull(src) ? "=0/unit" : string.Format("={0}/unit", Convert.ToDouble(src));
                        }
                        else
                        {
                            values[i] = Convert.IsDBNull(src) ? 0 : Convert.ToDouble(src);
                        }
                    }
                }
            }
            else
            {
                var timeColumn = temp[3];//时间列名称
                var dv = new DataView(ds.Tables[tableName]);
                // ToTable(true, …) keeps one row per distinct time value, so repeated periods
                // collapse into one axis entry.
                var dtTime = dv.ToTable(true, timeColumn);
                allRows = dtTime.Select("1=1", timeColumn + " DESC");
                var N = 80;
                values = new object[N];
                for (var i = 0; i < N; i++)
                {
                    // dtTime holds only timeColumn, so columnName must name that same column for
                    // this read to succeed.
                    var src = allRows[i][columnName];
                    if (src is DateTime)
                    {
                        values[i] = ((DateTime)src).ToString("yyyy-MM");
                    }
                    else
                    {
                        if (format)
                        {
                            values[i] = Convert.IsDBNull(src) ? "=0/unit" : string.Format("={0}/unit", Convert.ToDouble(src));
                        }
                        else
                        {
                            values[i] = Convert.IsDBNull(src) ? 0 : Convert.ToDouble(src);
                        }
                    }
                }
            }
           
            return values;
        }

        /// <summary>
        /// Finds the value for one month key in yyyy-MM form. The subject is
        /// table|column|format|valueColumn|timeColumn. A MACROID=x column part first filters rows
        /// on that id; otherwise every row is scanned. When several rows match the key the last one
        /// wins, and no match leaves 0.0. The value comes back as a plain double, 0 for DBNull.
        /// </summary>
        private object GetItemData(DataSet ds, string subject,string key)
        {
            object data = 0.0;
            if (subject == "") return null;
            var temp = subject.Split('|');
            var tableName = temp[0];
            var columnName = temp.Length > 1 ? temp[1] : "";
            if (columnName == "") return null;
            var format = temp.Length > 2 ? Convert.ToBoolean(temp[2]) : true;
            DataRow[] rows;
            if (columnName.StartsWith("MACROID"))
            {
                var timeCoulumn = temp[4];
                var matchkey = key;
                var matcherTemp = columnName.Split('=');
                var filterExpression = string.Format(matcherTemp[0] + " ='{0}'", matcherTemp[1]);
                rows = ds.Tables[tableName].Select(filterExpression);
                foreach (DataRow item in rows)
                {
                    string time;
                    if (item[timeCoulumn] is DateTime)
                    {
                        time = ((DateTime)item[timeCoulumn]).ToString("yyyy-MM");
                    }
                    else
                    {
                        // Text times are cut to their first seven characters, so yyyy-MM-dd text
                        // matches its yyyy-MM key. Text shorter than seven characters throws
                        // ArgumentOutOfRangeException.
                        time = ((string)item[timeCoulumn]).Substring(0,7);
                    }
                    if (time==matchkey)
                    {
                        data = Convert.IsDBNull(item[temp[3]]) ? 0 : Convert.ToDouble(item[temp[3]]);
                    }
                }
            }
            else
            {
                // In this branch the column part is not used for filtering. The time column is
                // temp[4] and the value column is temp[3], as in the MACROID branch.
                var timeColumn = temp[4];//时间列名称
                var matchkey = key;
                rows = ds.Tables[tableName].Select();
                    foreach (DataRow item in rows)
                    {
                        string time;
                        if (item[timeColumn] is DateTime)
                        {
                            time = ((DateTime) item[timeColumn]).ToString("yyyy-MM");
                        }
                        else
                        {
                            time = ((string) item[timeColumn]).Substring(0, 7);
                        }

                        if (time == matchkey)
                        {
                            data = Convert.IsDBNull(item[temp[3]]) ? 0 : Convert.ToDouble(item[temp[3]]);
                        }
                    }
                
            }
            return data;
        }

        /// <summary>
        /// Annual grid with one row per subject and one column per year from beginYear to endYear
        /// inclusive. The dataset is cached under a key built from the years, combineType and
        /// stockCode.
        /// </summary>
        public object DataQueryAnnual(object subjects, int beginYear, int endYear, string combineType,string stockCode)
        {
            var queryDataCacheName = string.Format("{0}_{1}_{2}_{3}_Annual", beginYear, endYear, combineType, stockCode);
            var cacheData = DomainCache.GetData<DataSet>(queryDataCacheName);
            if (cacheData == null)
            {
                cacheData = FinatialReportDao.GetFinatialReportData(combineType, beginYear, endYear, stockCode);
                // Later calls with the same four arguments reuse this DataSet instead of querying
                // again.
                DomainCache.SetData(queryDataCacheName, cacheData, 3000L);
            }
            // subjects is expected as the one-based object[,] that Excel passes for a
            // single-column range. Any other argument type returns null.
            var subjects2 = subjects as object[,];
            if (subjects2==null) return null;
            // Length counts every element, so an n×1 range gives n rows. A span of three years
            // gives three columns.
            var result = new object[subjects2.Length, endYear - beginYear + 1];
            for (var i = 0; i < subjects2.Length; i++)
                for (var j = 0; j < endYear - beginYear + 1; j++)
                {
                    // i + 1 maps the zero-based loop onto the one-based range, and column j is
                    // year beginYear + j. Empty cells become empty text and so come back as blank
                    // cells.
                    result[i, j] = GetItemData(cacheData, j + beginYear, subjects2[i + 1, 1] == null ? "" : subjects2[i + 1, 1].ToString());
                }
            return result;
        }

        /// <summary>
        /// Quarterly grid with four columns per year. Column j is quarter j % 4 + 1 of year
        /// beginYear + j / 4.
        /// </summary>
        public object DataQueryQuarterly(object subjects, int beginYear, int endYear, string combineType,string stockCode)
        {
            var queryDataCacheName = string.Format("{0}_{1}_{2}_{3}_Quartely", beginYear, endYear, combineType, stockCode);
            var cacheData = DomainCache.GetData<DataSet>(queryDataCacheName);
            if (cacheData == null)
            {
                cacheData = FinatialReportDao.GetFinatialReportSingleSeasonData(combineType, beginYear, endYear, stockCode);
                DomainCache.SetData(queryDataCacheName, cacheData, 3000L);
            }
            var subjects2 = subjects as object[,];
            if (subjects2 == null) return null;
            // For a two-year span there are 8 columns. Column 5 is year beginYear + 5 / 4 =
            // beginYear + 1 and case 5 % 4 = 1, which is the 30 June quarter.
            var result = new object[subjects2.Length, 4 * (endYear - beginYear + 1)];
            for (var i = 0; i < subjects2.Length; i++)
                for (var j = 0; j < 4 * (endYear - beginYear + 1); j++)
                {
                    switch (j % 4)
                    {
                        case 0:
                            result[i, j] = GetItemData(cacheData, new DateTime(j / 4 + beginYear,3,31), subjects2[i + 1, 1] == null ? "" : subjects2[i + 1, 1].ToString());
                            break;
                        case 1:
                            result[i, j] = GetItemData(cacheData, new DateTime(j / 4 + beginYear,6,30), subjects2[i + 1, 1] == null ? "" : subjects2[i + 1, 1].ToString());
                            break;
                        case 2:
                            result[i, j] = GetItemData(cacheData, new DateTime(j / 4 + beginYear, 9, 30), subjects2[i + 1, 1] == null ? "" : subjects2[i + 1, 1].ToString());
                            break;
                        case 3:
                            result[i, j] = GetItemData(cacheData, new DateTime(j / 4 + beginYear, 12, 31), subjects2[i + 1, 1] == null ? "" : subjects2[i + 1, 1].ToString());
                            break;
                    }
                }
            return result;
        }

        /// <summary>
        /// Same quarterly layout as DataQueryQuarterly, over the DuPont dataset and with a cache
        /// key that leaves out combineType.
        /// </summary>
        public object DataQueryDuPont(object subjects, int beginYear, int endYear,string stockCode)
        {
            var queryDataCacheName = string.Format("{0}_{1}_{2}_DuPont", beginYear, endYear,stockCode);
            var cacheData = DomainCache.GetData<DataSet>(queryDataCacheName);
            if (cacheData == null)
            {
                cacheData = FinatialReportDao.GetDuPontData(beginYear, endYear,stockCode);
                DomainCache.SetData(queryDataCacheName, cacheData, 3000L);
            }
            var subjects2 = subjects as object[,];
            if (subjects2 == null) return null;
            // Length / 2 - 1 rows assumes a two-column one-based range whose last row is excluded.
            // A 10×2 range yields 9 rows, reading column 1 of rows 1 to 9.
            var result = new object[subjects2.Length / 2 - 1, 4 * (endYear - beginYear + 1)];
            for (var i = 0; i < subjects2.Length / 2 - 1; i++)
                for (var j = 0; j < 4 * (endYear - beginYear + 1); j++)
                {
                    switch (j % 4)
                    {
                        case 0:
                            result[i, j] = GetItemData(cacheData, new DateTime(j / 4 + beginYear, 3, 31),
                                subjects2[i + 1, 1] == null ? "" : subjects2[i + 1, 1].ToString());
                            break;
                        case 1:
                            result[i, j] = GetItemData(cacheData, new DateTime(j / 4 + beginYear, 6, 30),
                                subjects2[i + 1, 1] == null ? "" : subjects2[i + 1, 1].ToString());
                            break;
                        case 2:
                            result[i, j] = GetItemData(cacheData, new DateTime(j / 4 + beginYear, 9, 30),
                                subjects2[i + 1, 1] == null ? "" : subjects2[i + 1, 1].ToString());
                            break;
                        case 3:
                            result[i, j] = GetItemData(cacheData, new DateTime(j / 4 + beginYear, 12, 31),
                                subjects2[i + 1, 1] == null ? "" : subjects2[i + 1, 1].ToString());
                            break;
                    }
                }
            return result;
        }
        /// <summary>
        /// One output column per subject, each filled with the 80-entry series from GetItemData(ds,
        /// subject). Rows are periods, newest first.
        /// </summary>
        public object DataQueryGDPTMI(object subjects)
        {
            var queryDataCacheName = "GDPTMI" ;
            var cacheData = DomainCache.GetData<DataSet>(queryDataCacheName);
            if (cacheData == null)
            {
                cacheData = FinatialReportDao.GetGDPTMI();
                DomainCache.SetData(queryDataCacheName, cacheData, 3000L);
            }
            var subjects2 = subjects as object[,];
            if (subjects2 == null) return null;
            object[,] result  = null;
            object[] temp;
            // Subjects are indexed from zero here, reading column 0, unlike the annual and
            // quarterly methods. Length / 2 treats the range as two columns wide, so an n×2 array
            // gives n subjects.
            for (var i = 0; i < subjects2.Length / 2; i++)
            {
                temp = GetItemData(cacheData, subjects2[i, 0] == null ? "" : subjects2[i, 0].ToString());
                if (result == null)
                {
                    // Sized from the first series. Every series has 80 entries, so the later ones
                    // fit.
                    result = new object[temp.Length,subjects2.Length / 2];
                }
                for (var j = 0; j < temp.Length; j++)
                {
                    result[j, i] = temp[j];
                }
            }
            return result;
        }
        /// <summary>
        /// Works in two passes. First, each subject whose table part is MAC_SDCY is read as an
        /// 80-entry series, and one with exactly four parts becomes the key column, matcher.
        /// Second, each MAC_CAIZHENGSHOUZHI subject is filled row by row by looking up the month
        /// key held in the matcher column. Subjects with any other table part leave their column
        /// null.
        /// </summary>
        public object DataQueryGDPFI(object subjects)
        {
            var queryDataCacheName = "GDPFI";
            var cacheData = DomainCache.GetData<DataSet>(queryDataCacheName);
            if (cacheData == null)
            {
                cacheData = FinatialReportDao.GetGDPFI("");
                DomainCache.SetData(queryDataCacheName, cacheData, 3000L);
            }
            var subjects2 = subjects as object[,];
            if (subjects2 == null) return null;
            int N = 0;
            var M = subjects2.Length / 2;
            object[,] result = null;
            object[] temp;
            int matcher = -1 ;
            for (var i = 0; i < M; i++)
            {
                // The cast to string requires every subject cell to hold text; a null cell throws
                // at Split.
                string[] colName = ((string)subjects2[i, 0]).Split('|');
                if (colName[0]=="MAC_SDCY")
                {
                    if (colName.Length==4)
                    {
                        // If several four-part MAC_SDCY subjects exist, the last one becomes the
                        // key column.
                        matcher = i;
                    }
                    temp = GetItemData(cacheData, subjects2[i, 0] == null ? "" : subjects2[i, 0].ToString());
                    if (N == 0)
                    {
                        N = temp.Length;
                    }
                    if (result==null)
                    {
                        result = new object[N, M];
                    }
                    for (var j = 0; j < N; j++)
                    {
                        result[j, i] = temp[j];
                    }
                }
              
            }
            // The second pass runs only when at least one MAC_SDCY series was read. matcher must
            // also have been set, or result[j, -1] throws.
            if (N>0&&result!=null)
            {
                for (var i = 0; i < M; i++)
                {
                    string[] colName = ((string)subjects2[i, 0]).Split('|');
                    if (colName[0] == "MAC_CAIZHENGSHOUZHI")
                    {
                            for (var j = 0; j < N; j++)
                            {
                                // The key is the yyyy-MM text in the matcher column, which
                                // GetItemData(ds, subject, key) compares with each row's time.
                                result[j, i] = GetItemData(cacheData, (string)(subjects2[i, 0]), (string)(result[j,matcher]));
                            }
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// Same column-per-subject layout as DataQueryGDPTMI, over the GDPHB dataset.
        /// </summary>
        public object DataQueryGDPHB(object subjects)
        {
            var queryDataCacheName = "GDPHB";
            var cacheData = DomainCache.GetData<DataSet>(queryDataCacheName);
            if (cacheData == null)
            {
                cacheData = FinatialReportDao.GetGDPHB();
                DomainCache.SetData(queryDataCacheName, cacheData, 3000L);
            }
            var subjects2 = subjects as object[,];
            if (subjects2 == null) return null;
            object[,] result = null;
            object[] temp;
            for (var i = 0; i < subjects2.Length / 2; i++)
            {
                temp = GetItemData(cacheData, subjects2[i, 0] == null ? "" : subjects2[i, 0].ToString());
                if (result == null)
                {
                    result = new object[temp.Length, subjects2.Length / 2];
                }
                for (var j = 0; j < temp.Length; j++)
                {
                    result[j, i] = temp[j];
                }
            }
            return result;
        }

        /// <summary>
        /// Column 0 is the time axis taken from the first subject through GetItemDataMICROID. Each
        /// further column holds its subject's value for each axis entry, matched by month key. At
        /// least two subject rows are needed, because result is only created inside the loop.
        /// </summary>
        public object DataQueryCPIPPI(object subjects)
        {
            var queryDataCacheName = "CPIPPI";
            var cacheData = DomainCache.GetData<DataSet>(queryDataCacheName);
            if (cacheData == null)
            {
                cacheData = FinatialReportDao.GetCPIPPI();
                DomainCache.SetData(queryDataCacheName, cacheData, 3000L);
            }
            var subjects2 = subjects as object[,];
            if (subjects2 == null) return null;
            
            object[,] result = null;
            var temptime = GetItemDataMICROID(cacheData, subjects2[0, 0] == null ? "" : subjects2[0, 0].ToString());
            for (var i = 1; i < subjects2.Length / 2; i++)
            {
                if (result == null)
                {
                    result = new object[temptime.Length, subjects2.Length / 2];
                }
                for (var j = 0; j < temptime.Length; j++)
                {
                    // temptime[j] is the yyyy-MM text of axis entry j, so each value lines up with
                    // the month shown in column 0.
                    result[j, i] = GetItemData(cacheData, subjects2[i, 0] == null ? "" : subjects2[i, 0].ToString(),temptime[j].ToString());
                }
            }
            // The loop above starts at i = 1 and leaves column 0 empty; this fills it with the
            // axis.
            for (int i = 0; i < temptime.Length; i++)
            {
                result[i, 0] = temptime[i];
            }
            return result;
        }
        /// <summary>
        /// Loads one dataset per parameter set, merges its tables on the Date column and returns
        /// the merged grid. Dates that parse are rewritten as compact text.
        /// </summary>
        public object DataQueryCPIPPIRELATION(object tableNames)
        {
            var pars = Analyseparameter(tableNames);
            var needdateformat = false;
            // The key embeds the flattened parameter list, so each distinct code combination is
            // cached separately.
            var key = string.Format("CPIPPIXGX_{0}", pars.Flatten());
            // Only this one fixed list of six codes gets monthly date text; every other list gets
            // daily date text.
            if (key.Equals("CPIPPIXGX_EMM00072301,EMM00072302,EMM00072303,EMM00073348,EMM00073355,EMM00073351"))
            {
                needdateformat = true;
            }
            var cacheData = DomainCache.GetData<DataSet>(key);
            if (cacheData == null)
            {
                cacheData = FinatialReportDao.GetCPIPPIRelation(pars);
                DomainCache.SetData(key, cacheData, 3000L);
            }
            var dtr = CombineDataTableWithKeyField(cacheData, "Date");
            var reslut = new object[dtr.Rows.Count, dtr.Columns.Count];
            for (int i = 0; i < dtr.Rows.Count; i++)
            {
                for (int j = 0; j < dtr.Columns.Count; j++)
                {
                    if (dtr.Columns[j].ColumnName == "Date")
                    {
                        DateTime time;
                        if (DateTime.TryParse(dtr.Rows[i][j].ToString(),out time))
                        {
                            if (needdateformat)
                            {
                                // Monthly dates get a leading apostrophe so Excel keeps them as
                                // text, e.g. March of year Y becomes 'Y03. Daily dates are written
                                // as yyyyMMdd without the apostrophe.
                                reslut[i, j] = string.Format("'{0}", time.ToString("yyyyMM"));
                            }
                            else
                            {
                                reslut[i,j] = string.Format("{0}", time.ToString("yyyyMMdd"));
                            }
                        }
                        else
                        {
                            // Values in the Date column that do not parse as dates are copied
                            // unchanged.
                            reslut[i, j] = dtr.Rows[i][j];
                        }
                    }
                    else
                    {
                        reslut[i, j] = dtr.Rows[i][j];
                    }
                }
            }
            return reslut;
        }
        /// <summary>
        /// Parameterless variant over a fixed relation dataset. It always writes parseable dates as
        /// apostrophe-prefixed yyyyMM text.
        /// </summary>
        public object DataQueryCPIPPIRELATION()
        {
            var queryDataCacheName = "CPIPPIXGX";
            var cacheData = DomainCache.GetData<DataSet>(queryDataCacheName);
            if (cacheData == null)
            {
                cacheData = FinatialReportDao.GetCPIPPIRelation();
                DomainCache.SetData(queryDataCacheName, cacheData, 3000L);
            }
            var dtr = CombineDataTableWithKeyField(cacheData, "Date");
            var reslut = new object[dtr.Rows.Count, dtr.Columns.Count];
            for (int i = 0; i < dtr.Rows.Count; i++)
            {
                for (int j = 0; j < dtr.Columns.Count; j++)
                {
                    if (dtr.Columns[j].ColumnName == "Date")
                    {
                        DateTime time;
                        if (DateTime.TryParse(dtr.Rows[i][j].ToString(), out time))
                        {
                            reslut[i, j] = string.Format("'{0}", time.ToString("yyyyMM"));
                        }
                        else
                        {
                            reslut[i, j] = dtr.Rows[i][j];
                        }
                    }
                    else
                    {
                        reslut[i, j] = dtr.Rows[i][j];
                    }
                }
            }
            return reslut;
        }

        /// <summary>
        /// Turns the argument into a list of strings. A one-dimensional object[] gives one string
        /// per element; anything else gives a single-element list holding arg.ToString(). A null
        /// element or a null arg throws NullReferenceException.
        /// </summary>
        IEnumerable<string> Analyseparameter(object arg)
        {
            var rangArray = arg as object[];
            if (rangArray != null)
            {
                var pres = new string[rangArray.Length];
                for (int i = 0; i < rangArray.Length; i++)
                {
                    pres[i] = rangArray[i].ToString();
                }
                return pres;
            }
            else
            {
                return new[] {arg.ToString()};
            }
        }
        /// <summary>
        /// Merges all tables of the set into one, row-aligned by keyFiled. Each non-key column gets
        /// a running-number suffix that continues across tables, so tables A(Date, X) and B(Date,
        /// Y) give columns Date, X0, Y1. Rows come only from the first table, and rows of later
        /// tables whose key the first table lacks are dropped. A set with one table returns that
        /// table.
        /// </summary>
        DataTable CombineDataTableWithKeyField(DataSet allTables, string keyFiled)
        {
            DataTable dtr = new DataTable();
            Dictionary<string, DataRow> allcacheRows=new Dictionary<string, DataRow>();
            if (allTables.Tables.Count > 1)
            {
                bool first = false;
                dtr.Columns.Add(keyFiled,typeof(string));
                List<string> columnlist=new List<string>();
                int key= 0;
                foreach (DataTable table in allTables.Tables)
                {
                    foreach (DataColumn column in table.Columns)
                    {
                        if (column.ColumnName != keyFiled)
                        {
                            // The source column is renamed as well, so the later lookup by name
                            // through columnlist finds the suffixed column. This changes the
                            // tables of the DataSet passed in, which callers keep in DomainCache.
                            dtr.Columns.Add(column.ColumnName + key, column.DataType);
                            column.ColumnName = column.ColumnName + key;
                            key++;
                        }
                    }
                    if (first == false)
                    {
                        for (int i = 0; i < table.Rows.Count; i++)
                        {
                            DataRow newRow = dtr.NewRow();
                            // Seeds one output row per first-table row by copying column 0, so the
                            // key column must be first in that table.
                            newRow[0] = table.Rows[i][0];
                            dtr.Rows.Add(newRow);
                        }
                        first = true;
                    }
                }
                foreach (DataColumn conl in dtr.Columns)
                {
                    columnlist.Add(conl.ColumnName);
                }
                foreach (DataRow cacheValue in dtr.Rows)
                {
                    string cacheKey=cacheValue[keyFiled].ToString();
                    // For duplicate keys only the first row is registered. Later rows with the
                    // same key stay in dtr but are never filled.
                    if (!allcacheRows.ContainsKey(cacheKey))
                    {
                        allcacheRows[cacheKey] = cacheValue;
                    }
                }
                foreach (DataTable dt in allTables.Tables)
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        var keyvalue = dr[keyFiled].ToString();
                        if (allcacheRows.ContainsKey(keyvalue))
                        {
                            foreach (DataColumn col in dt.Columns)
                            {
                                if (!col.ColumnName.Equals(keyFiled))
                                {
                                    var index = columnlist.IndexOf(col.ColumnName);
                                    // Each suffixed column belongs to exactly one source table.
                                    // When that table repeats a key, the values from its last such
                                    // row remain.
                                    allcacheRows[keyvalue][index] = dr[col.ColumnName];
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                // The only table is returned as it is, with its original column names and the key
                // column keeping its own type.
                dtr = allTables.Tables[0];
            }
            return dtr;
        }
        /// <summary>
        /// Same axis-plus-values layout as DataQueryCPIPPI, over the CPIDWMY dataset.
        /// </summary>
        public object DataQueryCPIDWMY(object subjects)
        {
            var queryDataCacheName = "CPIDWMY";
            var cacheData = DomainCache.GetData<DataSet>(queryDataCacheName);
            if (cacheData == null)
            {
                cacheData = FinatialReportDao.GetCPIDWMY();
                DomainCache.SetData(queryDataCacheName, cacheData, 3000L);
            }
            var subjects2 = subjects as object[,];
            if (subjects2 == null) return null;
            
            object[,] result = null;
            var temptime = GetItemDataMICROID(cacheData, subjects2[0, 0] == null ? "" : subjects2[0, 0].ToString());
            for (var i = 1; i < subjects2.Length / 2; i++)
            {
                if (result == null)
                {
                    result = new object[temptime.Length, subjects2.Length / 2];
                }
                for (var j = 0; j < temptime.Length; j++)
                {
                    result[j, i] = GetItemData(cacheData, subjects2[i, 0] == null ? "" : subjects2[i, 0].ToString(), temptime[j].ToString());
                }
            }
            for (int i = 0; i < temptime.Length; i++)
            {
                result[i, 0] = temptime[i];
            }
            return result;
        }

        /// <summary>
        /// Same column-per-subject layout as DataQueryGDPTMI, over the GDZCYZCQXD dataset.
        /// </summary>
        public object DataQueryGDZCYZCQXD(object subjects)
        {
            var queryDataCacheName = "GDZCYZCQXD";
            var cacheData = DomainCache.GetData<DataSet>(queryDataCacheName);
            if (cacheData == null)
            {
                cacheData = FinatialReportDao.GetGDZCYZCQXD();
                DomainCache.SetData(queryDataCacheName, cacheData, 3000L);
            }
            var subjects2 = subjects as object[,];
            if (subjects2 == null) return null;
            object[,] result = null;
            object[] temp;
            for (var i = 0; i < subjects2.Length / 2; i++)
            {
                temp = GetItemData(cacheData, subjects2[i, 0] == null ? "" : subjects2[i, 0].ToString());
                if (result == null)
                {
                    result = new object[temp.Length, subjects2.Length / 2];
                }
                for (var j = 0; j < temp.Length; j++)
                {
                    result[j, i] = temp[j];
                }
            }
            return result;
        }

        /// <summary>
        /// As in DataQueryGDPFI, MAC_SDCY subjects are read first and the four-part one becomes the
        /// key column. The second pass then refills every subject: MAC_GDPGDZC subjects by
        /// month-key lookup, and all others, MAC_SDCY included, by reading their 80-entry series
        /// again.
        /// </summary>
        public object DataQueryCPIPPIGDZC(object subjects)
        {
            var queryDataCacheName = "CPIPPIGDZC";
            var cacheData = DomainCache.GetData<DataSet>(queryDataCacheName);
            if (cacheData == null)
            {
                cacheData = FinatialReportDao.GetCPIPPIGDZCTZ();
                DomainCache.SetData(queryDataCacheName, cacheData, 3000L);
            }
            var subjects2 = subjects as object[,];
            if (subjects2 == null) return null;
            int N = 0;
            var M = subjects2.Length / 2;
            object[,] result = null;
            object[] temp;
            int matcher = -1;
            for (var i = 0; i < M; i++)
            {
                string[] colName = ((string)subjects2[i, 0]).Split('|');
                if (colName[0]=="MAC_SDCY")
                {
                    if (colName.Length==4)
                    {
                        matcher = i;
                    }
                    temp = GetItemData(cacheData, subjects2[i, 0] == null ? "" : subjects2[i, 0].ToString());
                    if (N == 0)
                    {
                        N = temp.Length;
                    }
                    if (result == null)
                    {
                        result = new object[N, M];
                    }
                    for (var j = 0; j < N; j++)
                    {
                        result[j, i] = temp[j];
                    }
                }
            }
            if (N>0&&result!=null)
            {
                for (var j = 0; j < M; j++)
                {
                    string[] colName = ((string)subjects2[j, 0]).Split('|');
                    if (colName[0] == "MAC_GDPGDZC")
                    {
                        for (var i = 0; i < N; i++)
                        {
                            result[i, j] = GetItemData(cacheData, (string)(subjects2[j, 0]), (string)(result[i, matcher]));
                        }
                        
                    }
                    else
                    {
                        // This also rereads MAC_SDCY columns, writing the same values the first
                        // pass stored.
                        temp = GetItemData(cacheData, subjects2[j, 0] == null ? "" : subjects2[j, 0].ToString());
                        for (var i = 0; i < temp.Length; i++)
                        {
                            result[i, j] = temp[i];
                        }
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// 申万行业个股数据查询
        /// </summary>
        /// <param name="companyName">股票</param>
        /// <param name="level">一级行业 二级行业 三级行业</param>
        /// <param name="date">查询时间</param>
        /// <param name="hisDate">对比时间</param>
        /// <param name="industryName">行业名称</param>
        /// <returns></returns>
        public object DataQuerySW(string companyName,int level, DateTime date,DateTime hisDate,out string industryName)
        {
            // Number of forecast years. The result grid has 20 + 6 * years columns, which is 38
            // for three years.
            var years = 3;
            //获取行业代码
            var codes = FinatialReportDao.GetIndustryNameCodebySW(companyName);
            // The cache key uses the three industry codes, the query date, the level and hisDate.
            var queryDataCacheName = string.Format("{0}_{1}_{2}_{3}_{4}_{5}", codes[0], codes[1], codes[2], date.Date.ToString(), level, hisDate.Date.ToString());
            //根据运行等级查找行业编码和个股名称
            industryName = codes[level + 2];
            // codes must hold at least level + 3 entries. codes[0] to codes[2] enter the cache
            // key, and codes[level + 2] becomes industryName, e.g. codes[3] for level 1.
            var cacheData = DomainCache.GetData<DataSet>(queryDataCacheName);
            if (cacheData == null)
            {
                cacheData = FinatialReportDao.GetDataStockMarket(codes, level, date, hisDate, years);
                DomainCache.SetData(queryDataCacheName, cacheData, 3000L);
            }
            DataTable hangqing = null, shizhi_dudai = null, shizhi = null, yunying_1 = null;
            // An empty dataset returns null before any named table is read.
            if (cacheData.Tables.Count==0)
            {
                return null;
            }
            // HANGQING_LEVEL{level} lists the stocks of the industry and fixes the row count and
            // order of the grid. The other tables are looked up per stock by SECUCODE.
            hangqing = cacheData.Tables[String.Format("HANGQING_LEVEL{0}", level.ToString())];
            shizhi_dudai = cacheData.Tables[String.Format("SPE_ZQXXLSSJBGQ_{0}", hisDate.ToString("yyyy-MM-dd"))];
            shizhi = cacheData.Tables[String.Format("SPE_ZHENGQUANLISHI_{0}", hisDate.ToString("yyyy-MM-dd"))];
            // Gives every non-HANGQING table a SECUCODE primary key, which GetDataRowBySecuCode
            // needs for Rows.Find.
            SetPrimaryKeyForTables(cacheData);
            // Column layout for years = 3: 0–5 quote fields, 6 NETPROFIT, 7–9 DEC_JINGLR, 10
            // OPERATEREVE, 11–13 DEC_SHOURU, 14 BASICEPS, 15–17 EPS, 18 PE, 19–21 forecast PE, 22
            // PS, 23–25 forecast PS, 26 PB, 27–29 forecast PB, 30 QYBS, 31–33 DEC_EV, 34 ROE,
            // 35–37 forecast ROE.
            var result = new object[hangqing.Rows.Count, 20 + 6 * years];
            //今年数据
            for (var i = 0; i < hangqing.Rows.Count; i++)
            {
                // The code is written as text with a leading apostrophe so that leading zeros
                // survive in Excel. The raw code, without the apostrophe, is the primary-key lookup value.
                result[i, 0] = string.Format("'{0}", hangqing.Rows[i]["SECUCODE"]);
                var secuCode = hangqing.Rows[i]["SECUCODE"].ToString();
                result[i, 1] = hangqing.Rows[i]["SNAME"];
                result[i, 2] = hangqing.Rows[i]["NEW"];
                result[i, 3] = hangqing.Rows[i]["FTWPMAX"];
                result[i, 4] = hangqing.Rows[i]["FTWPMIN"];
                result[i, 5] = hangqing.Rows[i]["ZSZ"];
                var shizhi_dudai_dr = GetDataRowBySecuCode(shizhi_dudai, secuCode);
                // A stock missing from the hisDate tables gets empty text in those columns rather
                // than null.
                result[i, 6] = shizhi_dudai_dr != null ? shizhi_dudai_dr["NETPROFIT"] : "";
                // Revenue alone is stored as text through ToString; the other fields keep their
                // database types.
                result[i, 7 + years] = shizhi_dudai_dr != null ? shizhi_dudai_dr["OPERATEREVE"].ToString() : "";
                result[i, 8 + 2 * years] = shizhi_dudai_dr != null ? shizhi_dudai_dr["BASICEPS"] : "";
                result[i, 19 + 5 * years] = shizhi_dudai_dr != null ? shizhi_dudai_dr["ROE"] : "";
                var shizhi_dr = GetDataRowBySecuCode(shizhi, secuCode);
                result[i, 9 + 3 * years] = shizhi_dr != null ? shizhi_dr["PE"] : "";
                result[i, 13 + 3 * years] = shizhi_dr != null ? shizhi_dr["PS"] : "";
                result[i, 17 + 3 * years] = shizhi_dr != null ? shizhi_dr["PB"] : "";
                result[i, 18 + 4 * years] = shizhi_dr != null ? shizhi_dr["QYBS"] : "";
                //动态预测数据
                for (var j = 0; j < years; j++)
                {
                    // Forecast tables are named by year, so hisDate.Year = Y reads YUCE_{Y+1},
                    // YUCE_{Y+2} and YUCE_{Y+3}.
                    yunying_1 = cacheData.Tables[String.Format("YUCE_{0}", (hisDate.Year + j + 1).ToString())];
                    var yunying_1_dr = GetDataRowBySecuCode(yunying_1, secuCode);
                    result[i, 7 + j] = yunying_1_dr != null ? yunying_1_dr["DEC_JINGLR"] : "";
                    result[i, 8 + years + j] = yunying_1_dr != null ? yunying_1_dr["DEC_SHOURU"] : "";
                    result[i, 9 + 2 * years + j] = yunying_1_dr != null ? yunying_1_dr["EPS"] : "";
                    result[i, 18 + 3 * years + j] = yunying_1_dr != null ? yunying_1_dr["PB"] : "";
                    result[i, 19 + 4 * years + j] = yunying_1_dr != null ? yunying_1_dr["DEC_EV"] : "";
                    result[i, 20 + 5 * years + j] = yunying_1_dr != null ? yunying_1_dr["ROE"] : "";
                    // With years = 3 this test always holds, so forecast PE and PS fill three
                    // columns like the other forecast fields.
                    if (j < 3)
                    {
                        result[i, 10 + 3 * years + j] = yunying_1_dr != null ? yunying_1_dr["PE"] : "";
                        result[i, 14 + 3 * years + j] = yunying_1_dr != null ? yunying_1_dr["PS"] : "";
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// k-b个股对比-sheet
        /// </summary>
        /// <param name="secuCode">当前个股证券代码，公式中自动判断</param>
        /// <param name="date">当前证券交易状态的时间，公式中自动判断（如果是交易状态，取交易状态的时间；如果非交易状态，取交易状态的上一最近时间）</param>
        /// <param name="endYear">年度</param>
        /// <param name="induStandard">行业分类</param>
        /// <param name="classification">运行等级</param>
        /// <param name="targetsecuCode">对比证券代码，公式中判断，对比证券代码在行业中时，直接使用原来的数据，对比证券代码不在行业中时，返回一行数据</param>
        /// <returns></returns>
        public object DataQueryKBGS(string secuCode, DateTime date,int endYear,int induStandard, int classification, string targetsecuCode)
        {
                // The key includes date through its default ToString, so the time of day also
                // separates cache entries.
                var queryDataCacheName = string.Format("{0}_{1}_{2}_{3}_{4}_{5}", secuCode, date, endYear, induStandard, classification, targetsecuCode);
                var cacheData = DomainCache.GetData<DataSet>(queryDataCacheName);
                // Unlike the other queries, an empty cached set counts as a miss and is fetched
                // again.
                if (cacheData == null || cacheData.Tables.Count==0)
                {
                    cacheData = FinatialReportDao.GetKBGS(secuCode, date,endYear,induStandard,classification,targetsecuCode);
                    DomainCache.SetData(queryDataCacheName, cacheData, 3000L);
                }
                DataTable allCompanyTables = null;
            if (cacheData.Tables.Count==0)
            {
                return null;
            }
                allCompanyTables = cacheData.Tables[0];
                SetPrimaryKeyForTables(cacheData);
                // Copies table 0 cell by cell into a grid of the same shape; any further tables
                // are ignored.
                var result = new object[allCompanyTables.Rows.Count, allCompanyTables.Columns.Count];
                for (var i = 0; i < allCompanyTables.Rows.Count; i++)
                {
                    for (var j = 0; j < allCompanyTables.Columns.Count; j++)
                    {
                        result[i, j] = allCompanyTables.Rows[i][j];
                    }
                }
                return result;
        }
        /// <summary>
        /// Returns every row of the first table of the cached stock list. With no data the result
        /// is a 0×0 array rather than null.
        /// </summary>
        public object DateQueryAllStockCode()
        {
            string queryDataCacheName = "ALLASTOCK";
            DataTable securityCode = new DataTable();
            var cacheData=DomainCache.GetData<DataSet>(queryDataCacheName);
            if (cacheData==null)
            {
                cacheData = FinatialReportDao.GetAllStockCode();
                DomainCache.SetData(queryDataCacheName, cacheData, 3000L);
            }
            if (cacheData!=null&&cacheData.Tables.Count>0)
            {
                securityCode = cacheData.Tables[0];
            }
            object[,] result = new object[securityCode.Rows.Count, securityCode.Columns.Count];
            for (var i = 0; i < securityCode.Rows.Count; i++)
            {
                for (var j = 0; j < securityCode.Columns.Count; j++)
                {
                    result[i, j] = securityCode.Rows[i][j];
                }
            }
            return result;
        }

        /// <summary>
        /// Rows.Find searches the table's primary key, so the table must have one, as
        /// SetPrimaryKeyForTables arranges. A code that is not present gives null.
        /// </summary>
        DataRow GetDataRowBySecuCode(DataTable _dt, string _codeName)
        {
            DataRow result = _dt.Rows.Find(_codeName);
            if (result != null)
            {
                return result;
            }
            return null;
        }

        /// <summary>
        /// Sets SECUCODE as primary key on every table whose name does not start with HANGQING.
        /// When setting a key throws, e.g. on duplicate codes, the error is logged, false is
        /// returned and the tables after the failing one get no key.
        /// </summary>
        private bool SetPrimaryKeyForTables(DataSet ds)
        {
            try
            {
                foreach (DataTable dt in ds.Tables)
                {
                    if (!dt.TableName.StartsWith("HANGQING"))
                    {
                        var col1 = dt.Columns["SECUCODE"];
                        dt.PrimaryKey = new DataColumn[] { col1 };
                    }
                }
                return true;
            }
            catch (Exception err)
            {
                LogHelper.Error(err);
                return false;
            }
        }
       

        /// <summary>
        /// Starts an EDB query. While logged out, the call is parked with true as its second
        /// argument and a login is started. Once logged in, func.QueryEDBData runs at once with
        /// false. Either way the cell receives the fixed label held in corpVal.
        /// </summary>
        public string QueryEDBTopic(object target)
        {
            var corpVal = "Choice数据";
            // Stored in the static field, replacing the context from any earlier call on any
            // instance.
            _excelContext = SynchronizationContext.Current;
            if (UserManager.UserState != LoginStatues.LoggedIn)
            {
                dicRequest.Add(++requestIndex, new SpecialFuncMethod("QueryEDBData", new object[] { target, true }));
                UserManager.LoginOn();
            }
            else
            {
                func.QueryEDBData(target, false);
            }
            return corpVal;
        }

        /// <summary>
        /// Created on first use and reused afterwards; QueryEDBDATA below follows the same pattern.
        /// </summary>
        public DraviNix.ClientExportService ExportHelper
        {
            get
            {
                if (_exportHelper == null)
                    _exportHelper = new DraviNix.ClientExportService();
                return _exportHelper;
            }
        }
        public QueryEDBdata QueryEDBDATA
        {
            get
            {
                if (QueryEDB == null)
                    QueryEDB = new QueryEDBdata();
                return QueryEDB;
            }
        }
        /// <summary>
        /// 调用特殊报表函数，请求参数和回填数据结果
        /// </summary>
        /// <param name="target">对应名称写入值，并为回填数据的起始点</param>
        /// <param name="topicParameters">表类型，分类型等</param>
        public string QuerySpecialTopic(object target, object topicParameters)
        {
            _excelContext = SynchronizationContext.Current;
            if (UserManager.UserState != LoginStatues.LoggedIn)
            {
                string firstValue0 = string.Empty;
                // Parked until login. The login handler replays it through GetTargetMethod on
                // funcSpecial.
                dicRequest.Add(++requestIndex, new SpecialFuncMethod("QuerySpecialFill", new object[] { target, topicParameters }));
                UserManager.LoginOn();
                // The cell shows the name of SpecialManager.StaticBindingType, or empty text when
                // it is null, here and after queueing below.
                if (SpecialManager.StaticBindingType != null)
                {
                    firstValue0 = SpecialManager.StaticBindingType.Name;
                }
                return firstValue0;
            }
            var firstValue = string.Empty;
            var requestMethod = new SpecialFuncMethod("QuerySpecialFill", new object[] { target, topicParameters });
            // Queued before the state change, so a worker that sees state 2 finds this request in
            // funcList.
            funcList.Add(requestMethod);
            // Setting 2 marks that work is waiting. If the previous state was 0, no worker is
            // running and one is started. If it was 1 or 2, the running worker's callback will see
            // 2 and take the new batch. Three calls in quick succession therefore start one worker
            // and run as one batch.
            if (Interlocked.Exchange(ref _state, 2) == 0)
            {
                OnRequestAdded(null);
            }
            else
            {
                Interlocked.Exchange(ref _state, 2);
            }
            if (SpecialManager.StaticBindingType != null)
            {
                firstValue = SpecialManager.StaticBindingType.Name;
            }
            return firstValue;
        }
        /// <summary>
        /// Runs QuerySpecialResult on a thread-pool thread through the delegate's BeginInvoke and
        /// routes completion to QuerySpecialFuncCallBack. The delegate itself is passed as state so
        /// that EndInvoke can be called on it.
        /// </summary>
        private void OnRequestAdded(SpecialFuncMethod[] requestMethods)
        {
            var syncAction = new QuerySpecialAsyncInvoker(QuerySpecialResult);
            syncAction.BeginInvoke(requestMethods, QuerySpecialFuncCallBack, syncAction);
        }

        /// <summary>
        /// Completion step of the batching loop. Exchanging in 0 and seeing 2 means requests
        /// arrived, so the state becomes 1 and the queued batch is started. Seeing anything else
        /// means nothing new arrived, so the loop stops and the list is cleared. An exception from
        /// a batch is logged and treated as success, so the queue keeps moving.
        /// </summary>
        void QuerySpecialFuncCallBack(IAsyncResult result)
        {
            var syncAction = (QuerySpecialAsyncInvoker)result.AsyncState;
            bool goNext;
            try
            {
                goNext = syncAction.EndInvoke(result);
            }
            catch (Exception err)
            {
                LogHelper.Error("QuerySpecialFuncCallBack", err);
                goNext = true;
            }
            if (goNext)
            {
                if (Interlocked.Exchange(ref _state, 0) == 2)
                {
                    Interlocked.Exchange(ref _state, 1);
                    // The requests queued in funcList start the next round; requests added after
                    // this point wait for the round after it.
                    OnRequestAdded(funcList.PopupRest());
                }
                else
                {
                    // With no new request the loop ends in state 0, and the next QuerySpecialTopic
                    // call starts a fresh worker.
                    funcList.Clear();
                }
            }
        }
        /// <summary>
        /// Invokes each request by name on funcSpecial in queue order, skipping names that have no
        /// method. An Invoke exception ends the batch early and surfaces at EndInvoke in the
        /// callback.
        /// </summary>
        private bool QuerySpecialResult(SpecialFuncMethod[] requestMethods)
        {
            if (requestMethods == null)
            {
                // The first round carries no batch. Sleeping briefly gives concurrent callers time
                // to add to funcList before the callback collects them.
                Thread.Sleep(20);
                return true;
            }
            for (var i = 0; i < requestMethods.Length; i++)
            {
                var method = GetTargetMethod(requestMethods[i].MethodName);
                if (method != null)
                {
                    method.Invoke(funcSpecial, requestMethods[i].MethodParameters);
                }
            }
            return true;
        }
        /// <summary>
        /// Builds the result grid through SpecialTwoArray.ReturnTwoArray. Any exception turns into
        /// null, which FillBackValues treats as nothing to write.
        /// </summary>
        private object[,] QuerySpecial(params object[] topicParameters)
        {
            try
            {
                var returnResults = SpecialTwoArray.ReturnTwoArray(topicParameters);
                return returnResults;
            }
            catch (Exception)
            {
                return null;
            }
        }
        /// <summary>
        /// Writes fillValues into the block starting one row below target, rowCount rows by
        /// colCount columns, colours target red and styles the header rows. In band mode, runs of
        /// equal header text in the first written row are merged and two header rows are styled;
        /// otherwise only one row is styled.
        /// </summary>
        private void FillBackValues(object[,] fillValues, Range target)
        {
            try
            {
                var threadId = Thread.CurrentThread.ManagedThreadId;//设置焦点、写公式一定要主线程，否则excel整个卡死
                if (fillValues == null)
                {
                    return;
                }
                var rowCount = fillValues.GetLength(0);
                var colCount = fillValues.GetLength(1);
                // For a 3×4 grid with target at B2, the block runs from B3 (offset 1, 0) to E5
                // (offset 3, 3).
                var start = target.get_Offset(1, 0);
                var end = target.get_Offset(rowCount, colCount - 1);
                var insert = target.Worksheet.get_Range(start, end);
                // Assigning the whole array to Value writes every cell in one COM call.
                insert.Value = fillValues;
                target.Font.Color = ExcelHelper.ConvertRGB2ExcelRGB(255, 0, 0);
                Range titleRange = null;
                Range contentRange = null;
                var mergeRows = new List<KeyValuePair<int, int>>();
                if (SpecialStaticData.IsBand)
                {
                    titleRange = target.get_Offset(1, 0);
                    contentRange = target.get_Offset(2, colCount - 1);
                    // Alerts are turned off so that merging cells holding values raises no
                    // confirmation prompt. The finally block restores the previous setting.
                    var oldAlert = ExcelGlobal.Application.DisplayAlerts;
                    try
                    {
                        ExcelGlobal.Application.DisplayAlerts = false;
                        // Counts how many columns after i continue the run. A run grows while both
                        // headers are equal text or both are null, and a non-null header next to a
                        // null or different one ends it. Headers A, A, B, null, null merge columns
                        // 0–1 and 3–4 and leave B alone.
                        for (int i = 0; i < colCount; i++)
                        {
                            int j = 0;
                            for (var k = i + 1; k < colCount; k++)
                                if (fillValues[0, i] != null || fillValues[0, k] != null)
                                {
                                    if (fillValues[0, i] != null && fillValues[0, k] != null &&
                                        string.Equals(fillValues[0, i].ToString(), fillValues[0, k].ToString(),
                                            StringComparison.Ordinal))
                                    {
                                        j++;
                                    }
                                    else
                                    {
                                        break;
                                    }
                                }
                                else
                                {
                                    j++;
                                }

                            if (j >= 1)
                            {
                                mergeRows.Add(new KeyValuePair<int, int>(i, j + 1));
                                //合并~~~~
                                var tRange = target.get_Offset(1, i);
                                tRange = tRange.get_Resize(1, j + 1);
                                tRange.Merge(Type.Missing);
                                tRange.HorizontalAlignment = XlVAlign.xlVAlignCenter;
                                // Skips the merged columns so the next scan starts after the run.
                                i += j;
                            }
                        }
                    }
                    catch (IndexOutOfRangeException err)
                    {
                        LogHelper.Error("FillBackValues", err);
                    }
                    catch (COMException er)
                    {
                        LogHelper.Error("FillBackValues", er);
                    }
                    catch (Exception er)
                    {
                        LogHelper.Error("FillBackValues", er);
                    }
                    finally
                    {
                        ExcelGlobal.Application.DisplayAlerts = oldAlert;
                    }
                }
                else
                {
                    titleRange = target.get_Offset(1, 0);
                    contentRange = target.get_Offset(1, colCount - 1);
                }
                try
                {
                    // Covers the header from the first to the last written column: one row in
                    // normal mode, two rows in band mode.
                    var titlerange = target.get_Range(titleRange, contentRange);
                    titlerange.Font.Bold = true;
                    // The header gets bold white text and white borders on an RGB 51, 153, 102
                    // background.
                    titlerange.Borders.Color=ExcelHelper.ConvertRGB2ExcelRGB(255,255,255);
                    titlerange.Font.Color = ExcelHelper.ConvertRGB2ExcelRGB(255,255,255);
                    ExcelHelper.SetRangeBackground(titlerange,51,153,102);
                }
                catch (Exception err)
                {
                    throw err;
                }
            }
            catch (Exception err)
            {
                throw err;
            }
        }
        /// <summary>
        /// Signature used for BeginInvoke and EndInvoke in the batching loop.
        /// </summary>
        delegate bool QuerySpecialAsyncInvoker(SpecialFuncMethod[] funcMethods);

        delegate object[,] InsertEDB(Range Range, string[] array, string comment);

        /// <summary>
        /// Functions are resolved by name on the JalraDex type and cached in dicMethod. numCount
        /// picks how many of the ten arguments are passed, and any other count passes all ten. An
        /// unknown name returns "-", and any exception is logged and returns "error" to the cell.
        /// </summary>
        public object DataQueryFF(string funcName,int numCount,object num1, object num2, object num3, object num4, object num5, object num6, object num7, object num8, object num9, object num10)
        {
            try
            {
                MethodInfo method;
                // Only successful lookups are cached. The JalraDex instance is created once, on
                // the first cache miss.
                if (!dicMethod.TryGetValue(funcName, out method))
                {
                    if (matlab == null)
                        matlab = new IxtaLio.JalraDex();
                    if (matlabType == null)
                        matlabType = matlab.GetType();
                    if (instance == null)
                    {
                        instance = Activator.CreateInstance(matlabType);
                    }
                    // Looking up a public method by name alone throws AmbiguousMatchException for
                    // an overloaded name, and the catch turns that into "error".
                    method = matlabType.GetMethod(funcName);
                    if (method == null)
                    {
                        return "-";
                    }
                    else
                    {
                        dicMethod.Add(funcName, method);
                    }
                }
                object[] parameters;
                // A count that does not match the target method's parameter list makes Invoke
                // throw TargetParameterCountException, so the cell shows "error".
                switch (numCount)
                {
                    case 1:
                        parameters = new[] { num1};
                        break;
                    case 2:
                        parameters = new[] { num1, num2 };
                        break;
                    case 3:
                        parameters = new[] { num1, num2, num3 };
                        break;
                    case 4:
                        parameters = new[] { num1, num2, num3, num4 };
                        break;
                    case 5:
                        parameters = new[] { num1, num2, num3, num4, num5 };
                        break;
                    case 6:
                        parameters = new[] { num1, num2, num3, num4, num5, num6 };
                        break;
                    case 7:
                        parameters = new[] { num1, num2, num3, num4, num5, num6, num7 };
                        break;
                    case 8:
                        parameters = new[] { num1, num2, num3, num4, num5, num6, num7, num8 };
                        break;
                    case 9:
                        parameters = new[] { num1, num2, num3, num4, num5, num6, num7, num8, num9 };
                        break;
                    case 10:
                        parameters = new[] { num1, num2, num3, num4, num5, num6, num7, num8, num9, num10 };
                        break;
                    default:
                        parameters = new[] { num1, num2, num3, num4, num5, num6, num7, num8, num9, num10 };
                        break;
                }
                
                // Invoked on instance, and the method's return value goes straight back to the
                // cell unchanged.
                var tempResult =method.Invoke(instance, parameters);
                return tempResult;
            }
            catch (Exception err)
            {
                LogHelper.Error("DataQueryFF",err);
                return "error";
            }
        }
    }
}
