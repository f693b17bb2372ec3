using DevExpress.XtraEditors;

namespace ZalroVo
{
    public partial class MacroIndustryView
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            panel1 = new DevExpress.XtraEditors.PanelControl();
            panel2 = new DevExpress.XtraEditors.PanelControl();
            splitterControl1 = new DevExpress.XtraEditors.SplitterControl();
            pcTreeZone = new DevExpress.XtraEditors.PanelControl();
            barMenu = new DevExpress.XtraBars.Bar();
            btnGetIndicatorsValue = new DevExpress.XtraBars.BarButtonItem();
            btnHelperDoc = new DevExpress.XtraBars.BarButtonItem();
            btnExportData = new DevExpress.XtraBars.BarButtonItem();
            btnSetTime = new DevExpress.XtraBars.BarButtonItem();
            bt_SavMod = new DevExpress.XtraBars.BarSubItem();
            barOpenTemplateItem = new DevExpress.XtraBars.BarButtonItem();
            saveNewTemplateItem = new DevExpress.XtraBars.BarButtonItem();
            bt_Modiy = new DevExpress.XtraBars.BarSubItem();
            btnAddNewRow = new DevExpress.XtraBars.BarButtonItem();
            btnDel = new DevExpress.XtraBars.BarButtonItem();
            btnRename = new DevExpress.XtraBars.BarButtonItem();
            btnEditUnit = new DevExpress.XtraBars.BarButtonItem();
            btnEditFormular = new DevExpress.XtraBars.BarButtonItem();
            btnIndicataor = new DevExpress.XtraBars.BarSubItem();
            btnChangeFrequency = new DevExpress.XtraBars.BarButtonItem();
            btnCalculChanges = new DevExpress.XtraBars.BarButtonItem();
            btnSum = new DevExpress.XtraBars.BarButtonItem();
            btnAverage = new DevExpress.XtraBars.BarButtonItem();
            btnIndex = new DevExpress.XtraBars.BarButtonItem();
            btnMathMehod = new DevExpress.XtraBars.BarButtonItem();
            btnColumnAdjust = new DevExpress.XtraBars.BarSubItem();
            btnPostpone = new DevExpress.XtraBars.BarButtonItem();
            btnMakeupZone = new DevExpress.XtraBars.BarButtonItem();
            btnReplace = new DevExpress.XtraBars.BarButtonItem();
            btnCutByTime = new DevExpress.XtraBars.BarButtonItem();
            barButtonItem33 = new DevExpress.XtraBars.BarButtonItem();
            btnIndicarosMerge = new DevExpress.XtraBars.BarButtonItem();
            btnRound = new DevExpress.XtraBars.BarButtonItem();
            btnZoneSum = new DevExpress.XtraBars.BarButtonItem();
            btnStandard = new DevExpress.XtraBars.BarButtonItem();
            btnIndicatorCalculate = new DevExpress.XtraBars.BarSubItem();
            btnCalcaulateWithIndicator = new DevExpress.XtraBars.BarButtonItem();
            btnCalculateWithConst = new DevExpress.XtraBars.BarButtonItem();
            btnMutiIndicatorCalculte = new DevExpress.XtraBars.BarButtonItem();
            btnIndicatorCopy = new DevExpress.XtraBars.BarButtonItem();
            btnData = new DevExpress.XtraBars.BarSubItem();
            btnDataRotate = new DevExpress.XtraBars.BarButtonItem();
            btnDataEmptyRow = new DevExpress.XtraBars.BarButtonItem();
            btnDataLocate = new DevExpress.XtraBars.BarButtonItem();
            btnDataFomat = new DevExpress.XtraBars.BarButtonItem();
            btnDataStats = new DevExpress.XtraBars.BarButtonItem();
            btnDataNewObserver = new DevExpress.XtraBars.BarButtonItem();
            btnDataEditCell = new DevExpress.XtraBars.BarButtonItem();
            btnDataDeleteCell = new DevExpress.XtraBars.BarButtonItem();
            btnDataRevert = new DevExpress.XtraBars.BarButtonItem();
            standaloneBarDockControl1 = new DevExpress.XtraBars.StandaloneBarDockControl();
            barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            barButtonItem4 = new DevExpress.XtraBars.BarButtonItem();
            barButtonItem5 = new DevExpress.XtraBars.BarButtonItem();
            barButtonItem6 = new DevExpress.XtraBars.BarButtonItem();
            barButtonItem7 = new DevExpress.XtraBars.BarButtonItem();
            barButtonItem8 = new DevExpress.XtraBars.BarButtonItem();
            barButtonItem9 = new DevExpress.XtraBars.BarButtonItem();
            barButtonItem10 = new DevExpress.XtraBars.BarButtonItem();
            barButtonItem11 = new DevExpress.XtraBars.BarButtonItem();
            barButtonItem12 = new DevExpress.XtraBars.BarButtonItem();
            barButtonItem13 = new DevExpress.XtraBars.BarButtonItem();
            barButtonItem14 = new DevExpress.XtraBars.BarButtonItem();
            barSubItem2 = new DevExpress.XtraBars.BarSubItem();
            barListItem2 = new DevExpress.XtraBars.BarListItem();
            barToolbarsListItem1 = new DevExpress.XtraBars.BarToolbarsListItem();
            repositoryItemTextEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            gcIndicators = new DevExpress.XtraGrid.GridControl();
            gvIndicators = new DevExpress.XtraGrid.Views.Grid.GridView();
            gridColumn1 = new DevExpress.XtraGrid.Columns.GridColumn();
            repositoryItemTextEdit2 = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            gridColumn4 = new DevExpress.XtraGrid.Columns.GridColumn();
            gridColumn2 = new DevExpress.XtraGrid.Columns.GridColumn();
            gridColumn5 = new DevExpress.XtraGrid.Columns.GridColumn();
            gridColumn6 = new DevExpress.XtraGrid.Columns.GridColumn();
            gridColumn7 = new DevExpress.XtraGrid.Columns.GridColumn();
            gridColumn8 = new DevExpress.XtraGrid.Columns.GridColumn();
            gridColumn9 = new DevExpress.XtraGrid.Columns.GridColumn();
            gridColumn3 = new DevExpress.XtraGrid.Columns.GridColumn();
            gridColumn10 = new DevExpress.XtraGrid.Columns.GridColumn();
            xtraTabControl2 = new CyriTo.EMTabControl();
            xtraTabPage4 = new CyriTo.EMTabPage();
            canCloseLabel = new ZalroVo.Uctrol.CustomUserControl.CanCloseLabel();
            gcIndicatorsValues = new DevExpress.XtraGrid.GridControl();
            gvIndicatorsValues = new DevExpress.XtraGrid.Views.Grid.GridView();
            indicatorValuesItemTextEdit = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            xtraTabPage5 = new CyriTo.EMTabPage();
            cMenuPoint = new System.Windows.Forms.ContextMenuStrip(components);
            ToolStripMenuItemGetValue = new System.Windows.Forms.ToolStripMenuItem();
            toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            toolStripMenuItemClearAll = new System.Windows.Forms.ToolStripMenuItem();
            ToolStripMenuItemDelPoint = new System.Windows.Forms.ToolStripMenuItem();
            ToolStripMenuItemAddNewRow = new System.Windows.Forms.ToolStripMenuItem();
            ToolStripMenuItemSelAllRow = new System.Windows.Forms.ToolStripMenuItem();
            toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            ToolStripMenuItemOpenMod = new System.Windows.Forms.ToolStripMenuItem();
            ToolStripMenuItemSavMod = new System.Windows.Forms.ToolStripMenuItem();
            ToolStripMenuItemAddToCustom = new System.Windows.Forms.ToolStripMenuItem();
            toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            ToolStripMenuItemEditName = new System.Windows.Forms.ToolStripMenuItem();
            ToolStripMenuItemEditDW = new System.Windows.Forms.ToolStripMenuItem();
            ToolStripMenuItemEditFormular = new System.Windows.Forms.ToolStripMenuItem();
            ToolStripMenuItemAddRead = new System.Windows.Forms.ToolStripMenuItem();
            toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            ToolStripMenuItemFrequence = new System.Windows.Forms.ToolStripMenuItem();
            ToolStripMenuItemComputVariance = new System.Windows.Forms.ToolStripMenuItem();
            ToolStripMenuItemSum = new System.Windows.Forms.ToolStripMenuItem();
            ToolStripMenuItemModifyYun = new System.Windows.Forms.ToolStripMenuItem();
            ToolStripMenuItemIndex = new System.Windows.Forms.ToolStripMenuItem();
            ToolStripMenuItemMathFunction = new System.Windows.Forms.ToolStripMenuItem();
            ToolStripMenuItemColumnAdjust = new System.Windows.Forms.ToolStripMenuItem();
            ToolStripMenuItemAfterPosition = new System.Windows.Forms.ToolStripMenuItem();
            ToolStripMenuItemSupplementPeriod = new System.Windows.Forms.ToolStripMenuItem();
            ToolStripMenuItemReplace = new System.Windows.Forms.ToolStripMenuItem();
            ToolStripMenuItemSubstractSample = new System.Windows.Forms.ToolStripMenuItem();
            ToolStripMenuItemIndicatorMerge = new System.Windows.Forms.ToolStripMenuItem();
            ToolStripMenuItemRound = new System.Windows.Forms.ToolStripMenuItem();
            ToolStripMenuItemPeriodSum = new System.Windows.Forms.ToolStripMenuItem();
            ToolStripMenuItemStandard = new System.Windows.Forms.ToolStripMenuItem();
            ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            ToolStripMenuItemIndicatorBetweenCompute = new System.Windows.Forms.ToolStripMenuItem();
            ToolStripMenuItemIndicatorConst = new System.Windows.Forms.ToolStripMenuItem();
            ToolStripMenuItemMultiIndicator = new System.Windows.Forms.ToolStripMenuItem();
            ToolStripMenuItemIndicatorCopy = new System.Windows.Forms.ToolStripMenuItem();
            pcRightTop = new DevExpress.XtraEditors.PanelControl();
            tsAddPoint = new System.Windows.Forms.ToolStripMenuItem();
            cMenuTree = new System.Windows.Forms.ContextMenuStrip(components);
            ToolStripMenuItemDisplayEmpty = new System.Windows.Forms.ToolStripMenuItem();
            toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
            ToolStripMenuItemSetDate = new System.Windows.Forms.ToolStripMenuItem();
            ToolStripMenuItemDateFormat = new System.Windows.Forms.ToolStripMenuItem();
            toolStripMenuItem4 = new System.Windows.Forms.ToolStripSeparator();
            ToolStripMenuItemColumnWidth = new System.Windows.Forms.ToolStripMenuItem();
            ToolStripMenuDataLocateItem = new System.Windows.Forms.ToolStripMenuItem();
            ToolStripMenuItemDataFormat = new System.Windows.Forms.ToolStripMenuItem();
            ToolStripMenuItemDataStatitus = new System.Windows.Forms.ToolStripMenuItem();
            toolStripMenuItem5 = new System.Windows.Forms.ToolStripSeparator();
            ToolStripMenuItemExport = new System.Windows.Forms.ToolStripMenuItem();
            ToolStripMenuItemCopySelected = new System.Windows.Forms.ToolStripMenuItem();
            ToolStripMenuItemWatchPicture = new System.Windows.Forms.ToolStripMenuItem();
            toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            ToolStripMenuItemAddWatchPoint = new System.Windows.Forms.ToolStripMenuItem();
            ToolStripMenuItemEditCell = new System.Windows.Forms.ToolStripMenuItem();
            ToolStripMenuItemDeleteCell = new System.Windows.Forms.ToolStripMenuItem();
            ToolStripMenuItemDataRestore = new System.Windows.Forms.ToolStripMenuItem();
            toolStripSeparator = new System.Windows.Forms.ToolStripSeparator();
            ToolStripMenuItemDeleteColumn = new System.Windows.Forms.ToolStripMenuItem();
            cMenuDelMod = new System.Windows.Forms.ContextMenuStrip(components);
            toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            pcRightButtom = new DevExpress.XtraEditors.PanelControl();
            splitterControl2 = new DevExpress.XtraEditors.SplitterControl();
            pcRightMid = new DevExpress.XtraEditors.PanelControl();
            pcRightmiddlebottom = new DevExpress.XtraEditors.PanelControl();
            lblIndicatorInfo = new DevExpress.XtraEditors.LabelControl();
            barManager1 = new DevExpress.XtraBars.BarManager(components);
            ((System.ComponentModel.ISupportInitialize)(barManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(repositoryItemTextEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(repositoryItemTextEdit2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(indicatorValuesItemTextEdit)).BeginInit();
            canCloseLabel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(gvIndicatorsValues)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(gcIndicatorsValues)).BeginInit();
            gcIndicatorsValues.SuspendLayout();
            xtraTabPage4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(xtraTabControl2)).BeginInit();
            xtraTabControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(gvIndicators)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(gcIndicators)).BeginInit();
            gcIndicators.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(pcRightmiddlebottom)).BeginInit();
            pcRightmiddlebottom.SuspendLayout();
            standaloneBarDockControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(pcRightButtom)).BeginInit();
            pcRightButtom.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(pcRightMid)).BeginInit();
            pcRightMid.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(pcRightTop)).BeginInit();
            pcRightTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(pcTreeZone)).BeginInit();
            pcTreeZone.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(panel1)).BeginInit();
            panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(panel2)).BeginInit();
            panel2.SuspendLayout();
            splitterControl1.SuspendLayout();
            SuspendLayout();
            // 
            // panel1
            // 
            panel1.Controls.Add(pcTreeZone);
            panel1.Dock = System.Windows.Forms.DockStyle.Left;
            panel1.Location = new System.Drawing.Point(0, 0);
            panel1.Margin = new System.Windows.Forms.Padding(0);
            panel1.Padding = new System.Windows.Forms.Padding(0);
            panel1.Size = new System.Drawing.Size(330, 588);
            panel1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            panel1.Appearance.BackColor = System.Drawing.Color.White;
            panel1.Appearance.Options.UseBackColor = true;
            // 
            // panel2
            // 
            panel2.Controls.Add(pcRightButtom);
            panel2.Controls.Add(splitterControl2);
            panel2.Controls.Add(pcRightMid);
            panel2.Controls.Add(pcRightTop);
            panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            panel2.Location = new System.Drawing.Point(350, 0);
            panel2.Margin = new System.Windows.Forms.Padding(0);
            panel2.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
            panel2.Size = new System.Drawing.Size(710, 588);
            panel2.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            panel2.Appearance.BackColor = System.Drawing.Color.White;
            panel2.Appearance.Options.UseBackColor = true;
            // 
            // splitterControl1
            // 
            splitterControl1.Dock = System.Windows.Forms.DockStyle.Left;
            splitterControl1.Location = new System.Drawing.Point(330, 0);
            splitterControl1.Size = new System.Drawing.Size(3, 588);
            // 
            // pcTreeZone
            // 
            pcTreeZone.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            pcTreeZone.Dock = System.Windows.Forms.DockStyle.Fill;
            pcTreeZone.Location = new System.Drawing.Point(0, 0);
            pcTreeZone.Margin = new System.Windows.Forms.Padding(0);
            pcTreeZone.Padding = new System.Windows.Forms.Padding(0);
            pcTreeZone.Width = 330;
            // 
            // barManager1
            // 
            barManager1.Bars.AddRange(new DevExpress.XtraBars.Bar[] { barMenu });
            barManager1.DockControls.Add(barDockControlTop);
            barManager1.DockControls.Add(barDockControlBottom);
            barManager1.DockControls.Add(barDockControlLeft);
            barManager1.DockControls.Add(barDockControlRight);
            barManager1.DockControls.Add(standaloneBarDockControl1);
            barManager1.Form = this;
            barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] { btnGetIndicatorsValue, btnHelperDoc, btnExportData, barButtonItem4, barButtonItem5, barButtonItem7, barButtonItem8, barButtonItem9, barButtonItem10, barButtonItem14, barButtonItem11, barButtonItem12, barButtonItem13, btnSetTime, bt_SavMod, bt_Modiy, btnIndicataor, btnData, barOpenTemplateItem, saveNewTemplateItem, btnDel, btnRename, btnEditUnit, btnEditFormular, btnChangeFrequency, btnCalculChanges, btnSum, btnAverage, btnIndex, btnMathMehod, btnColumnAdjust, btnIndicatorCalculate, btnMutiIndicatorCalculte, btnIndicatorCopy, btnPostpone, btnMakeupZone, btnReplace, btnCutByTime, barButtonItem33, btnIndicarosMerge, btnRound, btnZoneSum, btnStandard, btnCalcaulateWithIndicator, btnCalculateWithConst, btnDataRotate, btnDataEmptyRow, btnDataFomat, btnDataStats, btnDataNewObserver, btnDataEditCell, btnDataDeleteCell, btnDataRevert, btnDataLocate, barSubItem2, barListItem2, barToolbarsListItem1 });
            barManager1.MaxItemId = 80;
            barManager1.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] { repositoryItemTextEdit1 });
            barManager1.AllowQuickCustomization = false;
            barManager1.AllowCustomization = false;
            barManager1.AllowShowToolbarsPopup = false;
            barManager1.AllowMoveBarOnToolbar = false;
            barManager1.AllowItemAnimatedHighlighting = false;
            // 
            // barMenu
            // 
            barMenu.DockCol = 0;
            barMenu.DockRow = 0;
            barMenu.DockStyle = DevExpress.XtraBars.BarDockStyle.Standalone;
            barMenu.FloatLocation = new System.Drawing.Point(290, 194);
            barMenu.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] { new DevExpress.XtraBars.LinkPersistInfo(btnGetIndicatorsValue, true), new DevExpress.XtraBars.LinkPersistInfo(btnExportData, true), new DevExpress.XtraBars.LinkPersistInfo(btnSetTime, true), new DevExpress.XtraBars.LinkPersistInfo(bt_SavMod, true), new DevExpress.XtraBars.LinkPersistInfo(bt_Modiy, true), new DevExpress.XtraBars.LinkPersistInfo(btnIndicataor, true), new DevExpress.XtraBars.LinkPersistInfo(btnData, true), new DevExpress.XtraBars.LinkPersistInfo(btnHelperDoc, true) });
            barMenu.OptionsBar.AllowQuickCustomization = false;
            barMenu.OptionsBar.DrawDragBorder = false;
            barMenu.OptionsBar.UseWholeRow = true;
            barMenu.StandaloneBarDockControl = standaloneBarDockControl1;
            barMenu.OptionsBar.DisableClose = true;
            barMenu.OptionsBar.DisableCustomization = true;
            // 
            // btnGetIndicatorsValue
            // 
            btnGetIndicatorsValue.Caption = "提取数据";
            btnGetIndicatorsValue.Id = 0;
            btnGetIndicatorsValue.Enabled = false;
            btnGetIndicatorsValue.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            btnGetIndicatorsValue.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(btnGetIndicatorsValue_ItemClick);
            // 
            // btnHelperDoc
            // 
            btnHelperDoc.Caption = "使用帮助";
            btnHelperDoc.Id = 199;
            btnHelperDoc.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            btnHelperDoc.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(btnHelperDoc_ItemClick);
            // 
            // btnExportData
            // 
            btnExportData.Caption = "导出数据";
            btnExportData.Enabled = false;
            btnExportData.Id = 1;
            btnExportData.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            btnExportData.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(btnExportData_ItemClick);
            // 
            // btnSetTime
            // 
            btnSetTime.Caption = "设置日期";
            btnSetTime.Enabled = false;
            btnSetTime.Id = 16;
            btnSetTime.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            btnSetTime.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(btnSetTime_ItemClick);
            // 
            // bt_SavMod
            // 
            bt_SavMod.Caption = "模板管理";
            bt_SavMod.Id = 28;
            bt_SavMod.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] { new DevExpress.XtraBars.LinkPersistInfo(barOpenTemplateItem), new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, saveNewTemplateItem, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph) });
            bt_SavMod.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            // 
            // barOpenTemplateItem
            // 
            barOpenTemplateItem.Caption = "打开模板     Ctrl + O ";
            barOpenTemplateItem.Id = 33;
            barOpenTemplateItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(barOpenTemplateItem_ItemClick);
            // 
            // saveNewTemplateItem
            // 
            saveNewTemplateItem.Caption = "保存模板     Ctrl + S ";
            saveNewTemplateItem.Id = 34;
            saveNewTemplateItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(SaveNewTemplateItemItemClick);
            // 
            // bt_Modiy
            // 
            bt_Modiy.Caption = "编辑";
            bt_Modiy.Id = 29;
            bt_Modiy.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] { new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, btnDel, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph), new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, btnRename, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph), new DevExpress.XtraBars.LinkPersistInfo(btnEditUnit, true), new DevExpress.XtraBars.LinkPersistInfo(btnEditFormular) });
            bt_Modiy.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            // 
            // btnAddNewRow
            // 
            btnAddNewRow.Caption = "增加空行    Ins";
            btnAddNewRow.Id = 35;
            btnAddNewRow.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(btnAddNewRow_ItemClick);
            // 
            // btnDel
            // 
            btnDel.Caption = "删除指标    Del";
            btnDel.Id = 36;
            btnDel.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(btnDel_ItemClick);
            // 
            // btnRename
            // 
            btnRename.Caption = "编辑名称    F2";
            btnRename.Id = 37;
            btnRename.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(btnRename_ItemClick);
            // 
            // btnEditUnit
            // 
            btnEditUnit.Caption = "编辑单位";
            btnEditUnit.Id = 38;
            btnEditUnit.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(btnEditUnit_ItemClick);
            // 
            // btnEditFormular
            // 
            btnEditFormular.Caption = "编辑公式";
            btnEditFormular.Id = 39;
            btnEditFormular.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(btnEditFormular_ItemClick);
            // 
            // btnIndicataor
            // 
            btnIndicataor.Caption = "指标";
            btnIndicataor.Id = 30;
            btnIndicataor.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] { new DevExpress.XtraBars.LinkPersistInfo(btnChangeFrequency), new DevExpress.XtraBars.LinkPersistInfo(btnCalculChanges), new DevExpress.XtraBars.LinkPersistInfo(btnSum), new DevExpress.XtraBars.LinkPersistInfo(btnAverage), new DevExpress.XtraBars.LinkPersistInfo(btnIndex), new DevExpress.XtraBars.LinkPersistInfo(btnMathMehod), new DevExpress.XtraBars.LinkPersistInfo(btnColumnAdjust), new DevExpress.XtraBars.LinkPersistInfo(btnIndicatorCalculate), new DevExpress.XtraBars.LinkPersistInfo(btnMutiIndicatorCalculte, true), new DevExpress.XtraBars.LinkPersistInfo(btnIndicatorCopy) });
            btnIndicataor.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            // 
            // btnChangeFrequency
            // 
            btnChangeFrequency.Caption = "变频";
            btnChangeFrequency.Id = 41;
            btnChangeFrequency.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(btnChangeFrequency_ItemClick);
            // 
            // btnCalculChanges
            // 
            btnCalculChanges.Caption = "计算变化";
            btnCalculChanges.Id = 42;
            btnCalculChanges.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(btnCalculChanges_ItemClick);
            // 
            // btnSum
            // 
            btnSum.Caption = "求和";
            btnSum.Id = 43;
            btnSum.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(btnSum_ItemClick);
            // 
            // btnAverage
            // 
            btnAverage.Caption = "修匀";
            btnAverage.Id = 44;
            btnAverage.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(btnAverage_ItemClick);
            // 
            // btnIndex
            // 
            btnIndex.Caption = "指数化";
            btnIndex.Id = 45;
            btnIndex.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(btnIndex_ItemClick);
            // 
            // btnMathMehod
            // 
            btnMathMehod.Caption = "数学函数";
            btnMathMehod.Id = 46;
            btnMathMehod.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(btnMathMehod_ItemClick);
            // 
            // btnColumnAdjust
            // 
            btnColumnAdjust.Caption = "列调整";
            btnColumnAdjust.Id = 48;
            btnColumnAdjust.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] { new DevExpress.XtraBars.LinkPersistInfo(btnPostpone), new DevExpress.XtraBars.LinkPersistInfo(btnMakeupZone), new DevExpress.XtraBars.LinkPersistInfo(btnReplace), new DevExpress.XtraBars.LinkPersistInfo(btnCutByTime), new DevExpress.XtraBars.LinkPersistInfo(barButtonItem33), new DevExpress.XtraBars.LinkPersistInfo(btnIndicarosMerge), new DevExpress.XtraBars.LinkPersistInfo(btnRound), new DevExpress.XtraBars.LinkPersistInfo(btnZoneSum), new DevExpress.XtraBars.LinkPersistInfo(btnStandard) });
            // 
            // btnPostpone
            // 
            btnPostpone.Caption = "后置";
            btnPostpone.Id = 52;
            btnPostpone.Name = "btnPostpone";
            btnPostpone.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(btnPostpone_ItemClick);
            // 
            // btnMakeupZone
            // 
            btnMakeupZone.Caption = "补充区间";
            btnMakeupZone.Id = 53;
            btnMakeupZone.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(btnMakeupZone_ItemClick);
            // 
            // btnReplace
            // 
            btnReplace.Caption = "替换数据";
            btnReplace.Id = 54;
            btnReplace.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(btnReplace_ItemClick);
            // 
            // btnCutByTime
            // 
            btnCutByTime.Caption = "抽取样本";
            btnCutByTime.Id = 55;
            btnCutByTime.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(btnCutByTime_ItemClick);
            // 
            // barButtonItem33
            // 
            barButtonItem33.Caption = "改变样本";
            barButtonItem33.Id = 56;
            barButtonItem33.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            // 
            // btnIndicarosMerge
            // 
            btnIndicarosMerge.Caption = "指标合并";
            btnIndicarosMerge.Id = 57;
            btnIndicarosMerge.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(btnIndicarosMerge_ItemClick);
            // 
            // btnRound
            // 
            btnRound.Caption = "四舍五入";
            btnRound.Id = 58;
            btnRound.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(btnRound_ItemClick);
            // 
            // btnZoneSum
            // 
            btnZoneSum.AccessibleDescription = "btnZoneSum";
            btnZoneSum.Caption = "区间求和";
            btnZoneSum.Id = 59;
            btnZoneSum.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(btnZoneSum_ItemClick);
            // 
            // btnStandard
            // 
            btnStandard.Caption = "标准化";
            btnStandard.Id = 60;
            btnStandard.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(btnStandard_ItemClick);
            // 
            // btnIndicatorCalculate
            // 
            btnIndicatorCalculate.Caption = "指标运算";
            btnIndicatorCalculate.Id = 49;
            btnIndicatorCalculate.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] { new DevExpress.XtraBars.LinkPersistInfo(btnCalcaulateWithIndicator), new DevExpress.XtraBars.LinkPersistInfo(btnCalculateWithConst) });
            // 
            // btnCalcaulateWithIndicator
            // 
            btnCalcaulateWithIndicator.Caption = "指标间运算";
            btnCalcaulateWithIndicator.Id = 61;
            btnCalcaulateWithIndicator.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(btnCalcaulateWithIndicator_ItemClick);
            // 
            // btnCalculateWithConst
            // 
            btnCalculateWithConst.Caption = "指标与常数运算";
            btnCalculateWithConst.Id = 62;
            btnCalculateWithConst.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(btnCalculateWithConst_ItemClick);
            // 
            // btnMutiIndicatorCalculte
            // 
            btnMutiIndicatorCalculte.Caption = "多指标计算";
            btnMutiIndicatorCalculte.Id = 50;
            btnMutiIndicatorCalculte.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(btnMutiIndicatorCalculte_ItemClick);
            // 
            // btnIndicatorCopy
            // 
            btnIndicatorCopy.Caption = "指标复制";
            btnIndicatorCopy.Id = 51;
            btnIndicatorCopy.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(btnIndicatorCopy_ItemClick);
            // 
            // btnData
            // 
            btnData.Caption = "数据";
            btnData.Enabled = false;
            btnData.Id = 31;
            btnData.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] { new DevExpress.XtraBars.LinkPersistInfo(btnDataRotate), new DevExpress.XtraBars.LinkPersistInfo(btnDataEmptyRow), new DevExpress.XtraBars.LinkPersistInfo(btnDataLocate, true), new DevExpress.XtraBars.LinkPersistInfo(btnDataFomat), new DevExpress.XtraBars.LinkPersistInfo(btnDataStats), new DevExpress.XtraBars.LinkPersistInfo(btnDataNewObserver, true), new DevExpress.XtraBars.LinkPersistInfo(btnDataEditCell), new DevExpress.XtraBars.LinkPersistInfo(btnDataDeleteCell), new DevExpress.XtraBars.LinkPersistInfo(btnDataRevert) });
            btnData.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            // 
            // btnDataRotate
            // 
            btnDataRotate.Caption = "旋转";
            btnDataRotate.Id = 63;
            btnDataRotate.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(btnDataRotate_ItemClick);
            // 
            // btnDataEmptyRow
            // 
            btnDataEmptyRow.Caption = "显示空行";
            btnDataEmptyRow.Id = 64;
            btnDataEmptyRow.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(btnDataEmptyRow_ItemClick);
            // 
            // btnDataLocate
            // 
            btnDataLocate.Caption = "数据定位    Ctrl + G";
            btnDataLocate.Id = 72;
            btnDataLocate.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(btnDataLocate_ItemClick);
            // 
            // btnDataFomat
            // 
            btnDataFomat.Caption = "数据格式";
            btnDataFomat.Id = 65;
            btnDataFomat.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(btnDataFomat_ItemClick);
            // 
            // btnDataStats
            // 
            btnDataStats.Caption = "数据统计";
            btnDataStats.Id = 66;
            btnDataStats.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(btnDataStats_ItemClick);
            // 
            // btnDataNewObserver
            // 
            btnDataNewObserver.Caption = "新观察点";
            btnDataNewObserver.Id = 67;
            btnDataNewObserver.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(btnDataNewObserver_ItemClick);
            // 
            // btnDataEditCell
            // 
            btnDataEditCell.Caption = "编辑单元格";
            btnDataEditCell.Id = 68;
            btnDataEditCell.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(btnDataEditCell_ItemClick);
            // 
            // btnDataDeleteCell
            // 
            btnDataDeleteCell.Caption = "清空单元格";
            btnDataDeleteCell.Id = 69;
            btnDataDeleteCell.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(btnDataDeleteCell_ItemClick);
            // 
            // btnDataRevert
            // 
            btnDataRevert.Caption = "数据还原";
            btnDataRevert.Id = 71;
            btnDataRevert.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(btnDataRevert_ItemClick);
            // 
            // standaloneBarDockControl1
            // 
            standaloneBarDockControl1.CausesValidation = false;
            standaloneBarDockControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            standaloneBarDockControl1.Location = new System.Drawing.Point(0, 0);
            // 
            // barButtonItem4
            // 
            barButtonItem4.Caption = "删除";
            barButtonItem4.Id = 4;
            // 
            // barButtonItem5
            // 
            barButtonItem5.Caption = "删除指标";
            barButtonItem5.Id = 5;
            // 
            // barButtonItem6
            // 
            barButtonItem6.Caption = "增加空行";
            barButtonItem6.Id = 6;
            // 
            // barButtonItem7
            // 
            barButtonItem7.Caption = "全部选中";
            barButtonItem7.Id = 7;
            // 
            // barButtonItem8
            // 
            barButtonItem8.Caption = "新建模板";
            barButtonItem8.Id = 8;
            // 
            // barButtonItem9
            // 
            barButtonItem9.Caption = "打开模板";
            barButtonItem9.Id = 9;
            // 
            // barButtonItem10
            // 
            barButtonItem10.Caption = "保存模板";
            barButtonItem10.Id = 10;
            // 
            // barButtonItem14
            // 
            barButtonItem14.Caption = "添加到我的指标";
            barButtonItem14.Id = 14;
            // 
            // barButtonItem11
            // 
            barButtonItem11.Caption = "编辑名称";
            barButtonItem11.Id = 11;
            // 
            // barButtonItem12
            // 
            barButtonItem12.Caption = "编辑单位";
            barButtonItem12.Id = 12;
            // 
            // barButtonItem13
            // 
            barButtonItem13.Caption = "增加用户注释";
            barButtonItem13.Id = 13;
            // 
            // barSubItem2
            // 
            barSubItem2.Caption = " 增加指标";
            barSubItem2.Id = 73;
            barSubItem2.Name = "barSubItem2";
            // 
            // barListItem2
            // 
            barListItem2.Caption = "增加指标";
            barListItem2.Id = 74;
            // 
            // barToolbarsListItem1
            // 
            barToolbarsListItem1.Caption = "123";
            barToolbarsListItem1.Id = 75;
            // 
            // repositoryItemTextEdit1
            // 
            repositoryItemTextEdit1.AutoHeight = false;
            // 
            // gcIndicators
            // 
            gcIndicators.Dock = System.Windows.Forms.DockStyle.Fill;
            gcIndicators.MainView = gvIndicators;
            gcIndicators.Margin = new System.Windows.Forms.Padding(0);
            gcIndicators.MenuManager = barManager1;
            gcIndicators.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] { repositoryItemTextEdit2 });
            gcIndicators.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { gvIndicators });
            // 
            // gvIndicators
            // 
            gvIndicators.Appearance.SelectedRow.BackColor = CyriTo.EMColor.TableSelectedRowBackColor;
            gvIndicators.Appearance.SelectedRow.Options.UseBackColor = true;
            gvIndicators.Appearance.FocusedCell.BackColor = CyriTo.EMColor.TableSelectedRowBackColor;
            gvIndicators.Appearance.FocusedCell.BackColor2 = CyriTo.EMColor.TableSelectedRowBackColor;
            gvIndicators.Appearance.FocusedCell.ForeColor = CyriTo.EMColor.TableSelectedRowForeColor;
            gvIndicators.Appearance.FocusedCell.Options.UseBackColor = true;
            gvIndicators.Appearance.FocusedCell.Options.UseForeColor = true;
            gvIndicators.Appearance.FocusedRow.BackColor = CyriTo.EMColor.TableSelectedRowBackColor;
            gvIndicators.Appearance.FocusedRow.BackColor2 = CyriTo.EMColor.TableSelectedRowBackColor;
            gvIndicators.Appearance.FocusedRow.ForeColor = CyriTo.EMColor.TableSelectedRowForeColor;
            gvIndicators.Appearance.FocusedRow.Options.UseBackColor = true;
            gvIndicators.Appearance.FocusedRow.Options.UseForeColor = true;
            gvIndicators.Appearance.GroupPanel.BackColor = CyriTo.EMColor.TableSelectedRowBackColor;
            gvIndicators.Appearance.GroupPanel.Options.UseBackColor = true;
            gvIndicators.Appearance.OddRow.BackColor = System.Drawing.Color.White;
            gvIndicators.Appearance.OddRow.Options.UseBackColor = true;
            gvIndicators.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            gvIndicators.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] { gridColumn1, gridColumn4, gridColumn2, gridColumn5, gridColumn6, gridColumn7, gridColumn8, gridColumn9, gridColumn3, gridColumn10 });
            gvIndicators.GridControl = gcIndicators;
            gvIndicators.IndicatorWidth = 30;
            gvIndicators.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.True;
            gvIndicators.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.True;
            gvIndicators.OptionsBehavior.CacheValuesOnRowUpdating = DevExpress.Data.CacheRowValuesMode.Disabled;
            gvIndicators.OptionsBehavior.KeepFocusedRowOnUpdate = false;
            gvIndicators.OptionsBehavior.KeepGroupExpandedOnSorting = false;
            gvIndicators.OptionsCustomization.AllowColumnMoving = false;
            gvIndicators.OptionsCustomization.AllowGroup = false;
            gvIndicators.OptionsCustomization.AllowQuickHideColumns = false;
            gvIndicators.OptionsHint.ShowCellHints = false;
            gvIndicators.OptionsMenu.EnableColumnMenu = false;
            gvIndicators.OptionsMenu.EnableFooterMenu = false;
            gvIndicators.OptionsMenu.EnableGroupPanelMenu = false;
            gvIndicators.OptionsMenu.ShowDateTimeGroupIntervalItems = false;
            gvIndicators.OptionsMenu.ShowGroupSortSummaryItems = false;
            gvIndicators.OptionsSelection.MultiSelect = true;
            gvIndicators.OptionsView.ColumnAutoWidth = false;
            gvIndicators.OptionsView.EnableAppearanceEvenRow = true;
            gvIndicators.OptionsView.EnableAppearanceOddRow = true;
            gvIndicators.OptionsView.ShowGroupExpandCollapseButtons = false;
            gvIndicators.OptionsView.ShowGroupPanel = false;
            gvIndicators.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.Default;
            gvIndicators.RowCellClick += new DevExpress.XtraGrid.Views.Grid.RowCellClickEventHandler(gvIndicators_RowCellClick);
            gvIndicators.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(gvIndicators_CustomDrawCell);
            gvIndicators.PopupMenuShowing += new DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventHandler(gvIndicators_ShowGridMenu);
            gvIndicators.KeyUp += new System.Windows.Forms.KeyEventHandler(gvIndicators_KeyUp);
            gvIndicators.RowCountChanged += new System.EventHandler(gvIndicators_RowCountChanged);
            gvIndicators.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(gvIndicators_SelectionChanged);
            gvIndicators.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(gvIndicators_FocusedRowChanged);
            gvIndicators.DoubleClick += new System.EventHandler(gvIndicators_DoubleClick);
            gvIndicators.RowCellStyle += new DevExpress.XtraGrid.Views.Grid.RowCellStyleEventHandler(gvIndicators_RowCellStyle);
            gvIndicators.OptionsDetail.EnableMasterViewMode = false;
            gvIndicators.OptionsDetail.ShowDetailTabs = false;
            gvIndicators.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(gvIndicators_SelectionChanged);
            // 
            // gridColumn1
            // 
            gridColumn1.Caption = "指标名称";
            gridColumn1.FieldName = "MacroName";
            gridColumn1.OptionsColumn.AllowFocus = false;
            gridColumn1.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            gridColumn1.OptionsColumn.FixedWidth = true;
            gridColumn1.OptionsFilter.AllowAutoFilter = false;
            gridColumn1.OptionsFilter.AllowFilter = false;
            gridColumn1.Visible = true;
            gridColumn1.VisibleIndex = 0;
            gridColumn1.Width = 320;
            // 
            // repositoryItemTextEdit2
            // 
            repositoryItemTextEdit2.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;
            repositoryItemTextEdit2.AutoHeight = false;
            // 
            // gridColumn4
            // 
            gridColumn4.Caption = "指标ID";
            gridColumn4.FieldName = "MacroID";
            gridColumn4.OptionsColumn.AllowEdit = false;
            gridColumn4.OptionsColumn.AllowFocus = false;
            gridColumn4.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            gridColumn4.OptionsColumn.FixedWidth = true;
            gridColumn4.OptionsFilter.AllowAutoFilter = false;
            gridColumn4.OptionsFilter.AllowFilter = false;
            gridColumn4.Visible = true;
            gridColumn4.VisibleIndex = 1;
            gridColumn4.Width = 100;
            // 
            // gridColumn2
            // 
            gridColumn2.Caption = "公式";
            gridColumn2.FieldName = "ParentName";
            gridColumn2.OptionsColumn.AllowFocus = false;
            gridColumn2.OptionsColumn.FixedWidth = true;
            gridColumn2.OptionsFilter.AllowAutoFilter = false;
            gridColumn2.OptionsFilter.AllowFilter = false;
            gridColumn2.Width = 20;
            // 
            // gridColumn5
            // 
            gridColumn5.Caption = "频率";
            gridColumn5.FieldName = "CurrentFrequencyText";
            gridColumn5.OptionsColumn.AllowFocus = false;
            gridColumn5.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            gridColumn5.OptionsColumn.FixedWidth = true;
            gridColumn5.OptionsFilter.AllowAutoFilter = false;
            gridColumn5.OptionsFilter.AllowFilter = false;
            gridColumn5.Visible = true;
            gridColumn5.VisibleIndex = 2;
            gridColumn5.Width = 60;
            // 
            // gridColumn6
            // 
            gridColumn6.Caption = "单位";
            gridColumn6.FieldName = "Unit";
            gridColumn6.OptionsColumn.AllowFocus = false;
            gridColumn6.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            gridColumn6.OptionsColumn.FixedWidth = true;
            gridColumn6.OptionsFilter.AllowAutoFilter = false;
            gridColumn6.OptionsFilter.AllowFilter = false;
            gridColumn6.Visible = true;
            gridColumn6.VisibleIndex = 3;
            gridColumn6.Width = 60;
            // 
            // gridColumn7
            // 
            gridColumn7.Caption = "起始时间";
            gridColumn7.FieldName = "StartDate";
            gridColumn7.OptionsColumn.AllowFocus = false;
            gridColumn7.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            gridColumn7.OptionsColumn.FixedWidth = true;
            gridColumn7.OptionsFilter.AllowAutoFilter = false;
            gridColumn7.OptionsFilter.AllowFilter = false;
            gridColumn7.Visible = true;
            gridColumn7.VisibleIndex = 4;
            gridColumn7.Width = 80;
            // 
            // gridColumn8
            // 
            gridColumn8.Caption = "结束时间";
            gridColumn8.FieldName = "EndDate";
            gridColumn8.OptionsColumn.AllowFocus = false;
            gridColumn8.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            gridColumn8.OptionsColumn.FixedWidth = true;
            gridColumn8.OptionsFilter.AllowAutoFilter = false;
            gridColumn8.OptionsFilter.AllowFilter = false;
            gridColumn8.Visible = true;
            gridColumn8.VisibleIndex = 5;
            gridColumn8.Width = 80;
            // 
            // gridColumn9
            // 
            gridColumn9.Caption = "更新时间";
            gridColumn9.FieldName = "UpdateTime";
            gridColumn9.OptionsColumn.AllowFocus = false;
            gridColumn9.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            gridColumn9.OptionsColumn.FixedWidth = true;
            gridColumn9.OptionsFilter.AllowAutoFilter = false;
            gridColumn9.OptionsFilter.AllowFilter = false;
            gridColumn9.Visible = true;
            gridColumn9.VisibleIndex = 8;
            gridColumn9.Width = 80;
            // 
            // gridColumn3
            // 
            gridColumn3.Caption = "来源";
            gridColumn3.FieldName = "DataSource";
            gridColumn3.OptionsColumn.AllowFocus = false;
            gridColumn3.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            gridColumn3.OptionsColumn.FixedWidth = true;
            gridColumn3.OptionsFilter.AllowAutoFilter = false;
            gridColumn3.OptionsFilter.AllowFilter = false;
            gridColumn3.Visible = true;
            gridColumn3.VisibleIndex = 6;
            gridColumn3.Width = 110;
            // 
            // gridColumn10
            // 
            gridColumn10.Caption = "国家/地区";
            gridColumn10.FieldName = "Region";
            gridColumn10.OptionsColumn.AllowFocus = false;
            gridColumn10.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            gridColumn10.OptionsColumn.FixedWidth = true;
            gridColumn10.OptionsFilter.AllowAutoFilter = false;
            gridColumn10.OptionsFilter.AllowFilter = false;
            gridColumn10.Visible = true;
            gridColumn10.VisibleIndex = 7;
            gridColumn10.Width = 60;
            // 
            // xtraTabControl2
            // 
            xtraTabControl2.ShowBorder = false;
            xtraTabControl2.Dock = System.Windows.Forms.DockStyle.Fill;
            xtraTabControl2.HeaderPosition = CyriTo.TabHeaderPosition.Bottom;
            xtraTabControl2.Location = new System.Drawing.Point(0, 0);
            xtraTabControl2.Margin = new System.Windows.Forms.Padding(0);
            xtraTabControl2.SelectedTabPageIndex = 0;
            xtraTabControl2.Size = new System.Drawing.Size(710, 306);
            xtraTabControl2.TabPages.AddRange(new CyriTo.EMTabPage[] { xtraTabPage4, xtraTabPage5 });
            xtraTabControl2.TabPageSelectionChanged += new CyriTo.EMTabPageChangedHandler(xtraTabControl2_TabPageSelectionChanged);
            // 
            // xtraTabPage4
            // 
            xtraTabPage4.Controls.Add(gcIndicatorsValues);
            xtraTabPage4.Controls.Add(canCloseLabel);
            xtraTabPage4.Text = "数据";
            xtraTabPage4.Size = new System.Drawing.Size(710, 277);
            xtraTabPage4.Margin = new System.Windows.Forms.Padding(0);
            // 
            // canCloseLabel
            // 
            canCloseLabel.Dock = System.Windows.Forms.DockStyle.Bottom;
            canCloseLabel.SendToBack();
            canCloseLabel.Visible = false;
            // 
            // gcIndicatorsValues
            // 
            gcIndicatorsValues.Dock = System.Windows.Forms.DockStyle.Fill;
            gcIndicatorsValues.Location = new System.Drawing.Point(0, 0);
            gcIndicatorsValues.MainView = gvIndicatorsValues;
            gcIndicatorsValues.Margin = new System.Windows.Forms.Padding(0);
            gcIndicatorsValues.MenuManager = barManager1;
            gcIndicatorsValues.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] { indicatorValuesItemTextEdit });
            gcIndicatorsValues.UseEmbeddedNavigator = false;
            gcIndicatorsValues.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { gvIndicatorsValues });
            // 
            // gvIndicatorsValues
            // 
            gvIndicatorsValues.Appearance.SelectedRow.BackColor = CyriTo.EMColor.TableSelectedRowBackColor;
            gvIndicatorsValues.Appearance.SelectedRow.Options.UseBackColor = true;
            gvIndicatorsValues.Appearance.FocusedCell.BackColor = CyriTo.EMColor.TableSelectedRowBackColor;
            gvIndicatorsValues.Appearance.FocusedCell.BackColor2 = CyriTo.EMColor.TableSelectedRowBackColor;
            gvIndicatorsValues.Appearance.FocusedCell.ForeColor = CyriTo.EMColor.TableSelectedRowForeColor;
            gvIndicatorsValues.Appearance.FocusedRow.BackColor = CyriTo.EMColor.TableSelectedRowBackColor;
            gvIndicatorsValues.Appearance.FocusedRow.BackColor2 = CyriTo.EMColor.TableSelectedRowBackColor;
            gvIndicatorsValues.Appearance.FocusedRow.ForeColor = CyriTo.EMColor.TableSelectedRowForeColor;
            gvIndicatorsValues.Appearance.FocusedRow.Options.UseBackColor = true;
            gvIndicatorsValues.Appearance.FocusedRow.Options.UseForeColor = true;
            gvIndicatorsValues.Appearance.GroupPanel.BackColor = CyriTo.EMColor.TableSelectedRowBackColor;
            gvIndicatorsValues.Appearance.GroupPanel.Options.UseBackColor = true;
            gvIndicatorsValues.Appearance.HeaderPanel.Options.UseTextOptions = true;
            gvIndicatorsValues.Appearance.HeaderPanel.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            gvIndicatorsValues.Appearance.HeaderPanel.TextOptions.Trimming = DevExpress.Utils.Trimming.EllipsisWord;
            gvIndicatorsValues.Appearance.EvenRow.BackColor = System.Drawing.Color.FromArgb(((int)((byte)242)), ((int)((byte)246)), ((int)((byte)251)));
            gvIndicatorsValues.Appearance.EvenRow.Options.UseBackColor = true;
            gvIndicatorsValues.Appearance.FixedLine.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            gvIndicatorsValues.Appearance.FixedLine.Options.UseFont = true;
            gvIndicatorsValues.Appearance.OddRow.BackColor = System.Drawing.Color.White;
            gvIndicatorsValues.Appearance.OddRow.Options.UseBackColor = true;
            gvIndicatorsValues.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            gvIndicatorsValues.FixedLineWidth = 1;
            gvIndicatorsValues.GridControl = gcIndicatorsValues;
            gvIndicatorsValues.IndicatorWidth = 60;
            gvIndicatorsValues.Name = "gvIndicatorsValues";
            gvIndicatorsValues.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.True;
            gvIndicatorsValues.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.True;
            gvIndicatorsValues.OptionsBehavior.CopyToClipboardWithColumnHeaders = false;
            gvIndicatorsValues.OptionsBehavior.ReadOnly = false;
            gvIndicatorsValues.OptionsBehavior.SmartVertScrollBar = true;
            gvIndicatorsValues.OptionsCustomization.AllowGroup = false;
            gvIndicatorsValues.OptionsCustomization.AllowQuickHideColumns = false;
            gvIndicatorsValues.OptionsCustomization.AllowRowSizing = false;
            gvIndicatorsValues.OptionsFind.FindDelay = 100;
            gvIndicatorsValues.OptionsHint.ShowCellHints = true;
            gvIndicatorsValues.OptionsMenu.EnableColumnMenu = false;
            gvIndicatorsValues.OptionsMenu.EnableFooterMenu = false;
            gvIndicatorsValues.OptionsMenu.EnableGroupPanelMenu = false;
            gvIndicatorsValues.OptionsMenu.ShowDateTimeGroupIntervalItems = false;
            gvIndicatorsValues.OptionsMenu.ShowGroupSortSummaryItems = false;
            gvIndicatorsValues.OptionsNavigation.EnterMoveNextColumn = true;
            gvIndicatorsValues.OptionsSelection.EnableAppearanceFocusedRow = false;
            gvIndicatorsValues.OptionsSelection.EnableAppearanceFocusedCell = true;
            gvIndicatorsValues.OptionsSelection.MultiSelect = true;
            gvIndicatorsValues.OptionsSelection.MultiSelectMode = DevExpress.XtraGrid.Views.Grid.GridMultiSelectMode.CellSelect;
            gvIndicatorsValues.OptionsView.AllowHtmlDrawHeaders = false;
            gvIndicatorsValues.OptionsView.ColumnAutoWidth = false;
            gvIndicatorsValues.OptionsView.RowAutoHeight = true;
            gvIndicatorsValues.OptionsView.ShowGroupExpandCollapseButtons = false;
            gvIndicatorsValues.OptionsView.ShowGroupPanel = false;
            gvIndicatorsValues.OptionsView.RowAutoHeight = false;
            gvIndicatorsValues.OptionsSelection.UseIndicatorForSelection = true;
            gvIndicatorsValues.ColumnPanelRowHeight = 100;
            gvIndicatorsValues.RowCellStyle += new DevExpress.XtraGrid.Views.Grid.RowCellStyleEventHandler(gvIndicatorsValues_RowCellStyle);
            gvIndicatorsValues.PopupMenuShowing += new DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventHandler(gvIndicatorsValues_ShowGridMenu);
            gvIndicatorsValues.FocusedColumnChanged += new DevExpress.XtraGrid.Views.Base.FocusedColumnChangedEventHandler(gvIndicatorsValues_FocusedColumnChanged);
            gvIndicatorsValues.RowCountChanged += new System.EventHandler(gvIndicatorsValues_RowCountChanged);
            gvIndicatorsValues.CustomDrawRowIndicator += new DevExpress.XtraGrid.Views.Grid.RowIndicatorCustomDrawEventHandler(gridView_CustomDrawRowIndicator);
            gvIndicatorsValues.KeyDown += new System.Windows.Forms.KeyEventHandler(gvIndicatorsValues_KeyDown);
            gcIndicatorsValues.MouseDown += new System.Windows.Forms.MouseEventHandler(gcIndicatorsValues_MouseDown);
            gvIndicatorsValues.KeyUp += new System.Windows.Forms.KeyEventHandler(gvIndicatorsValues_KeyUp);
            gvIndicatorsValues.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(gvIndicatorsValues_FocusedRowChanged);
            gvIndicatorsValues.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.GvIndicatorsValuesCustomDrawCell);
            gvIndicatorsValues.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(gvIndicatorsValues_SelectionChanged);
            gvIndicatorsValues.MouseUp += new System.Windows.Forms.MouseEventHandler(gvIndicatorsValues_MouseUp);
            gvIndicatorsValues.MouseDown += new System.Windows.Forms.MouseEventHandler(gvIndicatorsValues_MouseDown);
            // 
            // indicatorValuesItemTextEdit
            // 
            indicatorValuesItemTextEdit.AutoHeight = false;
            indicatorValuesItemTextEdit.DisplayFormat.FormatString = "N2";
            indicatorValuesItemTextEdit.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            indicatorValuesItemTextEdit.EditFormat.FormatString = "N2";
            indicatorValuesItemTextEdit.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            // 
            // xtraTabPage5
            // 
            xtraTabPage5.Text = "图形";
            xtraTabPage5.Size = new System.Drawing.Size(710, 277);
            // 
            // cMenuPoint
            // 
            cMenuPoint.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { ToolStripMenuItemGetValue, toolStripSeparator1, toolStripMenuItemClearAll, ToolStripMenuItemDelPoint, ToolStripMenuItemSelAllRow, toolStripSeparator2, ToolStripMenuItemOpenMod, ToolStripMenuItemSavMod, ToolStripMenuItemAddToCustom, toolStripSeparator3, ToolStripMenuItemEditName, ToolStripMenuItemEditDW, ToolStripMenuItemEditFormular, ToolStripMenuItemAddRead, toolStripMenuItem2, ToolStripMenuItemFrequence, ToolStripMenuItemComputVariance, ToolStripMenuItemSum, ToolStripMenuItemModifyYun, ToolStripMenuItemIndex, ToolStripMenuItemMathFunction, ToolStripMenuItemColumnAdjust, ToolStripMenuItem, ToolStripMenuItemMultiIndicator, ToolStripMenuItemIndicatorCopy });
            cMenuPoint.Size = new System.Drawing.Size(147, 512);
            // 
            // ToolStripMenuItemGetValue
            // 
            ToolStripMenuItemGetValue.Size = new System.Drawing.Size(146, 22);
            ToolStripMenuItemGetValue.Text = "提取数据";
            ToolStripMenuItemGetValue.Click += new System.EventHandler(ToolStripMenuItemGetValueClick);
            // 
            // toolStripSeparator1
            // 
            toolStripSeparator1.Size = new System.Drawing.Size(143, 6);
            // 
            // toolStripMenuItemClearAll
            // 
            toolStripMenuItemClearAll.Size = new System.Drawing.Size(146, 22);
            toolStripMenuItemClearAll.Text = "清空指标";
            toolStripMenuItemClearAll.Click += new System.EventHandler(this.toolStripMenuItemClearAll_Click);
            // 
            // ToolStripMenuItemDelPoint
            // 
            ToolStripMenuItemDelPoint.Size = new System.Drawing.Size(146, 22);
            ToolStripMenuItemDelPoint.Text = "删除指标";
            ToolStripMenuItemDelPoint.Click += new System.EventHandler(ToolStripMenuItemDelPoint_Click);
            // 
            // ToolStripMenuItemAddNewRow
            // 
            ToolStripMenuItemAddNewRow.Size = new System.Drawing.Size(146, 22);
            ToolStripMenuItemAddNewRow.Text = "增加空行";
            ToolStripMenuItemAddNewRow.Click += new System.EventHandler(ToolStripMenuItemAddNewRow_Click);
            // 
            // ToolStripMenuItemSelAllRow
            // 
            ToolStripMenuItemSelAllRow.Size = new System.Drawing.Size(146, 22);
            ToolStripMenuItemSelAllRow.Text = "全部选中";
            ToolStripMenuItemSelAllRow.Click += new System.EventHandler(ToolStripMenuItemSelAllRow_Click);
            // 
            // toolStripSeparator2
            // 
            toolStripSeparator2.Size = new System.Drawing.Size(143, 6);
            // 
            // ToolStripMenuItemOpenMod
            // 
            ToolStripMenuItemOpenMod.Size = new System.Drawing.Size(146, 22);
            ToolStripMenuItemOpenMod.Text = "打开模板";
            ToolStripMenuItemOpenMod.Click += new System.EventHandler(ToolStripMenuItemOpenMod_Click);
            // 
            // ToolStripMenuItemSavMod
            // 
            ToolStripMenuItemSavMod.Size = new System.Drawing.Size(146, 22);
            ToolStripMenuItemSavMod.Text = "保存模板";
            ToolStripMenuItemSavMod.Click += new System.EventHandler(ToolStripMenuItemSavMod_Click);
            // 
            // ToolStripMenuItemAddToCustom
            // 
            ToolStripMenuItemAddToCustom.Size = new System.Drawing.Size(146, 22);
            ToolStripMenuItemAddToCustom.Text = "添加到我的指标";
            ToolStripMenuItemAddToCustom.Click += new System.EventHandler(ToolStripMenuItemAddToCustom_Click);
            // 
            // toolStripSeparator3
            // 
            toolStripSeparator3.Size = new System.Drawing.Size(143, 6);
            // 
            // ToolStripMenuItemEditName
            // 
            ToolStripMenuItemEditName.Size = new System.Drawing.Size(146, 22);
            ToolStripMenuItemEditName.Text = "编辑名称";
            ToolStripMenuItemEditName.Click += new System.EventHandler(ToolStripMenuItemEditName_Click);
            // 
            // ToolStripMenuItemEditDW
            // 
            ToolStripMenuItemEditDW.Size = new System.Drawing.Size(146, 22);
            ToolStripMenuItemEditDW.Text = "编辑单位";
            ToolStripMenuItemEditDW.Click += new System.EventHandler(ToolStripMenuItemEditDW_Click);
            // 
            // ToolStripMenuItemEditFormular
            // 
            ToolStripMenuItemEditFormular.Size = new System.Drawing.Size(146, 22);
            ToolStripMenuItemEditFormular.Text = "编辑公式";
            ToolStripMenuItemEditFormular.Click += new System.EventHandler(ToolStripMenuItemEditFormular_Click);
            // 
            // ToolStripMenuItemAddRead
            // 
            ToolStripMenuItemAddRead.Size = new System.Drawing.Size(146, 22);
            ToolStripMenuItemAddRead.Text = "增加用户注释";
            ToolStripMenuItemAddRead.Click += new System.EventHandler(ToolStripMenuItemAddRead_Click);
            // 
            // toolStripMenuItem2
            // 
            toolStripMenuItem2.Size = new System.Drawing.Size(143, 6);
            // 
            // ToolStripMenuItemFrequence
            // 
            ToolStripMenuItemFrequence.Size = new System.Drawing.Size(146, 22);
            ToolStripMenuItemFrequence.Text = "变频";
            ToolStripMenuItemFrequence.Click += new System.EventHandler(ToolStripMenuItemFrequence_Click);
            // 
            // ToolStripMenuItemComputVariance
            // 
            ToolStripMenuItemComputVariance.Size = new System.Drawing.Size(146, 22);
            ToolStripMenuItemComputVariance.Text = "计算变化";
            ToolStripMenuItemComputVariance.Click += new System.EventHandler(ToolStripMenuItemComputVariance_Click);
            // 
            // ToolStripMenuItemSum
            // 
            ToolStripMenuItemSum.Size = new System.Drawing.Size(146, 22);
            ToolStripMenuItemSum.Text = "求和";
            ToolStripMenuItemSum.Click += new System.EventHandler(ToolStripMenuItemSum_Click);
            // 
            // ToolStripMenuItemModifyYun
            // 
            ToolStripMenuItemModifyYun.Size = new System.Drawing.Size(146, 22);
            ToolStripMenuItemModifyYun.Text = "修匀";
            ToolStripMenuItemModifyYun.Click += new System.EventHandler(ToolStripMenuItemModifyYun_Click);
            // 
            // ToolStripMenuItemIndex
            // 
            ToolStripMenuItemIndex.Size = new System.Drawing.Size(146, 22);
            ToolStripMenuItemIndex.Text = "指数化";
            ToolStripMenuItemIndex.Click += new System.EventHandler(ToolStripMenuItemIndex_Click);
            // 
            // ToolStripMenuItemMathFunction
            // 
            ToolStripMenuItemMathFunction.Size = new System.Drawing.Size(146, 22);
            ToolStripMenuItemMathFunction.Text = "数学函数";
            ToolStripMenuItemMathFunction.Click += new System.EventHandler(ToolStripMenuItemMathFunction_Click);
            // 
            // ToolStripMenuItemColumnAdjust
            // 
            ToolStripMenuItemColumnAdjust.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { ToolStripMenuItemAfterPosition, ToolStripMenuItemSupplementPeriod, ToolStripMenuItemReplace, ToolStripMenuItemSubstractSample, ToolStripMenuItemIndicatorMerge, ToolStripMenuItemRound, ToolStripMenuItemPeriodSum, ToolStripMenuItemStandard });
            ToolStripMenuItemColumnAdjust.Size = new System.Drawing.Size(146, 22);
            ToolStripMenuItemColumnAdjust.Text = "列调整";
            // 
            // ToolStripMenuItemAfterPosition
            // 
            ToolStripMenuItemAfterPosition.Size = new System.Drawing.Size(122, 22);
            ToolStripMenuItemAfterPosition.Text = "后置";
            ToolStripMenuItemAfterPosition.Click += new System.EventHandler(ToolStripMenuItemAfterPosition_Click);
            // 
            // ToolStripMenuItemSupplementPeriod
            // 
            ToolStripMenuItemSupplementPeriod.Size = new System.Drawing.Size(122, 22);
            ToolStripMenuItemSupplementPeriod.Text = "补充区间";
            ToolStripMenuItemSupplementPeriod.Click += new System.EventHandler(ToolStripMenuItemSupplementPeriod_Click);
            // 
            // ToolStripMenuItemReplace
            // 
            ToolStripMenuItemReplace.Size = new System.Drawing.Size(122, 22);
            ToolStripMenuItemReplace.Text = "替换数据";
            ToolStripMenuItemReplace.Click += new System.EventHandler(ToolStripMenuItemReplace_Click);
            // 
            // ToolStripMenuItemSubstractSample
            // 
            ToolStripMenuItemSubstractSample.Size = new System.Drawing.Size(122, 22);
            ToolStripMenuItemSubstractSample.Text = "抽取样本";
            ToolStripMenuItemSubstractSample.Click += new System.EventHandler(ToolStripMenuItemSubstractSample_Click);
            // 
            // ToolStripMenuItemIndicatorMerge
            // 
            ToolStripMenuItemIndicatorMerge.Size = new System.Drawing.Size(122, 22);
            ToolStripMenuItemIndicatorMerge.Text = "指标合并";
            ToolStripMenuItemIndicatorMerge.Click += new System.EventHandler(ToolStripMenuItemIndicatorMerge_Click);
            // 
            // ToolStripMenuItemRound
            // 
            ToolStripMenuItemRound.Size = new System.Drawing.Size(122, 22);
            ToolStripMenuItemRound.Text = "四舍五入";
            ToolStripMenuItemRound.Click += new System.EventHandler(ToolStripMenuItemRound_Click);
            // 
            // ToolStripMenuItemPeriodSum
            // 
            ToolStripMenuItemPeriodSum.Size = new System.Drawing.Size(122, 22);
            ToolStripMenuItemPeriodSum.Text = "区间求和";
            ToolStripMenuItemPeriodSum.Click += new System.EventHandler(ToolStripMenuItemPeriodSum_Click);
            // 
            // ToolStripMenuItemStandard
            // 
            ToolStripMenuItemStandard.Size = new System.Drawing.Size(122, 22);
            ToolStripMenuItemStandard.Text = "标准化";
            ToolStripMenuItemStandard.Click += new System.EventHandler(ToolStripMenuItemStandard_Click);
            // 
            // ToolStripMenuItem
            // 
            ToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { ToolStripMenuItemIndicatorBetweenCompute, ToolStripMenuItemIndicatorConst });
            ToolStripMenuItem.Size = new System.Drawing.Size(146, 22);
            ToolStripMenuItem.Text = "指标运算";
            // 
            // ToolStripMenuItemIndicatorBetweenCompute
            // 
            ToolStripMenuItemIndicatorBetweenCompute.Size = new System.Drawing.Size(158, 22);
            ToolStripMenuItemIndicatorBetweenCompute.Text = "指标间运算";
            ToolStripMenuItemIndicatorBetweenCompute.Click += new System.EventHandler(ToolStripMenuItemIndicatorBetweenCompute_Click);
            // 
            // ToolStripMenuItemIndicatorConst
            // 
            ToolStripMenuItemIndicatorConst.Size = new System.Drawing.Size(158, 22);
            ToolStripMenuItemIndicatorConst.Text = "指标与常数运算";
            ToolStripMenuItemIndicatorConst.Click += new System.EventHandler(ToolStripMenuItemIndicatorConst_Click);
            // 
            // ToolStripMenuItemMultiIndicator
            // 
            ToolStripMenuItemMultiIndicator.Size = new System.Drawing.Size(146, 22);
            ToolStripMenuItemMultiIndicator.Text = "多指标运算";
            ToolStripMenuItemMultiIndicator.Click += new System.EventHandler(ToolStripMenuItemMultiIndicator_Click);
            // 
            // ToolStripMenuItemIndicatorCopy
            // 
            ToolStripMenuItemIndicatorCopy.Size = new System.Drawing.Size(146, 22);
            ToolStripMenuItemIndicatorCopy.Text = "指标复制";
            ToolStripMenuItemIndicatorCopy.Click += new System.EventHandler(ToolStripMenuItemIndicatorCopy_Click);
            // 
            // pcRightTop
            // 
            pcRightTop.Appearance.BackColor = ZalroVo.Utility.StyleHelper.BackgroudColor;
            pcRightTop.Appearance.Options.UseBackColor = true;
            pcRightTop.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            pcRightTop.Controls.Add(standaloneBarDockControl1);
            pcRightTop.Dock = System.Windows.Forms.DockStyle.Top;
            pcRightTop.Size = new System.Drawing.Size(710, 31);
            // 
            // tsAddPoint
            // 
            tsAddPoint.Size = new System.Drawing.Size(134, 22);
            tsAddPoint.Text = "旋转";
            tsAddPoint.Click += new System.EventHandler(tsAddPoint_Click);
            // 
            // cMenuTree
            // 
            cMenuTree.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { tsAddPoint, ToolStripMenuItemDisplayEmpty, toolStripMenuItem3, ToolStripMenuItemSetDate, ToolStripMenuItemDateFormat, toolStripMenuItem4, ToolStripMenuItemColumnWidth, ToolStripMenuDataLocateItem, ToolStripMenuItemDataFormat, ToolStripMenuItemDataStatitus, toolStripMenuItem5, ToolStripMenuItemExport, ToolStripMenuItemCopySelected, ToolStripMenuItemWatchPicture, toolStripSeparator5, ToolStripMenuItemAddWatchPoint, ToolStripMenuItemEditCell, ToolStripMenuItemDeleteCell, ToolStripMenuItemDataRestore, toolStripSeparator, ToolStripMenuItemDeleteColumn });
            cMenuTree.Size = new System.Drawing.Size(135, 386);
            // 
            // ToolStripMenuItemDisplayEmpty
            // 
            ToolStripMenuItemDisplayEmpty.Size = new System.Drawing.Size(134, 22);
            ToolStripMenuItemDisplayEmpty.Text = "显示空行";
            ToolStripMenuItemDisplayEmpty.Click += new System.EventHandler(ToolStripMenuItemDisplayEmpty_Click);
            // 
            // toolStripMenuItem3
            // 
            toolStripMenuItem3.Size = new System.Drawing.Size(131, 6);
            // 
            // ToolStripMenuItemSetDate
            // 
            ToolStripMenuItemSetDate.Size = new System.Drawing.Size(134, 22);
            ToolStripMenuItemSetDate.Text = "设置日期";
            ToolStripMenuItemSetDate.Click += new System.EventHandler(ToolStripMenuItemSetDate_Click);
            // 
            // ToolStripMenuItemDateFormat
            // 
            ToolStripMenuItemDateFormat.Size = new System.Drawing.Size(134, 22);
            ToolStripMenuItemDateFormat.Text = "日期格式";
            ToolStripMenuItemDateFormat.Click += new System.EventHandler(ToolStripMenuItemDateFormat_Click);
            // 
            // toolStripMenuItem4
            // 
            toolStripMenuItem4.Size = new System.Drawing.Size(131, 6);
            // 
            // ToolStripMenuItemColumnWidth
            // 
            ToolStripMenuItemColumnWidth.Size = new System.Drawing.Size(134, 22);
            ToolStripMenuItemColumnWidth.Text = "舒展列宽";
            ToolStripMenuItemColumnWidth.Click += new System.EventHandler(ToolStripMenuItemColumnWidth_Click);
            // 
            // ToolStripMenuDataLocateItem
            // 
            ToolStripMenuDataLocateItem.Size = new System.Drawing.Size(134, 22);
            ToolStripMenuDataLocateItem.Text = "数据定位";
            ToolStripMenuDataLocateItem.Click += new System.EventHandler(ToolStripMenuDateLocateItem_Click);
            // 
            // ToolStripMenuItemDataFormat
            // 
            ToolStripMenuItemDataFormat.Size = new System.Drawing.Size(134, 22);
            ToolStripMenuItemDataFormat.Text = "数据格式";
            ToolStripMenuItemDataFormat.Click += new System.EventHandler(ToolStripMenuItemDataFormat_Click);
            // 
            // ToolStripMenuItemDataStatitus
            // 
            ToolStripMenuItemDataStatitus.Size = new System.Drawing.Size(134, 22);
            ToolStripMenuItemDataStatitus.Text = "数据统计";
            ToolStripMenuItemDataStatitus.Click += new System.EventHandler(ToolStripMenuItemDataStatitus_Click);
            // 
            // toolStripMenuItem5
            // 
            toolStripMenuItem5.Size = new System.Drawing.Size(131, 6);
            // 
            // ToolStripMenuItemExport
            // 
            ToolStripMenuItemExport.Size = new System.Drawing.Size(134, 22);
            ToolStripMenuItemExport.Text = "数据导出";
            ToolStripMenuItemExport.Click += new System.EventHandler(ToolStripMenuItemExport_Click);
            // 
            // ToolStripMenuItemCopySelected
            // 
            ToolStripMenuItemCopySelected.Size = new System.Drawing.Size(134, 22);
            ToolStripMenuItemCopySelected.Text = "复制选中";
            ToolStripMenuItemCopySelected.Click += new System.EventHandler(ToolStripMenuItemCopySelected_Click);
            // 
            // ToolStripMenuItemWatchPicture
            // 
            ToolStripMenuItemWatchPicture.Size = new System.Drawing.Size(134, 22);
            ToolStripMenuItemWatchPicture.Text = "查看图形";
            ToolStripMenuItemWatchPicture.Click += new System.EventHandler(ToolStripMenuItemWatchPicture_Click);
            // 
            // toolStripSeparator5
            // 
            toolStripSeparator5.Size = new System.Drawing.Size(131, 6);
            // 
            // ToolStripMenuItemAddWatchPoint
            // 
            ToolStripMenuItemAddWatchPoint.Size = new System.Drawing.Size(134, 22);
            ToolStripMenuItemAddWatchPoint.Text = "新观察点";
            ToolStripMenuItemAddWatchPoint.Click += new System.EventHandler(ToolStripMenuItemAddWatchPoint_Click);
            // 
            // ToolStripMenuItemEditCell
            // 
            ToolStripMenuItemEditCell.Size = new System.Drawing.Size(134, 22);
            ToolStripMenuItemEditCell.Text = "编辑单元格";
            ToolStripMenuItemEditCell.Click += new System.EventHandler(ToolStripMenuItemEditCell_Click);
            // 
            // ToolStripMenuItemDeleteCell
            // 
            ToolStripMenuItemDeleteCell.Size = new System.Drawing.Size(134, 22);
            ToolStripMenuItemDeleteCell.Text = "删除单元格";
            ToolStripMenuItemDeleteCell.Click += new System.EventHandler(ToolStripMenuItemDeleteCell_Click);
            // 
            // ToolStripMenuItemDataRestore
            // 
            ToolStripMenuItemDataRestore.Enabled = false;
            ToolStripMenuItemDataRestore.Size = new System.Drawing.Size(134, 22);
            ToolStripMenuItemDataRestore.Text = "数据还原";
            ToolStripMenuItemDataRestore.Click += new System.EventHandler(ToolStripMenuItemDataRestore_Click);
            // 
            // toolStripSeparator
            // 
            toolStripSeparator.Size = new System.Drawing.Size(131, 6);
            // 
            // ToolStripMenuItemDeleteColumn
            // 
            ToolStripMenuItemDeleteColumn.Size = new System.Drawing.Size(134, 22);
            ToolStripMenuItemDeleteColumn.Text = "删除列";
            ToolStripMenuItemDeleteColumn.Click += new System.EventHandler(ToolStripMenuItemDeleteColumn_Click);
            // 
            // cMenuDelMod
            // 
            cMenuDelMod.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { toolStripMenuItem1 });
            cMenuDelMod.Size = new System.Drawing.Size(123, 26);
            // 
            // toolStripMenuItem1
            // 
            toolStripMenuItem1.Size = new System.Drawing.Size(122, 22);
            toolStripMenuItem1.Text = "删除模板";
            // 
            // pcRightButtom
            // 
            pcRightButtom.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            pcRightButtom.Controls.Add(xtraTabControl2);
            pcRightButtom.Dock = System.Windows.Forms.DockStyle.Fill;
            pcRightButtom.Location = new System.Drawing.Point(2, 265);
            pcRightButtom.Size = new System.Drawing.Size(710, 306);
            // 
            // splitterControl2
            // 
            splitterControl2.Dock = System.Windows.Forms.DockStyle.Top;
            splitterControl2.Location = new System.Drawing.Point(2, 260);
            splitterControl2.Size = new System.Drawing.Size(710, 5);
            splitterControl2.TabStop = false;
            // 
            // pcRightMid
            // 
            pcRightMid.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            pcRightMid.Controls.Add(gcIndicators);
            pcRightMid.Controls.Add(pcRightmiddlebottom);
            pcRightMid.Dock = System.Windows.Forms.DockStyle.Top;
            pcRightMid.Location = new System.Drawing.Point(2, 33);
            pcRightMid.Size = new System.Drawing.Size(710, 227);
            // 
            // pcRightmiddlebottom
            // 
            pcRightmiddlebottom.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            pcRightmiddlebottom.Controls.Add(lblIndicatorInfo);
            pcRightmiddlebottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            pcRightmiddlebottom.Location = new System.Drawing.Point(0, 193);
            pcRightmiddlebottom.Margin = new System.Windows.Forms.Padding(0, 0, 0, 34);
            pcRightmiddlebottom.Padding = new System.Windows.Forms.Padding(0, 0, 0, 34);
            pcRightmiddlebottom.Size = new System.Drawing.Size(710, 34);
            pcRightmiddlebottom.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)((byte)214)), ((int)((byte)214)), ((int)((byte)214)));
            pcRightmiddlebottom.Appearance.Options.UseBackColor = true;
            // 
            // lblIndicatorInfo
            // 
            lblIndicatorInfo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
            lblIndicatorInfo.Location = new System.Drawing.Point(15, 15);
            lblIndicatorInfo.Size = new System.Drawing.Size(400, 14);
            lblIndicatorInfo.Text = "[行]:0  [总指标数]:0  [选中指标]:0";
            // 
            // MacroIndustryView
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Appearance.BackColor = System.Drawing.Color.White;
            Appearance.Options.UseBackColor = true;
            Controls.Add(splitterControl1);
            Controls.Add(panel2);
            Controls.Add(panel1);
            Controls.Add(barDockControlTop);
            Controls.Add(barDockControlBottom);
            Controls.Add(barDockControlLeft);
            Controls.Add(barDockControlRight);
            Margin = new System.Windows.Forms.Padding(0);
            Load += MacroIndustryView_Load;
            ((System.ComponentModel.ISupportInitialize)(barManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(repositoryItemTextEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(repositoryItemTextEdit2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(indicatorValuesItemTextEdit)).EndInit();
            canCloseLabel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(gvIndicatorsValues)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(gcIndicatorsValues)).EndInit();
            gcIndicatorsValues.ResumeLayout(false);
            xtraTabPage4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(xtraTabControl2)).EndInit();
            xtraTabControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(gvIndicators)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(gcIndicators)).EndInit();
            gcIndicators.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(pcRightmiddlebottom)).EndInit();
            pcRightmiddlebottom.ResumeLayout(false);
            standaloneBarDockControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(pcRightButtom)).EndInit();
            pcRightButtom.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(pcRightMid)).EndInit();
            pcRightMid.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(pcRightTop)).EndInit();
            pcRightTop.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(pcTreeZone)).EndInit();
            pcTreeZone.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(panel1)).EndInit();
            panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(panel2)).EndInit();
            panel2.ResumeLayout(false);
            splitterControl1.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }


        #endregion
    }
}
