namespace IxreBex.Form
{
    partial class AddCase
    {
        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.emLabelControl1 = new WellaNia.XtraEditors.EMLabelControl();
            this.emTextEdit1 = new WellaNia.XtraEditors.EMTextEdit();
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.btnOK = new WellaNia.XtraEditors.EMSimpleButton();
            this.btnCancel = new WellaNia.XtraEditors.EMSimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.emTextEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            this.SuspendLayout();
            // 
            // emLabelControl1
            // 
            this.emLabelControl1.EMName = null;
            this.emLabelControl1.Location = new System.Drawing.Point(31, 34);
            this.emLabelControl1.Name = "emLabelControl1";
            this.emLabelControl1.Size = new System.Drawing.Size(60, 14);
            this.emLabelControl1.TabIndex = 0;
            this.emLabelControl1.Text = "方案名称：";
            // 
            // emTextEdit1
            // 
            this.emTextEdit1.EMName = null;
            this.emTextEdit1.Location = new System.Drawing.Point(108, 31);
            this.emTextEdit1.Name = "emTextEdit1";
            this.emTextEdit1.Size = new System.Drawing.Size(282, 20);
            this.emTextEdit1.TabIndex = 1;
            // 
            // barManager1
            // 
            this.barManager1.Form = this;
            this.barManager1.MaxItemId = 0;
            // 
            // btnOK
            // 
            this.btnOK.EMName = null;
            this.btnOK.Location = new System.Drawing.Point(177, 69);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(87, 27);
            this.btnOK.TabIndex = 10;
            this.btnOK.Text = "确定";
            this.btnOK.Click += new System.EventHandler(this.BtnOkClick);
            // 
            // btnCancel
            // 
            this.btnCancel.EMName = null;
            this.btnCancel.Location = new System.Drawing.Point(303, 69);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(87, 27);
            this.btnCancel.TabIndex = 11;
            this.btnCancel.Text = "取消";
            this.btnCancel.Click += new System.EventHandler(this.BtnCancelClick);
            // 
            // AddCase
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ClientSize = new System.Drawing.Size(409, 115);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.emTextEdit1);
            this.Controls.Add(this.emLabelControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AddCase";
            this.Text = "另存为方案";
            this.Load += new System.EventHandler(this.AddCaseCategoryLoad);
            ((System.ComponentModel.ISupportInitialize)(this.emTextEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private WellaNia.XtraEditors.EMLabelControl emLabelControl1;
        private WellaNia.XtraEditors.EMTextEdit emTextEdit1;
        private DevExpress.XtraBars.BarManager barManager1;
        private WellaNia.XtraEditors.EMSimpleButton btnCancel;
        private WellaNia.XtraEditors.EMSimpleButton btnOK;
    }
}
