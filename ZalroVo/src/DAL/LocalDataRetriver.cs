using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using LanraVel;
using ZalroVo.Entity;
using ZalroVo.Model;
using ZalroVo.Model.Constant;
using ZalroVo.Model.Enum;
using ZalroVo.Utility;

namespace ZalroVo.DAL
{
    /// <summary>
    /// 本地缓存：各模块的指标分类目录（首次从数据中心取得后存于用户目录）、导出设置
    /// </summary>
    public static class LocalDataRetriver
    {
        private static string SettingFile
        {
            get { return Path.Combine(CsmDefineFloder.LocalStorageRootDir, "ExportSetting.json"); }
        }

        /// <summary>
        /// 模块的分类节点（STR_FLAG 不为 "0"）；本地没有时向数据中心取并存为本地文件
        /// </summary>
        public static DataTable GetTreeCategoryTableFromFile(MacroDataType type)
        {
            string source = MongoDBConstant.DicTreeSource[type];
            string file = Path.Combine(CsmDefineFloder.LocalStorageRootDir, source + ".xml");
            DataTable dt = new DataTable(source);
            if (File.Exists(file))
            {
                dt.ReadXml(file);
                return dt;
            }
            DataTransmission req = new DataTransmission();
            req.DataSource = source;
            req.MaxResult = int.MaxValue;
            DataSet ds = ConstValues.App.DataQuery.Query(new List<DataTransmission> { req });
            if (ds == null || ds.Tables.Count == 0) return dt;
            DataTable all = ds.Tables[0];
            dt = all.Clone();
            dt.TableName = source;
            foreach (DataRow row in all.Rows)
            {
                if (Convert.ToString(row["STR_FLAG"]) != "0") dt.ImportRow(row);
            }
            dt.WriteXml(file, XmlWriteMode.WriteSchema);
            return dt;
        }

        public static void SaveSettingData(ExportSetting setting)
        {
            LocalJsonHelper.Instance.SaveJsonToLocal(JSONHelper.SerializeObject(setting), SettingFile);
        }

        public static void RemoveSetting()
        {
            if (File.Exists(SettingFile)) File.Delete(SettingFile);
        }

        public static bool TryGetSettingDataFromFile(out ExportSetting setting)
        {
            setting = null;
            string json = LocalJsonHelper.Instance.LoadLocalFileToJson(SettingFile);
            if (string.IsNullOrEmpty(json)) return false;
            setting = JSONHelper.DeserializeObject<ExportSetting>(json);
            return setting != null;
        }
    }
}
