namespace PelveNor.BaseControl
{
    partial class AnalysisMainControl
    {
        #region 组件设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tbPanel = new System.Windows.Forms.TableLayoutPanel();
            this.panel1 = new DevExpress.XtraEditors.PanelControl();
            this.gcStockPool = new WellaNia.XtraGrid.EMGridControl();
            this.gvStockPool = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.SECURITYCODE = new DevExpress.XtraGrid.Columns.GridColumn();
            this.SECURITYSHORTNAME = new DevExpress.XtraGrid.Columns.GridColumn();
            this.ISCHECKED = new DevExpress.XtraGrid.Columns.GridColumn();
            this.chkItems = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.repositoryItemImageEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemImageEdit();
            this.repositoryItemPictureEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit();
            this.repositoryItemTextEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.bar1 = new DevExpress.XtraBars.Bar();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.btnFetchData = new DevExpress.XtraBars.BarButtonItem();
            this.btnShowData = new DevExpress.XtraBars.BarButtonItem();
            this.btnSave = new DevExpress.XtraBars.BarButtonItem();
            this.btnShowPara = new DevExpress.XtraBars.BarButtonItem();
            this.btnModifyPara = new DevExpress.XtraBars.BarButtonItem();
            this.btnUseDefaultParam = new DevExpress.XtraBars.BarButtonItem();
            this.btnDelIndicator = new DevExpress.XtraBars.BarButtonItem();
            this.btnClearIndicator = new DevExpress.XtraBars.BarButtonItem();
            this.btnDelRemark = new DevExpress.XtraBars.BarSubItem();
            this.barButtonItem14 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem15 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem16 = new DevExpress.XtraBars.BarButtonItem();
            this.btnIndexManager = new DevExpress.XtraBars.BarButtonItem();
            this.btnExportExcel = new DevExpress.XtraBars.BarButtonItem();
            this.btnCreateNewSheet = new DevExpress.XtraBars.BarButtonItem();
            this.btnHelper = new DevExpress.XtraBars.BarButtonItem();
            this.barCheckItem11 = new DevExpress.XtraBars.BarCheckItem();
            this.barButtonItem31 = new DevExpress.XtraBars.BarButtonItem();
            this.btnDeleteIndex1 = new DevExpress.XtraBars.BarButtonItem();
            this.btnClearIndexes1 = new DevExpress.XtraBars.BarButtonItem();
            ((System.ComponentModel.ISupportInitialize)(this.panel1)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gcStockPool)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvStockPool)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkItems)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            this.tbPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // barManager1
            // 
            this.barManager1.AllowCustomization = false;
            this.barManager1.AllowQuickCustomization = false;
            this.barManager1.AllowShowToolbarsPopup = false;
            this.barManager1.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.bar1});
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.Form = this;
            this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.btnFetchData,
            this.btnShowData,
            this.btnSave,
            this.btnShowPara,
            this.btnModifyPara,
            this.btnUseDefaultParam,
            this.btnDelIndicator,
            this.btnClearIndicator,
            this.btnDelRemark,
            this.barButtonItem14,
            this.barButtonItem15,
            this.barButtonItem16,
            this.btnIndexManager,
            this.btnExportExcel,
            this.btnCreateNewSheet,
            this.btnHelper,
            this.barCheckItem11,
            this.barButtonItem31,
            this.btnDeleteIndex1,
            this.btnClearIndexes1});
            this.barManager1.MaxItemId = 20;
            // 
            // bar1
            // 
            this.bar1.BarName = "Tools";
            this.bar1.DockCol = 0;
            this.bar1.DockRow = 0;
            this.bar1.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.bar1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.btnFetchData),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnShowData),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnSave),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnShowPara),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnModifyPara),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnUseDefaultParam),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnDelIndicator),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnClearIndicator),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnDelRemark),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnIndexManager),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnExportExcel),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnCreateNewSheet),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnHelper)});
            this.bar1.OptionsBar.AllowQuickCustomization = false;
            this.bar1.OptionsBar.DrawDragBorder = false;
            this.bar1.OptionsBar.UseWholeRow = true;
            this.bar1.Text = "Tools";
            // 
            // btnFetchData
            // 
            this.btnFetchData.Caption = "提取数据";
            this.btnFetchData.Id = 0;
            this.btnFetchData.Name = "btnFetchData";
            this.btnFetchData.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.btnFetchData.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.BtnFetchDataItemClick);
            // 
            // btnShowData
            // 
            this.btnShowData.Caption = "显示统计数据";
            this.btnShowData.Id = 1;
            this.btnShowData.Name = "btnShowData";
            this.btnShowData.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.btnShowData.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnShowData_CheckedChanged);
            // 
            // btnSave
            // 
            this.btnSave.Caption = "保存为我的模板";
            this.btnSave.Id = 2;
            this.btnSave.Name = "btnSave";
            this.btnSave.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.btnSave.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnSave_ItemClick);
            // 
            // btnShowPara
            // 
            this.btnShowPara.Caption = "隐藏参数";
            this.btnShowPara.Id = 3;
            this.btnShowPara.Name = "btnShowPara";
            this.btnShowPara.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.btnShowPara.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnShowPara_ItemClick);
            // 
            // btnModifyPara
            // 
            this.btnModifyPara.Caption = "修改参数";
            this.btnModifyPara.Id = 4;
            this.btnModifyPara.Name = "btnModifyPara";
            this.btnModifyPara.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.btnModifyPara.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnModifyPara_ItemClick);
            // 
            // btnUseDefaultParam
            // 
            this.btnUseDefaultParam.Caption = "默认参数";
            this.btnUseDefaultParam.Id = 5;
            this.btnUseDefaultParam.Name = "btnUseDefaultParam";
            this.btnUseDefaultParam.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.btnUseDefaultParam.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.btnUseDefaultParam.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnUseDefaultParam_ItemClick);
            // 
            // btnDelIndicator
            // 
            this.btnDelIndicator.Caption = "删除指标";
            this.btnDelIndicator.Id = 6;
            this.btnDelIndicator.Name = "btnDelIndicator";
            this.btnDelIndicator.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.btnDelIndicator.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnDelIndicator_ItemClick);
            // 
            // btnClearIndicator
            // 
            this.btnClearIndicator.Caption = "清空指标";
            this.btnClearIndicator.Id = 7;
            this.btnClearIndicator.Name = "btnClearIndicator";
            this.btnClearIndicator.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.btnClearIndicator.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnClearIndicator_ItemClick);
            // 
            // btnDelRemark
            // 
            this.btnDelRemark.Caption = "删除证券";
            this.btnDelRemark.Id = 8;
            this.btnDelRemark.Name = "btnDelRemark";
            this.btnDelRemark.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.btnDelRemark.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem14),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem15),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem16)});
            // 
            // barButtonItem14
            // 
            this.barButtonItem14.Caption = "删除选中证券";
            this.barButtonItem14.Id = 9;
            this.barButtonItem14.Name = "barButtonItem14";
            this.barButtonItem14.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.barButtonItem14.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem14_ItemClick);
            // 
            // barButtonItem15
            // 
            this.barButtonItem15.Caption = "删除未选中证券";
            this.barButtonItem15.Id = 10;
            this.barButtonItem15.Name = "barButtonItem15";
            this.barButtonItem15.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.barButtonItem15.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem15_ItemClick);
            // 
            // barButtonItem16
            // 
            this.barButtonItem16.Caption = "删除当前证券";
            this.barButtonItem16.Id = 11;
            this.barButtonItem16.Name = "barButtonItem16";
            this.barButtonItem16.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.barButtonItem16.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem16_ItemClick);
            // 
            // btnIndexManager
            // 
            this.btnIndexManager.Caption = "指标管理";
            this.btnIndexManager.Id = 12;
            this.btnIndexManager.Name = "btnIndexManager";
            this.btnIndexManager.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.btnIndexManager.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnIndexManage_ItemClick);
            // 
            // btnExportExcel
            // 
            this.btnExportExcel.Caption = "导出Excel";
            this.btnExportExcel.Id = 13;
            this.btnExportExcel.Name = "btnExportExcel";
            this.btnExportExcel.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.btnExportExcel.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnExportExcel_ItemClick);
            // 
            // btnCreateNewSheet
            // 
            this.btnCreateNewSheet.Caption = "新建Sheet";
            this.btnCreateNewSheet.Id = 14;
            this.btnCreateNewSheet.Name = "btnCreateNewSheet";
            this.btnCreateNewSheet.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.btnCreateNewSheet.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnCreateNewSheet_ItemClick);
            // 
            // btnHelper
            // 
            this.btnHelper.Caption = "帮助";
            this.btnHelper.Id = 15;
            this.btnHelper.Name = "btnHelper";
            this.btnHelper.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.btnHelper.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnHelper_ItemClick);
            // 
            // barCheckItem11
            // 
            this.barCheckItem11.Caption = "显示统计数据";
            this.barCheckItem11.Id = 16;
            this.barCheckItem11.Name = "barCheckItem11";
            // 
            // barButtonItem31
            // 
            this.barButtonItem31.Caption = "清空数据";
            this.barButtonItem31.Id = 17;
            this.barButtonItem31.Name = "barButtonItem31";
            this.barButtonItem31.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.barButtonItem31.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnClearResult_ItemClick);
            // 
            // btnDeleteIndex1
            // 
            this.btnDeleteIndex1.Caption = "删除指标";
            this.btnDeleteIndex1.Id = 18;
            this.btnDeleteIndex1.Name = "btnDeleteIndex1";
            this.btnDeleteIndex1.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.btnDeleteIndex1.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnDeleteIndex1_ItemClick);
            // 
            // btnClearIndexes1
            // 
            this.btnClearIndexes1.Caption = "清空指标";
            this.btnClearIndexes1.Id = 19;
            this.btnClearIndexes1.Name = "btnClearIndexes1";
            this.btnClearIndexes1.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.btnClearIndexes1.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnClearIndexes1_ItemClick);
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Size = new System.Drawing.Size(994, 29);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 650);
            this.barDockControlBottom.Size = new System.Drawing.Size(994, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 29);
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 621);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(994, 29);
            this.barDockControlRight.Size = new System.Drawing.Size(0, 621);
            // 
            // tbPanel
            // 
            this.tbPanel.ColumnCount = 1;
            this.tbPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tbPanel.Controls.Add(this.panel1, 0, 0);
            this.tbPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbPanel.Location = new System.Drawing.Point(0, 29);
            this.tbPanel.Margin = new System.Windows.Forms.Padding(0);
            this.tbPanel.Name = "tbPanel";
            this.tbPanel.RowCount = 2;
            this.tbPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tbPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tbPanel.Size = new System.Drawing.Size(994, 621);
            this.tbPanel.TabIndex = 0;
            // 
            // panel1
            // 
            this.panel1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panel1.Controls.Add(this.gcStockPool);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Margin = new System.Windows.Forms.Padding(0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(994, 548);
            this.panel1.TabIndex = 0;
            // 
            // gcStockPool
            // 
            this.gcStockPool.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gcStockPool.Location = new System.Drawing.Point(0, 0);
            this.gcStockPool.MainView = this.gvStockPool;
            this.gcStockPool.Margin = new System.Windows.Forms.Padding(0);
            this.gcStockPool.Name = "gcStockPool";
            this.gcStockPool.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.chkItems,
            this.repositoryItemImageEdit1,
            this.repositoryItemPictureEdit1,
            this.repositoryItemTextEdit1});
            this.gcStockPool.Size = new System.Drawing.Size(994, 531);
            this.gcStockPool.TabIndex = 0;
            this.gcStockPool.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvStockPool});
            this.gcStockPool.Click += new System.EventHandler(this.gcStcokPool_Click);
            this.gcStockPool.DoubleClick += new System.EventHandler(this.gcStockPool_DoubleClick);
            // 
            // gvStockPool
            // 
            this.gvStockPool.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.SECURITYCODE,
            this.SECURITYSHORTNAME,
            this.ISCHECKED});
            this.gvStockPool.GridControl = this.gcStockPool;
            this.gvStockPool.Name = "gvStockPool";
            this.gvStockPool.Click += new System.EventHandler(this.gvStockPool_Click);
            // 
            // SECURITYCODE
            // 
            this.SECURITYCODE.Caption = "证券代码";
            this.SECURITYCODE.FieldName = "SECURITYCODE";
            this.SECURITYCODE.Name = "SECURITYCODE";
            this.SECURITYCODE.OptionsColumn.AllowEdit = false;
            this.SECURITYCODE.Visible = true;
            this.SECURITYCODE.VisibleIndex = 0;
            this.SECURITYCODE.Width = 80;
            // 
            // SECURITYSHORTNAME
            // 
            this.SECURITYSHORTNAME.Caption = "证券简称";
            this.SECURITYSHORTNAME.FieldName = "SECURITYSHORTNAME";
            this.SECURITYSHORTNAME.Name = "SECURITYSHORTNAME";
            this.SECURITYSHORTNAME.OptionsColumn.AllowEdit = false;
            this.SECURITYSHORTNAME.Visible = true;
            this.SECURITYSHORTNAME.VisibleIndex = 1;
            this.SECURITYSHORTNAME.Width = 90;
            // 
            // ISCHECKED
            // 
            this.ISCHECKED.Caption = "选择";
            this.ISCHECKED.ColumnEdit = this.chkItems;
            this.ISCHECKED.FieldName = "ISCHECKED";
            this.ISCHECKED.Name = "ISCHECKED";
            this.ISCHECKED.Visible = true;
            this.ISCHECKED.VisibleIndex = 2;
            this.ISCHECKED.Width = 40;
            // 
            // chkItems
            // 
            this.chkItems.AutoHeight = false;
            this.chkItems.Name = "chkItems";
            // 
            // labelControl1
            // 
            this.labelControl1.Name = "labelControl1";
            // 
            // AnalysisMainControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tbPanel);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "AnalysisMainControl";
            this.Size = new System.Drawing.Size(994, 650);
            ((System.ComponentModel.ISupportInitialize)(this.panel1)).EndInit();
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gcStockPool)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvStockPool)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkItems)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            this.tbPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
