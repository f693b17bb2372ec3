/*
 * Turns financial and macro data into object[,] blocks for worksheet functions called from Excel;
 * deriving from StandardOleMarshalObject means COM callers reach it through the standard
 * marshaler. Most DataQuery methods build a cache key, load a DataSet from FinatialReportDao when
 * DomainCache misses, and resolve subject strings of the form table|column|flag through the
 * private GetItemData overloads: by report date, by the newest 80 rows, or by a yyyy-MM period
 * key. Calls made while the user is logged out are parked in dicRequest and replayed by reflection
 * when UserManager raises UserLoggedIn. Logged-in special-topic calls are queued in funcList and
 * drained on thread-pool passes that the _state flag coordinates. DataQueryFF dispatches by name
 * to methods of a lazily created object, and FillBackValues writes a block below a target cell and
 * styles its header rows.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Reflection;
using System.Threading;
using GalraNix.Helper;
using Extensibility;
using Microsoft.Office.Interop.Excel;

using DataTable = System.Data.DataTable;
using GalraNix.Globals;
using BrisaTia.Dao;
using System.Data;
using System.Linq;
using DraviNix;
using GalraNix.Manager;
using GalraNix.Entity;
using IxtaLio.Entity;
using RenreLin.ST;
using RenreLin.Utils;
using RenreLin.UI.UserControls;
using RenreLin.Functions;

namespace TalvaTix.Functions
{
    /// <summary>
    /// 通答函数，用户自定义函数
    /// </summary>
    public class FunctionUtility : StandardOleMarshalObject
    {
        /// <summary>
        /// These are the three _state values. STATE_IDLE means no worker pass is scheduled,
        /// STATE_BUSY means a request arrived that no pass has picked up yet, and STATE_RUNNING
        /// means a pass is handling a batch with nothing newer waiting. QuerySpecialTopic and
        /// QuerySpecialFuncCallBack move between them only with Interlocked.Exchange.
        /// </summary>
        private const int STATE_IDLE = 0;

        private const int STATE_RUNNING = 1;

        private const int STATE_BUSY = 2;

        /// <summary>
        /// Static counter that gives each parked request its dicRequest key. It is shared by all
        /// instances and bumped with a plain ++ before each Add, so keys start at 1.
        /// </summary>
        private static int requestIndex;

        /// <summary>
        /// Holds requests from QuerySpecialTopic made while logged in. The callback takes pending
        /// items with PopupRest for the next pass, and clears the list when a pass ends with
        /// nothing new.
        /// </summary>
        private AsyncList<SpecialFuncMethod> funcList = new AsyncList<SpecialFuncMethod>();

        /// <summary>
        /// QueryEDBTopic calls this directly when the user is logged in; otherwise only its runtime
        /// type is used, to fill funcType.
        /// </summary>
        private IxtaLio.SpecialQuery func;

        /// <summary>
        /// A second instance built from funcType by Activator. Every reflective call in this class,
        /// both login replays and worker passes, is invoked on this object and not on func.
        /// </summary>
        private object funcSpecial;

        private Type funcType;

        /// <summary>
        /// Requests parked while the user is not logged in, keyed by requestIndex.
        /// UserManager_UserLoggedIn replays them in key enumeration order and then empties the
        /// dictionary.
        /// </summary>
        private Dictionary<int, SpecialFuncMethod> dicRequest;

        /// <summary>
        /// Filled once in the constructor from funcType with BindingFlags.Public. GetTargetMethod
        /// scans it before falling back to a lookup by name.
        /// </summary>
        private MethodInfo[] specialMethods;

        /// <summary>
        /// Name-to-method cache for DataQueryFF, so each function name is resolved against
        /// matlabType once. Names that fail to resolve are not stored.
        /// </summary>
        private Dictionary<string, MethodInfo> dicMethod = new Dictionary<string, MethodInfo>(100);

        /// <summary>
        /// Because the field is static, it holds the last SynchronizationContext captured by
        /// QueryEDBTopic or QuerySpecialTopic on any instance.
        /// </summary>
        private static SynchronizationContext _excelContext;

        private string dateformat;

        private RenreLin.Functions.QueryEDBdata QueryEDB;

        /// <summary>
        /// Holds the current STATE_* value. It is read and written only through
        /// Interlocked.Exchange.
        /// </summary>
        private int _state;

        /// <summary>
        /// Created lazily on the first DataQueryFF cache miss; matlabType is then taken from it.
        /// </summary>
        private IxtaLio.JalraDex matlab;

        private Type matlabType;

        /// <summary>
        /// The object that DataQueryFF invokes cached methods on. Activator builds it from
        /// matlabType, so it is a separate object from matlab.
        /// </summary>
        private object instance;

        public FunctionUtility()
        {
            // Subscribing here ties the replay of parked requests to this instance. Requests
            // queued in dicRequest run only once UserLoggedIn fires.
            UserManager.UserLoggedIn += new EventHandler<EventArgs>(UserManager_UserLoggedIn);
            func = new IxtaLio.SpecialQuery();
            dicRequest = new Dictionary<int, SpecialFuncMethod>();
            funcType = func.GetType();
            // funcSpecial has to exist before any replay, because every reflective Invoke in this
            // class targets it.
            funcSpecial = Activator.CreateInstance(funcType);
            specialMethods = funcType.GetMethods(BindingFlags.Public);
        }

        private void UserManager_UserLoggedIn(object sender, EventArgs e)
        {
            // Runs on whichever thread raises UserLoggedIn. Each parked SpecialFuncMethod supplies
            // a method name and an argument array, and a name that resolves to no method is
            // skipped. If an invoked method throws, the exception leaves this loop before Clear,
            // so the remaining entries stay parked.
            foreach (int Index in dicRequest.Keys)
            {
                MethodInfo getDataMethod = GetTargetMethod(dicRequest[Index].MethodName);
                if (getDataMethod != null) getDataMethod.Invoke(funcSpecial, dicRequest[Index].MethodParameters);
            }
            dicRequest.Clear();
        }

        /// <summary>
        /// 根据Name属性，在成员方法集合中找到指定的方法
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        private MethodInfo GetTargetMethod(string name)
        {
            // Uses an exact, case-sensitive name match. The first array entry with that name wins,
            // so among overloads the one listed earlier is picked.
            for (int i = 0; i < specialMethods.Length; i++)
            {
                if (specialMethods[i].Name == name)
                    return specialMethods[i];
            }
            // Fallback lookup through Type.GetMethod(name). It finds a public method by name,
            // throws AmbiguousMatchException when several overloads share the name, and returns
            // null when none matches; callers treat null as "skip".
            MethodInfo method = funcType.GetMethod(name);
            if (method != null) return method;
            return null;
        }

        /// <summary>
        /// Annual lookup for one cell at the report date 31 December of year. The subject string is
        /// table|column|flag, so "T|C|false" reads column C of table T and returns a plain double.
        /// </summary>
        private object GetItemData(System.Data.DataSet ds, int year, string subject)
        {
            object result = 0.0D;

            // An empty subject gives an empty string, and a subject with no column part gives
            // null. Both differ from the 0.0 default returned when the date has no row.
            if (subject == "") return "";

            string[] pair = subject.Split('|');

            string table = pair[0];

            string column = pair.Length > 1 ? pair[1] : "";

            if (column == "") return null;

            // The third part is parsed with Convert.ToBoolean, so only true/false text (in any
            // case) is accepted and anything else throws FormatException. When the part is absent,
            // the flag defaults to true.
            bool appendUnit = pair.Length > 2 ? Convert.ToBoolean(pair[2]) : true;

            // The filter compares REPORTDATE with text in yyyy/MM/dd form plus " 0:00:00", so for
            // 2020 it reads REPORTDATE ='2020/12/31 0:00:00'. The / in a .NET custom format is the
            // current culture's date separator. ds.Tables[table] must exist, or this line hits a
            // null table.
            DataRow[] rows = ds.Tables[table].Select(String.Format("REPORTDATE ='{0}'",
                            new DateTime(year, 12, 31).ToString("yyyy/MM/dd") + " 0:00:00"));
            // Only the first matching row is read. When no row matches, the 0.0 default is
            // returned.
            if (rows.Length > 0)
            {
                var value = rows[0][column];
                // With the flag set, the cell gets text that Excel reads as a formula dividing by
                // unit: a stored 1234.5 becomes "=1234.5/unit" and DBNull becomes "=0/unit".
                // Without the flag, DBNull maps to 0.0 and any other value to a double.
                if (appendUnit)
                {
                    result = Convert.IsDBNull(value) ? "=0/unit" : string.Format("={0}/unit", Convert.ToDouble(value));
                }
                else
                {
                    result = Convert.IsDBNull(value) ? 0.0D : Convert.ToDouble(value);
                }
            }
            return result;
        }

        /// <summary>
        /// Same lookup as the yearly overload, but for an exact report date; the quarterly and
        /// DuPont queries use it. A date of 2021-06-30 gives the filter REPORTDATE ='2021/06/30
        /// 0:00:00'.
        /// </summary>
        private object GetItemData(System.Data.DataSet ds, DateTime date, string subject)
        {
            object result = 0.0D;

            if (subject == "") return "";

            string[] pair = subject.Split('|');

            string table = pair[0];

            string column = pair.Length > 1 ? pair[1] : "";

            if (column == "") return null;

            bool appendUnit = pair.Length > 2 ? Convert.ToBoolean(pair[2]) : true;


            string str = String.Format("REPORTDATE ='{0}'", date.ToString("yyyy/MM/dd") + " 0:00:00");
            DataRow[] rows = ds.Tables[table].Select(str);

            if (rows.Length > 0)
            {
                var value = rows[0][column];
                if (appendUnit)
                {
                    result = Convert.IsDBNull(value) ? "=0/unit" : string.Format("={0}/unit", Convert.ToDouble(value));
                }
                else
                {
                    result = Convert.IsDBNull(value) ? 0.0D : Convert.ToDouble(value);
                }
            }
            return result;
        }

        /// <summary>
        /// Series lookup: sorts the whole table by DAT_DATADATE descending and returns the newest
        /// 80 values of column, newest first. The table must hold at least 80 rows, or rows[i]
        /// throws IndexOutOfRangeException.
        /// </summary>
        private object[] GetItemData(System.Data.DataSet ds, string subject)
        {
            // For an empty or column-less subject this overload returns null, not an empty array.
            if (subject == "") return null;

            string[] pair = subject.Split('|');

            string table = pair[0];

            string column = pair.Length > 1 ? pair[1] : "";

            if (column == "") return null;

            bool appendUnit = pair.Length > 2 ? Convert.ToBoolean(pair[2]) : true;

            DataRow[] rows = ds.Tables[table].Select("1=1", "DAT_DATADATE DESC");
            int length = 80;
            object[] result = new object[length];
            for (int i = 0; i < length; i++)
            {
                var value = rows[i][column];
                // A DateTime cell becomes "yyyy-MM" text such as "2021-03". These strings serve as
                // the period keys that the three-argument GetItemData matches against.
                if (value is DateTime)
                {
                    result[i] = ((DateTime)value).ToString("yyyy-MM");
                }
                else if (appendUnit)
                {

                    result[i] = Convert.IsDBNull(value) ? "=0/unit" : string.Format("={0}/unit", Convert.ToDouble(value));
                }
                else
                {
                    result[i] = Convert.IsDBNull(value) ? 0.0D : Convert.ToDouble(value);
                }
            }
            return result;
        }

        /// <summary>
        /// Builds the key series that the CPI queries put in their first column, always returning
        /// exactly 80 entries. With a MACROID=value column part, rows are filtered to that id,
        /// sorted descending by the column named in part five, and read from the column named in
        /// part four. Otherwise the distinct values of part four's column are sorted descending and
        /// read through part two's name, which must match part four because the distinct table
        /// holds only that column.
        /// </summary>
        private object[] GetItemDataMICROID(System.Data.DataSet ds, string subject)
        {
            if (subject == "") return null;

            string[] pair = subject.Split('|');

            string table = pair[0];

            string column = pair.Length > 1 ? pair[1] : "";

            if (column == "") return null;

            bool appendUnit = pair.Length > 2 ? Convert.ToBoolean(pair[2]) : true;

            // Reading pair[3] here means every subject passed in needs at least four parts,
            // whichever branch it takes.
            string columnName = pair[3];

            object[] result = null;
            if (column.StartsWith("MACROID"))
            {
                string columnOrder = pair[4];
                // Splits "MACROID=X" at '=' into the filter "MACROID ='X'". Anything after a
                // second '=' is dropped.
                string str = string.Format(column.Split('=')[0] + " ='{0}'", column.Split('=')[1]);
                DataRow[] rows = ds.Tables[table].Select(str, columnOrder + " DESC");
                int length = 80;
                result = new object[length];
                for (int i = 0; i < length; i++)
                {
                    var value = rows[i][columnName];
                    if (value is DateTime)
                    {
                        result[i] = ((DateTime)value).ToString("yyyy-MM");
                    }
                    else if (appendUnit)
                    {

                        result[i] = Convert.IsDBNull(value) ? "=0/unit" : string.Format("={0}/unit", Convert.ToDouble(value));
                    }
                    else
                    {
                        result[i] = Convert.IsDBNull(value) ? 0.0D : Convert.ToDouble(value);
                    }
                }
            }
            else
            {
                string columnOrder = pair[3];
                DataView view = new DataView(ds.Tables[table]);
                // ToTable(true, …) keeps one row per distinct value of columnOrder, and the new
                // table holds only that column.
                DataTable newTable = view.ToTable(true, new string[] { columnOrder });
                DataRow[] rows = newTable.Select("1=1", columnOrder + " DESC");
                int length = 80;
                result = new object[length];
                for (int i = 0; i < length; i++)
                {
                    var value = rows[i][column];
                    if (value is DateTime)
                    {
                        result[i] = ((DateTime)value).ToString("yyyy-MM");
                    }
                    else if (appendUnit)
                    {

                        result[i] = Convert.IsDBNull(value) ? "=0/unit" : string.Format("={0}/unit", Convert.ToDouble(value));
                    }
                    else
                    {
                        result[i] = Convert.IsDBNull(value) ? 0.0D : Convert.ToDouble(value);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Period lookup for one cell. It scans the rows and returns the double in the column named
        /// by part four, taken from the row whose period column (part five) reads as key. The
        /// period text is "yyyy-MM" for a DateTime and the first seven characters for a string, so
        /// both "2021-03-31" and a DateTime in March 2021 match "2021-03". If several rows match,
        /// the last one scanned wins; if none does, the result is 0.0.
        /// </summary>
        private object GetItemData(System.Data.DataSet ds, string subject, string key)
        {
            object result = 0.0D;

            if (subject == "") return null;

            string[] pair = subject.Split('|');

            string table = pair[0];

            string column = pair.Length > 1 ? pair[1] : "";

            if (column == "") return null;

            bool appendUnit = pair.Length > 2 ? Convert.ToBoolean(pair[2]) : true;

            if (column.StartsWith("MACROID"))
            {
                string columnOrder = pair[4];
                string columnName = key;
                string str = string.Format(column.Split('=')[0] + " ='{0}'", column.Split('=')[1]);
                DataRow[] rows = ds.Tables[table].Select(str);
                foreach (DataRow row in rows)
                {
                    string timeResult = "";
                    if (row[columnOrder] is DateTime)
                    {
                        timeResult = ((DateTime)row[columnOrder]).ToString("yyyy-MM");
                    }
                    else
                    {
                        // Any value in the period column that is neither DateTime nor string
                        // (DBNull, for instance) makes this cast throw. A string shorter than
                        // seven characters makes Substring throw.
                        timeResult = ((string)row[columnOrder]).Substring(0, 7);
                    }
                    if (timeResult == columnName)
                    {
                        result = Convert.IsDBNull(row[pair[3]]) ? 0.0D : Convert.ToDouble(row[pair[3]]);
                    }
                }
            }
            else
            {
                string columnOrder = pair[4];
                string columnName = key;
                // Select() with no filter returns every row in table order.
                DataRow[] rows = ds.Tables[table].Select();
                foreach (DataRow row in rows)
                {
                    string timeResult = "";
                    if (row[columnOrder] is DateTime)
                    {
                        timeResult = ((DateTime)row[columnOrder]).ToString("yyyy-MM");
                    }
                    else
                    {
                        timeResult = ((string)row[columnOrder]).Substring(0, 7);
                    }
                    if (timeResult == columnName)
                    {
                        result = Convert.IsDBNull(row[pair[3]]) ? 0.0D : Convert.ToDouble(row[pair[3]]);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// 数据下载，财务指标，年度
        /// </summary>
        /// <param name="subjects">创建公式的主体库</param>
        /// <param name="beginYear">开始年份</param>
        /// <param name="endYear">结束年份</param>
        /// <param name="combineType">合并方式</param>
        /// <returns></returns>
        public object DataQueryAnnual(object subjects, int beginYear, int endYear, string combineType, string stockCode)
        {
            // The DataSet is cached under both years, combineType, stockCode and the suffix
            // _Annual, so a repeat call with the same arguments skips FinatialReportDao. The
            // result has one column per year: 2018 to 2020 gives three columns, for 31 Dec 2018,
            // 2019 and 2020.
            string key = string.Format("{0}_{1}_{2}_{3}_Annual", beginYear, endYear, combineType, stockCode);
            var ds = DomainCache.GetData<DataSet>(key);
            if (ds == null)
            {
                ds = FinatialReportDao.GetFinatialReportData(combineType, beginYear, endYear, stockCode);
                DomainCache.SetData(key, ds, 3000);
            }

            // subjects must arrive as a 2D object array, which is the form an Excel range value
            // takes; any other input returns null.
            var array = subjects as object[,];
            if (array == null) return null;

            // The number of result rows is array.Length, the total element count of the 2D array.
            // Row i takes its subject text from array[i + 1, 1], and a null element becomes an
            // empty subject.
            var result = new object[array.Length, endYear - beginYear + 1];
            for (int i = 0; i < array.Length; i++)
            {
                for (int j = 0; j < endYear - beginYear + 1; j++)
                {
                    result[i, j] = GetItemData(ds, j + beginYear, array[i + 1, 1] == null ? "" : array[i + 1, 1].ToString());
                }
            }

            return result;
        }


        /// <summary>
        /// 数据下载，财务指标，季度
        /// </summary>
        /// <param name="subjects">创建公式的主体库</param>
        /// <param name="beginYear">开始年份</param>
        /// <param name="endYear">结束年份</param>
        /// <param name="combineType">合并方式</param>
        /// <returns></returns>
        public object DataQueryQuarterly(object subjects, int beginYear, int endYear, string combineType, string stockCode)
        {
            // The key suffix _Quartely keeps these cache entries apart from the annual ones built
            // from the same arguments. The DAO call returns single-season data.
            string key = string.Format("{0}_{1}_{2}_{3}_Quartely", beginYear, endYear, combineType, stockCode);
            var ds = DomainCache.GetData<DataSet>(key);
            if (ds == null)
            {
                ds = FinatialReportDao.GetFinatialReportSingleSeasonData(combineType, beginYear, endYear, stockCode);
                DomainCache.SetData(key, ds, 3000);
            }
            var array = subjects as object[,];
            if (array == null) return null;

            // Each year gets four columns. Column j reads year beginYear + j / 4 and the quarter
            // end given by j % 4: 0 is 31 Mar, 1 is 30 Jun, 2 is 30 Sep and 3 is 31 Dec. With
            // beginYear 2020, j = 5 means 30 Jun 2021.
            var result = new object[array.Length, 4 * (endYear - beginYear + 1)];
            for (int i = 0; i < array.Length; i++)
            {
                for (int j = 0; j < 4 * (endYear - beginYear + 1); j++)
                {
                    switch (j % 4)
                    {
                        case 0:
                            result[i, j] = GetItemData(ds, new DateTime((int)j / 4 + beginYear, 3, 31), array[i + 1, 1] == null ? "" : array[i + 1, 1].ToString());
                            break;
                        case 1:
                            result[i, j] = GetItemData(ds, new DateTime((int)j / 4 + beginYear, 6, 30), array[i + 1, 1] == null ? "" : array[i + 1, 1].ToString());
                            break;
                        case 2:
                            result[i, j] = GetItemData(ds, new DateTime((int)j / 4 + beginYear, 9, 30), array[i + 1, 1] == null ? "" : array[i + 1, 1].ToString());
                            break;
                        case 3:
                            result[i, j] = GetItemData(ds, new DateTime((int)j / 4 + beginYear, 12, 31), array[i + 1, 1] == null ? "" : array[i + 1, 1].ToString());
                            break;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// 杜邦分析
        /// </summary>
        /// <param name="subjects"></param>
        /// <param name="beginYear"></param>
        /// <param name="endYear"></param>
        /// <param name="stockCode"></param>
        /// <returns></returns>
        public object DataQueryDuPont(object subjects, int beginYear, int endYear, string stockCode)
        {
            // Same quarter-end layout as DataQueryQuarterly, but over its own DataSet, and the
            // cache key has no combineType.
            string key = string.Format("{0}_{1}_{2}_DuPont", beginYear, endYear, stockCode);
            DataSet ds = DomainCache.GetData<DataSet>(key);
            if (ds == null)
            {
                ds = FinatialReportDao.GetDuPontData(beginYear, endYear, stockCode);
                DomainCache.SetData(key, ds, 3000);
            }
            var array = subjects as object[,];
            if (array == null) return null;
            // The number of rows here is array.Length / 2 - 1. A subjects array of 12 elements
            // gives 5 rows, which read their subject text from array[1, 1] to array[5, 1].
            var result = new object[array.Length / 2 - 1, 4 * (endYear - beginYear + 1)];
            for (int i = 0; i < array.Length / 2 - 1; i++)
            {
                for (int j = 0; j < 4 * (endYear - beginYear + 1); j++)
                {
                    switch (j % 4)
                    {
                        case 0:
                            result[i, j] = GetItemData(ds, new DateTime((int)j / 4 + beginYear, 3, 31), array[i + 1, 1] == null ? "" : array[i + 1, 1].ToString());
                            break;
                        case 1:
                            result[i, j] = GetItemData(ds, new DateTime((int)j / 4 + beginYear, 6, 30), array[i + 1, 1] == null ? "" : array[i + 1, 1].ToString());
                            break;
                        case 2:
                            result[i, j] = GetItemData(ds, new DateTime((int)j / 4 + beginYear, 9, 30), array[i + 1, 1] == null ? "" : array[i + 1, 1].ToString());
                            break;
                        case 3:
                            result[i, j] = GetItemData(ds, new DateTime((int)j / 4 + beginYear, 12, 31), array[i + 1, 1] == null ? "" : array[i + 1, 1].ToString());
                            break;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// 数据下载，GDP(支出法 工业增加值 季度比上年同期)
        /// </summary>
        /// <param name="subjects">创建公式的主体库</param>
        /// <returns></returns>
        public object DataQueryGDPTMI(object subjects)
        {
            // The cache key is the fixed text GDPTMI, so every caller shares one DataSet whatever
            // the subjects are.
            string key = string.Format("{0}", "GDPTMI");
            var ds = DomainCache.GetData<DataSet>(key);
            if (ds == null)
            {
                ds = FinatialReportDao.GetGDPTMI();
                DomainCache.SetData(key, ds, 3000);
            }

            var array = subjects as object[,];
            if (array == null) return null;
            object[,] result = null;
            // For a two-column subjects array, array.Length / 2 is the row count; 10 elements give
            // 5 subjects. Each subject's 80-value series, newest first, becomes one result column,
            // so the block is 80 rows by the number of subjects.
            for (int i = 0; i < array.Length / 2; i++)
            {
                var itemresults = GetItemData(ds, array[i, 0] == null ? "" : array[i, 0].ToString());
                if (result == null)
                {
                    // The first series fixes the row count, so every later series must be at least
                    // that long. The series overload always returns 80 entries.
                    result = new object[itemresults.Length, array.Length / 2];
                }
                for (int j = 0; j < itemresults.Length; j++)
                {
                    result[j, i] = itemresults[j];
                }
            }

            return result;
        }

        /// <summary>
        /// 数据下载，GDP(支出法 累计投资情况)
        /// </summary>
        /// <param name="subjects">创建公式的主体库</param>
        /// <returns></returns>
        public object DataQueryGDPFI(object subjects)
        {
            // GDPFI is fetched with an empty-string argument and cached under a fixed key.
            string key = string.Format("{0}", "GDPFI");
            var ds = DomainCache.GetData<DataSet>(key);
            if (ds == null)
            {
                ds = FinatialReportDao.GetGDPFI("");
                DomainCache.SetData(key, ds, 3000);
            }
            var array = subjects as object[,];
            if (array == null) return null;


            // Fills the block in two passes. Pass one writes the 80-entry series of each MAC_SDCY
            // subject, and a MAC_SDCY subject with exactly four parts becomes keyColumn. Pass two
            // casts keyColumn's entries to string and uses them as period keys to look up each
            // MAC_CAIZHENGSHOUZHI subject row by row. Pass two needs such a column, because
            // without one keyColumn stays -1.
            int boundary = 0;
            int maxlength = array.Length / 2;
            object[,] result = null;
            int keyColumn = -1;
            for (int i = 0; i < maxlength; i++)
            {
                // Only the table part, before the first '|', decides which pass handles a subject;
                // subjects of any other table stay null.
                string temptable = (string)array[i, 0];
                string[] pairtable = temptable.Split('|');
                if (pairtable[0] == "MAC_SDCY")
                {
                    if (pairtable.Length == 4)
                    {
                        keyColumn = i;
                    }
                    var itemresults = GetItemData(ds, array[i, 0] == null ? "" : array[i, 0].ToString());
                    if (boundary == 0)
                    {
                        boundary = itemresults.Length;
                    }
                    if (result == null)
                    {
                        result = new object[boundary, maxlength];
                    }
                    for (int j = 0; j < boundary; j++)
                    {
                        result[j, i] = itemresults[j];
                    }
                }
            }
            // When no MAC_SDCY subject was found, boundary stays 0 and result stays null, and the
            // method returns null.
            if (boundary > 0 && result != null)
            {
                for (int i = 0; i < maxlength; i++)
                {
                    string temptable = (string)array[i, 0];
                    string[] pairtable = temptable.Split('|');
                    if (pairtable[0] == "MAC_CAIZHENGSHOUZHI")
                    {
                        for (int j = 0; j < boundary; j++)
                        {
                            // For row j the key is the period text already written in keyColumn,
                            // such as "2021-03", so each looked-up cell lines up with that row's
                            // date.
                            result[j, i] = GetItemData(ds, (string)array[i, 0], (string)result[j, keyColumn]);
                        }
                    }
                }
            }


            return result;
        }

        /// <summary>
        /// 数据下载，GDP(支出法 季度环比)
        /// </summary>
        /// <param name="subjects">创建公式的主体库</param>
        /// <returns></returns>
        public object DataQueryGDPHB(object subjects)
        {
            // Built the same way as DataQueryGDPTMI, only from its own DataSet and cache key.
            string key = string.Format("{0}", "GDPHB");
            var ds = DomainCache.GetData<DataSet>(key);
            if (ds == null)
            {
                ds = FinatialReportDao.GetGDPHB();
                DomainCache.SetData(key, ds, 3000);
            }

            var array = subjects as object[,];
            if (array == null) return null;
            object[,] result = null;
            for (int i = 0; i < array.Length / 2; i++)
            {
                var itemresults = GetItemData(ds, array[i, 0] == null ? "" : array[i, 0].ToString());
                if (result == null)
                {
                    result = new object[itemresults.Length, array.Length / 2];
                }
                for (int j = 0; j < itemresults.Length; j++)
                {
                    result[j, i] = itemresults[j];
                }
            }

            return result;
        }

        /// <summary>
        /// 数据下载，CPI,PPI
        /// </summary>
        /// <param name="subjects">创建公式的主体库</param>
        /// <returns></returns>
        public object DataQueryCPIPPI(object subjects)
        {
            // CPI/PPI block. The first subject yields the period keys through GetItemDataMICROID,
            // and every later subject is looked up key by key with the three-argument GetItemData.
            string key = string.Format("{0}", "CPIPPI");
            var ds = DomainCache.GetData<DataSet>(key);
            if (ds == null)
            {
                ds = FinatialReportDao.GetCPIPPI();
                DomainCache.SetData(key, ds, 3000);
            }
            var array = subjects as object[,];
            if (array == null) return null;
            object[,] result = null;
            // Column 0 receives the keys after the loop. The loop is what allocates result, so at
            // least two subject rows must be passed.
            var itemresults = GetItemDataMICROID(ds, array[0, 0] == null ? "" : array[0, 0].ToString());
            for (int i = 1; i < array.Length / 2; i++)
            {
                if (result == null)
                {
                    result = new object[itemresults.Length, array.Length / 2];
                }
                for (int j = 0; j < itemresults.Length; j++)
                {
                    // itemresults[j].ToString() turns each key into the period text that
                    // GetItemData compares against.
                    result[j, i] = GetItemData(ds, array[i, 0] == null ? "" : array[i, 0].ToString(), itemresults[j].ToString());
                }
            }
            for (int i = 0; i < itemresults.Length; i++)
            {
                result[i, 0] = itemresults[i];
            }

            return result;
        }

        /// <summary>
        /// 数据下载，CPI,PPI,工业品出厂价格与其他价格指标的关系
        /// </summary>
        /// <param name="tableNames">输入参数，命令序列（查询参数的）</param>
        /// <returns></returns>
        public object DataQueryCPIPPIRELATION(object tableNames)
        {
            // Analyseparameter turns the argument into codes, and their flattened form names the
            // cache entry. The same codes in a different order therefore make a separate entry.
            var args = Analyseparameter(tableNames);
            bool isMACRO = false; // MACRO 和 EMM 的日期格式不一样，当日期列为月份时需要对列类型进行特殊处理
            string key = string.Format("CPIPPIXGX_{0}", args.Flatten());
            // Only this exact code list, in exactly this order, switches the Date output to the
            // month form.
            if (key.Equals("CPIPPIXGX_EMM00072301,EMM00072302,EMM00072303,EMM00073348,EMM00073355,EMM00073351")) isMACRO = true;
            var dataSet = DomainCache.GetData<DataSet>(key);
            if (dataSet == null)
            {
                dataSet = FinatialReportDao.GetCPIPPIRelation(args);
                DomainCache.SetData(key, dataSet, 3000);
            }

            // When GetCPIPPIRelation returns several tables, they are joined on the Date column
            // into one table before copying.
            var dataTable = CombineDataTableWithKeyField(dataSet, "Date");

            var result = new object[dataTable.Rows.Count, dataTable.Columns.Count];
            for (int i = 0; i < dataTable.Rows.Count; i++)
            {
                for (int j = 0; j < dataTable.Columns.Count; j++)
                {
                    if (dataTable.Columns[j].ColumnName == "Date")
                    {
                        DateTime dateTime = new DateTime();
                        // Date cells that parse become text. 2021-03-31 gives '202103 when isMACRO
                        // is set, and the apostrophe makes Excel keep it as text; otherwise it
                        // gives 20210331. Values that do not parse are copied unchanged.
                        if (DateTime.TryParse(dataTable.Rows[i][j].ToString(), out dateTime))
                        {
                            if (isMACRO)
                            {
                                result[i, j] = string.Format("'{0}", dateTime.ToString("yyyyMM"));
                            }
                            else
                            {
                                result[i, j] = string.Format("{0}", dateTime.ToString("yyyyMMdd"));
                            }
                        }
                        else
                            result[i, j] = dataTable.Rows[i][j];

                    }
                    else
                    {
                        result[i, j] = dataTable.Rows[i][j];
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// 数据下载，CPI,PPI,工业品出厂价格与其他价格指标的关系
        /// </summary>
        /// <returns></returns>
        public object DataQueryCPIPPIRELATION()
        {
            // The parameterless form uses a fixed cache key and the DAO's default query. Date
            // cells that parse always get the apostrophe-prefixed yyyyMM form.
            string key = string.Format("CPIPPIXGX");
            var dataSet = DomainCache.GetData<DataSet>(key);
            if (dataSet == null)
            {
                dataSet = FinatialReportDao.GetCPIPPIRelation();
                DomainCache.SetData(key, dataSet, 3000);
            }
            var dataTable = CombineDataTableWithKeyField(dataSet, "Date");
            var result = new object[dataTable.Rows.Count, dataTable.Columns.Count];
            for (int i = 0; i < dataTable.Rows.Count; i++)
            {
                for (int j = 0; j < dataTable.Columns.Count; j++)
                {
                    if (dataTable.Columns[j].ColumnName == "Date")
                    {
                        DateTime dateTime = new DateTime();
                        if (DateTime.TryParse(dataTable.Rows[i][j].ToString(), out dateTime))
                            result[i, j] = string.Format("'{0}", dateTime.ToString("yyyyMM"));
                        else
                            result[i, j] = dataTable.Rows[i][j];

                    }
                    else
                    {
                        result[i, j] = dataTable.Rows[i][j];
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// 解析参数 格式为 arg+param1+param2+....
        /// </summary>
        /// <param name="arg"></param>
        /// <returns></returns>
        private IEnumerable<string> Analyseparameter(object arg)
        {
            // An object[] argument gives one string per element through ToString; any other value
            // gives a single-element array. A null element, or a null argument, throws
            // NullReferenceException.
            var pair = arg as object[];
            if (pair != null)
            {
                var temp = new string[pair.Length];
                for (int i = 0; i < pair.Length; i++)
                    temp[i] = pair[i].ToString();
                return temp;
            }
            else
                return new string[] { arg.ToString() };
        }

        /// <summary>
        /// 以键值聚合Dataset中的Table  多表取Union
        /// </summary>
        /// <param name="allTables">表的集合</param>
        /// <param name="keyFiled">键值</param>
        /// <returns></returns>
        private DataTable CombineDataTableWithKeyField(DataSet allTables, string keyFiled)
        {
            // Joins the DataSet's tables on keyFiled. With several tables the result has keyFiled
            // as its first column, typed string, followed by every other column of every table
            // renamed with a running suffix: tables (Date, A, B) and (Date, A) give Date, A0, B1,
            // A2. A single table is returned unchanged, and an empty DataSet makes Tables[0]
            // throw.
            DataTable tableResult = new DataTable();
            Dictionary<string, DataRow> dicKeyDataRow = new Dictionary<string, DataRow>();
            if (allTables.Tables.Count > 1)
            {
                bool isfind = false;
                //添加时间索引列
                tableResult.Columns.Add(keyFiled, typeof(string));
                // 添加数据列
                List<string> ColumnNameIndex = new List<string>();
                // k keeps counting across tables, so the suffixes stay unique even when two tables
                // share a column name.
                int k = 0;
                foreach (DataTable table in allTables.Tables)
                {
                    foreach (DataColumn column in table.Columns)
                    {
                        if (column.ColumnName != keyFiled)
                        {
                            tableResult.Columns.Add(column.ColumnName + k, column.DataType);
                            // The source column is renamed too, so its name equals the result
                            // column's; the second pass relies on this when it maps values by
                            // name. This changes the tables inside allTables.
                            column.ColumnName = column.ColumnName + k;
                            k++;
                        }
                    }
                    // 获取time我键值的数据结构
                    if (!isfind)
                    {
                        // Result rows come only from the first table, and the key is read from its
                        // column 0, so keyFiled must be that table's first column. Keys found only
                        // in later tables get no row.
                        for (int j = 0; j < table.Rows.Count; j++)
                        {
                            DataRow row = tableResult.NewRow();
                            row[0] = table.Rows[j][0];
                            tableResult.Rows.Add(row);
                        }
                        isfind = true;
                    }
                }
                foreach (DataColumn dc in tableResult.Columns)
                {
                    ColumnNameIndex.Add(dc.ColumnName);
                }
                //获取行引用
                foreach (DataRow dr in tableResult.Rows)
                {
                    var dataKey = dr[keyFiled].ToString();
                    // For a duplicate key the first row is kept in the map. Later result rows with
                    // the same key stay empty apart from the key.
                    if (!dicKeyDataRow.ContainsKey(dataKey))
                    {
                        dicKeyDataRow[dataKey] = dr;
                    }
                }
                // 根据行引用 ，重新计算结果
                foreach (DataTable table in allTables.Tables)
                {
                    // The second pass copies every non-key value into the row for its key.
                    // ColumnNameIndex gives the target position, because the source names now
                    // match the result's.
                    foreach (DataRow dr in table.Rows)
                    {
                        var dataKey = dr[keyFiled].ToString();
                        if (dicKeyDataRow.ContainsKey(dataKey))
                        {
                            foreach (DataColumn dc in table.Columns)
                            {
                                if (!dc.ColumnName.Equals(keyFiled))
                                {
                                    // IndexOf is a linear search over the column names, done once
                                    // for every value copied.
                                    int dataIndex = ColumnNameIndex.IndexOf(dc.ColumnName);
                                    dicKeyDataRow[dataKey][dataIndex] = dr[dc.ColumnName];
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                tableResult = allTables.Tables[0];
            }
            return tableResult;

        }


        /// <summary>
        /// 数据下载，CPI,PPI
        /// </summary>
        /// <param name="subjects">创建公式的主体库</param>
        /// <returns></returns>
        public object DataQueryCPIDWMY(object subjects)
        {
            // Same shape as DataQueryCPIPPI, but over the CPIDWMY DataSet: keys from the first
            // subject go in column 0, and the other subjects get per-key values.
            string key = string.Format("{0}", "CPIDWMY");
            var ds = DomainCache.GetData<DataSet>(key);
            if (ds == null)
            {
                ds = FinatialReportDao.GetCPIDWMY();
                DomainCache.SetData(key, ds, 3000);
            }

            var array = subjects as object[,];
            if (array == null) return null;
            object[,] result = null;
            var itemresults = GetItemDataMICROID(ds, array[0, 0] == null ? "" : array[0, 0].ToString());
            for (int i = 1; i < array.Length / 2; i++)
            {
                if (result == null)
                {
                    result = new object[itemresults.Length, array.Length / 2];
                }
                for (int j = 0; j < itemresults.Length; j++)
                {
                    result[j, i] = GetItemData(ds, array[i, 0] == null ? "" : array[i, 0].ToString(), itemresults[j].ToString());
                }
            }
            for (int i = 0; i < itemresults.Length; i++)
            {
                result[i, 0] = itemresults[i];
            }

            return result;
        }


        /// <summary>
        /// 数据下载，存货与营业周期趋势对比
        /// </summary>
        /// <param name="subjects">创建公式的主体库</param>
        /// <returns></returns>
        public object DataQueryGDZCYZCQXD(object subjects)
        {
            // Same shape as DataQueryGDPTMI: one 80-entry series column per subject.
            string key = string.Format("{0}", "GDZCYZCQXD");
            var ds = DomainCache.GetData<DataSet>(key);
            if (ds == null)
            {
                ds = FinatialReportDao.GetGDZCYZCQXD();
                DomainCache.SetData(key, ds, 3000);
            }

            var array = subjects as object[,];
            if (array == null) return null;
            object[,] result = null;
            for (int i = 0; i < array.Length / 2; i++)
            {
                var itemresults = GetItemData(ds, array[i, 0] == null ? "" : array[i, 0].ToString());
                if (result == null)
                {
                    result = new object[itemresults.Length, array.Length / 2];
                }
                for (int j = 0; j < itemresults.Length; j++)
                {
                    result[j, i] = itemresults[j];
                }
            }
            return result;
        }

        /// <summary>
        ///  CPI PPI与固定投资之间的钩稽关系
        /// </summary>
        /// <param name="subjects"></param>
        /// <returns></returns>
        public object DataQueryCPIPPIGDZC(object subjects)
        {
            // Works like DataQueryGDPFI, except that pass two looks up MAC_GDPGDZC subjects by
            // period key. It also refills every other subject, MAC_SDCY included, with its plain
            // series.
            string key = string.Format("{0}", "CPIPPIGDZC");
            var ds = DomainCache.GetData<DataSet>(key);
            if (ds == null)
            {
                ds = FinatialReportDao.GetCPIPPIGDZCTZ();
                DomainCache.SetData(key, ds, 3000);
            }
            var array = subjects as object[,];
            if (array == null) return null;



            int boundary = 0;
            int maxlength = array.Length / 2;
            object[,] result = null;
            int keyColumn = -1;
            for (int i = 0; i < maxlength; i++)
            {
                string temptable = (string)array[i, 0];
                string[] pairtable = temptable.Split('|');
                if (pairtable[0] == "MAC_SDCY")
                {
                    if (pairtable.Length == 4)
                    {
                        keyColumn = i;
                    }
                    var itemresults = GetItemData(ds, array[i, 0] == null ? "" : array[i, 0].ToString());
                    if (boundary == 0)
                    {
                        boundary = itemresults.Length;
                    }
                    if (result == null)
                    {
                        result = new object[boundary, maxlength];
                    }
                    for (int j = 0; j < boundary; j++)
                    {
                        result[j, i] = itemresults[j];
                    }
                }
            }
            if (boundary > 0 && result != null)
            {
                for (int i = 0; i < maxlength; i++)
                {
                    string temptable = (string)array[i, 0];
                    string[] pairtable = temptable.Split('|');
                    if (pairtable[0] == "MAC_GDPGDZC")
                    {
                        for (int j = 0; j < boundary; j++)
                        {
                            result[j, i] = GetItemData(ds, (string)array[i, 0], (string)result[j, keyColumn]);
                        }
                    }
                    else
                    {
                        var itemresults = GetItemData(ds, array[i, 0] == null ? "" : array[i, 0].ToString());
                        for (int j = 0; j < itemresults.Length; j++)
                        {
                            result[j, i] = itemresults[j];
                        }
                    }
                }
            }


            return result;
        }

        /// <summary>
        /// 申万行业分类自定义函数
        /// </summary>
        /// <returns></returns>
        public object DataQuerySW(string companyName, int level, DateTime date, DateTime hisDate, out string industryName)
        {
            int year = 3; //预测年份

            //获取行业名称、申万代码、行业标识代码
            List<string> info = FinatialReportDao.GetIndustryNameCodebySW(companyName);

            // info must hold at least level + 3 entries. Its first three entries, both dates and
            // level make up the cache key, and info[level + 2] goes out as industryName; with
            // level 1 that is info[3].
            string key = string.Format("{0}_{1}_{2}_{3}_{4}_{5}", info[0], info[1], info[2], date.Date.ToString(), level, hisDate.Date.ToString());
            industryName = info[level + 2];

            var cacheData = DomainCache.GetData<DataSet>(key);
            if (cacheData == null)
            {
                cacheData = FinatialReportDao.GetDataStockMarket(info, level, date, hisDate, year);
                DomainCache.SetData(key, cacheData, 3000);
            }

            DataTable dtHQ = null, dtLS = null, dtZQ = null, dtYC = null;

            // A cached DataSet with no tables returns null.
            if (cacheData.Tables.Count == 0)
            {
                return null;
            }

            //计算衍生指标：股价（最高、最低、最新）、预测EPS,EPS,流通市值,PE(LTM、0-2)、PS(LTM、0-2)、PB(LAST、0-2)、归属母公司股东权益、EV,ROE(0-2)

            //①从计算后的数据集datatable中，获取行情数据、历史数据、证券数据、预测数据等dt
            dtHQ = cacheData.Tables[string.Format("HANGQING_LEVEL{0}", level.ToString())];
            // The historical and securities tables are named with hisDate as yyyy-MM-dd. A missing
            // name gives a null table, which GetDataRowBySecuCode cannot search.
            dtLS = cacheData.Tables[string.Format("SPE_ZQXXLSSJBGQ_{0}", hisDate.ToString("yyyy-MM-dd"))];
            dtZQ = cacheData.Tables[string.Format("SPE_ZHENGQUANLISHI_{0}", hisDate.ToString("yyyy-MM-dd"))];

            // This must run before any GetDataRowBySecuCode call, because Rows.Find needs the
            // SECUCODE primary key set here. The quote table is skipped, since it is read by
            // index.
            SetPrimaryKeyForTables(cacheData);

            // Column layout with year = 3, 38 columns in all. 0–5 hold code, name, latest/high/low
            // price and market value. Then come 6 net profit LTM with 7–9 its forecasts, 10
            // revenue LTM with 11–13, 14 EPS LTM with 15–17, 18 PE LTM with 19–21, 22 PS LTM with
            // 23–25, and 26 PB with 27–29. Last are 30 equity, 31–33 EV forecasts, and 34 ROE LTM
            // with 35–37 its forecasts.
            object[,] result = new object[dtHQ.Rows.Count, 20 + year * 6];

            for (int i = 0; i < dtHQ.Rows.Count; i++)
            {
                // The leading quote keeps Excel from reading the code as a number; the raw code,
                // without it, is the Find key.
                result[i, 0] = string.Format("'{0}", dtHQ.Rows[i]["SECUCODE"]);   //公司代码
                string secuCode = dtHQ.Rows[i]["SECUCODE"].ToString();
                result[i, 1] = dtHQ.Rows[i]["SNAME"];                            //公司名称
                result[i, 2] = dtHQ.Rows[i]["NEW"];                               //股价：最新
                result[i, 3] = dtHQ.Rows[i]["FTWPMAX"];                           //股价：最高
                result[i, 4] = dtHQ.Rows[i]["FTWPMIN"];                           //股价：最低
                result[i, 5] = dtHQ.Rows[i]["ZSZ"];                               //流通市值


                DataRow drTZ = GetDataRowBySecuCode(dtLS, secuCode);
                // A stock missing from the historical table gets an empty string in these cells,
                // not null or zero.
                result[i, 6] = drTZ != null ? drTZ["NETPROFIT"] : "";          //归属母公司股东的净利润：LTM
                // Revenue LTM is written as text through ToString, while the neighbouring cells
                // keep the raw field value.
                result[i, 7 + year] = drTZ != null ? drTZ["OPERATEREVE"].ToString() : ""; //总收入：LTM
                result[i, 8 + year * 2] = drTZ != null ? drTZ["BASICEPS"] : "";            //EPS：LTM
                result[i, 19 + year * 5] = drTZ != null ? drTZ["ROE"] : "";                //ROE：LTM


                DataRow drZQ = GetDataRowBySecuCode(dtZQ, secuCode);

                result[i, 9 + year * 3] = drZQ != null ? drZQ["PE"] : "";           //PE：LTM
                result[i, 13 + year * 3] = drZQ != null ? drZQ["PS"] : "";           //PS：LTM
                result[i, 17 + year * 3] = drZQ != null ? drZQ["PB"] : "";           //PB：LAST
                result[i, 18 + year * 4] = drZQ != null ? drZQ["QYBS"] : "";           //归属母公司股东权益


                for (int j = 0; j < year; j++)
                {
                    // Forecast tables are named YUCE_ plus hisDate.Year + j + 1. With hisDate in
                    // 2023 these are YUCE_2024, YUCE_2025 and YUCE_2026.
                    dtYC = cacheData.Tables[string.Format("YUCE_{0}", (hisDate.Year + j + 1).ToString())];
                    DataRow drYC = GetDataRowBySecuCode(dtYC, secuCode);
                    result[i, 7 + j] = drYC != null ? drYC["DEC_JINGLR"] : "";              //归属母公司股东的净利润：预测
                    result[i, 8 + year + j] = drYC != null ? drYC["DEC_SHOURU"] : "";       //总收入（因为行业不同，所以名称不一样）：预测
                    result[i, 9 + year * 2 + j] = drYC != null ? drYC["EPS"] : "";              //预测EPS：预测
                    result[i, 18 + year * 3 + j] = drYC != null ? drYC["PB"] : "";                  //PB：预测
                    // With year = 3 this writes columns 31–33, between the equity column and the
                    // ROE LTM column.
                    result[i, 19 + year * 4 + j] = drYC != null ? drYC["DEC_EV"] : "";             //EV：预测
                    result[i, 20 + year * 5 + j] = drYC != null ? drYC["ROE"] : "";               //ROE：预测
                    // With year = 3 this test holds for every j, so the PE and PS forecasts fill
                    // all three of their columns.
                    if (j < 3)
                    {
                        result[i, 10 + year * 3 + j] = drYC != null ? drYC["PE"] : "";             //PE：预测
                        result[i, 14 + year * 3 + j] = drYC != null ? drYC["PS"] : "";             //PS：预测     
                    }

                }


            }

            return result;
        }


        /// <summary>
        /// 相似公司函数
        /// </summary>
        /// <returns></returns>
        public object DataQueryKBGS(string secuCode, DateTime date, int endYear, int induStandard, int classification, string targetsecuCode)
        {
            // The key formats date with its default ToString, so the same day at different times
            // gives separate cache entries.
            string key = string.Format("{0}_{1}_{2}_{3}_{4}_{5}", secuCode, date, endYear, induStandard, classification, targetsecuCode);
            var dataSet = DomainCache.GetData<DataSet>(key);
            // Unlike the other queries here, a cached DataSet with no tables is refetched as well
            // as a missing one.
            if (dataSet == null || dataSet.Tables.Count == 0)
            {
                dataSet = FinatialReportDao.GetKBGS(secuCode, date, endYear, induStandard, classification, targetsecuCode);
                DomainCache.SetData(key, dataSet, 3000);
            }

            System.Data.DataTable resultDataTable = null;
            if (dataSet.Tables.Count == 0)
            {
                return null;
            }
            resultDataTable = dataSet.Tables[0];

            // Sets SECUCODE keys on the tables. The copy below reads rows by position, so it does
            // not depend on those keys.
            SetPrimaryKeyForTables(dataSet);
            // Copies table 0 cell by cell into an object[,] of the same shape.
            object[,] result = new object[resultDataTable.Rows.Count, resultDataTable.Columns.Count];
            for (int i = 0; i < resultDataTable.Rows.Count; i++)
            {
                for (int j = 0; j < resultDataTable.Columns.Count; j++)
                {
                    result[i, j] = resultDataTable.Rows[i][j];
                }
            }
            return result;
        }




        public object DateQueryAllStockCode()
        {
            string key = string.Format("{0}", "ALLASTOCK");
            // Starts as an empty table, so a missing or empty DataSet returns a 0 × 0 array rather
            // than null.
            System.Data.DataTable dTbale = new System.Data.DataTable();
            var ds = DomainCache.GetData<DataSet>(key);
            if (ds == null)
            {
                ds = FinatialReportDao.GetAllStockCode();
                DomainCache.SetData(key, ds, 3000);
            }
            if (ds != null && ds.Tables.Count > 0)
                dTbale = ds.Tables[0];
            object[,] result = new object[dTbale.Rows.Count, dTbale.Columns.Count];
            for (int i = 0; i < dTbale.Rows.Count; i++)
            {
                for (int j = 0; j < dTbale.Columns.Count; j++)
                {
                    result[i, j] = dTbale.Rows[i][j];
                }
            }
            return result;
        }

        public string QueryEDBTopic(object target)
        {
            string err = "Choice数据";
            // Records the caller's synchronization context in the static field before any other
            // work.
            _excelContext = SynchronizationContext.Current;
            if (UserManager.UserState != LoginStatues.AlreadyLogined)
            {
                // When logged out, the request is parked under the next requestIndex with true as
                // its second argument and replayed on login through funcSpecial. When logged in,
                // func is called directly with false. Either way the fixed label text returns at
                // once.
                dicRequest.Add(++requestIndex, new SpecialFuncMethod("QueryEDBData", new object[] { target, true }));
                UserManager.LoginOn();
            }
            else
            {
                func.QueryEDBData(target, false);
            }
            return err;
        }

        private ClientExportService _exportHelper;
        public ClientExportService ExportHelper
        {
            // Created on first read and reused afterwards.
            get { return _exportHelper ?? (_exportHelper = new ClientExportService()); }
        }

        public RenreLin.Functions.QueryEDBdata QueryEDBDATA
        {
            // Same lazy pattern, backed by the QueryEDB field.
            get { return QueryEDB ?? (QueryEDB = new RenreLin.Functions.QueryEDBdata()); }
        }

        /// <summary>
        /// 使用Choice函数定义时调用的方法
        /// </summary>
        /// <param name="target"></param>
        /// <param name="topicParameters"></param>
        /// <returns></returns>
        public string QuerySpecialTopic(object target, object topicParameters)
        {
            // Captured before the login check, so even calls that only get parked update
            // _excelContext.
            _excelContext = SynchronizationContext.Current;
            // 若用户不在线 则不进行数据查询

            if (UserManager.UserState != LoginStatues.AlreadyLogined)
            {
                string info = string.Empty;
                // The returned text is the name of SpecialManager.StaticBindingType when it is set
                // and empty otherwise, on this path and on the logged-in path.
                dicRequest.Add(++requestIndex, new SpecialFuncMethod("QuerySpecialFill", new object[] { target, topicParameters }));
                UserManager.LoginOn();
                if (SpecialManager.StaticBindingType != null) info = SpecialManager.StaticBindingType.Name;
                return info;
            }

            string err = string.Empty;

            SpecialFuncMethod requestMethod = new SpecialFuncMethod("QuerySpecialFill", new object[] { target, topicParameters });
            // Added before _state is touched, so a pass that sees STATE_BUSY will find this
            // request in funcList.
            funcList.Add(requestMethod);

            // Setting BUSY every time tells any running pass to go round once more. Only when the
            // previous value was IDLE does this call start a pass, with null, and that pass just
            // waits 20 ms so that close calls batch together. Trace: call A turns IDLE into BUSY
            // and starts the pass; call B during the wait finds BUSY; the callback then runs A and
            // B in one batch.
            if (Interlocked.Exchange(ref _state, STATE_BUSY) == STATE_IDLE)
            {
                OnRequestAdded(null);
            }
            else
            {
                // Exchanging again simply leaves the state at BUSY.
                Interlocked.Exchange(ref _state, STATE_BUSY);
            }

            if (SpecialManager.StaticBindingType != null) err = SpecialManager.StaticBindingType.Name;

            return err;
        }

        /// <summary>
        /// 异步检测方法调用请求
        /// </summary>
        private void OnRequestAdded(SpecialFuncMethod[] requestMethods)
        {
            // BeginInvoke runs QuerySpecialResult on a thread-pool thread. The delegate is passed
            // as AsyncState so the callback can call EndInvoke on it.
            QuerySpecialAsyncInvoker invoker = new QuerySpecialAsyncInvoker(QuerySpecialResult);
            invoker.BeginInvoke(requestMethods, new AsyncCallback(QuerySpecialFuncCallBack), invoker);
        }

        private delegate bool QuerySpecialAsyncInvoker(SpecialFuncMethod[] funcMethods);


        private void QuerySpecialFuncCallBack(IAsyncResult result)
        {
            QuerySpecialAsyncInvoker invoker = (QuerySpecialAsyncInvoker)result.AsyncState;
            bool moreTaskRemaining;
            try
            {
                // EndInvoke rethrows anything QuerySpecialResult threw. The exception is logged
                // and treated like a finished pass, so the state handling still advances.
                moreTaskRemaining = invoker.EndInvoke(result);
            }
            catch (Exception ex)
            {
                LogHelper.Error("QuerySpecialFuncCallBack", ex);
                moreTaskRemaining = true;
            }
            // QuerySpecialResult returns true whenever it completes, and a caught exception also
            // sets true, so this branch runs after every pass.
            if (moreTaskRemaining)
            {
                //检测方法执行完毕后，检测是否用户调用检测方法的请求 成立，重新调用检测方法
                if (Interlocked.Exchange(ref _state, STATE_IDLE) == STATE_BUSY)
                {
                    // State BUSY means requests arrived during the pass, so the state becomes
                    // RUNNING and another pass starts on whatever PopupRest returns. The next
                    // callback then finds RUNNING unless yet more requests came in.
                    Interlocked.Exchange(ref _state, STATE_RUNNING);
                    OnRequestAdded(funcList.PopupRest());
                }
                else
                {
                    // The state stays IDLE here and whatever is left in funcList is dropped. The
                    // next QuerySpecialTopic call starts a fresh cycle.
                    funcList.Clear();
                }
            }
        }

        private bool QuerySpecialResult(SpecialFuncMethod[] requestMethods)
        {
            //如果requestMethods 为空 则轮询 20毫秒
            if (requestMethods == null)
            {
                // The null first pass only delays. Its requests are picked up by the pass that the
                // callback starts.
                Thread.Sleep(20);
            }

            else
            {
                //按照先后顺序 在不双击函数的情况下 总是可以找到先前调用的结果
                for (int i = 0; i < requestMethods.Length; i++)
                {
                    // Runs on the worker thread, and each request is invoked on funcSpecial. An
                    // unresolved name is skipped, while an exception from Invoke ends the pass and
                    // reaches the callback's catch.
                    MethodInfo getDataMethod = GetTargetMethod(requestMethods[i].MethodName);

                    if (getDataMethod != null) getDataMethod.Invoke(funcSpecial, requestMethods[i].MethodParameters);
                }

            }
            return true;
        }



        /// <summary>
        /// Any exception from SpecialTwoArray.ReturnTwoArray becomes a null result.
        /// </summary>
        private object[,] QuerySpecial(params object[] topicParameters)
        {
            try
            {
                return SpecialTwoArray.ReturnTwoArray(topicParameters);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// 获取到的表格数据填充到表格
        /// </summary>
        /// <param name="fillValues"></param>
        /// <param name="target"></param>
        private void FillBackValues(object[,] fillValues, Microsoft.Office.Interop.Excel.Range target)
        {
            int threadId = System.Threading.Thread.CurrentThread.ManagedThreadId;

            try
            {
                if (fillValues != null)
                {
                    int fromRowFor = 0;
                    int row = fillValues.GetLength(0);
                    int col = fillValues.GetLength(1);

                    // The values go into the block that starts one row below target: row × col
                    // cells from target.Offset[1, 0] to target.Offset[row, col - 1]. For a 3 × 4
                    // array and target A1 that is A2:D4, written in a single Value assignment.
                    Range fromRng = target.Offset[1, 0];
                    Range toRng = target.Offset[row, col - 1];
                    Range SpecialValues = ((_Worksheet)target.Worksheet).Range[fromRng, toRng];
                    SpecialValues.Value = fillValues;
                    // target itself is coloured red (255, 0, 0) through ExcelHelper's RGB
                    // conversion.
                    target.Font.Color = ExcelHelper.ConvertRGB2ExcelRGB(255, 0, 0);
                    Range forBounds = null;
                    Range forResult = null;

                    //合并单元格功能
                    List<KeyValuePair<int, int>> wordSpan = new List<KeyValuePair<int, int>>();
                    // Band mode merges runs of equal neighbouring values in the first data row and
                    // styles two header rows instead of one.
                    if (SpecialStaticData.IsBand)
                    {
                        fromRowFor = 1;
                        forBounds = target.Offset[1, 0];
                        forResult = target.Offset[2, col - 1];

                        int tempint = 0;
                        // DisplayAlerts is switched off so Excel does not prompt when merging
                        // cells that hold several values. The saved setting is restored in
                        // finally.
                        bool del = GalraNix.Globals.ExcelGlobal.Application.DisplayAlerts;
                        try
                        {
                            GalraNix.Globals.ExcelGlobal.Application.DisplayAlerts = false;

                            int tempRow = 0;
                            for (int iCol = 0; iCol < col; iCol++)
                            {
                                int tempNum = 0;
                                tempint = iCol;
                                for (int iCol2 = iCol + 1; iCol2 < col; iCol2++)
                                {
                                    // Two first-row cells count as equal when both are null or
                                    // their ToString texts match ordinally. The inner scan stops
                                    // at the first mismatch.
                                    if ((fillValues[0, iCol] == null && fillValues[0, iCol2] == null)
                                        || (fillValues[0, iCol] != null && fillValues[0, iCol2] != null && string.Equals(fillValues[0, iCol].ToString(), fillValues[0, iCol2].ToString(), StringComparison.Ordinal)))
                                    {
                                        tempNum++;
                                    }
                                    else { break; }
                                }
                                // tempNum counts the following cells equal to column iCol. A count
                                // of 0 means no run, and the column is left unmerged.
                                if (tempNum < 1)
                                {
                                    
                                    continue;                                   
                                }
                                else
                                {
                                    if (tempNum <= col - 1)
                                    {
                                        // A run covers tempNum + 1 columns. For first-row values
                                        // A, A, A, B, at iCol 0 tempNum is 2, so columns 0–2 are
                                        // merged and iCol jumps to 2, and the loop resumes at
                                        // column 3.
                                        wordSpan.Add(new KeyValuePair<int, int>(iCol, tempNum + 1));
                                        //不用标题，所以从row+1开始，要求要用标题要改动的
                                        if (SpecialStaticData.IsShowHeaderTitle)
                                        {
                                            tempRow = 1;
                                        }
                                        else
                                        {
                                            tempRow = 0;
                                        }
                                        // The merged row is one row below target, or two when
                                        // IsShowHeaderTitle is set.
                                        Range range = target.Offset[1 + tempRow, iCol];
                                        range = range.Resize[1, tempNum + 1];
                                        range.Merge(Type.Missing);
                                        //水平居中
                                        range.HorizontalAlignment = XlVAlign.xlVAlignCenter;
                                        iCol = iCol + tempNum;
                                    }
                                }
                            }
                        }
                        catch (IndexOutOfRangeException e1)
                        {
                            // Index and COM errors during merging are logged and swallowed, so the
                            // data already written stays. Other exceptions are logged and rethrown
                            // after DisplayAlerts is restored.
                            GalraNix.Helper.LogHelper.Error("FillBackValues", e1);
                        }
                        catch (COMException e1)
                        {
                            GalraNix.Helper.LogHelper.Error("FillBackValues", e1);
                        }
                        catch (Exception e)
                        {
                            GalraNix.Helper.LogHelper.Error("FillBackValues", e);
                            throw e;
                        }
                        finally
                        {
                            GalraNix.Globals.ExcelGlobal.Application.DisplayAlerts = del;
                        }
                    }
                    else
                    {
                        fromRowFor = 0;
                        forBounds = target.Offset[1, 0];
                        // Without band mode only the first row below target is styled as a header.
                        forResult = target.Offset[1, col - 1];
                    }

                    //修饰字体功能
                    try
                    {
                        // The header range gets a bold white font, white borders and the RGB
                        // background 0x33, 0x99, 0x66.
                        Range forFontBoder = target.Range[forBounds, forResult];



                        forFontBoder.Font.Bold = true;
                        forFontBoder.Borders.Color = ExcelHelper.ConvertRGB2ExcelRGB(255, 255, 255);
                        forFontBoder.Font.Color = ExcelHelper.ConvertRGB2ExcelRGB(255, 255, 255);
                        ExcelHelper.SetRangeBackground(forFontBoder, 0x33, 0x99, 0x66);
                    }
                    catch (Exception e)
                    {
                        GalraNix.Helper.LogHelper.Error("FillBackValues", e);
                        throw e;
                    }
                  
                }
            }
            catch (Exception e)
            {
                // Any exception from writing or styling is logged here, possibly for a second time
                // after an inner handler, and then rethrown.
                GalraNix.Helper.LogHelper.Error("FillBackValues", e);
                throw e;
            }
        }

        private delegate object[,] InsertEDB(Microsoft.Office.Interop.Excel.Range Range, string[] array, String comment);



        public object DataQueryFF(string funcName, int numCount, object num1, object num2, object num3, object num4, object num5, object num6, object num7, object num8, object num9, object num10)
        {
            try
            {
                MethodInfo method;
                // On a cache miss the target object, its Type and instance are each created once,
                // and the method is looked up by public name. An unknown name returns "-" without
                // being cached, so it is looked up again on the next call.
                if (!dicMethod.TryGetValue(funcName, out method))
                {
                    if (matlab == null) matlab = new IxtaLio.JalraDex();
                    if (matlabType == null) matlabType = matlab.GetType();
                    if (instance == null) instance = Activator.CreateInstance(matlabType);
                    method = matlabType.GetMethod(funcName);
                    if (method == null) return "-";
                    dicMethod.Add(funcName, method);
                }
                object[] pars;
                // numCount chooses how many leading arguments to pass, so 3 passes num1 to num3,
                // and any value outside 1–10 passes all ten. The target method's parameter count
                // must match, or Invoke throws and the result is "error".
                switch (numCount)
                {
                    case 1:
                        pars = new object[] { num1 };
                        break;
                    case 2:
                        pars = new object[] { num1, num2 };
                        break;
                    case 3:
                        pars = new object[] { num1, num2, num3 };
                        break;
                    case 4:
                        pars = new object[] { num1, num2, num3, num4 };
                        break;
                    case 5:
                        pars = new object[] { num1, num2, num3, num4, num5 };
                        break;
                    case 6:
                        pars = new object[] { num1, num2, num3, num4, num5, num6 };
                        break;
                    case 7:
                        pars = new object[] { num1, num2, num3, num4, num5, num6, num7 };
                        break;
                    case 8:
                        pars = new object[] { num1, num2, num3, num4, num5, num6, num7, num8 };
                        break;
                    case 9:
                        pars = new object[] { num1, num2, num3, num4, num5, num6, num7, num8, num9 };
                        break;
                    case 10:
                        pars = new object[] { num1, num2, num3, num4, num5, num6, num7, num8, num9, num10 };
                        break;
                    default:
                        pars = new object[] { num1, num2, num3, num4, num5, num6, num7, num8, num9, num10 };
                        break;
                }
                // Invoke targets instance, not matlab. Exceptions from the call arrive wrapped by
                // reflection and land in the catch below.
                return method.Invoke(instance, pars);
            }
            catch (Exception ex)
            {
                LogHelper.Error("DataQueryFF", ex);
                return "error";
            }
        }

        private DataRow GetDataRowBySecuCode(DataTable _dt, string _codeName)
        {

            // Rows.Find needs _dt to have a primary key, which SetPrimaryKeyForTables sets, and
            // throws MissingPrimaryKeyException without one. When nothing matches, the result is
            // null.
            DataRow aDataRow = _dt.Rows.Find(_codeName);
            if (aDataRow != null)
            {
                return aDataRow;
            }
            else
            {
                return null;
            }
        }

        private bool SetPrimaryKeyForTables(DataSet ds)
        {
            try
            {
                foreach (DataTable dt in ds.Tables)
                {
                    // Tables whose names start with HANGQING get no key; all others are keyed on
                    // SECUCODE for GetDataRowBySecuCode.
                    if (!dt.TableName.StartsWith("HANGQING"))
                    {
                        DataColumn SecuCodeColumn = dt.Columns["SECUCODE"];
                        // Setting the key fails if a SECUCODE value repeats within a table. The
                        // exception is logged and false returned, and tables already handled keep
                        // their keys.
                        dt.PrimaryKey = new DataColumn[] { SecuCodeColumn };
                    }
                }
                return true;
            }
            catch (Exception e)
            {
                LogHelper.Error(e);
                return false;
            }



        }
    }
}
