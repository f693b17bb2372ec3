namespace SolveZa.CommonControls
{
    partial class ResearchReportShow
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (gvReports != null)
            {
                gvReports.Dispose();
            }
            if (panel1 != null)
            {
                panel1.Dispose();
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
            this.gvReports = new System.Windows.Forms.DataGridView();
            this.panel1 = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.gvReports)).BeginInit();
            this.SuspendLayout();
            // 
            // gvReports
            // 
            this.gvReports.AllowUserToAddRows = false;
            this.gvReports.AllowUserToDeleteRows = false;
            this.gvReports.AllowUserToResizeRows = false;
            this.gvReports.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.gvReports.BackgroundColor = System.Drawing.Color.White;
            this.gvReports.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gvReports.Dock = System.Windows.Forms.DockStyle.Top;
            this.gvReports.Location = new System.Drawing.Point(0, 0);
            this.gvReports.Name = "gvReports";
            this.gvReports.ReadOnly = true;
            this.gvReports.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            this.gvReports.RowHeadersVisible = false;
            this.gvReports.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.gvReports.RowTemplate.Height = 20;
            this.gvReports.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.gvReports.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gvReports.Size = new System.Drawing.Size(636, 142);
            this.gvReports.TabIndex = 0;
            this.gvReports.DataBindingComplete += new System.Windows.Forms.DataGridViewBindingCompleteEventHandler(this.gvReports_DataBindingComplete);
            this.gvReports.RowEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.gvReports_RowEnter);
            // 
            // panel1
            // 
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 142);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(636, 86);
            this.panel1.TabIndex = 1;
            // 
            // ResearchReportShow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(636, 228);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.gvReports);
            this.Name = "ResearchReportShow";
            ((System.ComponentModel.ISupportInitialize)(this.gvReports)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.DataGridView gvReports;
        private System.Windows.Forms.Panel panel1;
    }
}
