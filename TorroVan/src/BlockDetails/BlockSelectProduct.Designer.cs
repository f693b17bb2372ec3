namespace TorroVan.BlockDetails
{
    partial class BlockSelectProduct
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components;

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.EmXtraTabControl = new CyriTo.EMTabControl();
            this.userTabPage = new CyriTo.EMTabPage();
            this.sysTabPage = new CyriTo.EMTabPage();
            this.systemTreeList = new TorroVan.BlockTreeList.BlockTreeList();
            this.userTreeList = new TorroVan.BlockTreeList.BlockTreeList();
            this.grcResult = new WellaNia.XtraBars.EMGroupControl();
            this.ImageListStock = new System.Windows.Forms.ListBox();
            this.txtStockSelect = new WellaNia.XtraEditors.EMTextEdit();
            this.btnClosed = new WellaNia.XtraEditors.EMSimpleButton();
            this.btnSave = new WellaNia.XtraEditors.EMSimpleButton();

            ((System.ComponentModel.ISupportInitialize)(this.EmXtraTabControl)).BeginInit();
            this.SuspendLayout();
            // 
            // EmXtraTabControl
            // 
            this.EmXtraTabControl.AlwaysShowClose = false;
            this.EmXtraTabControl.AlwaysShowMenuGlyph = false;
            this.EmXtraTabControl.Font = new System.Drawing.Font("宋体", 9F);
            this.EmXtraTabControl.ForeColor = System.Drawing.Color.FromArgb(25, 25, 25);
            this.EmXtraTabControl.HeaderPosition = CyriTo.TabHeaderPosition.Left;
            this.EmXtraTabControl.Location = new System.Drawing.Point(5, 5);
            this.EmXtraTabControl.LockTabControl = false;
            this.EmXtraTabControl.Name = "emTabControl2";
            this.EmXtraTabControl.SelectedTabPage = this.sysTabPage;
            this.EmXtraTabControl.SelectedTabPageIndex = 0;
            this.EmXtraTabControl.Size = new System.Drawing.Size(220, 300);
            this.EmXtraTabControl.TabHeaderStyle = CyriTo.TabHeaderStyle.Vertical;
            this.EmXtraTabControl.TabIndex = 0;
            this.EmXtraTabControl.TabPages.AddRange(new CyriTo.EMTabPage[] {
            this.sysTabPage,
            this.userTabPage});
            // 
            // userTreeList
            // 
            this.userTreeList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.userTreeList.EmOnlyShowUserBlock = true;
            this.userTreeList.EmOnlyShowSysBlock = false;
            this.userTreeList.EmIsShowCheckedBox = false;
            // 
            // userTabPage
            // 
            this.userTabPage.IsDrawn = true;
            this.userTabPage.Name = "userTabPage";
            this.userTabPage.Selected = true;
            this.userTabPage.Location = new System.Drawing.Point(1, 20);
            this.userTabPage.Size = new System.Drawing.Size(218, 279);
            this.userTabPage.TabIndex = 0;
            this.userTabPage.Font = new System.Drawing.Font("宋体", 9F);
            this.userTabPage.ForeColor = System.Drawing.Color.FromArgb(25, 25, 25);
            this.userTabPage.Text = "自定义板块";
            this.userTabPage.Title = "自定义板块";
            this.userTabPage.Controls.Add(this.userTreeList);
            // 
            // systemTreeList
            // 
            this.systemTreeList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.systemTreeList.EmOnlyShowSysBlock = true;
            this.systemTreeList.EmOnlyShowUserBlock = false;
            this.systemTreeList.EmFirstNodeCollapse = true;
            // 
            // sysTabPage
            // 
            this.sysTabPage.IsDrawn = true;
            this.sysTabPage.Name = "sysTabPage";
            this.sysTabPage.Location = new System.Drawing.Point(1, 20);
            this.sysTabPage.Size = new System.Drawing.Size(218, 279);
            this.sysTabPage.Font = new System.Drawing.Font("宋体", 9F);
            this.sysTabPage.ForeColor = System.Drawing.Color.FromArgb(25, 25, 25);
            this.sysTabPage.TabIndex = 1;
            this.sysTabPage.Text = "系统板块";
            this.sysTabPage.Title = "系统板块";
            this.sysTabPage.Controls.Add(this.systemTreeList);
            // 
            // grcResult
            // 
            this.grcResult.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this.grcResult.Controls.Add(this.ImageListStock);

            this.grcResult.Dock = System.Windows.Forms.DockStyle.None;
            this.grcResult.Location = new System.Drawing.Point(235, 5);
            this.grcResult.Size = new System.Drawing.Size(405, 300);
            this.grcResult.Name = "grcResult";
            this.grcResult.TabIndex = 6;
            this.grcResult.Text = "待选产品列表";
            // 
            // ImageListStock
            //          
            this.ImageListStock.Margin = new System.Windows.Forms.Padding(0);

            this.ImageListStock.DrawMode = System.Windows.Forms.DrawMode.Normal;
            this.ImageListStock.SelectionMode = System.Windows.Forms.SelectionMode.One;
            this.ImageListStock.Font = new System.Drawing.Font("宋体", 10F);
            this.ImageListStock.Location = new System.Drawing.Point(0, 23);
            this.ImageListStock.ColumnWidth = 200;
            this.ImageListStock.MultiColumn = true;
            this.ImageListStock.Name = "ImageListStock";
            this.ImageListStock.Size = new System.Drawing.Size(405, 277);
            this.ImageListStock.TabIndex = 1;
            // 
            // txtStockSelect
            // 
            this.txtStockSelect.Location = new System.Drawing.Point(280, 311);
            this.txtStockSelect.Name = "txtStockSelect";
            this.txtStockSelect.Font = new System.Drawing.Font("宋体", 9F);
            this.txtStockSelect.ForeColor = System.Drawing.Color.FromArgb(25, 25, 25);
            this.txtStockSelect.Size = new System.Drawing.Size(150, 23);
            this.txtStockSelect.TabIndex = 13;
            this.txtStockSelect.Properties.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtStockSelect.Properties.Appearance.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            this.txtStockSelect.Properties.Appearance.ForeColor = System.Drawing.Color.Silver;
            this.txtStockSelect.Properties.Appearance.Options.UseBackColor = true;
            this.txtStockSelect.Properties.Appearance.Options.UseForeColor = true;
            this.txtStockSelect.Properties.NullText = "在此输入证券简称或编码";
            // 
            // btnSave
            // 
            this.btnSave.EMName = null;
            this.btnSave.Location = new System.Drawing.Point(450, 310);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(80, 25);
            this.btnSave.TabIndex = 12;
            this.btnSave.Text = "确定";
            // 
            // btnClosed
            // 
            this.btnClosed.EMName = null;
            this.btnClosed.Location = new System.Drawing.Point(550, 310);
            this.btnClosed.Name = "btnClosed";
            this.btnClosed.Size = new System.Drawing.Size(80, 25);
            this.btnClosed.TabIndex = 13;
            this.btnClosed.Text = "取消";
            // 
            // BlockManageMain
            // 
            this.Dock = System.Windows.Forms.DockStyle.Fill;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.EmXtraTabControl);
            this.Controls.Add(this.grcResult);
            this.Controls.Add(this.btnClosed);
            this.Controls.Add(this.btnSave);						
            this.DoubleBuffered = true;
            this.Name = "BlockManageMain";
            this.Size = new System.Drawing.Size(650, 340);
            ((System.ComponentModel.ISupportInitialize)(this.EmXtraTabControl)).EndInit();
            this.ResumeLayout(false);
        }


        #endregion
        private CyriTo.EMTabControl EmXtraTabControl;
        private CyriTo.EMTabPage sysTabPage;
        private CyriTo.EMTabPage userTabPage;
        private TorroVan.BlockTreeList.BlockTreeList systemTreeList;
        private TorroVan.BlockTreeList.BlockTreeList userTreeList;
        private WellaNia.XtraEditors.EMTextEdit txtStockSelect;
        private WellaNia.XtraBars.EMGroupControl grcResult;
        private System.Windows.Forms.ListBox ImageListStock;
        private WellaNia.XtraEditors.EMSimpleButton btnClosed;
        private WellaNia.XtraEditors.EMSimpleButton btnSave;
    }
}
