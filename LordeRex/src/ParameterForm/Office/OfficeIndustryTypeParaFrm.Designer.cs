namespace LordeRex.ParameterForm.Office
{
    partial class OfficeIndustryTypeParaFrm
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
            this.pnlRight = new System.Windows.Forms.Panel();
            this.emPanelControl2 = new System.Windows.Forms.Panel();
            this.emLabelControl1 = new WellaNia.XtraEditors.EMLabelControl();
            this.emPanelControl1 = new System.Windows.Forms.Panel();
            this.ddlIndustryType = new System.Windows.Forms.ComboBox();
            this.pnlRight.SuspendLayout();
            this.emPanelControl2.SuspendLayout();
            this.emPanelControl1.SuspendLayout();
            this.SuspendLayout(); 
            // 
            // pnlRight
            // 
            this.pnlRight.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlRight.Controls.Add(this.ddlIndustryType);
            this.pnlRight.Location = new System.Drawing.Point(81, 3);
            this.pnlRight.Name = "pnlRight";
            this.pnlRight.Padding = new System.Windows.Forms.Padding(6);
            this.pnlRight.Size = new System.Drawing.Size(184, 34);
            this.pnlRight.TabIndex = 1;
            // 
            // emPanelControl2
            // 
            this.emPanelControl2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)));
            this.emPanelControl2.Controls.Add(this.emLabelControl1);
            this.emPanelControl2.Location = new System.Drawing.Point(5, 3);
            this.emPanelControl2.Name = "emPanelControl2";
            this.emPanelControl2.Size = new System.Drawing.Size(70, 34);
            this.emPanelControl2.TabIndex = 0;
            // 
            // emLabelControl1
            // 
            this.emLabelControl1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)));
            this.emLabelControl1.EMName = null;
            this.emLabelControl1.Location = new System.Drawing.Point(6, 5);
            this.emLabelControl1.Name = "emLabelControl1";
            this.emLabelControl1.Size = new System.Drawing.Size(48, 14);
            this.emLabelControl1.TabIndex = 0;
            this.emLabelControl1.Text = "行业标准";
            // 
            // emPanelControl1
            // 
            this.emPanelControl1.Controls.Add(this.pnlRight);
            this.emPanelControl1.Controls.Add(this.emPanelControl2);
            this.emPanelControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.emPanelControl1.Location = new System.Drawing.Point(0, 0);
            this.emPanelControl1.Name = "emPanelControl1";
            this.emPanelControl1.Size = new System.Drawing.Size(270, 40);
            this.emPanelControl1.TabIndex = 3;
            // 
            // ddlIndustryType
            // 
            this.ddlIndustryType.FormattingEnabled = true;
            this.ddlIndustryType.Location = new System.Drawing.Point(9, 5);
            this.ddlIndustryType.Name = "ddlIndustryType";
            this.ddlIndustryType.Size = new System.Drawing.Size(146, 20);
            this.ddlIndustryType.TabIndex = 0;
            this.ddlIndustryType.SelectedIndexChanged += new System.EventHandler(this.ddlIndustryType_SelectedIndexChanged);
            // 
            // OfficeIndustryTypeParaFrm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.emPanelControl1);
            this.Name = "OfficeIndustryTypeParaFrm";
            this.Size = new System.Drawing.Size(270, 40);
            this.pnlRight.ResumeLayout(false);
            this.emPanelControl2.ResumeLayout(false);
            this.emPanelControl2.PerformLayout();
            this.emPanelControl1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Panel pnlRight;
        private System.Windows.Forms.Panel emPanelControl2;
        private WellaNia.XtraEditors.EMLabelControl emLabelControl1;
        private System.Windows.Forms.Panel emPanelControl1;
        private System.Windows.Forms.ComboBox ddlIndustryType;
    }
}
