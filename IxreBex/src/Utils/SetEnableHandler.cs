namespace IxreBex.Utils
{
    /// <summary>
    /// 使可点击委托
    /// </summary>
    public delegate void SetEnableHandler();
}
