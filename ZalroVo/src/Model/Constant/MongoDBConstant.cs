/*
 * Holds the fixed lookup data for the macro and industry indicator modules, all keyed by
 * MacroDataType: backend command templates, source collection names, column key names, search
 * codes and display switches. String constants are declared first. The static constructor then
 * copies them into twelve public dictionaries, so a caller picks a module type once and reads
 * every setting for it from the maps instead of naming the constants. The constructor runs once,
 * before the first use of any static member, and the class never writes to the maps after that.
 * Most maps hold 21 keys; DicTreeSource and DictSearchIndex also hold All, so indexing any other
 * map with All throws KeyNotFoundException.
 */
using System.Collections.Generic;
using MacroDataType = ZalroVo.Model.Enum.MacroDataType;
using ZalroVo.Model.Enum;

namespace ZalroVo.Model.Constant
{
    /// <summary>
    /// Every member is static, so the class is used by type name and an instance adds nothing. The
    /// readonly dictionary and array fields fix only the references, so their contents can still be
    /// changed by any caller.
    /// </summary>
    public class MongoDBConstant
    {
        #region 数据提取命令
        /// <summary>
        /// edb数据提取命令
        /// </summary>
        private const string EDBExtractDataCommond = "$-edb\r\n$indicate(name={0})";
        /// <summary>
        /// 利率数据提取命令
        /// </summary>
        private const string BondExtractDataCommond = "$-bond\r\n$indicate(name={0})";
        /// <summary>
        /// 大宗数据提取命令
        /// </summary>
        private const string FutureExtractDataCommond = "$-future\r\n$indicate(name={0})";
        /// <summary>
        /// 大宗商品数据提取命令
        /// </summary>
        private const string FutureNewExtractDataCommond = "$-futurenew\r\n$indicate(name={0})";
        /// <summary>
        /// 铜产业链数据提取命令
        /// </summary>
        private const string CopperExtractDataCommond = "$-copper\r\n$indicate(name={0})";
        /// <summary>
        /// 铝产业链数据提取命令
        /// </summary>
        private const string AluminumExtractDataCommond = "$-alum\r\n$indicate(name={0})";
        /// <summary>
        /// 有色金属经济数据库数据提取命令
        /// </summary>
        private const string NonferrousMetalsxtractDataCommond = "$-nofer\r\n$indicate(name={0})";

        /// <summary>
        /// 钢铁产业链数据提取命令
        /// </summary>
        private const string SteelExtractDataCommond = "$-steel\r\n$indicate(name={0})\r\n";

        /// <summary>
        /// 世界银行数据提取命令
        /// </summary>
        private const string WorldBankExtractDataCommond = "$-wordblank\r\n$indicate(name={0})\r\n";

        /// <summary>
        /// 贵金属产业链数据提取命令
        /// </summary>
        private const string GoldMetalExtractDataCommond = "$-goldmetal\r\n$indicate(name={0})\r\n";

        /// <summary>
        /// 菜籽油产业链数据提取命令
        /// </summary>
        private const string CanolaExtractDataCommond = "$-canola\r\n$indicate(name={0})\r\n";

        #endregion

        #region  树状图数据命令
        /// <summary>
        /// EDB树状图命令
        /// </summary>
        private const string EDBTreeCommond = "$-edb\r\nindicatetree(name={0}|columns={1})";
        /// <summary>
        /// 利率树状图命令
        /// </summary>
        private const string RateTreeCommond = "$-bond\r\nindicatetree(name={0}|columns={1})";
        /// <summary>
        /// 大宗商品树状图命令
        /// </summary>
        private const string FutureTreeCommond = "$-future\r\nindicatetree(name={0}|columns={1})";
        /// <summary>
        /// 大宗商品树状图命令
        /// </summary>
        private const string FutureNewTreeCommond = "$-futurenew\r\n$indicatetree(name={0}|columns={1})";
        /// <summary>
        /// EDB树状图命令
        /// </summary>
        private const string EstateTreeCommond = "$-edb\r\nindicatetree(name={0}|columns={1}|treetype=2)";
        /// <summary>
        /// 铜产业链树状图命令
        /// </summary>
        private const string CopperTreeCommond = "$-edb\r\nindicatetree(name={0}|columns={1}|treetype=1)";
        /// <summary>
        /// 铝产业链树状图命令
        /// </summary>
        private const string AluminumTreeCommond = "$-alum\r\n$indicatetree(name={0}|columns={1})";
        /// <summary>
        /// 有色金属经济数据库树状图命令
        /// </summary>
        private const string NonferrousMetalsTreeCommond = "$-nofer\r\n$indicatetree(name={0}|columns={1})";

        /// <summary>
        /// 沥青产业链树状图命令
        /// </summary>
        private const string AsphaltTreeCommond = "$-asphalt\r\n$indicatetree(name={0}|columns={1})";
        /// <summary>
        /// 动力煤产业链树状图命令
        /// </summary>
        private const string SteamCoalTreeCommond = "$-thermal\r\n$indicatetree(name={0}|columns={1})";
        /// <summary>
        /// 信息技术行业链树状图命令
        /// </summary>
        private const string ITTreeCommond = "$-it\r\n$indicatetree(name={0}|columns={1})";
        /// <summary>
        /// 天然橡胶产业链树状图命令
        /// </summary>
        private const string RubberTreeCommond = "$-thermalrubber\r\n$indicatetree(name={0}|columns={1})";
        /// <summary>
        /// 石油产业链树状图命令
        /// </summary>
        private const string OilTreeCommond = "$-oilthermal\r\n$indicatetree(name={0}|columns={1})";
        /// <summary>
        /// 化工产业链树状图命令
        /// </summary>
        private const string ChemicalTreeCommond = "$-thermalchemical\r\n$indicatetree(name={0}|columns={1})";
        /// <summary>
        /// 大豆产业链树状图命令
        /// </summary>
        private const string SoybeanTreeCommond = "$-soybean\r\n$indicatetree(name={0}|columns={1})";

        /// <summary>
        /// 钢铁产业链树状图命令
        /// </summary>
        private const string SteelTreeCommond = "$-steel\r\n$indicatetree(name={0}|columns={1})\r\n";

        /// <summary>
        /// 世界银行树状图命令
        /// </summary>
        private const string WorldBankTreeCommond = "$-wordblank\r\n$indicatetree(name={0}|columns={1})\r\n";

        /// <summary>
        /// 贵金属产业链树状图命令
        /// </summary>
        private const string GoldMetalTreeCommond = "$-goldmetal\r\n$indicatetree(name={0}|columns={1})\r\n";

        /// <summary>
        /// 菜籽油产业链树状图命令
        /// </summary>
        private const string CanolaTreeCommond = "$-canola\r\n$indicatetree(name={0}|columns={1})\r\n";

        #endregion
        /// <summary>
        /// No map holds this template, so code that needs it names it directly. {0} takes the
        /// indicator name and {1} the column list, and it carries treetype=1, the same option the
        /// Copper tree command uses.
        /// </summary>
        internal const string IndicatorsCommond = "$-edb\r\n$indicatedetaile(name={0}|columns={1}|treetype=1)";
        /// <summary>
        /// Takes only the name in {0}. Like the Steel, WorldBank, GoldMetal and Canola templates,
        /// it ends with a CRLF after the command line.
        /// </summary>
        internal const string ExcelExtratCommamd = "$-edb\r\n$indicateupdate(name={0})\r\n";

        #region China TreeDB Name

        /// <summary>
        /// Public const values are copied into each assembly that reads them when that assembly is
        /// compiled, so changing a collection name here also means rebuilding those callers.
        /// DicTreeSource reads this constant for the China key.
        /// </summary>
        public const string ChinaTreeSourceName = "EDB_MACRO_INDICATOR_TEST";

        /// <summary>
        /// Value collection for China; DicValueSource pairs it with ChinaTreeSourceName under the
        /// same key.
        /// </summary>
        public const string ChinaValueSourceName = "EDB_MACRO_INDICATOR_VALUE";

        #endregion

        #region Industry TreeDB Name

        /// <summary>
        /// Tree collection for Industry, read by DicTreeSource for the Industry key.
        /// </summary>
        public const string IndustryTreeSourceName = "EDB_INDUSTRY_INDICATOR_TEST";

        /// <summary>
        /// Value collection for Industry. DicValueSource also returns it for Future and FutureNew,
        /// so those three modules share one value name.
        /// </summary>
        public const string IndustryValueSourceName = "EDB_INDUSTRY_INDICATOR_VALUE";

        #endregion

        #region Global TreeDB Name

        /// <summary>
        /// Tree collection for Global, read by DicTreeSource for the Global key.
        /// </summary>
        public const string GlobalTreeSourceName = "EDB_GLOBAL_INDICATOR_TEST";
        /// <summary>
        /// Value collection for Global; unlike Future and FutureNew, Global does not share the
        /// Industry value name.
        /// </summary>
        public const string GlobalValueSourceName = "EDB_GLOBAL_INDICATOR_VALUE";
        #endregion

        #region Rate TreeDB Name

        /// <summary>
        /// Rate
        /// </summary>
        public const string RateTreeSourceName = "YIEL_STANDARDYC_TREE";

        #endregion

        #region Future TreeDB Name

        /// <summary>
        /// DicTreeSource reads this constant for Future, so editing the text here changes both
        /// direct reads and map lookups.
        /// </summary>
        public const string EDB_FUTURE_INDICATOR = "EDB_FUTURE_INDICATOR_TEST";

        #endregion

        #region Futurenew TreeDB Name

        /// <summary>
        /// Tree collection for FutureNew. It differs from the Future tree name, yet both modules
        /// map to the same value collection in DicValueSource.
        /// </summary>
        public const string EDB_FutureNew_INDICATOR = "EDB_FUTURE_INDICATOR_TEST_NEW";

        #endregion

        #region Estate TreeDB Name

        /// <summary>
        /// Tree collection for Estate. Its value entry in DicValueSource is the literal
        /// "UNDEFINED".
        /// </summary>
        public const string EDB_ESTATE_INDICATOR = "EDB_INDUSTRY_ESTATE_TEST";

        #endregion

        #region copper TreeDB Name

        /// <summary>
        /// Tree collection for Copper, read by DicTreeSource for the Copper key.
        /// </summary>
        public const string EDB_COPPER_INDICATOR = "EDB_IC_COPPER_TEST";

        #endregion

        #region Aluminum TreeDB Name

        /// <summary>
        /// Tree collection for Aluminum, read by DicTreeSource for the Aluminum key.
        /// </summary>
        public const string EDB_Aluminum_INDICATOR = "EDB_IC_ALUMINUM_TEST";

        #endregion

        #region NonferrousMetals TreeDB Name

        /// <summary>
        /// Tree collection for NonferrousMetals, read by DicTreeSource for that key.
        /// </summary>
        public const string EDB_NonferrousMetals_INDICATOR = "EDB_INDUSTRY_NONFER_TEST";

        #endregion


        #region Asphalt TreeDB Name

        /// <summary>
        /// Tree collection for Asphalt; like the other chain modules below it, it has its own tree
        /// name but no value name of its own.
        /// </summary>
        public const string EDB_Asphalt_INDICATOR = "EDB_IC_ASPHALT_TEST";

        #endregion

        #region SteamCoal TreeDB Name

        /// <summary>
        /// Tree collection for SteamCoal, read by DicTreeSource for that key.
        /// </summary>
        public const string EDB_SteamCoal_INDICATOR = "EDB_THERMAL_COAL_TEST";

        #endregion

        #region IT TreeDB Name

        /// <summary>
        /// Tree collection for IT, read by DicTreeSource for that key.
        /// </summary>
        public const string EDB_IT_INDICATOR = "EDB_INDUSTRY_IT_TEST";

        #endregion

        #region Rubber TreeDB Name

        /// <summary>
        /// Tree collection for Rubber, read by DicTreeSource for that key.
        /// </summary>
        public const string EDB_RUBBER_INDICATOR = "EDB_THERMAL_RUBBER_TEST";

        #endregion

        #region Oil TreeDB Name

        /// <summary>
        /// Tree collection for Oil, read by DicTreeSource for that key.
        /// </summary>
        public const string EDB_OIL_INDICATOR = "EDB_THERMAL_OIL_TEST";

        #endregion

        #region Chemical TreeDB Name

        /// <summary>
        /// Tree collection for Chemical, read by DicTreeSource for that key.
        /// </summary>
        public const string EDB_CHEMICAL_INDICATOR = "EDB_THERMAL_CHEMICAL_TEST";

        #endregion

        #region Soybean TreeDB Name

        /// <summary>
        /// Tree collection for Soybean, read by DicTreeSource for that key.
        /// </summary>
        public const string EDB_SOYBEAN_INDICATOR = "EDB_SOYBEAN_TEST";

        #endregion

        #region Steel TreeDB Name

        /// <summary>
        /// Tree collection for Steel, read by DicTreeSource for that key.
        /// </summary>
        public const string EDB_STEEL_INDICATOR = "EDB_STEEL_TEST";

        #endregion

        #region YieldValue TreeDB Name

        /// <summary>
        /// YieldValue
        /// </summary>
        public const string RateValueSourceName = "YIEL_STANDARDYC_VALUE";
        #endregion

        /// <summary>
        /// Unlike the public tree names above, the WorldBank, GoldMetal, Canola and All names are
        /// private. Outside code can reach them only through DicTreeSource.
        /// </summary>
        private const string EDB_WORLDBANK_INDICATOR = "EDB_WBGEN_INDICATOR_TEST";

        private const string EDB_GOLDMETAL_INDICATOR = "EDB_IC_GOLD_TEST";

        private const string EDB_CANOLA_INDICATOR = "EDB_AGRO_CANOLA_TEST";

        /// <summary>
        /// Only DicTreeSource maps this name, under the All key. All has no command, tree command,
        /// column or value entry in this class.
        /// </summary>
        private const string EDB_MACRO_ALL = "EDB_ALL_INDICATOR_TEST";

        /// <summary>
        /// Initial capacity passed to every map. It equals the 22 keys of DicTreeSource and
        /// DictSearchIndex, while the 21-key maps leave one slot spare. It is only a starting size:
        /// Dictionary grows if more keys are added, so a wrong count costs memory or a resize, not
        /// correctness.
        /// </summary>
        private const int MoudleCount = 22;

        #region common Attributes
        /// <summary>
        /// 指标Id
        /// </summary> 
        public const string MACROID = "STR_MACROID";

        /// <summary>
        /// 旧指标Id
        /// </summary> 
        public const string OLDMACROID = "STR_OldMacroID";

        /// <summary>
        /// 指标代码
        /// </summary> 
        public const string MACROCODE = "STR_MACROCODE";

        /// <summary>
        /// 父节点
        /// </summary>
        public const string PARENTCODE = "STR_PARENTCODE";

        /// <summary>
        /// 指标名称
        /// </summary>
        public const string MACRONAME = "STR_MACRONAME";

        /// <summary>
        /// 数据来源
        /// </summary>
        public const string DATASOURCE = "STR_DATASOURCE";

        /// <summary>
        /// 最新日期
        /// </summary>
        public const string ENDDATE = "STR_ENDDATE";

        /// <summary>
        /// 更新日期
        /// </summary>
        public const string UPDATETIME = "STR_GXDATE";

        /// <summary>
        /// 地区
        /// </summary>
        public const string REGION = "STR_REGION";

        /// <summary>
        /// 最早日期
        /// </summary>
        public const string STARTDATE = "STR_STARTDATE";

        /// <summary>
        /// 单位
        /// </summary>
        public const string UNIT = "STR_UNIT";

        /// <summary>
        /// 原名
        /// </summary>
        public const string YUANMING = "STR_YUANMING";

        /// <summary>
        /// 更新频率
        /// </summary>
        public const string UPDATEFREQUENCY = "STR_UPDATEFREQUENCY";

        /// <summary>
        /// 更新方式
        /// </summary>
        public const string FLAG = "STR_FLAG";

        /// <summary>
        /// 排序
        /// </summary>
        public const string ORDERNUM = "DEC_ORDERNUM";

        /// <summary>
        /// 观测日期
        /// </summary>
        public const string DAT_OBSERVEDATE = "DAT_OBSERVEDATE";

        /// <summary>
        /// 观测日期
        /// </summary>
        public const string Date = "Date";

        /// <summary>
        /// 观测值
        /// </summary>
        public const string Value = "Value";

        /// <summary>
        /// 观测值
        /// </summary>
        public const string NUMERICALVALUE = "DEC_NUMERICALVALUE";

        /// <summary>
        /// 说明
        /// </summary>
        public const string DESCRIPTION = "STR_DESCRIPTION";

        /// <summary>
        /// 是否有说明
        /// </summary>
        public const string ISDESCRIPTION = "STR_ISDESCRIPTION";

        /// <summary>
        /// Not listed in EDBTreeFields or RateTreeFields, unlike most of the column keys above.
        /// </summary>
        public const string ISSTOP = "STR_ISSTOP";

       
        #endregion


        #region 模块的名字

        private const string Moudle_Name_China_Global_Industry = "经济数据库";
        /// <summary>
        /// The module display names below feed DictSearchRange, DictMoudleTempleteName and
        /// EDBSearchRanges, so changing one changes what those maps return for every module that
        /// reads it.
        /// </summary>
        private const string Moudle_Name_China = "中国宏观数据库";
        private const string Moudle_Name_Global = "全球宏观数据库";
        private const string Moudle_Name_Industry = "行业经济数据库";
        private const string Moudle_Name_Rate = "利率走势分析";
        /// <summary>
        /// Same text as Moudle_Name_FutureNew, so Future and FutureNew show the same name in both
        /// the search range and template maps.
        /// </summary>
        private const string Moudle_Name_Future = "大宗商品数据库";
        private const string Moudle_Name_Estate = "房地产经济数据库";
        private const string Moudle_Name_Copper = "铜产业链数据库";
        /// <summary>
        /// Read for the NonferrousMetals key in DictSearchRange and DictMoudleTempleteName.
        /// </summary>
        private const string Moudle_Name_NonferrousMetals = "有色金属经济数据库";
        private const string Moudle_Name_Aluminum = "铝产业链数据库";
        /// <summary>
        /// Identical to Moudle_Name_Future; DictSearchRange reads this one for FutureNew, and
        /// DictMoudleTempleteName reads Moudle_Name_Future, with the same result.
        /// </summary>
        private const string Moudle_Name_FutureNew = "大宗商品数据库";
        private const string Moudle_Name_Asphalt = "沥青产业链数据库";
        private const string Moudle_Name_SteamCoal = "动力煤产业链数据库";
        private const string Moudle_Name_IT = "信息技术行业链数据库";
        private const string Moudle_Name_Rubber = "天然橡胶产业链数据库";
        private const string Moudle_Name_Oil = "石油产业链数据库";
        private const string Moudle_Name_Chemical = "化工产业链数据库";
        private const string Moudle_Name_Soybean = "大豆产业链数据库";
        private const string Moudle_Name_Steel = "钢铁产业链数据库";
        /// <summary>
        /// Read for the WorldBank key in DictSearchRange and DictMoudleTempleteName.
        /// </summary>
        private const string Moudle_Name_WorldBank = "世界银行数据库";
        private const string Moudle_Name_GoldMetal = "贵金属产业链数据库";
        private const string Moudle_Name_Canola = "菜籽油产业链数据库";
        #endregion

        #region  搜索类型

        /// <summary>
        /// Comma-joined list of the China, Industry and Global codes, in that order: "008001001" +
        /// "," + "008001003" + "," + "008001002". DictSearchType returns this combined string for
        /// each of those three modules, so a search from any of them covers all three.
        /// </summary>
        private const string SearchType_ALL = "008001001,008001003,008001002";
        /// <summary>
        /// Also the first item of SearchType_ALL; a change here must be mirrored there, since that
        /// string repeats the code as a literal.
        /// </summary>
        private const string SearchType_China = "008001001";
        private const string SearchType_Global = "008001002";
        private const string SearchType_Industry = "008001003";
        /// <summary>
        /// DictSearchType reads this code for the Rate key.
        /// </summary>
        private const string SearchType_Rate = "002001004";
        private const string SearchType_Future = "003001002";
        private const string SearchType_Estate = "008001004";
        private const string SearchType_Copper = "003001003";
        private const string SearchType_NonferrousMetals = "008001005";
        private const string SearchType_Aluminum = "003001004";
        /// <summary>
        /// Holds the same code as SearchType_Future, and DictSearchType reads SearchType_Future for
        /// both keys, so both modules search with "003001002".
        /// </summary>
        private const string SearchType_FutureNew = "003001002";
        private const string SearchType_Asphalt = "003001007";
        private const string SearchType_SteamCoal = "003001008";
        private const string SearchType_IT = "008001006";
        private const string SearchType_Rubber = "003001006";
        private const string SearchType_Oil = "003001005";
        private const string SearchType_Chemical = "008001007";
        private const string SearchType_Soybean = "008001010";
        private const string SearchType_Steel = "008001008";
        private const string SearchType_WorldBank = "";
        /// <summary>
        /// DictSearchType reads this code for the GoldMetal key.
        /// </summary>
        private const string SearchType_GoldMetal = "008001009";
        private const string SearchType_Canola = "008001011";
        #endregion

        /// <summary>
        /// The only mutable field in the class: any code in the assembly can set it, the value is
        /// shared by the whole process, and it starts false. Access is not synchronized.
        /// </summary>
        internal static bool IsActive = false;

        /// <summary>
        /// 数据库名字
        /// </summary>
        public static readonly Dictionary<MacroDataType, string> DicTreeSource;

        /// <summary>
        /// 数据值数据库名字
        /// </summary>
        public static readonly Dictionary<MacroDataType, string> DicValueSource;

        /// <summary>
        /// 数据提取命令
        /// </summary>
        public static readonly Dictionary<MacroDataType, string> DicCommand;
        /// <summary>
        /// 树状图提取命令 
        /// </summary>
        public static readonly Dictionary<MacroDataType, string> DictTreeCmd;

        /// <summary>
        /// 树状结构列字段
        /// </summary>
        public static readonly Dictionary<MacroDataType, string[]> TreeColumnFileds;

        /// <summary>
        /// 是否显示指标模板
        /// </summary>
        public static readonly Dictionary<MacroDataType, bool> DictShowChoiceTemplate;

        /// <summary>
        /// 是否显示我的指标
        /// </summary>
        public static readonly Dictionary<MacroDataType, bool> DictShowMyIndicators;

        /// <summary>
        /// 模块搜索范围
        /// </summary>
        public static readonly Dictionary<MacroDataType, string[]> DictSearchRange;

        /// <summary>
        /// 模块搜索范围索引
        /// </summary>
        public static readonly Dictionary<MacroDataType, int> DictSearchIndex;

        /// <summary>
        /// 模板名字
        /// </summary>
        public static readonly Dictionary<MacroDataType, string> DictMoudleTempleteName;

        /// <summary>
        /// 搜索Type
        /// </summary>
        public static readonly Dictionary<MacroDataType, string> DictSearchType;

        /// <summary>
        /// 选择模块，打开是否展开第二级
        /// </summary>
        public static readonly Dictionary<MacroDataType, bool> DicExpand2Sec;

        /// <summary>
        /// Shared by China, Global and Industry in DictSearchRange. Index 3 is the fourth item,
        /// 全部数据, which DictSearchIndex selects for those modules. Because one array instance is
        /// shared, changing an element through one key changes it for all three.
        /// </summary>
        private static readonly string[] EDBSearchRanges = new string[] { Moudle_Name_China, Moudle_Name_Industry, Moudle_Name_Global, @"全部数据" };

        /// <summary>
        /// 数据类型
        /// </summary>
        public static readonly string[] ValueFields = new[] { MACROID, DAT_OBSERVEDATE, NUMERICALVALUE };

        /// <summary>
        /// EDB模式时的字段
        /// </summary>
        public static readonly string[] EDBTreeFields = new[] { MACROCODE, PARENTCODE, MACRONAME, DATASOURCE, ENDDATE, MACROID, REGION, STARTDATE, UNIT, UPDATEFREQUENCY, FLAG, DESCRIPTION, ISDESCRIPTION, UPDATETIME };

        /// <summary>
        /// 利率模式时的字段
        /// </summary>
        public static readonly string[] RateTreeFields = new[] { MACROCODE, PARENTCODE, MACRONAME, DATASOURCE, ENDDATE, MACROID, REGION, STARTDATE, UNIT, UPDATEFREQUENCY, FLAG, UPDATETIME };

        /// <summary>
        /// The runtime runs this constructor once, before the first static member access, even with
        /// several threads. Static field initializers such as EDBSearchRanges, ValueFields,
        /// EDBTreeFields and RateTreeFields run first in textual order, so they are ready when the
        /// body reads them. If the body threw, every later use of the class would fail with
        /// TypeInitializationException.
        /// </summary>
        static MongoDBConstant()
        {
            // Entries are set with the indexer rather than Add, so assigning a key twice
            // overwrites the earlier value instead of throwing.
            DicTreeSource = new Dictionary<MacroDataType, string>(MoudleCount);
            DicTreeSource[MacroDataType.China] = ChinaTreeSourceName;
            DicTreeSource[MacroDataType.Industry] = IndustryTreeSourceName;
            DicTreeSource[MacroDataType.Global] = GlobalTreeSourceName;
            DicTreeSource[MacroDataType.Rate] = RateTreeSourceName;
            DicTreeSource[MacroDataType.Future] = EDB_FUTURE_INDICATOR;
            DicTreeSource[MacroDataType.Estate] = EDB_ESTATE_INDICATOR;
            DicTreeSource[MacroDataType.Copper] = EDB_COPPER_INDICATOR;
            DicTreeSource[MacroDataType.FutureNew] = EDB_FutureNew_INDICATOR;
            DicTreeSource[MacroDataType.Aluminum] = EDB_Aluminum_INDICATOR;
            DicTreeSource[MacroDataType.NonferrousMetals] = EDB_NonferrousMetals_INDICATOR;
            DicTreeSource[MacroDataType.Asphalt] = EDB_Asphalt_INDICATOR;
            DicTreeSource[MacroDataType.SteamCoal] = EDB_SteamCoal_INDICATOR;
            DicTreeSource[MacroDataType.IT] = EDB_IT_INDICATOR;
            DicTreeSource[MacroDataType.Rubber] = EDB_RUBBER_INDICATOR;
            DicTreeSource[MacroDataType.Oil] = EDB_OIL_INDICATOR;
            DicTreeSource[MacroDataType.Chemical] = EDB_CHEMICAL_INDICATOR;
            DicTreeSource[MacroDataType.Soybean] = EDB_SOYBEAN_INDICATOR;
            DicTreeSource[MacroDataType.Steel] = EDB_STEEL_INDICATOR;
            DicTreeSource[MacroDataType.WorldBank] = EDB_WORLDBANK_INDICATOR;
            DicTreeSource[MacroDataType.GoldMetal] = EDB_GOLDMETAL_INDICATOR;
            DicTreeSource[MacroDataType.Canola] = EDB_CANOLA_INDICATOR;
            // All exists only here and in DictSearchIndex; looking it up in the other maps throws
            // KeyNotFoundException, while TryGetValue would return false.
            DicTreeSource[MacroDataType.All] = EDB_MACRO_ALL;

            // China, Industry, Global and Rate get their own value collections; Future and
            // FutureNew reuse the Industry one.
            DicValueSource = new Dictionary<MacroDataType, string>(MoudleCount);
            DicValueSource[MacroDataType.China] = ChinaValueSourceName;
            DicValueSource[MacroDataType.Industry] = IndustryValueSourceName;
            DicValueSource[MacroDataType.Global] = GlobalValueSourceName;
            DicValueSource[MacroDataType.Rate] = RateValueSourceName;
            // Future and FutureNew both resolve to IndustryValueSourceName, which is also
            // Industry's own value name.
            DicValueSource[MacroDataType.Future] = IndustryValueSourceName;
            // From here on, 15 keys share the literal "UNDEFINED", so this map cannot tell those
            // modules apart.
            DicValueSource[MacroDataType.Estate] = "UNDEFINED";
            DicValueSource[MacroDataType.Copper] = "UNDEFINED";
            DicValueSource[MacroDataType.FutureNew] = IndustryValueSourceName;
            DicValueSource[MacroDataType.Aluminum] = "UNDEFINED";
            DicValueSource[MacroDataType.NonferrousMetals] = "UNDEFINED";
            DicValueSource[MacroDataType.Asphalt] = "UNDEFINED";
            DicValueSource[MacroDataType.SteamCoal] = "UNDEFINED";
            DicValueSource[MacroDataType.IT] = "UNDEFINED";
            DicValueSource[MacroDataType.Rubber] = "UNDEFINED";
            DicValueSource[MacroDataType.Oil] = "UNDEFINED";
            DicValueSource[MacroDataType.Chemical] = "UNDEFINED";
            DicValueSource[MacroDataType.Soybean] = "UNDEFINED";
            DicValueSource[MacroDataType.Steel] = "UNDEFINED";
            DicValueSource[MacroDataType.WorldBank] = "UNDEFINED";
            DicValueSource[MacroDataType.GoldMetal] = "UNDEFINED";
            DicValueSource[MacroDataType.Canola] = "UNDEFINED"; 

            // Twelve keys share EDBExtractDataCommond: China, Global, Industry, Estate, Copper,
            // Asphalt, SteamCoal, IT, Rubber, Oil, Chemical and Soybean. The other nine each get a
            // template with their own "$-" prefix. Each template is a prefix line, CRLF, then
            // $indicate(name={0}), and Steel, WorldBank, GoldMetal and Canola add a trailing CRLF.
            // Formatted with name "abc", the Rate entry becomes "$-bond\r\n$indicate(name=abc)".
            DicCommand = new Dictionary<MacroDataType, string>(MoudleCount);
            DicCommand[MacroDataType.China] = EDBExtractDataCommond;
            DicCommand[MacroDataType.Global] = EDBExtractDataCommond;
            DicCommand[MacroDataType.Industry] = EDBExtractDataCommond;
            DicCommand[MacroDataType.Future] = FutureExtractDataCommond;
            DicCommand[MacroDataType.Rate] = BondExtractDataCommond;
            DicCommand[MacroDataType.Estate] = EDBExtractDataCommond;
            DicCommand[MacroDataType.Copper] = EDBExtractDataCommond;
            DicCommand[MacroDataType.FutureNew] = FutureNewExtractDataCommond;
            DicCommand[MacroDataType.NonferrousMetals] = NonferrousMetalsxtractDataCommond;
            DicCommand[MacroDataType.Aluminum] = AluminumExtractDataCommond;
            DicCommand[MacroDataType.Asphalt] = EDBExtractDataCommond;
            DicCommand[MacroDataType.SteamCoal] = EDBExtractDataCommond;
            DicCommand[MacroDataType.IT] = EDBExtractDataCommond;
            DicCommand[MacroDataType.Rubber] = EDBExtractDataCommond;
            DicCommand[MacroDataType.Oil] = EDBExtractDataCommond;
            DicCommand[MacroDataType.Chemical] = EDBExtractDataCommond;
            DicCommand[MacroDataType.Soybean] = EDBExtractDataCommond;
            DicCommand[MacroDataType.Steel] = SteelExtractDataCommond;
            DicCommand[MacroDataType.WorldBank] = WorldBankExtractDataCommond;
            DicCommand[MacroDataType.GoldMetal] = GoldMetalExtractDataCommond;
            DicCommand[MacroDataType.Canola] = CanolaExtractDataCommond;

           // Each tree template takes the name in {0} and the column list in {1}, separated inside
           // the call by "|". Formatting the Rate entry with "abc" and "c1" gives
           // "$-bond\r\nindicatetree(name=abc|columns=c1)". The China, Global, Industry, Future,
           // Rate, Estate and Copper templates write indicatetree with no leading $, while the
           // others write $indicatetree.
           DictTreeCmd = new Dictionary<MacroDataType, string>(MoudleCount);
            DictTreeCmd[MacroDataType.China] = EDBTreeCommond;
            DictTreeCmd[MacroDataType.Global] = EDBTreeCommond;
            DictTreeCmd[MacroDataType.Industry] = EDBTreeCommond;
            DictTreeCmd[MacroDataType.Future] = FutureTreeCommond;
            DictTreeCmd[MacroDataType.Rate] = RateTreeCommond;
            DictTreeCmd[MacroDataType.Estate] = EstateTreeCommond;
            // Copper shares the "$-edb" prefix with Estate and the three EDB modules. Only the
            // treetype option separates the three: none for China, Global and Industry, 1 for
            // Copper and 2 for Estate.
            DictTreeCmd[MacroDataType.Copper] = CopperTreeCommond;
            DictTreeCmd[MacroDataType.FutureNew] = FutureNewTreeCommond;
            DictTreeCmd[MacroDataType.NonferrousMetals] = NonferrousMetalsTreeCommond;
            DictTreeCmd[MacroDataType.Aluminum] = AluminumTreeCommond;
            DictTreeCmd[MacroDataType.Asphalt] = AsphaltTreeCommond;
            DictTreeCmd[MacroDataType.SteamCoal] = SteamCoalTreeCommond;
            DictTreeCmd[MacroDataType.IT] = ITTreeCommond;
            DictTreeCmd[MacroDataType.Rubber] = RubberTreeCommond;
            DictTreeCmd[MacroDataType.Oil] = OilTreeCommond;
            DictTreeCmd[MacroDataType.Chemical] = ChemicalTreeCommond;
            DictTreeCmd[MacroDataType.Soybean] = SoybeanTreeCommond;
            DictTreeCmd[MacroDataType.Steel] = SteelTreeCommond;
            DictTreeCmd[MacroDataType.WorldBank] = WorldBankTreeCommond;
            DictTreeCmd[MacroDataType.GoldMetal] = GoldMetalTreeCommond;
            DictTreeCmd[MacroDataType.Canola] = CanolaTreeCommond;
            

            // Twenty keys share the one EDBTreeFields array and only Rate gets RateTreeFields.
            // RateTreeFields is the same 14-key list minus DESCRIPTION and ISDESCRIPTION, with the
            // other 12 in the same order. Because the arrays are shared instances, editing an
            // element through one key shows under every key that holds it.
            TreeColumnFileds = new Dictionary<MacroDataType, string[]>(MoudleCount);
            TreeColumnFileds[MacroDataType.China] = EDBTreeFields;
            TreeColumnFileds[MacroDataType.Global] = EDBTreeFields;
            TreeColumnFileds[MacroDataType.Industry] = EDBTreeFields;
            TreeColumnFileds[MacroDataType.Future] = EDBTreeFields;
            TreeColumnFileds[MacroDataType.Rate] = RateTreeFields;
            TreeColumnFileds[MacroDataType.Estate] = EDBTreeFields;
            TreeColumnFileds[MacroDataType.Copper] = EDBTreeFields;
            TreeColumnFileds[MacroDataType.FutureNew] = EDBTreeFields;
            TreeColumnFileds[MacroDataType.NonferrousMetals] = EDBTreeFields;
            TreeColumnFileds[MacroDataType.Aluminum] = EDBTreeFields;
            TreeColumnFileds[MacroDataType.Asphalt] = EDBTreeFields;
            TreeColumnFileds[MacroDataType.SteamCoal] = EDBTreeFields;
            TreeColumnFileds[MacroDataType.IT] = EDBTreeFields;
            TreeColumnFileds[MacroDataType.Rubber] = EDBTreeFields;
            TreeColumnFileds[MacroDataType.Oil] = EDBTreeFields;
            TreeColumnFileds[MacroDataType.Chemical] = EDBTreeFields;
            TreeColumnFileds[MacroDataType.Soybean] = EDBTreeFields;
            TreeColumnFileds[MacroDataType.Steel] = EDBTreeFields;
            TreeColumnFileds[MacroDataType.WorldBank] = EDBTreeFields;
            TreeColumnFileds[MacroDataType.GoldMetal] = EDBTreeFields;
            TreeColumnFileds[MacroDataType.Canola] = EDBTreeFields;

            

            #region 模块Template是否显示
            // Decides per module whether the indicator template choice is shown; the lookup throws
            // for All, which has no entry.
            DictShowChoiceTemplate = new Dictionary<MacroDataType, bool>(MoudleCount);
            DictShowChoiceTemplate[MacroDataType.China] = true;
            DictShowChoiceTemplate[MacroDataType.Global] = false;
            DictShowChoiceTemplate[MacroDataType.Industry] = true;
            DictShowChoiceTemplate[MacroDataType.Future] = true;
            DictShowChoiceTemplate[MacroDataType.Rate] = true;
            DictShowChoiceTemplate[MacroDataType.Estate] = false;
            DictShowChoiceTemplate[MacroDataType.Copper] = false;
            // Future was set to true a few lines up; this later assignment wins, so the map ends
            // with true only for China, Industry and Rate.
            DictShowChoiceTemplate[MacroDataType.Future] = false;
            DictShowChoiceTemplate[MacroDataType.FutureNew] = false;
            DictShowChoiceTemplate[MacroDataType.NonferrousMetals] = false;
            DictShowChoiceTemplate[MacroDataType.Aluminum] = false;
            DictShowChoiceTemplate[MacroDataType.Asphalt] = false;
            DictShowChoiceTemplate[MacroDataType.SteamCoal] = false;
            DictShowChoiceTemplate[MacroDataType.IT] = false;
            DictShowChoiceTemplate[MacroDataType.Rubber] = false;
            DictShowChoiceTemplate[MacroDataType.Oil] = false;
            DictShowChoiceTemplate[MacroDataType.Chemical] = false;
            DictShowChoiceTemplate[MacroDataType.Soybean] = false;
            DictShowChoiceTemplate[MacroDataType.Steel] = false;
            DictShowChoiceTemplate[MacroDataType.WorldBank] = false;
            DictShowChoiceTemplate[MacroDataType.GoldMetal] = false;
            DictShowChoiceTemplate[MacroDataType.Canola] = false;
            #endregion
            
            #region 模块My indicators是否显示
            // Decides per module whether My indicators is shown. The map ends true only for China,
            // Global and Industry.
            DictShowMyIndicators = new Dictionary<MacroDataType, bool>(MoudleCount);
            DictShowMyIndicators[MacroDataType.China] = true;
            DictShowMyIndicators[MacroDataType.Global] = true;
            DictShowMyIndicators[MacroDataType.Industry] = true;
            DictShowMyIndicators[MacroDataType.Future] = false;
            DictShowMyIndicators[MacroDataType.Rate] = false;
            DictShowMyIndicators[MacroDataType.Estate] = false;
            DictShowMyIndicators[MacroDataType.Copper] = false;
            // Future was already set to false above, so this assignment leaves its value
            // unchanged.
            DictShowMyIndicators[MacroDataType.Future] = false;
            DictShowMyIndicators[MacroDataType.FutureNew] =false;
            DictShowMyIndicators[MacroDataType.NonferrousMetals] = false;
            DictShowMyIndicators[MacroDataType.Aluminum] = false;
            DictShowMyIndicators[MacroDataType.Asphalt] = false;
            DictShowMyIndicators[MacroDataType.SteamCoal] = false;
            DictShowMyIndicators[MacroDataType.IT] = false;
            DictShowMyIndicators[MacroDataType.Rubber] = false;
            DictShowMyIndicators[MacroDataType.Oil] = false;
            DictShowMyIndicators[MacroDataType.Chemical] = false;
            DictShowMyIndicators[MacroDataType.Soybean] = false;
            DictShowMyIndicators[MacroDataType.Steel] = false;
            DictShowMyIndicators[MacroDataType.WorldBank] = false;
            DictShowMyIndicators[MacroDataType.GoldMetal] = false;
            DictShowMyIndicators[MacroDataType.Canola] = false;
            #endregion

            #region 搜索类型
            // China, Global and Industry all receive the combined SearchType_ALL code, while every
            // other module gets its single code.
            DictSearchType = new Dictionary<MacroDataType, string>(MoudleCount);
            DictSearchType[MacroDataType.China] = SearchType_ALL;
            DictSearchType[MacroDataType.Global] = SearchType_ALL;
            DictSearchType[MacroDataType.Industry] = SearchType_ALL;
            DictSearchType[MacroDataType.Future] = SearchType_Future;
            DictSearchType[MacroDataType.Rate] = SearchType_Rate;
            DictSearchType[MacroDataType.Estate] = SearchType_Estate;
            DictSearchType[MacroDataType.Copper] = SearchType_Copper;
            // Reads SearchType_Future, which has the same text as SearchType_FutureNew.
            DictSearchType[MacroDataType.FutureNew] = SearchType_Future;
            DictSearchType[MacroDataType.Aluminum] = SearchType_Aluminum;
            DictSearchType[MacroDataType.NonferrousMetals] = SearchType_NonferrousMetals;
            DictSearchType[MacroDataType.Asphalt] = SearchType_Asphalt;
            DictSearchType[MacroDataType.SteamCoal] = SearchType_SteamCoal;
            DictSearchType[MacroDataType.IT] = SearchType_IT;
            DictSearchType[MacroDataType.Rubber] = SearchType_Rubber;
            DictSearchType[MacroDataType.Oil] = SearchType_Oil;
            DictSearchType[MacroDataType.Chemical] = SearchType_Chemical;
            DictSearchType[MacroDataType.Soybean] = SearchType_Soybean;
            DictSearchType[MacroDataType.Steel] = SearchType_Steel;
            // Read for the WorldBank key, the only entry here built from an empty constant.
            DictSearchType[MacroDataType.WorldBank] = SearchType_WorldBank;
            DictSearchType[MacroDataType.GoldMetal] = SearchType_GoldMetal;
            DictSearchType[MacroDataType.Canola] = SearchType_Canola;
            #endregion
            
            #region 模块搜索范围
            // China, Global and Industry share the four-item EDBSearchRanges array; every other
            // module gets a new one-item array with its own display name.
            DictSearchRange = new Dictionary<MacroDataType, string[]>(MoudleCount);
            DictSearchRange[MacroDataType.China] = EDBSearchRanges;
            DictSearchRange[MacroDataType.Global] = EDBSearchRanges;
            DictSearchRange[MacroDataType.Industry] = EDBSearchRanges;
            DictSearchRange[MacroDataType.Future] = new[] { Moudle_Name_Future };
            DictSearchRange[MacroDataType.Rate] = new[] { Moudle_Name_Rate };
            DictSearchRange[MacroDataType.Estate] = new[] { Moudle_Name_Estate };
            DictSearchRange[MacroDataType.Copper] = new[] { Moudle_Name_Copper };
            // Future was assigned above; this replaces that array with a new one of equal content,
            // so lookups give the same text.
            DictSearchRange[MacroDataType.Future] = new[] { Moudle_Name_Future };
            DictSearchRange[MacroDataType.FutureNew] = new[] { Moudle_Name_FutureNew };
            DictSearchRange[MacroDataType.NonferrousMetals] = new[] { Moudle_Name_NonferrousMetals };
            DictSearchRange[MacroDataType.Aluminum] = new[] { Moudle_Name_Aluminum };
            DictSearchRange[MacroDataType.Asphalt] = new[] { Moudle_Name_Asphalt };
            DictSearchRange[MacroDataType.SteamCoal] = new[] { Moudle_Name_SteamCoal };
            DictSearchRange[MacroDataType.IT] = new[] { Moudle_Name_IT };
            DictSearchRange[MacroDataType.Rubber] = new[] { Moudle_Name_Rubber };
            DictSearchRange[MacroDataType.Oil] = new[] { Moudle_Name_Oil };
            DictSearchRange[MacroDataType.Chemical] = new[] { Moudle_Name_Chemical };
            DictSearchRange[MacroDataType.Soybean] = new[] { Moudle_Name_Soybean };
            DictSearchRange[MacroDataType.Steel] = new[] { Moudle_Name_Steel };
            DictSearchRange[MacroDataType.WorldBank] = new[] { Moudle_Name_WorldBank };
            DictSearchRange[MacroDataType.GoldMetal] = new[] { Moudle_Name_GoldMetal };
            DictSearchRange[MacroDataType.Canola] = new[] { Moudle_Name_Canola };
            #endregion
            
            #region 搜索索引

            // Holds the position to select in the module's DictSearchRange array. 3 picks 全部数据 in
            // EDBSearchRanges, and 0 picks the only item of each one-item array. All also gets 3
            // even though DictSearchRange has no All key, so it cannot resolve All through that
            // map.
            DictSearchIndex = new Dictionary<MacroDataType, int>(MoudleCount);
            DictSearchIndex[MacroDataType.China] = 3;
            DictSearchIndex[MacroDataType.Global] = 3;
            DictSearchIndex[MacroDataType.Industry] = 3;
            DictSearchIndex[MacroDataType.All] = 3;
            DictSearchIndex[MacroDataType.Future] = 0;
            DictSearchIndex[MacroDataType.Rate] = 0;
            DictSearchIndex[MacroDataType.Estate] = 0;
            DictSearchIndex[MacroDataType.Copper] = 0;
            DictSearchIndex[MacroDataType.NonferrousMetals] = 0;
            DictSearchIndex[MacroDataType.Aluminum] = 0;
            DictSearchIndex[MacroDataType.FutureNew] = 0;
            DictSearchIndex[MacroDataType.Asphalt] = 0;
            DictSearchIndex[MacroDataType.SteamCoal] = 0;
            DictSearchIndex[MacroDataType.IT] = 0;
            DictSearchIndex[MacroDataType.Rubber] = 0;
            DictSearchIndex[MacroDataType.Oil] = 0;
            DictSearchIndex[MacroDataType.Chemical] = 0;
            DictSearchIndex[MacroDataType.Soybean] = 0;
            DictSearchIndex[MacroDataType.Steel] = 0;
            DictSearchIndex[MacroDataType.WorldBank] = 0;
            DictSearchIndex[MacroDataType.GoldMetal] = 0;
            DictSearchIndex[MacroDataType.Canola] = 0;

            #endregion

            #region 展开节点
            // Decides whether opening a module expands its tree to the second level. The map is
            // false for China, Global, Industry, FutureNew and WorldBank and true for the other
            // 16.
            DicExpand2Sec = new Dictionary<MacroDataType, bool>(MoudleCount);
            DicExpand2Sec[MacroDataType.China] = false;
            DicExpand2Sec[MacroDataType.Global] = false;
            DicExpand2Sec[MacroDataType.Industry] = false;
            DicExpand2Sec[MacroDataType.Future] = true;
            DicExpand2Sec[MacroDataType.Rate] = true;
            DicExpand2Sec[MacroDataType.Estate] = true;
            DicExpand2Sec[MacroDataType.Copper] = true;
            DicExpand2Sec[MacroDataType.FutureNew] = false;
            DicExpand2Sec[MacroDataType.Aluminum] = true;
            DicExpand2Sec[MacroDataType.NonferrousMetals] = true;
            DicExpand2Sec[MacroDataType.Asphalt] = true;
            DicExpand2Sec[MacroDataType.SteamCoal] = true;
            DicExpand2Sec[MacroDataType.IT] = true;
            DicExpand2Sec[MacroDataType.Rubber] = true;
            DicExpand2Sec[MacroDataType.Oil] = true;
            DicExpand2Sec[MacroDataType.Chemical] = true;
            DicExpand2Sec[MacroDataType.Soybean] = true;
            DicExpand2Sec[MacroDataType.Steel] = true;
            DicExpand2Sec[MacroDataType.WorldBank] = false;
            DicExpand2Sec[MacroDataType.GoldMetal] = true;
            DicExpand2Sec[MacroDataType.Canola] = true;
            
           #endregion

            #region 模板名字

            // Uses the same display names as DictSearchRange, except that the three EDB modules
            // get their own names here instead of the shared four-item list.
            DictMoudleTempleteName = new Dictionary<MacroDataType, string>(MoudleCount);
            DictMoudleTempleteName[MacroDataType.China] = Moudle_Name_China;
            DictMoudleTempleteName[MacroDataType.Global] = Moudle_Name_Global;
            DictMoudleTempleteName[MacroDataType.Industry] = Moudle_Name_Industry;
            DictMoudleTempleteName[MacroDataType.Future] = Moudle_Name_Future;
            DictMoudleTempleteName[MacroDataType.Rate] = Moudle_Name_Rate;
            DictMoudleTempleteName[MacroDataType.Estate] = Moudle_Name_Estate;
            DictMoudleTempleteName[MacroDataType.Copper] = Moudle_Name_Copper;
            // Reads Moudle_Name_Future, whose text is the same as Moudle_Name_FutureNew, so both
            // Future modules return one template name.
            DictMoudleTempleteName[MacroDataType.FutureNew] = Moudle_Name_Future;
            DictMoudleTempleteName[MacroDataType.Aluminum] = Moudle_Name_Aluminum;
            DictMoudleTempleteName[MacroDataType.NonferrousMetals] = Moudle_Name_NonferrousMetals;
            DictMoudleTempleteName[MacroDataType.Asphalt] = Moudle_Name_Asphalt;
            DictMoudleTempleteName[MacroDataType.SteamCoal] = Moudle_Name_SteamCoal;
            DictMoudleTempleteName[MacroDataType.IT] = Moudle_Name_IT;
            DictMoudleTempleteName[MacroDataType.Rubber] = Moudle_Name_Rubber;
            DictMoudleTempleteName[MacroDataType.Oil] = Moudle_Name_Oil;
            DictMoudleTempleteName[MacroDataType.Chemical] = Moudle_Name_Chemical;
            DictMoudleTempleteName[MacroDataType.Soybean] = Moudle_Name_Soybean;
            DictMoudleTempleteName[MacroDataType.Steel] = Moudle_Name_Steel;
            DictMoudleTempleteName[MacroDataType.WorldBank] = Moudle_Name_WorldBank;
            DictMoudleTempleteName[MacroDataType.GoldMetal] = Moudle_Name_GoldMetal;
            DictMoudleTempleteName[MacroDataType.Canola] = Moudle_Name_Canola;

            #endregion
        }

        /// <summary>
        /// 显示功能导出按钮
        /// </summary>
        /// <param name="type">模块类型</param>
        /// <returns>TRUE：显示,FALSE：不显示</returns>
        public static bool ShowFunctionExportButton(MacroDataType type)
        {
            // Hides the export button only for Rate. Every other value, including All and any enum
            // value not mapped in this class, returns true without a lookup.
            return !(type == MacroDataType.Rate);
        }
    }
}
