namespace IxreBex.Utils
{
    /// <summary>
    /// 设置不能被点击委托
    /// </summary>
    public delegate void SetDisableHandler();
}
