namespace GalraNix.Manager
{
    /// <summary>
    /// 日志管理
    /// </summary>
    public static class OfficeLogManager
    {
        /// <summary>
        /// Every method in this class has an empty body, so calls to it record nothing.
        /// </summary>
        public static void SetLogConfig()
        {
        }

        /// <summary>
        ///更改日志文件名称
        /// </summary>
        public static void ChangeRollingFileName()
        {
        }

        /// <param name="message"></param>
        public static void WirteLog_Debug(string message)
        { 
        }

        /// <summary>
        /// 错误日志
        /// </summary>
        /// <param name="message"></param>
        /// <param name="ex"></param>
        public static void WirteLog_Error(string message, System.Exception ex)
        { 
        }

        /// <summary>
        /// 信息日志
        /// </summary>
        /// <param name="message"></param>
        public static void WirteLog_Info(string message)
        { 
        }

        /// <summary>
        /// 警告日志
        /// </summary>
        /// <param name="message"></param>
        /// <param name="ex"></param>
        public static void WirteLog_Warn(string message, System.Exception ex)
        {
            
        }
    }
}
