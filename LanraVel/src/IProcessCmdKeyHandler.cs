using System.Windows.Forms;

namespace LanraVel
{
    /// <summary>
    /// 全局快捷键分派
    /// </summary>
    public interface IProcessCmdKeyHandler
    {
        bool ProcessCmdKey(ref Message msg, Keys keyData);
    }
}
