namespace GalraNix.Globals
{
    /// <summary>
    /// 提供关闭等待界面的委托
    /// </summary>
    public delegate void DeleWaitDialog();
    /// <summary>
    /// 传递等待消息
    /// </summary>
    /// <param name="msg"></param>
    public delegate void WaitMessageHandler(string msg);
}
