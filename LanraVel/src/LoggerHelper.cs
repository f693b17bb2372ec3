/*
 * Gives out one shared log4net logger named "core". It is fetched from LogManager on the first use
 * of Log and cached in _log for every later call; nothing here configures log4net.
 */
using log4net;
using log4net.Core;
using log4net.Appender;
using log4net.Repository.Hierarchy;

namespace LanraVel
{
    /// <summary>
    /// 日志帮助类，启动程序时log4net只被初始化一次。
    /// </summary>
    public class LoggerHelper
    {


        #region 公开属性


        private static log4net.ILog _log;

        /// <summary>
        /// 取得Log对象
        /// </summary>
        public static log4net.ILog Log
        {
            get
            {
                if (_log == null)
                    _log = log4net.LogManager.GetLogger("core");
                return _log;
            }
        }

        #endregion

        
    }
}
