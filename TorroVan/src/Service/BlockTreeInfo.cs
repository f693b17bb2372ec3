using System.Runtime.InteropServices;

namespace TorroVan.Service 
{
    /// <summary>
    /// 板块树结果类
    /// </summary>
    /// <remarks>BlockSectorEntity</remarks>
    public struct BlockTreeInfo
    {
        /// <summary>
        /// 板块代码（数据库表中板块的主键，删除用此代码）
        /// </summary>
        /// <remarks>character 6</remarks>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 60)]
        public string PublishCode;
        /// <summary>
        /// 板块名称
        /// </summary>
        /// <remarks>character 20</remarks>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 40)]
        public string PublishName;
        /// <summary>
        /// 父板块代码（查找此板块的父板块用此代码，此板块类型与父板块类型相同，如无父板块，返回板块自身代码）
        /// </summary>
        /// <remarks>character 6</remarks>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
        public string ParentCode;
        /// <summary>
        /// 板块类型代码（行业(06001)，地域(06002)，概念(06003)、指数(06008)、基金（11009)、基金公司（11008）、利率（07009）、期货（07008）、债券（07007）、外汇（12007）、自定义(07999)）
        /// </summary>
        /// <remarks>character 10</remarks>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 10)]
        public string CategoryCode;
        /// <summary>
        /// 板块类型名称
        /// </summary>
        /// <remarks>character 20</remarks>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 40)]
        public string CategoryName;
        /// <summary>
        /// 看盘选择的模板类型（单式报价表，多式报价表，综合列表，股票排名，行业地域，持仓基金，持仓排名，持仓基金表，单台基金）
        /// </summary>
        /// <remarks>character 21</remarks>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
        public string QuotoTemplateType;
        public int OrderNum;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 5)]
        public string Type;
    }
}
