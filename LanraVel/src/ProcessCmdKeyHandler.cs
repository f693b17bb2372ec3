/*
 * Passes each command key to every handler in the factory, using | so none is skipped, and reports
 * it handled if any returned true; set the factory before keys arrive.
 */
using System.Windows.Forms;

namespace LanraVel
{
    public class ProcessCmdKeyHandler : IProcessCmdKeyHandler
    {
        private CmdKeyHandleFactory _cmdKeyHandleFactory;        
        public bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            bool returnFlag = false;
            foreach (ICmdKeyHandler ckh in _cmdKeyHandleFactory.Handlers)
            {
                returnFlag = returnFlag | ckh.Process(ref msg, keyData); 
            }
            return returnFlag;
        }
        public CmdKeyHandleFactory CmdKeyHandleFactory
        {
            set { _cmdKeyHandleFactory = value; }
        }
    }
}
