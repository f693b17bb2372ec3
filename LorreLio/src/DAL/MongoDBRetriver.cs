/*
 * Static gateway for favorite folder menus and the reports stored in them. Each operation fills a
 * request object, serializes it to JSON with CustJsonHelper, sends it through the shared
 * DataQuery's QueryIndex, and deserializes the reply into a model type. The DataQuery is taken
 * from the IApp service on first use and reused by every later call. The menu calls return FavMenu
 * objects. The report calls return an integer result code.
 */
using System.Collections.Generic;

using LorreLio.Models;
using DorsaTec;
using CyriTo;
using LanraVel;

namespace LorreLio.DAL
{
    public sealed class MongoDBRetriver
    {
        public const string FIELD_ISPICTURE = "INT_ISPICTURE";
        public const string FIELD_DEFAULTCHECKED = "INT_DAFCHECKED";
        public const string FIELD_CODE = "STR_ENAME";
        public const string FIELD_NAME = "STR_CNAME";
        /// <summary>
        /// FIELD_SORTSEQ and FIELD_ORDERID hold the same column name.
        /// </summary>
        public const string FIELD_SORTSEQ = "STR_PAIXU";
        public const string FIELD_PARENTCODE = "STR_PARENDT";
        public const string FIELD_CATEGORY = "STR_CATEGORY";
        public const string FIELD_ORDERID = "STR_PAIXU";
        public const string SourceName = "FND_ZHIBIAOSHEZHI";
        static readonly string[] DesiredFields = { FIELD_SORTSEQ, FIELD_CODE, FIELD_PARENTCODE, FIELD_NAME, FIELD_DEFAULTCHECKED, FIELD_ISPICTURE };

        private static DataQuery _uniqueQuery;
        /// <summary>
        /// Lazily resolves IApp through ServiceHelper on first access and caches its DataQuery.
        /// Later calls return that same instance, even if the service later exposes a different
        /// one.
        /// </summary>
        public static DataQuery UniqueQuery
        {
            get
            {
                if (_uniqueQuery == null)
                {
                    var  app = ServiceHelper.GetService<IApp>();
                    _uniqueQuery = app.DataQuery;
                }
                return _uniqueQuery;
            }
        }

        public static string CastObj2JsonCmd(object obj)
        {
            return CustJsonHelper.Serialize(obj);
        }

        /// <summary>
        /// Sends an empty GetFavMenu request and returns the records list from the reply. It throws
        /// if the reply deserializes to null.
        /// </summary>
        public static List<FavMenu> GetAllMenus()
        {
            var obj = new GetFavMenu();
            var cmd = CastObj2JsonCmd(obj);
            var retJsonStr = UniqueQuery.QueryIndex(cmd).ToString();
            var jsonReturnObj = CustJsonHelper.DeSerialize<AllMenusReturn>(retJsonStr);
            return jsonReturnObj.records;
        }

        /// <summary>
        /// The operate field is the enum member's name as text, for example "add". The server's
        /// reply is deserialized directly as the resulting FavMenu.
        /// </summary>
        public static FavMenu AddMenu(string menuName)
        {
            var obj = new SetFavMenu();
            obj.operate = MenuOperate.add.ToString();
            obj.name = menuName;
            var cmd = CustJsonHelper.Serialize(obj);
            var retJsonStr = UniqueQuery.QueryIndex(cmd).ToString();
            return CustJsonHelper.DeSerialize<FavMenu>(retJsonStr);
        }
        /// <summary>
        /// Sends operate "delete" with only the id set, leaving name at its default.
        /// </summary>
        public static FavMenu DeleteMenu(string menuId)
        {
            var obj = new SetFavMenu();
            obj.operate = MenuOperate.delete.ToString();
            obj.id = menuId;
            var cmd = CustJsonHelper.Serialize(obj);
            var retJsonStr = UniqueQuery.QueryIndex(cmd).ToString();
            return CustJsonHelper.DeSerialize<FavMenu>(retJsonStr);
        }

        /// <summary>
        /// Sends operate "update" carrying both the id and the new name.
        /// </summary>
        public static FavMenu RenameMenu(string menuId, string menuName)
        {
            var obj = new SetFavMenu();
            obj.operate = MenuOperate.update.ToString();
            obj.id = menuId;
            obj.name = menuName;
            var cmd = CustJsonHelper.Serialize(obj);
            var retJsonStr = UniqueQuery.QueryIndex(cmd).ToString();
            return CustJsonHelper.DeSerialize<FavMenu>(retJsonStr);
        }

        /// <summary>
        /// Adds one report to the target folder, which is identified by tarMenu.id. A null tarMenu
        /// throws before any request is sent.
        /// </summary>
        public static int AddContent2Menu(Rpt rpt, FavMenu tarMenu)
        {
            int ret = -1;

            var obj = new SetFavRpt();
            obj.operate = RptOperate.add.ToString();

            obj.tarMenuId = tarMenu.id;//目标收藏夹
            // Whatever state SetFavRpt starts in, each branch leaves infos holding exactly the one
            // report passed in.
            if (obj.infos != null)
            {
                if (obj.infos.Count > 0)
                {
                    obj.infos.Clear();
                    obj.infos.Add(rpt);
                }
                else
                {
                    obj.infos.Add(rpt);
                }
            }
            else
            {
                //创建新的
                obj.infos = new List<Rpt>();
                obj.infos.Add(rpt);
            }
            string cmd = CustJsonHelper.Serialize(obj);
            var retJsonStr = UniqueQuery.QueryIndex(cmd).ToString();
            var m = CustJsonHelper.DeSerialize<AddRptReturn>(retJsonStr);

            // If the reply deserializes to null, -1 is returned. If it is non-null but result is
            // not an integer, TryParse has already set ret to 0, so 0 is returned. Example: result
            // "3" returns 3, result "ok" returns 0.
            if (m != null && int.TryParse(m.result, out ret))
            {
                return ret;
            }
            return ret;

        }

        /// <summary>
        /// Moves reports from oriMenuId to tarMenuId with operate "update". As in AddContent2Menu,
        /// infos ends up holding exactly the given reports.
        /// </summary>
        internal static int ChangeContentMenu(List<Rpt> rpts, string oriMenuId, string tarMenuId)
        {
            int ret = -1;

            var obj = new SetFavRpt();
            obj.operate = RptOperate.update.ToString();
            obj.oriMenuId = oriMenuId;

            obj.tarMenuId = tarMenuId;//目标收藏夹
            if (obj.infos != null)
            {
                if (obj.infos.Count > 0)
                {
                    obj.infos.Clear();
                    obj.infos.AddRange(rpts);
                }
                else
                {
                    obj.infos.AddRange(rpts);
                }
            }
            else
            {
                //创建新的
                obj.infos = new List<Rpt>();
                obj.infos.AddRange(rpts);
            }
            string cmd = CustJsonHelper.Serialize(obj);
            var retJsonStr = UniqueQuery.QueryIndex(cmd).ToString();
            var m = CustJsonHelper.DeSerialize<AddRptReturn>(retJsonStr);

            // The return rule matches AddContent2Menu: -1 for a null reply, 0 for a non-numeric
            // result, otherwise the parsed number.
            if (m != null && int.TryParse(m.result, out ret))
            {
                return ret;
            }
            return ret;
        }
    }
}
