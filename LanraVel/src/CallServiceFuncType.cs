namespace LanraVel
{
    /// <summary>
    /// 指标服务调用类型 (no caller names a member)
    /// </summary>
    public enum CallServiceFuncType
    {

    }
}
