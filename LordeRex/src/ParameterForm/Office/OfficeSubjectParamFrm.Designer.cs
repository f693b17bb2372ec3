namespace LordeRex.ParameterForm.Office
{
    partial class OfficeSubjectParamFrm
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
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlRight = new System.Windows.Forms.Panel();
            this.cbList = new WellaNia.XtraEditors.EMComboBoxEdit();
            this.lblText = new WellaNia.XtraEditors.MitaNor();
            this.velsaTo1 = new System.Windows.Forms.Panel();
            this.velsaTo2 = new System.Windows.Forms.Panel();
            this.pnlRight.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbList.Properties)).BeginInit();
            this.velsaTo1.SuspendLayout();
            this.velsaTo2.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlRight
            // 
            this.pnlRight.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlRight.Controls.Add(this.cbList);
            this.pnlRight.Location = new System.Drawing.Point(81, 3);
            this.pnlRight.Name = "pnlRight";
            this.pnlRight.Padding = new System.Windows.Forms.Padding(6);
            this.pnlRight.Size = new System.Drawing.Size(184, 34);
            this.pnlRight.TabIndex = 1;
            // 
            // cbList
            // 
            this.cbList.EMName = null;
            this.cbList.Location = new System.Drawing.Point(10, 5);
            this.cbList.Name = "cbList";
            this.cbList.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbList.Size = new System.Drawing.Size(147, 21);
            this.cbList.TabIndex = 13;
            this.cbList.SelectedIndexChanged += new System.EventHandler(this.cbList_SelectedIndexChanged);
            // 
            // lblText
            // 
            this.lblText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)));
            this.lblText.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.lblText.EMName = null;
            this.lblText.Location = new System.Drawing.Point(6, 5);
            this.lblText.Name = "lblText";
            this.lblText.Size = new System.Drawing.Size(24, 14);
            this.lblText.TabIndex = 1;
            this.lblText.Text = "科目";
            // 
            // velsaTo1
            // 
            this.velsaTo1.Controls.Add(this.pnlRight);
            this.velsaTo1.Controls.Add(this.velsaTo2);
            this.velsaTo1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.velsaTo1.Location = new System.Drawing.Point(0, 0);
            this.velsaTo1.Name = "velsaTo1";
            this.velsaTo1.Size = new System.Drawing.Size(270, 40);
            this.velsaTo1.TabIndex = 4;
            // 
            // velsaTo2
            // 
            this.velsaTo2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)));
            this.velsaTo2.Controls.Add(this.lblText);
            this.velsaTo2.Location = new System.Drawing.Point(5, 3);
            this.velsaTo2.Name = "velsaTo2";
            this.velsaTo2.Size = new System.Drawing.Size(70, 34);
            this.velsaTo2.TabIndex = 0;
            // 
            // OfficeSubjectParamFrm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.velsaTo1);
            this.Name = "OfficeSubjectParamFrm";
            this.Size = new System.Drawing.Size(270, 40);
            this.pnlRight.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cbList.Properties)).EndInit();
            this.velsaTo1.ResumeLayout(false);
            this.velsaTo2.ResumeLayout(false);
            this.velsaTo2.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel pnlRight;
        private WellaNia.XtraEditors.EMComboBoxEdit cbList;
        private WellaNia.XtraEditors.MitaNor lblText;
        private System.Windows.Forms.Panel velsaTo1;
        private System.Windows.Forms.Panel velsaTo2;

    }
}
