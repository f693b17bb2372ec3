namespace IxreBex.Utils
{
    /// <summary>
    /// 语法错误类型
    /// </summary>
    public enum GrammarType
    {
        /// <summary>
        /// 语法正确
        /// </summary>
        Succeed,
        /// <summary>
        /// 缺少条件筛选指标
        /// </summary>
        LackOfconditions,
        /// <summary>
        /// 语法错误
        /// </summary>
        SyntaxError,
        /// <summary>
        /// 错误
        /// </summary>
        Error
    }
}
