namespace GaldaLix.ComponentUI.UserControls
{
    #region -- 证券种类 --

    /// <summary>
    /// 证券种类
    /// </summary>
    public enum SectorCategorys
    {
        /// <summary>
        /// 全部证券
        /// </summary>
        scAll = 0,

        /// <summary>
        /// 股票
        /// </summary>
        scStcok = 10,

        /// <summary>
        /// 基金
        /// </summary>
        scFund = 11,

        /// <summary>
        /// 指数
        /// </summary>
        scInx = 14,

        /// <summary>
        /// 债券
        /// </summary>
        scBnd = 16,

        /// <summary>
        /// 期货
        /// </summary>
        scFut = 17,

        /// <summary>
        /// 宏观经济
        /// </summary>
        scMacro = 49,

        /// <summary>
        /// 自定义 
        /// </summary>
        scDefined = 99
    }

    #endregion

    #region -- 证券助手载入选择条件  --

    /// <summary>
    /// 证券助手载入选择条件
    /// </summary>
    public enum SecuAsstLoadType
    {
        /// <summary>
        /// 全部证券
        /// </summary>
        全部证券 = 0,

        /// <summary>
        /// 沪深三板
        /// </summary>
        沪深三板 = 1,

        /// <summary>
        /// 沪深股票
        /// </summary>
        沪深股票 = 2,

        /// <summary>
        /// 基金
        /// </summary>
        基金 = 3,

        /// <summary>
        /// 债券
        /// </summary>
        债券 = 4,

        /// <summary>
        /// 指数
        /// </summary>
        指数 = 5,

        /// <summary>
        /// 股票基金
        /// </summary>
        股票基金 = 6,

        /// <summary>
        /// 沪深股票债券
        /// </summary>
        沪深股票债券 = 7,

        /// <summary>
        /// 股票基金指数
        /// </summary>
        股票基金指数 = 8
    }

    #endregion -- 证券助手载入选择条件
}
