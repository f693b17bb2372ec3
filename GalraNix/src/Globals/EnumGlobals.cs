using System;
using GalraNix.Entity;

namespace GalraNix.Globals
{
    #region 匿名客户端类型

    /// <summary>
    /// 匿名客户端类型
    /// </summary>
    public enum InitializerType
    {
        /// <summary>
        /// The members have no explicit values, so their numbers follow declaration order.
        /// </summary>
        Application,
        Authenticate,
        OfficeSettings,
        Castle,
        Data,
        ExcelData,
    }

    /// <summary>
    /// 客户端初始化状态
    /// </summary>
    public enum InitializerState
    {
        /// <summary>
        /// Declaration order fixes the numbers, and Initialized is 0, the default value.
        /// </summary>
        Initialized,
        Initializing,
        Uninitialized,
        Failed
    }

    #endregion

    #region 品种类型

    /// <summary>
    /// 品种类型
    /// </summary>
    public enum VarietiesType
    {
        /// <summary>
        /// 股市指标
        /// </summary>
        Stock = 0,

        /// <summary>
        /// 基金指标
        /// </summary>
        Fund = 1,

        /// <summary>
        /// 债券指标
        /// </summary>
        Bonds = 2
    }
    #endregion


    #region 开始 | 结束 状态

    /// <summary>
    /// 开始 | 结束 状态
    /// </summary>
    public enum StartOrEnd
    {         
        /// <summary>
        /// 开始
        /// </summary>
        Start,
        /// <summary>
        /// 结束
        /// </summary>
        End
    }
    #endregion


    #region 是 | 否
    /// <summary>
    /// 是 | 否
    /// </summary>
    public enum YesOrNo
    {
        /// <summary>
        /// 是
        /// </summary>
        Yes = 1,
        /// <summary>
        /// 否
        /// </summary>
        No = 0
    }
    #endregion

   

    #region 指标缩写

    /// <summary>
    /// 行情指标缩写
    /// </summary>
    public enum QuoteIndicatorAbbreviation
    {
        /// <summary>
        /// The member names are used as they stand as indicator codes, so renaming one changes the
        /// code it produces.
        /// </summary>
        stkpclose,//昨收价
        stkopen,//开盘价
        stkhigh,//最高价
        stklow,//最低价
        stkchangerate,//涨跌幅
        stkclose, // 最新价
        stkchange,//涨跌
        stkturnover,  //换手率
        stkvol,//成交量
        stkavgPrice,//均价
        stkval // 成交额
    }

    #endregion

    #region 指标
    /// <summary>
    /// 指标
    /// </summary>
    public enum QuoteIndexType
    {
        #region
        /// <summary>
        /// 时间
        /// </summary>
        Time = 8103,
        /// <summary>
        /// 昨收
        /// </summary>
        PreClose = 8044,
        /// <summary>
        /// 今开
        /// </summary>
        Open = 8042,
        /// <summary>
        /// 最高
        /// </summary>
        High = 8028,
        /// <summary>
        /// 最低
        /// </summary>
        Low = 8040,
        /// <summary>
        /// 最新
        /// </summary>
        Now = 8002,
        #endregion

        #region 债券行情界面
        /// <summary>
        /// 昨收价
        /// </summary> 
        BondLcclose = 80440,
        /// <summary>
        /// 开盘全价
        /// </summary> 
        BondNetOpen = 80420,
        /// <summary>
        /// 最高全价
        /// </summary> 
        BondNetHigh = 80280,
        /// <summary>
        /// 最低全价
        /// </summary> 
        BondNetLow = 80400,
        /// <summary>
        /// 最新全价
        /// </summary> 
        BondNetNow = 80020,
        /// <summary>
        /// 最新净价
        /// </summary> 
        BondLfclose = 804400,
        /// <summary>
        /// 开盘收益率 
        /// </summary> 
        BondFullOpen = 804200,
        /// <summary>
        /// 最高收益率
        /// </summary> 
        BondFullHigh = 802800,
        /// <summary>
        /// 最低收益率
        /// </summary> 
        BondFullLow = 804000,
        /// <summary>
        /// 最新收益率
        /// </summary> 
        BondFullNow = 800200,
        /// <summary>
        /// 综合指标昨收价的收益率 
        /// </summary> 
        BondDecLcytm = 7029,
        /// <summary>
        /// 综合指标开盘价的收益率
        /// </summary> 
        BondYTMOpen = 7058,
        /// <summary>
        /// 综合指标最高价的收益率
        /// </summary> 
        BondYTMHigh = 7059,
        /// <summary>
        /// NBondYTMLow
        /// </summary> 
        BondYTMLow = 7080,
        /// <summary>
        /// NBondIATRest
        /// </summary> 
        BondNowYTM = 7073,
        #endregion

        #region 板块行情界面
        /// <summary>
        /// 均价
        /// </summary> 
        BlockAvePrice = 8060,
        /// <summary>
        /// 涨跌
        /// </summary> 
        Differ = 8005,
        /// <summary>
        /// 涨跌幅
        /// </summary> 
        DifferRange = 8004,

        /// <summary>
        /// 总额
        /// </summary> 
        Amount = 8024, // 需要计算
        #endregion

        #region
        /// <summary>
        /// 总量
        /// </summary> 
        Volume = 8006,
        /// <summary>
        /// 买入10档
        /// </summary> 
        BuyPrice1 = 8008,
        /// <summary>
        /// 买入9档
        /// </summary> 
        BuyPrice2 = 8011,
        /// <summary>
        /// 买入8档
        /// </summary> 
        BuyPrice3 = 8012,
        /// <summary>
        /// 买入7档
        /// </summary> 
        BuyPrice4 = 8013,
        /// <summary>
        /// 买入6档
        /// </summary> 
        BuyPrice5 = 8014,
        /// <summary>
        /// 买入5档
        /// </summary> 
        BuyPrice6 = 8015,
        /// <summary>
        /// 买入4档
        /// </summary> 
        BuyPrice7 = 8016,
        /// <summary>
        /// 买入3档
        /// </summary> 
        BuyPrice8 = 8017,
        /// <summary>
        /// 买入2档
        /// </summary> 
        BuyPrice9 = 8018,
        /// <summary>
        /// 买入1档
        /// </summary> 
        BuyPrice10 = 8019,

        /// <summary>
        /// 买入量10档
        /// </summary> 
        BuyVolume1 = 8063,
        /// <summary>
        /// 买入量9档
        /// </summary> 
        BuyVolume2 = 8071,
        /// <summary>
        /// 买入量8档
        /// </summary> 
        BuyVolume3 = 8072,
        /// <summary>
        /// 买入量7档
        /// </summary> 
        BuyVolume4 = 8073,
        /// <summary>
        /// 买入量6档
        /// </summary> 
        BuyVolume5 = 8074,
        /// <summary>
        /// 买入量5档
        /// </summary> 
        BuyVolume6 = 8075,
        /// <summary>
        /// 买入量4档
        /// </summary> 
        BuyVolume7 = 8076,
        /// <summary>
        /// 买入量3档
        /// </summary> 
        BuyVolume8 = 8077,
        /// <summary>
        /// 买入量2档
        /// </summary> 
        BuyVolume9 = 8078,
        /// <summary>
        /// 买入量1档
        /// </summary> 
        BuyVolume10 = 8079,


        /// <summary>
        /// 卖出1档
        /// </summary> 
        SellPrice1 = 8020,
        /// <summary>
        /// 卖出2档
        /// </summary> 
        SellPrice2 = 8031,
        /// <summary>
        /// 卖出3档
        /// </summary> 
        SellPrice3 = 8032,
        /// <summary>
        /// 卖出4档
        /// </summary> 
        SellPrice4 = 8033,
        /// <summary>
        /// 卖出5档
        /// </summary> 
        SellPrice5 = 8034,
        /// <summary>
        /// 卖出6档
        /// </summary> 
        SellPrice6 = 8035,
        /// <summary>
        /// 卖出7档
        /// </summary> 
        SellPrice7 = 8036,
        /// <summary>
        /// 卖出8档
        /// </summary> 
        SellPrice8 = 8037,
        /// <summary>
        /// 卖出9档
        /// </summary> 
        SellPrice9 = 8038,
        /// <summary>
        /// 卖出10档
        /// </summary> 
        SellPrice10 = 8039,


        /// <summary>
        /// 卖出量1档
        /// </summary> 
        SellVolume1 = 8064,
        /// <summary>
        /// 卖出量2档
        /// </summary> 
        SellVolume2 = 8091,
        /// <summary>
        /// 卖出量3档
        /// </summary> 
        SellVolume3 = 8092,
        /// <summary>
        /// 卖出量4档
        /// </summary> 
        SellVolume4 = 8093,
        /// <summary>
        /// 卖出量5档
        /// </summary> 
        SellVolume5 = 8094,
        /// <summary>
        /// 卖出量6档
        /// </summary> 
        SellVolume6 = 8095,
        /// <summary>
        /// 卖出量7档
        /// </summary> 
        SellVolume7 = 8096,
        /// <summary>
        /// 卖出量8档
        /// </summary> 
        SellVolume8 = 8097,
        /// <summary>
        /// 卖出量9档
        /// </summary> 
        SellVolume9 = 8098,
        /// <summary>
        /// 卖出量10档
        /// </summary> 
        SellVolume10 = 8099
        #endregion
    }

    #endregion

    #region 系统函数配置JSON对象相关的枚举类型

    /// <summary>
    /// 更新时间
    /// </summary>
    public enum DateFrequency
    {
        /// <summary>
        /// 每日更新
        /// </summary>
        day,
        /// <summary>
        /// 每周更新
        /// </summary>
        week,
        /// <summary>
        /// 每月
        /// </summary>
        month,
        /// <summary>
        /// 每年
        /// </summary>
        year,
        /// <summary>
        /// 小值
        /// </summary>
        mindate,
        /// <summary>
        /// 大值
        /// </summary>
        maxdate
    }

    /// <summary>
    /// 数据取值方向
    /// </summary>
    public enum Direct
    {
        /// <summary>
        /// 上方
        /// </summary>
        Up,
        /// <summary>
        /// 下方
        /// </summary>
        Down,
        /// <summary>
        /// 左侧
        /// </summary>
        Left,

        /// <summary>
        /// 右侧
        /// </summary>
        Right
    }

    /// <summary>
    /// 空值输出方式
    /// </summary>
    [Serializable]
    public enum EmptyType
    {
        /// <summary>
        /// 输出0
        /// </summary>
        ZeroValue,
        /// <summary>
        /// 输出空字符串
        /// </summary>
        EmptyString,
        /// <summary>
        /// 输出NULL
        /// </summary>
        NullValue,
        /// <summary>
        /// 输出--
        /// </summary>
        LineValue
    }
    #endregion
    


    #region 函数模块类型枚举

    /// <summary>
    /// Explicit values keep the stored numbers stable.
    /// </summary>
    public enum ModelusSign
    {
        /// <summary>
        /// 无
        /// </summary>
        None = 0,
        /// <summary>
        /// 综合证券信息
        /// </summary>
        Generally = 1,

        /// <summary>
        /// 历史行情
        /// </summary>
        HistoryQuote = 2
    }
    #endregion

    /// <summary>
    /// 开发套件对应产品类型
    /// </summary>
    public enum OfficeProduct
    {
        /// <summary>
        /// excel
        /// </summary>
        Excel,
        /// <summary>
        /// word
        /// </summary>
        Word,
        /// <summary>
        /// PowerPoint
        /// </summary>
        PowerPoint,
        /// <summary>
        /// OutLook
        /// </summary>
        OutLook
    }

    /// <summary>
    /// Office模块名称
    /// </summary>
    public enum OfficeModuleName
    {
        /// <summary>
        /// Lowercase names that may be used as text, so their spelling matters.
        /// </summary>
        excel_shell,
        word_shell,
        office_shell
    }

    /// <summary>
    /// 操作面板位置
    /// </summary>
    public enum ActionPanelPosition
    {
        Top,
        Left,
        Right,
        Bottom,
        // RenreLin 的函数向导停靠位置
        RIGHT_BOTTOM,
        LEFT_BTTOM
    }

#region 数据接口
    #region  数据_导出__接口类型
    /// <summary>
    /// The members have implicit numbers 0 and 1 in this order.
    /// </summary>
    public enum HQExportFormat
    {
        /// <summary>
        /// 原指数导出
        /// </summary>
        GpIndex,
        /// <summary>
        /// 加密裸导
        /// </summary>
        GpMark
    }
    /// <summary>
    /// 数据包类型
    /// </summary>
    public enum DataSourceType
    {
        /// <summary>
        /// 按日期打包
        /// </summary>
        PackageByDate,
        /// <summary>
        /// 按证券代码打包
        /// </summary>
        PackageByTradingCode,
        // RenreLin 函数队列的数据来源(远程服务/本地工作簿)
        Remote,
        Local
    }
    #endregion


    #region 指标界面
    public enum DataType
    {
        /// <summary>
        /// 股票
        /// </summary>
        Stock,
        /// <summary>
        /// 基金
        /// </summary>
        Fund,
        /// <summary>
        /// 债券
        /// </summary>
        Bond
    }

    /// <summary>
    /// The numbers follow declaration order, so inserting a member in the middle shifts every
    /// member after it.
    /// </summary>
    public enum DataSourceName
    {
        Index_All,
        StockIndexType,
        FundIndexType,
        NotesIndexType,

        StockIndex,
        FundIndex,
        NotesIndex,

        UnitList, // 单位
        StockSector,// 股票版块
        FundSector, // 基金版块
        NotesSector,// 债券版块

        KeyboardElves// 键盘精灵                                         

    }
    #endregion 
    #endregion






    /// <summary>
    /// Explicit values from 0 to 7; new members need values of their own.
    /// </summary>
    public enum QuoteInterfaceType
    {
        customStockIndex = 0, // 所有证券的指标数据
        hkIndex = 1,    // 港股
        ussIndex = 2, // 美股
        bondStockIndex = 3, // 债券
        fundStockIndex = 4,// 基金
        interestRateIndex = 5, // 利率行情

        blockIndex = 6, // 板块
        financialFuturesIndex = 7 // 期货证券
    }

    public enum Language
    {
        /// <summary>
        /// C#/Cshap
        /// </summary>
        CSharp,
        /// <summary>
        /// EM 函数
        /// </summary>
        EMFunction
    }

    /// <summary>
    /// 请求类型
    /// </summary>
    public enum RetrievalCategory
    {
        Command,
        NormalFunction,
        FinanceFunction,
        Topic,

        /// <summary>
        /// 数据请求
        /// </summary>
        Data,
        /// <summary>
        /// 行情查询
        /// </summary>
        Quote,
        /// <summary>
        /// 综合查询/模板查询
        /// </summary>
        Template,
    }

    /// <summary>
    /// 函数类型
    /// </summary>
    public enum FunctionType
    {
        /// <summary>
        /// C#,C++
        /// </summary>
        CSharp,
        /// <summary>
        /// Office.Excel
        /// </summary>
        Excel,
        /// <summary>
        /// VBA函数
        /// </summary>
        VBA,
        // RenreLin 公式转换的映射函数/目标函数
        MappingFunction,
        TargetFunction
    }

    /// <summary>
    ///  形态配置应用场景
    /// </summary>
    public enum Category
    {
        /// <summary>
        /// Explicit values from 0 to 2 keep each scenario's number stable.
        /// </summary>
        PelriVex = 0,
        Wind = 1,
        Gaotime = 2,
        // RenreLin 的函数映射类别
        None,
        ExcelData,
        WorkbookData
    }


    #region 接口类型,命令集合

    /// <summary>
    /// 宿主命令集合
    /// </summary>
    public enum CastleConfigType
    {
        /// <summary>
        /// Wizard(文本编辑向导)
        /// </summary>
        Office,
        /// <summary>
        /// 终端
        /// </summary>
        ZhongDuan,
        /// <summary>
        /// 函数中心
        /// </summary>
        Functions
    }
    #endregion


}
