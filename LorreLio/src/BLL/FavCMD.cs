/*
 * Manages the favourites folders. Each create, delete or rename goes to DAL.MongoDBRetriver first,
 * and the change is copied into the shared id-to-name cache Commons.DicMenuList only when that
 * call returns without throwing. GetLatestMenu and GetLatestMenuWithRoot fill the cache from the
 * database on a call that finds it empty. Once the cache holds entries, later calls build their
 * BindingType lists from it alone and do not query the database. Adding or moving content counts
 * as a success when the data layer returns a positive count, and each outcome comes with a fixed
 * message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LanraVel;
using LorreLio.Models;

namespace LorreLio.BLL
{
    public class FavCMD
    {
        private static FavMenu RootMenu = new FavMenu("0", "资讯收藏夹");

        /// <summary>
        /// One static root node with id "0". The same object is reused as the first item of every
        /// list returned by the with-root methods. It differs from folder items in its third,
        /// fourth and sixth arguments, which folder items set to "0".
        /// </summary>
        private static BindingType RootNodeData = new BindingType("0", "资讯收藏夹",
            "99999",
            "1", RootMenu, "1");

        /// <summary>
        /// Returns false when the data layer gives null or an empty list, and items may then be
        /// null.
        /// </summary>
        private static bool TryGetAllMenu(out List<FavMenu> items)
        {
            items = DAL.MongoDBRetriver.GetAllMenus();
            if (items == null || items.Count == 0)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// 目录是否已经存在
        /// </summary>
        /// <param name="newMenuName"></param>
        /// <returns></returns>
        public static bool NameExist(string newMenuName)
        {
            // Compares exactly and case-sensitively, and only against the names held in
            // Commons.DicMenuList. A folder that is in the database but not yet cached is reported
            // as absent.
            bool exist = false;

            foreach (string name in Commons.DicMenuList.Values)
            {
                if (name == newMenuName)
                {
                    exist = true;
                    break;
                }
            }

            return exist;
        }

        /// <summary>
        /// 增加收藏夹目录
        /// </summary>
        /// <param name="newMenuName"></param>
        /// <param name="result"></param>
        /// <returns></returns>
        public static bool TryAddMenu(string newMenuName, out FavMenu result)
        {
            bool res = false;
            result = null;

            // Null or empty names are rejected before any database call, and result stays null.
            if (string.IsNullOrEmpty(newMenuName))
            {
                return false;
            }

            try
            {
                result = DAL.MongoDBRetriver.AddMenu(newMenuName);

                KeyValuePair<string, string> menu = new KeyValuePair<string, string>(result.id, result.name);
                // The cache is written only after AddMenu returns. Assigning through the indexer
                // means a repeated id overwrites its name instead of throwing.
                Commons.DicMenuList[menu.Key] = menu.Value;
                res = true;
            }
            catch (Exception ex)
            {
                // Any failure, including a null result from AddMenu reaching result.id, is shown
                // to the user and reported as false, so result may be null here.
                Commons.Show(ex.Message);
                res = false;
            }

            return res;
        }

        /// <summary>
        /// 删除收藏目录
        /// </summary>
        /// <param name="delMenuId"></param>
        /// <param name="returnMenu"></param>
        /// <returns></returns>
        public static bool TryDeleteMenu(string delMenuId, out FavMenu returnMenu)
        {
            bool res = false;
            returnMenu = null;

            if (string.IsNullOrEmpty(delMenuId))
            {
                return false;
            }

            try
            {
                returnMenu = DAL.MongoDBRetriver.DeleteMenu(delMenuId);

                // Remove does nothing for an id that is not cached, so deleting an uncached folder
                // still succeeds once the database call returns.
                Commons.DicMenuList.Remove(delMenuId);

                res = true;
            }
            catch (Exception ex)
            {
                Commons.Show(ex.Message);
                res = false;
            }

            return res;
        }

        /// <summary>
        /// 修改收藏目录名称
        /// </summary>
        /// <param name="oriMenuId"></param>
        /// <param name="newMenuName"></param>
        /// <param name="returnMenu"></param>
        /// <returns></returns>
        public static bool TryRenameMenu(string oriMenuId, string newMenuName, out FavMenu returnMenu)
        {
            bool res = false;
            returnMenu = null;

            if (string.IsNullOrEmpty(oriMenuId))
            {
                return false;
            }

            try
            {
                returnMenu = DAL.MongoDBRetriver.RenameMenu(oriMenuId, newMenuName);
                // The cache key comes from the returned folder's id, not from oriMenuId. Only the
                // id is checked for emptiness, and newMenuName is passed to the data layer as
                // given.
                Commons.DicMenuList[returnMenu.id] = newMenuName;
                res = true;
            }
            catch (Exception ex)
            {
                Commons.Show(ex.Message);
                res = false;
            }

            return res;
        }

        /// <summary>
        /// 简单收藏
        /// </summary>
        /// <param name="rpt"></param>
        /// <param name="tarMenu">收藏目标目录</param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public static bool TryAddContent2Menu(Rpt rpt, FavMenu tarMenu, out string msg)
        {
            // Exceptions from the data layer are not caught here. A zero or negative count gives
            // the failure message.
            int result = DAL.MongoDBRetriver.AddContent2Menu(rpt, tarMenu);

            if (result > 0)
            {
                msg = "收藏成功!";
                return true;
            }
            else
            {
                msg = "收藏失败!";
                return false;
            }
        }

        /// <summary>
        /// 变更收藏目录
        /// </summary>
        /// <param name="rpts"></param>
        /// <param name="oriMenuId"></param>
        /// <param name="tarMenuId"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public static bool TryChangeContentMenu(List<Rpt> rpts, string oriMenuId, string tarMenuId, out string msg)
        {
            // All the given items move from oriMenuId to tarMenuId in one data-layer call. Any
            // positive count, even one smaller than rpts.Count, is treated as success.
            int result = DAL.MongoDBRetriver.ChangeContentMenu(rpts, oriMenuId, tarMenuId);

            if (result > 0)
            {
                msg = "变更目录成功!";
                return true;
            }
            else
            {
                msg = "变更目录失败！";
                return false;
            }
        }

        /// <summary>
        /// 系统资源的更新方法
        /// </summary>
        /// <param name="oldMenu"></param>
        /// <param name="newMenu"></param>
        /// <param name="result"></param>
        /// <returns></returns>
        public static bool UpdateMenu(FavMenu oldMenu, FavMenu newMenu, out FavMenu result)
        {
            result = null;
            return false;
        }

        /// <summary>
        /// 系统资源的删除方法
        /// </summary>
        /// <param name="oriMenu"></param>
        /// <param name="result"></param>
        /// <returns></returns>
        public static bool TryDeleteMenu(FavMenu oriMenu, out FavMenu result)
        {
            result = null;
            return false;
        }

        /// <summary>
        /// Returns folder items without the root. When the cache is empty, it queries the database,
        /// skips entries with an empty id and caches the rest; if the database has no folders, it
        /// returns null rather than an empty list. If every entry has an empty id, the cache stays
        /// empty and the next call queries again.
        /// </summary>
        internal static List<BindingType> GetLatestMenu()
        {
            List<BindingType> res = null;
            List<FavMenu> items = null;
            if (Commons.DicMenuList.Count == 0)
            {
                if (TryGetAllMenu(out items))
                {
                    if (items.Count == 0)
                    {
                        return res;
                    }

                    res = new List<BindingType>(items.Count);
                    BindingType tmpItem;
                    foreach (FavMenu item in items)
                    {
                        if (!string.IsNullOrEmpty(item.id))
                        {
                            // Items built from database rows keep the full FavMenu object, whereas
                            // lists rebuilt from the cache carry new FavMenu objects holding only
                            // the id and name.
                            tmpItem = new BindingType(
                                item.id,
                                item.name,
                                "0",
                                "0",
                                item,
                                "0"
                                );

                            res.Add(tmpItem);
                            Commons.DicMenuList[item.id] = item.name;
                        }
                    }
                }
            }
            else
            {
                // On this path the order follows the dictionary's enumeration, not the database.
                res = Transform2SubMenuList(Commons.DicMenuList);
            }

            return res;
        }

        /// <summary>
        /// Follows the same flow as GetLatestMenu but puts the shared RootNodeData first. For
        /// example, three folders from the database give four items: the root, then the three
        /// folders.
        /// </summary>
        internal static List<BindingType> GetLatestMenuWithRoot()
        {
            List<BindingType> res = null;
            List<FavMenu> items = null;
            if (Commons.DicMenuList.Count == 0)
            {
                if (TryGetAllMenu(out items))
                {
                    if (items.Count == 0)
                    {
                        return res;
                    }

                    res = new List<BindingType>(items.Count);
                    // The root is added before filtering, so if every folder has an empty id the
                    // list holds only the root.
                    res.Add(RootNodeData);
                    BindingType tmpItem;
                    foreach (FavMenu item in items)
                    {
                        if (!string.IsNullOrEmpty(item.id))
                        {
                            tmpItem = new BindingType(
                                item.id,
                                item.name,
                                "0",
                                "0",
                                item,
                                "0"
                                );

                            res.Add(tmpItem);
                            Commons.DicMenuList[item.id] = item.name;
                        }
                    }
                }
            }
            else
            {
                res = Transform2TreeData(Commons.DicMenuList);
            }

            return res;
        }

        /// <summary>
        /// 收藏目录格式转换成树绑定源（含根节点）
        /// </summary>
        /// <param name="cache"></param>
        /// <returns></returns>
        public static List<BindingType> Transform2TreeData(Dictionary<string, string> cache)
        {
            int num = cache.Count;
            List<BindingType> items = new List<BindingType>(num);
            items.Add(RootNodeData);
            BindingType subItem;
            FavMenu menu;
            foreach (KeyValuePair<string, string> pair in cache)
            {
                // Each cache entry becomes a new FavMenu with just its id and name. An empty cache
                // gives a list holding only the root.
                menu = new FavMenu(pair.Key, pair.Value);
                subItem = new BindingType(menu.id, menu.name, "0", "0", menu, "0");
                items.Add(subItem);
            }

            return items;
        }

        /// <summary>
        /// 收藏目录格式转换成树绑定源
        /// </summary>
        /// <param name="cache"></param>
        /// <returns></returns>
        public static List<BindingType> Transform2SubMenuList(Dictionary<string, string> cache)
        {
            int num = cache.Count;
            List<BindingType> items = new List<BindingType>(num);
            BindingType subItem;
            FavMenu menu;
            foreach (KeyValuePair<string, string> pair in cache)
            {
                // Same as Transform2TreeData but without the root, so an empty cache gives an
                // empty list, never null.
                menu = new FavMenu(pair.Key, pair.Value);
                subItem = new BindingType(menu.id, menu.name, "0", "0", menu, "0");
                items.Add(subItem);
            }

            return items;
        }
    }
}
