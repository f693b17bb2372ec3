/*
 * Arranges a filter's child item controls, setting each item's text from its filter mode's text
 * and docking it to the top.
 */
using TalreRo.SpecialEntity;
using System.Windows.Forms;
using TalreRo.BaseControls.Items;
using TalreRo.CustomControls;
using System.Drawing;

namespace TalreRo.BaseControls
{
    /// <summary>
    /// 单一过滤器控件
    /// </summary>
    public class FilterUserControl : SCCompanyLnszie
    {
        protected override void InitLayoutSubControl()
        {
            int addHeight = 0;
            SCItemControl scc;
            foreach (Control control in this.Controls)
            {
                // Every child control must be an SCItemControl, or this cast throws
                // InvalidCastException.
                scc = (SCItemControl)control;
                scc.TextInfo = scc.FilterModeItem.Text;
                scc.Location = new Point(0, addHeight);
                addHeight += scc.Width;
                scc.Dock = DockStyle.Top;
            }
        }
    }
}
