namespace LanraVel
{
    /// <summary>
    /// 通讯状态 (no caller names a member)
    /// </summary>
    public enum CommuationState
    {

    }
}
