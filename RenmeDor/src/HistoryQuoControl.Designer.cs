namespace RenmeDor
{
    partial class HistoryQuoControl
    {

        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.Bar bar1;
        private DevExpress.XtraBars.BarButtonItem btn_GetData;
        private DevExpress.XtraBars.BarButtonItem btn_Export;

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (barManager1 != null)
                {
                    this.barManager1.Dispose();
                }
                if (bar1 != null)
                {
                    this.bar1.Dispose();
                }
                if (btn_GetData != null)
                {
                    this.btn_GetData.Dispose();
                }
                if (btn_Export != null)
                {
                    this.btn_Export.Dispose();
                }
                if (panelControl1 != null)
                {
                    this.panelControl1.Dispose();
                }
                if (dateEdit_end1 != null)
                {
                    this.dateEdit_end1.Dispose();
                }
                if (dateEdit_start1 != null)
                {
                    this.dateEdit_start1.Dispose();
                }
                if (labelControl3 != null)
                {
                    this.labelControl3.Dispose();
                }
                if (labelControl2 != null)
                {
                    this.labelControl2.Dispose();
                }
                if (labelControl1 != null)
                {
                    this.labelControl1.Dispose();
                }
                if (uCGridTableView_history != null)
                {
                    this.uCGridTableView_history.Dispose();
                }
                if (pcEmCode != null)
                {
                    this.pcEmCode.Dispose();
                }
                if (disposing && (components != null))
                {
                    components.Dispose();
                }
                base.Dispose(disposing);
            }
            catch (System.Exception ex)
            {
                LanraVel.LogWriter.Write("债券", "初始化错误：" + ex.Message + "\r\n" + ex.StackTrace, LanraVel.LogScope.Error);
            }
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.bar1 = new DevExpress.XtraBars.Bar();
            this.btn_GetData = new DevExpress.XtraBars.BarButtonItem();
            this.btn_Export = new DevExpress.XtraBars.BarButtonItem();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.pcEmCode = new RenmeDor.PopupControl();
            this.dateEdit_end1 = new DevExpress.XtraEditors.DateEdit();
            this.dateEdit_start1 = new DevExpress.XtraEditors.DateEdit();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.uCGridTableView_history = new RenmeDor.UCGridTableView();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dateEdit_end1.Properties.VistaTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEdit_end1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEdit_start1.Properties.VistaTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEdit_start1.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // barManager1
            // 
            this.barManager1.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.bar1});
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.Form = this;
            this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.btn_GetData,
            this.btn_Export});
            this.barManager1.MaxItemId = 2;
            // 
            // bar1
            // 
            this.bar1.BarName = "Tools";
            this.bar1.DockCol = 0;
            this.bar1.DockRow = 0;
            this.bar1.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.bar1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.btn_GetData),
            new DevExpress.XtraBars.LinkPersistInfo(this.btn_Export)});
            this.bar1.OptionsBar.AllowCollapse = true;
            this.bar1.OptionsBar.AllowDelete = true;
            this.bar1.OptionsBar.AllowQuickCustomization = false;
            this.bar1.OptionsBar.DisableClose = true;
            this.bar1.OptionsBar.DisableCustomization = true;
            this.bar1.OptionsBar.DrawDragBorder = false;
            this.bar1.OptionsBar.RotateWhenVertical = false;
            this.bar1.OptionsBar.UseWholeRow = true;
            this.bar1.Text = "Tools";
            // 
            // btn_GetData
            // 
            this.btn_GetData.Caption = "提取数据";
            this.btn_GetData.Id = 0;
            this.btn_GetData.Name = "btn_GetData";
            this.btn_GetData.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.btn_GetData.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btn_GetData_ItemClick);
            // 
            // btn_Export
            // 
            this.btn_Export.Caption = "导出到Excel";
            this.btn_Export.Id = 1;
            this.btn_Export.Name = "btn_Export";
            this.btn_Export.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.btn_Export.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btn_Export_ItemClick);
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Size = new System.Drawing.Size(621, 31);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 492);
            this.barDockControlBottom.Size = new System.Drawing.Size(621, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 31);
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 461);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(621, 31);
            this.barDockControlRight.Size = new System.Drawing.Size(0, 461);
            // 
            // panelControl1
            // 
            this.panelControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl1.Controls.Add(this.pcEmCode);
            this.panelControl1.Controls.Add(this.dateEdit_end1);
            this.panelControl1.Controls.Add(this.dateEdit_start1);
            this.panelControl1.Controls.Add(this.labelControl3);
            this.panelControl1.Controls.Add(this.labelControl2);
            this.panelControl1.Controls.Add(this.labelControl1);
            this.panelControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelControl1.Location = new System.Drawing.Point(0, 31);
            this.panelControl1.Margin = new System.Windows.Forms.Padding(0);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(621, 29);
            this.panelControl1.TabIndex = 4;
            // 
            // pcEmCode
            // 
            this.pcEmCode.DefaultText = null;
            this.pcEmCode.Location = new System.Drawing.Point(56, 5);
            this.pcEmCode.Name = "pcEmCode";
            this.pcEmCode.Size = new System.Drawing.Size(86, 19);
            this.pcEmCode.TabIndex = 17;
            this.pcEmCode.ValueString = "全部";
            // 
            // dateEdit_end1
            // 
            this.dateEdit_end1.EditValue = null;
            this.dateEdit_end1.Location = new System.Drawing.Point(344, 5);
            this.dateEdit_end1.Name = "dateEdit_end1";
            this.dateEdit_end1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dateEdit_end1.Properties.EditFormat.FormatString = "yyyy-MM-dd";
            this.dateEdit_end1.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.dateEdit_end1.Properties.Mask.EditMask = "yyyy-MM-dd";
            this.dateEdit_end1.Properties.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.dateEdit_end1.Size = new System.Drawing.Size(86, 20);
            this.dateEdit_end1.TabIndex = 10;
            this.dateEdit_end1.EditValueChanged += new System.EventHandler(this.dateEdit2_EditValueChanged);
            this.dateEdit_end1.Leave += new System.EventHandler(this.dateEdit_end1_Leave);
            // 
            // dateEdit_start1
            // 
            this.dateEdit_start1.EditValue = null;
            this.dateEdit_start1.Location = new System.Drawing.Point(200, 5);
            this.dateEdit_start1.MenuManager = this.barManager1;
            this.dateEdit_start1.Name = "dateEdit_start1";
            this.dateEdit_start1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dateEdit_start1.Properties.EditFormat.FormatString = "yyyy-MM-dd";
            this.dateEdit_start1.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.dateEdit_start1.Properties.Mask.EditMask = "yyyy-MM-dd";
            this.dateEdit_start1.Properties.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.dateEdit_start1.Size = new System.Drawing.Size(86, 20);
            this.dateEdit_start1.TabIndex = 10;
            this.dateEdit_start1.EditValueChanged += new System.EventHandler(this.dateEdit1_EditValueChanged);
            this.dateEdit_start1.Leave += new System.EventHandler(this.dateEdit_start1_Leave);
            // 
            // labelControl3
            // 
            this.labelControl3.Location = new System.Drawing.Point(296, 7);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(48, 13);
            this.labelControl3.TabIndex = 5;
            this.labelControl3.Text = "截止日期";
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(152, 7);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(48, 13);
            this.labelControl2.TabIndex = 5;
            this.labelControl2.Text = "起始日期";
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(8, 7);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(48, 13);
            this.labelControl1.TabIndex = 5;
            this.labelControl1.Text = "拆借代码";
            // 
            // uCGridTableView_history
            // 
            this.uCGridTableView_history.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uCGridTableView_history.GridControl = null;
            this.uCGridTableView_history.GridView = null;
            this.uCGridTableView_history.Location = new System.Drawing.Point(0, 60);
            this.uCGridTableView_history.Name = "uCGridTableView_history";
            this.uCGridTableView_history.Size = new System.Drawing.Size(621, 432);
            this.uCGridTableView_history.TabIndex = 6;
            // 
            // HistoryQuoControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.uCGridTableView_history);
            this.Controls.Add(this.panelControl1);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "HistoryQuoControl";
            this.Size = new System.Drawing.Size(621, 492);
            this.Load += new System.EventHandler(this.HistoryQuoControl_Load);
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            this.panelControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dateEdit_end1.Properties.VistaTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEdit_end1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEdit_start1.Properties.VistaTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEdit_start1.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraEditors.DateEdit dateEdit_end1;
        private DevExpress.XtraEditors.DateEdit dateEdit_start1;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private UCGridTableView uCGridTableView_history;
        private RenmeDor.PopupControl pcEmCode;

        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;



    }
}
