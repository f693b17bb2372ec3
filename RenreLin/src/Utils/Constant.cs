using System;

namespace RenreLin.Utils
{
    /// <summary>
    /// Each member carries an explicit value, so code that stores or passes these as plain integers
    /// keeps its meaning only while the numbers stay fixed; reordering or inserting members without
    /// values would shift them.
    /// </summary>
    public enum GroupByStockOrIndex
    {
        /// <summary>
        /// Rows or columns are keyed by stock code; the caller decides what the other axis holds.
        /// </summary>
        GroupByStockCode = 0,
        /// <summary>
        /// Keyed by the indicator index instead, the transpose of grouping by stock code.
        /// </summary>
        GroupByIndex = 1
    }

    /// <summary>
    /// 字段索引
    /// </summary>
    /// <remarks>
    /// 该枚举的好处：精简定义了字段的内部索引。
    /// 该类的设计考虑：在比较时，便可通过以下引用直接检索出值；不比较时，不引用。
    /// <example>
    /// Double d= Convert.ToDouble(stockList[i,(int)FieldIndex.PE]);
    /// </example>
    /// 为了减少内存占用，目前只为“比较”需要的字段进行定义。
    /// </remarks>
    public enum FieldIndex
    {

        #region 基础数据
        /// <summary>
        /// 日期
        /// </summary>
        Date = 0,
        /// <summary>
        /// 时间
        /// </summary>
        Time = 1,
        /// <summary>
        /// 委差
        /// </summary>
        Weicha = 2,
        /// <summary>
        /// 成交量
        /// </summary>
        Volume = 3,
        /// <summary>
        /// 昨No成交量-手
        /// </summary>
        LastVolume = 4,
        /// <summary>
        /// 5均量-手
        /// </summary>
        Evg5Volume = 5,
        /// <summary>
        /// 外盘-手
        /// </summary>
        GreenVolume = 6,
        /// <summary>
        /// 内盘-手
        /// </summary>
        RedVolume = 7,
        /// <summary>
        /// 指数成交额
        /// </summary>
        IndexAmount = 8,
        /// <summary>
        /// 指数成交量-万手
        /// </summary>
        IndexVolume = 9,
        /// <summary>
        /// 上涨家数
        /// </summary>
        UpNum = 10,
        /// <summary>
        /// 持平家数
        /// </summary>
        EqualNum = 11,
        /// <summary>
        /// 下跌家数
        /// </summary>
        DownNum = 12,
        /// <summary>
        /// 买入合计量
        /// </summary>
        SumBuyVolume = 13,
        /// <summary>
        /// 卖出合计量
        /// </summary>
        SumSellVolume = 14,
        /// <summary>
        /// 昨持仓量
        /// </summary>
        PreOpenInterest = 15,
        /// <summary>
        /// 持仓量
        /// </summary>
        OpenInterest = 16,
        /// <summary>
        /// DDX跟踪天数
        /// </summary>
        DDXRedFollowDay = 17,
        /// <summary>
        /// DDX跟踪天数5
        /// </summary>
        DDXRedFollowDay5 = 18,
        /// <summary>
        /// DDX跟踪天数10
        /// </summary>
        DDXRedFollowDay10 = 19,


        /// <summary>
        /// 买1量
        /// </summary>
        BuyVolume1 = 20,
        /// <summary>
        /// 买2量
        /// </summary>
        BuyVolume2 = 21,
        /// <summary>
        /// 买3量
        /// </summary>
        BuyVolume3 = 22,
        /// <summary>
        /// 买4量
        /// </summary>
        BuyVolume4 = 23,
        /// <summary>
        /// 买5量
        /// </summary>
        BuyVolume5 = 24,
        /// <summary>
        /// 买6量
        /// </summary>
        BuyVolume6 = 25,
        /// <summary>
        /// 买7量
        /// </summary>
        BuyVolume7 = 26,
        /// <summary>
        /// 买8量
        /// </summary>
        BuyVolume8 = 27,
        /// <summary>
        /// 买9量
        /// </summary>
        BuyVolume9 = 28,
        /// <summary>
        /// 买10量
        /// </summary>
        BuyVolume10 = 29,

        /// <summary>
        /// 卖1量
        /// </summary>
        SellVolume1 = 30,
        /// <summary>
        /// 卖2量
        /// </summary>
        SellVolume2 = 31,
        /// <summary>
        /// 卖3量
        /// </summary>
        SellVolume3 = 32,
        /// <summary>
        /// 卖4量
        /// </summary>
        SellVolume4 = 33,
        /// <summary>
        /// 卖5量
        /// </summary>
        SellVolume5 = 34,
        /// <summary>
        /// 卖6量
        /// </summary>
        SellVolume6 = 35,
        /// <summary>
        /// 卖7量
        /// </summary>
        SellVolume7 = 36,
        /// <summary>
        /// 卖8量
        /// </summary>
        SellVolume8 = 37,
        /// <summary>
        /// 卖9量
        /// </summary>
        SellVolume9 = 38,
        /// <summary>
        /// 卖10量
        /// </summary>
        SellVolume10 = 39,

        #endregion

        #region 实时快照
        /// <summary>
        /// 现价
        /// </summary>
        Now = 300,
        /// <summary>
        /// 涨跌
        /// </summary>
        Difference = 301,
        /// <summary>
        /// 涨幅 = Convert.ToDouble(涨跌) / Convert.ToDouble(昨收) * 100
        /// </summary>
        DifferRange = 302,
        /// <summary>
        /// 3日涨幅 = Convert.ToDouble(现价) / Convert.ToDouble(3日前收盘) * 100
        /// </summary>
        DifferRange3D = 303,
        /// <summary>
        /// 6日涨幅 = Convert.ToDouble(现价) / Convert.ToDouble(6日前收盘) * 100
        /// </summary>
        DifferRange6D = 304,
        /// <summary>
        /// 均价
        /// </summary>
        AveragePrice = 305,
        /// <summary>
        /// 昨收
        /// </summary>
        PreClose = 306,
        /// <summary>
        /// 开盘
        /// </summary>
        Open = 307,
        /// <summary>
        /// 高
        /// </summary>
        High = 308,
        /// <summary>
        /// 低
        /// </summary>
        Low = 309,
        /// <summary>
        /// 量比
        /// </summary>
        VolumeRatio = 310,
        /// <summary>
        /// 涨速
        /// </summary>
        Delta = 311,
        /// <summary>
        /// 换手
        /// </summary>
        Turnover = 312,
        /// <summary>
        /// 换手3D
        /// </summary>
        Turnover3D = 313,
        /// <summary>
        /// 换手6D
        /// </summary>
        Turnover6D = 314,
        /// <summary>
        /// 市盈
        /// </summary>
        PE = 315,
        /// <summary>
        /// 流通股
        /// </summary>
        Ltg = 316,
        /// <summary>
        /// 昨结
        /// </summary>
        PreSettlementPrice = 317,
        /// <summary>
        /// 结算
        /// </summary>
        SettlementPrice = 318,
        #endregion

        /// <summary>
        /// 涨停线
        /// </summary>
        UpLimit = 319,

        /// <summary>
        /// 跌停线
        /// </summary>
        DownLimit = 320,

        /// <summary>
        /// 大单净额
        /// </summary>
        DDX = 321,

        /// <summary>
        /// 大单净量
        /// </summary>
        DDY = 322,

        /// <summary>
        /// 大单净额占比
        /// </summary>
        DDZ = 323,

        /// <summary>
        /// 大单净额5
        /// </summary>
        DDX5 = 324,

        /// <summary>
        /// 大单净量5
        /// </summary>
        DDY5 = 325,

        /// <summary>
        /// 大单净额10
        /// </summary>
        DDX10 = 326,

        /// <summary>
        /// 大单净量10
        /// </summary>
        DDY10 = 327,

        /// <summary>
        /// 买1价
        /// </summary>
        BuyPrice1 = 328,
        /// <summary>
        /// 买2价
        /// </summary>
        BuyPrice2 = 329,
        /// <summary>
        /// 买3价
        /// </summary>
        BuyPrice3 = 330,
        /// <summary>
        /// 买4价
        /// </summary>
        BuyPrice4 = 331,
        /// <summary>
        /// 买5价
        /// </summary>
        BuyPrice5 = 332,
        /// <summary>
        /// 买6价
        /// </summary>
        BuyPrice6 = 333,
        /// <summary>
        /// 买7价
        /// </summary>
        BuyPrice7 = 334,
        /// <summary>
        /// 买8价
        /// </summary>
        BuyPrice8 = 335,
        /// <summary>
        /// 买9价
        /// </summary>
        BuyPrice9 = 336,
        /// <summary>
        /// 买10价
        /// </summary>
        BuyPrice10 = 337,

        /// <summary>
        /// 卖1价
        /// </summary>
        SellPrice1 = 338,
        /// <summary>
        /// 卖2价
        /// </summary>
        SellPrice2 = 339,
        /// <summary>
        /// 卖3价
        /// </summary>
        SellPrice3 = 340,
        /// <summary>
        /// 卖4价
        /// </summary>
        SellPrice4 = 341,
        /// <summary>
        /// 卖5价
        /// </summary>
        SellPrice5 = 342,
        /// <summary>
        /// 卖6价
        /// </summary>
        SellPrice6 = 343,
        /// <summary>
        /// 卖7价
        /// </summary>
        SellPrice7 = 344,
        /// <summary>
        /// 卖8价
        /// </summary>
        SellPrice8 = 345,
        /// <summary>
        /// 卖9价
        /// </summary>
        SellPrice9 = 346,
        /// <summary>
        /// 卖10价
        /// </summary>
        SellPrice10 = 347,


        #region 计算字段
        /// <summary>
        /// 成交额
        /// </summary>
        Amount = 800,
        /// <summary>
        /// 委比
        /// </summary>
        Weibi = 801,

        #endregion

        #region 公共字段
        /// <summary>
        /// 代码
        /// </summary>
        Code = 1200,
        /// <summary>
        /// 名称
        /// </summary>
        Name = 1201,
        /// <summary>
        /// 证券代码
        /// </summary>
        SecuCode = 1202,
        /// <summary>
        /// 中文拼音
        /// </summary>
        ChiSpelling = 1203,

        #endregion

        #region 导出用Excel的扩展字段

        /// <summary>
        /// 序号
        /// </summary>
        SerialNumber = 9000,
        /// <summary>
        /// 预留
        /// </summary>
        Na = 9001,    //预留
        #endregion
    }


    /// <summary>
    /// 与DLL对应的复权算法类型
    /// </summary>
    public enum FuQuanMethod
    {
        /// <summary>
        /// 不复权
        /// </summary>
        BuFuQuan = 0,
        /// <summary>
        /// 前复权
        /// </summary>
        QianFuQuan = 1,
        /// <summary>
        /// 后复权
        /// </summary>
        HouFuQuan = 2
    }
    
    /// <summary>
    /// 读取数据完成后的事件
    /// </summary>
#if DUPLICATE_OF_010 // built from 010's Utils/AsynchronousWebRequest.cs
    public delegate void ReadDataComplectedEventHandler(string data);
#endif
    /// <summary>
    /// 股票显示的格式
    /// </summary>
    public enum StockDisplayFormat
    {
        /// <summary>
        /// 代码和名称
        /// </summary>
        CodeAndName = 0,
        /// <summary>
        /// 只是代码
        /// </summary>
        Code = 1
    }

}
