/*
 * Holds the shared constants for a securities quote export: display strings, column names, number
 * and date formats, icon names, and the field and item tables for stock, fund and index data. Each
 * table covers a "ChkNN" slot, a security kind (Stock, Fund, Index) and a period (Day, Week,
 * Month, Year). For each combination it gives two constants: a `_Field_` constant naming a data
 * column, and a constant holding a 15-digit ID string. The static constructor fills the name
 * arrays, the string suffixes and prefixes, and the ID lists. The ID lists group items that get
 * special handling. Every value is public and static, so callers read it straight from the type
 * with no instance.
 */
namespace BraraTo.Common
{
    using System.Collections.Generic;
    using System.Drawing;

    /// <summary>
    /// Const members are copied into any assembly that uses them at compile time, so changing a
    /// const value here needs those callers rebuilt. The static readonly and static members are
    /// read at run time and are set once by the static constructor.
    /// </summary>
    public class DataConst
    {
        /// <summary>
        /// The three Chinese names for price adjustment: none, forward and backward. The static
        /// constructor copies them into ComplexRightNames at indexes 0, 1 and 2.
        /// </summary>
        public const string COMPLEXRIGHT_NONE_NM = "不复权";
        public const string COMPLEXRIGHT_PRE_NM = "前复权";
        public const string COMPLEXRIGHT_AFTER_NM = "后复权";
        /// <summary>
        /// The four period labels for day, week, month and year. CalcPeriodNames repeats these same
        /// strings as literals rather than reading these constants.
        /// </summary>
        public const string PERIOD_DAY = "日";
        public const string PERIOD_WEEK = "周";
        public const string PERIOD_MONTH = "月";
        public const string PERIOD_YEAR = "年";
        /// <summary>
        /// The four output-layout labels. The last two differ only in the order of their bracketed
        /// product (item by time, or time by item). All four go into OutputTypeNames, and only the
        /// first two go into OutputTypeNamesDBF.
        /// </summary>
        public const string OUTPUT_TYPE_ONE_BY_ONE = "逐股输出";
        public const string OUTPUT_TYPE_BY_ORDER = "顺序输出";
        public const string OUTPUT_TYPE_BY_ITEMTIME = "多股输出（品种*时间）";
        public const string OUTPUT_TYPE_BY_TIMEITEM = "多股输出（时间*品种）";
        /// <summary>
        /// Names of the data sources. Each kind (fund, index, stock) has one base name and four
        /// period variants. The stock and index year names end in NIAN, and so does the fund year
        /// name, which has no JJ in it.
        /// </summary>
        public const string SOURCE_NM_FUND_FSPE_HQXLJJ = "FSPE_HQXLJJ";
        public const string SOURCE_NM_FUND_FSPE_HQXLJJRI = "FSPE_HQXLJJRI";
        public const string SOURCE_NM_FUND_FSPE_HQXLJJZHOU = "FSPE_HQXLJJZHOU";
        public const string SOURCE_NM_FUND_FSPE_HQXLJJYUE = "FSPE_HQXLJJYUE";
        public const string SOURCE_NM_FUND_FSPE_HQXLNIAN = "FSPE_HQXLNIAN";
        public const string SOURCE_NM_INDEX_ISPE_ZSHQXL = "ISPE_ZSHQXL";
        public const string SOURCE_NM_INDEX_ISPE_ZSHQXLRI = "ISPE_ZSHQXLRI";
        public const string SOURCE_NM_INDEX_ISPE_ZSHQXLZHOU = "ISPE_ZSHQXLZHOU";
        public const string SOURCE_NM_INDEX_ISPE_ZSHQXLYUE = "ISPE_ZSHQXLYUE";
        public const string SOURCE_NM_INDEX_ISPE_ZSHQXLNIAN = "ISPE_ZSHQXLNIAN";
        public const string SOURCE_NM_STOCK_SPE_HQXLGP = "SPE_HQXLGP";
        public const string SOURCE_NM_STOCK_SPE_HQXLGPRI = "SPE_HQXLGPRI";
        public const string SOURCE_NM_STOCK_SPE_HQXLGPZHOU = "SPE_HQXLGPZHOU";
        public const string SOURCE_NM_STOCK_SPE_HQXLGPYUE = "SPE_HQXLGPYUE";
        public const string SOURCE_NM_STOCK_SPE_HQXLGPNIAN = "SPE_HQXLGPNIAN";
        /// <summary>
        /// Each slot key's value equals its own constant name. This lets the key be turned into a
        /// table name by adding suffixes: "Chk11Open" + FIELD + STOCK + DAY gives
        /// "Chk11Open_Field_Stock_Day", which is a constant below. The keys run from 11 to 32. Fund
        /// tables use only slots 11–21 and 26–28. Index tables use only slots 11–20, 26 and 27.
        /// </summary>
        public const string Chk11Open = "Chk11Open";
        public const string Chk12Spj = "Chk12Spj";
        public const string Chk13High = "Chk13High";
        public const string Chk14Low = "Chk14Low";
        public const string Chk15Zd = "Chk15Zd";
        public const string Chk16Zdf = "Chk16Zdf";
        public const string Chk17QSpj = "Chk17QSpj";
        public const string Chk18kJJ = "Chk18kJJ";
        public const string Chk19TVol = "Chk19TVol";
        public const string Chk20ValCny = "Chk20ValCny";
        public const string Chk21TurnRate = "Chk21TurnRate";
        public const string Chk22PE = "Chk22PE";
        public const string Chk23PB = "Chk23PB";
        public const string Chk24PS = "Chk24PS";
        public const string Chk25Zsz = "Chk25Zsz";
        public const string Chk26AGCirMarketValue = "Chk26AGCirMarketValue";
        public const string Chk27BGCirMarketValue = "Chk27BGCirMarketValue";
        public const string Chk28TotalShare = "Chk28TotalShare";
        public const string Chk29AGCirMarketShare = "Chk29AGCirMarketShare";
        public const string Chk30BGCirMarketShare = "Chk30BGCirMarketShare";
        public const string Chk31PCF = "Chk31PCF";
        public const string Chk32TTM = "Chk32TTM";
        /// <summary>
        /// The code and trade-date column names for stocks. ColFundCode and ColIndexCode, and the
        /// static SECUCODE and TRADEDAY, hold the same two strings.
        /// </summary>
        public const string ColStockCode = "SecuCode";
        public const string ColStockEndDate = "TradeDate";
        /// <summary>
        /// Stock day column names, one for each of the 22 slots. In the day, week and month tables,
        /// Chk12Spj maps to "NEW", but in the year table it maps to "CLOSE". So the column for a
        /// slot depends on the period as well as the slot.
        /// </summary>
        public const string Chk11Open_Field_Stock_Day = "OPEN";
        public const string Chk12Spj_Field_Stock_Day = "NEW";
        public const string Chk13High_Field_Stock_Day = "HIGH";
        public const string Chk14Low_Field_Stock_Day = "LOW";
        public const string Chk15Zd_Field_Stock_Day = "PCHG1";
        public const string Chk16Zdf_Field_Stock_Day = "CHG";
        public const string Chk17QSpj_Field_Stock_Day = "LCLOSE";
        public const string Chk18kJJ_Field_Stock_Day = "DRCJJJ";
        public const string Chk19TVol_Field_Stock_Day = "TVOL";
        public const string Chk20ValCny_Field_Stock_Day = "TVAL";
        public const string Chk21TurnRate_Field_Stock_Day = "TURNRATE";
        public const string Chk22PE_Field_Stock_Day = "DEC_SLVPE";
        public const string Chk23PB_Field_Stock_Day = "DEC_SJLPB";
        public const string Chk24PS_Field_Stock_Day = "DEC_SXLPS";
        public const string Chk25Zsz_Field_Stock_Day = "ZSZ";
        public const string Chk26AGCirMarketValue_Field_Stock_Day = "AGSZBHXS";
        public const string Chk27BGCirMarketValue_Field_Stock_Day = "BGSZBHXSZRM";
        public const string Chk31PCF_Field_Stock_Day = "DEC_SXLPCFJYXJL";
        public const string Chk32TTM_Field_Stock_Day = "PE9";
        public const string Chk28TotalShare_Field_Stock_Day = "ZGB";
        public const string Chk29AGCirMarketShare_Field_Stock_Day = "LTAG";
        public const string Chk30BGCirMarketShare_Field_Stock_Day = "LTBG";
        /// <summary>
        /// Stock day item IDs, in the same slot order as the day column names. All 22 IDs are
        /// distinct, and none of them appears in the week, month or year stock tables. Slots 22–32
        /// of this table are the ones that LstSearchType and LstFilterFields list from the stock
        /// side.
        /// </summary>
        public const string Chk11Open_Stock_Day = "100000000001096";
        public const string Chk12Spj_Stock_Day = "100000000001098";
        public const string Chk13High_Stock_Day = "100000000001094";
        public const string Chk14Low_Stock_Day = "100000000001095";
        public const string Chk15Zd_Stock_Day = "100000000001103";
        public const string Chk16Zdf_Stock_Day = "100000000001097";
        public const string Chk17QSpj_Stock_Day = "100000000001093";
        public const string Chk18kJJ_Stock_Day = "100000000001150";
        public const string Chk19TVol_Stock_Day = "100000000001100";
        public const string Chk20ValCny_Stock_Day = "100000000001104";
        public const string Chk21TurnRate_Stock_Day = "100000000001099";
        public const string Chk22PE_Stock_Day = "100000000004741";
        public const string Chk23PB_Stock_Day = "100000000004743";
        public const string Chk24PS_Stock_Day = "100000000004749";
        public const string Chk25Zsz_Stock_Day = "100000000004751";
        public const string Chk26AGCirMarketValue_Stock_Day = "100000000004754";
        public const string Chk27BGCirMarketValue_Stock_Day = "100000000004758";
        public const string Chk31PCF_Stock_Day = "100000000004745";
        public const string Chk32TTM_Stock_Day = "100000000004742";
        public const string Chk28TotalShare_Stock_Day = "100000000000045";
        public const string Chk29AGCirMarketShare_Stock_Day = "100000000000063";
        public const string Chk30BGCirMarketShare_Stock_Day = "100000000001203";
        /// <summary>
        /// Stock week column names. Open and previous close use the week-specific "WOPEN" and
        /// "LWCLOSE". Slots 22–32 use QJ-prefixed names, which are identical in the month and year
        /// tables.
        /// </summary>
        public const string Chk11Open_Field_Stock_Week = "WOPEN";
        public const string Chk12Spj_Field_Stock_Week = "NEW";
        public const string Chk13High_Field_Stock_Week = "HIGH";
        public const string Chk14Low_Field_Stock_Week = "LOW";
        public const string Chk15Zd_Field_Stock_Week = "PCHG1";
        public const string Chk16Zdf_Field_Stock_Week = "CHG";
        public const string Chk17QSpj_Field_Stock_Week = "LWCLOSE";
        public const string Chk18kJJ_Field_Stock_Week = "DZCJJJ";
        public const string Chk19TVol_Field_Stock_Week = "TVOL";
        public const string Chk20ValCny_Field_Stock_Week = "TVAL";
        public const string Chk21TurnRate_Field_Stock_Week = "TURNRATE";
        public const string Chk22PE_Field_Stock_Week = "QJPE";
        public const string Chk23PB_Field_Stock_Week = "QJPB";
        public const string Chk24PS_Field_Stock_Week = "QJPS";
        public const string Chk25Zsz_Field_Stock_Week = "ZSZ";
        public const string Chk26AGCirMarketValue_Field_Stock_Week = "QJAGSZ";
        public const string Chk27BGCirMarketValue_Field_Stock_Week = "QJBGSZ";
        public const string Chk28TotalShare_Field_Stock_Week = "QJZGB";
        public const string Chk29AGCirMarketShare_Field_Stock_Week = "QJAGLTGB";
        public const string Chk30BGCirMarketShare_Field_Stock_Week = "QJBGLTGB";
        public const string Chk31PCF_Field_Stock_Week = "QJPCF";
        public const string Chk32TTM_Field_Stock_Week = "QJPETTM";
        /// <summary>
        /// Stock week item IDs. Slots 11–21 are specific to the week. Slots 22–32 (6266–6285)
        /// repeat exactly in the month and year tables, so one of those IDs alone does not say
        /// which of the three periods it came from.
        /// </summary>
        public const string Chk11Open_Stock_Week = "100000000001174";
        public const string Chk12Spj_Stock_Week = "100000000001177";
        public const string Chk13High_Stock_Week = "100000000001175";
        public const string Chk14Low_Stock_Week = "100000000001176";
        public const string Chk15Zd_Stock_Week = "100000000001178";
        public const string Chk16Zdf_Stock_Week = "100000000001179";
        public const string Chk17QSpj_Stock_Week = "100000000001173";
        public const string Chk18kJJ_Stock_Week = "100000000001187";
        public const string Chk19TVol_Stock_Week = "100000000001181";
        public const string Chk20ValCny_Stock_Week = "100000000001182";
        public const string Chk21TurnRate_Stock_Week = "100000000001180";
        public const string Chk22PE_Stock_Week = "100000000006280";
        public const string Chk23PB_Stock_Week = "100000000006281";
        public const string Chk24PS_Stock_Week = "100000000006284";
        public const string Chk25Zsz_Stock_Week = "100000000006266";
        public const string Chk26AGCirMarketValue_Stock_Week = "100000000006273";
        public const string Chk27BGCirMarketValue_Stock_Week = "100000000006274";
        public const string Chk28TotalShare_Stock_Week = "100000000006276";
        public const string Chk29AGCirMarketShare_Stock_Week = "100000000006277";
        public const string Chk30BGCirMarketShare_Stock_Week = "100000000006279";
        public const string Chk31PCF_Stock_Week = "100000000006283";
        public const string Chk32TTM_Stock_Week = "100000000006285";
        /// <summary>
        /// Stock month column names. Only open ("MOPEN"), previous close ("LMCLOSE") and Chk18kJJ
        /// ("DYCJJJ") differ from the week table.
        /// </summary>
        public const string Chk11Open_Field_Stock_Month = "MOPEN";
        public const string Chk12Spj_Field_Stock_Month = "NEW";
        public const string Chk13High_Field_Stock_Month = "HIGH";
        public const string Chk14Low_Field_Stock_Month = "LOW";
        public const string Chk15Zd_Field_Stock_Month = "PCHG1";
        public const string Chk16Zdf_Field_Stock_Month = "CHG";
        public const string Chk17QSpj_Field_Stock_Month = "LMCLOSE";
        public const string Chk18kJJ_Field_Stock_Month = "DYCJJJ";
        public const string Chk19TVol_Field_Stock_Month = "TVOL";
        public const string Chk20ValCny_Field_Stock_Month = "TVAL";
        public const string Chk21TurnRate_Field_Stock_Month = "TURNRATE";
        public const string Chk22PE_Field_Stock_Month = "QJPE";
        public const string Chk23PB_Field_Stock_Month = "QJPB";
        public const string Chk24PS_Field_Stock_Month = "QJPS";
        public const string Chk25Zsz_Field_Stock_Month = "ZSZ";
        public const string Chk26AGCirMarketValue_Field_Stock_Month = "QJAGSZ";
        public const string Chk27BGCirMarketValue_Field_Stock_Month = "QJBGSZ";
        public const string Chk28TotalShare_Field_Stock_Month = "QJZGB";
        public const string Chk29AGCirMarketShare_Field_Stock_Month = "QJAGLTGB";
        public const string Chk30BGCirMarketShare_Field_Stock_Month = "QJBGLTGB";
        public const string Chk31PCF_Field_Stock_Month = "QJPCF";
        public const string Chk32TTM_Field_Stock_Month = "QJPETTM";
        /// <summary>
        /// Stock month item IDs. Slots 11–21 are specific to the month, and slots 22–32 are the
        /// shared 62xx IDs also used for week and year.
        /// </summary>
        public const string Chk11Open_Stock_Month = "100000000001152";
        public const string Chk12Spj_Stock_Month = "100000000001155";
        public const string Chk13High_Stock_Month = "100000000001153";
        public const string Chk14Low_Stock_Month = "100000000001154";
        public const string Chk15Zd_Stock_Month = "100000000001159";
        public const string Chk16Zdf_Stock_Month = "100000000001160";
        public const string Chk17QSpj_Stock_Month = "100000000001151";
        public const string Chk18kJJ_Stock_Month = "100000000001158";
        public const string Chk19TVol_Stock_Month = "100000000001165";
        public const string Chk20ValCny_Stock_Month = "100000000001166";
        public const string Chk21TurnRate_Stock_Month = "100000000001161";
        public const string Chk22PE_Stock_Month = "100000000006280";
        public const string Chk23PB_Stock_Month = "100000000006281";
        public const string Chk24PS_Stock_Month = "100000000006284";
        public const string Chk25Zsz_Stock_Month = "100000000006266";
        public const string Chk26AGCirMarketValue_Stock_Month = "100000000006273";
        public const string Chk27BGCirMarketValue_Stock_Month = "100000000006274";
        public const string Chk28TotalShare_Stock_Month = "100000000006276";
        public const string Chk29AGCirMarketShare_Stock_Month = "100000000006277";
        public const string Chk30BGCirMarketShare_Stock_Month = "100000000006279";
        public const string Chk31PCF_Stock_Month = "100000000006283";
        public const string Chk32TTM_Stock_Month = "100000000006285";
        /// <summary>
        /// Stock year column names. Slots 11–21 use a different naming scheme from the other stock
        /// periods, such as "CLOSE", "CHANGE", "VOLUME", "AMOUNT" and the mixed-case "Turn". A
        /// case-sensitive column match must use these strings exactly as written.
        /// </summary>
        public const string Chk11Open_Field_Stock_Year = "OPEN";
        public const string Chk12Spj_Field_Stock_Year = "CLOSE";
        public const string Chk13High_Field_Stock_Year = "HIGH";
        public const string Chk14Low_Field_Stock_Year = "LOW";
        public const string Chk15Zd_Field_Stock_Year = "CHANGE";
        public const string Chk16Zdf_Field_Stock_Year = "PCTCHANGE";
        public const string Chk17QSpj_Field_Stock_Year = "QSPJ";
        public const string Chk18kJJ_Field_Stock_Year = "AVGPRICE";
        public const string Chk19TVol_Field_Stock_Year = "VOLUME";
        public const string Chk20ValCny_Field_Stock_Year = "AMOUNT";
        public const string Chk21TurnRate_Field_Stock_Year = "Turn";
        public const string Chk22PE_Field_Stock_Year = "QJPE";
        public const string Chk23PB_Field_Stock_Year = "QJPB";
        public const string Chk24PS_Field_Stock_Year = "QJPS";
        public const string Chk25Zsz_Field_Stock_Year = "ZSZ";
        public const string Chk26AGCirMarketValue_Field_Stock_Year = "QJAGSZ";
        public const string Chk27BGCirMarketValue_Field_Stock_Year = "QJBGSZ";
        public const string Chk28TotalShare_Field_Stock_Year = "QJZGB";
        public const string Chk29AGCirMarketShare_Field_Stock_Year = "QJAGLTGB";
        public const string Chk30BGCirMarketShare_Field_Stock_Year = "QJBGLTGB";
        public const string Chk31PCF_Field_Stock_Year = "QJPCF";
        public const string Chk32TTM_Field_Stock_Year = "QJPETTM";
        /// <summary>
        /// Stock year item IDs. Slots 11–21 are specific to the year, and slots 22–32 are the
        /// shared IDs used for week and month.
        /// </summary>
        public const string Chk11Open_Stock_Year = "100000000003169";
        public const string Chk12Spj_Stock_Year = "100000000001728";
        public const string Chk13High_Stock_Year = "100000000003170";
        public const string Chk14Low_Stock_Year = "100000000003171";
        public const string Chk15Zd_Stock_Year = "100000000006192";
        public const string Chk16Zdf_Stock_Year = "100000000001741";
        public const string Chk17QSpj_Stock_Year = "100000000003168";
        public const string Chk18kJJ_Stock_Year = "100000000001729";
        public const string Chk19TVol_Stock_Year = "100000000006193";
        public const string Chk20ValCny_Stock_Year = "100000000006194";
        public const string Chk21TurnRate_Stock_Year = "100000000001736";
        public const string Chk22PE_Stock_Year = "100000000006280";
        public const string Chk23PB_Stock_Year = "100000000006281";
        public const string Chk24PS_Stock_Year = "100000000006284";
        public const string Chk25Zsz_Stock_Year = "100000000006266";
        public const string Chk26AGCirMarketValue_Stock_Year = "100000000006273";
        public const string Chk27BGCirMarketValue_Stock_Year = "100000000006274";
        public const string Chk28TotalShare_Stock_Year = "100000000006276";
        public const string Chk29AGCirMarketShare_Stock_Year = "100000000006277";
        public const string Chk30BGCirMarketShare_Stock_Year = "100000000006279";
        public const string Chk31PCF_Stock_Year = "100000000006283";
        public const string Chk32TTM_Stock_Year = "100000000006285";
        /// <summary>
        /// The fund code and date column names, the same strings as the stock and index ones.
        /// </summary>
        public const string ColFundCode = "SecuCode";
        public const string ColFundTDate = "TradeDate";
        /// <summary>
        /// Fund day column names. Slots 26–28 map to "UNIT", "ACCUMULATED" and "ADJUSTED", and
        /// these three names repeat in every fund period.
        /// </summary>
        public const string Chk11Open_Field_Fund_Day = "OPEN";
        public const string Chk12Spj_Field_Fund_Day = "NEW";
        public const string Chk13High_Field_Fund_Day = "HIGH";
        public const string Chk14Low_Field_Fund_Day = "LOW";
        public const string Chk15Zd_Field_Fund_Day = "PCHG1";
        public const string Chk16Zdf_Field_Fund_Day = "CHG";
        public const string Chk17QSpj_Field_Fund_Day = "LCLOSE";
        public const string Chk18kJJ_Field_Fund_Day = "TAP";
        public const string Chk19TVol_Field_Fund_Day = "TVOL";
        public const string Chk20ValCny_Field_Fund_Day = "TVALCNY";
        public const string Chk21TurnRate_Field_Fund_Day = "TURNRATE";
        public const string Chk26AGCirMarketValue_Field_Fund_Day = "UNIT";
        public const string Chk27BGCirMarketValue_Field_Fund_Day = "ACCUMULATED";
        public const string Chk28TotalShare_Field_Fund_Day = "ADJUSTED";
        /// <summary>
        /// Fund day item IDs. Slots 26–28 (6262, 6263, 6264) are shared by all four fund periods,
        /// and they also appear in LstFilterFields and LstNeedFunctionFields.
        /// </summary>
        public const string Chk11Open_Fund_Day = "100000000001744";
        public const string Chk12Spj_Fund_Day = "100000000001749";
        public const string Chk13High_Fund_Day = "100000000001756";
        public const string Chk14Low_Fund_Day = "100000000001746";
        public const string Chk15Zd_Fund_Day = "100000000001761";
        public const string Chk16Zdf_Fund_Day = "100000000001766";
        public const string Chk17QSpj_Fund_Day = "100000000001742";
        public const string Chk18kJJ_Fund_Day = "100000000001752";
        public const string Chk19TVol_Fund_Day = "100000000001743";
        public const string Chk20ValCny_Fund_Day = "100000000001758";
        public const string Chk21TurnRate_Fund_Day = "100000000001765";
        public const string Chk26AGCirMarketValue_Fund_Day = "100000000006262";
        public const string Chk27BGCirMarketValue_Fund_Day = "100000000006263";
        public const string Chk28TotalShare_Fund_Day = "100000000006264";
        /// <summary>
        /// Fund week column names. Close is "CLOSE" here but "NEW" on the day table. Change is
        /// "CHGW", and volume and value use the DEC_-prefixed names that the year table also uses.
        /// </summary>
        public const string Chk11Open_Field_Fund_Week = "OPEN";
        public const string Chk12Spj_Field_Fund_Week = "CLOSE";
        public const string Chk13High_Field_Fund_Week = "HIGH";
        public const string Chk14Low_Field_Fund_Week = "LOW";
        public const string Chk15Zd_Field_Fund_Week = "CHGW";
        public const string Chk16Zdf_Field_Fund_Week = "CHG";
        public const string Chk17QSpj_Field_Fund_Week = "LCLOSE";
        public const string Chk18kJJ_Field_Fund_Week = "AVERAGE";
        public const string Chk19TVol_Field_Fund_Week = "DEC_TVOLGU";
        public const string Chk20ValCny_Field_Fund_Week = "DEC_TVALCNY";
        public const string Chk21TurnRate_Field_Fund_Week = "TURNRATE";
        public const string Chk26AGCirMarketValue_Field_Fund_Week = "UNIT";
        public const string Chk27BGCirMarketValue_Field_Fund_Week = "ACCUMULATED";
        public const string Chk28TotalShare_Field_Fund_Week = "ADJUSTED";
        /// <summary>
        /// Fund week item IDs. Slots 11–21 are specific to the week, and slots 26–28 repeat the
        /// shared 6262–6264.
        /// </summary>
        public const string Chk11Open_Fund_Week = "100000000001771";
        public const string Chk12Spj_Fund_Week = "100000000001774";
        public const string Chk13High_Fund_Week = "100000000001772";
        public const string Chk14Low_Fund_Week = "100000000001773";
        public const string Chk15Zd_Fund_Week = "100000000001778";
        public const string Chk16Zdf_Fund_Week = "100000000001779";
        public const string Chk17QSpj_Fund_Week = "100000000001770";
        public const string Chk18kJJ_Fund_Week = "100000000001777";
        public const string Chk19TVol_Fund_Week = "100000000001783";
        public const string Chk20ValCny_Fund_Week = "100000000001784";
        public const string Chk21TurnRate_Fund_Week = "100000000001780";
        public const string Chk26AGCirMarketValue_Fund_Week = "100000000006262";
        public const string Chk27BGCirMarketValue_Fund_Week = "100000000006263";
        public const string Chk28TotalShare_Fund_Week = "100000000006264";
        /// <summary>
        /// Fund month column names. These match the week table except for volume and value, which
        /// use the plain "TVOL" and "TVALCNY" as on the day table.
        /// </summary>
        public const string Chk11Open_Field_Fund_Month = "OPEN";
        public const string Chk12Spj_Field_Fund_Month = "CLOSE";
        public const string Chk13High_Field_Fund_Month = "HIGH";
        public const string Chk14Low_Field_Fund_Month = "LOW";
        public const string Chk15Zd_Field_Fund_Month = "CHGW";
        public const string Chk16Zdf_Field_Fund_Month = "CHG";
        public const string Chk17QSpj_Field_Fund_Month = "LCLOSE";
        public const string Chk18kJJ_Field_Fund_Month = "AVERAGE";
        public const string Chk19TVol_Field_Fund_Month = "TVOL";
        public const string Chk20ValCny_Field_Fund_Month = "TVALCNY";
        public const string Chk21TurnRate_Field_Fund_Month = "TURNRATE";
        public const string Chk26AGCirMarketValue_Field_Fund_Month = "UNIT";
        public const string Chk27BGCirMarketValue_Field_Fund_Month = "ACCUMULATED";
        public const string Chk28TotalShare_Field_Fund_Month = "ADJUSTED";
        /// <summary>
        /// Fund month item IDs. Slots 11–21 are specific to the month, and slots 26–28 are shared.
        /// </summary>
        public const string Chk11Open_Fund_Month = "100000000001794";
        public const string Chk12Spj_Fund_Month = "100000000001797";
        public const string Chk13High_Fund_Month = "100000000001795";
        public const string Chk14Low_Fund_Month = "100000000001796";
        public const string Chk15Zd_Fund_Month = "100000000001803";
        public const string Chk16Zdf_Fund_Month = "100000000001802";
        public const string Chk17QSpj_Fund_Month = "100000000001793";
        public const string Chk18kJJ_Fund_Month = "100000000001804";
        public const string Chk19TVol_Fund_Month = "100000000001810";
        public const string Chk20ValCny_Fund_Month = "100000000001811";
        public const string Chk21TurnRate_Fund_Month = "100000000001808";
        public const string Chk26AGCirMarketValue_Fund_Month = "100000000006262";
        public const string Chk27BGCirMarketValue_Fund_Month = "100000000006263";
        public const string Chk28TotalShare_Fund_Month = "100000000006264";
        /// <summary>
        /// Fund year column names, identical to the fund week column names slot for slot.
        /// </summary>
        public const string Chk11Open_Field_Fund_Year = "OPEN";
        public const string Chk12Spj_Field_Fund_Year = "CLOSE";
        public const string Chk13High_Field_Fund_Year = "HIGH";
        public const string Chk14Low_Field_Fund_Year = "LOW";
        public const string Chk15Zd_Field_Fund_Year = "CHGW";
        public const string Chk16Zdf_Field_Fund_Year = "CHG";
        public const string Chk17QSpj_Field_Fund_Year = "LCLOSE";
        public const string Chk18kJJ_Field_Fund_Year = "AVERAGE";
        public const string Chk19TVol_Field_Fund_Year = "DEC_TVOLGU";
        public const string Chk20ValCny_Field_Fund_Year = "DEC_TVALCNY";
        public const string Chk21TurnRate_Field_Fund_Year = "TURNRATE";
        public const string Chk26AGCirMarketValue_Field_Fund_Year = "UNIT";
        public const string Chk27BGCirMarketValue_Field_Fund_Year = "ACCUMULATED";
        public const string Chk28TotalShare_Field_Fund_Year = "ADJUSTED";
        /// <summary>
        /// Fund year item IDs. Slots 11–21 are specific to the year, and slots 26–28 are shared.
        /// </summary>
        public const string Chk11Open_Fund_Year = "100000000001870";
        public const string Chk12Spj_Fund_Year = "100000000001873";
        public const string Chk13High_Fund_Year = "100000000001871";
        public const string Chk14Low_Fund_Year = "100000000001872";
        public const string Chk15Zd_Fund_Year = "100000000001877";
        public const string Chk16Zdf_Fund_Year = "100000000001878";
        public const string Chk17QSpj_Fund_Year = "100000000001869";
        public const string Chk18kJJ_Fund_Year = "100000000001876";
        public const string Chk19TVol_Fund_Year = "100000000001882";
        public const string Chk20ValCny_Fund_Year = "100000000001883";
        public const string Chk21TurnRate_Fund_Year = "100000000001879";
        public const string Chk26AGCirMarketValue_Fund_Year = "100000000006262";
        public const string Chk27BGCirMarketValue_Fund_Year = "100000000006263";
        public const string Chk28TotalShare_Fund_Year = "100000000006264";
        /// <summary>
        /// Index code and date column names, the same strings as for stocks and funds.
        /// </summary>
        public const string ColIndexCode = "SecuCode";
        public const string ColIndexTDate = "TradeDate";
        /// <summary>
        /// Index day column names. The numbered slot does not match the stock meaning. For example,
        /// Chk18kJJ maps to "VOLUME" and Chk19TVol maps to "AMOUNTCNY", while the stock table maps
        /// Chk19TVol to "TVOL". Code that maps slots to columns must read the index table, not
        /// reuse the stock mapping.
        /// </summary>
        public const string Chk11Open_Field_Index_Day = "OPEN";
        public const string Chk12Spj_Field_Index_Day = "CLOSE";
        public const string Chk13High_Field_Index_Day = "HIGH";
        public const string Chk14Low_Field_Index_Day = "LOW";
        public const string Chk15Zd_Field_Index_Day = "CHANGE";
        public const string Chk16Zdf_Field_Index_Day = "PCTCHANGE";
        public const string Chk17QSpj_Field_Index_Day = "LCLOSE";
        public const string Chk18kJJ_Field_Index_Day = "VOLUME";
        public const string Chk19TVol_Field_Index_Day = "AMOUNTCNY";
        public const string Chk26AGCirMarketValue_Field_Index_Day = "PETTM";
        public const string Chk20ValCny_Field_Index_Day = "SHRMARKETVALUE";
        public const string Chk27BGCirMarketValue_Field_Index_Day = "MVVAL";
        /// <summary>
        /// Index day item IDs. Chk20ValCny (6191) and Chk27BGCirMarketValue (6190) from this table
        /// are the two index entries in LstSearchEndDate.
        /// </summary>
        public const string Chk11Open_Index_Day = "100000000006197";
        public const string Chk12Spj_Index_Day = "100000000006220";
        public const string Chk13High_Index_Day = "100000000006189";
        public const string Chk14Low_Index_Day = "100000000006234";
        public const string Chk15Zd_Index_Day = "100000000006179";
        public const string Chk16Zdf_Index_Day = "100000000006180";
        public const string Chk17QSpj_Index_Day = "100000000006198";
        public const string Chk18kJJ_Index_Day = "100000000006181";
        public const string Chk19TVol_Index_Day = "100000000006182";
        public const string Chk26AGCirMarketValue_Index_Day = "100000000006231";
        public const string Chk20ValCny_Index_Day = "100000000006191";
        public const string Chk27BGCirMarketValue_Index_Day = "100000000006190";
        /// <summary>
        /// Index week column names. Previous close is "PCLOSE" here, but "LCLOSE" for day, month
        /// and year. Chk20ValCny and Chk27BGCirMarketValue both map to "QJZSZ" in the week, month
        /// and year tables, so that column name alone cannot tell those two slots apart.
        /// </summary>
        public const string Chk11Open_Field_Index_Week = "OPEN";
        public const string Chk12Spj_Field_Index_Week = "CLOSE";
        public const string Chk13High_Field_Index_Week = "HIGH";
        public const string Chk14Low_Field_Index_Week = "LOW";
        public const string Chk15Zd_Field_Index_Week = "CHANGE";
        public const string Chk16Zdf_Field_Index_Week = "PCTCHANGE";
        public const string Chk17QSpj_Field_Index_Week = "PCLOSE";
        public const string Chk18kJJ_Field_Index_Week = "VOLUME";
        public const string Chk19TVol_Field_Index_Week = "AMOUNTCNY";
        public const string Chk26AGCirMarketValue_Field_Index_Week = "QJPETTM";
        public const string Chk20ValCny_Field_Index_Week = "QJZSZ";
        public const string Chk27BGCirMarketValue_Field_Index_Week = "QJZSZ";
        /// <summary>
        /// Index week item IDs. Slots 26, 20 and 27 take the IDs 6286, 6288 and 6287, which are
        /// shared with month and year and appear in both LstFilterFields and LstNeedFunctionFields.
        /// </summary>
        public const string Chk11Open_Index_Week = "100000000006183";
        public const string Chk12Spj_Index_Week = "100000000006202";
        public const string Chk13High_Index_Week = "100000000006200";
        public const string Chk14Low_Index_Week = "100000000006201";
        public const string Chk15Zd_Index_Week = "100000000006204";
        public const string Chk16Zdf_Index_Week = "100000000006206";
        public const string Chk17QSpj_Index_Week = "100000000006199";
        public const string Chk18kJJ_Index_Week = "100000000006203";
        public const string Chk19TVol_Index_Week = "100000000006218";
        public const string Chk26AGCirMarketValue_Index_Week = "100000000006286";
        public const string Chk20ValCny_Index_Week = "100000000006288";
        public const string Chk27BGCirMarketValue_Index_Week = "100000000006287";
        /// <summary>
        /// Index month column names, identical to the week table except for previous close
        /// ("LCLOSE").
        /// </summary>
        public const string Chk11Open_Field_Index_Month = "OPEN";
        public const string Chk12Spj_Field_Index_Month = "CLOSE";
        public const string Chk13High_Field_Index_Month = "HIGH";
        public const string Chk14Low_Field_Index_Month = "LOW";
        public const string Chk15Zd_Field_Index_Month = "CHANGE";
        public const string Chk16Zdf_Field_Index_Month = "PCTCHANGE";
        public const string Chk17QSpj_Field_Index_Month = "LCLOSE";
        public const string Chk18kJJ_Field_Index_Month = "VOLUME";
        public const string Chk19TVol_Field_Index_Month = "AMOUNTCNY";
        public const string Chk26AGCirMarketValue_Field_Index_Month = "QJPETTM";
        public const string Chk20ValCny_Field_Index_Month = "QJZSZ";
        public const string Chk27BGCirMarketValue_Field_Index_Month = "QJZSZ";
        /// <summary>
        /// Index month item IDs. Slots 11–19 are specific to the month, and slots 26, 20 and 27 are
        /// the shared 6286, 6288 and 6287.
        /// </summary>
        public const string Chk11Open_Index_Month = "100000000006207";
        public const string Chk12Spj_Index_Month = "100000000006210";
        public const string Chk13High_Index_Month = "100000000006208";
        public const string Chk14Low_Index_Month = "100000000006209";
        public const string Chk15Zd_Index_Month = "100000000006211";
        public const string Chk16Zdf_Index_Month = "100000000006212";
        public const string Chk17QSpj_Index_Month = "100000000006219";
        public const string Chk18kJJ_Index_Month = "100000000006214";
        public const string Chk19TVol_Index_Month = "100000000006215";
        public const string Chk26AGCirMarketValue_Index_Month = "100000000006286";
        public const string Chk20ValCny_Index_Month = "100000000006288";
        public const string Chk27BGCirMarketValue_Index_Month = "100000000006287";
        /// <summary>
        /// Index year column names, the same strings as the month table slot for slot.
        /// </summary>
        public const string Chk11Open_Field_Index_Year = "OPEN";
        public const string Chk12Spj_Field_Index_Year = "CLOSE";
        public const string Chk13High_Field_Index_Year = "HIGH";
        public const string Chk14Low_Field_Index_Year = "LOW";
        public const string Chk15Zd_Field_Index_Year = "CHANGE";
        public const string Chk16Zdf_Field_Index_Year = "PCTCHANGE";
        public const string Chk17QSpj_Field_Index_Year = "LCLOSE";
        public const string Chk18kJJ_Field_Index_Year = "VOLUME";
        public const string Chk19TVol_Field_Index_Year = "AMOUNTCNY";
        public const string Chk26AGCirMarketValue_Field_Index_Year = "QJPETTM";
        public const string Chk20ValCny_Field_Index_Year = "QJZSZ";
        public const string Chk27BGCirMarketValue_Field_Index_Year = "QJZSZ";
        /// <summary>
        /// Index year item IDs. Slots 11–19 are specific to the year, and slots 26, 20 and 27 are
        /// shared with week and month.
        /// </summary>
        public const string Chk11Open_Index_Year = "100000000006221";
        public const string Chk12Spj_Index_Year = "100000000006224";
        public const string Chk13High_Index_Year = "100000000006222";
        public const string Chk14Low_Index_Year = "100000000006223";
        public const string Chk15Zd_Index_Year = "100000000006225";
        public const string Chk16Zdf_Index_Year = "100000000006226";
        public const string Chk17QSpj_Index_Year = "100000000006216";
        public const string Chk18kJJ_Index_Year = "100000000006228";
        public const string Chk19TVol_Index_Year = "100000000006229";
        public const string Chk26AGCirMarketValue_Index_Year = "100000000006286";
        public const string Chk20ValCny_Index_Year = "100000000006288";
        public const string Chk27BGCirMarketValue_Index_Year = "100000000006287";
        /// <summary>
        /// Hint text, in Chinese, asking the user to type a security short name or code into an
        /// input box.
        /// </summary>
        public const string TIP_SECUASST_INPUT = "在此输入证券简称或编码";
        /// <summary>
        /// Scaling divisors. Dividing by TEN_THOUSANDS_BASE moves a value four places: 123456.0 /
        /// 10000.0 = 12.3456. Both are doubles, so integer operands are promoted and the division
        /// does not truncate.
        /// </summary>
        public const double TEN_THOUSANDS_BASE = 10000.0;
        public const double HUNDRED_BASE = 100.0;
        /// <summary>
        /// Decimal-place counts that match the two numeric format strings below: FORMAT_STRING has
        /// two digits after the point and FORMAT_STRING_4 has four.
        /// </summary>
        public const int DECIMAL_COUNT_2 = 2;
        public const int DECIMAL_COUNT_4 = 4;
        /// <summary>
        /// .NET custom numeric formats with thousands grouping and fixed decimals. 1234567.891
        /// formats as "1,234,567.89" or "1,234,567.8910", and 0.5 formats as "0.50". The group and
        /// decimal marks come from the current culture.
        /// </summary>
        public const string FORMAT_STRING = "#,##0.00";
        public const string FORMAT_STRING_4 = "#,##0.0000";
        /// <summary>
        /// Date format strings. In the slash form, "/" is the .NET date-separator placeholder, so a
        /// culture with a different separator prints that one instead. The hyphen in the first form
        /// is a literal.
        /// </summary>
        public const string Format_yyyy_MM_dd = "yyyy-MM-dd";
        public const string FormatyyyyMMdd = "yyyyMMdd";
        public const string FormatSyyyyMMdd = "yyyy/MM/dd";
        /// <summary>
        /// Label strings: a client tag with asterisks around it, and a Chinese title used for
        /// quote-sequence log entries.
        /// </summary>
        public const string CLIENT = "***客户端***";
        public const string LOG_TITLE_QUOTESEQUENCE = "行情序列";
        /// <summary>
        /// Name arrays filled by the static constructor. The readonly modifier fixes only the array
        /// reference; callers can still overwrite the elements.
        /// </summary>
        public static readonly string[] ComplexRightNames;
        public static readonly string[] CalcPeriodNames;
        public static readonly string[] OutputTypeNames;
        public static readonly string[] OutputTypeNamesDBF;
        /// <summary>
        /// Plain static strings set by the static constructor. They are not readonly, so any code
        /// can reassign them after startup. SECUCODE and TRADEDAY equal the const column names
        /// above.
        /// </summary>
        public static string SECUCODE;
        public static string TRADEDAY;
        public static string TDAY;
        public static string CHANGEDATE;
        public static string FIELD;
        public static string STOCK;
        public static string FUND;
        public static string INDEX;
        /// <summary>
        /// Item-ID groups built by the static constructor. Readonly stops the list from being
        /// replaced, but any caller can still Add or Remove entries, which changes the result for
        /// every later reader.
        /// </summary>
        public static readonly List<string> LstSearchEndDate;
        /// <summary>
        /// The static constructor creates this list but never adds anything to it.
        /// </summary>
        public static readonly List<string> LstSearchDataDatDate;
        public static readonly List<string> LstSearchDataSourceIndex;
        public static readonly List<string> LstSearchType;
        public static readonly List<string> LstFilterFields;
        public static readonly List<string> LstNeedFunctionFields;
        /// <summary>
        /// Suffixes that match the period parts of the table constant names, as in Chk11Open +
        /// FIELD + FUND + WEEK = "Chk11Open_Field_Fund_Week". No constant name in this class
        /// contains "_Comm".
        /// </summary>
        public static string COMMON;
        public static string DAY;
        public static string WEEK;
        public static string MONTH;
        public static string YEAR;
        /// <summary>
        /// Three short prefixes, each a distinct letter followed by an underscore.
        /// </summary>
        public static string AFTER;
        public static string BEFORE;
        public static string NONE;
        /// <summary>
        /// Upper-case column names. A case-sensitive comparison treats SecurityCode
        /// ("SECURITYCODE") and SECUCODE ("SecuCode") as different names.
        /// </summary>
        public static string SecurityCode;
        public static string SecurityShortName;
        /// <summary>
        /// Icon file names and the namespace-like string kept in RelativeIconPath.
        /// </summary>
        public static string IconPicture;
        public static string IconStockOutput;
        public static string IconTimeType;
        public static string IconTypeTime;
        public static string IconOrderOutput;
        public static string RelativeIconPath;
        public static string ModType;
        /// <summary>
        /// Colors for a control that has lost focus: an opaque light grey background (RGB 224, 225,
        /// 225) with black text.
        /// </summary>
        public static readonly Color LostFocusBackColor;
        public static readonly Color LostFocusForeColor;

        /// <summary>
        /// The runtime runs this static constructor once, before any static field is first read. So
        /// every array, list and static string here is filled before a caller can see it. The const
        /// members do not depend on it.
        /// </summary>
        static DataConst()
        {
            // Build ComplexRightNames so that index 0 is no adjustment, 1 is forward and 2 is
            // backward. A caller that selects by position relies on this order.
            string[] complexRightNames = new string[3];
            complexRightNames[0] = COMPLEXRIGHT_NONE_NM;
            complexRightNames[1] = COMPLEXRIGHT_PRE_NM;
            complexRightNames[2] = COMPLEXRIGHT_AFTER_NM;
            ComplexRightNames = complexRightNames;
            // The period labels in day, week, month, year order, written as literals equal to the
            // PERIOD_ constants.
            string[] periodNames = new string[4];
            periodNames[0] = "日";
            periodNames[1] = "周";
            periodNames[2] = "月";
            periodNames[3] = "年";
            CalcPeriodNames = periodNames;
            // All four output layouts. The DBF array below keeps only the first two, so an index
            // of 2 or 3 is valid here but out of range there.
            string[] outputTypeNames = new string[4];
            outputTypeNames[0] = OUTPUT_TYPE_ONE_BY_ONE;
            outputTypeNames[1] = OUTPUT_TYPE_BY_ORDER;
            outputTypeNames[2] = OUTPUT_TYPE_BY_ITEMTIME;
            outputTypeNames[3] = OUTPUT_TYPE_BY_TIMEITEM;
            OutputTypeNames = outputTypeNames;
            string[] outputTypeNamesDbf = new string[2];
            outputTypeNamesDbf[0] = OUTPUT_TYPE_ONE_BY_ONE;
            outputTypeNamesDbf[1] = OUTPUT_TYPE_BY_ORDER;
            OutputTypeNamesDBF = outputTypeNamesDbf;
            // Assign the static strings. The four kind suffixes begin with an underscore, so they
            // join directly onto a slot key after FIELD.
            SECUCODE = "SecuCode";
            TRADEDAY = "TradeDate";
            TDAY = "TDAY";
            CHANGEDATE = "CHANGEDATE";
            FIELD = "_Field";
            STOCK = "_Stock";
            FUND = "_Fund";
            INDEX = "_Index";
            // Create the ID lists empty. All except LstSearchDataDatDate are filled further down
            // in this constructor.
            LstSearchEndDate = new List<string>();
            LstSearchDataDatDate = new List<string>();
            LstSearchDataSourceIndex = new List<string>();
            LstSearchType = new List<string>();
            LstFilterFields = new List<string>();
            LstNeedFunctionFields = new List<string>();
            // The period suffixes, in the same day, week, month, year order as CalcPeriodNames.
            COMMON = "_Comm";
            DAY = "_Day";
            WEEK = "_Week";
            MONTH = "_Month";
            YEAR = "_Year";
            AFTER = "A_";
            BEFORE = "B_";
            NONE = "N_";
            // Column, icon and mode name strings.
            SecurityCode = "SECURITYCODE";
            SecurityShortName = "SECURITYSHORTNAME";
            IconPicture = "icon2.png";
            IconStockOutput = "StockOutput.png";
            IconTimeType = "TimeType.png";
            IconTypeTime = "TypeTime.png";
            IconOrderOutput = "OrderOutput.png";
            RelativeIconPath = "FM_App_NameSpace";
            ModType = "modType";
            // FromArgb with three arguments sets alpha to 255, so the background is fully opaque.
            LostFocusBackColor = Color.FromArgb(0xe0, 0xe1, 0xe1);
            LostFocusForeColor = Color.Black;
            LstSearchDataSourceIndex.Clear();
            LstSearchType.Clear();
            LstFilterFields.Clear();
            LstSearchEndDate.Clear();
            // LstSearchEndDate gets five entries: the stock day total-share and A/B
            // circulating-share IDs, and the index day Chk20ValCny and Chk27BGCirMarketValue IDs.
            // No week, month or year ID is in it.
            LstSearchEndDate.Add(Chk28TotalShare_Stock_Day);
            LstSearchEndDate.Add(Chk29AGCirMarketShare_Stock_Day);
            LstSearchEndDate.Add(Chk30BGCirMarketShare_Stock_Day);
            LstSearchEndDate.Add(Chk20ValCny_Index_Day);
            LstSearchEndDate.Add(Chk27BGCirMarketValue_Index_Day);
            // LstSearchType starts with the stock day PE, PB, PS, PCF and TTM IDs.
            LstSearchType.Add(Chk22PE_Stock_Day);
            LstSearchType.Add(Chk23PB_Stock_Day);
            LstSearchType.Add(Chk24PS_Stock_Day);
            LstSearchType.Add(Chk31PCF_Stock_Day);
            LstSearchType.Add(Chk32TTM_Stock_Day);
            // Then the shared stock PE, PB, PS, PCF and TTM IDs are added once each for week,
            // month and year, so every one of them appears three times in the list. A Contains
            // check is unaffected, but a Count or a position-based read sees 20 entries.
            LstSearchType.Add("100000000006280");
            LstSearchType.Add("100000000006281");
            LstSearchType.Add("100000000006284");
            LstSearchType.Add("100000000006283");
            LstSearchType.Add("100000000006285");
            LstSearchType.Add("100000000006280");
            LstSearchType.Add("100000000006281");
            LstSearchType.Add("100000000006284");
            LstSearchType.Add("100000000006283");
            LstSearchType.Add("100000000006285");
            LstSearchType.Add("100000000006280");
            LstSearchType.Add("100000000006281");
            LstSearchType.Add("100000000006284");
            LstSearchType.Add("100000000006283");
            LstSearchType.Add("100000000006285");
            // LstFilterFields holds the 11 stock day IDs for slots 22–32, then the shared fund and
            // index IDs, 17 entries in all.
            LstFilterFields.Add(Chk22PE_Stock_Day);
            LstFilterFields.Add(Chk23PB_Stock_Day);
            LstFilterFields.Add(Chk24PS_Stock_Day);
            LstFilterFields.Add(Chk25Zsz_Stock_Day);
            LstFilterFields.Add(Chk26AGCirMarketValue_Stock_Day);
            LstFilterFields.Add(Chk27BGCirMarketValue_Stock_Day);
            LstFilterFields.Add(Chk31PCF_Stock_Day);
            LstFilterFields.Add(Chk32TTM_Stock_Day);
            LstFilterFields.Add(Chk28TotalShare_Stock_Day);
            LstFilterFields.Add(Chk29AGCirMarketShare_Stock_Day);
            LstFilterFields.Add(Chk30BGCirMarketShare_Stock_Day);
            // The fund IDs for slots 26–28 (6262–6264), shared by every fund period.
            LstFilterFields.Add("100000000006262");
            LstFilterFields.Add("100000000006263");
            LstFilterFields.Add("100000000006264");
            // The index IDs for slots 26, 20 and 27 (6286, 6288, 6287), shared by the index week,
            // month and year tables. The index day IDs for these slots are not included.
            LstFilterFields.Add("100000000006286");
            LstFilterFields.Add("100000000006288");
            LstFilterFields.Add("100000000006287");
            // LstNeedFunctionFields has 17 distinct entries. It starts with the shared stock IDs
            // for slots 22, 23, 24, 25, 26, 27, 28, 29, 30, 31 and 32, in that order, which are
            // used by week, month and year. Unlike LstFilterFields, it contains no stock day ID.
            LstNeedFunctionFields.Clear();
            LstNeedFunctionFields.Add("100000000006280");
            LstNeedFunctionFields.Add("100000000006281");
            LstNeedFunctionFields.Add("100000000006284");
            LstNeedFunctionFields.Add("100000000006266");
            LstNeedFunctionFields.Add("100000000006273");
            LstNeedFunctionFields.Add("100000000006274");
            LstNeedFunctionFields.Add("100000000006276");
            LstNeedFunctionFields.Add("100000000006277");
            LstNeedFunctionFields.Add("100000000006279");
            LstNeedFunctionFields.Add("100000000006283");
            LstNeedFunctionFields.Add("100000000006285");
            // The same shared fund and index IDs that end LstFilterFields, so both lists agree on
            // those six entries.
            LstNeedFunctionFields.Add("100000000006262");
            LstNeedFunctionFields.Add("100000000006263");
            LstNeedFunctionFields.Add("100000000006264");
            LstNeedFunctionFields.Add("100000000006286");
            LstNeedFunctionFields.Add("100000000006288");
            LstNeedFunctionFields.Add("100000000006287");
        }
    }
}
