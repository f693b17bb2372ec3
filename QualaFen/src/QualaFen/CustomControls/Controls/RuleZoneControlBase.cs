using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using RenviLin;

namespace QualaFen.CustomControls.Controls
{
    /// <summary>
    /// 指数权重规则面板基类
    /// </summary>
    public class RuleZoneControlBase : UserControl
    {
        /// <summary>
        /// 权重规则改变（参数：所选规则的序号）
        /// </summary>
        public event EventHandler<int> WeightRuleChanged;

        /// <summary>
        /// 把面板上的规则写入指数
        /// </summary>
        public virtual void UpdateIndexInfo(CustomIndex index)
        {
        }

        protected void radioGroupWeight_SelectedIndexChanged(object sender, EventArgs e)
        {
            RadioGroup group = sender as RadioGroup;
            if (group != null && WeightRuleChanged != null)
                WeightRuleChanged(this, group.SelectedIndex);
        }
    }
}
