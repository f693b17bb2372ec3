namespace IxreBex.Core
{
    /// <summary>
    ///  业务控件的常量类
    /// </summary>
    public class ConstValues
    {
        /// <summary>
        /// 业务模块
        /// </summary>
        public const string ModType = "modType";
        /// <summary>
        /// 股票
        /// </summary>
        public const string Stock = "stock";
        /// <summary>
        /// 债券
        /// </summary>
        public const string Bond = "bond";
        /// <summary>
        /// 基金
        /// </summary>
        public const string Fund = "fund";
        /// <summary>
        /// 执行条件选股文本
        /// </summary>
        public const string ExecuteFilter = "执行筛选";
        /// <summary>
        /// 停止条件选股文本
        /// </summary>
        public const string StopFilter = "停止筛选";

        /// <summary>
        /// 证券代码字段,兼容条件选股返回值
        /// </summary>
        public const string SECURITYCODE = "SECURITYCODE";

        /// <summary>
        /// 证券简称字段,兼容条件选股返回值
        /// </summary>
        public const string SECURITYSHORTNAME = "SECURITYSHORTNAME";
    }


}
