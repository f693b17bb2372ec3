using System;
using System.IO;

namespace RalraTo
{
    /// <summary>
    /// 日志
    /// </summary>
    public static class FileHelper
    {
        private static readonly object logLock = new object();

        /// <summary>
        /// 写日志到 安装目录\log\RalraTo.log
        /// </summary>
        public static void WriteLog(string title, string message)
        {
            try
            {
                lock (logLock)
                {
                    string logDir = Path.Combine(PublicPath.Instance.RunDir, "log");
                    Directory.CreateDirectory(logDir);
                    File.AppendAllText(Path.Combine(logDir, "RalraTo.log"), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + title + "\r\n" + message + "\r\n");
                }
            }
            catch
            {
            }
        }
    }
}
