namespace GaldaLix.ComponentUI.UserControls
{
    partial class SecuritiesPool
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

        #region 组件设计器生成的代码

        private void InitializeComponent()
        {
            this.btnInsert = new System.Windows.Forms.Button();
            this.teSecurities = new System.Windows.Forms.TextBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.btnSelectMore = new System.Windows.Forms.Button();
            this.btnDelSelected = new System.Windows.Forms.Button();
            this.btnDelAll = new System.Windows.Forms.Button();
            this.btnOpenPanel = new System.Windows.Forms.Button();
            this.lbcSecuPool = new System.Windows.Forms.ListBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel_middle = new System.Windows.Forms.Panel();
            this.panel_bottom = new System.Windows.Forms.Panel();
            this.panel_top = new System.Windows.Forms.Panel();
            this.tableLayoutPanel1.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel_middle.SuspendLayout();
            this.panel_bottom.SuspendLayout();
            this.panel_top.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnInsert
            // 
            this.btnInsert.Location = new System.Drawing.Point(2, 29);
            this.btnInsert.Margin = new System.Windows.Forms.Padding(2, 2, 0, 0);
            this.btnInsert.Name = "btnInsert";
            this.btnInsert.Size = new System.Drawing.Size(65, 25);
            this.btnInsert.TabIndex = 10;
            this.btnInsert.Text = "插入数据";
            this.btnInsert.Click += new System.EventHandler(this.btnInsert_Click);
            // 
            // teSecurities
            // 
            this.teSecurities.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            this.teSecurities.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.teSecurities.Dock = System.Windows.Forms.DockStyle.Fill;
            this.teSecurities.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.teSecurities.ForeColor = System.Drawing.Color.DimGray;
            this.teSecurities.Location = new System.Drawing.Point(0, 0);
            this.teSecurities.Margin = new System.Windows.Forms.Padding(0);
            this.teSecurities.Name = "teSecurities";
            this.teSecurities.Size = new System.Drawing.Size(246, 21);
            this.teSecurities.TabIndex = 0;
            this.teSecurities.Text = "在此输入证券简称或编码 @ 键盘精灵";
            this.teSecurities.TextChanged += new System.EventHandler(this.teSecurities_TextChanged);
            this.teSecurities.Enter += new System.EventHandler(this.teSecurities_Enter);
            this.teSecurities.KeyDown += new System.Windows.Forms.KeyEventHandler(this.teSecurities_KeyDown);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 4;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 34.02062F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 32.47423F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.48837F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 53F));
            this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanel1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.btnDelSelected, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.btnDelAll, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.btnOpenPanel, 3, 0);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 3);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(246, 28);
            this.tableLayoutPanel1.TabIndex = 2;
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.Add(this.btnSelectMore);
            this.flowLayoutPanel1.Controls.Add(this.btnInsert);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(65, 28);
            this.flowLayoutPanel1.TabIndex = 3;
            // 
            // btnSelectMore
            // 
            this.btnSelectMore.Location = new System.Drawing.Point(0, 2);
            this.btnSelectMore.Margin = new System.Windows.Forms.Padding(0, 2, 2, 0);
            this.btnSelectMore.Name = "btnSelectMore";
            this.btnSelectMore.Size = new System.Drawing.Size(65, 25);
            this.btnSelectMore.TabIndex = 6;
            this.btnSelectMore.Text = "批量选择";
            this.btnSelectMore.Click += new System.EventHandler(this.btnSelectMore_Click);
            // 
            // btnDelSelected
            // 
            this.btnDelSelected.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDelSelected.Location = new System.Drawing.Point(67, 2);
            this.btnDelSelected.Margin = new System.Windows.Forms.Padding(2, 2, 0, 0);
            this.btnDelSelected.Name = "btnDelSelected";
            this.btnDelSelected.Size = new System.Drawing.Size(60, 25);
            this.btnDelSelected.TabIndex = 89;
            this.btnDelSelected.Text = "删 除";
            this.btnDelSelected.Click += new System.EventHandler(this.btnDelSelected_Click);
            // 
            // btnDelAll
            // 
            this.btnDelAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDelAll.Location = new System.Drawing.Point(129, 2);
            this.btnDelAll.Margin = new System.Windows.Forms.Padding(2, 2, 0, 0);
            this.btnDelAll.Name = "btnDelAll";
            this.btnDelAll.Size = new System.Drawing.Size(62, 25);
            this.btnDelAll.TabIndex = 90;
            this.btnDelAll.Text = "清 空";
            this.btnDelAll.Click += new System.EventHandler(this.btnDelAll_Click);
            // 
            // btnOpenPanel
            // 
            this.btnOpenPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOpenPanel.Location = new System.Drawing.Point(210, 2);
            this.btnOpenPanel.Margin = new System.Windows.Forms.Padding(1);
            this.btnOpenPanel.Name = "btnOpenPanel";
            this.btnOpenPanel.Size = new System.Drawing.Size(35, 25);
            this.btnOpenPanel.TabIndex = 88;
            this.btnOpenPanel.Text = ">>";
            this.btnOpenPanel.Click += new System.EventHandler(this.btnOpenPanel_Click);
            // 
            // lbcSecuPool
            // 
            this.lbcSecuPool.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lbcSecuPool.FormattingEnabled = true;
            this.lbcSecuPool.ItemHeight = 12;
            this.lbcSecuPool.Location = new System.Drawing.Point(0, 0);
            this.lbcSecuPool.Margin = new System.Windows.Forms.Padding(0);
            this.lbcSecuPool.Name = "lbcSecuPool";
            this.lbcSecuPool.Size = new System.Drawing.Size(246, 76);
            this.lbcSecuPool.TabIndex = 3;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.panel_middle);
            this.panel1.Controls.Add(this.panel_bottom);
            this.panel1.Controls.Add(this.panel_top);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(249, 155);
            this.panel1.TabIndex = 4;
            // 
            // panel_middle
            // 
            this.panel_middle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel_middle.Controls.Add(this.teSecurities);
            this.panel_middle.Location = new System.Drawing.Point(1, 93);
            this.panel_middle.Name = "panel_middle";
            this.panel_middle.Size = new System.Drawing.Size(246, 26);
            this.panel_middle.TabIndex = 9;
            // 
            // panel_bottom
            // 
            this.panel_bottom.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel_bottom.Controls.Add(this.tableLayoutPanel1);
            this.panel_bottom.Location = new System.Drawing.Point(0, 119);
            this.panel_bottom.Name = "panel_bottom";
            this.panel_bottom.Size = new System.Drawing.Size(246, 31);
            this.panel_bottom.TabIndex = 6;
            // 
            // panel_top
            // 
            this.panel_top.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel_top.Controls.Add(this.lbcSecuPool);
            this.panel_top.Location = new System.Drawing.Point(0, 0);
            this.panel_top.Margin = new System.Windows.Forms.Padding(0);
            this.panel_top.Name = "panel_top";
            this.panel_top.Size = new System.Drawing.Size(246, 93);
            this.panel_top.TabIndex = 4;
            // 
            // SecuritiesPool
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "SecuritiesPool";
            this.Size = new System.Drawing.Size(249, 155);
            this.Load += new System.EventHandler(this.SecuritiesPool_Load);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel_middle.ResumeLayout(false);
            this.panel_middle.PerformLayout();
            this.panel_bottom.ResumeLayout(false);
            this.panel_top.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TextBox teSecurities;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Button btnOpenPanel;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.Button btnSelectMore;
        private System.Windows.Forms.Button btnDelSelected;
        private System.Windows.Forms.Button btnDelAll;
        private System.Windows.Forms.ListBox lbcSecuPool;
        private System.Windows.Forms.Button btnInsert;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel_top;
        private System.Windows.Forms.Panel panel_middle;
        private System.Windows.Forms.Panel panel_bottom;
    }
}
