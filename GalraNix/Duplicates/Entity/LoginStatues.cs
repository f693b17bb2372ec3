namespace GalraNix.Entity
{
    /// <summary>
    /// Backed by a byte, so values must fit in 0 to 255.
    /// </summary>
    public enum LoginStatues : byte
    {
        /// <summary>
        /// 未登录
        /// </summary>
        NotLogined,
        /// <summary>
        /// 登录中
        /// </summary>
        Logining,
        /// <summary>
        /// 已登录
        /// </summary>
        AlreadyLogined,
        /// <summary>
        /// 拒绝登陆
        /// </summary>
        RefusedLogin
    }
}
