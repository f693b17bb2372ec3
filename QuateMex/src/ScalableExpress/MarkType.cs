namespace ScalableExpress
{
    /// <summary>
    /// 公式元素类型
    /// </summary>
    public enum MarkType
    {
        /// <summary>
        /// 运算符类型
        /// </summary>
        OPER,

        /// <summary>
        /// 公式类型
        /// </summary>
        FUNC,

        /// <summary>
        /// 数字类型
        /// </summary>
        NUM,

        /// <summary>
        /// 字段类型
        /// </summary>
        LRP,

        /// <summary>
        /// 公式类型
        /// </summary>
        ALGEBRA,

        /// <summary>
        /// 布尔类型
        /// </summary>
        BOOL,

        /// <summary>
        /// 字符串类型
        /// </summary>
        STRING,

        /// <summary>
        /// 日期类型
        /// </summary>
        DATETIME,

        /// <summary>
        /// 逗号
        /// </summary>
        COMMA,
    }
}
