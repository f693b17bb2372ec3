/*
 * Item control that shows its text through a check box filling the whole control, with TextInfo
 * reading and writing that box's text.
 */
using System;
using System.Windows.Forms;

namespace TalreRo.BaseControls.Items
{
    /// <summary>
    /// 复选框统计条目显示控件
    /// </summary>
    public partial class SCCheckbox : SCItemControl
    {
        public SCCheckbox()
        {
            // This creates cbInfo, so TextInfo fails with a null reference if it is used before
            // this runs.
            InitializeComponent();
        }

        /// <summary>
        /// 获取或设置与此控件关联的文本
        /// </summary> 
        public override string TextInfo
        {
            get
            {
                return this.cbInfo.Text;
            }
            set
            {
                // A null value leaves the old text in place; anything else is trimmed, so "  Yes "
                // is stored as "Yes".
                if (value != null)
                {
                    this.cbInfo.Text = value.Trim();
                }
            }
        } 
    }
}
