using System;
using CyriTo;

namespace QualaFen.Utility
{
    /// <summary>
    /// 模块日志
    /// </summary>
    public sealed class ModuleLoggerHelper
    {
        private const string ERROR_LOCATION_SERVER = "服务端";
        private const string ERROR_LOCATION_CLIENT = "客户端";
        private const Module CurrModule = Module.IndexAnalysis;

        public static void WriteServerErrorLog(Exception ex)
        {
            Write(ERROR_LOCATION_SERVER, ex);
        }

        public static void WriteClientErrorLog(Exception ex)
        {
            Write(ERROR_LOCATION_CLIENT, ex);
        }

        private static void Write(string location, Exception ex)
        {
            while (ex.InnerException != null)
                ex = ex.InnerException;
            CyriTo.Log.DebugFormat(CurrModule, "***{0}***{1}{2}{1}{3}{1}{1}", location, Environment.NewLine, ex.Message, ex.StackTrace);
        }
    }
}
