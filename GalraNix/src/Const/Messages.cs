/*
 * Collects the Chinese texts the add-in shows to users, grouped by feature: logout confirmation,
 * startup and login progress steps, data loading, the financial report and history quote wizards,
 * realtime function insertion, and recalculation timing. Every member is static, so callers read
 * them straight from the class. A login-step enum with Chinese member names sits alongside them.
 */
namespace GalraNix.Const
{
    public class Messages
    {
        public static readonly string ConfirmLogout = "您确认要退出登录吗？";
        public static readonly string ConfirmLogoutTitle = "确认退出";

        public static readonly string StepAppService = "正在初始化配置";

        public static readonly string StepLogin = "准备登录";
        public static readonly string InitAddin = "初始化插件信息";
        public static readonly string InitTaskPaneData = "初始化窗体数据";
        public static readonly string InitCastleInfo = "初始化框架信息";
        public static readonly string InitLoginInfo = "初始化用户信息";
        public static readonly string InitConfigData = "初始化配置信息";
        public static readonly string InitGlobalConfigData = "初始化全局配置信息";
        public static readonly string InitDataFromIDataQuery = "初始化数据信息";
        public static readonly string CommonLoading = "正在加载数据，请您稍后...";
        public static readonly string StepLoadingTopicData = "正在加载数据...";

        public static readonly string StepGenerateFunction = "正在生成专题函数";
        public static readonly string StepReCalculateExpression = "正在重新计算公式";
        public static readonly string LoadTemplateData = "正在加载模版数据";
        public static readonly string ConvertingFunction = "正在转换函数";
        public static readonly string FinanceReportLoading = "正在加载财务报表向导，请您稍后...";
        public static readonly string StepInitHqWizard = "正在初始化历史行情向导";
        public static readonly string UpdatedExcelAddIn = "函数升级完毕";

        /// <summary>
        /// Values run from 0 to 7 in declaration order, so the two failure members come after 登录完成.
        /// ToString on a value gives the Chinese member name itself.
        /// </summary>
        public enum em_LoginStep
        {
            验证用户名密码, 验证配置信息, 注册事件, 加载数据, 加载函数, 登录完成, 登录失败, 用户名或密码错误
        }

        //-------------------稳定界面--------------------------
        public static readonly string InputEMCode = "请在下面的参数栏输入东财代码";


        //----------财务报表模块--------------------------

        public static readonly string FinacialReprot_QueringDate = "正在查询数据";
        /// <summary>
        /// {0} takes the table count and {1} the elapsed milliseconds; string.Format with 3 and 120
        /// gives "查询涉及3张表，共用时120ms .".
        /// </summary>
        public static readonly string FinacialReprot_QueringDateTimeConsume = "查询涉及{0}张表，共用时{1}ms .";

        /// <summary>
        /// Same text as HistoryStock_ValidatingParams, but a separate field, so changing one leaves
        /// the other as it is.
        /// </summary>
        public static readonly string FinacialReprot_ValidatingParams = "正在验证选择的参数";
        public static readonly string FinacialReprot_GeneratingReport = "正在生成报表";
        public static readonly string FinacialReprot_FilingData = "正在填充数据";
        public static readonly string FinacialReprot_FilingTableHead = "正在填充表头";
        public static readonly string FinacialReprot_FilingTableContent = "正在填充内容";

        //----------历史行情--------------------------

        public static readonly string HistoryStock_ValidatingParams = "正在验证选择的参数";
        public static readonly string HistoryStock_ExtractingParams = "正在提取参数";
        public static readonly string HistoryStock_GeneratingReport = "正在生成报表";
        public static readonly string HistoryStock_ParsingReturnData = "开始解析返回数据";

        //----------实时--------------------------
        public static readonly string RealtimeStock_PreparingInsertRTD = "准备插入RTD函数";
        /// <summary>
        /// StockHelper_FilingTableContent carries the same text as
        /// FinacialReprot_FilingTableContent; the two are still separate fields.
        /// </summary>
        public static readonly string StockHelper_InsertingTableHeader = "正在插入表头";
        public static readonly string StockHelper_FilingTableContent = "正在填充内容";

        //-------------------公共接口--------------------------
        public static readonly string Reculculate_Running = "正在执行，请稍后";
        /// <summary>
        /// {0} takes the elapsed time in milliseconds; passing 250 gives "执行完毕,耗时：250 ms".
        /// </summary>
        public static readonly string Reculculate_TimeConsuming = "执行完毕,耗时：{0} ms";

    }
}
