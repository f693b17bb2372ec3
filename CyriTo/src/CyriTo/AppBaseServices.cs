using System.Data;
using System.IO;
using LanraVel;

namespace CyriTo
{
    /// <summary>
    /// 程序的基础数据服务（本地全局数据包中的数据）
    /// </summary>
    public static class AppBaseServices
    {
        /// <summary>
        /// 全部指标目录：SdataDir\NecessaryData\ALLINDEX（JSON DataSet，表 MOD_CATEGORY_ALL 与 MOD_INDICATOR_BYCATEGORYCODE）；
        /// 文件不存在时为空的 DataSet
        /// </summary>
        public static DataSet LoadIndexData()
        {
            IApp app = ServiceHelper.GetService<IApp>();
            string path = Path.Combine(Path.Combine(app.SdataDir, "NecessaryData"), "ALLINDEX");
            if (!File.Exists(path))
            {
                return new DataSet();
            }
            return JSONHelper.DeserializeObject<DataSet>(File.ReadAllText(path)) ?? new DataSet();
        }

        /// <summary>
        /// 板块树已可用：板块服务按请求即时取板块树，服务登记后即可用
        /// </summary>
        public static bool BlockTreeIsLoaded
        {
            get { return ServiceHelper.GetService<IBlockService>() != null; }
        }
    }
}
