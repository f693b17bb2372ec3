using System.Windows.Forms;
using SolveZa.Base;
using LorreNor;


namespace SolveZa.CommonControls
{
    /// <summary>
    /// 单击事件处理委托，此委托只供开发人员使用。
    /// </summary>
    /// <param name="sender">事件源</param>
    /// <param name="e">单击事件参数</param>
    public delegate void HideButtonClickHandler(object sender, MouseEventArgs e);
}
