namespace LordeRex.ParameterForm
{
    partial class TextBoxParamFrm
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.emPanelControl1 = new System.Windows.Forms.Panel();
            this.lblText = new WellaNia.XtraEditors.EMLabelControl();
            this.pnlRight = new System.Windows.Forms.Panel();
            this.cbList = new LordeRex.ParameterForm.CustomTextBox();
            this.emPanelControl1.SuspendLayout();
            this.pnlRight.SuspendLayout();
            this.SuspendLayout();
            // 
            // emPanelControl1
            // 
            this.emPanelControl1.Controls.Add(this.lblText);
            this.emPanelControl1.Controls.Add(this.pnlRight);
            this.emPanelControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.emPanelControl1.Location = new System.Drawing.Point(0, 0);
            this.emPanelControl1.Name = "emPanelControl1";
            this.emPanelControl1.Size = new System.Drawing.Size(450, 40);
            this.emPanelControl1.TabIndex = 1;
            // 
            // lblText
            // 
            this.lblText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)));
            this.lblText.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.lblText.EMName = null;
            this.lblText.Location = new System.Drawing.Point(48, 12);
            this.lblText.Name = "lblText";
            this.lblText.Size = new System.Drawing.Size(24, 14);
            this.lblText.TabIndex = 0;
            this.lblText.Text = "单位";
            // 
            // pnlRight
            // 
            this.pnlRight.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlRight.Controls.Add(this.cbList);
            this.pnlRight.Location = new System.Drawing.Point(138, 3);
            this.pnlRight.Name = "pnlRight";
            this.pnlRight.Padding = new System.Windows.Forms.Padding(6);
            this.pnlRight.Size = new System.Drawing.Size(307, 32);
            this.pnlRight.TabIndex = 1;
            // 
            // cbList
            // 
            this.cbList.CanAlphabet = false;
            this.cbList.CanMinusSign = true;
            this.cbList.DigitAfterDecimalPoint = ((uint)(0u));
            this.cbList.Font = new System.Drawing.Font("SimSun", 9F);
            this.cbList.Location = new System.Drawing.Point(61, 6);
            this.cbList.Name = "cbList";
            this.cbList.Size = new System.Drawing.Size(164, 21);
            this.cbList.TabIndex = 0;
            this.cbList.WillBeNumberFormatted = false;
            this.cbList.TextChanged += new System.EventHandler(this.cbList_TextChanged);
            // 
            // TextBoxParamFrm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.emPanelControl1);
            this.DoubleBuffered = true;
            this.Name = "TextBoxParamFrm";
            this.Size = new System.Drawing.Size(450, 40);
            this.Load += new System.EventHandler(this.TextBoxItemParamFrm_Load);
            this.emPanelControl1.ResumeLayout(false);
            this.emPanelControl1.PerformLayout();
            this.pnlRight.ResumeLayout(false);
            this.pnlRight.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
       
        private System.Windows.Forms.Panel emPanelControl1;
        private System.Windows.Forms.Panel pnlRight;
        private WellaNia.XtraEditors.EMLabelControl lblText;
        private CustomTextBox cbList;
    }
}
