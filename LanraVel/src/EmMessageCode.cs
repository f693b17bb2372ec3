namespace LanraVel
{
    /// <summary>
    /// 服务器应答状态码 (compared with the socket reply's integer ResponseStatusCode).
    /// </summary>
    public static class EmMessageCode
    {
        /// <summary>
        /// 成功
        /// </summary>
        public const int OK = 0;
    }
}
