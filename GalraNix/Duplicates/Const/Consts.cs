/*
 * Holds the add-in's shared constants in several static classes: setting key names, relative file
 * and folder paths, Excel defaults, registry paths, lookup tables, task pane titles and status
 * messages. Most members are public static fields rather than const or readonly, so any code in
 * the process can reassign them and every later reader sees the change. Consts and
 * ConstWizardPaneTitleIDPair fill their tables in static constructors, which run once before the
 * first use of any static member of their class. Values containing {0} are String.Format slots,
 * while the brace tokens in ConstTemplateLabel are literal text.
 */
using System;
using System.Collections.Generic;

namespace GalraNix.Const
{
    /// <summary>
    /// Key text does not always match the member name: ExcelSystemKey holds "ExcelSetting" and
    /// DocumentProperty_LatestedRefreshTimeKey holds "LatestedRefreshTime", so search by the value,
    /// not the name, when tracing where a key is read.
    /// </summary>
    public static class ConstOfficeSettings
    {
        /// <summary>
        /// 计算设置
        /// </summary>
        public static string CalculateSettingKey = "CalculateSetting";

        /// <summary>
        /// 系统设置
        /// </summary>
        public static string SystemSettingKey = "SystemSetting";

        /// <summary>
        /// Excel设置
        /// </summary>
        public static string ExcelSystemKey = "ExcelSetting";

        /// <summary>
        /// 多线程计算
        /// </summary>
        public static string MultiThreadedCalculationKey = "MultiThreadedCalculation";
        public static string TemplateVersion = "TemplateVersion";

        /// <summary>
        /// 用户信息
        /// </summary>
        public static string OfficeUserInfoKey = "OfficeUserInfo";
        public static string TemplateId = "TemplateId";
        public static string DocumentProperty_LatestedRefreshTimeKey = "LatestedRefreshTime";
    }

    /// <summary>
    /// Relative paths with Windows backslashes, resolved against a base folder by the caller.
    /// Folder entries end with a backslash so a file name can be appended directly, e.g.
    /// OfficeTempPath + "a.xlsx" gives OfficeTemp\a.xlsx; Sdata_IndextreeFolder has no trailing
    /// backslash and needs Path.Combine or an explicit separator.
    /// </summary>
    public static class ConstPath
    {
        /// <summary>
        /// Excel临时数据文件夹[ExcelPath]
        /// </summary>
        public static string OfficeExcelTempDataFolder = @"Office\Excel\";
        public static string OfficeTempPath = @"OfficeTemp\";
        public static string OfficeCustomTemplateFile = @"user\officetemp\ControlAndStyle.Custom.dotx";
        public static string OfficeTemplateDownloadPath = @"Data\OfficeTemplate\";//[ExcelTemplatePath]  
        public static string OfficeUserTemplate = "Office\\Template\\UserTemplate\\UserFavorite\\";
        public static string OfficeSystemTemplate = "Office\\Template\\Excel\\";
        /// <summary>
        /// The escaped form here gives the same text as the verbatim OfficeExcelTempDataFolder:
        /// both are Office\Excel\.
        /// </summary>
        public static string OfficeExcelVBAFolder = "Office\\Excel\\";
        public static string OfficeExcelHelperFile = @"Office\Excel\Choice资讯用户手册V1.0.pdf";
        public static string OfficeUserTemplateImage = @"Office\Template\UserTemplate\FileImage\";
        public static string OfficeControlAndStyle = @"Office\Template\ControlAndStyle\";
        public static string Office_FullFunctionRetrievalPagePath = @"Config\Office\Excel\Html\FullFunctionRetrieval\FullFunctionRetrieval.htm";
        public static string HttpQuoteSettingsPath = @"Config\Office\Schema\HttpQuoteConfig.json";
        public static string Sdata_IndextreeFolder = @"data\sdata\NecessaryData\MOD_INDICATOR_N";
        public static string Office_AboutPagePath = @"Config\Office\Html\About\About.htm";
        public static string Office_LoginWebURL = @"office\loginForm\index.htm";
        public static string RangeStylesXmlPath = @"Config\Office\Schema\RangeStyles.xml";
        public static string IFmappingXmlPath = @"Config\Office\Schema\IFMapping.xml";
        public static string ThirdPartyFFmappingXmlPath = @"Config\Office\Schema\FFMapping.xml";
        public static string OfficeSettingsXmlPath = @"Config\Office\Schema\OfficeSettings.xml";
        /// <summary>
        /// {0} sits inside the file name: string.Format(ExcelCacheXmlPath, 2) gives
        /// Config\Office\Schema\ExcelCache2.xml.
        /// </summary>
        public static string ExcelCacheXmlPath = @"Config\Office\Schema\ExcelCache{0}.xml";
        public static string ExtensionParametersXmlPath = @"Config\Office\Schema\ExtensionParameters.xml";
        public static string IndicatorFunctionMappingXmlPath = @"Config\Office\Schema\IndicatorFunctionMapping.xml";
        public static string FinancialReportItemConfigXmlPath = @"Config\Office\Schema\EMFinRepItem.xml";
        /// <summary>
        /// Nothing follows {0}, so the format argument must supply the whole file name including
        /// its extension.
        /// </summary>
        public static string WindItemGAIndicatorMapping = @"Config\Office\Schema\{0}";
        public static string OfficeAddInSetUpPath = @"Office\PelriVex.FM.Office.Setup.exe";
        //office2003主要的x86 未引用x64
        public static string EMMacroXllPath = "bin"+ @"\" + "EM.Extensions-packed.xll";
        //office2010  未引用x64
        public static string EMMacroXllPathO11 = @"config\EM.Extensions-packed.xll";
        public static string FenmeVanPath = "Office\\Excel\\FenmeVan.xla";

        public static string PelrivexFFmappingXmlPath = @"Config\Office\Schema\FFMapping_Pelrivex.xml";
        public static string FunctiontemplateTplPath = @"Config\Office\Excel\Template\FunctionTemplate.tpl";
        public static string XlltemplateTplPath = @"Config\Office\Excel\Template\XllTemplate.cs.tpl";
        public static string MainSourceXmlPath = @"Config\Office\DataSource\MainSource.xml";
        /// <summary>
        /// One format argument goes between the GA. prefix and the .Extensions.dna suffix; "X"
        /// gives Office\Excel\Tools\GA.X.Extensions.dna.
        /// </summary>
        public static string ExcceldnaOutputPath = @"Office\Excel\Tools\GA.{0}.Extensions.dna";
    }

    /// <summary>
    /// FileFormats and the two code lists are created empty by their field initializers; the static
    /// constructor fills FileFormats and ParamDateTimeTypeCode and adds nothing to
    /// ParamLongTypeCode.
    /// </summary>
    public static class Consts
    {
        /// <summary>
        /// Held as text in the hyphenated 36-character form, not as a Guid and not in the compact
        /// form ToSimpleString returns, so string comparisons must use this exact form.
        /// </summary>
        public static string CachePolicyKey= "830E53E9-35B3-4A15-A42E-9E5CCCC1F0BE";
        /// <summary>
        /// 实时专题RTD的刷新间隔，默认为1秒
        /// </summary>
        public static int RTDThrottleInterval = 1000;

        /// <summary>
        /// 历史专题日期格式
        /// </summary>
        public static string Excel_DefaultDateFormat = "yyyy/MM/dd";

        public static int Excel_DefaultCaptionHeight = 20;

        /// <summary>
        /// EM插件默认皮肤
        /// </summary>
        public static string Excel_SkinName = "Office 2010 Blue";

        /// <summary>
        /// 函数前缀
        /// </summary>
        public static string Excel_EMFunctionsPrefix = "=EM_;=EMS;=EMH;";
        /// <summary>
        /// Holds the last two of the three prefixes in Excel_EMFunctionsPrefix; both lists are
        /// semicolon-separated and include the leading equals sign, so they describe formula text,
        /// not bare function names.
        /// </summary>
        public static string Excel_EMDynamicFunctions = "=EMS;=EMH;";
        /// <summary>
        /// 专题区域标识标签名
        /// </summary>
        public static string RangeIdentifyingPrefix="EMRange";

        /// <summary>
        /// 注册表中Excel加载信息的根路径。
        /// </summary>
        public static string RegistryPath_OfficeRootPath = @"Software\Microsoft\Office\OfficeRootPath";

        /// <summary>
        /// 注册表中Excel加载信息的根路径。
        /// </summary>
        public static string RegistryPath_ExcelAddIn = @"Software\Microsoft\Office\Excel\Addins_Ext\Brivovo.Dlh.Excel.ExcelAddIn2007";

        /// <summary>
        /// Strips the hyphens from the default "D" format, which Guid.ToString() emits in
        /// lowercase, leaving 32 hex digits; 12345678-90ab-cdef-1234-567890abcdef becomes
        /// 1234567890abcdef1234567890abcdef, the same as guid.ToString("N").
        /// </summary>
        public static string ToSimpleString(Guid guid)
        {
            return guid.ToString().Replace("-", "");
        }

        /// <summary>
        /// 金融资产品种
        /// </summary>
        public static object[] FinancialCategories = new object[] { "股票", "基金","债券" };

        /// <summary>
        /// 所有内置的文件格式
        /// </summary>
        public static IDictionary<string, string> FileFormats = new Dictionary<string, string>();

        /// <summary>
        /// 设置函数是时间格式的专题
        /// </summary>
        public static List<string> ParamDateTimeTypeCode=new List<string>();

        /// <summary>
        /// 设置函数是长整型的专题
        /// </summary>
        public static List<string> ParamLongTypeCode=new List<string>();

        /// <summary>
        /// Runs after the field initializers, so the collections already exist; an exception here
        /// would surface as a TypeInitializationException on every later access to Consts.
        /// </summary>
        static Consts()
        {
            // Maps names in the form of Excel's XlFileFormat members to an extension without the
            // leading dot: 23 distinct keys, case-sensitive, and a missing name throws
            // KeyNotFoundException through the indexer. Six names map to xls, two to xlsx and two
            // to xlt, so the map cannot be inverted; FileFormats["xlExcel8"] gives "xls".
            FileFormats.Add("xlAddIn", "xls");
            FileFormats.Add("xlAddIn8", "xls");
            FileFormats.Add("xlCSV", "csv");
            FileFormats.Add("xlCurrentPlatformText", "txt");
            FileFormats.Add("xlDIF", "dif");
            FileFormats.Add("xlExcel12", "xlsb");
            FileFormats.Add("xlExcel5", "xls");
            FileFormats.Add("xlExcel7", "xls");
            FileFormats.Add("xlExcel8", "xls");
            FileFormats.Add("xlHtml", "htm");
            FileFormats.Add("xlOpenXMLAddIn", "xlam");
            FileFormats.Add("xlOpenXMLTemplate", "xltx");
            FileFormats.Add("xlOpenXMLTemplateMacroEnabled", "xltm");
            FileFormats.Add("xlOpenXMLWorkbook", "xlsx");
            FileFormats.Add("xlOpenXMLWorkbookMacroEnabled", "xlsm");
            FileFormats.Add("xlSYLK", "slk");
            FileFormats.Add("xlTemplate", "xlt");
            FileFormats.Add("xlTemplate8", "xlt");
            FileFormats.Add("xlTextPrinter", "prn");
            FileFormats.Add("xlWebArchive", "mht");
            FileFormats.Add("xlWorkbookDefault", "xlsx");
            FileFormats.Add("xlWorkbookNormal", "xls");
            FileFormats.Add("xlXMLSpreadsheet", "xml");
            // Codes are strings, so Contains("100") matches while "0100" does not; the list ends
            // with 35 entries and is searched linearly.
            ParamDateTimeTypeCode.Add("100");
            ParamDateTimeTypeCode.Add("101");
            ParamDateTimeTypeCode.Add("102");
            ParamDateTimeTypeCode.Add("118");
            ParamDateTimeTypeCode.Add("119");
            ParamDateTimeTypeCode.Add("121");
            ParamDateTimeTypeCode.Add("264");
            ParamDateTimeTypeCode.Add("265");
            ParamDateTimeTypeCode.Add("266");
            ParamDateTimeTypeCode.Add("267");
            ParamDateTimeTypeCode.Add("272");
            ParamDateTimeTypeCode.Add("273");
            ParamDateTimeTypeCode.Add("284");
            ParamDateTimeTypeCode.Add("285");


            //0727增加C7专题
            ParamDateTimeTypeCode.Add("122");
            ParamDateTimeTypeCode.Add("137");
            ParamDateTimeTypeCode.Add("141");
            ParamDateTimeTypeCode.Add("142");
            ParamDateTimeTypeCode.Add("143");
            ParamDateTimeTypeCode.Add("144");
            ParamDateTimeTypeCode.Add("145");
            ParamDateTimeTypeCode.Add("146");
            ParamDateTimeTypeCode.Add("147");
            ParamDateTimeTypeCode.Add("148");
            ParamDateTimeTypeCode.Add("150");
            ParamDateTimeTypeCode.Add("152");
            ParamDateTimeTypeCode.Add("153");
            ParamDateTimeTypeCode.Add("157");
            ParamDateTimeTypeCode.Add("159");
            ParamDateTimeTypeCode.Add("160");
            ParamDateTimeTypeCode.Add("189");
            ParamDateTimeTypeCode.Add("190");
            ParamDateTimeTypeCode.Add("191");
            ParamDateTimeTypeCode.Add("192");
            // ParamLongTypeCode gets no entries here, so right after type initialization Contains
            // returns false for every code.
            ParamDateTimeTypeCode.Add("205");

        }

    }

    /// <summary>
    /// Braces belong to the token text, so these must be matched literally, e.g. with
    /// String.Replace; passing text containing {DESCRIPTION} to String.Format as the format string
    /// throws FormatException.
    /// </summary>
    public static class ConstTemplateLabel
    {
        public static string FunctiontemplateDescription = "{DESCRIPTION}";
        public static string FunctiontemplateCategory = "{CATEGORY}";
        public static string FunctiontemplateFunctionnameandparameters = "{FUNCTIONNAMEANDPARAMETERS}";
        public static string FunctiontemplateFunctionscript = "{FUNCTIONSCRIPT}";
        public static string ClasstemplateClassname = "{CLASSNAME}";
        public static string ClasstemplateFunctions = "{FUNCTIONS}";
    }

    /// <summary>
    /// 任务窗体标题
    /// </summary>
    public class ConstWizardPaneTitle
    {
        /// <summary>
        /// Being const, these values are embedded into calling assemblies at build time, so a
        /// change reaches them only after they are rebuilt. Ten of the titles are repeated as
        /// literal keys in ConstWizardPaneTitleIDPair and must be edited in step.
        /// </summary>
        public const string StyleReplaceWizardTitle = "样式查找与替换";
        public const string WordBuildingBlockWizardTitle = "文档部件";
        public const string UserTemplateWizardTitle = "我的模板";
        public const string CompanyTemplateWizardTitle = "公司模板";
        public const string EMCWizardTitle = "函数向导";
        public const string SpecialSubjectWizardTitle = "专题向导";
        public const string FinanceReportWizardTitle = "财务报表向导";
        public const string WizardComponentTitle = "业务组件";
        public const string FunctionWizardTitle = "金融工程函数";
        public const string HistoryQutoteWizardTitle = "历史行情向导";
        public const string RealtimeQutoteWizardTitle = "实时行情向导";
        public const string ReportSelfWizardTitle = "自助报表";
    }

    /// <summary>
    /// Keys repeat the ConstWizardPaneTitle values as literals, so
    /// PaneTitleIDPair[ConstWizardPaneTitle.WizardComponentTitle] gives "btnBusinessComponent".
    /// </summary>
    public class ConstWizardPaneTitleIDPair
    {
        public static Dictionary<string, string> PaneTitleIDPair;

        static ConstWizardPaneTitleIDPair()
        {
            PaneTitleIDPair = new Dictionary<string, string>();

            // Ten titles are added and only two get a non-empty id; RealtimeQutoteWizardTitle and
            // ReportSelfWizardTitle have no entry, so the indexer throws KeyNotFoundException for
            // them while TryGetValue returns false.
            PaneTitleIDPair.Add("样式查找与替换", "");
            PaneTitleIDPair.Add("文档部件", "btnWordBuildingBlocks");
            PaneTitleIDPair.Add("我的模板", "");
            PaneTitleIDPair.Add("公司模板", "");
            PaneTitleIDPair.Add("函数向导", "");
            PaneTitleIDPair.Add("专题向导", "");
            PaneTitleIDPair.Add("财务报表向导", "");
            PaneTitleIDPair.Add("业务组件", "btnBusinessComponent");
            PaneTitleIDPair.Add("金融工程函数", "");
            PaneTitleIDPair.Add("历史行情向导", "");
        }
    }

    /// <summary>
    /// 通用的消息定义。
    /// </summary>
    public class Messages
    {
        /// <summary>
        /// Explicit values 0 through 7 let a stored int be cast back, e.g. (em_LoginStep)6 is 登录失败;
        /// reordering members keeps these numbers.
        /// </summary>
        public enum em_LoginStep
        {
            验证用户名密码=0,
            验证配置信息=1,
            注册事件=2,
            加载数据 = 3,
            加载函数 = 4,
            登录完成=5,
            登录失败=6,
            用户名或密码错误=7
        }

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
        public static readonly string InputEMCode = "请在下面的参数栏输入东财代码";
        public static readonly string FinacialReprot_QueringDate = "正在查询数据";
        /// <summary>
        /// Takes a table count then milliseconds:
        /// string.Format(FinacialReprot_QueringDateTimeConsume, 3, 120) gives 查询涉及3张表，共用时120ms .
        /// </summary>
        public static readonly string FinacialReprot_QueringDateTimeConsume = "查询涉及{0}张表，共用时{1}ms .";
        public static readonly string FinacialReprot_ValidatingParams = "正在验证选择的参数";
        public static readonly string FinacialReprot_GeneratingReport = "正在生成报表";
        public static readonly string FinacialReprot_FilingData = "正在填充数据";
        public static readonly string FinacialReprot_FilingTableHead = "正在填充表头";
        public static readonly string FinacialReprot_FilingTableContent = "正在填充内容";

        /// <summary>
        /// Some texts repeat across groups, e.g. this equals FinacialReprot_ValidatingParams and
        /// HistoryStock_GeneratingReport equals FinacialReprot_GeneratingReport, yet each field is
        /// separate.
        /// </summary>
        public static readonly string HistoryStock_ValidatingParams = "正在验证选择的参数";
        public static readonly string HistoryStock_ExtractingParams = "正在提取参数";
        public static readonly string HistoryStock_GeneratingReport = "正在生成报表";
        public static readonly string HistoryStock_ParsingReturnData = "开始解析返回数据";

        public static readonly string RealtimeStock_PreparingInsertRTD = "准备插入RTD函数";
        public static readonly string StockHelper_InsertingTableHeader = "正在插入表头";
        public static readonly string StockHelper_FilingTableContent = "正在填充内容";

        public static readonly string Reculculate_Running = "正在执行，请稍后";
        /// <summary>
        /// One argument, the elapsed milliseconds: 250 gives 执行完毕,耗时：250 ms.
        /// </summary>
        public static readonly string Reculculate_TimeConsuming = "执行完毕,耗时：{0} ms";
    }
}
