using System.Windows.Forms;
using LorreNor;


namespace SolveZa.CommonControls
{
    /// <summary>
    ///激活改变事件
    /// </summary>
    /// <param name="old">旧激活项</param>
    /// <param name="active">新激活项</param>
    public delegate void ActiveChanged(int old, int active);
}
