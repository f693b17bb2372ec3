using LanraVel;

namespace CyriTo
{
    /// <summary>
    /// 框架日志
    /// </summary>
    public static class AppBaseLog
    {
        public static void WriteAppBaseLog(string content)
        {
            LogWriter.Write("EmStart", content, LogScope.Info);
        }
    }
}
