/*
 * Holds shared settings for the Excel add-in as public static members: date format, caption
 * height, skin name, formula prefixes, registry key paths, category names, a map from Excel
 * file-format names to file extensions, and two lists of parameter type codes. The static
 * constructor fills the map and both lists once, before any member of the class is first used.
 * None of the fields is readonly, so any caller can reassign them or change the collections'
 * contents at run time.
 */
using System.Collections.Generic;
using LanraVel;
using System;
namespace GalraNix.Const
{
    public static class Consts
    {
        public static string CachePolicyKey = "830E53E9-35B3-4A15-A42E-9E5CCCC1F0BE";
        public static int RTDThrottleInterval = 1000;
        public static string Excel_DefaultDateFormat = "yyyy/MM/dd";
        public static int Excel_DefaultCaptionHeight = 20;//默认标题行的高度为20
        public static string Excel_SkinName = "Office 2010 Blue";
        /// <summary>
        /// Each prefix ends in a semicolon, so splitting on ';' without RemoveEmptyEntries leaves
        /// an empty last item; for example, this string splits into "=EM_", "=EMS", "=EMH" and "".
        /// Both dynamic prefixes in the next field also appear here.
        /// </summary>
        public static string Excel_EMFunctionsPrefix = "=EM_;=EMS;=EMH;";//需要验证的EM函数前缀，注意要将EM函数放在循环周期内
        public static string Excel_EMDynamicFunctions = "=EMS;=EMH;";
        public static string RangeIdentifyingPrefix = "EMRange";
        public static string RegistryPath_OfficeRootPath = "Software\\Microsoft\\Office\\OfficeRootPath";
        public static string RegistryPath_ExcelAddIn = "Software\\Microsoft\\Office\\Excel\\Addins_Ext\\Brivovo.Dlh.Excel.ExcelAddIn2007";
        public static object[] FinancialCategories = new object[]{ "股票",
                    "基金",
                    "债券"
                };
        /// <summary>
        /// Removing the hyphens leaves the 32 hex digits alone, the same text as
        /// guid.ToString("N"), so a 36-character GUID string becomes 32 characters.
        /// </summary>
        public static string ToSimpleString(Guid guid)
        {
            return guid.ToString().Replace("-", "");
        }
        /// <summary>
        /// Keys are Excel XlFileFormat member names and values are extensions without a dot.
        /// Several keys share an extension; six of them map to "xls". So the map cannot be reversed
        /// to a single key.
        /// </summary>
        public static IDictionary<string, string> FileFormats = new Dictionary<string, string>();

        /// <summary>
        /// Codes are matched as text, so Contains("100") finds an entry, but "0100" or a boxed int
        /// 100 would not.
        /// </summary>
        public static List<string> ParamDateTimeTypeCode = new List<string>();
        public static List<string> ParamLongTypeCode = new List<string>();
        /// <summary>
        /// Dictionary.Add throws on a repeated key, and an exception here fails type
        /// initialisation, so each key added below must stay unique.
        /// </summary>
        static Consts()
        {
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
            ParamDateTimeTypeCode.Add("205");

        }
    }
}
