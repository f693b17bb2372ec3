using LanraVel;

namespace CyriTo
{
    /// <summary>
    /// 日志所属模块
    /// </summary>
    public enum Module
    {
        CalIndex,
        EMPackage,
        EXCEL,
        EasyIndicator,
        EmData,
        IndexAnalysis,
        OfficeData,
        宏指标,
    }

    /// <summary>
    /// 按模块写调试日志
    /// </summary>
    public static class Log
    {
        public static void Debug(Module module, string message)
        {
            LogWriter.Write(module.ToString(), message, LogScope.Debug);
        }

        public static void DebugFormat(Module module, string format, params object[] args)
        {
            LogWriter.Write(module.ToString(), string.Format(format, args), LogScope.Debug);
        }

        /// <summary>不分模块的错误日志</summary>
        public static void WriteLog(string message)
        {
            LogWriter.Write("Log", message, LogScope.Error);
        }
    }
}
