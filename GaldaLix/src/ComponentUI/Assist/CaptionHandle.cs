namespace GaldaLix.ComponentUI.Assist
{
    /// <summary>
    /// 标题名设置事件代理
    /// </summary>
    internal delegate void CaptionHandle(string caption);
}
