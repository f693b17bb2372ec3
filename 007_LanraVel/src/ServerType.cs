namespace LanraVel
{
    /// <summary>
    /// 服务器类型 (no caller names a member)
    /// </summary>
    public enum ServerType
    {

    }
}
