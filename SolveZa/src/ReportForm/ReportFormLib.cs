using System.Collections.Generic;
using System.Windows.Forms;
using LorreNor;
using SolveZa.SectorCtrl;

namespace SolveZa.ReportForm
{
    /// <summary>
    /// 代码选择变化事件
    /// </summary>
    /// <param name="codeSelect">选中的代码</param>
    public delegate void CodeSelectChangedHandler(int codeSelect);

    /// <summary>
    /// 可加载指标ID删除事件
    /// </summary>
    public delegate void MacroIndexDeleteHandler(string indexID);

    /// <summary>
    /// 行情报价列表复制板块成员事件(列表--->板块管理器)
    /// </summary>
    /// <param name="unicode">板块成员</param>
    public delegate void SectorElementCopyHandler(List<int> unicode);

    /// <summary>
    /// URL跳转委托
    /// </summary>
    /// <param name="code">行情代码</param>
    public delegate void UrlJumpHandler(int code);
}
