/*
 * Holds shared category codes, captions and UI labels for the special-statistics views as strings.
 * The const members are fixed at compile time, while the static members can be reassigned at run
 * time and are seen by all code in the process.
 */
namespace RenreLin.OfficeData
{
    public class SpecialConstData
    {
        public const string stock = "102";

        public const string fund = "107";

        public const string bonds = "109";

        public const string conbonds = "";

        public const string industry = "117";

        /// <summary>
        /// macro carries two values joined by a colon.
        /// </summary>
        public const string macro = "120:119";

        public const string commodity = "113";

        public const string All = "000";

        public const string stockCatpion = "股票专题统计";

        public const string fundCatpion = "基金专题统计";

        public const string bondsCatpion = "债券专题统计";

        public const string industryCatpion = "行业专题统计";

        public const string macroCatpion = "宏观专题统计";

        public const string commodityCatpion = "商品专题统计";

        public const string BlnCompoundGrowthRate = "复合增长率(%)";

        public const string BlnCompoundAverage = "平均";


        public static string tooltip = "拼音首字母/中文";

        public static string processing = "处理中...";

        public static string addinformation = "插入";

        public static string currentNodeText="";
     }
}
