namespace ZalroVo.Uctrol.PopupWindow
{
    partial class MathFunctionWindow
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (radioGroupMath != null)
            {
                radioGroupMath.Dispose();
            }
            if (btnOption != null)
            {
                btnOption.Dispose();
            }
            if (btnCancel != null)
            {
                btnCancel.Dispose();
            }
            if (btnConfirm != null)
            {
                btnConfirm.Dispose();
            }
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MathFunctionWindow));
            this.radioGroupMath = new DevExpress.XtraEditors.RadioGroup();
            this.btnOption = new DevExpress.XtraEditors.SimpleButton();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.btnConfirm = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.radioGroupMath.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // radioGroupMath
            // 
            this.radioGroupMath.EditValue = ((short)(0));
            this.radioGroupMath.Location = new System.Drawing.Point(33, 37);
            this.radioGroupMath.Name = "radioGroupMath";
            this.radioGroupMath.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
            this.radioGroupMath.Properties.Columns = 3;
            this.radioGroupMath.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(((short)(0)), "自然对数"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(((short)(1)), "10为底的对数"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(((short)(2)), "平方根"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(((short)(3)), "指数"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(((short)(4)), "反对数"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(((short)(5)), "倒数")});
            this.radioGroupMath.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.radioGroupMath.Size = new System.Drawing.Size(351, 112);
            this.radioGroupMath.TabIndex = 0;
            this.radioGroupMath.SelectedIndexChanged += new System.EventHandler(this.radioGroupMath_SelectedIndexChanged);
            // 
            // btnOption
            // 
            this.btnOption.Location = new System.Drawing.Point(270, 188);
            this.btnOption.Name = "btnOption";
            this.btnOption.Size = new System.Drawing.Size(91, 20);
            this.btnOption.TabIndex = 10;
            this.btnOption.Text = "选项";
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(163, 188);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(91, 20);
            this.btnCancel.TabIndex = 9;
            this.btnCancel.Text = "取消";
            // 
            // btnConfirm
            // 
            this.btnConfirm.Location = new System.Drawing.Point(56, 188);
            this.btnConfirm.Name = "btnConfirm";
            this.btnConfirm.Size = new System.Drawing.Size(91, 20);
            this.btnConfirm.TabIndex = 8;
            this.btnConfirm.Text = "确定";
            // 
            // MathFunctionWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(417, 236);
            this.Controls.Add(this.btnOption);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnConfirm);
            this.Controls.Add(this.radioGroupMath);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MathFunctionWindow";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Tag = "数学函数";
            this.Text = "数学函数";
            ((System.ComponentModel.ISupportInitialize)(this.radioGroupMath.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraEditors.RadioGroup radioGroupMath;
        private DevExpress.XtraEditors.SimpleButton btnOption;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private DevExpress.XtraEditors.SimpleButton btnConfirm;
    }
}
