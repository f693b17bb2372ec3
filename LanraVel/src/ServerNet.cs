namespace LanraVel
{
    /// <summary>
    /// 服务器网络 (no caller names a member)
    /// </summary>
    public enum ServerNet
    {

    }
}
