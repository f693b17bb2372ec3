namespace QuateMex.CustomMath
{
    /// <summary>
    /// 函数类型
    /// </summary>
    public enum FunctionType
    {
        /// <summary>
        /// 未知
        /// </summary>
        UnKnow = 0,

        /// <summary>
        /// 比较运算符
        /// </summary>
        Comparing = 1,

        /// <summary>
        /// 算术运算符
        /// </summary>
        Arithmetic = 2,

        /// <summary>
        /// 显示布尔数
        /// </summary>
        ExBoolean = 3,

        /// <summary>
        /// 显示浮点数
        /// </summary>
        ExDouble = 4,

        /// <summary>
        /// 显示字符串
        /// </summary>
        ExString = 5,

        /// <summary>
        /// 显示日期数
        /// </summary>
        ExDateTime = 6,

        /// <summary>
        /// 显示对象
        /// </summary>
        ExObject = 7
    }
}
