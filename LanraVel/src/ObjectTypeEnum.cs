namespace LanraVel
{
    /// <summary>
    /// 用户数据对象类型
    /// </summary>
    public enum ObjectTypeEnum
    {
        UserBlock,
    }
}
