namespace ZalroVo.Uctrol.PopupWindow {
	partial class DataFormatWindow {
		private System.ComponentModel.IContainer components;
		private DevExpress.XtraEditors.SimpleButton btnConfirm;
		private DevExpress.XtraEditors.SimpleButton btnCancel;
		private DevExpress.XtraEditors.LabelControl labelControl1;
		private DevExpress.XtraEditors.ListBoxControl lstBoxDataFormatControl;
		private WellaNia.XtraEditors.EMSpinEdit pointSpinEdit;
		private WellaNia.XtraEditors.EMCheckEdit chkAllIndicatorEdit;
		private System.Windows.Forms.TextBox txtDemo;
		private System.Windows.Forms.Label lblDemo;
		private System.Windows.Forms.ComboBox ddlUnit;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.CheckBox chkUseThousandSeparator;
		private System.Windows.Forms.Label lblUnit;
		private System.Windows.Forms.Label lblLen;
		private System.Windows.Forms.Label lblDesc;

		protected override void Dispose(bool disposing) {
			if (btnConfirm != null) {
				btnConfirm.Dispose();
			}
			if (btnCancel != null) {
				btnCancel.Dispose();
			}
			if (labelControl1 != null) {
				labelControl1.Dispose();
			}
			if (lstBoxDataFormatControl != null) {
				lstBoxDataFormatControl.Dispose();
			}
			if (pointSpinEdit != null) {
				pointSpinEdit.Dispose();
			}
			if (chkAllIndicatorEdit != null) {
				chkAllIndicatorEdit.Dispose();
			}
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			this.btnConfirm = new DevExpress.XtraEditors.SimpleButton();
			this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
			this.pointSpinEdit = new WellaNia.XtraEditors.EMSpinEdit();
			this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
			this.lstBoxDataFormatControl = new DevExpress.XtraEditors.ListBoxControl();
			this.chkAllIndicatorEdit = new WellaNia.XtraEditors.EMCheckEdit();
			this.txtDemo = new System.Windows.Forms.TextBox();
			this.lblDemo = new System.Windows.Forms.Label();
			this.ddlUnit = new System.Windows.Forms.ComboBox();
			this.panel1 = new System.Windows.Forms.Panel();
			this.chkUseThousandSeparator = new System.Windows.Forms.CheckBox();
			this.lblUnit = new System.Windows.Forms.Label();
			this.lblLen = new System.Windows.Forms.Label();
			this.lblDesc = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.pointSpinEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lstBoxDataFormatControl)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkAllIndicatorEdit.Properties)).BeginInit();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// btnConfirm
			// 
			this.btnConfirm.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.btnConfirm.Location = new System.Drawing.Point(132, 265);
			this.btnConfirm.Margin = new System.Windows.Forms.Padding(87, 3, 3, 3);
			this.btnConfirm.Name = "btnConfirm";
			this.btnConfirm.Size = new System.Drawing.Size(82, 23);
			this.btnConfirm.TabIndex = 15;
			this.btnConfirm.Text = "确定";
			this.btnConfirm.Click += new System.EventHandler(this.btnConfirm_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.btnCancel.Location = new System.Drawing.Point(221, 265);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(82, 23);
			this.btnCancel.TabIndex = 16;
			this.btnCancel.Text = "取消";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// pointSpinEdit
			// 
			this.pointSpinEdit.EditValue = new decimal(new int[] {
			2,
			0,
			0,
			0});
			this.pointSpinEdit.EMName = null;
			this.pointSpinEdit.Location = new System.Drawing.Point(94, 52);
			this.pointSpinEdit.Name = "pointSpinEdit";
			this.pointSpinEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton()});
			this.pointSpinEdit.Properties.Mask.EditMask = "n0";
			this.pointSpinEdit.Properties.MaxValue = new decimal(new int[] {
			9,
			0,
			0,
			0});
			this.pointSpinEdit.Size = new System.Drawing.Size(76, 21);
			this.pointSpinEdit.TabIndex = 1;
			this.pointSpinEdit.EditValueChanged += new System.EventHandler(this.pointSpinEdit_EditValueChanged);
			// 
			// labelControl1
			// 
			this.labelControl1.Location = new System.Drawing.Point(14, 14);
			this.labelControl1.Name = "labelControl1";
			this.labelControl1.Size = new System.Drawing.Size(24, 14);
			this.labelControl1.TabIndex = 0;
			this.labelControl1.Text = "格式";
			// 
			// lstBoxDataFormatControl
			// 
			this.lstBoxDataFormatControl.Location = new System.Drawing.Point(14, 37);
			this.lstBoxDataFormatControl.Name = "lstBoxDataFormatControl";
			this.lstBoxDataFormatControl.Size = new System.Drawing.Size(147, 178);
			this.lstBoxDataFormatControl.TabIndex = 19;
			this.lstBoxDataFormatControl.SelectedIndexChanged += new System.EventHandler(this.lstBoxDataFormatControl_SelectedIndexChanged);
			// 
			// chkAllIndicatorEdit
			// 
			this.chkAllIndicatorEdit.EMName = null;
			this.chkAllIndicatorEdit.Location = new System.Drawing.Point(12, 222);
			this.chkAllIndicatorEdit.Name = "chkAllIndicatorEdit";
			this.chkAllIndicatorEdit.Properties.Caption = "应用于所有指标";
			this.chkAllIndicatorEdit.Size = new System.Drawing.Size(129, 19);
			this.chkAllIndicatorEdit.TabIndex = 20;
			this.chkAllIndicatorEdit.CheckedChanged += new System.EventHandler(this.chkAllIndicatorEdit_CheckedChanged);
			// 
			// txtDemo
			// 
			this.txtDemo.Location = new System.Drawing.Point(64, 188);
			this.txtDemo.Name = "txtDemo";
			this.txtDemo.Size = new System.Drawing.Size(106, 22);
			this.txtDemo.TabIndex = 8;
			// 
			// lblDemo
			// 
			this.lblDemo.AutoSize = true;
			this.lblDemo.Location = new System.Drawing.Point(9, 196);
			this.lblDemo.Name = "lblDemo";
			this.lblDemo.Size = new System.Drawing.Size(43, 14);
			this.lblDemo.TabIndex = 7;
			this.lblDemo.Text = "示例：";
			// 
			// ddlUnit
			// 
			this.ddlUnit.FormattingEnabled = true;
			this.ddlUnit.Location = new System.Drawing.Point(93, 142);
			this.ddlUnit.Name = "ddlUnit";
			this.ddlUnit.Size = new System.Drawing.Size(77, 22);
			this.ddlUnit.TabIndex = 6;
			this.ddlUnit.Visible = false;
			this.ddlUnit.SelectedIndexChanged += new System.EventHandler(this.ddlUnit_SelectedIndexChanged);
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.txtDemo);
			this.panel1.Controls.Add(this.pointSpinEdit);
			this.panel1.Controls.Add(this.lblDemo);
			this.panel1.Controls.Add(this.ddlUnit);
			this.panel1.Controls.Add(this.chkUseThousandSeparator);
			this.panel1.Controls.Add(this.lblUnit);
			this.panel1.Controls.Add(this.lblLen);
			this.panel1.Controls.Add(this.lblDesc);
			this.panel1.Location = new System.Drawing.Point(167, 12);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(264, 226);
			this.panel1.TabIndex = 21;
			// 
			// chkUseThousandSeparator
			// 
			this.chkUseThousandSeparator.AutoSize = true;
			this.chkUseThousandSeparator.Location = new System.Drawing.Point(12, 98);
			this.chkUseThousandSeparator.Name = "chkUseThousandSeparator";
			this.chkUseThousandSeparator.Size = new System.Drawing.Size(110, 18);
			this.chkUseThousandSeparator.TabIndex = 5;
			this.chkUseThousandSeparator.Text = "使用千位分隔符";
			this.chkUseThousandSeparator.UseVisualStyleBackColor = true;
			this.chkUseThousandSeparator.CheckedChanged += new System.EventHandler(this.chkUseThousandSeparator_CheckedChanged);
			// 
			// lblUnit
			// 
			this.lblUnit.AutoSize = true;
			this.lblUnit.Location = new System.Drawing.Point(7, 145);
			this.lblUnit.Name = "lblUnit";
			this.lblUnit.Size = new System.Drawing.Size(43, 14);
			this.lblUnit.TabIndex = 4;
			this.lblUnit.Text = "单位：";
			this.lblUnit.Visible = false;
			// 
			// lblLen
			// 
			this.lblLen.AutoSize = true;
			this.lblLen.Location = new System.Drawing.Point(9, 55);
			this.lblLen.Name = "lblLen";
			this.lblLen.Size = new System.Drawing.Size(67, 14);
			this.lblLen.TabIndex = 3;
			this.lblLen.Text = "小数位数：";
			// 
			// lblDesc
			// 
			this.lblDesc.AutoSize = true;
			this.lblDesc.Location = new System.Drawing.Point(7, 12);
			this.lblDesc.Name = "lblDesc";
			this.lblDesc.Size = new System.Drawing.Size(163, 14);
			this.lblDesc.TabIndex = 2;
			this.lblDesc.Text = "说明：将单元格内的数据用...";
			// 
			// DataFormatWindow
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(434, 304);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.chkAllIndicatorEdit);
			this.Controls.Add(this.lstBoxDataFormatControl);
			this.Controls.Add(this.btnConfirm);
			this.Controls.Add(this.labelControl1);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DataFormatWindow";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "数据格式";
			((System.ComponentModel.ISupportInitialize)(this.pointSpinEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lstBoxDataFormatControl)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkAllIndicatorEdit.Properties)).EndInit();
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
