/*
 * Shared constants for the forecast screens. They include the application service, which is
 * resolved once when the type is first used, and the fixed entries of the forecast-type tree. They
 * also include the data source keys, field names and display labels that other classes use as
 * lookups. Some keys share a value, so the names are aliases and not separate sources.
 */
using CyriTo;
using System.Data.OleDb;

using LanraVel;

namespace PriviVio.Common
{
    public sealed class Constant
    {
        /// <summary>
        /// Resolved from ServiceHelper during static initialization. Every caller shares this one
        /// instance.
        /// </summary>
        public static CyriTo.IApp App = CyriTo.ServiceHelper.GetService<CyriTo.IApp>();
        /// <summary>
        /// The first argument of entries "1" to "11" matches the ForecastType values GDP=1 through
        /// ExchangeRate=11, and the fifth argument repeats that number. Entries 8 to 10 carry "7",
        /// the first argument of the monetary-policy entry, in third position, while all the others
        /// carry "0". Only entry 7 has "1" in its fourth and sixth positions.
        /// </summary>
        public static readonly BindingType[] AnalysisTreeData = {new BindingType("1", "GDP预测", "0", "0", 1, "0"),
                                                                       new BindingType("2", "投资预测", "0","0",2,"0"),
                                                                       new BindingType("3", "工业生产预测", "0","0",3,"0"),
                                                                       new BindingType("4", "消费预测", "0","0",4,"0"),
                                                                       new BindingType("5", "外贸预测", "0","0",5,"0"),
                                                                       new BindingType("6", "通胀预测", "0","0",6,"0"),
                                                                       new BindingType("7", "货币政策预测", "0","1",7,"1"),
                                                                       new BindingType("8","货币供应量","7","0",8,"0"),
                                                                       new BindingType("9", "信贷规模", "7","0",9,"0"),
                                                                       new BindingType("10", "存贷利率", "7","0",10,"0"),
                                                                       new BindingType("11", "汇率预测", "0","0",11,"0")
                                                                   };

        public const string FIELD_FORECASTTYPECODE = "DEC_CODE";
        public const string FIELD_REPORTTYPECODE = "DEC_REPORTTYPECODE";
        public const string FIELD_FORECASTVALUECODE = "DEC_YUCECODE";
        public const string TableMonth = "MONTH";
        public const string TableYear = "YEAR";
        /// <summary>
        /// Same value as Key_ForecastShouYe.
        /// </summary>
        public const string FIRST_PAGE_SOURCENAME = "MAC_FORECAST_SHOUYE";
        public const string Key_ForecastTypeTree= "MAC_FORECAST_TYPETREE";
        public const string Key_ForecastShouYe = "MAC_FORECAST_SHOUYE";
        public const string Key_ForecastDetailInfo = "MAC_FORECAST_REPORTDETAIL";
        public const string Key_ForecastSATA = "MAC_FORECAST_SATA";
        /// <summary>
        /// Same field name as FIELD_FORECASTTYPECODE.
        /// </summary>
        public const string Key_TreeCode = "DEC_CODE";
        public const string Key_TreePCode = "DEC_PCODE";
        public const string Key_YUCELEIXING_EN = "STR_YUCELEIXING";
        public const string Key_YUCELEIXING_CH ="预测类型";
        public const string Key_JIBAO = "季报";
        public const string Key_YUEBAO = "月报";
        public const string Key_NIANBAO = "年报";
        public const string Key_GDPYUCE = "GDP预测";
        public const string Key_HUILVYUCE = "汇率预测";
        public const string Key_SHIJIZHI = "实际值";
        public const string Key_JIDUYUCE = "季度预测";
        /// <summary>
        /// The same placeholder that DataCom writes into empty cells.
        /// </summary>
        public const string Key_EmptyValue = "--";
        public const string FIELD_DATE = "DAT_FOREDATE";
        public const string Key_DataSourceName = "STR_YUANMING";
        }
}
