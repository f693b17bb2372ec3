namespace LordeRex.DataParamToolTipFrm
{
    partial class DataParamToolTipFrm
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
            this.pnlTop = new System.Windows.Forms.Panel();
            this.lblDESC = new WellaNia.XtraEditors.EMLabelControl();
            this.confirmCtl = new LordeRex.ParameterForm.ConfirmFrm();
            this.pnlTop.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlTop
            // 
            this.pnlTop.AutoScroll = true;
            this.pnlTop.Controls.Add(this.lblDESC);
            this.pnlTop.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlTop.Location = new System.Drawing.Point(0, 0);
            this.pnlTop.Name = "pnlTop";
            this.pnlTop.Size = new System.Drawing.Size(454, 374);
            this.pnlTop.TabIndex = 1;
            this.pnlTop.MouseDown += new System.Windows.Forms.MouseEventHandler(this.emGroupControl1_MouseDown);
            this.pnlTop.MouseMove += new System.Windows.Forms.MouseEventHandler(this.emGroupControl1_MouseMove);
            this.pnlTop.MouseUp += new System.Windows.Forms.MouseEventHandler(this.emGroupControl1_MouseUp);
            // 
            // lblDESC
            // 
            this.lblDESC.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblDESC.EMName = null;
            this.lblDESC.Location = new System.Drawing.Point(40, 12);
            this.lblDESC.Name = "lblDESC";
            this.lblDESC.Size = new System.Drawing.Size(388, 14);
            this.lblDESC.TabIndex = 49;
            this.lblDESC.Text = "描述内容";
            // 
            // confirmCtl
            // 
            this.confirmCtl.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.confirmCtl.Name = "confirmCtl";
            this.confirmCtl.TabIndex = 0;
            this.confirmCtl.OnSaveParameter += new System.EventHandler(this.confirmCtl_OnCloseParameter);
            this.confirmCtl.OnCloseParameter += new System.EventHandler(this.confirmCtl_OnCloseParameter);
            // 
            // DataParamToolTipFrm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(454, 374);
            this.Controls.Add(this.pnlTop);
            this.Controls.Add(this.confirmCtl);
            this.DoubleBuffered = false;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DataParamToolTipFrm";
            this.Text = "参数释义";
            this.pnlTop.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Panel pnlTop;
        private WellaNia.XtraEditors.EMLabelControl lblDESC;
        private LordeRex.ParameterForm.ConfirmFrm confirmCtl;
    }
}
