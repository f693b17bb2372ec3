using System.Collections.Generic;
using CyriTo;

namespace LorreLio.Models
{
    /// <summary>
    /// 资讯收藏夹目录
    /// </summary>
    public class FavMenu
    {
        public FavMenu()
        {
        }

        public FavMenu(string id, string name)
        {
            this.id = id;
            this.name = name;
        }

        public string id { get; set; }
        public string name { get; set; }
    }

    /// <summary>
    /// 收藏的一条资讯(报告)
    /// </summary>
    public class Rpt
    {
        public Rpt()
        {
        }

        /// <param name="id">资讯编号</param>
        /// <param name="infotype">资讯类别(H1新闻 H2公告 H3研报 H4法规)</param>
        public Rpt(string id, string infotype)
        {
            this.id = id;
            this.infotype = infotype;
        }

        public string id { get; set; }
        public string infotype { get; set; }
    }

    /// <summary>
    /// 取用户的全部收藏夹目录的命令
    /// </summary>
    public class GetFavMenu
    {
        public string request { get { return "getFavMenu"; } }
        public string cid { get { return Authentication.UserID; } }
    }

    /// <summary>
    /// 收藏夹目录的增、删、改名命令
    /// </summary>
    public class SetFavMenu
    {
        public string request { get { return "setFavMenu"; } }
        public string cid { get { return Authentication.UserID; } }
        /// <summary>add / delete / update (MenuOperate)</summary>
        public string operate { get; set; }
        public string id { get; set; }
        public string name { get; set; }
    }

    /// <summary>
    /// 收藏资讯(add：收入tarMenuId)或变更其目录(update：从oriMenuId移到tarMenuId)的命令
    /// </summary>
    public class SetFavRpt
    {
        public string request { get { return "setFavRpt"; } }
        public string cid { get { return Authentication.UserID; } }
        /// <summary>add / update / delete (RptOperate)</summary>
        public string operate { get; set; }
        public string oriMenuId { get; set; }
        public string tarMenuId { get; set; }
        public List<Rpt> infos { get; set; }
    }

    /// <summary>
    /// getFavMenu的应答
    /// </summary>
    public class AllMenusReturn
    {
        public List<FavMenu> records { get; set; }
    }

    /// <summary>
    /// setFavRpt的应答：result为处理的资讯条数
    /// </summary>
    public class AddRptReturn
    {
        public string result { get; set; }
    }
}
