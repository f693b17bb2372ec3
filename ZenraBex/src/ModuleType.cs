using System;


namespace ZenraBex
{
    /// <summary>
    /// 模块类型枚举 
    /// </summary>
    public enum ModuleType
    {
        /// <summary>
        /// 股票
        /// </summary>
        Stock = 1,

        /// <summary>
        /// 债券
        /// </summary>
        Bond = 2,

        /// <summary>
        /// 基金
        /// </summary>
        Fund = 4,

        /// <summary>
        /// 指数
        /// </summary>
        Index = 8,

        /// <summary>
        /// Values are distinct powers of two, so the next member should be 0x100 to keep them apart
        /// as bits.
        /// </summary>
        YC = 0x10,

        /// <summary>
        /// 估值
        /// </summary>
        Valuation = 0x20,

        /// <summary>
        /// 权证
        /// </summary>
        Warrant = 0x40,

        /// <summary>
        /// 期货
        /// </summary>
        Future = 0x80,
    }
}
