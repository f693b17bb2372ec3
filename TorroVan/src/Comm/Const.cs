/*
 * Shared constants for the block-management code: cache file names and relative paths, Chinese
 * prompt texts, DataTable column and property names, separators, quote template names and codes,
 * operation command words, the log title, and icon names and colors. Most members are const, and
 * C# copies their values into every referencing assembly at compile time, so changing one means
 * rebuilding its users. The members declared static but neither const nor readonly are single
 * process-wide fields that any code can reassign at runtime.
 */
using System;
using System.Drawing;

namespace TorroVan.Comm
{
    public class Const
    {
        #region //缓存文件路径
        /// <summary>
        /// 系统预置板块缓存文件名称（用于启动时候热点板块监控加载）
        /// </summary>
        public const string CACHE_SYSTEM_BLOCK_FILE_NAME = "TotalBlock.dat";
        /// <summary>
        /// 系统预置板块缓存文件路径（用于启动时候热点板块监控加载）
        /// </summary>
        public const string CACHE_PATH_SYSTEM_TOTALBLOCK = @"BlockDetails/" + CACHE_SYSTEM_BLOCK_FILE_NAME;
        /// <summary>
        /// 股票池最前缓存配置文件路径
        /// </summary>
        public const string CACHE_PATH_STOCKBLOCKDATA = @"{0}StockBlockData\{1}";
        /// <summary>
        /// The same folder as the format above, with no file-name slot and a trailing backslash.
        /// </summary>
        public const string CACHE_PATH_STOCKBLOCKDATA_0 = @"{0}StockBlockData\";
        /// <summary>
        /// 自定义板块缓存文件名称（用于启动时候热点板块监控加载）
        /// </summary>
        public const string CACHE_USER_BLOCK_FILE_NAME = "UserBlocks.dat";

        /// <summary>
        /// 自定义板块缓存数据总表文件路径
        /// </summary>
        public const string CACHE_PATH_USER_USERBLOCK_NONE = @"CustomBlock/BlockDetails";
        /// <summary>
        /// Compile-time concatenation giving "CustomBlock/BlockDetails/UserBlocks.dat", which mixes
        /// forward slashes with the backslashes of the formats below.
        /// </summary>
        public const string CACHE_PATH_USER_USERBLOCK = @"CustomBlock/BlockDetails/" + CACHE_USER_BLOCK_FILE_NAME;

        /// <summary>
        /// 自定义板块缓存数据路径
        /// </summary>
        public const string CACHE_PATH_USERBLOCKDATA = @"{0}CustomBlock/UserBlockData\{1}";
        public const string CACHE_PATH_USERBLOCKDATA_0 = @"{0}CustomBlock/UserBlockData\";

        /// <summary>
        /// 预置板块缓存配置文件路径（除股票池）
        /// </summary>
        public const string CACHE_PATH_BLOCKDETAILS = @"{0}BlockDetails\{1}";
        public const string CACHE_PATH_BLOCKDETAILS_NONE = @"BlockDetails";
        public const string CACHE_PATH_BLOCKDETAILS_COMMMARKET = @"BlockDetails/CommMarket.xml";
        public const string CACHE_PATH_BLOCKDETAILS_BLOCK = @"BlockDetails/block.dat";
        public const string CACHE_PATH_BLOCKDETAILS_COMMBLOCK = @"BlockDetails/commblock.dat";

        /// <summary>
        /// 除股票池板块总表数据缓存文件名称
        /// </summary>
        public const string CACHE_PATH_BLOCK_ALLDATA = "Block_AllData.dat";

        /// <summary>
        /// 除股票池板块表缓存文件名称
        /// </summary>
        public const string CACHE_PATH_BLOCK = @"block.dat";

        /// <summary>
        /// 股票池板块表缓存文件名称
        /// </summary>
        public const string CACHE_PATH_BLK_BLOCKTREE = "\\NecessaryData\\BLK_BLOCKTREE";

        /// <summary>
        /// 商品板块缓存文件名称
        /// </summary>
        public const string CACHE_PATH_COMMBLOCK = "commblock.dat";
        #endregion


        #region //提示字符串
        public const string TIP_INFO = "提示";
        public const string TIP_ERROR = "错误";
        public const string TIP_INPUT_BLOCK_NAME = "请输入查找的板块名称：";
        /// <summary>
        /// {0} receives the block name, as in the default-block message below.
        /// </summary>
        public const string TIP_CONFIRM_DELETE = "确认删除板块[{0}]？";
        public const string TIP_DEFAULE_BLOCK_NO_OPERATION = "默认板块[{0}]无法进行此操作。";
        public const string TIP_DELETE_SUCCESS = "删除成功。";
        public const string TIP_DELETE_FAIL = "删除失败。";
        public const string TIP_FORBIDDEN_DELETE_BIG_CLASS = "板块大类不能删除。";
        public const string TIP_ADD_SUCCESS = "添加成功。";
        public const string TIP_ADD_FAIL = "添加失败。";
        public const string TIP_UPDATE_SUCCESS = "更新成功。";
        public const string TIP_UPDATE_FAIL = "更新失败。";
        /// <summary>
        /// {0} receives the item count; this and the next string are pending-list and selected-list
        /// titles.
        /// </summary>
        public const string TIP_SELECTTITLE = "待选产品列表 (总数:{0})";
        /// <summary>
        /// Same text as the literal the fund dialog assigns to GrcResultSelectTitle. That form uses
        /// its own literal, so editing this constant does not change it.
        /// </summary>
        public const string TIP_ALREADYSELECTTITLE = "已选产品列表 (总数:{0})";
        public const string TIP_INPUT_BOND_NAME = "请输入查找的证券名称：";
        public const string TIP_SAME_BLOCK_NAME = "存在相同名称的板块名称，请重新命名。";
        public const string TIP_SECUASST_INPUT = "在此输入证券简称或编码";
        public const string TIP_CONFIRM_DELETE_COMPONENT = "确认删除成份";
        public const string TIP_CLIPBOARD_NO_CONTENT = "剪贴板上没有文本内容。";
        /// <summary>
        /// Three fragments with no placeholders; each ends with or holds a bracket so they can be
        /// joined around a block name and a count.
        /// </summary>
        public const string TIP_INPUT_LEFT_TITLE = "导入板块成分 -> [";
        public const string TIP_LEFT_COUNT = "[总数 = ";
        public const string TIP_RIGHT_COUNT = "]";
        #endregion
        public const string CLIENT = "***客户端***";
        #region// 属性字段字符
        public const string PROPERTY_ID = "ID";
        public const string PROPERTY_NAME = "Name";
        public const string PROPERTY_MULTI_TREE_CAPTION = "多选树";
        public const string PROPERTY_PARENTID = "ParentID";
        public const string PROPERTY_CATEGORY = "Category";
        public const string PROPERTY_CATEGORY_CODE = "CategoryCode";
        public const string PROPERTY_CATEGORY_NAME = "CategoryName";
        public const string PROPERTY_P_CATEGORY_CODE = "PCategoryCode";

        public const string PROPERTY_SECURITYCODE = "SECURITYCODE";
        public const string PROPERTY_SECURITYSHORTCHINA = "SECURITYSHORTNAME";
        public const string PROPERTY_STR_SECURITYCODE = "STR_SECUIRTYCODE";
        public const string PROPERTY_PUBLISHCODE = "PUBLISHCODE";
        public const string PROPERTY_DATASOURCE = "datasource";

        public const string PROPERTY_BINDING_TYPE = "Binding_Type";
        public const string PROPERTY_TESTTABLE = "TestTable";
        public const string PROPERTY_ENTITY = "Entity";
        public const string PROPERTY_QUOTOTEMPLATETYPE = "QuotoTemplateType";

        public const string PROPERTY_SYSBINDING_TYPE = "SYSBINDING_TYPE";
        public const string PROPERTY_BOARDTYPE = "BOARDTYPE";
        public const string PROPERTY_BOARDCODE = "BOARDCODE";
        public const string PROPERTY_BLK_BLOCKSECURITY = "BLK_BLOCKSECURITY";
        public const string PROPERTY_PARENTCODE = "PARENTCODE";
        public const string PROPERTY_PUBLISHNAME = "PUBLISHNAME";
        public const string PROPERTY_CATEGORYCODE = "CATEGORYCODE";
        public const string PROPERTY_CATEGORYNAME = "CATEGORYNAME";
        public const string PROPERTY_ISENABLE = "ISENABLE";
        public const string PROPERTY_ORDERNUM = "ORDERNUM";
        public const string PROPERTY_TMPL = "TMPL";
        public const string PROPERTY_SECTORCATEGORY = "SectorCategory";
        public const string PROPERTY_BLOCKSECTORENTITY = "BlockSectorEntity";

        /// <summary>
        /// Category values are strings, not numbers, so comparisons against them must use the text
        /// "0" or "1".
        /// </summary>
        public const string PROPERTY_VALUE_CATEGORY_0 = "0";
        public const string PROPERTY_VALUE_CATEGORY_1 = "1";
        public const string PROPERTY_VALUE_SECURITYCODENAME = "证券代码";
        public const string PROPERTY_VALUE_SECURITYSHORTNAMECHINA = "证券简称";
        /// <summary>
        /// Parent IDs are likewise text; "-100" and "0" are the two fixed parent values named here.
        /// </summary>
        public const string PROPERTY_VALUE_PARENTID_100 = "-100";
        public const string PROPERTY_VALUE_PARENTID_0 = "0";
        public const string PROPERTY_VALUE_USER_STOCK_0 = "自选股";
        public const string PROPERTY_VALUE_USER_STOCK = "我的自选股";
        #endregion
        #region//鼠标条件
        public const string PROPERTY_MOUSE_TYPE_ONE = "one";
        public const string PROPERTY_MOUSE_TYPE_TWO = "two";
        #endregion
        #region//分割参数
        /// <summary>
        /// Single-character separators. "|" also appears as STOCK_SEPARATER_1, as a separate field.
        /// </summary>
        public const string PROPERTY_SPLIT_1 = "$";
        public const string PROPERTY_SPLIT_2 = "}";
        public const string PROPERTY_SPLIT_3 = "_";
        public const string PROPERTY_SPLIT_4 = "~";
        public const string PROPERTY_SPLIT_5 = "|";
        #endregion
        
        #region// 板块
        /// <summary>
        /// 用户自定义的板块缓存（内存缓存）中以.U结尾
        /// </summary>
        public const string BLOCK_TYPE_USER_IDENTIFIER = ".U";
        #endregion
        #region//模板类型quo
        /// <summary>
        /// 股票
        /// </summary>
        public const string QUOTO_TEMPLATE_ASTOCK = "AStock";
        /// <summary>
        /// Template identifiers come in two forms: English names such as "AStock" and numeric code
        /// strings such as "11".
        /// </summary>
        public const string QUOTO_TEMPLATE_STOCK = "11";
        public const string QUOTO_TEMPLATE_BSTOCK = "BStock";
        /// <summary>
        /// 债券
        /// </summary>
        public const string QUOTO_TEMPLATE_BOND_CODE = "61";
        public const string QUOTO_TEMPLATE_HKSTOCK = "HKStock";
        public const string QUOTO_TEMPLATE_EXCHANGE_BOND_CODE = "61";
        public const string QUOTO_TEMPLATE_BOND = "Bond";
        /// <summary>
        /// 指数
        /// </summary>
        public const string QUOTO_TEMPLATE_INDEX_CODE = "91";
        public const string QUOTO_TEMPLATE_INDEX = "Index";
        /// <summary>
        /// 利率
        /// </summary>
        public const string QUOTO_TEMPLATE_RATE_CODE = "81";
        public const string QUOTO_TEMPLATE_CLOSEFUND = "CloseFund";
        /// <summary>
        /// The foreign-exchange code here is "111", a three-digit code among the two-digit ones.
        /// </summary>
        public const string QUOTO_TEMPLATE_FOREIGNEXCHANGE = "111";
        public const string QUOTO_TEMPLATE_OPENFUND = "OpenFund";
        /// <summary>
        /// 期货
        /// </summary>
        public const string QUOTO_TEMPLATE_FUTURE_CODE = "71";
        public const string QUOTO_TEMPLATE_FUTURES = "Futures";
        /// <summary>
        /// 基金
        /// </summary>
        public const string QUOTO_TEMPLATE_FUND_CODE = "52";
        /// <summary>
        /// Fund codes are split three ways: "51" open fund, "52" fund, "53" the monetary fund code.
        /// </summary>
        public const string QUOTO_TEMPLATE_OPENFUND_CODE = "51";
        public const string QUOTE_TEMPLATE_MOETARYFUND_CODE = "53";
        #endregion
        #region// 操作指令
        /// <summary>
        /// Command words are exact strings with mixed case: "DELAll" is capitalised, while the
        /// others are lower case.
        /// </summary>
        public const string OPERATOR_CMD_DELAll = "DELAll";
        public const string OPERATOR_CMD_CROSS = "cross";
        //添加成分
        public const string OPERATOR_CMD_ADD = "add";
        //删除成分
        public const string OPERATOR_CMD_SUBSTRACT = "substract";
        #endregion

        /// <summary>
        /// Used as the log title when the fund dialog's Dispose logs a failure.
        /// </summary>
        public const string LOG_TITLE_BLOCK = "板块管理";

        #region//图片读取
        /// <summary>
        /// Type.GetType with the full name "System.String" resolves to the same Type as
        /// typeof(string); it is set once during type initialization.
        /// </summary>
        public static readonly System.Type TYPE_String = System.Type.GetType("System.String");

        // 成份数据分隔符
        public static string TXT_FILE_POSTFIX = ".txt";

        public static string STOCK_SEPARATER_1 = "|";
        public static string STOCK_SEPARATER_2 = " ";
        public static string STOCK_SEPARATER_3 = "\r\n";
        /// <summary>
        /// The four separators are pipe, space, CRLF and tab.
        /// </summary>
        public static string STOCK_SEPARATER_4 = "\t";

        /// <summary>
        /// Readonly colors, fixed after type initialization.
        /// </summary>
        public static readonly Color LostFocusBackColor = Color.FromArgb(224, 225, 225);
        public static readonly Color LostFocusForeColor = Color.Black;

        /// <summary>
        /// A mutable static in pixels, shared by every reader.
        /// </summary>
        public static int ImageMaxWidth = 276;//根据板块成个图片背景的宽度选的
        public static string IconPictureContent = "jl_winbg.png";
        public static string IconPictureAddBlock = "addblock.png";
        public static string IconPictureReName = "rename.png";
        public static string IconPictureDel = "del.png";
        public static string IconPictureReflash = "reflash.png";
        public static string IconPictureElement = "element.png";
        public static string IconPictureUp = "up.png";
        public static string IconPictureDown = "down.png";

        /// <summary>
        /// Relative folder name for the icon file names listed above.
        /// </summary>
        public static string RelativeIconPath = @"EM_BlockContorls_NameSpace";

        public static readonly Image ImageIconPictureAddBlock = null;
        public static readonly Image ImageIconPictureReName = null;
        public static readonly Image ImageIconPictureDel = null;
        public static readonly Image ImageIconPictureReflash = null;
        public static readonly Image ImageIconUp = null;
        public static readonly Image ImageIconDown = null;
        #endregion
        #region//新建
         //服务名称
        public const string CalIndexServiceName = "Index";
        #endregion
    }
}
