/*
 * Fills the control with a three-state tree whose checkboxes are hidden. Node clicks are wired to
 * a handler whose body is empty.
 */
using System.Windows.Forms;
using BrisaTia.Entity;
using BrisaTia.Utils;
namespace GaldaLix.ComponentUI.UserControls
{
    /// <summary>
    /// 单独统计的指标或单一数据库展示(可多选)
    /// </summary>
    public partial class SpecialStatisticsTreeList : UserControl
    {
        public SpecialStatisticsTreeList()
        {
            InitializeComponent();
        }

        private void threeStateOfficeTree1_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
        }
    }
}
