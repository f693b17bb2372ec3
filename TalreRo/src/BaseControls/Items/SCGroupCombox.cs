/*
 * A labelled drop-down filter item: the label on the left shows TextInfo, and choosing an entry
 * pushes a value into FilterModeItem. InitCommon must be called to subscribe the selection
 * handler, and until then choices do not reach the filter. A selected ComboxItem with a MainType
 * has its value built by LayoutlHelper.GetFilterValue from its type fields; otherwise its raw
 * Value is used. When the label resizes, the combo box is undocked and placed by hand to its
 * right.
 */
using System;
using System.Drawing;
using WellaNia.XtraEditors;
using TalreRo.SpecialCommon;
using TalreRo.Controls.Items;
using TalreRo.SpecialEntity.Entity;

namespace TalreRo.BaseControls.Items
{
    /// <summary>
    /// 筛选分组组合控件
    /// </summary>
    public partial class SCGroupCombox : SCItemControl
    {
        #region Code
        //构造函数
        public SCGroupCombox()
        {
            InitializeComponent();
            // Disabling the text editor limits the user to picking listed entries, with no typed
            // values.
            this.cbInfo.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
        }

        //重写Dispose方法
        protected override void Dispose(bool disposing)
        {
            // Failures during disposal are logged rather than thrown.
            try
            {
                //释放控件
                if (this.lblText != null)
                {
                    this.lblText.Dispose();
                }
                if (this.cbInfo != null)
                {
                    // Items are cleared before the editor is disposed.
                    this.cbInfo.Properties.Items.Clear();
                    this.cbInfo.Dispose();
                }
                if (disposing && (this.components != null))
                {
                    this.components.Dispose();
                }

                base.Dispose(disposing);
            }
            catch (Exception ex)
            {
                CommonService.Log(ex);
            }
        }

        //设置属性
        public override string TextInfo
        {
            //获得文本
            get
            {
                return lblText.Text;
            }
            //设置文本
            set
            {
                // A null value is ignored and keeps the current text; other values are trimmed.
                if (value != null) this.lblText.Text = value.Trim();
            }
        }
        #endregion
        #region DevHelper

        //初始化自定义项
        public override void InitCommon()
        {
            //订阅事件
            this.cbInfo.SelectedValueChanged += new EventHandler(cbInfo_SelectedValueChanged);
        }

        //下拉值变化
        private void cbInfo_SelectedValueChanged(object sender, EventArgs e)
        {
            //重新设置高级筛选控件
            if (this.cbInfo.SelectedIndex > -1)
            {
                // A direct cast, so an item that is not a ComboxItem throws InvalidCastException.
                var obj = (ComboxItem)this.cbInfo.SelectedItem;
                if (obj != null && !string.IsNullOrEmpty(obj.MainType))
                {
                    FilterModeItem.Value = LayoutlHelper.GetFilterValue(obj.MainType, obj.SubType, obj.Type, obj.Value);
                    // Tag keeps the selected item in both branches, and the early return skips the
                    // raw-value path.
                    FilterModeItem.Tag = obj;
                    return;
                }
                FilterModeItem.Tag = obj;
                // Without a MainType the item's stored value is passed on unchanged.
                FilterModeItem.Value = obj.Value;
            }
        }

        //标签文字大小变化
        private void lblText_Resize(object sender, EventArgs e)
        {
            // With a label 82 wide on a 215 by 24 control, the combo box goes to (82, 2) with size
            // 133 by 22.
            Point lblLoction = new Point(this.lblText.Width, 2);
            Size cbSize = new Size(this.Width - lblLoction.X, this.Height - lblLoction.Y);

            // Dock has to be cleared first, because Fill would override the Location and Size set
            // next.
            this.cbInfo.Dock = System.Windows.Forms.DockStyle.None;
            this.cbInfo.Location = lblLoction;
            this.cbInfo.Size = cbSize;
        }
        #endregion
    }
}
