using WellaNia.XtraEditors;
using LanraVel;

namespace LordeRex.ParameterForm.Office
{
    partial class OfficeEndDateParaFrm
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
            this.velsaTo1 = new System.Windows.Forms.Panel();
            this.pnlRight = new System.Windows.Forms.Panel();
            this.dtEndDate = new SpecialDateTimePicker();
            this.btnSelect = new DevExpress.XtraEditors.SimpleButton();
            this.velsaTo2 = new System.Windows.Forms.Panel();
            this.mitaNor1 = new WellaNia.XtraEditors.MitaNor();
            this.velsaTo1.SuspendLayout();
            this.pnlRight.SuspendLayout();
            this.velsaTo2.SuspendLayout();
            this.SuspendLayout();
            // 
            // velsaTo1
            // 
            this.velsaTo1.Controls.Add(this.pnlRight);
            this.velsaTo1.Controls.Add(this.velsaTo2);
            this.velsaTo1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.velsaTo1.Location = new System.Drawing.Point(0, 0);
            this.velsaTo1.Name = "velsaTo1";
            this.velsaTo1.Size = new System.Drawing.Size(270, 50);
            this.velsaTo1.TabIndex = 3;
            // 
            // pnlRight
            // 
            this.pnlRight.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlRight.Controls.Add(this.dtEndDate);
            this.pnlRight.Controls.Add(this.btnSelect);
            this.pnlRight.Location = new System.Drawing.Point(81, 3);
            this.pnlRight.Name = "pnlRight";
            this.pnlRight.Padding = new System.Windows.Forms.Padding(6);
            this.pnlRight.Size = new System.Drawing.Size(184, 44);
            this.pnlRight.TabIndex = 1;
            // 
            // dtEndDate
            // 
            this.dtEndDate.Location = new System.Drawing.Point(9, 5);
            this.dtEndDate.Name = "dtEndDate";
            this.dtEndDate.Size = new System.Drawing.Size(121, 21);
            this.dtEndDate.TabIndex = 14;
            this.dtEndDate.ValueChanged += new System.EventHandler<TextChangeEventArgs>(this.dtEndDate_ValueChanged);
            // 
            // btnSelect
            // 
            this.btnSelect.Image = global::LordeRex.Properties.Resources.RangeSelect;
            this.btnSelect.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
            this.btnSelect.Location = new System.Drawing.Point(135, 8);
            this.btnSelect.Name = "btnSelect";
            this.btnSelect.Size = new System.Drawing.Size(21, 16);
            this.btnSelect.TabIndex = 12;
            this.btnSelect.Click += new System.EventHandler(this.btnSelect_Click);
            // 
            // velsaTo2
            // 
            this.velsaTo2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)));
            this.velsaTo2.Controls.Add(this.mitaNor1);
            this.velsaTo2.Location = new System.Drawing.Point(5, 3);
            this.velsaTo2.Name = "velsaTo2";
            this.velsaTo2.Size = new System.Drawing.Size(70, 44);
            this.velsaTo2.TabIndex = 0;
            // 
            // mitaNor1
            // 
            this.mitaNor1.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.mitaNor1.EMName = null;
            this.mitaNor1.Location = new System.Drawing.Point(6, 5);
            this.mitaNor1.Name = "mitaNor1";
            this.mitaNor1.Size = new System.Drawing.Size(60, 14);
            this.mitaNor1.TabIndex = 0;
            this.mitaNor1.Text = "截止日期";
            // 
            // OfficeEndDateParaFrm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.velsaTo1);
            this.Name = "OfficeEndDateParaFrm";
            this.Size = new System.Drawing.Size(270, 50);
            this.Load += new System.EventHandler(this.OfficeEndDateParaFrm_Load);
            this.velsaTo1.ResumeLayout(false);
            this.pnlRight.ResumeLayout(false);
            this.velsaTo2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Panel velsaTo1;
        private System.Windows.Forms.Panel pnlRight;
        private DevExpress.XtraEditors.SimpleButton btnSelect;
        private System.Windows.Forms.Panel velsaTo2;
        private WellaNia.XtraEditors.MitaNor mitaNor1;
        private SpecialDateTimePicker dtEndDate;
    }
}
