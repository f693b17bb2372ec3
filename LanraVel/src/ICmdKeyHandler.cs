using System.Windows.Forms;

namespace LanraVel
{
    /// <summary>
    /// 快捷键处理者: returns true when it handled the key.
    /// </summary>
    public interface ICmdKeyHandler
    {
        bool Process(ref Message msg, Keys keyData);
    }
}
