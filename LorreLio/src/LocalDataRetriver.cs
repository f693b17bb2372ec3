using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using CyriTo;
using LanraVel;
using LorreLio.DAL;
using LorreLio.Models;

namespace LorreLio
{
    /// <summary>
    /// 本地数据：全局数据包里的基金指标设置表，以及用户的选择(最近收藏到的目录、选中的指标)
    /// </summary>
    public static class LocalDataRetriver
    {
        /// <summary>
        /// 全局数据包的必要数据目录
        /// </summary>
        private const string NecessaryData = "NecessaryData";
        /// <summary>
        /// 用户最近收藏到的目录
        /// </summary>
        private const string UserFavMenuFile = "FavMenu.json";
        /// <summary>
        /// 用户选中的基金指标(一级节点 -> 明细指标ID)
        /// </summary>
        private const string UserIndicatorFile = "FundIndicator.json";

        /// <summary>
        /// 读用户最近收藏到的目录；没有时返回false
        /// </summary>
        public static bool TryGetUserFavMenu(out FavMenu favMenu)
        {
            favMenu = Read<FavMenu>(UserFavMenuFile);
            return favMenu != null && !string.IsNullOrEmpty(favMenu.id);
        }

        /// <summary>
        /// 记下用户最近收藏到的目录
        /// </summary>
        public static void SaveUserFavMenu(FavMenu favMenu)
        {
            Write(UserFavMenuFile, favMenu);
        }

        /// <summary>
        /// 读全局数据包里的基金指标设置表(SdataDir\NecessaryData\FND_ZHIBIAOSHEZHI，json的DataSet)；
        /// 文件没有或读不出时返回false
        /// </summary>
        public static bool TryGetTreeDataFromFile(out DataTable dt)
        {
            dt = null;
            try
            {
                IApp app = ServiceHelper.GetService<IApp>();
                string path = Path.Combine(Path.Combine(app.SdataDir, NecessaryData), MongoDBRetriver.SourceName);
                if (!File.Exists(path))
                {
                    LogWriter.Write("基金指标", "指标设置文件不存在:" + path, LogScope.Error);
                    return false;
                }
                DataSet ds = JSONHelper.DeserializeObject<DataSet>(File.ReadAllText(path));
                dt = ds.Tables[0];
            }
            catch (Exception ex)
            {
                LogWriter.Write("基金指标", "读取指标设置出现异常:" + ex.Message, LogScope.Error);
                dt = null;
            }
            return dt != null;
        }

        /// <summary>
        /// 读用户选中过的指标(一级节点Id -> 明细指标ID)；没有时返回false
        /// </summary>
        public static bool TryGetUserDataFromCache(out SortedList<int, List<string>> data)
        {
            data = Read<SortedList<int, List<string>>>(UserIndicatorFile);
            return data != null && data.Count > 0;
        }

        /// <summary>
        /// 保存用户选中的指标
        /// </summary>
        public static void SaveUserSlectedData(SortedList<int, List<string>> data)
        {
            Write(UserIndicatorFile, data);
        }

        private static T Read<T>(string file) where T : class
        {
            string path = Path.Combine(Authentication.UserInfoDir, file);
            try
            {
                return File.Exists(path) ? JSONHelper.DeserializeObject<T>(File.ReadAllText(path)) : null;
            }
            catch (Exception ex)
            {
                LogWriter.Write("LorreLio", "读取用户数据" + path + "出现异常:" + ex.Message, LogScope.Error);
                return null;
            }
        }

        private static void Write(string file, object data)
        {
            string path = Path.Combine(Authentication.UserInfoDir, file);
            try
            {
                File.WriteAllText(path, JSONHelper.SerializeObject(data));
            }
            catch (Exception ex)
            {
                LogWriter.Write("LorreLio", "保存用户数据" + path + "出现异常:" + ex.Message, LogScope.Error);
            }
        }
    }
}
