namespace GaldaLix.OfficeComponent
{
    /// <summary>
    /// 组件类型业务逻辑
    /// </summary>
    internal class OfficeComponentTypeBLL
    {
    }
}
