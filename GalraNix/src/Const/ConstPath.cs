/*
 * Holds the Office module's file and folder locations as relative path strings in public static
 * fields that are not readonly, so reassigning one changes it for every reader. Folder entries end
 * in a backslash so a file name can be appended directly, e.g. OfficeTempPath + "a.xlsx" gives
 * OfficeTemp\a.xlsx. ExcelCacheXmlPath, WindItemGAIndicatorMapping and ExcceldnaOutputPath contain
 * {0} and must go through string.Format first, or the braces stay in the path.
 */
namespace GalraNix.Const
{
    /// <summary>
    /// 关于Office模块中路径的定义
    /// </summary>
    public static class ConstPath
    {

        /// <summary>
        /// Excel临时数据存储地址
        /// </summary>
        public static string OfficeExcelTempDataFolder = "Office\\Excel\\";

        /// <summary>
        /// Folder fragment with a trailing backslash; unlike most entries here it sits outside the
        /// Office folder.
        /// </summary>
        public static string OfficeTempPath = "OfficeTemp\\";
        /// <summary>
        /// 用户自定义Word模版，ControlAndStyle
        /// </summary>
        public static string OfficeCustomTemplateFile = "user\\officetemp\\ControlAndStyle.Custom.dotx";

        /// <summary>
        /// 报表模板下载目录（User）
        /// </summary>
        public static string OfficeTemplateDownloadPath = "Data\\OfficeTemplate\\";

        /// <summary>
        /// 用户下载的模板文件路径
        /// </summary>
        public static string OfficeUserTemplate = @"Office\Template\UserTemplate\UserFavorite\";
        
        /// <summary>
        /// 系统模板文件路径
        /// </summary>
        public static string OfficeSystemTemplate = @"Office\Template\Excel\";

        /// <summary>
        /// Office Excel Add-In文件路径
        /// </summary>
        public static string OfficeExcelVBAFolder = @"Office\Excel\";

        /// <summary>
        /// Excel Function帮助文件相对路径
        /// </summary>
        public static string OfficeExcelHelperFile = @"Office\Excel\Choice资讯用户手册V1.0.pdf";

        /// <summary>
        /// Image folder beside UserFavorite under Office\Template\UserTemplate; the trailing
        /// backslash lets image file names be appended directly.
        /// </summary>
        public static string OfficeUserTemplateImage = @"Office\Template\UserTemplate\FileImage\";
        /// <summary>
        /// ControlAndStyle模板 模本库
        /// </summary>
        public static string OfficeControlAndStyle = @"Office\Template\ControlAndStyle\";
        /// <summary>
        /// 全功能取数模块 HTML 地址
        /// </summary>
        public static string Office_FullFunctionRetrievalPagePath=@"Config\Office\Excel\Html\FullFunctionRetrieval\FullFunctionRetrieval.htm";

        /// <summary>
        /// Points to a JSON file, while the other named Schema files in this class end in .xml.
        /// </summary>
        public static string HttpQuoteSettingsPath = @"Config\Office\Schema\HttpQuoteConfig.json"; 
        /// <summary>
        /// 指标树
        /// </summary>
        public static string Sdata_IndextreeFolder = @"data\sdata\NecessaryData\MOD_INDICATOR_N";

        /// <summary>
        /// 关于Html地址
        /// </summary>
        public static string Office_AboutPagePath = @"Config\Office\Html\About\About.htm";

        /// <summary>
        /// Lower-case office differs from the Office prefix used elsewhere; on the case-insensitive
        /// Windows file system both name the same folder.
        /// </summary>
        public static string Office_LoginWebURL = @"office\loginForm\index.htm";
        /// <summary>
        /// 指标样式配置文件
        /// </summary>
        public static string RangeStylesXmlPath = @"Config\Office\Schema\RangeStyles.xml";
        /// <summary>
        /// 指标函数映射配置
        /// </summary>
        public static string IFmappingXmlPath = @"Config\Office\Schema\IFMapping.xml";
        /// <summary>
        /// 第三方函数映射
        /// </summary>
        public static string ThirdPartyFFmappingXmlPath = @"Config\Office\Schema\FFMapping.xml";
        /// <summary>
        /// 设置配置文件
        /// </summary>
        public static string OfficeSettingsXmlPath = @"Config\Office\Schema\OfficeSettings.xml";
        /// <summary>
        /// 单文档数据缓存文件（本地存储）
        /// </summary>
        public static string ExcelCacheXmlPath = @"Config\Office\Schema\ExcelCache{0}.xml";
        /// <summary>
        /// 本地缓存，扩展：收集的有参函数
        /// </summary>
        public static string ExtensionParametersXmlPath = @"Config\Office\Schema\ExtensionParameters.xml";
        /// <summary>
        /// 指标函数映射
        /// </summary>
        public static string IndicatorFunctionMappingXmlPath = @"Config\Office\Schema\IndicatorFunctionMapping.xml";
        /// <summary>
        /// 财务报表函数
        /// </summary>
        public static string FinancialReportItemConfigXmlPath = @"Config\Office\Schema\EMFinRepItem.xml";
        /// <summary>
        /// Wind指标映射配置
        /// </summary>
        public static string WindItemGAIndicatorMapping = @"Config\Office\Schema\{0}";

        public static string OfficeAddInSetUpPath = @"Office\PelriVex.FM.Office.Setup.exe";

        /// <summary>
        /// Rooted in a bin folder, unlike the Office and Config entries around it.
        /// </summary>
        public static string EMMacroXllPath = @"bin\EM.Extensions-packed.xll";

        /// <summary>
        /// Same file name as EMMacroXllPath but under config, so the two entries point to separate
        /// copies.
        /// </summary>
        public static string EMMacroXllPathO11 = @"config\EM.Extensions-packed.xll";

        /// <summary>
        /// Format string: string.Format(ExcceldnaOutputPath, "X") gives
        /// Office\Excel\Tools\GA.X.Extensions.dna.
        /// </summary>
        public static string ExcceldnaOutputPath = @"Office\Excel\Tools\GA.{0}.Extensions.dna";

        /// <summary>
        /// Lives in the same Office\Excel folder that OfficeExcelVBAFolder and
        /// OfficeExcelTempDataFolder name.
        /// </summary>
        public static string FenmeVanPath = @"Office\Excel\FenmeVan.xla";

        /// <summary>
        /// Sibling of ThirdPartyFFmappingXmlPath in the same Schema folder, differing only by the
        /// _Pelrivex suffix.
        /// </summary>
        public static string PelrivexFFmappingXmlPath = @"Config\Office\Schema\FFMapping_Pelrivex.xml";


        public static string FunctiontemplateTplPath = @"Config\Office\Excel\Template\FunctionTemplate.tpl";

        /// <summary>
        /// Same Template folder as FunctiontemplateTplPath; this file name has a .cs extension
        /// before .tpl.
        /// </summary>
        public static string XlltemplateTplPath = @"Config\Office\Excel\Template\XllTemplate.cs.tpl";

        /// <summary>
        /// Only entry under Config\Office\DataSource rather than the Schema or Html folders.
        /// </summary>
        public static string MainSourceXmlPath = @"Config\Office\DataSource\MainSource.xml";
    }
}
