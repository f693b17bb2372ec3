using System.Runtime.InteropServices;
using System.Windows.Forms;
using RenreLin.UI.UserControls;

namespace TalvaTix
{
    /// <summary>
    /// 专题统计任务窗格：Code 为专题类别（如 "102" 股票、"120:119" 宏观），InitTreeData 按类别建立专题统计控件
    /// </summary>
    [ComVisible(true), ProgId("RenreLin.UI.UserControls.SpecialStatisticWizard")]
    public class SpecialStatisticWizard : UserControl
    {
        public string Code { get; set; }

        public void InitTreeData()
        {
            Controls.Clear();
            Controls.Add(new SpecialControl(Code) { Dock = DockStyle.Fill });
        }
    }
}
