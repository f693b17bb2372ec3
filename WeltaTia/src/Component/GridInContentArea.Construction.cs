/*
 * Builds a user control that shows report grids on the pages of a tab control, with a top toolbar
 * for data extraction, export, sheets, templates, reporting period, style and indicator editing,
 * plus a popup menu for indicator rows. The constructor only wires the Load handler. On Load the
 * control adds menu icons and registers events, then starts a background thread whose only job is
 * to post DelayLoad back to the UI thread. Grids and views are tracked in the two dictionaries by
 * style key, and the page SizeChanged handlers copy each page's size onto its grid.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid;
using DevExpress.XtraBars;

using DevExpress.XtraGrid.Columns;
using static WeltaTia.Entity.DelegateEvent;
using DevExpress.XtraGrid.Views.Base;

namespace WeltaTia.Component
{
    /// <summary>
    /// 内容区内网
    /// </summary>
    public partial class GridInContentArea : UserControl
    {
        #region Fields

        
        /// <summary>
        /// 存储当前的报表中显示的所有GridControl
        /// key:Grid对应的标识GridStyle=gridStyle
        /// value:是对应的GridControl
        /// </summary>
        public Dictionary<string, GridControl> dicGrids = new Dictionary<string, GridControl>();

        /// <summary>
        /// 存储当前的报表中显示的所有GridView
        /// key:Grid对应的标识GridView=viewStyle
        /// value:是对应的View
        /// </summary>
        public Dictionary<string, AdvBandedGridView> dicBanViews = new Dictionary<string, AdvBandedGridView>();

        public static readonly string SPLITWORD = "_SplitWord_";
        /// <summary>
        /// SPLITWORDArray repeats the SPLITWORD literal as a one-element array so it can be passed
        /// to the string[] overload of string.Split.
        /// </summary>
        public readonly string[] SPLITWORDArray = new string[] { "_SplitWord_" };

        /// <summary>
        /// 上一次的统计数量
        /// </summary>
        public int previousStatisticCount = 1;
        /// <summary>
        /// 当前grid是哪个指标分组下的
        /// </summary>
        string indicator = string.Empty;
        /// <summary>
        /// 表头背景色
        /// </summary>
        Color headerBackColor = Color.Empty;
        /// <summary>
        /// 单元格背景色
        /// </summary>
        Color CellBackColor = Color.Empty;
        /// <summary>
        /// 分组的背景色
        /// </summary>
        Color bandBackColor = Color.Empty;
        /// <summary>
        /// 聚焦颜色
        /// </summary>
        Color focusColor = Color.FromArgb(249, 107, 39);
        /// <summary>
        /// 失去焦点颜色
        /// </summary>
        Color lostFocusColor = Color.FromArgb(224, 225, 225);

       
        #endregion

        #region Properties

        /// <summary>
        /// Resolves the application service from the service helper on every read; this control
        /// does not cache it.
        /// </summary>
        public CyriTo.IApp App
        {
            get
            {
                return CyriTo.ServiceHelper.GetService<CyriTo.IApp>();
            }
        }

        /// <summary>
        /// Expose the four style check items listed under the style submenu to code outside the
        /// control.
        /// </summary>
        public BarCheckItem style1
        {
            get { return barCheckItem_Style1; }
        }

        public BarCheckItem style2
        {
            get { return barCheckItem_Style2; }
        }

        public BarCheckItem style3
        {
            get { return barCheckItem_Style3; }
        }

        public BarCheckItem style4
        {
            get { return barCheckItem_Style4; }
        }

        /// <summary>
        /// The setters replace the underlying popup fields, so later reads return the replaced
        /// instance.
        /// </summary>
        public AspectRatioAnalysis aspectRatioAnalysis
        {
            get { return popupAspectRatioAnalysis; }
            set { popupAspectRatioAnalysis = value; }
        }

        public PeriodSelector periodSelector
        {
            get { return popupStatementsPeriodSelector; }
            set { popupStatementsPeriodSelector = value; }
        }

        #endregion

        #region Events

        /// <summary>
        /// Events through which the control reports user actions to its host; their delegate types
        /// come from DelegateEvent, which is imported statically above.
        /// </summary>
        public event IndicatorModifierEnsure EventIndicatorModifierEnsure;
        public event CustomerConfigChanged EventIndicatorConfigChanged;
        public event GridStyleChanged EventGridStyleChanged;
        public event UpdatePeriodOfGrid EventUpdatePeriodOfGrid;
        public event ExtraData EventExtraData;
        public event CustomerConfigChanged EventCustomerConfigChanged;
        public event ShowIndicatorOrder EventShowIndicatorOrder;
        public event CreateMyTemplate EventCreateMyTemplate;
        public event SaveMyTemplate EventSaveMyTemplate;
        public event DeleteMyTemplateInMainMenu EventDeleteMyTemplate;
        public event ExportMyTemplate EventExportMyTemplate;
        public event ImportMyTemplate EventImportMyTemplate;
        public event GridBindComplete EventGridBindComplete;
        public event ExportExcel EventExportExcel;
        public event AddNewSheet EventAddNewSheet;
        public event RightClick EventRightClick;
        public event IsOverColLimitByStyle EventIsOverColLimitByStyle;

        #endregion

        #region constructor
        public GridInContentArea()
        {
            this.InitializeComponent();

            // The remaining setup waits for Load, because the BeginInvoke call in StartDelayLoad
            // needs the control's window handle to exist.
            this.Load += new EventHandler(GridInContentArea_Load);
        }

        void GridInContentArea_Load(object sender, EventArgs e)
        {
            try
            {
                // Icon setup and event registration run inside a try, so an exception there does
                // not stop the delayed load that follows.
                AddIconToMenu();
                RegisterEvent();
            }
            catch 
            {
                
            }
            // BeginInvoke queues its call, so DelayLoad runs after this Load handler returns and
            // earlier pending messages are processed. IsBackground keeps the thread from holding
            // the process open.
            System.Threading.Thread t = new System.Threading.Thread(new System.Threading.ThreadStart(StartDelayLoad));
            t.IsBackground = true;
            t.Start();
            // Clearing the local only drops this reference; the thread that was started keeps
            // running.
            t = null;
        }

        void StartDelayLoad()
        {
            // BeginInvoke returns at once, so the background thread ends right after queuing
            // DelayLoad, which then runs on the thread that owns the control.
            this.BeginInvoke(new MethodInvoker(DelayLoad));
        }

        #endregion
        #region Handler


        /// <summary>
        /// These Load handlers make their grid fill its parent, so the grid resizes with its page
        /// without a SizeChanged handler.
        /// </summary>
        private void gridS2_Load(object sender, EventArgs e)
        {
            gridS2.Dock = DockStyle.Fill;
        }
        private void gridM1_Load(object sender, EventArgs e)
        {
            gridM1.Dock = DockStyle.Fill;
        }

        private void gridM2_Load(object sender, EventArgs e)
        {
            gridM2.Dock = DockStyle.Fill;
        }

        private void gridM3_Load(object sender, EventArgs e)
        {
            gridM3.Dock = DockStyle.Fill;
        }
        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Builds the toolbar, the style submenu, the popup menu and the single initial page
        /// pageS1. That page holds gridS1 with a non-editable banded view that has filtering and
        /// column and band moving turned off. The BeginInit and SuspendLayout calls are paired with
        /// EndInit and ResumeLayout at the end, so the settings are applied as one batch.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.popupMenu = new DevExpress.XtraBars.PopupMenu(this.components);
            this.DeleteNorm = new DevExpress.XtraBars.BarButtonItem();
            this.ClearAllNorm = new DevExpress.XtraBars.BarButtonItem();
            this.UpMoveNorm = new DevExpress.XtraBars.BarButtonItem();
            this.DownMoveNorm = new DevExpress.XtraBars.BarButtonItem();
            this.HelpNorm = new DevExpress.XtraBars.BarButtonItem();
            this.ModifyNorm = new DevExpress.XtraBars.BarButtonItem();
            this.barManager = new DevExpress.XtraBars.BarManager(this.components);
            this.bar_Tools = new DevExpress.XtraBars.Bar();
            this.barButtonItem_ExtractData = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem_ExportDataToExcel = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem_AddSheet = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem_SaveTemplate = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem_SelectReportingPeriod = new DevExpress.XtraBars.BarButtonItem();
            this.barSubItem_SelectStyle = new DevExpress.XtraBars.BarSubItem();
            this.barCheckItem_Style1 = new DevExpress.XtraBars.BarCheckItem();
            this.barCheckItem_Style2 = new DevExpress.XtraBars.BarCheckItem();
            this.barCheckItem_Style3 = new DevExpress.XtraBars.BarCheckItem();
            this.barCheckItem_Style4 = new DevExpress.XtraBars.BarCheckItem();
            this.barButtonItem_AspactRatioAnalysis = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem_ModifyNorm = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem_ExportExcel = new DevExpress.XtraBars.BarButtonItem();
            this.barCheckItem1 = new DevExpress.XtraBars.BarCheckItem();
            this.TBCStyle = new CyriTo.EMTabControl();
            this.barManager = new DevExpress.XtraBars.BarManager(this.components);
            this.pageS1 = new CyriTo.EMTabPage();
            this.gridS1 = new DevExpress.XtraGrid.GridControl();
            this.viewS1 = new DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.viewS1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridS1)).BeginInit();
            this.gridS1.SuspendLayout();
            this.pageS1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TBCStyle)).BeginInit();
            this.TBCStyle.SuspendLayout();
            this.SuspendLayout();
            // 
            // popupMenu
            // 
            this.popupMenu.Manager = this.barManager;
            this.popupMenu.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.DeleteNorm),
            new DevExpress.XtraBars.LinkPersistInfo(this.ClearAllNorm),
            new DevExpress.XtraBars.LinkPersistInfo(this.UpMoveNorm),
            new DevExpress.XtraBars.LinkPersistInfo(this.DownMoveNorm),
            new DevExpress.XtraBars.LinkPersistInfo(this.HelpNorm),
            new DevExpress.XtraBars.LinkPersistInfo(this.ModifyNorm)});
            // 
            // barManager
            // 
            this.barManager.AllowCustomization = false;
            this.barManager.AllowMoveBarOnToolbar = false;
            this.barManager.AllowQuickCustomization = false;
            this.barManager.AllowShowToolbarsPopup = false;
            this.barManager.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.bar_Tools});
            this.barManager.Form = this;
            this.barManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.barButtonItem_ExtractData,
            this.barButtonItem_ExportDataToExcel,
            this.barButtonItem_AddSheet,
            this.barButtonItem_SaveTemplate,
            this.barButtonItem_SelectReportingPeriod,
            this.barSubItem_SelectStyle,
            this.barButtonItem_AspactRatioAnalysis,
            this.barButtonItem_ModifyNorm,
            this.barButtonItem_ExportExcel,
            this.barCheckItem_Style1,
            this.barCheckItem_Style2,
            this.barCheckItem_Style3,
            this.barCheckItem_Style4,
            this.barCheckItem1});
            this.barManager.MaxItemId = 25;
            this.barManager.ShowFullMenus = true;
            // 
            // bar_Tools
            // 
            this.bar_Tools.CanDockStyle = DevExpress.XtraBars.BarCanDockStyle.Top;
            this.bar_Tools.DockCol = 0;
            this.bar_Tools.DockRow = 0;
            this.bar_Tools.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.bar_Tools.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem_ExtractData, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem_ExportDataToExcel, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem_AddSheet, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem_SaveTemplate, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem_SelectReportingPeriod, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barSubItem_SelectStyle, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem_AspactRatioAnalysis, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem_ModifyNorm, true)});
            this.bar_Tools.OptionsBar.AllowQuickCustomization = false;
            this.bar_Tools.OptionsBar.DisableClose = true;
            this.bar_Tools.OptionsBar.DisableCustomization = true;
            this.bar_Tools.OptionsBar.DrawDragBorder = false;
            this.bar_Tools.OptionsBar.RotateWhenVertical = false;
            this.bar_Tools.OptionsBar.UseWholeRow = true;
            // 
            // barButtonItem_ExtractData
            // 
            this.barButtonItem_ExtractData.Caption = "提取数据";
            this.barButtonItem_ExtractData.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionInMenu;
            this.barButtonItem_ExtractData.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem_ExtractData_ItemClick);
            // 
            // barButtonItem_ExportDataToExcel
            // 
            this.barButtonItem_ExportDataToExcel.Caption = "Excel导出";
            this.barButtonItem_ExportDataToExcel.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionInMenu;
            // 
            // barButtonItem_AddSheet
            // 
            this.barButtonItem_AddSheet.Caption = "新建Sheet页";
            this.barButtonItem_AddSheet.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionInMenu;
            // 
            // barButtonItem_SaveTemplate
            // 
            this.barButtonItem_SaveTemplate.Caption = "保存模板";
            this.barButtonItem_SaveTemplate.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionInMenu;
            // 
            // barButtonItem_SelectReportingPeriod
            // 
            this.barButtonItem_SelectReportingPeriod.ActAsDropDown = true;
            this.barButtonItem_SelectReportingPeriod.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            this.barButtonItem_SelectReportingPeriod.Caption = "选择报告期";
            this.barButtonItem_SelectReportingPeriod.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionInMenu;
            // 
            // barSubItem_SelectStyle
            // 
            this.barSubItem_SelectStyle.Caption = "选择样式";
            this.barSubItem_SelectStyle.Id = 4;
            this.barSubItem_SelectStyle.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barCheckItem_Style1),
            new DevExpress.XtraBars.LinkPersistInfo(this.barCheckItem_Style2),
            new DevExpress.XtraBars.LinkPersistInfo(this.barCheckItem_Style3, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barCheckItem_Style4)});
            this.barSubItem_SelectStyle.Name = "barSubItem_SelectStyle";
            this.barSubItem_SelectStyle.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionInMenu;
            // 
            // barCheckItem_Style1
            // 
            this.barCheckItem_Style1.Caption = "样式一";
            this.barCheckItem_Style1.Name = "barCheckItem_Style1";
            this.barCheckItem_Style1.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barCheckItem_Style1_ItemClick);
            // 
            // barCheckItem_Style2
            // 
            this.barCheckItem_Style2.Caption = "样式二";
            this.barCheckItem_Style2.Name = "barCheckItem_Style2";
            this.barCheckItem_Style2.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barCheckItem_Style2_ItemClick);
            // 
            // barCheckItem_Style3
            // 
            this.barCheckItem_Style3.Caption = "样式三";
            this.barCheckItem_Style3.Name = "barCheckItem_Style3";
            this.barCheckItem_Style3.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barCheckItem_Style3_ItemClick);
            // 
            // barCheckItem_Style4
            // 
            this.barCheckItem_Style4.Caption = "样式四";
            this.barCheckItem_Style4.Name = "barCheckItem_Style4";
            this.barCheckItem_Style4.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barCheckItem_Style4_ItemClick);
            // 
            // barButtonItem_AspactRatioAnalysis
            // 
            this.barButtonItem_AspactRatioAnalysis.ActAsDropDown = true;
            this.barButtonItem_AspactRatioAnalysis.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            this.barButtonItem_AspactRatioAnalysis.Caption = "纵比分析";
            this.barButtonItem_AspactRatioAnalysis.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionInMenu;
            // 
            // barButtonItem_ModifyNorm
            // 
            this.barButtonItem_ModifyNorm.Caption = "修改指标";
            this.barButtonItem_ModifyNorm.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionInMenu;
            this.barButtonItem_ModifyNorm.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem_ModifyNorm_ItemClick);
            // 
            // barButtonItem_ExportExcel
            // 
            this.barButtonItem_ExportExcel.Id = 24;
            // 
            // barCheckItem1
            // 
            this.barCheckItem1.Caption = "barCheckItem1";
            // 
            // pageS1
            // 
            this.pageS1.Controls.Add(this.gridS1);
            this.pageS1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pageS1.IsDrawn = true;
            this.pageS1.Selected = true;
            this.pageS1.Size = new System.Drawing.Size(607, 398);
            this.pageS1.Text = "pageS1";
            this.pageS1.SizeChanged += new System.EventHandler(this.pageS1_SizeChanged);
            // 
            // gridS1
            // 
            this.gridS1.Dock = System.Windows.Forms.DockStyle.None;
            this.gridS1.Location = new System.Drawing.Point(0, 0);
            this.gridS1.MainView = this.viewS1;
            this.gridS1.Margin = new System.Windows.Forms.Padding(0);
            this.gridS1.MenuManager = this.barManager;
            this.gridS1.Size = new System.Drawing.Size(607, 398);
            this.gridS1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.viewS1});
            // 
            // viewS1
            // 
            this.viewS1.ActiveFilterEnabled = false;
            this.viewS1.Appearance.HeaderPanel.BackColor = System.Drawing.Color.White;
            this.viewS1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.viewS1.GridControl = this.gridS1;
            this.viewS1.OptionsBehavior.Editable = false;
            this.viewS1.OptionsCustomization.AllowColumnMoving = false;
            this.viewS1.OptionsCustomization.AllowBandMoving = false;
            this.viewS1.OptionsCustomization.AllowFilter = false;
            this.viewS1.OptionsCustomization.AllowQuickHideColumns = false;
            this.viewS1.OptionsMenu.EnableColumnMenu = false;
            this.viewS1.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            this.viewS1.OptionsView.ShowGroupPanel = false;
            // 
            // TBCStyle
            // 
            this.TBCStyle.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TBCStyle.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.TBCStyle.HeaderPosition = CyriTo.TabHeaderPosition.Bottom;
            this.TBCStyle.Location = new System.Drawing.Point(0, 29);
            this.TBCStyle.Name = "TBCStyle";
            this.TBCStyle.SelectedTabPage = this.pageS1;
            this.TBCStyle.ShowTabHeader = false;
            this.TBCStyle.Size = new System.Drawing.Size(609, 400);
            this.TBCStyle.TabHeaderStyle = CyriTo.TabHeaderStyle.Stand;
            this.TBCStyle.AddTab(this.pageS1, true);
            // 
            // GridInContentArea
            // 
            this.Controls.Add(this.TBCStyle);
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.viewS1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridS1)).EndInit();
            this.gridS1.ResumeLayout(false);
            this.pageS1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.TBCStyle)).EndInit();
            this.TBCStyle.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        /// <summary>
        /// Each handler copies its page's width and height onto its grid. gridS1 is created with
        /// Dock set to None, so it does not follow its page on its own.
        /// </summary>
        private void pageM4_SizeChanged(object sender, System.EventArgs e)
        {
            this.gridM4.Width = this.pageM4.Width;
            this.gridM4.Height = this.pageM4.Height;
        }

        private void pageM3_SizeChanged(object sender, System.EventArgs e)
        {

            this.gridM3.Width = this.pageM3.Width;
            this.gridM3.Height = this.pageM3.Height;
        }

        private void pageM2_SizeChanged(object sender, System.EventArgs e)
        {

            this.gridM2.Width = this.pageM2.Width;
            this.gridM2.Height = this.pageM2.Height;
        }

        private void pageM1_SizeChanged(object sender, System.EventArgs e)
        {

            this.gridM1.Width = this.pageM1.Width;
            this.gridM1.Height = this.pageM1.Height;
        }

        private void pageS2_SizeChanged(object sender, System.EventArgs e)
        {

            this.gridS2.Width = this.pageS2.Width;
            this.gridS2.Height = this.pageS2.Height;
        }

        /// <summary>
        /// Wired to pageS1.SizeChanged. For example, resizing the page to 800 by 500 makes gridS1
        /// 800 by 500 at its fixed (0,0) location.
        /// </summary>
        private void pageS1_SizeChanged(object sender, System.EventArgs e)
        {
            
            this.gridS1.Width = this.pageS1.Width;
            this.gridS1.Height = this.pageS1.Height;
        }
    }
}
