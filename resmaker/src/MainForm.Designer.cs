namespace resmaker
{
    partial class MainForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.listViewFileName = new System.Windows.Forms.ListView();
            this.header = new System.Windows.Forms.ColumnHeader();
            this.cmsFileName = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiNewResFile = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiRenameResFile = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDeleteResFile = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiRefresh = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.tsddFile = new System.Windows.Forms.ToolStripDropDownButton();
            this.ctsmiAddLeft = new System.Windows.Forms.ToolStripMenuItem();
            this.ctsmiRenameLeft = new System.Windows.Forms.ToolStripMenuItem();
            this.ctsmiDeleteLeft = new System.Windows.Forms.ToolStripMenuItem();
            this.ctsmiRefreshLeft = new System.Windows.Forms.ToolStripMenuItem();
            this.tsddRes = new System.Windows.Forms.ToolStripDropDownButton();
            this.ctsmiAddRight = new System.Windows.Forms.ToolStripMenuItem();
            this.ctsmiModifyRight = new System.Windows.Forms.ToolStripMenuItem();
            this.ctsmiDeleteRight = new System.Windows.Forms.ToolStripMenuItem();
            this.ctsmiRefreshRight = new System.Windows.Forms.ToolStripMenuItem();
            this.panel1 = new System.Windows.Forms.Panel();
            this.resourceBrowser = new resmaker.ResourceBrowser();
            this.cmsRight = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiAddRight = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiRenameRight = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDeleteRight = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiRefreshRight = new System.Windows.Forms.ToolStripMenuItem();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.cmsFileName.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.cmsRight.SuspendLayout();
            this.SuspendLayout();
            // 
            // listViewFileName
            // 
            this.listViewFileName.AllowColumnReorder = true;
            this.listViewFileName.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.header});
            this.listViewFileName.ContextMenuStrip = this.cmsFileName;
            this.listViewFileName.Dock = System.Windows.Forms.DockStyle.Left;
            this.listViewFileName.FullRowSelect = true;
            this.listViewFileName.HideSelection = false;
            this.listViewFileName.LabelEdit = true;
            this.listViewFileName.Location = new System.Drawing.Point(0, 0);
            this.listViewFileName.Name = "listViewFileName";
            this.listViewFileName.Size = new System.Drawing.Size(256, 518);
            this.listViewFileName.TabIndex = 1;
            this.listViewFileName.UseCompatibleStateImageBehavior = false;
            this.listViewFileName.View = System.Windows.Forms.View.Details;
            this.listViewFileName.SelectedIndexChanged += new System.EventHandler(this.listViewFileName_SelectedIndexChanged);
            // 
            // header
            // 
            this.header.Text = "资源名";
            this.header.Width = 251;
            // 
            // cmsFileName
            // 
            this.cmsFileName.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiNewResFile,
            this.tsmiRenameResFile,
            this.tsmiDeleteResFile,
            this.tsmiRefresh});
            this.cmsFileName.Name = "cmsFileName";
            this.cmsFileName.Size = new System.Drawing.Size(129, 92);
            // 
            // tsmiNewResFile
            // 
            this.tsmiNewResFile.Name = "tsmiNewResFile";
            this.tsmiNewResFile.Size = new System.Drawing.Size(128, 22);
            this.tsmiNewResFile.Text = "新建(&C)";
            this.tsmiNewResFile.Click += new System.EventHandler(this.tsmiNewResFile_Click);
            // 
            // tsmiRenameResFile
            // 
            this.tsmiRenameResFile.Name = "tsmiRenameResFile";
            this.tsmiRenameResFile.Size = new System.Drawing.Size(128, 22);
            this.tsmiRenameResFile.Text = "重命名(&R)";
            this.tsmiRenameResFile.Click += new System.EventHandler(this.tsmiRenameResFile_Click);
            // 
            // tsmiDeleteResFile
            // 
            this.tsmiDeleteResFile.Name = "tsmiDeleteResFile";
            this.tsmiDeleteResFile.Size = new System.Drawing.Size(128, 22);
            this.tsmiDeleteResFile.Text = "删除(&D)";
            this.tsmiDeleteResFile.Click += new System.EventHandler(this.tsmiDeleteResFile_Click);
            // 
            // tsmiRefresh
            // 
            this.tsmiRefresh.Name = "tsmiRefresh";
            this.tsmiRefresh.Size = new System.Drawing.Size(128, 22);
            this.tsmiRefresh.Text = "刷新(&F)";
            this.tsmiRefresh.Click += new System.EventHandler(this.tsmiRefresh_Click);
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsddFile,
            this.tsddRes});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(800, 25);
            this.toolStrip1.TabIndex = 2;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // tsddFile
            // 
            this.tsddFile.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsddFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ctsmiAddLeft,
            this.ctsmiRenameLeft,
            this.ctsmiDeleteLeft,
            this.ctsmiRefreshLeft});
            this.tsddFile.Image = ((System.Drawing.Image)(resources.GetObject("tsddFile.Image")));
            this.tsddFile.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsddFile.Name = "tsddFile";
            this.tsddFile.Size = new System.Drawing.Size(59, 22);
            this.tsddFile.Text = "文件(&F)";
            // 
            // ctsmiAddLeft
            // 
            this.ctsmiAddLeft.Name = "ctsmiAddLeft";
            this.ctsmiAddLeft.Size = new System.Drawing.Size(128, 22);
            this.ctsmiAddLeft.Text = "新建(&C)";
            this.ctsmiAddLeft.Click += new System.EventHandler(this.tsmiNewResFile_Click);
            // 
            // ctsmiRenameLeft
            // 
            this.ctsmiRenameLeft.Name = "ctsmiRenameLeft";
            this.ctsmiRenameLeft.Size = new System.Drawing.Size(128, 22);
            this.ctsmiRenameLeft.Text = "重命名(&R)";
            this.ctsmiRenameLeft.Click += new System.EventHandler(this.tsmiRenameResFile_Click);
            // 
            // ctsmiDeleteLeft
            // 
            this.ctsmiDeleteLeft.Name = "ctsmiDeleteLeft";
            this.ctsmiDeleteLeft.Size = new System.Drawing.Size(128, 22);
            this.ctsmiDeleteLeft.Text = "删除(&D)";
            this.ctsmiDeleteLeft.Click += new System.EventHandler(this.tsmiDeleteResFile_Click);
            // 
            // ctsmiRefreshLeft
            // 
            this.ctsmiRefreshLeft.Name = "ctsmiRefreshLeft";
            this.ctsmiRefreshLeft.Size = new System.Drawing.Size(128, 22);
            this.ctsmiRefreshLeft.Text = "刷新(&S)";
            this.ctsmiRefreshLeft.Click += new System.EventHandler(this.tsmiRefresh_Click);
            // 
            // tsddRes
            // 
            this.tsddRes.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsddRes.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ctsmiAddRight,
            this.ctsmiModifyRight,
            this.ctsmiDeleteRight,
            this.ctsmiRefreshRight});
            this.tsddRes.Image = ((System.Drawing.Image)(resources.GetObject("tsddRes.Image")));
            this.tsddRes.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsddRes.Name = "tsddRes";
            this.tsddRes.Size = new System.Drawing.Size(61, 22);
            this.tsddRes.Text = "资源(&R)";
            // 
            // ctsmiAddRight
            // 
            this.ctsmiAddRight.Name = "ctsmiAddRight";
            this.ctsmiAddRight.Size = new System.Drawing.Size(120, 22);
            this.ctsmiAddRight.Text = "添加(&A)";
            this.ctsmiAddRight.Click += new System.EventHandler(this.tsmiAddRight_Click);
            // 
            // ctsmiModifyRight
            // 
            this.ctsmiModifyRight.Name = "ctsmiModifyRight";
            this.ctsmiModifyRight.Size = new System.Drawing.Size(120, 22);
            this.ctsmiModifyRight.Text = "修改(&M)";
            this.ctsmiModifyRight.Click += new System.EventHandler(this.tsmiRenameRight_Click);
            // 
            // ctsmiDeleteRight
            // 
            this.ctsmiDeleteRight.Name = "ctsmiDeleteRight";
            this.ctsmiDeleteRight.Size = new System.Drawing.Size(120, 22);
            this.ctsmiDeleteRight.Text = "删除(&D)";
            this.ctsmiDeleteRight.Click += new System.EventHandler(this.tsmiDeleteRight_Click);
            // 
            // ctsmiRefreshRight
            // 
            this.ctsmiRefreshRight.Name = "ctsmiRefreshRight";
            this.ctsmiRefreshRight.Size = new System.Drawing.Size(120, 22);
            this.ctsmiRefreshRight.Text = "刷新(&S)";
            this.ctsmiRefreshRight.Click += new System.EventHandler(this.tsmiRefreshRight_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.resourceBrowser);
            this.panel1.Controls.Add(this.splitter1);
            this.panel1.Controls.Add(this.listViewFileName);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 25);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(800, 518);
            this.panel1.TabIndex = 3;
            // 
            // resourceBrowser
            // 
            this.resourceBrowser.AllowColumnReorder = true;
            this.resourceBrowser.AllowDrop = true;
            this.resourceBrowser.ContextMenuStrip = this.cmsRight;
            this.resourceBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.resourceBrowser.FileName = null;
            this.resourceBrowser.FullRowSelect = true;
            this.resourceBrowser.HideSelection = false;
            this.resourceBrowser.IsDirty = false;
            this.resourceBrowser.LabelEdit = true;
            this.resourceBrowser.Location = new System.Drawing.Point(259, 0);
            this.resourceBrowser.MainForm = null;
            this.resourceBrowser.Name = "resourceBrowser";
            this.resourceBrowser.Size = new System.Drawing.Size(541, 518);
            this.resourceBrowser.TabIndex = 1;
            this.resourceBrowser.UseCompatibleStateImageBehavior = false;
            this.resourceBrowser.View = System.Windows.Forms.View.Details;
            this.resourceBrowser.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.resourceBrowser_MouseDoubleClick);
            // 
            // cmsRight
            // 
            this.cmsRight.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiAddRight,
            this.tsmiRenameRight,
            this.tsmiDeleteRight,
            this.tsmiRefreshRight});
            this.cmsRight.Name = "cmsRight";
            this.cmsRight.Size = new System.Drawing.Size(121, 92);
            // 
            // tsmiAddRight
            // 
            this.tsmiAddRight.Name = "tsmiAddRight";
            this.tsmiAddRight.Size = new System.Drawing.Size(120, 22);
            this.tsmiAddRight.Text = "添加(&A)";
            this.tsmiAddRight.Click += new System.EventHandler(this.tsmiAddRight_Click);
            // 
            // tsmiRenameRight
            // 
            this.tsmiRenameRight.Name = "tsmiRenameRight";
            this.tsmiRenameRight.Size = new System.Drawing.Size(120, 22);
            this.tsmiRenameRight.Text = "修改(&M)";
            this.tsmiRenameRight.Click += new System.EventHandler(this.tsmiRenameRight_Click);
            // 
            // tsmiDeleteRight
            // 
            this.tsmiDeleteRight.Name = "tsmiDeleteRight";
            this.tsmiDeleteRight.Size = new System.Drawing.Size(120, 22);
            this.tsmiDeleteRight.Text = "删除(&D)";
            this.tsmiDeleteRight.Click += new System.EventHandler(this.tsmiDeleteRight_Click);
            // 
            // tsmiRefreshRight
            // 
            this.tsmiRefreshRight.Name = "tsmiRefreshRight";
            this.tsmiRefreshRight.Size = new System.Drawing.Size(120, 22);
            this.tsmiRefreshRight.Text = "刷新(&F)";
            this.tsmiRefreshRight.Click += new System.EventHandler(this.tsmiRefreshRight_Click);
            // 
            // splitter1
            // 
            this.splitter1.Location = new System.Drawing.Point(256, 0);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(3, 518);
            this.splitter1.TabIndex = 2;
            this.splitter1.TabStop = false;
            // 
            // MainForm
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 543);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.toolStrip1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "资源管理工具";
            this.cmsFileName.ResumeLayout(false);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.cmsRight.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.ListView listViewFileName;
        private System.Windows.Forms.ColumnHeader header;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripDropDownButton tsddFile;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Splitter splitter1;
        private System.Windows.Forms.ContextMenuStrip cmsFileName;
        private System.Windows.Forms.ToolStripMenuItem tsmiNewResFile;
        private System.Windows.Forms.ToolStripMenuItem tsmiDeleteResFile;
        private ResourceBrowser resourceBrowser;
        private System.Windows.Forms.ToolStripMenuItem tsmiRenameResFile;
        private System.Windows.Forms.ToolStripMenuItem tsmiRefresh;
        private System.Windows.Forms.ContextMenuStrip cmsRight;
        private System.Windows.Forms.ToolStripMenuItem tsmiAddRight;
        private System.Windows.Forms.ToolStripMenuItem tsmiDeleteRight;
        private System.Windows.Forms.ToolStripMenuItem tsmiRenameRight;
        private System.Windows.Forms.ToolStripMenuItem tsmiRefreshRight;
        private System.Windows.Forms.ToolStripMenuItem ctsmiAddLeft;
        private System.Windows.Forms.ToolStripMenuItem ctsmiRenameLeft;
        private System.Windows.Forms.ToolStripMenuItem ctsmiDeleteLeft;
        private System.Windows.Forms.ToolStripMenuItem ctsmiRefreshLeft;
        private System.Windows.Forms.ToolStripDropDownButton tsddRes;
        private System.Windows.Forms.ToolStripMenuItem ctsmiAddRight;
        private System.Windows.Forms.ToolStripMenuItem ctsmiModifyRight;
        private System.Windows.Forms.ToolStripMenuItem ctsmiDeleteRight;
        private System.Windows.Forms.ToolStripMenuItem ctsmiRefreshRight;
    }
}
