using System;
using System.IO;

namespace LorreNor
{
    #region 数据序列化结构体

    /// <summary>
    /// 序列化接口
    /// </summary>
    public interface ISerializer
    {
        void Serialization(IPersistable persistable);
        void Deserialization(IPersistable persistable);
    }

    /// <summary>
    /// 可持久化接口
    /// </summary>
    public interface IPersistable
    {
        void SaveState(IMemento memento);
        void LoadState(IMemento memento);
    }

    public interface IMementoReader
    {
        /// <summary>
        /// Nothing is returned, so whatever is read has to be stored into the memento passed in.
        /// </summary>
        void Read(IMemento memento, Stream stream);
    }

    public interface IMementoWriter
    {
        void Write(IMemento memento,Stream stream);
    }

    public interface IAssignable
    {
        /// <summary>
        /// Both methods take object, so the compiler checks no type. An implementation has to test
        /// the runtime type of source or destination itself.
        /// </summary>
        void Assign(object source);
        void AssignTo(object destination);
    }

    #endregion

    #region 协议请求定义
    /// <summary>
    /// 信息地雷请求类型
    /// </summary>
    public enum FuncTypeInfoOrg
    {
        /// <summary>
        /// 信息地雷
        /// </summary>
        [Obsolete("被19，21，23，25请求代替")]
        InfoMineOrg = 1,
        /// <summary>
        /// 今日预测请求类型
        /// </summary>
        [Obsolete("已废除")]
        ProfitForecast = 2,
        /// <summary>
        /// 当日预警
        /// </summary>
        OrgRate = 3,
        /// <summary>
        /// 24H新闻
        /// </summary>
        News24H = 4,
        /// <summary>
        /// 重要新闻
        /// </summary>
        ImportantNews = 5,
        /// <summary>
        /// 新闻快讯
        /// </summary>
        NewsFlash = 6,
        /// <summary>
        /// 研究报告
        /// </summary>
        ResearchReport = 7,
        /// <summary>
        /// 新信息地雷
        /// </summary>
        [Obsolete("被19,21,23请求代替")]
        NewInfoMineOrg = 8,
        /// <summary>
        /// 根据Id请求信息地雷
        /// </summary>
        InfoMineOrgByIds = 9,
        /// <summary>
        /// 重要事件
        /// </summary>
        [Obsolete("被25请求代替")]
        ImportantEvent = 10,

        /// <summary>
        /// 个股新闻
        /// </summary>
        [Obsolete("被19,20请求代替")]
        StockNews = 11,
        /// <summary>
        /// 最新公告
        /// </summary>
        [Obsolete("被21,22请求代替")]
        StockNotice = 12,
        /// <summary>
        /// 个股研报
        /// </summary>
        [Obsolete("被23，24请求代替")]
        StockReport = 13,
        /// <summary>
        /// 重要交易信息
        /// </summary>
        [Obsolete("被26请求代替")]
        ImportantTradeInfo = 14,
        /// <summary>
        /// 债券新闻
        /// </summary>
        [Obsolete("被9请求代替")]
        BondNews = 15,
        /// <summary>
        /// 债券研报
        /// </summary>
        [Obsolete("被9请求代替")]
        BondFuturesResearch = 16,
        /// <summary>
        /// 带时间的重要事件
        /// </summary>
        [Obsolete("被25请求代替")]
        ImportantEventWithTime = 17,
        /// <summary>
        /// 带分类的重要事件
        /// </summary>
        [Obsolete("被25请求代替")]
        ImportantEventWithClassfiy = 18,

        /// <summary>
        /// 带版本的个股新闻列表请求
        /// </summary>
        CompanyNews_Version = 19,
        /// <summary>
        /// 带版本的行业新闻列表请求
        /// </summary>
        IndustryNews_Version = 20,
        /// <summary>
        /// 带版本的个股公告列表请求
        /// </summary>
        LatestNotice_Version = 21,
        /// <summary>
        /// 带版本的定期公告列表请求
        /// </summary>
        RegularNotice_Version = 22,
        /// <summary>
        /// 带版本的个股研报列表请求
        /// </summary>
        CompanyReport_Version = 23,
        /// <summary>
        /// 带版本的行业研报列表请求
        /// </summary>
        IndustryReport_Version = 24,
        /// <summary>
        /// 带版本的重要事件列表请求
        /// </summary>
        ImportantEvent_Version = 25,

        /// <summary>
        /// 带版本的重要交易信息列表请求
        /// </summary>
        ImportantTrade_Version = 26,
    }

    /// <summary>
    /// 实时资讯请求类型
    /// </summary>
    public enum FuncTypeRealTime
    {
        /// <summary>
        /// Each value is a protocol code sent as is. Only the explicit numbers count; source order
        /// and gaps carry no meaning. Changing a value changes the request the server receives.
        /// </summary>
        OceanRecord = 11,  //记录
        OceanTrend = 133,  //图表数据请求
        HisTrend = 143,   //历史分时请求
        InitLogon = 411,   //协议起始之前的请求
        OceanHeart = 513,  //协议心跳
        HisKLine = 1001,   //历史k线
        ReqF10 = 1002,     //F10请求
        CapitalFlowDay = 1008, //资金流向历史记录
        HisTrendlinecfs = 1016, //分时资金流向
        //股票行情相关数据协议字
        DealRequest = 6003,//股价走势请求
        Rank = 6004,//排序信息请求
        Rank5Mint = 6005,//5分钟涨跌排序
        RedGreen = 6008,//红绿排行榜
        ContributionStock = 6012,//突破新高
        BlockOverViewList = 6014,//板块简单行情
        /// <summary>
        /// It is listed after 6014 but its explicit value is 6013. Moving lines in this enum never
        /// changes any code.
        /// </summary>
        ContributionBlock = 6013,//刷新板块报价
        BlockSimpleQuote = 6015,
        IndexDetail = 6018,//行情综合
        StockDict = 6019,//股票地雷词库请求
        StockDetail = 6020,//股票详细行情
        StockTrendPush = 6021,   //股价走势推送
        DealSubscribe = 6022,   //股价走势订阅数据
        ShortLineStrategy = 6035, //短线精灵策略单问题请求协议
        StockDetailLev2 = 6046, //股票详细行情2级
        OrderDetail = 6047,  //股票委托明细
        OrderQueue = 6048,   //股票委托队列
        TickTrade = 6049,  //Tick成交明细
        CapitalFlow = 6051,  //资金博弈
        PriceStatus = 6052, //价量监测
        /// <summary>
        /// This heartbeat code (6055) is separate from OceanHeart (513); the two have different
        /// values.
        /// </summary>
        Heart = 6055,
        IndexFuturesDetail = 6056,  //股指期货详细行情
        IndexFutruesPriceStatus = 6057,//股指期货价量监测
        MinKLine = 6059, //分钟K线
        StockTrendAskBid = 6060, //走势界面 买卖队列
        StockTrendInOutDiff = 6061, //走势界面 外内盘
        StockTrend = 6062, //走势界面 主请求
        IndexFuturesTrend = 6063, //股指期货走势
        SectorQuoteReport = 6065,   //板块报价报告
        BlockQuoteReport = 6066,    //板块详细报价报告
        StockIndexReport = 6067, //股票板块对应的大盘指数信息
        BlockIndexReport = 6069, //板块指数报告
        AllOrderStockDetailLevel2 = 6071, //深市所有委托 二级
        StockDetailOrderQueue = 6072, //股票买卖档位委托队列+股票详细行情
        TrendCapitalFlow = 6073,//分时资金流向
        NOrderStockDetailLevel2 = 6074,//前N档委托队列+股票详细行情
        /*
         * 补充监控某一时间点内消息条数的标记码
         * */
        StatisticsAnalysis = 9998,

        Init = 9999, //基础类
    }
    //6055 心跳协议4
    #endregion

    #region 分时、K线请求

    /// <summary>
    /// 指标任务类型
    /// </summary>
    public enum IndicateRequestType : byte
    {
        IndicatorValuesReport = 0,
        LeftIndicatorsReport = 1,
        RightIndicatorsReport = 2
    };

    /// <summary>
    /// 复权类型
    /// </summary>
    public enum IsDivideRightType : int
    {
        /// <summary>
        /// Values start at 1, so default(IsDivideRightType), which is 0, matches no member. An
        /// uninitialised field will not read as Non.
        /// </summary>
        Non = 1,//不复权
        Forward = 2,//前复权
        Backward = 3,//后复权
    }
    
    /// <summary>
    /// 常见周期定义（协议使用值）
    /// </summary>
    public enum KLINEPERIOD : int
    {
        /// <summary>
        /// These are the values sent to the server, and they do not match KLineCycle for the same
        /// period. 5-minute is 3 here but 1 in KLineCycle; day is 9 here but 6 there. Map between
        /// the two by name, never by casting the integer. Tick, 3-minute, any-n-minute, half-year,
        /// any-day, RT and trend have no KLineCycle member at all.
        /// </summary>
        PERIOD_TICK = 0,//Tick分钟线
        PERIOD_1MIN = 1,                                  /**<  1分钟线   */
        PERIOD_3MIN = 2,                                  /**<  3分钟线   */
        PERIOD_5MIN = 3,                                  /**<  5分钟线   */
        PERIOD_15MIN = 4,                                 /**<  15分钟线   */
        PERIOD_30MIN = 5,                                 /**<  30分钟线   */
        PERIOD_60MIN = 6,                                 /**<  60分钟线   */
        PERIOD_120MIN = 7,                                /**<  120分钟线   */
        PERIOD_ANYMIN = 8,                                /**<  任意分钟n线   */
        PERIOD_DAY = 9,                                   /**<  日线   */
        PERIOD_WEEK = 10,//周线   */
        PERIOD_MONTH = 11,//月线    */
        PERIOD_SEASON = 12,      //季线  */
        PERIOD_HALFYEAR = 13,    //半年线  */
        PERIOD_YEAR = 14,//年线    */
        PERIOD_ANYDAY = 15,   //任意天线  */
        PERIOD_RT = 16,//实时更新一个bar /
        PERIOD_TREND = 17,//分时图
    }

    /// <summary>
    /// 常见周期定义（人用值）
    /// </summary>
    public enum KLineCycle : int
    {
        /// <summary>
        /// 1分钟线
        /// </summary>
        CycleMint1 = 0,        /**<  1分钟线   */
        /// <summary>
        /// 5分钟线
        /// </summary>
        CycleMint5,        /**<  5分钟线   */
        /// <summary>
        /// 15分钟线
        /// </summary>
        CycleMint15,        /**<  15分钟线   */
        /// <summary>
        /// 30分钟线
        /// </summary>
        CycleMint30,        /**<  30分钟线   */
        /// <summary>
        /// 60分钟线
        /// </summary>
        CycleMint60,        /**<  60分钟线   */
        /// <summary>
        /// 120分钟线
        /// </summary>
        CycleMint120,        /**<  120分钟线   */
        /// <summary>
        /// 日线
        /// </summary>
        CycleDay,        /**<  日线   */
        /// <summary>
        /// 周线
        /// </summary>
        CycleWeek,
        /// <summary>
        /// 月线 
        /// </summary>
        CycleMonth,
        /// <summary>
        /// 季线
        /// </summary>
        CycleSeason,//*  季线  */
        /// <summary>
        /// 年线 
        /// </summary>
        CycleYear,   //年线    */
        /// <summary>
        /// 7日线
        /// </summary>
        KLINE_CYCLE_7DAY,
        /// <summary>
        /// 半分钟线
        /// </summary>
        HalfMinute,
        /// <summary>
        /// 240分钟线
        /// </summary>
        KLine240minMin,
    }

    /// <summary>
    /// 指标线颜色
    /// </summary>
    public enum LineColor : int
    {
        Strong = 0,
        Lite,
        Common = 2,
    }
    #endregion

    #region 沪深827数据协议
    /// <summary>
    /// 报地数据协议
    /// </summary>
    public enum OperateType : byte
    {
        /// <summary>
        /// Na is 0, so a default or zeroed byte reads as Na.
        /// </summary>
        Na = 0,
        Update = 1,
        Del = 2,
    };

    /// <summary>
    /// 股票种类类型
    /// </summary>
    public enum OptionBlockType : ushort
    {
        /// <summary>
        /// The underlying type is ushort. No Flags attribute is declared, so OR-ing the two values
        /// gives 3, which names no member.
        /// </summary>
        Na = 0x0000,
        StockOption = 0x0001,
        StockIndexOption = 0x0002,
    };

    /// <summary>
    /// 地雷关键词信息库
    /// </summary>
    public enum OptionType
    {
        /// <summary>
        /// Buy is 1 and the rest follow as 2, 3 and 4. Because 0 is not a member, a default value
        /// names no option.
        /// </summary>
        Buy = 1,    //买
        Put,    //卖
        Up,    //升
        Down,   //降
    };

    /// <summary>
    /// 报地类型
    /// </summary>
    public enum ReportType : byte
    {
        /// <summary>
        /// Values start at 1, so a zero byte matches no report type.
        /// </summary>
        NewsReport = 1,   //新闻
        EmratingReport = 2, //研报
        新闻 = NewsReport,
    }

    /// <summary>
    /// 信息地雷
    /// </summary>
    public enum InfoMineOrg
    {
        /// <summary>
        /// 已废除，请用单一的新闻类型
        /// </summary>
        [Obsolete("已废除，请用单一的新闻类型")]
        NoticeAndReport = 5,
        /// <summary>
        /// 已废除，请用单一的新闻类型
        /// </summary>
        [Obsolete("已废除，请用单一的新闻类型")]
        NewsAndNotic = 6,
        /// <summary>
        /// 已废除，请用单一的新闻类型
        /// </summary>
        [Obsolete("已废除，请用单一的新闻类型")]
        NewsAndTip = 7,
        /// <summary>
        /// 已废除，请用单一的新闻类型
        /// </summary>
        [Obsolete("已废除，请用单一的新闻类型")]
        Tip = 11,
        /// <summary>
        /// 个股新闻
        /// </summary>
        CompanyNews = 1,
        /// <summary>
        /// 行业新闻
        /// </summary>
        IndustryNews = -1,
        /// <summary>
        /// 最新公告
        /// </summary>
        LatestNotice = 2,
        /// <summary>
        /// 定期公告
        /// </summary>
        RegularNotice = -2,
        /// <summary>
        /// 个股研报
        /// </summary>
        CompanyReport = 3,
        /// <summary>
        /// 行业研报
        /// </summary>
        IndustryReport = -3,
        /// <summary>
        /// 重要事件
        /// </summary>
        ImportantEvent = 8,
        /// <summary>
        /// 重要交易信息
        /// </summary>
        ImportantTrade = 9,
        /// <summary>
        /// 今日预测
        /// </summary>
        ProfitForcast = 10,
        /// <summary>
        /// 每日预警
        /// </summary>
        InfoRate = 11,
        /// <summary>
        /// 24H新闻
        /// </summary>
        News24H = 12,
        /// <summary>
        /// 重要新闻
        /// </summary>
        ImportantNews = 13,
        /// <summary>
        /// 新闻快讯
        /// </summary>
        NewsFlash = 14,
        /// <summary>
        /// 研究报告
        /// </summary>
        ResearchReport = 15,
        /// <summary>
        /// ID查询详细内容
        /// </summary>
        InfosById = 16,
        ImoReminded = 100,
        survey = 101,
        Sina_JiaoYiXinXi = 102,
        SinaImportantItem = 103,
        SinaCompany = 104,
        Sina6Forum = 105,
        REPORT_UNDEFINE = 106,
        REPORT_THESISINDEX = 107,
        REPORT_THESIS = 108,
        REPORT_Picture = 109,
        REPORT_OPINION = 110,
        REPORT_NOTICE_STOCK = 111,
        REPORT_NEWS_STOCK = 112,
        REPORT_NEWSINDEX = 113,
        REPORT_NEWS = 114,
        REPORT_COMPANY_SHAREHOLDER = 115,
        REPORT_COMPANY_ANALYSIS = 116,
        REPORT_BULLETININDEX = 117,
        REPORT_BULLETIN = 118,
        REPORT_ANALYSIS_STOCK = 119,
        REPORT_ALL = 120,
        RATING_STOCKERRORALERT = 121,
        RATING_FORECASTALERT = 122,
        PublicInfo = 123,
        CompanyYaRePort = 124,
        // 调用方的其它叫法
        INFOMINE_NOTICE = LatestNotice,
        INFOMINE_REPORT = CompanyReport,
        INFOMINE_COMPANYNEWS = CompanyNews,
        Notice = LatestNotice,
        Research = CompanyReport,
        News = CompanyNews,
        GS = CompanyNews,
        GG = LatestNotice,
        YB = CompanyReport,
        RALRAVEL = CompanyNews,
        BELVOLIA_EM = CompanyNews,
        公司资讯 = CompanyNews,
        Bond = 公司资讯,
        CNINFO = LatestNotice,
        FUND = LatestNotice,
        OSINFO = CompanyReport,
        ANALYSIS = CompanyReport,
        研究报告 = CompanyReport,
        Comment = 研究报告,
        paper = IndustryReport,
        paper_div = RegularNotice,
        CNINFO_ZIXUN = CompanyNews, CNINFO_GONGGAO = LatestNotice, CNINFO_YANBAO = CompanyReport,
        Company_News = CompanyNews, Company_Notice = LatestNotice, Company_Research = CompanyReport,
        SCSJ = CompanyNews, SCJT = LatestNotice, WarnMsg = ImoReminded,
    }
    /// <summary>
    /// 请求飘字字段索引
    /// </summary>
    public enum ReqFieldIndex
    {
        /// <summary>
        /// Members take implicit values from their position, starting at 0, so each field index
        /// comes from order alone. Inserting, removing or reordering a member shifts every later
        /// index, and all later fields of a message are read from the wrong slot.
        /// </summary>
        Code,//股票代码
        Market,//市场
        Type,//股票类型
        /// <summary>
        /// Though it is not used in the protocol, this member still takes index 3. Removing it
        /// would move StockID from 4 to 3 and shift every field below.
        /// </summary>
        CurVolByte,//当前交易量,该字段实际不在协议中使用
        StockID,//股票内码
        Open,//开盘价
        High,//最高
        Low,//最低
        PreClose,//昨收盘价
        Now,//最新价
        BuyPrice1,//买1
        SellPrice1,//卖1
        Volume,//现手
        Amount,//
        CurVol,//总手
        LiangBi,//量比
        NeiPan,//
        LTG,//流通股
        SumVol2,//2日总成交量
        SumVol5,//5日总成交量
        PreCloseDay2,//2日前收盘价
        PreCloseDay5,//5日前收盘价
        SumBuyVol,// 委买量
        SumSellVol,//委卖量
        BuyVol1,//买1量
        SellVol1,//卖1量
        PreOpenInterest,//昨持仓量 
        PreSettlementPrice,//昨结算
        OpenInterest,//持仓量
        SettlementPrice,//结算价
        ValueCallAuction,//竞价
        DDX,//主力净额
        DDY,//主力净幅
        DDZ,//强度
        DDX5,//5日净额
        DDY5,//5日净幅
        DDX10,//10日净额
        DDY10,//10日净幅
        DDXRedFollowDay,//连续红盘日
        DDXRedDay5,//5日连红天数
        DDXRedDay10,//10日连红天数
        PrevPrice1,//最近上一分钟最新价
        SListFlowItemDay, //流入流出 
        SListFlowItemDay3,//流入流出 
        SListFlowItemDay5,//流入流出 
        SListFlowItemDay10,//流入流出 
        SListFlowDetailItemSmall,//流入流出 小
        SListFlowDetailItemMiddle,//流入流出 中
        SListFlowDetailItemBig,//流入流出 大
        SListFlowDetailItemSuper,//流入流出 超大
    }

    /// <summary>
    /// 成分股推送报价字段索引
    /// </summary>
    public enum PushQuoteFieldIndex
    {
        /// <summary>
        /// This layout puts StockID first, so the same names get other indexes than in
        /// ReqFieldIndex. Code is 1 here but 0 there, and Now is 8 here but 9 there. Never reuse an
        /// index across these enums.
        /// </summary>
        StockID,//股票内码
        Code,//股票代码
        Market,//市场
        Type,//股票类型
        Open,//开盘价
        High,//最高
        Low,//最低
        Close,//收盘价
        Now,// 最新
        BuyPrice1,//买1
        SellPrice1,//卖1
        Volume,//总手
        Amount,// 总额
        CurVol,// 现手
        cCurVol,//?
        LiangBi,//量比
        NeiPan,//内盘
        LTG,//流通股
        SumVol2,//2日总成交量
        SumVol5,//5日总成交量
        PreCloseDay2,//2日前收盘价
        PreCloseDay5,//5日前收盘价
        PrevPrice,//最近上一分钟最新价
        SumBuyVol, //委买量
        SumSellVol,//委卖量 
        BuyVol1, //买1量
        SellVol1,//卖1量 
        PreOpenInterest,//昨持仓量 
        PreSettlementPrice,//昨结算 
        OpenInterest,//持仓量         
        SettlementPrice,//结算价 
    }

    /// <summary>
    /// 指数权重股推送报价字段索引
    /// </summary>
    public enum PushBlockQuoteFieldIndex
    {
        /// <summary>
        /// StockID comes first here while ReqBlockFieldIndex starts with Market, yet both put Open
        /// at 3 and Now at 7. They split after DownNum (21): UpDay is 22 here but 24 there, because
        /// ReqBlockFieldIndex adds NetFlow and DiffRange before it.
        /// </summary>
        StockID, //股票内码
        Market,//市场
        Type,//股票类型
        Open, //开盘价
        High, //最高
        Low, //最低
        PreClose, //收盘价
        Now,// 最新
        Volume, //总量
        Amount, //总金额
        AvgProfit, //
        AvgShare, //
        Turnover, //换手
        AgvTurnoverDay5,//5日平均换手
        DifferRangeDay5,//5日振幅
        TopStock,//领涨
        ZSZ,//总市值
        LTSZ,//流通市值
        PeRatio,//市盈率
        StockNum,//股票家数
        UpNum,//上涨家数
        DownNum,//下跌家数
        UpDay,//连涨天数
        PrevPrice,//最近上一分钟最新价
    }

    /// <summary>
    /// 主推ddx，ddy数据字段索引
    /// </summary>
    public enum PushDDEFieldIndex
    {
        /// <summary>
        /// Blank lines do not affect numbering: DDX is 4 and DDX5 is 7.
        /// </summary>
        StockID,//股票内码

        Now,//最新
        PreClose,//昨收盘价
        Amount,//总额
        DDX,//主力净额
        DDY,//主力净幅
        DDZ,//强度

        DDX5,//5日净额
        DDY5,//5日净幅
        DDX10,//10日净额 
        DDY10,//10日净幅 
        DDXRedFollowDay,//连续红盘日
        DDXRedDay5,//5日连红天数
        DDXRedDay10,//10日连红天数
        SListFlowDetailItemSmall, //流入流出 小
        SListFlowDetailItemMiddle,//流入流出 中
        SListFlowDetailItemBig,//流入流出 大
        SListFlowDetailItemSuper,//流入流出 超大
    }
    /// <summary>
    /// 主推流入流出数据字段索引
    /// </summary>
    public enum PushListFlowFieldIndex
    {
        /// <summary>
        /// Positions are implicit, so the four flow fields take indexes 4 to 7.
        /// </summary>
        StockID,//股票内码
        Now, //最新
        PreClose,//昨收盘价
        Volume,//总手

        SListFlowItemDay,
        SListFlowItemDay3,
        SListFlowItemDay5,
        SListFlowItemDay10,
    }

    /// <summary>
    /// 主推流入流出千档数据字段索引
    /// </summary>
    public enum PushListFlowDetailFieldIndex
    {
        /// <summary>
        /// ValueCallAuction takes index 4, so the four flow detail fields take 5 to 8.
        /// </summary>
        StockID,//股票内码
        Now,//最新
        PreClose,//昨收盘价
        Amount,//总额

        ValueCallAuction,//竞价金额
        SListFlowDetailItemSmall,//流入流出 小单
        SListFlowDetailItemMiddle,//流入流出 中单
        SListFlowDetailItemBig,//流入流出 大单
        SListFlowDetailItemSuper,//流入流出 超大单
    }

    /// <summary>
    /// 成分股请求报价报价字段索引
    /// </summary>
    public enum ReqBlockFieldIndex
    {
        /// <summary>
        /// Market, Type and StockID come in that order, not StockID first as in the push layouts.
        /// Values are positional from 0, so StockID is 2.
        /// </summary>
        Market,//市场
        Type,//股票类型
        StockID,//股票内码
        Open,//开盘价
        High,//最高
        Low,//最低
        PreClose,//收盘价
        Now,// 最新
        Volume,//总量
        Amount,// 总额
        AvgProfit,//
        AvgShare,//
        Turnover,//换手
        AgvTurnoverDay5,//5日平均换手
        DiffRangeDay5,//5日振幅
        TopStock,//领涨
        ZSZ,//总市值
        LTSZ,//流通市值
        PeRatio,//市盈率
        StockNum,//股票家数
        UpNum,//上涨家数
        DownNum,//下跌家数
        NetFlow,//指数净流入
        DiffRange,//振幅
        UpDay,//连涨天数
        TopPercent,//最高涨跌幅度
        ValueCallAuction,//竞价
        DDX,//主力净额
        DDY,//主力净幅
        DDZ,//强度
        DDX5,//5日净额
        DDY5,//5日净幅
        DDX10,//10日净额 
        DDY10,//10日净幅 
        DDXRedFollowDay,//连续红盘日
        DDXRedDay5,//5日连红天数
        DDXRedDay10,//10日连红天数
        PrevPrice1,//最近上一分钟最新价
        SListFlowItemDay,
        SListFlowItemDay3,
        SListFlowItemDay5,
        SListFlowItemDay10,
        SListFlowDetailItemSmall,//流入流出 小
        SListFlowDetailItemMiddle,//流入流出 中
        SListFlowDetailItemBig,//流入流出 大
        SListFlowDetailItemSuper,//流入流出 超大

    }

    public struct ListFlowItem
    {
        public int PercentDec;//流向百分比 -100
        public int HisPercentDecRange;//历史区间 500
        public int DiffRanger; //区间差值 600
    }

    public struct ListFlowDetailItem
    {
        public int Buy; //发生金额 
        public int Sell;//发生金额 
    }

    #region 股票详细行情
    public enum OrderQueueItemStatus
    {
        Normal = 0,       //正常状态
        Full = 1,           //封盘状态
        Part = 2,           //半成交状态
        Revoke = 3,         //撤销状态
        New = 4,
        NoOrder = 5,
    }
    #endregion

    #endregion

    #region 信息面板布局
    /// <summary>
    /// 信息面板图表高度状态
    /// </summary>
    public enum InfoPanelChartHeightState
    {
        /// <summary>
        /// Dynamic is 0 and is the default value.
        /// </summary>
        Dynamic = 0,
        Fixed = 1,
    }

    /// <summary>
    /// 信息面板图表位置
    /// </summary>
    public enum InfoPanelLayoutChartLocation
    {
        /// <summary>
        /// Normal is 0 and is the default value.
        /// </summary>
        Normal = 0,
        TopTabChart = 1,
        BottomTabChart = 2,
    }

    /// <summary>
    /// 信息面板宽度类型
    /// </summary>
    public enum InfoPanelWidthType
    {
        /// <summary>
        /// Double is 0, so an unset width type reads as Double.
        /// </summary>
        Double = 0,
        CommonSingle = 1,
        IFSingle = 2,
        OpenFund = 3,
        IB = 4,
        Adjust = 5,
    }

    /// <summary>
    /// 标记位置
    /// </summary>
    public enum MarkLocation
    {
        /// <summary>
        /// None is 0, so a default value means no mark.
        /// </summary>
        None = 0,
        TopLeft = 1,
        TopRight = 2,
        BottomLeft = 3,
        BottomRight = 4,
        LeftBelowUpSide = 5,
        Top = 6,
        Bottom = 7,
    }
    #endregion
}
