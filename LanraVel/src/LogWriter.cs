using System;
using System.IO;

using log4net;
using log4net.Appender;
using log4net.Layout;
using log4net.Config;

namespace LanraVel
{
    /// <summary>    
    /// 日志操作类。   
    /// </summary>      
    public class LogWriter
    {
        /// <summary>
        /// Level 0 writes every scope, 1 drops Debug, and 2 keeps only Publish. The value is static
        /// and is changed only by Configure.
        /// </summary>
        static int level = 0;//0:完整，1:没有release,2:只有publish或debug
        /// <summary>      
        /// 从指定的XML配置文件中配置日志组件。     
        /// </summary>   
        /// <param name="xmlPath">
        /// 一个指定路径的XML格式的log4net配置文件，内容格式请参考FEAP系统安装目录下log4net.xml的内容。
        /// </param>
        public static void Configure(string xmlPath)
        {
            System.IO.FileInfo fi = new System.IO.FileInfo(xmlPath);
            if (fi != null)
            {
                XmlConfigurator.Configure(fi);
                // The logger is named after the file minus ".xml", so "client.xml" gives a logger
                // named "client".
                log = LogManager.GetLogger(fi.Name.Replace(".xml", ""));

                //覆盖设置日志级别
                string s = System.IO.File.ReadAllText(xmlPath);
                // This is a plain substring match, so the tag must be written exactly this way,
                // with the same case and no spaces. Release is tested first, so a file holding
                // both tags gets level 1. A file with neither tag leaves the previous level in
                // place.
                if (s.IndexOf("<scope>Release</scope>") != -1)
                    level = 1;
                else if (s.IndexOf("<scope>Publish</scope>") != -1)
                    level = 2;
            }
        }
        static private ILog log;

        /// <summary>
        /// True once Configure has set up a log whose scope keeps every message (no
        /// &lt;scope&gt;Release&lt;/scope&gt; or &lt;scope&gt;Publish&lt;/scope&gt;); callers test it before building
        /// costly debug text.
        /// </summary>
        public static bool DebugMode
        {
            get { return log != null && level == 0; }
        }

        /// <summary>      
        /// 记录一个日志消息。    
        /// </summary>    
        /// <param name="title">
        /// 日志消息的标题。
        /// </param>
        /// <param name="content">
        /// 日志消息的内容。     
        /// </param>
        /// <param name="scope">日志范围
        /// 取值：Debug、Release、Publish
        /// </param>
        static public void Write(string title, string content, LogScope scope)
        {
            // Until Configure has run, log is null and every message is dropped silently.
            if (log != null)
            {
                if (level == 1 && LogScope.Debug == scope)
                    return;

                if (level == 2 && LogScope.Publish != scope)
                    return;

                // 写下日志信息,内容为[消息标题]+消息内容。
                string info = string.Format("[{0}]{1}", title, content);
                // Every scope is written at log4net's Debug level, so the configured threshold
                // must admit Debug for anything to appear.
                log.Debug(info);
            }
        }
    }
}
