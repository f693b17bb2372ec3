namespace LanraVel
{
    /// <summary>
    /// 服务器访问方式(代理)
    /// </summary>
    public enum ServerVistorType
    {
        NoSetProxy,
        Http,
        Socket5,
    }
}
