namespace LanraVel
{
    /// <summary>
    /// 消息返回码 (the data server's reply status; DorsaTec compares SocketMessageStatus.ResponseStatusCode with OK).
    /// </summary>
    public static class EmMessageCode
    {
        public const int OK = 0;
    }
}
