using System.IO;
using CyriTo;

namespace WeldaZa
{
    /// <summary>
    /// 公共设置
    /// </summary>
    public static class Commons
    {
        /// <summary>
        /// 本地缓存目录：全局数据包的 NecessaryData
        /// </summary>
        public static string LocalStorageRootDir
        {
            get { return Path.Combine(ServiceHelper.GetService<IApp>().SdataDir, "NecessaryData"); }
        }
    }
}
