namespace LordeRex
{
    /// <summary>
    /// 参数检查时使用的参数名
    /// </summary>
    public enum ParameterName
    {
        证券代码
    }
}
