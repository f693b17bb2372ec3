/*
 * Carries a link URL and a CommuationState in two public fields and has no behavior.
 */
using System.Windows.Forms;

namespace LanraVel
{
    /// <summary>
    /// 数据工具控制器和客户端工具的全局服务器状态广播
    /// </summary>  
    public class ServerEventArgs
    {
        public string linkUrl;
        public CommuationState cs;
    }
}
