namespace LordeRex.ParameterForm
{
    partial class ParamsSettingFrm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.labelControl1 = new System.Windows.Forms.Label();
            this.lblCount = new System.Windows.Forms.Label();
            this.paramList = new DevExpress.XtraEditors.ListBoxControl();
            this.splitContainerControl1 = new System.Windows.Forms.Panel();
            this.pnlParam = new System.Windows.Forms.Panel();
            this.btnClose = new WellaNia.XtraEditors.EMSimpleButton();
            this.btnConfirm = new WellaNia.XtraEditors.EMSimpleButton();
            this.btnApply = new DevExpress.XtraEditors.SimpleButton();
            this.panelControl1 = new System.Windows.Forms.Panel();
            this.labelControl2 = new System.Windows.Forms.Label();
            this.panelControl2 = new System.Windows.Forms.Panel();
            this.pnlRadio = new System.Windows.Forms.Panel();
            this.rdMultiModify = new System.Windows.Forms.RadioButton();
            this.rdSingleModify = new System.Windows.Forms.RadioButton();
            this.labelControl3 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.paramList)).BeginInit();
            this.splitContainerControl1.SuspendLayout();
            this.panelControl1.SuspendLayout();
            this.panelControl2.SuspendLayout();
            this.pnlRadio.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(6, 4);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(60, 15);
            this.labelControl1.TabIndex = 2;
            this.labelControl1.Text = "指标信息";
            // 
            // lblCount
            // 
            this.lblCount.Location = new System.Drawing.Point(67, 4);
            this.lblCount.Name = "lblCount";
            this.lblCount.Size = new System.Drawing.Size(106, 15);
            this.lblCount.TabIndex = 3;
            this.lblCount.Text = "[共计 3 个指标]";
            // 
            // paramList
            // 
            this.paramList.Dock = System.Windows.Forms.DockStyle.Left;
            this.paramList.HorizontalScrollbar = true;
            this.paramList.Location = new System.Drawing.Point(0, 0);
            this.paramList.Name = "paramList";
            this.paramList.Size = new System.Drawing.Size(208, 355);
            this.paramList.TabIndex = 0;
            // 
            // splitContainerControl1
            // 
            this.splitContainerControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainerControl1.Controls.Add(this.pnlParam);
            this.splitContainerControl1.Controls.Add(this.paramList);
            this.splitContainerControl1.Location = new System.Drawing.Point(3, 28);
            this.splitContainerControl1.Name = "splitContainerControl1";
            this.splitContainerControl1.Size = new System.Drawing.Size(532, 355);
            this.splitContainerControl1.TabIndex = 11;
            this.splitContainerControl1.Text = "splitContainerControl1";
            // 
            // pnlParam
            // 
            this.pnlParam.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlParam.Location = new System.Drawing.Point(214, 0);
            this.pnlParam.Name = "pnlParam";
            this.pnlParam.Size = new System.Drawing.Size(318, 355);
            this.pnlParam.TabIndex = 3;
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.EMName = null;
            this.btnClose.Location = new System.Drawing.Point(450, 2);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(77, 24);
            this.btnClose.TabIndex = 15;
            this.btnClose.Text = "取消";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnConfirm
            // 
            this.btnConfirm.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnConfirm.EMName = null;
            this.btnConfirm.Location = new System.Drawing.Point(358, 2);
            this.btnConfirm.Name = "btnConfirm";
            this.btnConfirm.Size = new System.Drawing.Size(75, 24);
            this.btnConfirm.TabIndex = 14;
            this.btnConfirm.Text = "确定";
            this.btnConfirm.Click += new System.EventHandler(this.btnConfirm_Click);
            // 
            // btnApply
            // 
            this.btnApply.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnApply.Location = new System.Drawing.Point(265, 3);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new System.Drawing.Size(75, 23);
            this.btnApply.TabIndex = 16;
            this.btnApply.Text = "应用";
            this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
            // 
            // panelControl1
            // 
            this.panelControl1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelControl1.Controls.Add(this.labelControl2);
            this.panelControl1.Controls.Add(this.btnConfirm);
            this.panelControl1.Controls.Add(this.btnClose);
            this.panelControl1.Controls.Add(this.btnApply);
            this.panelControl1.Location = new System.Drawing.Point(3, 391);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(532, 30);
            this.panelControl1.TabIndex = 17;
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(9, 8);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(199, 18);
            this.labelControl2.TabIndex = 17;
            this.labelControl2.Text = "备注：自定义指标不支持批量修改!";
            // 
            // panelControl2
            // 
            this.panelControl2.Controls.Add(this.labelControl1);
            this.panelControl2.Controls.Add(this.lblCount);
            this.panelControl2.Location = new System.Drawing.Point(5, 2);
            this.panelControl2.Name = "panelControl2";
            this.panelControl2.Size = new System.Drawing.Size(206, 23);
            this.panelControl2.TabIndex = 1;
            // 
            // pnlRadio
            // 
            this.pnlRadio.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlRadio.Controls.Add(this.rdMultiModify);
            this.pnlRadio.Controls.Add(this.rdSingleModify);
            this.pnlRadio.Controls.Add(this.labelControl3);
            this.pnlRadio.Location = new System.Drawing.Point(217, 2);
            this.pnlRadio.Name = "pnlRadio";
            this.pnlRadio.Size = new System.Drawing.Size(318, 23);
            this.pnlRadio.TabIndex = 18;
            // 
            // rdMultiModify
            // 
            this.rdMultiModify.AutoSize = true;
            this.rdMultiModify.Location = new System.Drawing.Point(216, 5);
            this.rdMultiModify.Name = "rdMultiModify";
            this.rdMultiModify.Size = new System.Drawing.Size(71, 16);
            this.rdMultiModify.TabIndex = 2;
            this.rdMultiModify.TabStop = true;
            this.rdMultiModify.Text = "批量修改";
            this.rdMultiModify.UseVisualStyleBackColor = true;
            // 
            // rdSingleModify
            // 
            this.rdSingleModify.AutoSize = true;
            this.rdSingleModify.Checked = true;
            this.rdSingleModify.Location = new System.Drawing.Point(119, 5);
            this.rdSingleModify.Name = "rdSingleModify";
            this.rdSingleModify.Size = new System.Drawing.Size(71, 16);
            this.rdSingleModify.TabIndex = 1;
            this.rdSingleModify.TabStop = true;
            this.rdSingleModify.Text = "单个修改";
            this.rdSingleModify.UseVisualStyleBackColor = true;
            // 
            // labelControl3
            // 
            this.labelControl3.Location = new System.Drawing.Point(5, 5);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(121, 16);
            this.labelControl3.TabIndex = 0;
            this.labelControl3.Text = "指标参数修改方式：";
            // 
            // ParamsSettingFrm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(214, 214, 214);
            this.ClientSize = new System.Drawing.Size(542, 429);
            this.Controls.Add(this.pnlRadio);
            this.Controls.Add(this.panelControl2);
            this.Controls.Add(this.panelControl1);
            this.Controls.Add(this.splitContainerControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ParamsSettingFrm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "参数编辑";
            ((System.ComponentModel.ISupportInitialize)(this.paramList)).EndInit();
            this.splitContainerControl1.ResumeLayout(false);
            this.panelControl1.ResumeLayout(false);
            this.panelControl2.ResumeLayout(false);
            this.pnlRadio.ResumeLayout(false);
            this.pnlRadio.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label labelControl1;
        private System.Windows.Forms.Label lblCount;
        private DevExpress.XtraEditors.ListBoxControl paramList;
        private System.Windows.Forms.Panel splitContainerControl1;
        private WellaNia.XtraEditors.EMSimpleButton btnClose;
        private WellaNia.XtraEditors.EMSimpleButton btnConfirm;
        private DevExpress.XtraEditors.SimpleButton btnApply;
        private System.Windows.Forms.Panel panelControl1;
        private System.Windows.Forms.Label labelControl2;
        private System.Windows.Forms.Panel panelControl2;
        private System.Windows.Forms.Panel pnlRadio;
        private System.Windows.Forms.RadioButton rdMultiModify;
        private System.Windows.Forms.RadioButton rdSingleModify;
        private System.Windows.Forms.Label labelControl3;
        private System.Windows.Forms.Panel pnlParam;
    }
}
