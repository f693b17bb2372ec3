namespace IxreBex.SecuFilter
{
    /// <summary>
    /// 调整列宽至合适 委托
    /// </summary>
    internal delegate void SetBestWidthHandler();
}
