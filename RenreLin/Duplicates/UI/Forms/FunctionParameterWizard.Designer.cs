namespace RenreLin.UI.Forms
{
    partial class FunctionParameterWizard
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

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.labFunctionInstructions = new System.Windows.Forms.Label();
            this.labEqualSign00 = new System.Windows.Forms.Label();
            this.btnConfirm = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.hyperLinkEdit1 = new DevExpress.XtraEditors.HyperLinkEdit();
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.panelControl1 = new System.Windows.Forms.Panel();
            this.labEqualSign0 = new System.Windows.Forms.Label();
            this.labParaValue0 = new System.Windows.Forms.Label();
            this.labParaValue00 = new System.Windows.Forms.Label();
            this.labParaRemark = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.hyperLinkEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // labFunctionInstructions
            // 
            this.labFunctionInstructions.AutoEllipsis = true;
            this.labFunctionInstructions.Location = new System.Drawing.Point(14, 238);
            this.labFunctionInstructions.Name = "labFunctionInstructions";
            this.labFunctionInstructions.Size = new System.Drawing.Size(540, 62);
            this.labFunctionInstructions.TabIndex = 95;
            this.labFunctionInstructions.Text = "计算单元格区域中所有数值的和\r\nNumber：number1,number2,... 1到255个待求和的数值。单元格中的逻辑值和文本将被忽略。但作为参数键入时，逻辑值和文本有效。";
            this.labFunctionInstructions.Visible = false;
            // 
            // labEqualSign00
            // 
            this.labEqualSign00.Location = new System.Drawing.Point(14, 300);
            this.labEqualSign00.Name = "labEqualSign00";
            this.labEqualSign00.Size = new System.Drawing.Size(61, 14);
            this.labEqualSign00.TabIndex = 94;
            this.labEqualSign00.Text = "计算结果 =";
            this.labEqualSign00.Visible = false;
            // 
            // btnConfirm
            // 
            this.btnConfirm.BackColor = System.Drawing.SystemColors.Control;
            this.btnConfirm.Location = new System.Drawing.Point(404, 319);
            this.btnConfirm.Name = "btnConfirm";
            this.btnConfirm.Size = new System.Drawing.Size(75, 23);
            this.btnConfirm.TabIndex = 92;
            this.btnConfirm.Text = "确定";
            this.btnConfirm.UseVisualStyleBackColor = false;
            this.btnConfirm.Click += new System.EventHandler(this.btnConfirm_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = System.Drawing.SystemColors.Control;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(485, 319);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 91;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // hyperLinkEdit1
            // 
            this.hyperLinkEdit1.EditValue = "有关该函数的帮助(H)";
            this.hyperLinkEdit1.Location = new System.Drawing.Point(12, 321);
            this.hyperLinkEdit1.Name = "hyperLinkEdit1";
            this.hyperLinkEdit1.Size = new System.Drawing.Size(143, 21);
            this.hyperLinkEdit1.TabIndex = 93;
            this.hyperLinkEdit1.Visible = false;
            // 
            // groupControl1
            // 
            this.groupControl1.Controls.Add(this.panelControl1);
            this.groupControl1.Location = new System.Drawing.Point(12, 12);
            this.groupControl1.Name = "groupControl1";
            this.groupControl1.Size = new System.Drawing.Size(547, 159);
            this.groupControl1.TabIndex = 7;
            this.groupControl1.Text = "SUM";
            // 
            // panelControl1
            // 
            this.panelControl1.AutoScroll = true;
            this.panelControl1.Location = new System.Drawing.Point(5, 26);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(537, 128);
            this.panelControl1.TabIndex = 99;
            // 
            // labEqualSign0
            // 
            this.labEqualSign0.Location = new System.Drawing.Point(321, 177);
            this.labEqualSign0.Name = "labEqualSign0";
            this.labEqualSign0.Size = new System.Drawing.Size(9, 14);
            this.labEqualSign0.TabIndex = 97;
            this.labEqualSign0.Text = "=";
            this.labEqualSign0.Visible = false;
            // 
            // labParaValue0
            // 
            this.labParaValue0.Location = new System.Drawing.Point(336, 177);
            this.labParaValue0.Name = "labParaValue0";
            this.labParaValue0.Size = new System.Drawing.Size(63, 14);
            this.labParaValue0.TabIndex = 96;
            this.labParaValue0.Text = " ";
            // 
            // labParaValue00
            // 
            this.labParaValue00.Location = new System.Drawing.Point(80, 300);
            this.labParaValue00.Name = "labParaValue00";
            this.labParaValue00.Size = new System.Drawing.Size(3, 14);
            this.labParaValue00.TabIndex = 93;
            this.labParaValue00.Text = " ";
            // 
            // labParaRemark
            // 
            this.labParaRemark.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(236)))), ((int)(((byte)(239)))));
            this.labParaRemark.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.labParaRemark.Location = new System.Drawing.Point(16, 194);
            this.labParaRemark.Multiline = true;
            this.labParaRemark.Name = "labParaRemark";
            this.labParaRemark.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.labParaRemark.Size = new System.Drawing.Size(542, 106);
            this.labParaRemark.TabIndex = 99;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(16, 176);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(59, 14);
            this.label1.TabIndex = 100;
            this.label1.Text = "参数描述:";
            // 
            // FunctionParameterWizard
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(570, 351);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.labParaRemark);
            this.Controls.Add(this.labParaValue00);
            this.Controls.Add(this.labParaValue0);
            this.Controls.Add(this.labEqualSign0);
            this.Controls.Add(this.groupControl1);
            this.Controls.Add(this.hyperLinkEdit1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnConfirm);
            this.Controls.Add(this.labEqualSign00);
            this.Controls.Add(this.labFunctionInstructions);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FunctionParameterWizard";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "函数参数";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FunctionParameterWizard_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.hyperLinkEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label labFunctionInstructions;
        private System.Windows.Forms.Label labEqualSign00;
        private System.Windows.Forms.Button btnConfirm;
        private System.Windows.Forms.Button btnCancel;
        private DevExpress.XtraEditors.HyperLinkEdit hyperLinkEdit1;
        private DevExpress.XtraEditors.GroupControl groupControl1;
        private System.Windows.Forms.Label labEqualSign0;
        private System.Windows.Forms.Label labParaValue0;
        private System.Windows.Forms.Label labParaValue00;
        private System.Windows.Forms.Panel panelControl1;
        private System.Windows.Forms.TextBox labParaRemark;
        private System.Windows.Forms.Label label1;
    }
}
