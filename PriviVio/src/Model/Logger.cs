/*
 * Writes error-level log entries under one fixed module name, from an exception or from a plain or
 * formatted message.
 */
using System;
using System.Text;
using LanraVel;

namespace PriviVio.Model
{
    public sealed class Logger
    {
        const string CurrModuleName = "中国宏观预测";

        public static void Write(Exception ex)
        {
            // Walks to the innermost exception; only its message and stack trace are logged, not
            // those of outer exceptions.
            for (; ex.InnerException != null; ex = ex.InnerException) ;
            StringBuilder strBuilder = new StringBuilder();
            strBuilder.AppendFormat("{0}{1}{0}{2}", Environment.NewLine, ex.Message, ex.StackTrace);
            LogWriter.Write(CurrModuleName, strBuilder.ToString(), LogScope.Error);
        }
        public static void Write(string message)
        {
            LogWriter.Write(CurrModuleName, message, LogScope.Error);
        }

        public static void Write(string message, params object[] arg)
        {
            StringBuilder strBuilder = new StringBuilder();
            // Throws FormatException if message refers to more arguments than arg supplies.
            strBuilder.AppendFormat(message, arg);
            LogWriter.Write(CurrModuleName, strBuilder.ToString(), LogScope.Error);
        }
    }
}
