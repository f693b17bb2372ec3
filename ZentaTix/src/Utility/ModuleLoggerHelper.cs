/*
 * Writes this module's log entries through CyriTo.Log, every one at Debug level and tagged with
 * Module.IndexAnalysis. The two error writers differ only in the server or client label written at
 * the head of the entry.
 */
using System;
using System.Windows.Forms;
using CyriTo;

namespace ZentaTix.Utility
{
    public sealed class ModuleLoggerHelper
    {
        /// <summary>
        /// 一般错误日志信息发生在客户端,而更详细的信息一般发生在Server端上
        /// </summary>
        private const string ERROR_LOCATION_SERVER = "服务端";

        private const string ERROR_LOCATION_CLIENT = "客户端";

        // 调试日志信息需要模块标识,在CyriTo.config文件的<category name=”Module名称” value=”1” />方法中增加类似标签
        private const Module CurrModule = Module.IndexAnalysis;

        /// <summary>
        /// 在服务器端产生异常时记录日志信息
        /// </summary>
        /// <param name="ex">异常对象</param>
        public static void WriteServerErrorLog(Exception ex)
        {
            // 继续直至追踪到根源
            while (ex.InnerException != null)
            {
                // Only the innermost exception's message and stack trace are written; outer
                // wrappers are dropped. The entry reads as the label between three asterisks on
                // each side, then the message, then the stack trace, each on its own line,
                // followed by a blank line. ex must not be null.
                ex = ex.InnerException;
            }
            // 以Debug级别记录错误
            CyriTo.Log.DebugFormat(CurrModule, "***{0}***{1}{2}{1}{3}{1}{1}", ERROR_LOCATION_SERVER, Environment.NewLine, ex.Message, ex.StackTrace);
        }

        /// <summary>
        /// 在客户端产生异常时记录日志信息
        /// </summary>
        /// <param name="ex">异常对象</param>
        public static void WriteClientErrorLog(Exception ex)
        {
            // 继续直至追踪到根源
            while (ex.InnerException != null)
            {
                ex = ex.InnerException;
            }
            // 以Debug级别记录错误
            CyriTo.Log.DebugFormat(CurrModule, "***{0}***{1}{2}{1}{3}{1}{1}", ERROR_LOCATION_CLIENT, Environment.NewLine, ex.Message, ex.StackTrace);
        }

        /// <summary>
        /// 记录调试信息
        /// </summary>
        /// <param name="message">调试信息</param>
        public static void WriteInfoLog(string message)
        {
            CyriTo.Log.Debug(CurrModule, message);
        }

        public static void WriteInfoLog(string message, params Object[] arg)
        {
            // message is used as the format string, so its {0}, {1} placeholders are filled from
            // arg in order.
            CyriTo.Log.DebugFormat(CurrModule,message,arg);
        }
    }
}
