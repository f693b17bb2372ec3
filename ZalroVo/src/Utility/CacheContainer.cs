/*
 * Keeps tree-category data in a static per-MacroDataType cache, loading it from DataTransformer on
 * a miss. Callers receive a new list each time, so their edits never alter the cached one.
 */
using System;
using System.Collections.Generic;
using ZalroVo.BLL;
using ZalroVo.Entity;
using ZalroVo.Model.Entity.Formula;
using ZalroVo.Model.Enum;


namespace ZalroVo.Utility
{
    public static class CacheContainer
    {
        private static Dictionary<MacroDataType, List<DetailBindingType>> TreeCacheData = new Dictionary<MacroDataType, List<DetailBindingType>>(5);
        /// <summary>
        /// 尝试从本地获得数据装载进树类别->录入产权地方，录入产权中央，国民条目数所需的数据
        /// </summary>
        /// <param name="type"></param>
        /// <param name="list"></param>
        /// <returns>true表示获得数据成功了,false:没获得成功</returns>
        public static bool TryParseLocalData2Cache(MacroDataType type, out List<DetailBindingType> list)
        {
            list = null;
            List<DetailBindingType> originlist = null;
            try
            {
                // A missing key, a null entry and an empty list all count as misses, so empty
                // results are fetched again on every call.
                if ((!TreeCacheData.TryGetValue(type, out originlist)) || originlist == null || originlist.Count == 0)
                {
                    originlist = DataTransformer.GetTreeCategoryDataFromLocal(type);
                    TreeCacheData[type] = originlist;
                }
                if (originlist == null) { return false; }//无法正常获得数据
                if (originlist.Count == 0) { return false; }
                // The copy is shallow: the list is new, but its DetailBindingType items are shared
                // with the cache.
                list = new List<DetailBindingType>(originlist);
                return true;
            }
            catch (Exception ex)
            {
                Logger.Write(ex);
                // The exception is logged and then rethrown, and the out list stays null.
                throw;
            }
        }
    }
}
