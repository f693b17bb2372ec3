namespace LorreNor
{
    /// <summary>
    /// 机构行情请求类型（协议功能号）
    /// </summary>
    public enum FuncTypeOrg
    {
        Init = 7000,            //初始化
        HeartOrg = 7001,        //心跳
        MarketTradeDate = 7002, //市场交易日
        TrendOrg = 7010,        //分时
        TrendOrgDP = 7011,      //分时（低频）
        TrendOrgHistory = 7012, //历史分时
        HisKLineOrg = 7020,     //历史K线
        MinKLineOrg = 7021,     //分钟K线
        MinKLineOrgDP = 7022,   //分钟K线（低频）
        BlockReport = 7030,     //板块报价
        BlockIndexReport = 7031,//板块指数报价
        GlobalIndexReport = 7032,//全球指数报价
        BrimeVikReport = 7033,  //指数报价
        OptionReport = 7034,    //期权报价
        HKFinance = 7035,       //港股财务
        USSFinance = 7036,      //美股财务
        BondPublicOpeartion = 7037, //公开市场操作
        ABHRelation = 7040,     //AB/AH 关联
        CFERelation = 7041,     //中金所关联
        OptionBlock = 7042,     //期权板块
        OptionLinkedSecurity = 7043, //期权标的
        IndexStatic = 7044,     //指数静态数据
        IncrementFactor = 7050, //复权因子增量（推送）
        IncrementFactorHK = 7051, //港股复权因子增量（推送）
        IncrementFinance = 7052, //财务数据增量（推送）
        IncrementPrice = 7053,  //行情静态数据增量（推送）
    }

    /// <summary>
    /// 机构K线周期（协议使用值）；成员名与 KLineCycle 一一对应，按名称互转。
    /// </summary>
    public enum KLineCycleOrg : short
    {
        CycleMint1 = 1,
        CycleMint5 = 5,
        CycleMint15 = 15,
        CycleMint30 = 30,
        CycleMint60 = 60,
        CycleMint120 = 120,
        CycleDay = 1001,
        CycleWeek = 1007,
        CycleMonth = 1030,
        CycleSeason = 1090,
        CycleYear = 1365,
    }

    /// <summary>
    /// 请求市场类型（报文中的市场字节）
    /// </summary>
    public enum ReqMarketType : byte
    {
        MT_NA = 0,
        MT_SH = 1,
        MT_SZ = 2,
        MT_HK = 3,
        MT_US = 4,
        MT_Plate = 5,   //板块
        MT_FUTURES = 8, //股指、国债期货
    }

    /// <summary>
    /// 报价字段的服务端编号；与同名 FieldIndex 取相同数值，ConvertOrgFieldIndex 按名称对应。
    /// </summary>
    public enum ReqFieldIndexOrg : short
    {
        Now = 300,
        PreClose = 332,
        HKDToRMB = 578,
        Amount = 800,
        Code = 1200,
        Name = 1201,
        Open = 2001,
        High = 2002,
        Low = 2003,
        Volume = 2004,
        Difference = 2005,
        DifferRange = 2006,
        Delta = 2007,
        Turnover = 2008,
        VolumeRatio = 2009,
        DifferRange5D = 2010,
        DifferRange20D = 2011,
        DifferRange60D = 2012,
        HighW52 = 2013,
        LowW52 = 2014,
        AveragePrice = 2015,
        Time = 2016,
        Ltg = 2017,
        LTSZ = 2018,
        ZSZ = 2019,
        ZGB = 2020,
        BuyPrice1 = 2021,
        SellPrice1 = 2022,
        BuyVolume1 = 2023,
        SellVolume1 = 2024,
        UpNum = 2025,
        DownNum = 2026,
        EqualNum = 2027,
        TopStock = 2028,
        DifferRange5Mint = 2029,
        PE = 2030,
        PB = 2031,
        OpenInterest = 2032,
        PreSettlementPrice = 2033,
        SettlementPrice = 2034,
        InnerDisk = 2035,
        OuterDisk = 2036,
        Weibi = 2037,
        UpLimit = 2038,
        DownLimit = 2039,
    }

    /// <summary>
    /// 证券类型（内核字段 MarketType 中的类型码）
    /// </summary>
    public enum MarketType
    {
        Null = 0,
        SHALev1 = 1,
        SHALev2 = 2,
        SZALev1 = 3,
        SZALev2 = 4,
        SHBLev1 = 5,
        SHBLev2 = 6,
        SZBLev1 = 7,
        SZBLev2 = 8,
        SHINDEX = 9,
        SZINDEX = 10,
        SHFundLev1 = 11,
        SHFundLev2 = 12,
        SZFundLev1 = 13,
        SZFundLev2 = 14,
        SHConvertBondLev1 = 15,
        SHConvertBondLev2 = 16,
        SZConvertBondLev1 = 17,
        SZConvertBondLev2 = 18,
        SHNonConvertBondLev1 = 19,
        SHNonConvertBondLev2 = 20,
        SZNonConvertBondLev1 = 21,
        SZNonConvertBondLev2 = 22,
        MonetaryFund = 23,
        NonMonetaryFund = 24,
        EmMarketNeeq = 25,
        Stock = 26,
        HK = 30,
        HSINDEX = 31,
        US = 40,
        NasdaqIndex = 41,
        IF = 50,
        GoverFutures = 51,
        SHF = 52,
        DCE = 53,
        CZC = 54,
        OSFutures = 60,
        OSFuturesCBOT = 61,
        OSFuturesLMEElec = 62,
        OSFuturesLMEVenue = 63,
        OSFuturesSGX = 64,
        FME = 65,
        IB = 70,
        TB_NEW = 71,
        TB_OLD = 72,
        BFP = 73,
        CIP = 74,
        CIPMonetary = 75,
        ISP = 76,
        TRPm = 77,
        TRPSun = 78,
        GT = 79,
        BC = 80,
        BCE = 81,
        CHFAG = 82,
        CHFCU = 83,
        OS = 84,
        BRIMEVIK = 90,
        CSIINDEX = 91,
        CSINDEX = 92,
        CNINDEX = 93,
        GLOBAL = 94,
        JKINDEX = 95,
        AustriaIndex = 100,
        DutchAEXIndex = 101,
        KoreaIndex = 102,
        MalaysiaIndex = 103,
        NewZealandIndex = 104,
        NikkeiIndex = 105,
        NorwayIndex = 106,
        PhilippinesIndex = 107,
        RussiaIndex = 108,
        SensexIndex = 109,
        SingaporeIndex = 110,
        TaiwanIndex = 111,
    }

    /// <summary>
    /// 表格字段编号，与对应的 FieldIndex 同值（按 (FieldIndex) 强转取数）
    /// </summary>
    public enum TableFieldID
    {
        PrevClose = FieldIndex.PreClose,
        TotalCapital = FieldIndex.ZGB,
        EPS = FieldIndex.EpsTTM,
        NAPS = FieldIndex.MGJZC,
        XiaoShuChiFen = FieldIndex.LotSize,
        PrevInterest = FieldIndex.PreOpenInterest,
        UpperLimit = FieldIndex.UpLimit,
    }

    /// <summary>
    /// 除权类型
    /// </summary>
    public enum DivideRightType : byte
    {
        PaiXi = 1,      //派息
        SongGu = 2,     //送股
        ZhuanZeng = 3,  //转增
        PeiGu = 4,      //配股
        ZengFa = 5,     //增发
        BingGu = 6,     //并股
        ChaiGu = 7,     //拆股
        GengMing = 8,   //更名
    }

    /// <summary>
    /// 排行类型
    /// </summary>
    public enum RankType
    {
        DiffRangeTop = 1,
        DiffRangeBottom = 2,
        DiffRangeTop5Mint = 3,
        DiffRangeBottom5Mint = 4,
        Delta = 5,
        VolumeRatio = 6,
        Amount = 7,
        WeiBiTop = 8,
        WeiBiBottom = 9,
    }

    /// <summary>
    /// 信息地雷类型
    /// </summary>
    public enum InfoMine : byte
    {
        News = 1,
        Notice = 2,
        Report = 3,
        IndexNews = 4,
    }

    /// <summary>
    /// 资讯请求类型（旧接口）
    /// </summary>
    public enum FuncTypeInfo : byte
    {
        NewsReport = 1,
        Finance = 2,
        OrgRate = 3,
        ProfitForecast = 4,
        DivideRight = 5,
        News24 = 6,
        CustomStockNewsReport = 7,
        InfoHeart = 8,
    }

    /// <summary>
    /// 资讯分类
    /// </summary>
    public enum ClassType : byte
    {
        OldInfo = 0,
        NewInfo = 1,
        BigNews = 2,
        OldAndNew = 3,
    }

    /// <summary>
    /// 排序方式
    /// </summary>
    public enum EStorType
    {
        Asc = 0,
    }

    /// <summary>
    /// 行情初始化状态
    /// </summary>
    public enum InitOrgStatus : short
    {
        Begin = 0,      //开始初始化
        Finished = 1,   //初始化完成
    }

    /// <summary>
    /// 字段格式计算方法
    /// </summary>
    public enum CalMethod
    {
        A = 0,  //加
        C = 1,  //减
        D = 2,  //除
        M = 3,  //乘
    }

    /// <summary>
    /// 字段格式比较对象
    /// </summary>
    public enum CompareTarget
    {
        I = 0,  //与字段值比较
    }

    /// <summary>
    /// 指标频率
    /// </summary>
    public enum DateFrequency
    {
        INVALID = 0,
        DAILY = 1,
        WEEKLY = 2,
        BANYUE = 3,
        MONTHLY = 4,
        SEASONAL = 5,
        HALFYEAR = 6,
        YEAR = 7,
        XUANBAO = 8,
        UNUSUAL = 9,
    }

    /// <summary>
    /// 研报评级
    /// </summary>
    public enum EmratingValue : byte
    {
        MRatingNeutral = 0,
        MRatingStrongBuy = 1,
        MRatingBuy = 2,
        MRatingHolding = 3,
        MRatingReduce = 4,
        MRatingSell = 5,
        MRatingAvoid = 6,
    }

    /// <summary>
    /// 推送方式
    /// </summary>
    public enum ReqPushType : byte
    {
        PushPauseShow = 1,
    }

    /// <summary>
    /// 排行证券类型
    /// </summary>
    public enum ReqSecurityType : byte
    {
        AStock = 0,
    }
}
