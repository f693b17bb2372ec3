namespace ZalroVo.Uctrol.PopupWindow
{
    partial class TimeSetWindow
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (!disposing)
            {
                base.Dispose(disposing);
                return;
            }
            if (panelControl1 != null)
            {
                panelControl1.Dispose();
            }
            if (btnCancel != null)
            {
                btnCancel.Dispose();
            }
            if (btnConfirm != null)
            {
                btnConfirm.Dispose();
            }
            if (tableLayoutPanel1 != null)
            {
                tableLayoutPanel1.Dispose();
            }
            if (chkSetDefault != null)
            {
                chkSetDefault.Dispose();
            }
            if (groupBox1 != null)
            {
                groupBox1.Dispose();
            }
            if (label1 != null)
            {
                label1.Dispose();
            }
            if (ddlTimeUnit != null)
            {
                ddlTimeUnit.Dispose();
            }
            if (spinTo != null)
            {
                spinTo.Dispose();
            }
            if (spinFrom != null)
            {
                spinFrom.Dispose();
            }
            if (spinBegin != null)
            {
                spinBegin.Dispose();
            }
            if (panel1 != null)
            {
                panel1.Dispose();
            }
            if (spinLast != null)
            {
                spinLast.Dispose();
            }
            if (rbtnTimeTypeBetween != null)
            {
                rbtnTimeTypeBetween.Dispose();
            }
            if (rbtnTimeTypeBegin != null)
            {
                rbtnTimeTypeBegin.Dispose();
            }
            if (rbtnTimeTypeLast != null)
            {
                rbtnTimeTypeLast.Dispose();
            }
            if (rbtnTimeTypeAll != null)
            {
                rbtnTimeTypeAll.Dispose();
            }
            if (_radioArr != null)
            {
                _radioArr.Clear();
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TimeSetWindow));
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.btnConfirm = new DevExpress.XtraEditors.SimpleButton();
            this.chkSetDefault = new DevExpress.XtraEditors.CheckEdit();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.rbtnTimeTypeBetween = new DevExpress.XtraEditors.CheckEdit();
            this.rbtnTimeTypeBegin = new DevExpress.XtraEditors.CheckEdit();
            this.rbtnTimeTypeLast = new DevExpress.XtraEditors.CheckEdit();
            this.rbtnTimeTypeAll = new DevExpress.XtraEditors.CheckEdit();
            this.spinLast = new DevExpress.XtraEditors.SpinEdit();
            this.spinTo = new ZalroVo.Uctrol.CustomUserControl.SetCustomSpin();
            this.label1 = new System.Windows.Forms.Label();
            this.spinFrom = new ZalroVo.Uctrol.CustomUserControl.SetCustomSpin();
            this.spinBegin = new ZalroVo.Uctrol.CustomUserControl.SetCustomSpin();
            this.ddlTimeUnit = new DevExpress.XtraEditors.ComboBoxEdit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkSetDefault.Properties)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rbtnTimeTypeBetween.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbtnTimeTypeBegin.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbtnTimeTypeLast.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbtnTimeTypeAll.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinLast.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ddlTimeUnit.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // panelControl1
            // 
            this.panelControl1.Appearance.BackColor = ZalroVo.Utility.StyleHelper.BackgroudColor;
            this.panelControl1.Appearance.Options.UseBackColor = true;
            this.panelControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl1.Controls.Add(this.btnCancel);
            this.panelControl1.Controls.Add(this.btnConfirm);
            this.panelControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelControl1.Location = new System.Drawing.Point(297, 3);
            this.panelControl1.Name = "panelControl1";
            this.tableLayoutPanel1.SetRowSpan(this.panelControl1, 2);
            this.panelControl1.Size = new System.Drawing.Size(117, 230);
            this.panelControl1.TabIndex = 2;
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(16, 50);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(91, 21);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "取消";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnConfirm
            // 
            this.btnConfirm.Location = new System.Drawing.Point(16, 11);
            this.btnConfirm.Name = "btnConfirm";
            this.btnConfirm.Size = new System.Drawing.Size(91, 21);
            this.btnConfirm.TabIndex = 0;
            this.btnConfirm.Text = "确定";
            this.btnConfirm.Click += new System.EventHandler(this.btnConfirm_Click);
            // 
            // chkSetDefault
            // 
            this.chkSetDefault.Dock = System.Windows.Forms.DockStyle.Top;
            this.chkSetDefault.Location = new System.Drawing.Point(10, 208);
            this.chkSetDefault.Margin = new System.Windows.Forms.Padding(10, 3, 3, 3);
            this.chkSetDefault.Name = "chkSetDefault";
            this.chkSetDefault.Properties.Caption = "默认设置";
            this.chkSetDefault.Size = new System.Drawing.Size(281, 19);
            this.chkSetDefault.TabIndex = 0;
            this.chkSetDefault.Visible = false;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.BackColor = ZalroVo.Utility.StyleHelper.BackgroudColor;
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 70.63953F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 29.36047F));
            this.tableLayoutPanel1.Controls.Add(this.chkSetDefault, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.panelControl1, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.groupBox1, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 87.2449F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 12.7551F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(417, 236);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.panel1);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(3, 3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(288, 199);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "样本区间";
            // 
            // panel1
            // 
            this.panel1.BackColor = ZalroVo.Utility.StyleHelper.BackgroudColor;
            this.panel1.Controls.Add(this.rbtnTimeTypeBetween);
            this.panel1.Controls.Add(this.rbtnTimeTypeBegin);
            this.panel1.Controls.Add(this.rbtnTimeTypeLast);
            this.panel1.Controls.Add(this.rbtnTimeTypeAll);
            this.panel1.Controls.Add(this.spinLast);
            this.panel1.Controls.Add(this.spinTo);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.spinFrom);
            this.panel1.Controls.Add(this.spinBegin);
            this.panel1.Controls.Add(this.ddlTimeUnit);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(3, 17);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(282, 179);
            this.panel1.TabIndex = 0;
            // 
            // rbtnTimeTypeBetween
            // 
            this.rbtnTimeTypeBetween.Location = new System.Drawing.Point(12, 127);
            this.rbtnTimeTypeBetween.Name = "rbtnTimeTypeBetween";
            this.rbtnTimeTypeBetween.Properties.Caption = "观察值位于";
            this.rbtnTimeTypeBetween.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.rbtnTimeTypeBetween.Size = new System.Drawing.Size(120, 19);
            this.rbtnTimeTypeBetween.TabIndex = 24;
            this.rbtnTimeTypeBetween.CheckedChanged += new System.EventHandler(this.rbtnTimeTypeBetween_CheckedChanged);
            // 
            // rbtnTimeTypeBegin
            // 
            this.rbtnTimeTypeBegin.Location = new System.Drawing.Point(12, 86);
            this.rbtnTimeTypeBegin.Name = "rbtnTimeTypeBegin";
            this.rbtnTimeTypeBegin.Properties.Caption = "观察值开始于";
            this.rbtnTimeTypeBegin.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.rbtnTimeTypeBegin.Size = new System.Drawing.Size(120, 19);
            this.rbtnTimeTypeBegin.TabIndex = 23;
            this.rbtnTimeTypeBegin.CheckedChanged += new System.EventHandler(this.rbtnTimeTypeBegin_CheckedChanged);
            // 
            // rbtnTimeTypeLast
            // 
            this.rbtnTimeTypeLast.Location = new System.Drawing.Point(12, 45);
            this.rbtnTimeTypeLast.Name = "rbtnTimeTypeLast";
            this.rbtnTimeTypeLast.Properties.Caption = "最后";
            this.rbtnTimeTypeLast.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.rbtnTimeTypeLast.Size = new System.Drawing.Size(48, 19);
            this.rbtnTimeTypeLast.TabIndex = 22;
            this.rbtnTimeTypeLast.CheckedChanged += new System.EventHandler(this.rbtnTimeTypeLast_CheckedChanged);
            // 
            // rbtnTimeTypeAll
            // 
            this.rbtnTimeTypeAll.EditValue = true;
            this.rbtnTimeTypeAll.Location = new System.Drawing.Point(12, 4);
            this.rbtnTimeTypeAll.Name = "rbtnTimeTypeAll";
            this.rbtnTimeTypeAll.Properties.Caption = "全部时间区间(1996-05到2012-06)";
            this.rbtnTimeTypeAll.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.rbtnTimeTypeAll.Size = new System.Drawing.Size(267, 19);
            this.rbtnTimeTypeAll.TabIndex = 21;
            this.rbtnTimeTypeAll.CheckedChanged += new System.EventHandler(this.rbtnTimeTypeAll_CheckedChanged);
            // 
            // spinLast
            // 
            this.spinLast.EditValue = new decimal(new int[] {
            24,
            0,
            0,
            0});
            this.spinLast.Location = new System.Drawing.Point(71, 45);
            this.spinLast.Name = "spinLast";
            this.spinLast.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.spinLast.Properties.DisplayFormat.FormatString = "f0";
            this.spinLast.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.spinLast.Properties.EditFormat.FormatString = "f0";
            this.spinLast.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.spinLast.Properties.Mask.EditMask = "f0";
            this.spinLast.Size = new System.Drawing.Size(53, 21);
            this.spinLast.TabIndex = 20;
            this.spinLast.EditValueChanged += new System.EventHandler(this.spinLast_EditValueChanged);
            // 
            // spinTo
            // 
            this.spinTo.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(214)))), ((int)(((byte)(214)))), ((int)(((byte)(214)))));
            this.spinTo.Location = new System.Drawing.Point(151, 152);
            this.spinTo.Margin = new System.Windows.Forms.Padding(0);
            this.spinTo.Name = "spinTo";
            this.spinTo.DisplayText = "";
            this.spinTo.Size = new System.Drawing.Size(84, 23);
            this.spinTo.TabIndex = 13;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(70, 157);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(23, 12);
            this.label1.TabIndex = 9;
            this.label1.Text = " 至";
            // 
            // spinFrom
            // 
            this.spinFrom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(214)))), ((int)(((byte)(214)))), ((int)(((byte)(214)))));
            this.spinFrom.Location = new System.Drawing.Point(151, 125);
            this.spinFrom.Margin = new System.Windows.Forms.Padding(0);
            this.spinFrom.Name = "spinFrom";
            this.spinFrom.DisplayText = "";
            this.spinFrom.Size = new System.Drawing.Size(83, 21);
            this.spinFrom.TabIndex = 12;
            // 
            // spinBegin
            // 
            this.spinBegin.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(214)))), ((int)(((byte)(214)))), ((int)(((byte)(214)))));
            this.spinBegin.Location = new System.Drawing.Point(151, 86);
            this.spinBegin.Margin = new System.Windows.Forms.Padding(0);
            this.spinBegin.Name = "spinBegin";
            this.spinBegin.DisplayText = "";
            this.spinBegin.Size = new System.Drawing.Size(82, 20);
            this.spinBegin.TabIndex = 11;
            // 
            // ddlTimeUnit
            // 
            this.ddlTimeUnit.EditValue = "观察值";
            this.ddlTimeUnit.Location = new System.Drawing.Point(151, 45);
            this.ddlTimeUnit.Name = "ddlTimeUnit";
            this.ddlTimeUnit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.ddlTimeUnit.Properties.Items.AddRange(new object[] {
            "观察值",
            "年"});
            this.ddlTimeUnit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.ddlTimeUnit.Size = new System.Drawing.Size(83, 21);
            this.ddlTimeUnit.TabIndex = 10;
            this.ddlTimeUnit.SelectedIndexChanged += new System.EventHandler(this.ddlTimeUnit_SelectedIndexChanged);
            // 
            // TimeSetWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(214)))), ((int)(((byte)(214)))), ((int)(((byte)(214)))));
            this.ClientSize = new System.Drawing.Size(417, 236);
            this.Controls.Add(this.tableLayoutPanel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.ShowInTaskbar = false;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TimeSetWindow";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "设置日期";
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkSetDefault.Properties)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rbtnTimeTypeBetween.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbtnTimeTypeBegin.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbtnTimeTypeLast.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbtnTimeTypeAll.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinLast.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ddlTimeUnit.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private DevExpress.XtraEditors.SimpleButton btnConfirm;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private DevExpress.XtraEditors.CheckEdit chkSetDefault;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label1;
        private DevExpress.XtraEditors.ComboBoxEdit ddlTimeUnit;
        private ZalroVo.Uctrol.CustomUserControl.SetCustomSpin spinTo;
        private ZalroVo.Uctrol.CustomUserControl.SetCustomSpin spinFrom;
        private ZalroVo.Uctrol.CustomUserControl.SetCustomSpin spinBegin;
        private System.Windows.Forms.Panel panel1;
        private DevExpress.XtraEditors.SpinEdit spinLast;
        private DevExpress.XtraEditors.CheckEdit rbtnTimeTypeBetween;
        private DevExpress.XtraEditors.CheckEdit rbtnTimeTypeBegin;
        private DevExpress.XtraEditors.CheckEdit rbtnTimeTypeLast;
        private DevExpress.XtraEditors.CheckEdit rbtnTimeTypeAll;
    }
}
