namespace ZenraBex
{
    /// <summary>
    /// 用于返回状态码
    /// </summary>
    public enum StatusCode
    {
        /// <summary>
        /// 成功
        /// </summary>
        Success = 0,
        /// <summary>
        /// 失败
        /// </summary>
        Error,

        /// <summary>
        /// 缓存出"错"
        /// </summary>
        CacheError,

        /// <summary>
        /// 程序出错，收到非法的命令
        /// </summary>
        ProgramError = 110,

        /// <summary>
        /// 命令错误或不正确
        /// </summary>
        CommandError = 119,
        /// <summary>
        /// 命令或函数参数不正确，也可以是DSBase传入的参数
        /// </summary>
        CommandParamError = 120,
    }
}
