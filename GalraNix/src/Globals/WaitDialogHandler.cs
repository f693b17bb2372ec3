using GalraNix.Entity;

namespace GalraNix.Globals
{
    /// <summary>
    /// 等待窗体等待信息句柄
    /// </summary>
    /// <param name="msg"></param>
    public delegate void WaitMessageHandler(string msg);

    /// <summary>
    /// 窗体等待
    /// </summary>
    public delegate void DeleWaitDialog();
}
