namespace LanraVel
{
    /// <summary>
    /// 用户数据类型 (no caller names a member)
    /// </summary>
    public enum DataTypeEnum
    {

    }
}
