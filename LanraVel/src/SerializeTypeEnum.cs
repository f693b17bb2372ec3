namespace LanraVel
{
    /// <summary>
    /// 用户数据序列化方式 (no caller names a member)
    /// </summary>
    public enum SerializeTypeEnum
    {

    }
}
