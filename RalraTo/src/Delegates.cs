namespace RalraTo
{
    /// <summary>
    /// 修复完毕代理
    /// </summary>
    public delegate void RepairCompletedEventHandle();
}
