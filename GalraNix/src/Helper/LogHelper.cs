/*
 * Writes log entries through LogWriter, all under the fixed title "Excel AddIn", and defines an
 * exception type for Excel read and write failures. The static constructor configures LogWriter
 * from AppGlobal.LogconfigPath before any logging method first runs, so every call shares that
 * setup. Each method picks a LogScope: Info and the string-only Error use Normal, the Error
 * overloads that take an exception use Error, and InfoDebug and the request/response helpers use
 * Debug.
 */
using System;
using System.Data;
using LanraVel;
using GalraNix.Globals;

namespace GalraNix.Helper
{
    /// <summary>
    /// 记录日志
    /// </summary>
    public class LogHelper
    {
        private static string logTitle;

        static LogHelper()
        {
            logTitle = "Excel AddIn";
            LogWriter.Configure(AppGlobal.LogconfigPath);
        }

        public static void Info(string info)
        {
            LogWriter.Write(logTitle, info, LogScope.Normal);
        }

        /// <summary>
        /// 在调试模式下使用的方法
        /// </summary>
        /// <param name="info"></param>
        public static void InfoDebug(string info)
        {
            LogWriter.Write(logTitle, info, LogScope.Debug);
        }

        /// <summary>
        /// 记录错误异常
        /// </summary>
        /// <param name="ex">错误</param>
        public static void Error(string message, Exception ex)
        {
            // The message and ex.ToString(), which includes the type, message and stack trace, are
            // joined by a newline.
            LogWriter.Write(logTitle, message + "\n" + ex.ToString(), LogScope.Error);
        }

        /// <summary>
        /// 记录错误异常
        /// </summary>
        /// <param name="ex">错误</param>
        public static void Error(Exception ex)
        {
            LogWriter.Write(logTitle, ex.ToString(), LogScope.Error);
        }

        /// <summary>
        /// 记录错误异常
        /// </summary>
        /// <param name="msg">错误</param>
        public static void Error(string msg)
        {
            LogWriter.Write(logTitle, msg, LogScope.Normal);
        }


        /// <summary>
        /// 请求记录
        /// </summary>
        /// <param name="cmd">指令</param>
        public static void SendIndRequestDebug(string cmd)
        {
            // The time uses the "hh" specifier, a 12-hour clock with no AM/PM marker, so a morning
            // hour and the same afternoon hour print alike.
            LogWriter.Write(logTitle, string.Format("请求命令:{0},时间:{1}", cmd, DateTime.Now.ToString("hh:mm:ss")), LogScope.Debug);
        }

        public static void ReceivedIndDebug(string cmd, DataSet ds)
        {
            // Only the row count of the first table is logged, never the data itself.
            LogWriter.Write(logTitle, string.Format("请求命令:{0},返回结果行数:{1},时间:{2}", cmd, GetDataSetRows(ds), DateTime.Now.ToString("hh:mm:ss")), LogScope.Debug);
        }

        private static int GetDataSetRows(DataSet ds)
        {
            // Returns 0 for a null DataSet, a DataSet with no tables, or an empty first table; any
            // other tables are ignored.
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                return ds.Tables[0].Rows.Count;
            }

            return 0;
        }
    }

    /// <summary>
    /// 对Excel 进行读写操作时，可能出现的异常；如果是读操作，可能是已经加载的Excel文件不存在，如果是写操作，可能是：订的Excel文件已经被占用
    /// </summary>
    public class GFXConversionException : Exception
    {
        /// <summary>
        /// The triggering exception is kept as InnerException, so its stack trace survives.
        /// </summary>
        public GFXConversionException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

    }
}
