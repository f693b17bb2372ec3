using System.Collections.Generic;

namespace LanraVel
{
    /// <summary>
    /// 快捷键处理者列表, asked in order by ProcessCmdKeyHandler.
    /// </summary>
    public class CmdKeyHandleFactory
    {
        private List<ICmdKeyHandler> _handlers = new List<ICmdKeyHandler>();

        public List<ICmdKeyHandler> Handlers
        {
            get { return _handlers; }
        }
    }
}
