using System.Windows.Forms;

namespace AlnoRa
{
    /// <summary>
    /// 行情页在主窗口上方打开的浮动窗口的外壳(主窗口拥有)；Esc 先关闭可见的这类窗口。
    /// </summary>
    public class OwFormShell : Form
    {
    }
}
