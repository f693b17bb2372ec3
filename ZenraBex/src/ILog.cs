namespace ZenraBex
{
    /// <summary>
    /// Write记录到日志，Log为日志接口。
    /// </summary>
    public interface ILog
    {
        /// <summary>
        /// Write 信息到日志
        /// </summary>
        /// <param name="message">写日志信息</param>
        void Write(string message);
        /// <summary>
        /// Overload for a structured entry instead of a plain message string.
        /// </summary>
        void Write(Entry messageEntry);
    }
}
