/*
 * User control whose constructor builds a scrolling column of five stacked chart controls.
 */
using System.Windows.Forms;

namespace TalreRo.CustomControls
{
    /// <summary>
    /// 基金图形展示面板
    /// </summary>
    public partial class SpecialFundChartPannel : System.Windows.Forms.UserControl
    {
        public SpecialFundChartPannel()
        {
            InitializeComponent();
        }
    }
}
