/*
 * Sends log entries through LogWriter at Normal scope under the fixed module name, taking an
 * exception, plain text, or a composite format string with arguments.
 */
using System;
using System.Text;
using LanraVel;

namespace WeldaZa
{
    /// <summary>
    /// 日志操作辅助类
    /// </summary>
    internal class LogHelper
    {
        /// <summary>
        /// 当前模块名
        /// </summary>
        private const string CurrModuleName = "PID";

        /// <summary>
        /// 生成日志记录的模块类级方法
        /// </summary>
        public static void Write(Exception ex)
        {
            // Walks down to the innermost exception, so only the root cause's message and stack
            // trace are logged, and a null ex throws here.
            while (ex.InnerException != null)
                ex = ex.InnerException;
            StringBuilder message = new StringBuilder();
            // For an exception with message "boom", the entry is a newline, "boom", another
            // newline, then the stack trace.
            message.AppendFormat("{0}{1}{0}{2}", Environment.NewLine, ex.Message, ex.StackTrace);
            LogWriter.Write(CurrModuleName, message.ToString(), LogScope.Normal);
        }

        public static void Write(string message)
        {
            LogWriter.Write(CurrModuleName, message, LogScope.Normal);
        }

        public static void Write(string message, params object[] arg)
        {
            StringBuilder msg = new StringBuilder();
            // Uses composite formatting, so a placeholder with no matching argument or a stray
            // brace throws FormatException.
            msg.AppendFormat(message, arg);
            LogWriter.Write(CurrModuleName, msg.ToString(), LogScope.Normal);
        }
    }
}
