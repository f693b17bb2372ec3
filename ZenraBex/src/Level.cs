namespace ZenraBex
{
    /// <summary>
    /// 日志等级。Entries at or above the section's level are written (InternalLogger compares with
    /// >=), so the values rise with severity and Off is the highest.
    /// </summary>
    public enum Level
    {
        Debug = 0,

        Info = 1,

        Error = 3,

        /// <summary>
        /// 关闭日志
        /// </summary>
        Off = 5,
    }
}
