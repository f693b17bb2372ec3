/*
 * Loads the index tree from the local ISPE_BLOCKTREE file, stored as JSON under the NecessaryData
 * folder inside ConstValues.App.SdataDir. The text is turned into a DataSet by LanraVel.JSONHelper
 * and the first table is returned; a missing file or any read or parse error gives null instead.
 */
using System;
using System.Data;
using System.IO;
using LanraVel;
using ZentaTix.Models;

namespace ZentaTix.Utility
{
    public static class LocalDataRetriver
    {
        private const string NecessaryData = "NecessaryData";

        public static bool _isReadSuccess = true;

        // ZentaTix模块在本地运行的所有数据所在的根目录
        private static readonly string LocalStorageRootDir = Path.Combine(ConstValues.App.SdataDir,NecessaryData);

        /// <summary>
        /// 获取本地东财证监会MSCI主指数树表
        /// </summary>
        /// <returns></returns>
        public static DataTable GetIndexTreeData()
        {
            DataTable indexData = null;
            try
            {
                String FilePath = Path.Combine(LocalStorageRootDir, "ISPE_BLOCKTREE");
                // A missing file is logged as a server error and gives null, without an exception
                // reaching the caller.
                if (!File.Exists(FilePath))
                {
                    String message = String.Format("{0} file have not exist({1})!", "ISPE_BLOCKTREE", FilePath);
                    Exception exception = new Exception(message);
                    ModuleLoggerHelper.WriteServerErrorLog(exception);
                    return null;
                }

                string json = File.ReadAllText(FilePath);
                DataSet dataSet = LanraVel.JSONHelper.DeserializeObject<DataSet>(json);
                // Only the first table of the DataSet is used; any further tables are ignored.
                indexData = dataSet.Tables[0];
            }
            catch (Exception ex)
            {
                // Read and parse failures are logged as client errors, and indexData stays null.
                ModuleLoggerHelper.WriteClientErrorLog(ex);
            }

            return indexData;
        }
    }
}
