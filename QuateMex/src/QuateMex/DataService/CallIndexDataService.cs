/*
 * Static helpers that prepare and shape the data for an indicator calculation. GetCalIndex maps
 * the caller's strings and category to IndexType, BlockType, CircleType, CalType and
 * EliminateLeverType, builds a CalIndexArgument, and invokes QueryRisk in the ZentaTix assembly
 * through reflection. GetDataTable then pairs the returned doubles with the security codes.
 * GetCodes and GetCodesObject collect the distinct codes from a table's SECURITYCODE column. The
 * DataQuery and App properties look up the IApp service on every access.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Reflection;

using CyriTo;
using LanraVel;
using LordeRex;
using DorsaTec;
using QuateMex.Control;
using QuateMex.Util;

namespace QuateMex.DataService
{
    /// <summary>
    /// 指标计算数据服务
    /// </summary>
    public class CallIndexDataService
    {

        public static DataQuery DataQuery
        {
            get
            {
                // The service is looked up on every read rather than cached.
                IApp app = ServiceHelper.GetService<IApp>();
                return app.DataQuery;

            }
        }

        public static IApp App
        {
            get
            {
                return ServiceHelper.GetService<IApp>();
            }
        }

        /// <summary>
        /// 针对个股函数来获得所有股票的集合
        /// </summary>
        /// <param name="table"></param>
        /// <returns></returns>
        public static List<string> GetCodes(DataTable table)
        {
            // A null table returns null rather than an empty list; the codes keep their first-seen
            // order and duplicates are dropped.
            if (table == null)
                return null;
            List<string> codes = new List<string>();
            string column = "SECURITYCODE";
            for (int i = 0; i < table.Rows.Count; i++)
            {
                DataRow row = table.Rows[i];
                string code = row[column].ToString();
                if (!codes.Contains(code))
                    codes.Add(code);
            }
            return codes;
        }
        public static object[] GetCodesObject(DataTable table)
        {
            if (table == null)
                return null;
            string column = "SECURITYCODE";
            List<string> codes = new List<string>();
            for (int i = 0; i < table.Rows.Count; i++)
            {
                DataRow row = table.Rows[i];
                string code = row[column].ToString();
                // Everything from the first dot onward is cut off before duplicates are checked,
                // so 600000.SH and 600000.SZ become a single 600000.
                int ind = code.IndexOf('.');
                if (ind != -1)
                    code = code.Substring(0, ind);
                if (!codes.Contains(code))
                    codes.Add(code);
            }
            return codes.ToArray();
        }
        public static BlockType GetBlockType(EnumIndicatorCategory indexType)
        {
            switch (indexType)
            {
                case EnumIndicatorCategory.STOCK:
                    return BlockType.STOCK;
                case EnumIndicatorCategory.BOND:
                    return BlockType.BOND;
                case EnumIndicatorCategory.FUND:
                    return BlockType.FUND;
                case EnumIndicatorCategory.FUTURE:
                    return BlockType.STOCK;
                // Any category without its own case falls back to STOCK.
                default:
                    return BlockType.STOCK;
            }
        }
        public static CircleType GetCircleType(string circleType)
        {
            switch (circleType)
            {
                case "日":
                    return CircleType.DAY;
                case "周":
                    return CircleType.WEEK;
                case "月":
                    return CircleType.MONTH;
                case "年":
                    return CircleType.YEAR;
                case "本区间":
                    return CircleType.DECLINE;
                // Unknown labels, including null, fall back to DAY.
                default:
                    return CircleType.DAY;
            }
        }
        public static CalType GetCalType(string calType)
        {
            if (calType == "普通收益率")
                return CalType.ELIMINATION_BONUS;
            if (calType == "对数收益率")
                return CalType.LOG;
            // Any label other than the two matched above, including null, gives ELIMINATION_BONUS.
            return CalType.ELIMINATION_BONUS;

        }

        public static object GetCalIndex(string indexType, string[] codes, string circleType, string calType,
            DateTime startDate, DateTime endDate, EnumIndicatorCategory block, string indexcode, double rate, string eliminateType)
        {
            // Enum.Parse throws for a name that is not an IndexType member; this happens outside
            // the try block below, so the exception reaches the caller.
            IndexType key = (IndexType)Enum.Parse(typeof(IndexType), indexType);
            BlockType blockType = GetBlockType(block);
            if (codes != null)
            {
                CalIndexArgument arg = null;
                // A rate of -1 means no rate was given, and an empty indexcode then selects the
                // constructor without it. Any other rate is treated as a percentage, so 5 becomes
                // 0.05.
                if (rate == -1 && (indexcode == null || indexcode.Length == 0))
                {
                    arg = new CalIndexArgument(key, codes, startDate, endDate, GetCircleType(circleType), GetCalType(calType), blockType);
                }
                else if (rate == -1)
                {
                    arg = new CalIndexArgument(key, codes, startDate, endDate, GetCircleType(circleType), GetCalType(calType), blockType, indexcode);
                }
                else
                {
                    arg = new CalIndexArgument(key, codes, startDate, endDate, GetCircleType(circleType), GetCalType(calType), blockType, indexcode, rate / 100);
                }
                arg.Block = blockType;
                if (eliminateType != null && eliminateType.Length > 0)
                {
                    // Accepts either a bare member name or one prefixed with
                    // "EliminateLeverType.", which is stripped off before parsing; an unknown name
                    // throws before the try block.
                    if (eliminateType.IndexOf("EliminateLeverType.") != -1)
                        eliminateType = eliminateType.Replace("EliminateLeverType.", "");
                    arg.EliminateType = (EliminateLeverType)Enum.Parse(typeof(EliminateLeverType), eliminateType);
                }
                try
                {
                    // The calculation assembly is loaded by name at run time. CreateInstance is
                    // used only to obtain the Type, and QueryRisk is invoked with a null target. A
                    // result that is not a double[] becomes null through the as cast, and any
                    // exception is logged with LogScope.SERVER before null is returned.
                    Assembly a = Assembly.Load("ZentaTix");
                    string str5 = "ZentaTix.Utility.CustomQueryHelper";
                    return a.CreateInstance(str5).GetType().GetMethod("QueryRisk").Invoke(null, new object[] { arg }) as double[];
                }
                catch (Exception exp)
                {
                    LogWriter.Write("***服务端***\r\n", exp.Message + "\r\n" + exp.StackTrace, LogScope.SERVER);
                    return null;
                }
            }
            return null;
        }

        /// <summary>
        /// 将相关的数据填充到数据表中
        /// </summary>
        /// <param name="codes"></param>
        /// <param name="list"></param>
        /// <param name="indexType"></param>
        /// <returns></returns>
        public static DataTable GetDataTable(string[] codes, double[] list, string indexType)
        {
            // Makes one row per code, holding the value at the same index; a null list gives the
            // two columns and no rows. A missing position or a double.MaxValue leaves the cell
            // DBNull. Example: codes {A, B, C} with list {1.5, double.MaxValue} give A = 1.5 and
            // empty values for B and C.
            DataTable table = new DataTable();
            table.Columns.Add("SECURITYCODE");
            table.Columns.Add(indexType, typeof(double));
            if (list != null)
                for (int i = 0; i < codes.Length; i++)
                {
                    DataRow row = table.NewRow();
                    row[0] = codes[i];
                    if (list != null && list.Length >= i + 1)
                    {
                        double val = list[i];
                        if (double.MaxValue != val)
                            row[1] = val;
                    }
                    table.Rows.Add(row);
                }
            return table;
        }
    }
}
