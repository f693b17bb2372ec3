namespace ScalableExpress
{
    /// <summary>
    /// 参数类型
    /// </summary>
    public enum ParaType
    {
        /// <summary>
        /// 数字型
        /// </summary>
        NUM,

        /// <summary>
        /// 字符串型
        /// </summary>
        STRING,

        /// <summary>
        /// 时间型
        /// </summary>
        DATETIME,

        /// <summary>
        /// 布尔型
        /// </summary>
        BOOL,

        /// <summary>
        /// 空类型
        /// </summary>
        NULL,

        /// <summary>
        /// 错误类型
        /// </summary>
        ERROR,
    }
}
