namespace GaldaLix.ComponentUI.UserControls
{
    partial class SearchTreeView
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
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.btnUp = new System.Windows.Forms.Button();
            this.btnDown = new System.Windows.Forms.Button();
            this.txtlikeName = new System.Windows.Forms.TextBox();
            this.lvTip1 = new System.Windows.Forms.ListView();
            this.clChinaName = new System.Windows.Forms.ColumnHeader();
            this.panel_loading = new System.Windows.Forms.Panel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.panel_loading.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.IsSplitterFixed = true;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Margin = new System.Windows.Forms.Padding(0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.btnUp);
            this.splitContainer1.Panel1.Controls.Add(this.btnDown);
            this.splitContainer1.Panel1.Controls.Add(this.txtlikeName);
            this.splitContainer1.Panel1MinSize = 20;
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.lvTip1);
            this.splitContainer1.Panel2.Controls.Add(this.panel_loading);
            this.splitContainer1.Size = new System.Drawing.Size(244, 539);
            this.splitContainer1.SplitterDistance = 27;
            this.splitContainer1.SplitterWidth = 1;
            this.splitContainer1.TabIndex = 0;
            // 
            // btnUp
            // 
            this.btnUp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnUp.BackColor = System.Drawing.Color.LightGray;
            this.btnUp.Enabled = false;
            this.btnUp.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnUp.Location = new System.Drawing.Point(214, 2);
            this.btnUp.Name = "btnUp";
            this.btnUp.Size = new System.Drawing.Size(22, 22);
            this.btnUp.TabIndex = 40;
            this.btnUp.Text = "↑";
            this.btnUp.UseVisualStyleBackColor = true;
            this.btnUp.Click += new System.EventHandler(this.btnUp_Click);
            // 
            // btnDown
            // 
            this.btnDown.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDown.BackColor = System.Drawing.Color.LightGray;
            this.btnDown.Enabled = false;
            this.btnDown.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnDown.Location = new System.Drawing.Point(187, 2);
            this.btnDown.Name = "btnDown";
            this.btnDown.Size = new System.Drawing.Size(22, 22);
            this.btnDown.TabIndex = 39;
            this.btnDown.Text = "↓";
            this.btnDown.UseVisualStyleBackColor = true;
            this.btnDown.Click += new System.EventHandler(this.btnDown_Click);
            // 
            // txtlikeName
            // 
            this.txtlikeName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtlikeName.Font = new System.Drawing.Font("宋体", 9F);
            this.txtlikeName.Location = new System.Drawing.Point(0, 2);
            this.txtlikeName.Margin = new System.Windows.Forms.Padding(0);
            this.txtlikeName.Name = "txtlikeName";
            this.txtlikeName.Size = new System.Drawing.Size(176, 21);
            this.txtlikeName.TabIndex = 0;
            this.txtlikeName.TextChanged += new System.EventHandler(this.txt_InputValue_TextChanged);
            this.txtlikeName.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtlikeName_KeyDown);
            this.txtlikeName.Leave += new System.EventHandler(this.txtlikeName_Leave);
            this.txtlikeName.MouseDown += new System.Windows.Forms.MouseEventHandler(this.txtlikeName_MouseDown);
            // 
            // lvTip1
            // 
            this.lvTip1.BackColor = System.Drawing.Color.White;
            this.lvTip1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.clChinaName});
            this.lvTip1.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lvTip1.ForeColor = System.Drawing.Color.Gray;
            this.lvTip1.FullRowSelect = true;
            this.lvTip1.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.lvTip1.Location = new System.Drawing.Point(0, 1);
            this.lvTip1.Margin = new System.Windows.Forms.Padding(0);
            this.lvTip1.MultiSelect = false;
            this.lvTip1.Name = "lvTip1";
            this.lvTip1.ShowGroups = false;
            this.lvTip1.Size = new System.Drawing.Size(241, 193);
            this.lvTip1.TabIndex = 38;
            this.lvTip1.UseCompatibleStateImageBehavior = false;
            this.lvTip1.View = System.Windows.Forms.View.Details;
            this.lvTip1.Visible = false;
            this.lvTip1.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.lvTip1_MouseDoubleClick);
            this.lvTip1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.lvTip1_KeyDown);
            // 
            // clChinaName
            // 
            this.clChinaName.Text = "中文名称";
            this.clChinaName.Width = 170;
            // 
            // panel_loading
            // 
            this.panel_loading.BackColor = System.Drawing.Color.White;
            this.panel_loading.Controls.Add(this.pictureBox1);
            this.panel_loading.Location = new System.Drawing.Point(61, 200);
            this.panel_loading.Name = "panel_loading";
            this.panel_loading.Size = new System.Drawing.Size(115, 13);
            this.panel_loading.TabIndex = 0;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBox1.Image = global::GaldaLix.Properties.Resources._294;
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(115, 13);
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            // 
            // SearchTreeView
            // 
            this.Load += new System.EventHandler(this.SearchTreeView_Load);
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 11F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Name = "SearchTreeView";
            this.Size = new System.Drawing.Size(244, 539);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.panel_loading.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.ColumnHeader clChinaName;
        private System.Windows.Forms.SplitContainer splitContainer1;
        protected System.Windows.Forms.TextBox txtlikeName;
        protected System.Windows.Forms.Panel panel_loading;
        protected System.Windows.Forms.PictureBox pictureBox1;
        protected System.Windows.Forms.ListView lvTip1;
        private System.Windows.Forms.Button btnDown;
        private System.Windows.Forms.Button btnUp;
    }
}
