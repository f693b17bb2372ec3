namespace IxreBex.Utils
{
    /// <summary>
    /// 常量 配置管理 枚举 信息类处理 类 IxreBex 条件选股模块命名
    /// </summary>
    class Const
    {
        /// <summary>
        /// 条件选股模板文件夹路径
        /// </summary>
        public const string StockTemplatePath = @"IxreBex\";
       /// <summary>
       /// 条件选股模板XMl文件
       /// </summary>
        public const string TemplateNamesXMLFile = "TemplateNames.xml";
        /// <summary>
        /// 条件选股模板文件
        /// </summary>
        public const string TemplateFileName = "CASE_DEFINE.im";


        /// <summary>
        /// 股票 条件选股 相关功能
        /// </summary>
        public const string STOCKMODULES = "STOCKMODULES";
        /// <summary>
        /// 债券 条件选股 相关功能
        /// </summary>
        public const string BONDMODULES = "BONDMODULES";
        /// <summary>
        /// 基金 条件选股 相关功能
        /// </summary>
        public const string FUNDMODULES = "FUNDMODULES";
        /// <summary>
        /// 期货 条件选股 相关功能
        /// </summary>
        public const string FUTUREMODULES = "FUTUREMODULES";
        /// <summary>
        /// 板块 模块 相关功能
        /// </summary>
        public const string BLOCKMODULES = "BLOCKMODULES";
        /// <summary>
        /// 名称
        /// </summary>
        public const string NAME = "NAME";
        /// <summary>
        /// 名称
        /// </summary>
        public const string PATH = "PATH";


    }
}
