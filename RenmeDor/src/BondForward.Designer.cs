using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using DevExpress.XtraCharts;
using DevExpress.XtraGrid.Columns;
using ZenraBex;
using System.Text;
using DevExpress.XtraGrid.Views.BandedGrid;
using LanraVel;
namespace RenmeDor
{
    public class BondForward : CyriTo.ControlBase
    {
        /// <summary>
        ///  必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 释放所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (last_Source != null)
                {
                    last_Source.Dispose();
                    last_Source = null;
                    

                }
                if (History_Source != null)
                {
                    History_Source.Dispose();
                    History_Source = null;
                    

                }
                if (bondForwardLastest != null)
                {
                    bondForwardLastest.Dispose();
                    bondForwardLastest = null;
                    

                }

                if (xtraTabControl1 != null)
                {
                    xtraTabControl1.Dispose();

                }

                if (xtraTabPage2 != null)
                {
                    xtraTabPage2.Dispose();

                }

                if (barManager1 != null)
                {
                    barManager1.Dispose();

                }

                if (bar1 != null)
                {
                    bar1.Dispose();

                }

                if (btn_GetData != null)
                {
                    btn_GetData.Dispose();

                }

                if (btn_Export != null)
                {
                    btn_Export.Dispose();

                }

                if (panelControl2 != null)
                {
                    panelControl2.Dispose();

                }

                if (dateEditEnd != null)
                {
                    dateEditEnd.Dispose();

                }

                if (dateEditStart != null)
                {
                    dateEditStart.Dispose();

                }

                if (labelControl6 != null)
                {
                    labelControl6.Dispose();

                }

                if (labelControl5 != null)
                {
                    labelControl5.Dispose();

                }

                if (cmbQuoteType_Histroy != null)
                {
                    cmbQuoteType_Histroy.Dispose();

                }

                if (labelControl3 != null)
                {
                    labelControl3.Dispose();

                }

                if (labelControl4 != null)
                {
                    labelControl4.Dispose();

                }

                if (ucGridTableView_History != null)
                {
                    ucGridTableView_History.Dispose();

                }

                if (pcTradeType_History != null)
                {
                    pcTradeType_History.Dispose();

                }

                if (xtraTabPage1 != null)
                {
                    xtraTabPage1.Dispose();

                }
                if (disposing && (components != null))
                {
                    components.Dispose();
                }
                base.Dispose(disposing);
            }
            catch (Exception ex)
            {
                LogWriter.Write("债券", "初始化错误：" + ex.Message + "\r\n" + ex.StackTrace, LanraVel.LogScope.Error);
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
            this.xtraTabControl1 = new CyriTo.EMTabControl();
            this.xtraTabPage1 = new CyriTo.EMTabPage();
            this.xtraTabPage2 = new CyriTo.EMTabPage();
            this.ucGridTableView_History = new UCGridTableView();
            this.panelControl2 = new DevExpress.XtraEditors.PanelControl();
            this.pcTradeType_History = new PopupControl();
            this.cmbQuoteType_Histroy = new DevExpress.XtraEditors.ComboBoxEdit();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.dateEditEnd = new DevExpress.XtraEditors.DateEdit();
            this.dateEditStart = new DevExpress.XtraEditors.DateEdit();
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.bar1 = new DevExpress.XtraBars.Bar();
            this.btn_GetData = new DevExpress.XtraBars.BarButtonItem();
            this.btn_Export = new DevExpress.XtraBars.BarButtonItem();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).BeginInit();
            this.xtraTabControl1.SuspendLayout();
            this.xtraTabPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).BeginInit();
            this.panelControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbQuoteType_Histroy.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEditEnd.Properties.VistaTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEditEnd.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEditStart.Properties.VistaTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEditStart.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            this.SuspendLayout();
            // 
            // xtraTabControl1
            // 
            this.xtraTabControl1.AlwaysShowClose = false;
            this.xtraTabControl1.AlwaysShowMenuGlyph = false;
            this.xtraTabControl1.CanZoom = false;
            this.xtraTabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.xtraTabControl1.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.xtraTabControl1.HeaderPosition = CyriTo.TabHeaderPosition.Top;
            this.xtraTabControl1.Location = new System.Drawing.Point(0, 0);
            this.xtraTabControl1.LockTabControl = false;
            this.xtraTabControl1.Name = "xtraTabControl1";
            this.xtraTabControl1.NewBackColor = System.Drawing.Color.Empty;
            this.xtraTabControl1.SelectedTabPage = this.xtraTabPage1;
            this.xtraTabControl1.SelectedTabPageIndex = 0;
            this.xtraTabControl1.ShowToolTip = false;
            this.xtraTabControl1.Size = new System.Drawing.Size(803, 524);
            this.xtraTabControl1.TabHeaderStyle = CyriTo.TabHeaderStyle.Tabbed;
            this.xtraTabControl1.TabIndex = 0;
            this.xtraTabControl1.TabPages.AddRange(new CyriTo.EMTabPage[] {
            this.xtraTabPage1,
            this.xtraTabPage2});
            this.xtraTabControl1.TabPageSelectionChanged += new CyriTo.EMTabPageChangedHandler(this.xtraTabControl1_TabPageSelectionChanged);
            // 
            // xtraTabPage1
            // 
            this.xtraTabPage1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.xtraTabPage1.IsDrawn = true;
            this.xtraTabPage1.Name = "xtraTabPage1";
            this.xtraTabPage1.Selected = true;
            this.xtraTabPage1.Size = new System.Drawing.Size(803, 503);
            this.xtraTabPage1.TabIndex = 0;
            this.xtraTabPage1.Text = "最新行情";
            this.xtraTabPage1.Title = "最新行情";
            // 
            // xtraTabPage2
            // 
            this.xtraTabPage2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.xtraTabPage2.Controls.Add(this.ucGridTableView_History);
            this.xtraTabPage2.Controls.Add(this.panelControl2);
            this.xtraTabPage2.Controls.Add(this.barDockControlLeft);
            this.xtraTabPage2.Controls.Add(this.barDockControlRight);
            this.xtraTabPage2.Controls.Add(this.barDockControlBottom);
            this.xtraTabPage2.Controls.Add(this.barDockControlTop);
            this.xtraTabPage2.IsDrawn = true;
            this.xtraTabPage2.Name = "xtraTabPage2";
            this.xtraTabPage2.Size = new System.Drawing.Size(803, 503);
            this.xtraTabPage2.TabIndex = 1;
            this.xtraTabPage2.Text = "历史行情查询";
            this.xtraTabPage2.Title = "历史行情查询";
            // 
            // ucGridTableView_History
            // 
            this.ucGridTableView_History.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucGridTableView_History.GridControl = null;
            this.ucGridTableView_History.GridView = null;
            this.ucGridTableView_History.Location = new System.Drawing.Point(0, 60);
            this.ucGridTableView_History.Name = "ucGridTableView_History";
            this.ucGridTableView_History.Size = new System.Drawing.Size(803, 443);
            this.ucGridTableView_History.TabIndex = 6;
            // 
            // panelControl2
            // 
            this.panelControl2.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl2.Controls.Add(this.pcTradeType_History);
            this.panelControl2.Controls.Add(this.cmbQuoteType_Histroy);
            this.panelControl2.Controls.Add(this.labelControl3);
            this.panelControl2.Controls.Add(this.labelControl4);
            this.panelControl2.Controls.Add(this.dateEditEnd);
            this.panelControl2.Controls.Add(this.dateEditStart);
            this.panelControl2.Controls.Add(this.labelControl6);
            this.panelControl2.Controls.Add(this.labelControl5);
            this.panelControl2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelControl2.Location = new System.Drawing.Point(0, 31);
            this.panelControl2.Margin = new System.Windows.Forms.Padding(0);
            this.panelControl2.Name = "panelControl2";
            this.panelControl2.Size = new System.Drawing.Size(803, 29);
            this.panelControl2.TabIndex = 5;
            // 
            // pcTradeType_History
            // 
            this.pcTradeType_History.DefaultText = null;
            this.pcTradeType_History.Location = new System.Drawing.Point(60, 4);
            this.pcTradeType_History.Name = "pcTradeType_History";
            this.pcTradeType_History.Size = new System.Drawing.Size(100, 23);
            this.pcTradeType_History.TabIndex = 6;
            this.pcTradeType_History.ValueString = "全部";
            // 
            // cmbQuoteType_Histroy
            // 
            this.cmbQuoteType_Histroy.EditValue = "净价";
            this.cmbQuoteType_Histroy.Location = new System.Drawing.Point(230, 4);
            this.cmbQuoteType_Histroy.Name = "cmbQuoteType_Histroy";
            this.cmbQuoteType_Histroy.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbQuoteType_Histroy.Properties.Items.AddRange(new object[] {
            "净价",
            "收益率",
            "全部"});
            this.cmbQuoteType_Histroy.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cmbQuoteType_Histroy.Size = new System.Drawing.Size(86, 20);
            this.cmbQuoteType_Histroy.TabIndex = 5;
            this.cmbQuoteType_Histroy.SelectedIndexChanged += new System.EventHandler(this.cmbQuoteType_Histroy_SelectedIndexChanged);
            // 
            // labelControl3
            // 
            this.labelControl3.Location = new System.Drawing.Point(170, 8);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(48, 13);
            this.labelControl3.TabIndex = 3;
            this.labelControl3.Text = "报价方式";
            // 
            // labelControl4
            // 
            this.labelControl4.Location = new System.Drawing.Point(4, 8);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new System.Drawing.Size(48, 13);
            this.labelControl4.TabIndex = 4;
            this.labelControl4.Text = "交易品种";
            // 
            // dateEditEnd
            // 
            this.dateEditEnd.EditValue = null;
            this.dateEditEnd.Location = new System.Drawing.Point(538, 4);
            this.dateEditEnd.Name = "dateEditEnd";
            this.dateEditEnd.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dateEditEnd.Properties.EditFormat.FormatString = "yyyy-MM-dd";
            this.dateEditEnd.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.dateEditEnd.Properties.Mask.EditMask = "yyyy-MM-dd";
            this.dateEditEnd.Properties.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.dateEditEnd.Size = new System.Drawing.Size(86, 20);
            this.dateEditEnd.TabIndex = 2;
            this.dateEditEnd.EditValueChanged += new System.EventHandler(this.dateEditEnd_EditValueChanged);
            // 
            // dateEditStart
            // 
            this.dateEditStart.EditValue = null;
            this.dateEditStart.Location = new System.Drawing.Point(384, 4);
            this.dateEditStart.MenuManager = this.barManager1;
            this.dateEditStart.Name = "dateEditStart";
            this.dateEditStart.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dateEditStart.Properties.EditFormat.FormatString = "yyyy-MM-dd";
            this.dateEditStart.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.dateEditStart.Properties.Mask.EditMask = "yyyy-MM-dd";
            this.dateEditStart.Properties.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.dateEditStart.Size = new System.Drawing.Size(86, 20);
            this.dateEditStart.TabIndex = 2;
            this.dateEditStart.EditValueChanged += new System.EventHandler(this.dateEditStart_EditValueChanged);
            // 
            // barManager1
            // 
            this.barManager1.AllowCustomization = false;
            this.barManager1.AllowQuickCustomization = false;
            this.barManager1.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.bar1});
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.Form = this.xtraTabPage2;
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
            this.barDockControlTop.Size = new System.Drawing.Size(803, 31);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 503);
            this.barDockControlBottom.Size = new System.Drawing.Size(803, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 31);
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 472);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(803, 31);
            this.barDockControlRight.Size = new System.Drawing.Size(0, 472);
            // 
            // labelControl6
            // 
            this.labelControl6.Location = new System.Drawing.Point(480, 8);
            this.labelControl6.Name = "labelControl6";
            this.labelControl6.Size = new System.Drawing.Size(48, 13);
            this.labelControl6.TabIndex = 0;
            this.labelControl6.Text = "截至日期";
            // 
            // labelControl5
            // 
            this.labelControl5.Location = new System.Drawing.Point(326, 8);
            this.labelControl5.Name = "labelControl5";
            this.labelControl5.Size = new System.Drawing.Size(48, 13);
            this.labelControl5.TabIndex = 0;
            this.labelControl5.Text = "起始日期";
            // 
            // BondForward
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.xtraTabControl1);
            this.Name = "BondForward";
            this.Size = new System.Drawing.Size(803, 524);
            this.LoadIn += new System.EventHandler(this.BondForward_LoadIn);
            this.LoadOut += new System.EventHandler(this.BondForward_LoadOut);
            this.Load += new System.EventHandler(this.BondForward_Load);
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).EndInit();
            this.xtraTabControl1.ResumeLayout(false);
            this.xtraTabPage2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).EndInit();
            this.panelControl2.ResumeLayout(false);
            this.panelControl2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbQuoteType_Histroy.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEditEnd.Properties.VistaTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEditEnd.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEditStart.Properties.VistaTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEditStart.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private CyriTo.EMTabControl xtraTabControl1;
        private CyriTo.EMTabPage xtraTabPage2;
        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.Bar bar1;
        private DevExpress.XtraBars.BarButtonItem btn_GetData;
        private DevExpress.XtraBars.BarButtonItem btn_Export;
        private DevExpress.XtraEditors.PanelControl panelControl2;
        private DevExpress.XtraEditors.DateEdit dateEditEnd;
        private DevExpress.XtraEditors.DateEdit dateEditStart;
        private DevExpress.XtraEditors.LabelControl labelControl6;
        private DevExpress.XtraEditors.LabelControl labelControl5;
        private DevExpress.XtraEditors.ComboBoxEdit cmbQuoteType_Histroy;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private UCGridTableView ucGridTableView_History;
        private PopupControl pcTradeType_History;
        private CyriTo.EMTabPage xtraTabPage1;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;

        private System.Data.DataTable last_Source = new System.Data.DataTable();
        private System.Data.DataTable History_Source = new System.Data.DataTable();
        /// <summary>
        /// 消息App
        /// </summary>
        public CyriTo.IApp App
        {
            get { return CyriTo.ServiceHelper.GetService<CyriTo.IApp>(); }
        }
        public BondForward()
        {
            InitializeComponent();

        }

        private BondForwardLastest bondForwardLastest = new BondForwardLastest();
        
        /// <summary>
        /// 加入图标
        /// </summary>
        private void AddIcon()
        {
            btn_GetData.Glyph = DraviNix.ClientCallBack.GetInstance().UIService.GetImage("icon2.png", new System.Drawing.Point(16, 0), new System.Drawing.Size(16, 16));
            btn_Export.Glyph = DraviNix.ClientCallBack.GetInstance().UIService.GetImage("icon2.png", new System.Drawing.Point(0, 0), new System.Drawing.Size(16, 16));
        }

        /// <summary>
        /// 设置PanleControl的可用性
        /// </summary>
        /// <param name="isEnable"></param>
        private void SetControlsEnable(bool isEnable)
        {
            for (int i = 0; i < this.panelControl2.Controls.Count; i++)
            {
                this.panelControl2.Controls[i].Enabled = isEnable;
            }
            btn_GetData.Enabled = isEnable;
            btn_Export.Enabled = isEnable;
        }

        private void BondForward_Load(object sender, EventArgs e)
        {
            panelControl2.Appearance.BackColor = System.Drawing.Color.FromArgb(235, 236, 239);
            this.xtraTabPage1.Controls.Add(this.bondForwardLastest);
            AddIcon();
            SetYuanQiCodes();
            ucGridTableView_History.GridAllowSort = true; //支持排序
        }
       
        /// <summary>
        /// 设置添加固定列
        /// </summary>
        /// <param name="uCGridView"></param>
        private void SetHistoryFixedColumns(UCGridTableView ucGridTableView)
        {
            BandedGridView bandedGridView = ucGridTableView_History.GridView as BandedGridView;

            if (bandedGridView != null)
            {
                if (bandedGridView.Columns.Count > 3)
                {
                    bandedGridView.OptionsView.ShowBands = false;
                    bandedGridView.Columns[0].Width = 120;
                    bandedGridView.Columns[1].Width = 120;
                    bandedGridView.Columns[2].Width = 120;
                    bandedGridView.Columns[3].Width = 120;
                }
            }
        }

        private void xtraTabControl1_TabPageSelectionChanged(CyriTo.EMTabPageChangedEventArgs e)
        {
            if (this.xtraTabControl1.SelectedTabPageIndex == 1)//历史行情查询界面
            {
                if (xtraTabControl1.TabPages[0].Controls.Count > 0)
                {
                    ThreadQueryClass uCgridTableView_TP = xtraTabControl1.TabPages[0].Controls[0] as ThreadQueryClass;
                    if (uCgridTableView_TP != null)
                    {
                        uCgridTableView_TP.SuspendThread();//暂停最新行情刷新线程
                    }
                }
                if (ucGridTableView_History.GridControl == null)//判断控件是否为空 为空则说明未补充控件
                {
                    LoaducGridTableView_History();//加载历史行情控件
                }
            }
            else
            {
                if (xtraTabControl1.TabPages[0].Controls.Count > 0)
                {
                    ThreadQueryClass uCgridTableView_TP = xtraTabControl1.TabPages[0].Controls[0] as ThreadQueryClass;
                    if (uCgridTableView_TP != null)
                    {
                        uCgridTableView_TP.ResumeThread();//恢复最新行情刷新线程
                    } 
                }
            }            
        }

        //重新刷新列和绑定数据源 比如报价方式切换引起的columns显示不一致
        private void RefreshColumnsAndDataSource(UCGridTableView ucGridTableView, string bandsAndColumns, bool isColumnAutoWidth, System.Data.DataTable dt)
        {
            //定义新的GridControl用来更新列，防止出现不必要的刷新
            UCGridTableView tempUcgridView = new UCGridTableView();
            tempUcgridView.CreateGridControl(GridShowStyle.BandGridView, bandsAndColumns, null);//创建客户端界面UC控件

            BandedGridView currentBGView = ucGridTableView.GridView as BandedGridView;
            BandedGridView tempBGridView = tempUcgridView.GridView as BandedGridView;

            if (currentBGView.Bands.Count == 2 && tempBGridView.Bands.Count == 2)
            {
                if (isColumnAutoWidth == true)
                {
                    currentBGView.OptionsView.ColumnAutoWidth = false;
                }
                else
                {
                    currentBGView.OptionsView.ColumnAutoWidth = true;
                }

                //保留第一个Band下的列，其余列都删除
                int defaultColumns = currentBGView.Bands[0].Columns.Count;
                while (defaultColumns < currentBGView.Columns.Count)
                {
                    currentBGView.Columns.RemoveAt(defaultColumns);
                }

                //使用了band就必须手写新建列，否则当列名被其它列占用时就不会自动绑定正确的列
                foreach (BandedGridColumn bgColumn in tempBGridView.Bands[1].Columns)
                {
                    BandedGridColumn newBandedColumn = new BandedGridColumn();
                    newBandedColumn.Caption = bgColumn.Caption;
                    newBandedColumn.FieldName = bgColumn.FieldName;//此处列名固定是"Column"+ColumnIndex
                    if (!currentBGView.OptionsView.ColumnAutoWidth)//解决A或B切换会导致列的宽程自动变化
                    {
                        newBandedColumn.Width = 120;
                    }
                    newBandedColumn.Visible = true;
                    newBandedColumn.OwnerBand = currentBGView.Bands[1];
                    currentBGView.Columns.Add(newBandedColumn);
                }

                ucGridTableView.GridColumnAutoWidth = false;//删除新增列后需要把列宽适应模式取消
                for (int i = defaultColumns; i < currentBGView.Columns.Count; i++)
                {
                    currentBGView.Columns[i].Width = 120;
                    currentBGView.Columns[i].AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
                    currentBGView.Columns[i].AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
                }

            }
        }


        /// <summary>
        /// 添加债券远期的下拉查询数据
        /// </summary>
        private void SetYuanQiCodes()
        {
            DataTable dtGroup = new DataTable();
            dtGroup.Columns.Add("ID");
            dtGroup.Columns.Add("PID");
            dtGroup.Columns.Add("EMCODE");
            dtGroup.PrimaryKey = new DataColumn[] { dtGroup.Columns["EMCODE"] };
            DataRow drActiveGroup = dtGroup.NewRow();
            drActiveGroup["ID"] = "0";
            drActiveGroup["PID"] = "-1";
            drActiveGroup["EMCODE"] = "全部";
            dtGroup.Rows.Add(drActiveGroup);
            string[] arrTradeCode = new string[] { "BFD0007",
                "BFD0014",
                "BFD0021",
                "BFD1M",
                "BFD2M",
                "BFD3M",
                "BFD4M",
                "BFD6M",
                "BFD9M",
                "BFD1Y"};

            for (int i = 0; i < arrTradeCode.Length; i++)
            {
                if (dtGroup.Rows.Find(arrTradeCode[i]) == null)
                {
                    DataRow drActiveGroup2 = dtGroup.NewRow();
                    drActiveGroup2["ID"] = arrTradeCode[i];
                    drActiveGroup2["PID"] = "0";
                    drActiveGroup2["EMCODE"] = arrTradeCode[i];
                    dtGroup.Rows.Add(drActiveGroup2);
                }

            }
            this.pcTradeType_History.SetData(dtGroup);
        }

        /// <summary>
        /// 根据选择的报价方式和后台返回的结果添加列
        /// </summary>
        /// <returns></returns>
        private string GetHistoryColumns()
        {
            string columns = string.Empty;
            if (cmbQuoteType_Histroy.SelectedIndex == 0)//净价
            {
                columns = "^Column0|债券代码,Column1|债券简称,Column2|交易日期,Column3|交易品种,@@"
                                    + "^Column4|开盘远期净价,Column5|最高远期净价,Column6|最低远期净价,Column7|收盘远期净价,Column8|加权平均远期净价,Column9|涨跌幅(%),"
                                    + "Column10|前收盘远期净价,Column11|前加权平均远期净价,##";
            }
            if (cmbQuoteType_Histroy.SelectedIndex == 1)//收益率
            {
                columns = "^Column0|债券代码,Column1|债券简称,Column2|交易日期,Column3|交易品种,@@"
                                    + "^Column12|开盘收益率,Column13|最高收益率,Column14|最低收益率,Column15|收盘收益率,Column16|加权平均收益率,"
                                    + "Column17|前收盘收益率,Column18|前加权平均收益率,##";
            }
            if (cmbQuoteType_Histroy.SelectedIndex == 2)//全部 
            {
                columns = "^Column0|债券代码,Column1|债券简称,Column2|交易日期,Column3|交易品种,@@"
                                    + "^Column4|开盘远期净价,Column5|最高远期净价,Column6|最低远期净价,Column7|收盘远期净价,Column8|加权平均远期净价,Column9|涨跌幅(%),"
                                    + "Column10|前收盘远期净价,Column11|前加权平均远期净价,"
                                    + "Column12|开盘收益率,Column13|最高收益率,Column14|最低收益率,Column15|收盘收益率,Column16|加权平均收益率,"
                                    + "Column17|前收盘收益率,Column18|前加权平均收益率,##";
            }
            return columns;
        }

        /// <summary>
        /// 查询历史行情
        /// </summary>
        private void QueryLiShiHangqing()
        {
            string rpt_sql = "rpt name=ForwardHistory startDate={0} endDate={1}";
            rpt_sql = string.Format(rpt_sql, dateEditStart.DateTime.ToString("yyyyMMdd"), dateEditEnd.DateTime.ToString("yyyyMMdd"));            
            Requestor.AsyncBindDataSource<DataTable>(rpt_sql, BindLiShiHangqing, "Bond");
        }

        private void LoaducGridTableView_History()
        {
            SetControlsEnable(false);
            dateEditEnd.DateTime = DateTime.Now.AddDays(-1);
            dateEditStart.DateTime = DateTime.Now.AddDays(-8);
            pcTradeType_History.PopupClosed += new PopupControl.PopupCloseddelegate(pcTradeType_HistoryPopupClosed);

            //如下是显示列和绑定数据源的分离模式,需要注意列的唯一性
            string colsStr = "^Column0|债券代码,Column1|债券简称,Column2|交易日期,Column3|交易品种,@@"
                                    + "^Column4|开盘远期净价,Column5|最高远期净价,Column6|最低远期净价,Column7|收盘远期净价,Column8|加权平均远期净价,Column9|涨跌幅(%),"
                                    + "Column10|前收盘远期净价,Column11|前加权平均远期净价,##";

            ucGridTableView_History.GridShowIndicator = true; //展示indicator
            ucGridTableView_History.GridColumnAutoWidth = true; //在合适的时间设置为false防止用户手动设置列宽后源被覆盖。
            ucGridTableView_History.NeedSetHAlignmentString = "开盘远期净价,Column4|最高远期净价,Column5|最低远期净价,Column6|最新远期净价,Column7|加权平均远期净价,"
                                    + "Column8|涨跌幅(%),Column9|前收盘远期净价,Column10|前加权平均远期净价,Column11|开盘收益率,Column12|最高收益率,Column13|最低收益率,Column14|收盘收益率,Column15|加权平均收益率,"
                                    + "Column16|前收盘收益率,Column17|前加权平均收益率"; //右边指定的列文本右对齐
            //客户端显示的消息结构，需要获取gridview中列的属性定制displaytext
            ucGridTableView_History.CreateGridControl(GridShowStyle.BandGridView, colsStr, null);//界面显示列和绑定数据创建客户端界面UC控件
            ucGridTableView_History.GridView.CustomDrawCell += GridView_CustomDrawCell; //定制显示格式
            SetHistoryFixedColumns(ucGridTableView_History);//设置添加固定列

            for (int i = 0; i < ucGridTableView_History.GridView.Columns.Count; i++)
            {
                if (ucGridTableView_History.GridView.Columns[i].Caption.Contains("日期"))
                {
                    //将日期列降序排列
                    ucGridTableView_History.GridView.SortInfo.Add(ucGridTableView_History.GridView.Columns[i], DevExpress.Data.ColumnSortOrder.Descending);
                    break;
                }
            }

            QueryLiShiHangqing();
        }

        private void BindLiShiHangqing(DataTable dtSource)
        {
            //控件获取数据后更行UI，跨线程调用
            UpdateDataSource updateDataSc = new UpdateDataSource(Update);
            this.Invoke(updateDataSc, new Object[] { dtSource });
        }

        private void Update(DataTable dtSource)
        {
            SetControlsEnable(true);
            if (dtSource == null)
            {
                ucGridTableView_History.GridControl.DataSource = dtSource;
                ucGridTableView_History.GridControl.RefreshDataSource();
                return;
            }
            History_Source = dtSource.Copy();
            FilterHistoryData(false);
        }

        private void FilterHistoryData(bool isUpdateColumn)
        {
            DataTable dt = History_Source.Copy();
            string columns = GetHistoryColumns();
            if (isUpdateColumn)
            {
                RefreshColumnsAndDataSource(ucGridTableView_History, columns, cmbQuoteType_Histroy.SelectedIndex == 2, dt);
            }
            else
            {
                ucGridTableView_History.GridControl.DataSource = dt;
                ucGridTableView_History.GridControl.RefreshDataSource();
            }
            string tradeCodes = pcTradeType_History.ValueString;
            if (tradeCodes != "全部")
            {
                ucGridTableView_History.GridGetColumns()[3].FilterInfo = new ColumnFilterInfo(ColumnFilterType.Value, null, "[Column3] in (" + tradeCodes + ")");
            }
            else
            {
                ucGridTableView_History.GridGetColumns()[3].FilterInfo = new ColumnFilterInfo(ColumnFilterType.None, string.Empty);
            }
        }

        private void pcTradeType_HistoryPopupClosed()
        {
            //筛选指定交易类型的数据
            FilterHistoryData(false);
        }

        private void dateEditStart_EditValueChanged(object sender, EventArgs e)
        {
            if (dateEditStart.DateTime > dateEditEnd.DateTime)
            {
                dateEditStart.DateTime = dateEditEnd.DateTime;
            }
        }

        private void dateEditEnd_EditValueChanged(object sender, EventArgs e)
        {
            //开始时间如果大于截止时间则设置截止时间为开始时间
            if (dateEditStart.DateTime > dateEditEnd.DateTime)
            {
                dateEditEnd.DateTime = dateEditStart.DateTime;
            }
            // 添加限制：最晚时间限制在当前时间前一天
            if ((dateEditEnd.DateTime > DateTime.Now) || ((dateEditEnd.DateTime.Year == DateTime.Now.Year) && (dateEditEnd.DateTime.Month == DateTime.Now.Month) && (dateEditEnd.DateTime.Day == DateTime.Now.Day)))
            {
                dateEditEnd.DateTime = DateTime.Now.AddDays(-1);
            }
        }

        private void btn_GetData_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            SetControlsEnable(false);
            string rpt_sql = "rpt name=ForwardHistory startDate={0} endDate={1}";
            rpt_sql = string.Format(rpt_sql, dateEditStart.DateTime.ToString("yyyyMMdd"), dateEditEnd.DateTime.ToString("yyyyMMdd"));
            Requestor.AsyncBindDataSource<DataTable>(rpt_sql, BindLiShiHangqing, "Bond");
        }

        private void btn_Export_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            BandedGridView bandGridView =  ucGridTableView_History.GridView as BandedGridView;//记录当前所有列 名称 属性       
            
            string html = GetHtml(bandGridView);
            
            //导出之前修改文件名不然命名默认都是GridView Name
            string defaultFileName = "历史行情查询.xls";

            //导出的文件名带有日期时间
            defaultFileName = CommonHelper.ReName(defaultFileName);

            //设定GridView Name 
            ucGridTableView_History.GridGetGridView.Name = defaultFileName;
            DraviNix.ClientCallBack.GetInstance().ExportService.ExportGridViewToExcel(ucGridTableView_History.GridGetGridView, html, 1, defaultFileName);   
        }

        private void cmbQuoteType_Histroy_SelectedIndexChanged(object sender, EventArgs e)
        {
            //筛选指定报价方式的数据
            FilterHistoryData(true);
        }

        #region 导出excel

        /// <summary>
        ///  构造导出表头的HTML
        /// </summary>
        /// <param name="BandGridView"></param>
        /// <returns></returns>
        private string GetHtml(BandedGridView BandGridView)
        {
            string str = string.Empty;
            StringBuilder rBuilder = new StringBuilder();

            rBuilder.Append("<tr>");
            foreach (BandedGridColumn col in BandGridView.Columns)
            {
                rBuilder.Append("<td>");
                rBuilder.Append(col.Caption);
                rBuilder.Append("</td>");
            }
            rBuilder.Append("</tr>");
            str = "<table>" + rBuilder.ToString() + "</table>";
            return str;
        }
        #endregion

        private void BondForward_LoadIn(object sender, EventArgs e)
        {
            if (this.xtraTabControl1.SelectedTabPageIndex == 0 && this.xtraTabControl1.SelectedTabPage != null) //最新行情界面
            {
                if (xtraTabControl1.TabPages[0].Controls.Count > 0)
                {
                    ThreadQueryClass uCgridTableView_TP = xtraTabControl1.TabPages[0].Controls[0] as ThreadQueryClass;
                    if (uCgridTableView_TP != null)
                    {
                        uCgridTableView_TP.ResumeThread();//恢复实时行情查询线程
                    }
                }
            }
        }

        private void BondForward_LoadOut(object sender, EventArgs e)
        {
            if (this.xtraTabControl1.SelectedTabPage != null && this.xtraTabControl1.SelectedTabPageIndex == 0) //最新行情界面
            {
                if (xtraTabControl1.TabPages[0].Controls.Count > 0)
                {
                    ThreadQueryClass uCgridTableView_TP = xtraTabControl1.TabPages[0].Controls[0] as ThreadQueryClass;
                    if (uCgridTableView_TP != null)
                    {
                        uCgridTableView_TP.SuspendThread();//暂停线程
                    }
                }
            }
        }


        #region 定制列显示格式
        private void GridView_CustomDrawCell(object sender, DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventArgs e)
        {
            //防止报价方式控件切换导致显示格式改变
            //包含交易日期的列统一格式
            if (e.CellValue == null || e.CellValue.ToString() == string.Empty)
            {
                e.DisplayText = "--";
                return;
            }

            //先排除掉int类型的列
            if (e.Column.Caption.Contains("(手)") || e.Column.Caption == "成交笔数")
            {
                if (e.CellValue.ToString() == int.MaxValue.ToString())
                {
                    e.DisplayText = "--";
                }
                return;
            }

            //处理系统传过来的数据为Float.MaxValue和double.MaxValue的默认值显示的问题
            float extendFloat = 0;
            if (float.TryParse(e.CellValue.ToString(), out extendFloat))
            {
                //统一显示四位小数
                e.DisplayText = extendFloat.ToString("N4");
            }
            if (e.CellValue.ToString() == float.MaxValue.ToString())
            {
                e.DisplayText = "--";
            }
            if (e.CellValue.ToString() == double.MaxValue.ToString())
            {
                e.DisplayText = "--";
            }


            //GridView控件单元格按照当前显示
            DateTime showDateTime;
            if (e.Column.Caption.Contains("日期"))
            {
                showDateTime = DateTime.MinValue;
                if (DateTime.TryParse(e.CellValue.ToString(), out showDateTime))
                {
                    if (showDateTime.Year == 2079)//对应FLOAT.MAXVALUE
                    {
                        e.DisplayText = "--";
                        return;
                    }
                    e.DisplayText = showDateTime.ToString("yyyy-MM-dd");
                }
                return;
            }

            if (e.Column.Caption.Contains("时间"))
            {
                showDateTime = DateTime.MinValue;
                if (DateTime.TryParse(e.CellValue.ToString(), out showDateTime))
                {
                    e.DisplayText = showDateTime.ToString("HH:mm:ss");
                }
            }
        }
        #endregion
    }

}
