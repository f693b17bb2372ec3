namespace LanraVel
{
    /// <summary>
    /// 用户数据操作类型 (no caller names a member)
    /// </summary>
    public enum OperationTypeEnum
    {

    }
}
