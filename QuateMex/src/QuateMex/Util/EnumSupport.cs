using System;

namespace QuateMex.Util
{
    /// <summary>
    /// 浏览器分类
    /// </summary>
    public enum BrowserType
    {
        /// <summary>
        /// 股票浏览器
        /// </summary>
        StockBrowser = 0,
        
        /// <summary>
        /// 基金浏览器
        /// </summary>
        FundBrowser = 1,
        
        /// <summary>
        /// 债券浏览器
        /// </summary>
        BondBrowser = 2,
        
        /// <summary>
        /// 期货浏览器
        /// </summary>
        FutureBrowser = 3,
        
        /// <summary>
        /// 板块浏览器
        /// </summary>
        BlockBrowser = 4,
        
        /// <summary>
        /// 指数浏览器
        /// </summary>
        IndexBrowser = 5
    
    }

    /// <summary>
    /// 指标分类枚举
    /// </summary>
    public enum EnumIndicatorCategory
    {
        /// <summary>
        /// 所有指标
        /// </summary>
        All = 0,
        /// <summary>
        /// 股票
        /// </summary>
        STOCK = 1,
        /// <summary>
        /// 基金
        /// </summary>
        FUND = 2,
        /// <summary>
        /// 债券
        /// </summary>
        BOND = 3,
        /// <summary>
        /// 期货
        /// </summary>
        FUTURE = 4,
        /// <summary>
        ///  板块
        /// </summary>
        BLOCK = 5,
        /// <summary>
        ///  指数
        /// </summary>
        Index = 6,
        /// <summary>
        /// 无（不属于任何指标系统）
        /// </summary>
        None = 7,
    }

    /// <summary>
    /// 数据类型枚举
    /// </summary>
     public enum  EnumDataType
    {
        /// <summary>
        /// 数字
        /// </summary>
        NUMBER=0,
         /// <summary>
        /// 字符串
         /// </summary>
        STRING=1,
         /// <summary>
        /// 日期时间
         /// </summary>
        DATE=2,
         /// <summary>
        /// 整型
         /// </summary>
        INTEGER=3,
         /// <summary>
        /// 布尔值
         /// </summary>
        BOOLEAN=4
    }
}
