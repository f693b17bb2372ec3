namespace ZentaTix
{
    public partial class IndexAnalysisMain
    {
        // 分析树默认选中的节点下标
        private const int DefaultAnslysisTreeSelectNodeIndex = 1;

        #region 组件设计器生成的代码
        private System.ComponentModel.IContainer components = null;

        private TorroVan.BlockTreeList.TreeListBase tlAnalysis = new TorroVan.BlockTreeList.TreeListBase();

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (barManager1 != null)
                barManager1.Dispose();
            if (barButtonItem3 != null)
                barButtonItem3.Dispose();
            if (barButtonItem4 != null)
                barButtonItem4.Dispose();
            if (barButtonItem1 != null)
                barButtonItem1.Dispose();
            if (barButtonItem2 != null)
                barButtonItem2.Dispose();
            if (barSubItem1 != null)
                barSubItem1.Dispose();
            if (barButtonItem6 != null)
                barButtonItem6.Dispose();
            if (barButtonItem7 != null)
                barButtonItem7.Dispose();
            if (barButtonItem5 != null)
                barButtonItem5.Dispose();
            if (panelControlRightPart != null)
                panelControlRightPart.Dispose();
            if (panelControlLeftPart != null)
                panelControlLeftPart.Dispose();
            if (splitterControl2 != null)
                splitterControl2.Dispose();
            if (bar4 != null)
                bar4.Dispose();
            if (btnExportData != null)
                btnExportData.Dispose();
            if (btnExportExcel != null)
                btnExportExcel.Dispose();
            if (btnExportImg != null)
                btnExportImg.Dispose();
            if (btnImg2Img != null)
                btnImg2Img.Dispose();
            if (btnImg2Word != null)
                btnImg2Word.Dispose();
            if (btnImg2Post != null)
                btnImg2Post.Dispose();
            if (btnDesc != null)
                btnDesc.Dispose();
            if (barButtonItem10 != null)
                barButtonItem10.Dispose();
            if (panelControlIndex != null)
                panelControlIndex.Dispose();
            if (panelControl2 != null)
                panelControl2.Dispose();
            if (standaloneBarDockControl1 != null)
                standaloneBarDockControl1.Dispose();
            if (barDockControlTop != null)
                barDockControlTop.Dispose();
            if (barDockControlBottom != null)
                barDockControlBottom.Dispose();
            if (barDockControlLeft != null)
                barDockControlLeft.Dispose();
            if (barDockControlRight != null)
                barDockControlRight.Dispose();
            if (panelRightControlContainer != null)
                panelRightControlContainer.Dispose();
            if (groupControl1 != null)
                groupControl1.Dispose();
            if (splitterControl1 != null)
                splitterControl1.Dispose();

            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
            CyriTo.TaskHelper.CloseProgress(pID);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.panelControlRightPart = new DevExpress.XtraEditors.PanelControl();
            this.panelRightControlContainer = new DevExpress.XtraEditors.PanelControl();
            this.panelControl2 = new DevExpress.XtraEditors.PanelControl();
            this.panelControlLeftPart = new DevExpress.XtraEditors.PanelControl();
            this.panelControlIndex = new DevExpress.XtraEditors.PanelControl();
            this.splitterControl2 = new DevExpress.XtraEditors.SplitterControl();
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.bar4 = new DevExpress.XtraBars.Bar();
            this.btnExportData = new DevExpress.XtraBars.BarButtonItem();
            this.btnExportExcel = new DevExpress.XtraBars.BarButtonItem();
            this.btnExportImg = new DevExpress.XtraBars.BarSubItem();
            this.btnImg2Img = new DevExpress.XtraBars.BarButtonItem();
            this.btnImg2Word = new DevExpress.XtraBars.BarButtonItem();
            this.btnImg2Post = new DevExpress.XtraBars.BarButtonItem();
            this.btnDesc = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem1 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem2 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem3 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem4 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem5 = new DevExpress.XtraBars.BarButtonItem();
            this.barSubItem1 = new DevExpress.XtraBars.BarSubItem();
            this.barButtonItem6 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem7 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem10 = new DevExpress.XtraBars.BarButtonItem();
            this.standaloneBarDockControl1 = new DevExpress.XtraBars.StandaloneBarDockControl();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.splitterControl1 = new DevExpress.XtraEditors.SplitterControl();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControlRightPart)).BeginInit();
            this.panelControlRightPart.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelRightControlContainer)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).BeginInit();
            this.panelControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControlLeftPart)).BeginInit();
            this.panelControlLeftPart.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControlIndex)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelControl1
            // 
            this.panelControl1.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(214)))), ((int)(((byte)(214)))), ((int)(((byte)(214)))));
            this.panelControl1.Appearance.Options.UseBackColor = true;
            this.panelControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl1.Controls.Add(this.panelControlRightPart);
            this.panelControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelControl1.Location = new System.Drawing.Point(280, 0);
            this.panelControl1.Margin = new System.Windows.Forms.Padding(0);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(710, 588);
            this.panelControl1.TabIndex = 1;
            // 
            // panelControlRightPart
            // 
            this.panelControlRightPart.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControlRightPart.Controls.Add(this.panelRightControlContainer);
            this.panelControlRightPart.Controls.Add(this.panelControl2);
            this.panelControlRightPart.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelControlRightPart.Location = new System.Drawing.Point(0, 0);
            this.panelControlRightPart.Margin = new System.Windows.Forms.Padding(0);
            this.panelControlRightPart.Name = "panelControlRightPart";
            this.panelControlRightPart.Size = new System.Drawing.Size(710, 588);
            this.panelControlRightPart.TabIndex = 2;
            // 
            // panelRightControlContainer
            // 
            this.panelRightControlContainer.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(214)))), ((int)(((byte)(214)))), ((int)(((byte)(214)))));
            this.panelRightControlContainer.Appearance.Options.UseBackColor = true;
            this.panelRightControlContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelRightControlContainer.Location = new System.Drawing.Point(0, 27);
            this.panelRightControlContainer.Margin = new System.Windows.Forms.Padding(0);
            this.panelRightControlContainer.Name = "panelRightControlContainer";
            this.panelRightControlContainer.Size = new System.Drawing.Size(710, 561);
            this.panelRightControlContainer.TabIndex = 1;
            // 
            // panelControl2
            // 
            this.panelControl2.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.panelControl2.Appearance.Options.UseBackColor = true;
            this.panelControl2.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl2.Controls.Add(this.standaloneBarDockControl1);
            this.panelControl2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelControl2.Location = new System.Drawing.Point(0, 0);
            this.panelControl2.Margin = new System.Windows.Forms.Padding(0);
            this.panelControl2.Name = "panelControl2";
            this.panelControl2.Size = new System.Drawing.Size(710, 27);
            this.panelControl2.TabIndex = 0;
            // 
            // standaloneBarDockControl1
            // 
            this.standaloneBarDockControl1.CausesValidation = false;
            this.standaloneBarDockControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.standaloneBarDockControl1.Location = new System.Drawing.Point(0, 0);
            this.standaloneBarDockControl1.Name = "standaloneBarDockControl1";
            this.standaloneBarDockControl1.Size = new System.Drawing.Size(710, 27);
            this.standaloneBarDockControl1.Text = "standaloneBarDockControl1";
            // 
            // panelControlLeftPart
            // 
            this.panelControlLeftPart.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.panelControlLeftPart.Appearance.Options.UseBackColor = true;
            this.panelControlLeftPart.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControlLeftPart.Controls.Add(this.panelControlIndex);
            this.panelControlLeftPart.Controls.Add(this.splitterControl2);
            this.panelControlLeftPart.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelControlLeftPart.Location = new System.Drawing.Point(2, 23);
            this.panelControlLeftPart.Margin = new System.Windows.Forms.Padding(0);
            this.panelControlLeftPart.Name = "panelControlLeftPart";
            this.panelControlLeftPart.Size = new System.Drawing.Size(276, 563);
            this.panelControlLeftPart.TabIndex = 0;
            // 
            // panelControlIndex
            // 
            this.panelControlIndex.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.panelControlIndex.Appearance.Options.UseBackColor = true;
            this.panelControlIndex.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControlIndex.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelControlIndex.Location = new System.Drawing.Point(0, 5);
            this.panelControlIndex.Margin = new System.Windows.Forms.Padding(0);
            this.panelControlIndex.Name = "panelControlIndex";
            this.panelControlIndex.Size = new System.Drawing.Size(276, 558);
            this.panelControlIndex.TabIndex = 4;
            // 
            // splitterControl2
            // 
            this.splitterControl2.Cursor = System.Windows.Forms.Cursors.HSplit;
            this.splitterControl2.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitterControl2.Location = new System.Drawing.Point(0, 0);
            this.splitterControl2.Name = "splitterControl2";
            this.splitterControl2.Size = new System.Drawing.Size(276, 5);
            this.splitterControl2.TabIndex = 3;
            this.splitterControl2.TabStop = false;
            this.splitterControl2.Click += new System.EventHandler(this.splitterControl2_Click);
            // 
            // barManager1
            // 
            this.barManager1.AllowCustomization = false;
            this.barManager1.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.bar4});
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.DockControls.Add(this.standaloneBarDockControl1);
            this.barManager1.Form = this;
            this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.barButtonItem1,
            this.barButtonItem2,
            this.barButtonItem3,
            this.barButtonItem4,
            this.barButtonItem5,
            this.barSubItem1,
            this.barButtonItem6,
            this.barButtonItem7,
            this.btnExportData,
            this.btnExportExcel,
            this.barButtonItem10,
            this.btnDesc,
            this.btnExportImg,
            this.btnImg2Img,
            this.btnImg2Word,
            this.btnImg2Post});
            this.barManager1.MaxItemId = 16;
            // 
            // bar4
            // 
            this.bar4.BarName = "Custom 4";
            this.bar4.DockCol = 0;
            this.bar4.DockRow = 0;
            this.bar4.DockStyle = DevExpress.XtraBars.BarDockStyle.Standalone;
            this.bar4.FloatLocation = new System.Drawing.Point(261, 141);
            this.bar4.FloatSize = new System.Drawing.Size(302, 29);
            this.bar4.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.btnExportData, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.btnExportExcel, "", true, true, true, 0, null, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.btnExportImg, "", true, true, true, 0, null, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.btnDesc, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph)});
            this.bar4.OptionsBar.AllowQuickCustomization = false;
            this.bar4.OptionsBar.DisableClose = true;
            this.bar4.OptionsBar.DisableCustomization = true;
            this.bar4.OptionsBar.DrawDragBorder = false;
            this.bar4.OptionsBar.UseWholeRow = true;
            this.bar4.StandaloneBarDockControl = this.standaloneBarDockControl1;
            this.bar4.Text = "Custom 4";
            // 
            // btnExportData
            // 
            this.btnExportData.Caption = "提取数据";
            this.btnExportData.Id = 8;
            this.btnExportData.Name = "btnExportData";
            this.btnExportData.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnExportData_ItemClick);
            // 
            // btnExportExcel
            // 
            this.btnExportExcel.Caption = "导出到Excel";
            this.btnExportExcel.Id = 9;
            this.btnExportExcel.Name = "btnExportExcel";
            this.btnExportExcel.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnExportExcel_ItemClick);
            // 
            // btnExportImg
            // 
            this.btnExportImg.Caption = "导出图形";
            this.btnExportImg.Enabled = false;
            this.btnExportImg.Id = 12;
            this.btnExportImg.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.btnImg2Img),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnImg2Word),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnImg2Post)});
            this.btnExportImg.Name = "btnExportImg";
            // 
            // btnImg2Img
            // 
            this.btnImg2Img.Caption = "导出到Image";
            this.btnImg2Img.Id = 13;
            this.btnImg2Img.Name = "btnImg2Img";
            this.btnImg2Img.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnImg2Img_ItemClick);
            // 
            // btnImg2Word
            // 
            this.btnImg2Word.Caption = "导出到Excel";
            this.btnImg2Word.Id = 14;
            this.btnImg2Word.Name = "btnImg2Word";
            this.btnImg2Word.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnImg2Word_ItemClick);
            // 
            // btnImg2Post
            // 
            this.btnImg2Post.Caption = "导出到剪贴板";
            this.btnImg2Post.Id = 15;
            this.btnImg2Post.Name = "btnImg2Post";
            this.btnImg2Post.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnImg2Post_ItemClick);
            // 
            // btnDesc
            // 
            this.btnDesc.Caption = "算法说明";
            this.btnDesc.Id = 11;
            this.btnDesc.Name = "btnDesc";
            this.btnDesc.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnDesc_ItemClick);
            // 
            // barButtonItem1
            // 
            this.barButtonItem1.Caption = "提取数据";
            this.barButtonItem1.Id = 0;
            this.barButtonItem1.Name = "barButtonItem1";
            // 
            // barButtonItem2
            // 
            this.barButtonItem2.Caption = "导出到Excel";
            this.barButtonItem2.Id = 1;
            this.barButtonItem2.Name = "barButtonItem2";
            // 
            // barButtonItem3
            // 
            this.barButtonItem3.Caption = "提取数据";
            this.barButtonItem3.Id = 2;
            this.barButtonItem3.Name = "barButtonItem3";
            // 
            // barButtonItem4
            // 
            this.barButtonItem4.Caption = "导出到Excel";
            this.barButtonItem4.Id = 3;
            this.barButtonItem4.Name = "barButtonItem4";
            // 
            // barButtonItem5
            // 
            this.barButtonItem5.Caption = "barButtonItem5";
            this.barButtonItem5.Id = 4;
            this.barButtonItem5.Name = "barButtonItem5";
            // 
            // barSubItem1
            // 
            this.barSubItem1.Caption = "导出图形";
            this.barSubItem1.Id = 5;
            this.barSubItem1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem6),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem7)});
            this.barSubItem1.Name = "barSubItem1";
            // 
            // barButtonItem6
            // 
            this.barButtonItem6.Caption = "导出到Img";
            this.barButtonItem6.Id = 6;
            this.barButtonItem6.Name = "barButtonItem6";
            // 
            // barButtonItem7
            // 
            this.barButtonItem7.Caption = "导出到Word";
            this.barButtonItem7.Id = 7;
            this.barButtonItem7.Name = "barButtonItem7";
            // 
            // barButtonItem10
            // 
            this.barButtonItem10.Caption = "导出图形";
            this.barButtonItem10.Id = 10;
            this.barButtonItem10.Name = "barButtonItem10";
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Size = new System.Drawing.Size(990, 0);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 588);
            this.barDockControlBottom.Size = new System.Drawing.Size(990, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 0);
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 588);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(990, 0);
            this.barDockControlRight.Size = new System.Drawing.Size(0, 588);
            // 
            // groupControl1
            // 
            this.groupControl1.Controls.Add(this.panelControlLeftPart);
            this.groupControl1.Dock = System.Windows.Forms.DockStyle.Left;
            this.groupControl1.Location = new System.Drawing.Point(0, 0);
            this.groupControl1.Margin = new System.Windows.Forms.Padding(0);
            this.groupControl1.Name = "groupControl1";
            this.groupControl1.Size = new System.Drawing.Size(280, 588);
            this.groupControl1.TabIndex = 7;
            this.groupControl1.Text = "指数分析";
            // 
            // splitterControl1
            // 
            this.splitterControl1.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(214)))), ((int)(((byte)(214)))), ((int)(((byte)(214)))));
            this.splitterControl1.Appearance.Options.UseBackColor = true;
            this.splitterControl1.Location = new System.Drawing.Point(280, 0);
            this.splitterControl1.Name = "splitterControl1";
            this.splitterControl1.Size = new System.Drawing.Size(5, 588);
            this.splitterControl1.TabIndex = 12;
            this.splitterControl1.TabStop = false;
            // 
            // IndexAnalysisMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.splitterControl1);
            this.Controls.Add(this.panelControl1);
            this.Controls.Add(this.groupControl1);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "IndexAnalysisMain";
            this.Size = new System.Drawing.Size(990, 588);
            this.Load += new System.EventHandler(this.IndexAnalysisMain_Load);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControlRightPart)).EndInit();
            this.panelControlRightPart.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelRightControlContainer)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).EndInit();
            this.panelControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControlLeftPart)).EndInit();
            this.panelControlLeftPart.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControlIndex)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.BarButtonItem barButtonItem3;
        private DevExpress.XtraBars.BarButtonItem barButtonItem4;
        private DevExpress.XtraBars.BarButtonItem barButtonItem1;
        private DevExpress.XtraBars.BarButtonItem barButtonItem2;
        private DevExpress.XtraBars.BarSubItem barSubItem1;
        private DevExpress.XtraBars.BarButtonItem barButtonItem6;
        private DevExpress.XtraBars.BarButtonItem barButtonItem7;
        private DevExpress.XtraBars.BarButtonItem barButtonItem5;
        private DevExpress.XtraEditors.PanelControl panelControlRightPart;
        private DevExpress.XtraEditors.PanelControl panelControlLeftPart;
        private DevExpress.XtraEditors.SplitterControl splitterControl2;
        private DevExpress.XtraBars.Bar bar4;
        private DevExpress.XtraBars.BarButtonItem btnExportData;
        private DevExpress.XtraBars.BarButtonItem btnExportExcel;
        private DevExpress.XtraBars.BarSubItem btnExportImg;
        private DevExpress.XtraBars.BarButtonItem btnImg2Img;
        private DevExpress.XtraBars.BarButtonItem btnImg2Word;
        private DevExpress.XtraBars.BarButtonItem btnImg2Post;
        private DevExpress.XtraBars.BarButtonItem btnDesc;
        private DevExpress.XtraBars.BarButtonItem barButtonItem10;
        private DevExpress.XtraEditors.PanelControl panelControlIndex;
        private DevExpress.XtraEditors.PanelControl panelControl2;
        private DevExpress.XtraBars.StandaloneBarDockControl standaloneBarDockControl1;
        private DevExpress.XtraEditors.PanelControl panelRightControlContainer;
        private DevExpress.XtraEditors.GroupControl groupControl1;
        private DevExpress.XtraEditors.SplitterControl splitterControl1;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        #endregion

        #region 组件设计器生成的代码

        private ZentaTix.Custom.CustomControls.IndexTree blockTreeList1 = new ZentaTix.Custom.CustomControls.IndexTree();
        public CyriTo.ExportHelper ExportHelper = new CyriTo.ExportHelper();

        #endregion
    }
}
