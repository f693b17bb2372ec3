/*
 * Holds the controls and state of a grid user control: six tab pages, six DevExpress grids with
 * advanced banded views, six DataTables, and a bar manager with tool buttons, style check items
 * and a popup menu. Its public events let a host react to toolbar actions, template changes,
 * binding completion and column limit checks. The Dispose override tears the state down in a fixed
 * order. It unhooks the Load handler, empties the lookup dictionaries, disposes the tables and the
 * views' DataView sources, then disposes bar items, tab pages, grids and views. The designer
 * container and the base class finish last.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.BandedGrid;
using CyriTo;
using LanraVel;
using WeltaTia.Entity;

namespace WeltaTia.Component
{
    /// <summary>
    /// GridInContentArea
    /// </summary>
    public partial class GridInContentArea : UserControl
    {
        #region Controls

        /// <summary>
        /// Designer container; Dispose releases it only when disposing is true, after the
        /// hand-written cleanup has run.
        /// </summary>
        private IContainer components = null;
        private BarManager barManager;
        private BarButtonItem barButtonItem_ExtractData;
        private BarButtonItem barButtonItem_ExportDataToExcel;
        private BarButtonItem barButtonItem_AddSheet;
        private BarButtonItem barButtonItem_SelectReportingPeriod;
        private BarSubItem barSubItem_SelectStyle;
        private BarButtonItem barButtonItem_AspactRatioAnalysis;
        private BarButtonItem barButtonItem_ModifyNorm;
        private Bar bar_Tools;
        private BarButtonItem barButtonItem_ExportExcel;
        private BarButtonItem barButtonItem_SaveTemplate;
        private BarCheckItem barCheckItem_Style1;
        private BarCheckItem barCheckItem_Style2;
        private BarCheckItem barCheckItem_Style3;
        private BarCheckItem barCheckItem_Style4;
        private BarCheckItem barCheckItem1;
        private EMTabControl TBCStyle;
        private EMTabPage pageS1;
        private EMTabPage pageS2;
        private EMTabPage pageM1;
        private EMTabPage pageM2;
        private EMTabPage pageM3;
        private EMTabPage pageM4;
        /// <summary>
        /// The grids and the M views are internal so other types in the assembly can reach them,
        /// while viewS1 and viewS2 stay private.
        /// </summary>
        internal DevExpress.XtraGrid.GridControl gridS1;
        private AdvBandedGridView viewS1;
        internal DevExpress.XtraGrid.GridControl gridS2;
        private AdvBandedGridView viewS2;
        internal DevExpress.XtraGrid.GridControl gridM1;
        internal AdvBandedGridView viewM1;
        internal DevExpress.XtraGrid.GridControl gridM2;
        internal AdvBandedGridView viewM2;
        internal DevExpress.XtraGrid.GridControl gridM3;
        internal AdvBandedGridView viewM3;
        internal DevExpress.XtraGrid.GridControl gridM4;
        internal AdvBandedGridView viewM4;
        private PopupMenu popupMenu;
        /// <summary>
        /// Items of the popup menu; each is disposed and set to null in Dispose like the toolbar
        /// items.
        /// </summary>
        private BarButtonItem DeleteNorm;
        private BarButtonItem ClearAllNorm;
        private BarButtonItem UpMoveNorm;
        private BarButtonItem DownMoveNorm;
        private BarButtonItem HelpNorm;
        private BarButtonItem ModifyNorm;

        #endregion

        #region Private Members

        /// 相关对话框
        IndicatorModifier indicatorModifier;
        Thread thread;// 执行打印的线程


        DelegateEvent.IndicatorModifierEnsure indicatorModifierEnsure;//标准

        /// <summary>
        /// 业主方数据修改通知窗体
        /// </summary>
        DelegateEvent.CustomerConfigChanged customerConfigChangedNotify;
       

        


        /// 项目名 对应的datatable
        DataTable dtDemoS1;
        /// <summary>
        /// Each table is disposed and set to null in Dispose, so a second Dispose call finds null
        /// and skips it.
        /// </summary>
        DataTable dtDemoS2;
        DataTable dtDemoM1;
        DataTable dtDemoM2;
        DataTable dtDemoM3;
        DataTable dtDemoM4;

        

        /// <summary>
        /// 数据表格样式:财务分析、异动分析或指标选股
        /// </summary>
        public GridStyle GridStyle;

        /// <summary>
        /// 引用
        /// </summary>
        public FinancialCompareMain fcm;

        private PopupControlContainer emPopupControlContainer_StatementsPeriodSelector;
        private PeriodSelector popupStatementsPeriodSelector;
        private PopupControlContainer emPopupControlContainer_AspectRatioAnalysis;
        private AspectRatioAnalysis popupAspectRatioAnalysis;
        private GridView gv;
        #endregion

        #region Public Events
        /// <summary>
        /// 表格样式变更触发
        /// </summary>
        public event DelegateEvent.GridStyleChanged GridStyleChanged;
        /// <summary>
        /// 更新表格中报告期类型的列
        /// </summary>
        public event DelegateEvent.UpdatePeriodOfGrid UpdatePeriodOfGrid;
        /// <summary>
        /// 提取数据事件
        /// </summary>
        public event DelegateEvent.ExtraData ExtraData;
        /// <summary>
        /// 业主方数据修改通知
        /// </summary>
        public event DelegateEvent.CustomerConfigChanged CustomerConfigChanged;
        /// <summary>
        /// 创建我的模板
        /// </summary>
        public event DelegateEvent.CreateMyTemplate CreateMyTemplate;
        /// <summary>
        /// 保存我的模板
        /// </summary>
        public event DelegateEvent.SaveMyTemplate SaveMyTemplate;              
        /// <summary>
        /// 删除题模--主菜单
        /// </summary>
        public event DelegateEvent.DeleteMyTemplateInMainMenu DeleteMyTemplateInMainMenu;
        /// <summary>
        /// 导出题模
        /// </summary>
        public event DelegateEvent.ExportMyTemplate ExportMyTemplate;
        /// <summary>
        /// 导入题模
        /// </summary>
        public event DelegateEvent.ImportMyTemplate ImportMyTemplate;
        /// <summary>
        /// 数据绑定完成事件
        /// </summary>
        public event DelegateEvent.GridBindComplete GridBindComplete;
        /// <summary>
        /// 打印功能事件
        /// </summary>
        public event DelegateEvent.ExportExcel ExportExcel;
        /// <summary>
        /// 新增
        /// </summary>
        public event DelegateEvent.AddNewSheet AddNewSheet;
        /// <summary>
        /// 右打鼠标事件
        /// </summary>
        public event DelegateEvent.RightClick RightClickEvent;
        /// <summary>
        /// 标准相关，判断添加的指标是否超过某种风格的列限制
        /// </summary>
        public event DelegateEvent.IsOverColLimitByStyle IsOverColLimitByStyle;
        #endregion





        #region 构造函数 和 析构函数

        /// <summary>
        /// 释放资源
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Everything in this block runs whatever the disposing flag says. The first exception
            // stops the rest of the block and is logged, and the designer container and base class
            // are still disposed below.
            try
            {
                // Detaching the Load handler keeps the event from calling back into this instance;
                // removing a handler that is not attached has no effect.
                Load -= GridInContentArea_Load;
                // Clearing and then nulling the dictionary drops its entries; the null check lets
                // a repeated Dispose pass through without touching it again.
                if (dicGrids != null)
                {
                    dicGrids.Clear();
                    dicGrids = null;
                }
                if (dicBanViews != null)
                {
                    dicBanViews.Clear();
                    dicBanViews = null;
                }
                // Array.Clear resets every element to its default but keeps the array, so
                // SPLITWORDArray stays non-null with the same Length after Dispose.
                if (SPLITWORDArray != null)
                {
                    System.Array.Clear(SPLITWORDArray, 0, SPLITWORDArray.Length);
                }

                // Each table follows the same pattern: dispose, then null the field, so a later
                // call to Dispose finds null and skips the table.
                if (dtDemoS1 != null)
                {
                    dtDemoS1.Dispose();
                    dtDemoS1 = null;
                }

                if (dtDemoS2 != null)
                {
                    dtDemoS2.Dispose();
                    dtDemoS2 = null;
                }
                if (dtDemoM1 != null)
                {
                    dtDemoM1.Dispose();
                    dtDemoM1 = null;
                }
                if (dtDemoM2 != null)
                {
                    dtDemoM2.Dispose();
                    dtDemoM2 = null;
                }
                if (dtDemoM3 != null)
                {
                    dtDemoM3.Dispose();
                    dtDemoM3 = null;
                }
                if (dtDemoM4 != null)
                {
                    dtDemoM4.Dispose();
                    dtDemoM4 = null;
                }
                // The is test already fails for null, so this branch runs only when the view is
                // bound to a DataView. It must come before the views are disposed and nulled
                // further down, because after that viewS1 is null and its DataSource can no longer
                // be reached.
                if (viewS1 != null && viewS1.DataSource != null && viewS1.DataSource is DataView)
                {
                    (viewS1.DataSource as DataView).Dispose();
                }
                if (viewS2 != null && viewS2.DataSource != null && viewS2.DataSource is DataView)
                {
                    (viewS2.DataSource as DataView).Dispose();
                }
                if (viewM1 != null && viewM1.DataSource != null && viewM1.DataSource is DataView)
                {
                    (viewM1.DataSource as DataView).Dispose();
                }
                if (viewM2 != null && viewM2.DataSource != null && viewM2.DataSource is DataView)
                {
                    (viewM2.DataSource as DataView).Dispose();
                }
                if (viewM3 != null && viewM3.DataSource != null && viewM3.DataSource is DataView)
                {
                    (viewM3.DataSource as DataView).Dispose();
                }
                if (viewM4 != null && viewM4.DataSource != null && viewM4.DataSource is DataView)
                {
                    (viewM4.DataSource as DataView).Dispose();
                }
                // Each bar item from here on is disposed and then nulled, and each null check
                // guards against a field that was never created or was already released by an
                // earlier Dispose.
                if (barManager != null)
                {
                    barManager.Dispose();
                    barManager = null;
                }
                if (barButtonItem_ExtractData != null)
                {
                    barButtonItem_ExtractData.Dispose();
                    barButtonItem_ExtractData = null;
                }
                if (barButtonItem_ExportDataToExcel != null)
                {
                    barButtonItem_ExportDataToExcel.Dispose();
                    barButtonItem_ExportDataToExcel = null;
                }
                if (barButtonItem_AddSheet != null)
                {
                    barButtonItem_AddSheet.Dispose();
                    barButtonItem_AddSheet = null;
                }
                if (barButtonItem_SelectReportingPeriod != null)
                {
                    barButtonItem_SelectReportingPeriod.Dispose();
                    barButtonItem_SelectReportingPeriod = null;
                }
                if (barSubItem_SelectStyle != null)
                {
                    barSubItem_SelectStyle.Dispose();
                    barSubItem_SelectStyle = null;
                }
                if (barButtonItem_AspactRatioAnalysis != null)
                {
                    barButtonItem_AspactRatioAnalysis.Dispose();
                    barButtonItem_AspactRatioAnalysis = null;
                }
                if (barButtonItem_ModifyNorm != null)
                {
                    barButtonItem_ModifyNorm.Dispose();
                    barButtonItem_ModifyNorm = null;
                }
                if (bar_Tools != null)
                {
                    bar_Tools.Dispose();
                    bar_Tools = null;
                }
                if (barButtonItem_ExportExcel != null)
                {
                    barButtonItem_ExportExcel.Dispose();
                    barButtonItem_ExportExcel = null;
                }
                if (barButtonItem_SaveTemplate != null)
                {
                    barButtonItem_SaveTemplate.Dispose();
                    barButtonItem_SaveTemplate = null;
                }
                if (barCheckItem_Style1 != null)
                {
                    barCheckItem_Style1.Dispose();
                    barCheckItem_Style1 = null;
                }
                if (barCheckItem_Style2 != null)
                {
                    barCheckItem_Style2.Dispose();
                    barCheckItem_Style2 = null;
                }
                if (barCheckItem_Style3 != null)
                {
                    barCheckItem_Style3.Dispose();
                    barCheckItem_Style3 = null;
                }
                if (barCheckItem_Style4 != null)
                {
                    barCheckItem_Style4.Dispose();
                    barCheckItem_Style4 = null;
                }
                if (barCheckItem1 != null)
                {
                    barCheckItem1.Dispose();
                    barCheckItem1 = null;
                }
                // The tab control and its pages follow the same dispose-then-null pattern, each
                // guarded by its own null check.
                if (TBCStyle != null)
                {
                    TBCStyle.Dispose();
                    TBCStyle = null;
                }
                if (pageS1 != null)
                {
                    pageS1.Dispose();
                    pageS1 = null;
                }
                if (pageS2 != null)
                {
                    pageS2.Dispose();
                    pageS2 = null;
                }
                if (pageM1 != null)
                {
                    pageM1.Dispose();
                    pageM1 = null;
                }
                if (pageM2 != null)
                {
                    pageM2.Dispose();
                    pageM2 = null;
                }
                if (pageM3 != null)
                {
                    pageM3.Dispose();
                    pageM3 = null;
                }
                if (pageM4 != null)
                {
                    pageM4.Dispose();
                    pageM4 = null;
                }
                // Each grid is disposed just before the view with the same suffix. The view's
                // DataSource was already handled above, so only the grid and view objects remain
                // here.
                if (gridS1 != null)
                {
                    gridS1.Dispose();
                    gridS1 = null;
                }
                if (viewS1 != null)
                {
                    viewS1.Dispose();
                    viewS1 = null;
                }
                if (gridS2 != null)
                {
                    gridS2.Dispose();
                    gridS2 = null;
                }
                if (viewS2 != null)
                {
                    viewS2.Dispose();
                    viewS2 = null;
                }
                if (gridM1 != null)
                {
                    gridM1.Dispose();
                    gridM1 = null;
                }
                if (viewM1 != null)
                {
                    viewM1.Dispose();
                    viewM1 = null;
                }
                if (gridM2 != null)
                {
                    gridM2.Dispose();
                    gridM2 = null;
                }
                if (viewM2 != null)
                {
                    viewM2.Dispose();
                    viewM2 = null;
                }
                if (gridM3 != null)
                {
                    gridM3.Dispose();
                    gridM3 = null;
                }
                if (viewM3 != null)
                {
                    viewM3.Dispose();
                    viewM3 = null;
                }
                if (gridM4 != null)
                {
                    gridM4.Dispose();
                    gridM4 = null;
                }
                if (viewM4 != null)
                {
                    viewM4.Dispose();
                    viewM4 = null;
                }
                if (barManager != null)
                {
                    barManager.Dispose();
                    barManager = null;
                }
                // The popup menu and the norm items after it use the same dispose-then-null
                // pattern as the toolbar items.
                if (popupMenu != null)
                {
                    popupMenu.Dispose();
                    popupMenu = null;
                }
                if (DeleteNorm != null)
                {
                    DeleteNorm.Dispose();
                    DeleteNorm = null;
                }
                if (ClearAllNorm != null)
                {
                    ClearAllNorm.Dispose();
                    ClearAllNorm = null;
                }
                if (UpMoveNorm != null)
                {
                    UpMoveNorm.Dispose();
                    UpMoveNorm = null;
                }
                if (DownMoveNorm != null)
                {
                    DownMoveNorm.Dispose();
                    DownMoveNorm = null;
                }
                if (HelpNorm != null)
                {
                    HelpNorm.Dispose();
                    HelpNorm = null;
                }
                
                if (ModifyNorm != null)
                {
                    ModifyNorm.Dispose();
                    ModifyNorm = null;
                }
                // Being last in the try block, the indicator dialog is reached only when every
                // earlier step finished without throwing.
                if (indicatorModifier != null)
                {
                    indicatorModifier.Dispose();
                    indicatorModifier = null;
                }
            }
            catch (Exception ex)
            {
                // The message and stack trace are logged at error level and the exception is not
                // rethrown, so a failure in the cleanup above does not escape Dispose.
                LogWriter.Write("数据浏览器：财务纵比dispose--", ex.Message + Environment.NewLine + ex.StackTrace, LogScope.Error);
            }
            // Only the designer container depends on the disposing flag; it is released after the
            // field cleanup whether or not that cleanup threw.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Base disposal runs last, after the fields above have been released, so the control
            // itself goes away only once its own members are handled.
            base.Dispose(disposing);
        }
        #endregion
    }
}
