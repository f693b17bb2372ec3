/*
 * Provides a thin bar with two buttons. Each button only forwards its click to subscribers of one
 * of this control's events, so saving and closing are left to the host. The host subscribes to
 * OnSaveParameter and OnCloseParameter and can call SetOkButtonFocus to focus the confirm button.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WellaNia.XtraEditors;

namespace LordeRex.ParameterForm
{
    /// <summary>
    /// 确认窗口
    /// </summary>
    public class ConfirmFrm : BaseUserControl
    {
        /// <summary>
        /// 保存按钮
        /// </summary>
        public event EventHandler OnSaveParameter;

        /// <summary>
        /// 关闭事件
        /// </summary>
        public event EventHandler OnCloseParameter;

        private IContainer components;
        private Panel emPanelControl1;
        private EMSimpleButton btnClose;
        private EMSimpleButton btnConfirm;

        /// <summary>
        /// 构造函数
        /// </summary>
        public ConfirmFrm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 确定/保存
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnConfirm_Click(object sender, EventArgs e)
        {
            // With no subscriber the click is ignored; the button and its event args are passed on
            // as sender and args.
            if (this.OnSaveParameter != null)
            {
                this.OnSaveParameter(sender, e);
            }
        }

        /// <summary>
        /// 默认按钮选中
        /// </summary>
        public void SetOkButtonFocus()
        {
            // Focus has no effect until the control is visible and able to take focus.
            this.btnConfirm.Focus();
        }

        /// <summary>
        /// 取消
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnClose_Click(object sender, EventArgs e)
        {
            if (this.OnCloseParameter != null)
            {
                // The cancel button is the sender here.
                this.OnCloseParameter(sender, e);
            }
        }

        public override void InitEvents()
        {
            base.InitEvents();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Both buttons are anchored right, so on resize they keep their distance from the right
        /// edge; the confirm button's tab index 0 puts it first in tab order.
        /// </summary>
        private void InitializeComponent()
        {
            this.emPanelControl1 = new Panel();
            this.btnClose = new EMSimpleButton();
            this.btnConfirm = new EMSimpleButton();
            this.emPanelControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // emPanelControl1
            // 
            this.emPanelControl1.Controls.Add(this.btnClose);
            this.emPanelControl1.Controls.Add(this.btnConfirm);
            this.emPanelControl1.Dock = DockStyle.Fill;
            this.emPanelControl1.Location = new Point(0, 0);
            this.emPanelControl1.Name = "emPanelControl1";
            this.emPanelControl1.Size = new Size(450, 39);
            this.emPanelControl1.TabIndex = 0;
            // 
            // btnClose
            // 
            this.btnClose.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnClose.DialogResult = DialogResult.Cancel;
            this.btnClose.EMName = null;
            this.btnClose.Location = new Point(347, 3);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new Size(75, 31);
            this.btnClose.TabIndex = 1;
            this.btnClose.Text = "取消";
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            // 
            // btnConfirm
            // 
            this.btnConfirm.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnConfirm.EMName = null;
            this.btnConfirm.Location = new Point(240, 3);
            this.btnConfirm.Name = "btnConfirm";
            this.btnConfirm.Size = new Size(75, 31);
            this.btnConfirm.TabIndex = 0;
            this.btnConfirm.Text = "确定";
            this.btnConfirm.Click += new EventHandler(this.btnConfirm_Click);
            // 
            // ConfirmFrm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.emPanelControl1);
            this.DoubleBuffered = true;
            this.Name = "ConfirmFrm";
            this.Size = new Size(450, 39);
            this.emPanelControl1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
