/*
 * Declares shared enums and one interop struct for quote requests and market data. They cover
 * K-line range choice, short-line alert kinds in two numberings, tick request flags, field types,
 * sort modes and market codes. Same-named alert kinds differ in value between the two numberings,
 * so converting them needs an explicit mapping, not a cast.
 */
using System;

namespace LorreNor
{
    /// <summary>
    /// All is value 0, so an unset field of this type reads as All.
    /// </summary>
    public enum ReqKLineDataRange
    {
        All,
        StartDateToNow,
        SizeToNow,
        StartDateToEndDate,
        StartDateToSize,
        SizeToEndDate
    }

    /// <summary>
    /// Each member after None is a distinct single bit, so members combine with OR and test with
    /// HasFlag. HasFlag(None) is true for any value, since it tests no bits.
    /// </summary>
    [Flags]
    public enum ShortLineType
    {
        None = 0,
        SurgedLimit = 1,
        DeclineLimit = 2,
        OpenSurgedLimit = 4,
        OpenDeclineLimit = 8,
        BiggerAskOrder = 0x10,
        BiggerBidOrder = 0x20,
        InstitutionAskOrder = 0x40,
        InstitutionBidOrder = 0x80,
        RocketLaunch = 0x100,
        StrongRebound = 0x200,
        HighDiving = 0x400,
        SpeedupDown = 0x800,
        CancelBigAskOrder = 0x1000,
        CancelBigBidOrder = 0x2000,
        InstitutionBidTrans = 0x4000,
        InstitutionAskTrans = 0x8000,
        MultiSameAskOrders = 0x10000,
        MultiSameBidOrders = 0x20000
    }


    /// <summary>
    /// Not marked Flags, and from 0x2001 upward the values are not single bits, so OR-ed members
    /// cannot be told apart. SurgedLimit is 4 here but 1 in ShortLineType, so a cast between the
    /// two enums mismatches kinds.
    /// </summary>
    public enum ReqShortLineTye
    {
        SurgedLimit = 4,
        DeclineLimit = 8,
        OpenSurgedLimit = 0x10,
        OpenDeclineLimit = 0x20,
        BiggerAskOrder = 0x40,
        BiggerBidOrder = 0x80,
        InstitutionAskOrder = 0x100,
        InstitutionBidOrder = 0x200,
        CancelBigAskOrder = 0x200D,
        CancelBigBidOrder = 0x200E,
        //买入成交（主动性买入） 卖出成交（主动性卖出）
        InstitutionBidTrans = 0x2001,
        InstitutionAskTrans = 0x2002,

        RocketLaunch = 0x2009,
        StrongRebound = 0x200A,
        HighDiving = 0x200B,
        SpeedupDown = 0x200C,

        MultiSameAskOrders = 0x2003,
        MultiSameBidOrders = 0x2004,
    }


    public enum ZeroTypeFlag
    {
        H = 0,
        E = 1,
    }

    public enum ReqTickFlag
    {
        TypeTradeNoLast = 0,
        TypeTradeNoBack = 1,
        TypeTradeNoForward = 2,
        TypeIndexLast = 3,
        TypeIndexBack = 4,
        TypeIndexForward = 5
    }


    public enum ReqFieldIndexType
    {
        FT_NA = 0,
        FT_STOCKID = 1,
        FT_CODE = 2,
        FT_MARKET = 3,
        FT_INT32 = 4,
        FT_UINT32 = 5,
        FT_BYTE = 6,
        FT_LISTFLOWITEM = 7,
        FT_LISTFLOWDETAILITEM = 8,
        FT_FLOAT = 9,
        FT_FLOATFINANCE = 10,
        FT_LONGFINANCE = 11,
        FT_LONG = 12,
        FT_DOUBLE = 13,
        FT_TOPCODE = 14,
        FT_STRINGORG = 15,
        FT_INTTOLONG = 16,
        FT_FLOATTOINT32 = 17,
    }


    /// <summary>
    /// Backed by a byte, so it takes one byte when stored or marshalled.
    /// </summary>
    public enum ReturnVersionAction : byte
    {
        NA = 0,
        ReWrite = 1,
    }


    /// <summary>
    /// No member is 0, so default(StockReportType) is not a named value and Enum.IsDefined returns
    /// false for it; StockNewsType and StockNoticeType are the same.
    /// </summary>
    public enum StockReportType : byte
    {
        /// <summary>
        /// 公司报告
        /// </summary>
        CompanyRpt = 1,

        /// <summary>
        /// 行业报告
        /// </summary>
        IndustryRpt = 2
    }

    /// <summary>
    /// Sequential with Pack = 1 and no CharSet, so ANSI applies: a 1-byte bool, then a 2048-byte
    /// inline buffer, 2049 bytes with no padding. The buffer holds a null-terminated string, so at
    /// most 2047 characters of message survive marshalling.
    /// </summary>
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1)]
    public struct TestFormulaResult
    {
        [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        public bool result;

        [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 2048)]
        public string message;
    }

    public enum StockNewsType : byte
    {
        CompanyNews = 1,
        IndustryNews = 2,
    }

    public enum StockNoticeType : byte
    {
        LatestNotice = 1,
        RegularNotice = 2,
    }


    public enum SecurityType
    {
        NA,
        Index,
        EQTY_A,
        EQTY_B,
        BOND,
        InterBankBond,
        WRNT,
        FUND_CLOSE,
        FUND_OPEN,
        FUND_ETF,
        FUND_LOF,
        Repurchase,
        INDEX_FUTURE,
        EQTY_HK,
        Gold,
        EQTY_TB
    }


    /// <summary>
    /// The aliases reuse the five base values, so ToString may print any name that shares a value.
    /// A switch cannot list two aliases of one value as separate cases.
    /// </summary>
    public enum SortMode
    {
        Mode_Code = 0,
        Mode_DESC = 1,
        Mode_ASC = 2,
        EmptiedNumberIsMax = 3,
        EmptiedNumberIsMin = 4,
        // 报表、主页各处沿用的写法
        None = Mode_Code, ASC = Mode_ASC, DESC = Mode_DESC, Ascending = Mode_ASC, Descending = Mode_DESC, Desc = Mode_DESC,
        Up = Mode_ASC, Down = Mode_DESC, Positive = Mode_ASC, Inverted = Mode_DESC, RadixAsc = Mode_ASC, RadixDesc = Mode_DESC, Asc = Mode_ASC, Descend = Mode_DESC,
    }


    /// <summary>
    /// Inside namespace LorreNor the bare name TypeCode binds to this enum, not System.TypeCode, so
    /// code needing the system type must qualify it.
    /// </summary>
    public enum TypeCode
    {
        Na = 0x00000000,

        TC_SH = 0x00000001,   //上海证券交易所 & 上海期货交易所
        TC_IB = 0x00000008,   //银行间债券市场


        TC_JK = 0x00000024,   //印度交易所
        TC_Malaysia = 0x00000025,   //马来西亚交易所
        TC_Korea = 0x00000026,   //韩国交易所
        TC_Nikkei = 0x00000027,   //日经指数
        TC_Philippines = 0x00000028,   //菲律宾交易所
        TC_Sensex = 0x00000029,   //印度指数
        TC_TW = 0x0000002B,   //台湾期货交易所
        TC_NewZealand = 0x0000002C,   //新西兰期货交易所
        TC_DutchAEX = 0x0000002E,   //荷兰阿姆交所
        TC_Austria = 0x0000002F,   //奥地利维也纳交易所
        TC_Norway = 0x00000030,   //挪威期货交易所
        TC_Russia = 0x00000031,   //俄罗斯期货RTS交易所
        TC_ShfAg = 0x00000032,   //上海期货交易所白银
        TC_ShfCu = 0x00000034,   //上海期货交易所铜
        TC_BCE = 0x00000035,   //巴西CME交易所
        TC_FME = 0x00000036,   //富时指数FME
        TC_HK = 0x00000047,   //香港联合交易所

        TC_US = 0x00000065,   //美国交易所
        TC_CMX = 0x0000006F,   //美国商品交易所
        TC_SG = 0x00000071,   //新加坡交易所
        TC_LMEELEC = 0x00000072,   //伦敦金属交易所电子交易平台
        TC_LME = 0x00000073,   //伦敦金属
        TC_ForexNonSpot = 0x00000079,   //外汇非即期
        TC_ForexSpot = 0x0000007A,   //外汇即期
        TC_FXInter = 0x0000007C,   //外汇国际
    }

}
