namespace IxreBex.Utils
{
    /// <summary>
    /// 词性类别,供语法解析使用
    /// </summary>
    public enum MarkType
    {
        /// <summary>
        /// 操作符，包括运算符和关系符
        /// </summary>
        OPER,

        /// <summary>
        /// 数字
        /// </summary>
        NUM,

        /// <summary>
        /// 指标前面的括号（Left Round Parenthesis，简称LRP）
        /// </summary>
        LRP,
        /// <summary>
        /// 数字量,代数
        /// </summary>
        ALGEBRA,

        /// <summary>
        /// 布尔类
        /// </summary>
        BOOL,

        /// <summary>
        /// 字符串
        /// </summary>
        STRING
  
    

    }
}
