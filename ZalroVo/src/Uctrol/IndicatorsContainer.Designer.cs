namespace ZalroVo.Uctrol
{
    partial class IndicatorsContainer
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tlIndicators = new ZalroVo.Uctrol.MacroIndustryList();
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.xtraTabControl1 = new CyriTo.EMTabControl();
            this.xtraTabPage1 = new CyriTo.EMTabPage();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.sbtnCollaspe = new DevExpress.XtraEditors.SimpleButton();
            this.sbtnAddNewIndex = new DevExpress.XtraEditors.SimpleButton();
            this.sbtnSelectIndex = new DevExpress.XtraEditors.SimpleButton();
            this.sbtnAddNewIndex2 = new DevExpress.XtraEditors.SimpleButton();
            this.sbtnSelectIndex2 = new DevExpress.XtraEditors.SimpleButton();
            this.xtraTabPage2 = new CyriTo.EMTabPage();
            this.panelControl4 = new DevExpress.XtraEditors.PanelControl();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.btnDelDirectory = new DevExpress.XtraEditors.SimpleButton();
            this.btnAddDirectory = new DevExpress.XtraEditors.SimpleButton();
            this.btnAddCustom = new DevExpress.XtraEditors.SimpleButton();
            this.btnDelCustom = new DevExpress.XtraEditors.SimpleButton();
            this.xtraTabPage3 = new CyriTo.EMTabPage();
            this.xtraTabPage4 = new CyriTo.EMTabPage();
            this.StateimageList = new System.Windows.Forms.ImageList(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).BeginInit();
            this.xtraTabControl1.SuspendLayout();
            this.xtraTabPage1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.xtraTabPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl4)).BeginInit();
            this.panelControl4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            this.xtraTabPage3.SuspendLayout();
            this.xtraTabPage4.SuspendLayout();
            this.SuspendLayout();
            // 
            // tlIndicators
            // 
            this.tlIndicators.BackColor = ZalroVo.Utility.StyleHelper.BackgroudColor;
            this.tlIndicators.DataSource = null;
            this.tlIndicators.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlIndicators.EmColumnCaption = "指标树";
            this.tlIndicators.EmDataMember = "Name";
            this.tlIndicators.EmDataSource = null;
            this.tlIndicators.EmFilterDataSource = null;
            this.tlIndicators.EmIsShowCheckedBox = false;
            this.tlIndicators.EmIsShowFilterBar = false;
            this.tlIndicators.EmKeyFieldCategory = "Category";
            this.tlIndicators.EmKeyFieldName = "ID";
            this.tlIndicators.EmParentFieldName = "ParentID";
            this.tlIndicators.IsCustomDrawNode = true;
            this.tlIndicators.Location = new System.Drawing.Point(0, 0);
            this.tlIndicators.Margin = new System.Windows.Forms.Padding(0);
            this.tlIndicators.Name = "tlIndicators";
            this.tlIndicators.Size = new System.Drawing.Size(367, 291);
            // 
            // groupControl1
            // 
            this.groupControl1.Controls.Add(this.xtraTabControl1);
            this.groupControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupControl1.Location = new System.Drawing.Point(0, 0);
            this.groupControl1.Margin = new System.Windows.Forms.Padding(0);
            this.groupControl1.Name = "groupControl1";
            this.groupControl1.Size = new System.Drawing.Size(371, 370);
            this.groupControl1.Text = "";
            this.groupControl1.AppearanceCaption.ForeColor = System.Drawing.Color.FromArgb(93, 92, 109);
            this.groupControl1.AppearanceCaption.Font = new System.Drawing.Font(this.groupControl1.AppearanceCaption.Font.FontFamily, this.groupControl1.AppearanceCaption.Font.Size, System.Drawing.FontStyle.Bold);
            // 
            // xtraTabControl1
            // 
            this.xtraTabControl1.AlwaysShowClose = false;
            this.xtraTabControl1.AlwaysShowMenuGlyph = false;
            this.xtraTabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.xtraTabControl1.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.xtraTabControl1.HeaderPosition = CyriTo.TabHeaderPosition.Top;
            this.xtraTabControl1.Location = new System.Drawing.Point(0, 0);
            this.xtraTabControl1.Margin = new System.Windows.Forms.Padding(0);
            this.xtraTabControl1.Padding = new System.Windows.Forms.Padding(0);
            this.xtraTabControl1.LockTabControl = false;
            this.xtraTabControl1.NewBackColor = System.Drawing.Color.Empty;
            this.xtraTabControl1.SelectedTabPageIndex = 0;
            this.xtraTabControl1.ShowBorder = false;
            this.xtraTabControl1.CanZoom = true;
            this.xtraTabControl1.Size = new System.Drawing.Size(180, 345);
            this.xtraTabControl1.TabPages.AddRange(new CyriTo.EMTabPage[] {
            this.xtraTabPage1,
            this.xtraTabPage4,
            this.xtraTabPage2,
            this.xtraTabPage3});
            this.xtraTabControl1.TabHeaderStyle = CyriTo.TabHeaderStyle.HamburgerStyle;
            // 
            // xtraTabPage1
            // 
            this.xtraTabPage1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.xtraTabPage1.Controls.Add(this.tlIndicators);
            this.xtraTabPage1.Controls.Add(this.tableLayoutPanel1);
            this.xtraTabPage1.IsDrawn = true;
            this.xtraTabPage1.Selected = true;
            this.xtraTabPage1.Size = new System.Drawing.Size(180, 325);
            this.xtraTabPage1.Text = "待选指标";
            // 
            // xtraTabPage2
            // 
            this.xtraTabPage2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.xtraTabPage2.IsDrawn = true;
            this.xtraTabPage2.Size = new System.Drawing.Size(180, 325);
            this.xtraTabPage2.Text = "我的模板";
            // 
            // xtraTabPage3
            // 
            this.xtraTabPage3.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.xtraTabPage3.IsDrawn = true;
            this.xtraTabPage3.Size = new System.Drawing.Size(180, 325);
            this.xtraTabPage3.Text = "Choice模板";
            // 
            // xtraTabPage4
            // 
            this.xtraTabPage4.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.xtraTabPage4.IsDrawn = true;
            this.xtraTabPage4.Size = new System.Drawing.Size(180, 325);
            this.xtraTabPage4.Text = "我的指标";
            this.xtraTabPage4.Visible = false;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.BackColor = System.Drawing.Color.FromArgb(235, 236, 239);
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanel1.Controls.Add(this.sbtnCollaspe, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.sbtnAddNewIndex, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.sbtnSelectIndex, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 291);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 34F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(367, 34);
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.BackColor = System.Drawing.Color.FromArgb(235, 236, 239);
            this.tableLayoutPanel2.ColumnCount = 2;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel2.Controls.Add(this.sbtnAddNewIndex2, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this.sbtnSelectIndex2, 0, 0);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(0, 291);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 1;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 34F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(367, 34);
            // 
            // sbtnCollaspe
            // 
            this.sbtnCollaspe.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.sbtnCollaspe.Location = new System.Drawing.Point(267, 4);
            this.sbtnCollaspe.Size = new System.Drawing.Size(77, 26);
            this.sbtnCollaspe.Text = "恢复默认";
            this.sbtnCollaspe.Click += new System.EventHandler(this.SbtnCollaspeClick);
            // 
            // sbtnAddNewIndex
            // 
            this.sbtnAddNewIndex.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.sbtnAddNewIndex.Location = new System.Drawing.Point(144, 4);
            this.sbtnAddNewIndex.Size = new System.Drawing.Size(77, 26);
            this.sbtnAddNewIndex.Text = "增加指标";
            this.sbtnAddNewIndex.Click += new System.EventHandler(this.SbtnAddNewIndicatorClick);
            // 
            // sbtnSelectIndex
            // 
            this.sbtnSelectIndex.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.sbtnSelectIndex.Location = new System.Drawing.Point(22, 4);
            this.sbtnSelectIndex.Size = new System.Drawing.Size(77, 26);
            this.sbtnSelectIndex.Text = "指标查找";
            this.sbtnSelectIndex.Click += new System.EventHandler(this.SbtnSelectIndexClick);
            // 
            // sbtnAddNewIndex2
            // 
            this.sbtnAddNewIndex2.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.sbtnAddNewIndex2.Location = new System.Drawing.Point(144, 4);
            this.sbtnAddNewIndex2.Size = new System.Drawing.Size(77, 26);
            this.sbtnAddNewIndex2.Text = "增加指标";
            this.sbtnAddNewIndex2.Click += new System.EventHandler(this.SbtnAddNewIndicator2Click);
            // 
            // sbtnSelectIndex2
            // 
            this.sbtnSelectIndex2.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.sbtnSelectIndex2.Location = new System.Drawing.Point(22, 4);
            this.sbtnSelectIndex2.Size = new System.Drawing.Size(77, 26);
            this.sbtnSelectIndex2.Text = "指标查找";
            this.sbtnSelectIndex2.Click += new System.EventHandler(this.SbtnSelectIndexClick);
            // 
            // panelControl4
            // 
            this.panelControl4.Controls.Add(this.btnDelDirectory);
            this.panelControl4.Controls.Add(this.btnAddDirectory);
            this.panelControl4.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelControl4.Location = new System.Drawing.Point(0, 0);
            this.panelControl4.Size = new System.Drawing.Size(367, 34);
            // 
            // panelControl1
            // 
            this.panelControl1.Controls.Add(this.btnAddCustom);
            this.panelControl1.Controls.Add(this.btnDelCustom);
            this.panelControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelControl1.Location = new System.Drawing.Point(0, 0);
            this.panelControl1.Size = new System.Drawing.Size(367, 34);
            // 
            // btnDelDirectory
            // 
            this.btnDelDirectory.Location = new System.Drawing.Point(159, 6);
            this.btnDelDirectory.Name = "btnDelDirectory";
            this.btnDelDirectory.Size = new System.Drawing.Size(75, 23);
            this.btnDelDirectory.Text = "删除";
            this.btnDelDirectory.MouseClick += new System.Windows.Forms.MouseEventHandler(this.BtnDelDirectoryMouseClick);
            // 
            // btnAddCustom
            // 
            this.btnAddCustom.Location = new System.Drawing.Point(32, 6);
            this.btnAddCustom.Size = new System.Drawing.Size(75, 23);
            this.btnAddCustom.Text = "新建节点";
            this.btnAddCustom.MouseClick += new System.Windows.Forms.MouseEventHandler(this.btnAddCustomMouseClick);
            // 
            // btnDelCustom
            // 
            this.btnDelCustom.Location = new System.Drawing.Point(159, 6);
            this.btnDelCustom.Name = "btnDelCustom";
            this.btnDelCustom.Size = new System.Drawing.Size(75, 23);
            this.btnDelCustom.Text = "删除";
            this.btnDelCustom.MouseClick += new System.Windows.Forms.MouseEventHandler(this.btnDelCustomMouseClick);
            // 
            // btnAddDirectory
            // 
            this.btnAddDirectory.Location = new System.Drawing.Point(32, 6);
            this.btnAddDirectory.Size = new System.Drawing.Size(75, 23);
            this.btnAddDirectory.Text = "新建目录";
            this.btnAddDirectory.MouseClick += new System.Windows.Forms.MouseEventHandler(this.BtnAddDirectoryMouseClick);
            // 
            // StateimageList
            // 
            this.StateimageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth16Bit;
            this.StateimageList.ImageSize = new System.Drawing.Size(16, 16);
            this.StateimageList.TransparentColor = ZalroVo.Utility.StyleHelper.BackgroudColor;
            // 
            // IndicatorsContainer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupControl1);
            this.Size = new System.Drawing.Size(330, 370);
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).EndInit();
            this.xtraTabControl1.ResumeLayout(false);
            this.xtraTabPage1.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.xtraTabPage2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl4)).EndInit();
            this.panelControl4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            this.xtraTabPage3.ResumeLayout(false);
            this.xtraTabPage4.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        public ZalroVo.Uctrol.MacroIndustryList tlIndicators;
        public DevExpress.XtraEditors.GroupControl groupControl1;
        public CyriTo.EMTabControl xtraTabControl1;
        public CyriTo.EMTabPage xtraTabPage1;
        public CyriTo.EMTabPage xtraTabPage2;
        public CyriTo.EMTabPage xtraTabPage3;
        public CyriTo.EMTabPage xtraTabPage4;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private DevExpress.XtraEditors.SimpleButton sbtnCollaspe;
        private DevExpress.XtraEditors.SimpleButton sbtnAddNewIndex;
        private DevExpress.XtraEditors.SimpleButton sbtnSelectIndex;
        private DevExpress.XtraEditors.SimpleButton sbtnAddNewIndex2;
        private DevExpress.XtraEditors.SimpleButton sbtnSelectIndex2;
        private DevExpress.XtraEditors.PanelControl panelControl4;
        private DevExpress.XtraEditors.SimpleButton btnDelDirectory;
        private DevExpress.XtraEditors.SimpleButton btnAddDirectory;        
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraEditors.SimpleButton btnDelCustom;
        private DevExpress.XtraEditors.SimpleButton btnAddCustom;
        private System.Windows.Forms.ImageList StateimageList;
        #endregion
    }
}
