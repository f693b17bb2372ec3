/*
 * Reads the ISPE_BLOCKTREE file from a fixed local data folder, deserializes its JSON text into a
 * DataSet and returns the first table. Any failure is logged rather than thrown, and the caller
 * gets null.
 */
using System;
using System.Data;
using LanraVel;
using System.IO;
using QualaFen.PanelMag.ViewModels;

namespace QualaFen.Utility
{
    /// <summary>
    /// 本地读取数据类
    /// </summary>
    public static class LocalDataRetriver
    { 
        /// <summary>
        /// 必要本地数据目录
        /// </summary>
        private const string NecessaryData = "NecessaryData";

        /// <summary>
        /// 判断字典表数据是否全部读取成功
        /// </summary>
        public static bool _isReadSuccess = true;

        /// <summary>
        /// 本地数据存储根目录
        /// </summary>
        private static readonly string LocalStorageRootDir;

        /// <summary>
        /// 静态构造函数
        /// </summary>
        static LocalDataRetriver()
        {            
            // Because the field is readonly and set here, the folder is fixed on first use of the
            // class; a later change to SdataDir is not picked up.
            LocalStorageRootDir = Path.Combine(ConstValues.App.SdataDir, NecessaryData);
        }

        /// <summary>
        /// 获取本地缓存的指标树数据
        /// </summary>
        /// <returns>返回指标树dt(失败返回null)</returns>
        public static DataTable GetIndexTreeData()
        {
            DataTable dt = null;
            try
            {
                var path = Path.Combine(LocalStorageRootDir, "ISPE_BLOCKTREE");

                //判断文件是否存在
                if (!File.Exists(path))
                {
                    // A missing file is logged as a server error, while exceptions go to the
                    // client error log below.
                    string msg = string.Format("{0} file have not exist({1})!", "ISPE_BLOCKTREE", path);
                    ModuleLoggerHelper.WriteServerErrorLog(new Exception(msg));
                    return null;
                }

                string content = File.ReadAllText(path);

                //转换为dataset
                DataSet ds = JSONHelper.DeserializeObject<DataSet>(content);

                // If the JSON yields no tables, this throws and is caught below, so the method
                // returns null.
                dt = ds.Tables[0];
            }
            catch (Exception e)
            {
                ModuleLoggerHelper.WriteClientErrorLog(e);
            }

            return dt;
        }       

    }
}
