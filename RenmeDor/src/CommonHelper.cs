/*
 * Static helpers that compare DataTables, format objects as numbers or dates, parse delimited
 * key/value text, validate strings, open help files and pick a free file name when a target is
 * locked. They keep no shared state. The "--" default that the two-argument DoubleTryParser and
 * DateTimeTryParser overloads return is the same value JudgeStringValidity rejects, so formatted
 * output can be checked later. ReName depends on IsFileOpen, which probes the file through
 * kernel32 _lopen and falls back to an exclusive FileStream open when that entry point cannot be
 * loaded.
 */
using System;
using System.Collections.Generic;
using System.Collections;

using System.IO;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;

using ZenraBex;
using EmGraph;
using System.Runtime.InteropServices;
using System.Diagnostics;
namespace RenmeDor
{
    public class CommonHelper
    {
        /// <summary>
        /// Pattern string for dates, e.g. 2024-03-09 style output; callers can pass it as the
        /// format argument of DateTimeTryParser.
        /// </summary>
        public const String DateTimeCommonFormat = "yyyy-MM-dd";
        /// <summary>
        /// Win32 imports used only by IsFileOpen; _lopen returns -1 when the file cannot be opened
        /// with the requested flags.
        /// </summary>
        [DllImport("kernel32.dll")]
        public static extern IntPtr _lopen(string lpPathName, int iReadWrite);

        [DllImport("kernel32.dll")]
        public static extern bool CloseHandle(IntPtr hObject);

        /// <summary>
        /// 两表行列数相同且各单元格值都相等时返回true
        /// </summary>
        public static bool SameValues(System.Data.DataTable a, System.Data.DataTable b)
        {
            // Differing shapes fail fast before any cell is read.
            if (a.Rows.Count != b.Rows.Count || a.Columns.Count != b.Columns.Count)
                return false;
            for (int r = 0; r < a.Rows.Count; r++)
            {
                for (int c = 0; c < a.Columns.Count; c++)
                {
                    // object.Equals on boxed cell values, so an int 1 and a long 1 compare
                    // unequal, while DBNull cells match each other because DBNull.Value is a
                    // single instance.
                    if (!Equals(a.Rows[r][c], b.Rows[r][c]))
                        return false;
                }
            }
            return true;
        }
        #region 将object转换为string
        /// <summary>
        ///     将object转换为string
        /// </summary>
        public static string ChangeObjectToString(object obj, string format)
        {
            string v_Value = String.Empty;
            if (obj != null)
            {
                // Dispatch is on the runtime type name; any other type, including string, falls to
                // default and yields an empty string, as does null.
                switch (obj.GetType().Name)
                {
                    case "DateTime":
                        // The value round-trips through ToString and Parse under the current
                        // culture before the format is applied.
                        v_Value = DateTime.Parse(obj.ToString()).ToString(format);
                        break;
                    case "Double":
                        v_Value = Double.Parse(obj.ToString()).ToString(format);
                        break;
                    case "Int32":
                        v_Value = Int32.Parse(obj.ToString()).ToString(format);
                        break;
                    default: break;
                }
            }
            return v_Value;
        }
        #endregion

        /// <summary>
        /// 分割字符串
        /// </summary>
        /// <param name="param">原始字符串</param>
        /// <param name="firstSplitChar">首次分割需要的字符</param>
        /// <param name="secondSplitChar">第二次分割需要的字符</param>
        /// <returns></returns>
        public static Dictionary<string, string> SplitString(string param, char firstSplitChar, char secondSplitChar)
        {
            Dictionary<string, string> v_Result = new Dictionary<string, string>();
            // Each piece StringHelper.SplitString returns is split again; pieces without
            // secondSplitChar are skipped.
            IList<string> v_SplitList = StringHelper.SplitString(param, firstSplitChar);
            string[] v_SplitArray = null;
            foreach (string v_Item in v_SplitList)
            {
                if (v_Item.Contains(secondSplitChar.ToString()))
                {
                    v_SplitArray = v_Item.Split(secondSplitChar);
                    // Key is the text before the first secondSplitChar and value the text up to
                    // the next one, so "a=1=2" gives a→1. A repeated key makes Dictionary.Add
                    // throw ArgumentException.
                    v_Result.Add(v_SplitArray[0], v_SplitArray[1]);
                }
            }
            return v_Result;
        }
        /// <summary>
        /// 分割字符串
        /// </summary>
        /// <param name="param">原始字符串</param>
        /// <param name="firstSplitChar">首次分割需要的字符</param>
        /// <param name="secondSplitChar">第二次分割需要的字符</param>
        /// <param name="filterSplitChar">需要过滤的字符</param>
        /// <returns></returns>
        public static Dictionary<string, string> SplitString(string param, char firstSplitChar, char secondSplitChar, char filterSplitChar)
        {
            Dictionary<string, string> v_Result = new Dictionary<string, string>();
            IList<string> v_SplitList = StringHelper.SplitString(param, firstSplitChar);
            string[] v_SplitArray = null;
            foreach (string v_Item in v_SplitList)
            {
                string v_Value = string.Empty;
                if (v_Item.Contains(filterSplitChar.ToString()))
                {
                    // Drops everything through the first filterSplitChar, e.g. "x:a=1" with ':'
                    // becomes "a=1" and then yields a→1.
                    v_Value = v_Item.Remove(0, v_Item.IndexOf(filterSplitChar) + 1);
                }
                else
                {
                    v_Value = v_Item;
                }
                if (v_Value.Contains(secondSplitChar.ToString()))
                {
                    v_SplitArray = v_Value.Split(secondSplitChar);
                    v_Result.Add(v_SplitArray[0], v_SplitArray[1]);
                }
            }
            return v_Result;
        }
        /// <summary>
        /// 将object转换为数值
        /// </summary>
        public static double DoubleTryParser(object obj, double defaultValue)
        {
            if (obj == null)
                return defaultValue;
            // TryParse uses the current culture, so decimal separators in the text must match it.
            double v_value = defaultValue;
            // Unparsable text, like null, returns defaultValue.
            if (!Double.TryParse(obj.ToString(), out v_value))
                return defaultValue;
            return v_value;
        }
        #region 将object转换为string
		/// <summary>
		/// 将object转换为string
		/// </summary>
        public static string DoubleTryParser(object obj, string defaultValue, string format)
        {
            if (obj == null)
                return defaultValue;
            double v_Result;
            bool v_Flag = Double.TryParse(obj.ToString(), out v_Result);
            // double.MaxValue is treated like unparsable input and yields defaultValue.
            if (v_Flag && v_Result != double.MaxValue)//在3.0代码中，Double.max和double.maxvalue被错误混用设置默认值为double.maxvaule
            {
                // Example: 3.14159 with "F2" returns "3.14".
                return v_Result.ToString(format);
            }
            return defaultValue;
        }

        public static string DoubleTryParser(object obj, string format)
        {
            // "--" is the placeholder that JudgeStringValidity later treats as invalid.
            return DoubleTryParser(obj, "--", format);
        }
        #endregion
        #region  将字符串转换为日期
		/// <summary>
		/// 将字符串转换为日期
		/// </summary>
        public static string DateTimeTryParser(object obj, string defaultValue, string format)
        {
            if (obj == null)
                return defaultValue;
            DateTime v_Result;
            bool v_Flag = DateTime.TryParse(obj.ToString(), out v_Result);
            if (v_Flag)
            {
                // Example: "2024-3-9" with DateTimeCommonFormat returns "2024-03-09".
                return v_Result.ToString(format);
            }
            return defaultValue;
        }

        public static string DateTimeTryParser(object obj, string format)
        {
            return DateTimeTryParser(obj, "--", format);
        }
        #endregion


     
        #region 判断某个字符串值是否有效
        /// <summary>
        ///     判断某个字符串值是否有效
        /// </summary>
        public static bool JudgeStringValidity(object param)
        {
            if (param == null)
                return false;
            if (String.IsNullOrEmpty(param.ToString()))
                return false;
            // Rejects the "--" placeholder produced by the TryParser overloads.
            if (param.ToString() == "--")
                return false;
            return true;
        }
        #endregion

        #region 判断某个字符串数组是否有效（依次判断每个字符串）
        /// <summary>
        ///     判断某个字符串数组是否有效（依次判断每个字符串）
        /// </summary>
        public static bool JudgeStringValidity(params Object[] paramList)
        {
            // An empty argument list passes because the loop never runs and true is returned.
            bool v_Result = true;
            foreach (Object v_StrParam in paramList)
            {
                // Stops at the first invalid entry, so later arguments are not checked.
                v_Result = CommonHelper.JudgeStringValidity(v_StrParam);
                if (v_Result == false)
                    return v_Result;
            }
            return v_Result;
        }
        #endregion





        public static void ShowHelpFile(string path)
        {
            try
            {
                // Any failure, such as a missing file or no associated program, is swallowed and
                // nothing happens.
                Process.Start(path);
            }
            catch (Exception)
            {
            }
        }
        #region 文件正使用时，重新命名
        /// <summary>
        /// 文件正被使用时，重新命名，文件名加编号
        /// </summary>
        public static String ReName(String fileName)
        {
            if (Path.GetExtension(fileName).ToLower() == ".xls")
            {
                // For .xls targets the export service's ExistsRegedit is called before the lock
                // check.
                DraviNix.ClientCallBack.GetInstance().ExportService.ExistsRegedit();
            }
            if (IsFileOpen(fileName))
            {                
                  String folder = Path.GetDirectoryName(fileName);
                    String name = Path.GetFileNameWithoutExtension(fileName);
                    String extendsion = Path.GetExtension(fileName);
                    // A name ending in "(n)" gets its number bumped; otherwise "(0)" is appended
                    // before the extension.
                    if (name[name.Length - 1] == ')'
                        && name.Contains("(")
                        && name.Contains(")"))
                    {
                        Int32 lindex = name.LastIndexOf('(');
                        Int32 rindex = name.LastIndexOf(')');
                        // The text between the last parentheses, e.g. "3" from "report(3)".
                        String s = name.Substring(lindex + 1, rindex - lindex - 1);
                        Int32 s1;
                        try
                        {
                            s1 = Convert.ToInt32(s);
                        }
                        catch
                        {
                            // Non-numeric or empty text such as "report(x)" becomes -1 here, so
                            // after the increment it is 0 and "(0)" is appended, giving
                            // "report(x)(0).xls".
                            s1 = -1;
                        }
                        s1++;
                        if (s1 != 0)
                            name = name.Substring(0, lindex + 1) + s1 + ")" + extendsion;
                        else
                            name = name + "(0)" + extendsion;

                    }
                    else
                        name = name + "(0)" + extendsion;
                    fileName = Path.Combine(folder, name);
                  
                    // Recurses until a candidate is not open; a name that does not exist counts as
                    // not open, so the loop ends at the first unused or unlocked name.
                    fileName = ReName(fileName);          
            }
            return fileName;
        }
        public static bool IsFileOpen(string filePath)
        {
            // A missing file is reported as not open.
            if (File.Exists(filePath))
            {
                IntPtr vHandle;
                // On fallback the file is opened for exclusive read/write; an IOException means
                // another process holds it, while other exceptions such as
                // UnauthorizedAccessException propagate.
                try { vHandle = _lopen(filePath, 0x42); }
                catch (Exception ex) when (ex is EntryPointNotFoundException || ex is DllNotFoundException) { try { File.Open(filePath, FileMode.Open, FileAccess.ReadWrite, FileShare.None).Dispose(); return false; } catch (IOException) { return true; } } // kernel32 absent under mono
                // Only the low 32 bits are compared, matching the -1 error value _lopen returns.
                if (unchecked((int)vHandle.ToInt64()) == -1)
                {                
                    return true;
                }
                // The probe handle is closed so the check itself does not leave the file locked.
                CloseHandle(vHandle);
            }
            return false;
        }
        #endregion
    }
}
