namespace GaldaLix.ComponentUI.Assist
{
    /// <summary>
    /// 自动隐藏窗口事件代理
    /// </summary>
    internal delegate void VisibleHandle(bool flag);
}
