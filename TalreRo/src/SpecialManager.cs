/*
 * Hosts a topic-report screen: a topic tree above an optional block tree on the left, and on the
 * right a toolbar over a panel holding the current SpecialLayoutDetails, or a web view for topics
 * mapped to a URL. Tree clicks, arrow keys or a background cache thread set the volatile
 * _mouseDownInfo and _blnAllowQuest pair, which a 10 ms UI timer polls and passes to
 * ShowSpecialTopicForModSpecialtopic. That method resolves the topic, sets the report type and the
 * block tree through SetBaseFormState, then starts the layout's load, whose RequestComplete
 * re-enables the extract button. Forms, images and page state are shared through CommonContant and
 * released in the Disposed handler.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Threading;
using System.Runtime.InteropServices;
using System.Xml;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;

using CyriTo;
using WellaNia.XtraBars;
using LanraVel;

using TorroVan.BlockTreeList;
using DraviNix;
using TalreRo.Business;
using TalreRo.Controls;
using TalreRo.BaseControls.Items.Favorites;
using TalreRo.Controls.Items.Favorites;
using TalreRo.CustomControls;
using TalreRo.Data;
using TalreRo.Entity;
using TalreRo.Form;
using TalreRo.SpecialCommon;
using TalreRo.Factory;
using TalreRo.SpecialEntity.Entity;
using TalreRo.SpecialEntity.Delegate;
using TalreRo.Utrol;
using System.Globalization;

namespace TalreRo
{
    /// <summary>
    /// 专题报表类
    /// </summary>
    public sealed class SpecialManager : ControlBase
    {
        /// <summary>
        /// Container that owns barManager1; Dispose releases it only on the disposing path.
        /// </summary>
        private IContainer components;
        private EMPanelControl emPanelControl1;
        private EMPanelControl emPannelControl2;
        private EMPanelControl emPannelControl1;
        /// <summary>
        /// Topic tree in the upper splitter panel. Its rows bind by ID, Name, ParentID and Category
        /// (see InitCommon), and its mouse and key events drive topic selection.
        /// </summary>
        private SpecialTreeList specialTreeList1;
        private EMSplitContainerControl emSplitContainerControl2;
        private GroupControl box;
        /// <summary>
        /// Block tree in the lower splitter panel, shown with check boxes; SetBlockShowState
        /// rebinds it by block category and checks one node for each topic.
        /// </summary>
        private SpecialBlockTreeList specialblockTreeList;
        /// <summary>
        /// Fill panel under the menu strip that hosts the current SpecialLayoutDetails; several
        /// toolbar handlers take its first child as the active layout.
        /// </summary>
        private EMPanelControl emPanelControl2;
        /// <summary>
        /// Top strip that hosts MenuBar through barManager1; it stays hidden until
        /// LoadSpecialManager finishes its first pass, and it is hidden again while a web page is
        /// shown.
        /// </summary>
        private PanelControl menuPanel;
        private DevExpress.XtraBars.BarManager barManager1;
        public DevExpress.XtraBars.Bar MenuBar;
        private DevExpress.XtraBars.BarButtonItem barButtonItem_ExtractData;
        private DevExpress.XtraBars.BarButtonItem barButtonItem_ExportExcel;
        private DevExpress.XtraBars.BarButtonItem barButtonItem_SaveAsBlock;
        private DevExpress.XtraBars.BarButtonItem barButtonItem_LineTranspose;
        private DevExpress.XtraBars.BarButtonItem barButtonItem_AtuoFilter;
        private DevExpress.XtraBars.BarButtonItem barButtonItem_AtuoWith;
        private DevExpress.XtraBars.BarButtonItem barButtonItem_CollectionReport;
        private DevExpress.XtraBars.BarButtonItem barButtonItem_FavoritesManagement;
        private DevExpress.XtraBars.BarButtonItem barButtonItem_DataFind;
        private DevExpress.XtraBars.BarButtonItem barButtonItem_DataSubmit;
        private DevExpress.XtraBars.BarButtonItem barButtonItem_Help;
        /// <summary>
        /// Caption-only item with an empty caption and a smaller bold font; it is public, as is
        /// LinkPersistInfo, its link on MenuBar.
        /// </summary>
        public DevExpress.XtraBars.BarButtonItem barButtonItem_Text;
        private SplitterControl splitter1;
        public DevExpress.XtraBars.LinkPersistInfo LinkPersistInfo;
        /// <summary>
        /// When true, the next timer tick clears it and reruns LoadSpecialManager.
        /// </summary>
        private bool _blnInitTree;
        /// <summary>
        /// Filter permission of the last grid toggled by the filter button; each newly shown layout
        /// receives it as AllowFilter.
        /// </summary>
        public bool AllFilter;
        /// <summary>
        /// Node to focus once a topic has been shown; BindToTreeListOther sets it from TreeCode and
        /// it is cleared after use.
        /// </summary>
        public TreeListNode FocusNode;
        /// <summary>
        /// The host's modType parameter. It is null until the first LoadSpecialManager; the value
        /// "Favorites" switches lookups to the favorites code map, and its prefix chooses the box
        /// title and some toolbar items.
        /// </summary>
        private string _modeType;
        public bool AtuoWith;
        /// <summary>
        /// Block category for the current report type, set by InitBlockStatus and replaced in some
        /// SetBlockShowState branches from SpecialBlockForSpecialTopicCodes.
        /// </summary>
        private EBlockCategory _gategoryCode;
        private string _dataSourcePath;
        /// <summary>
        /// Category in force before the current topic opened; most SetBlockShowState branches
        /// rebind the block tree only when this differs from _gategoryCode, so topics of the same
        /// category keep the tree and its check state.
        /// </summary>
        private EBlockCategory _oldEBlockCategory;
        /// <summary>
        /// Loader that LayoutlHelper also receives; it supplies TreeData for topic lookups and is
        /// cleared and dropped in the Disposed handler.
        /// </summary>
        private LoadSpecialData LoadSpecialData;
        /// <summary>
        /// Layout for the topic being shown; BuildLayout replaces or reuses it, and the toolbar
        /// handlers read it.
        /// </summary>
        private SpecialLayoutDetails _specialLayoutDetails;
        public ZedNewMacGridChartPannel ZedNewMacGridChartPannel;
        /// <summary>
        /// Topic currently shown; while it is null the collect and line-transpose buttons do
        /// nothing.
        /// </summary>
        private ModSpecialtopic _modSpecialtopic;
        public SpecialEntity.Entity.SpeicalPageInfo SpeicalPageInfo;
        /// <summary>
        /// 10 ms polling timer that turns a pending selection into a topic load on the UI thread;
        /// enabled in SpecialManagerLoadIn.
        /// </summary>
        private System.Windows.Forms.Timer _timer;
        /// <summary>
        /// One-shot 100 ms timer that re-selects the topic tree after a repeat load and then stops
        /// itself.
        /// </summary>
        private System.Windows.Forms.Timer _timer1;
        private CommonContant CommonContant;
        public LayoutlHelper LayoutlHelper;
        /// <summary>
        /// Countdown for _timer; the load and add-controls work runs only on ticks where it reads
        /// 0.
        /// </summary>
        private int _tick;
        /// <summary>
        /// Code of the topic waiting to open. Volatile because BuildCahcheThread writes it from a
        /// worker thread while the UI timer reads it.
        /// </summary>
        private volatile string _mouseDownInfo;
        /// <summary>
        /// Code that was pressed before the current press; TreeListMouseUp compares the two to
        /// recognise the second click of a double click on the same node.
        /// </summary>
        private string _lastMouseDownInfoSpecialTopicCode;
        /// <summary>
        /// Time of the last mouse release on the topic tree, the start of the double-click window.
        /// </summary>
        private DateTime _currtime;
        /// <summary>
        /// Created the first time a topic listed in SpecialCodeToWebMap is opened, then kept and
        /// reused for later web topics.
        /// </summary>
        private EmWBBrowser webBrowser;
        /// <summary>
        /// Go signal for _mouseDownInfo: set on left release, on Up or Down keys and by the cache
        /// thread; cleared on each press and once the timer has started a load.
        /// </summary>
        private volatile bool _blnAllowQuest;
        /// <summary>
        /// True when modType is "Favorites" or the parameters contain BlnFav; a repeat load then
        /// rebinds the favorites tree.
        /// </summary>
        private bool BlnFav;
        private bool _isShowBlock;
        private Hashtable _indexUrlParameters;
        /// <summary>
        /// Background thread that cycles through the codes in the BuildCaches file;
        /// BindToTreeListOther starts a new one only when none is alive.
        /// </summary>
        private Thread _cacheThread;
        /// <summary>
        /// Set in the Disposed handler so that the cache thread's waits return true and the thread
        /// exits.
        /// </summary>
        private readonly ManualResetEvent _cacheStop = new ManualResetEvent(false);

        /// <summary>
        /// Reads the system double-click interval from user32; TreeListMouseUp falls back to
        /// SystemInformation when the entry point or library cannot be loaded.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern int GetDoubleClickTime();

        /// <summary>
        /// Detaches handlers, releases the tree image list and both trees, then the panels, the
        /// timer, the layout, the bar manager and every bar item, and clears the block fields of
        /// CommonContant. The whole sequence sits in one try, so an exception is logged and the
        /// steps after it do not run. base.Dispose raises Disposed, so SpecialManager_Disposed runs
        /// last, after the controls here are released.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                // Empties the parameter table that SpecialManagerLoadIn assigned from Parameters.
                if (IndexUrlParameters != null)
                {
                    IndexUrlParameters.Clear();
                }
   
                SpeicalPageInfo = null;
                // Handlers wired in AddEventToMenu are detached here, before the items themselves
                // are disposed further down.
                if (barButtonItem_ExportExcel != null)
                {
                    barButtonItem_ExportExcel.ItemClick -= 
                        barButtonItem_ExportExcel_ItemClick;
                }
                
                if (barButtonItem_ExtractData != null)
                {
                    barButtonItem_ExtractData.ItemClick -= 
                        BarButtonItemExtractDataItemClick;
                }
         
             
                if (barButtonItem_LineTranspose != null)
                {
                    barButtonItem_LineTranspose.ItemClick -= BarButtonItemLineTransposeItemClick;
                }
                if (barButtonItem_CollectionReport != null)
                {
                    barButtonItem_CollectionReport.ItemClick -= 
                        barButtonItem_CollectionReport_ItemClick;
                }
                if (barButtonItem_FavoritesManagement != null)
                {
                    barButtonItem_FavoritesManagement.ItemClick -= 
                        barButtonItem_FavoritesManagement_ItemClick;
                }

                // The resize handler is removed before the splitter and its panels are released
                // below.
                if (emSplitContainerControl2 != null)
                {
                    emSplitContainerControl2.Resize
                        -= EmSplitContainerControl2Resize;
                }
                // Mouse and key handlers added in InitCommon are removed before the tree is
                // disposed.
                if (specialTreeList1 != null)
                {
                    specialTreeList1.treeList.MouseDown -= treeList_MouseDown;
                    specialTreeList1.treeList.MouseUp -= TreeListMouseUp;
                    specialTreeList1.treeList.KeyUp -= TreeListKeyUp;

                }
                // The web view is taken out of emPanelControl1 and disposed here, before the panel
                // itself is released below.
                if (webBrowser != null)
                {
                    emPanelControl1.Controls.Remove(webBrowser);
                    webBrowser.Dispose();
                }
                //专题树
                if (specialTreeList1 != null)
                {
                    if (specialTreeList1.treeList != null)
                    {
                        //清理所属的ImagesList
                        specialTreeList1.treeList.GetStateImage -= treeList_GetStateImage;
                        // The state image list built in SetTreeImagesList is released here: each
                        // image it returns is disposed, then the collection is cleared and the
                        // list disposed.
                        ImageList TreeImageList = specialTreeList1.treeList.StateImageList as ImageList;
                        if (TreeImageList != null)
                        {
                            foreach (Image imge in TreeImageList.Images)
                            {
                                imge.Dispose();
                            }
                            TreeImageList.Images.Clear();
                            TreeImageList.Dispose();
                            TreeImageList = null;
                        }
                        specialTreeList1.treeList.StateImageList = null;
                        // Columns, nodes and both data sources are cleared before the inner tree
                        // list is disposed.
                        specialTreeList1.treeList.Columns.Clear();
                        specialTreeList1.treeList.Nodes.Clear();
                        specialTreeList1.treeList.DataSource = null;
                        specialTreeList1.EmDataSource = null;
                        specialTreeList1.EmListDataSource = null;

                        specialTreeList1.treeList.Dispose();
                    }
                    // The filter form is released through DisposeControl and the reference
                    // cleared.
                    if (specialTreeList1.filterForm1 != null)
                    {
                        CommonService.DisposeControl(specialTreeList1.filterForm1);
                        specialTreeList1.filterForm1 = null;
                    }
                    foreach (Control c in specialTreeList1.Controls)
                    {
                        CommonService.DisposeControl(c);
                    }
                    specialTreeList1.Dispose();
                    specialTreeList1 = null;
                }
                //板块
                if (specialblockTreeList != null)
                {
                    if (specialblockTreeList.treeList != null)
                    {
                        specialblockTreeList.treeList.Nodes.Clear();
                        specialblockTreeList.treeList.Dispose();
                    }
                    if (specialblockTreeList.filterForm1 != null)
                    {
                        CommonService.DisposeControl(specialblockTreeList.filterForm1);
                        specialblockTreeList.filterForm1 = null;
                    }
                    foreach (Control c in specialblockTreeList.Controls)
                    {
                        CommonService.DisposeControl(c);
                    }
                    // The block tree's data source is disposed here, whereas the topic tree's data
                    // sources are only unbound above.
                    if (specialblockTreeList.EmDataSource != null)
                    {
                        specialblockTreeList.EmDataSource.Dispose();
                        specialblockTreeList.EmDataSource = null;
                    }
                    specialblockTreeList.Dispose();
                    specialblockTreeList = null;
                }
                if (emPanelControl2 != null)
                {
                    CommonService.DisposeControl(emPanelControl2);
                }
                if (emPanelControl2 != null)
                {
                    CommonService.DisposeControl(emPanelControl2);
                    emPanelControl2 = null;
                }

                if (menuPanel != null)
                {
                    CommonService.DisposeControl(menuPanel);
                    menuPanel = null;
                }

                // The tick handler is detached and the timer stopped before it is disposed, so no
                // tick reaches this control while it is being torn down.
                if (_timer != null)
                {
                    _timer.Tick -= timer_Tick;
                    _timer.Enabled = false;
                    _timer.Dispose();
                    _timer = null;
                }
                // Each child of the current layout goes through DisposeControl before the layout
                // itself is disposed.
                if (_specialLayoutDetails != null)
                {
                    foreach (Control c in _specialLayoutDetails.Controls)
                    {
                        CommonService.DisposeControl(c);
                    }
                    _specialLayoutDetails.Dispose();
                }
                if (box != null)
                {
                    foreach (Control c in box.Controls)
                    {
                        CommonService.DisposeControl(c);
                    }
                    box.Dispose();
                    box = null;
                }
                if (emPanelControl1 != null)
                {
                    CommonService.DisposeControl(emPanelControl1);
                    emPanelControl1.Dispose();
                    emPanelControl1 = null;
                }
                if (emPannelControl1 != null)
                {
                    CommonService.DisposeControl(emPannelControl1);
                    emPannelControl1.Dispose();
                    emPannelControl1 = null;
                }
                // Any child still in this control's own collection is passed to DisposeControl
                // too.
                foreach (Control c in this.Controls)
                {
                    CommonService.DisposeControl(c);
                }
                if (emPannelControl2 != null)
                {
                    CommonService.DisposeControl(emPannelControl2);
                    emPannelControl2.Dispose();
                    emPannelControl2 = null;
                }
                if (emSplitContainerControl2 != null)
                {
                    // Both splitter panels are released through DisposeControl before the splitter
                    // itself.
                    CommonService.DisposeControl(emSplitContainerControl2.Panel1);
                    CommonService.DisposeControl(emSplitContainerControl2.Panel2);
                    CommonService.DisposeControl(emSplitContainerControl2);
                    emSplitContainerControl2.Dispose();
                    emSplitContainerControl2 = null;
                }
                if (emPanelControl2 != null)
                {
                    CommonService.DisposeControl(emPanelControl2);
                    emPanelControl2.Dispose();
                    emPanelControl2 = null;
                }
                if (barManager1 != null)
                {
                    barManager1.Dispose();
                    barManager1 = null;
                }
                

                if (MenuBar != null)
                {
                    MenuBar.Dispose();
                    MenuBar = null;
                }

                if (barButtonItem_ExtractData != null)
                {
                    barButtonItem_ExtractData.Dispose();
                    barButtonItem_ExtractData = null;
                }
                if (barButtonItem_ExportExcel != null)
                {
                    barButtonItem_ExportExcel.Dispose();
                    barButtonItem_ExportExcel = null;
                }
                if (barButtonItem_SaveAsBlock != null)
                {
                    barButtonItem_SaveAsBlock.Dispose();
                    barButtonItem_SaveAsBlock = null;
                }
                if (barButtonItem_LineTranspose != null)
                {
                    barButtonItem_LineTranspose.Dispose();
                    barButtonItem_LineTranspose = null;
                }
                if (barButtonItem_AtuoFilter != null)
                {
                    barButtonItem_AtuoFilter.Dispose();
                    barButtonItem_AtuoFilter = null;
                }
                if (barButtonItem_AtuoWith != null)
                {
                    barButtonItem_AtuoWith.Dispose();
                    barButtonItem_AtuoWith = null;
                }
                if (barButtonItem_CollectionReport != null)
                {
                    barButtonItem_CollectionReport.Dispose();
                    barButtonItem_CollectionReport = null;
                }
                if (barButtonItem_FavoritesManagement != null)
                {
                    barButtonItem_FavoritesManagement.Dispose();
                    barButtonItem_FavoritesManagement = null;
                }
                if (barButtonItem_DataFind != null)
                {
                    barButtonItem_DataFind.Dispose();
                    barButtonItem_DataFind = null;
                }
                if (barButtonItem_DataSubmit != null)
                {
                    barButtonItem_DataSubmit.Dispose();
                    barButtonItem_DataSubmit = null;
                }
                if (barButtonItem_Help != null)
                {
                    barButtonItem_Help.Dispose();
                    barButtonItem_Help = null;
                }
                if (barButtonItem_Text != null)
                {
                    barButtonItem_Text.Dispose();
                    barButtonItem_Text = null;
                }
              

                if (splitter1 != null)
                {
                    splitter1.Dispose();
                    splitter1 = null;
                }

                // Clears the block fields of CommonContant so they no longer refer to this
                // control's block data.
                CommonContant.BlockCodeDetails = null;
                CommonContant.BlockCode = null;
                CommonContant.BlockDetails = null;
                // components is disposed only on the disposing path, as in designer-generated
                // code.
                if (disposing && (components != null))
                {
                    components.Dispose();
                }
                base.Dispose(disposing);
            }
            catch (Exception ex)
            {
                CommonService.Log(ex);
            }
        }

        /// <summary>
        /// Creates and lays out the child controls and toolbar. InitImages must already have filled
        /// the image cache, because SetTreeImagesList and InitMenu read it. emPanelControl1 gets
        /// the menu strip on top and the layout panel filling the rest; box on the left holds a
        /// vertical splitter whose first panel has the topic tree and whose second, hidden at
        /// first, has the block tree. Fill controls are added before their Top or Left siblings
        /// because WinForms docks the last-added child first. MenuBar links every item except
        /// barButtonItem_SaveAsBlock, and the help item starts hidden.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            emPanelControl1 = new EMPanelControl();
            emPanelControl2 = new EMPanelControl();
            menuPanel = new PanelControl();
            emSplitContainerControl2 = new EMSplitContainerControl();
            emPannelControl1 = new EMPanelControl();
            specialTreeList1 = new SpecialTreeList();
            emPannelControl2 = new EMPanelControl();
            box = new GroupControl();
            barManager1 = new DevExpress.XtraBars.BarManager(components);
            MenuBar = new DevExpress.XtraBars.Bar();
            barButtonItem_ExtractData = new DevExpress.XtraBars.BarButtonItem();
            barButtonItem_ExportExcel = new DevExpress.XtraBars.BarButtonItem();
            barButtonItem_LineTranspose = new DevExpress.XtraBars.BarButtonItem();
            barButtonItem_AtuoFilter = new DevExpress.XtraBars.BarButtonItem();
            barButtonItem_AtuoWith = new DevExpress.XtraBars.BarButtonItem();
            barButtonItem_DataFind = new DevExpress.XtraBars.BarButtonItem();
            barButtonItem_DataSubmit = new DevExpress.XtraBars.BarButtonItem();
            barButtonItem_Help = new DevExpress.XtraBars.BarButtonItem();
            barButtonItem_Text = new DevExpress.XtraBars.BarButtonItem();
            barButtonItem_CollectionReport = new DevExpress.XtraBars.BarButtonItem();
            barButtonItem_FavoritesManagement = new DevExpress.XtraBars.BarButtonItem();

            barButtonItem_SaveAsBlock = new DevExpress.XtraBars.BarButtonItem();
            splitter1 = new DevExpress.XtraEditors.SplitterControl();
            ((System.ComponentModel.ISupportInitialize)(emPanelControl1)).BeginInit();
            emPanelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(emPanelControl2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.menuPanel)).BeginInit();
            this.menuPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(emSplitContainerControl2)).BeginInit();
            emSplitContainerControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.emPannelControl1)).BeginInit();
            emPannelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(emPannelControl2)).BeginInit();
            box.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            this.SuspendLayout();
            // emPanelControl1
            this.emPanelControl1.Appearance.BackColor = Color.Transparent;
            this.emPanelControl1.Appearance.Options.UseBackColor = true;
            this.emPanelControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.emPanelControl1.Controls.Add(this.emPanelControl2);
            this.emPanelControl1.Controls.Add(this.menuPanel);
            this.emPanelControl1.Dock = DockStyle.Fill;

            this.emPanelControl1.Location = new Point(286, 0);
            this.emPanelControl1.Size = new Size(584, 540);
            // emPanelControl2
            this.emPanelControl2.Appearance.BackColor = CommonService.SetBackColor();
            this.emPanelControl2.Appearance.Options.UseBackColor = true;
            this.emPanelControl2.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.emPanelControl2.Dock = DockStyle.Fill;

            this.emPanelControl2.Location = new Point(0, 30);
            this.emPanelControl2.Size = new Size(584, 510);
            // menuPanel
            this.menuPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.menuPanel.Dock = DockStyle.Top;
            this.menuPanel.Location = new Point(0, 0);
            this.menuPanel.Padding = new Padding(1, 0, 0, 0);
            this.menuPanel.Size = new Size(584, 30);
            // emSplitContainerControl2
            this.emSplitContainerControl2.CollapsePanel = DevExpress.XtraEditors.SplitCollapsePanel.Panel2;
            this.emSplitContainerControl2.Dock = DockStyle.Fill;
            this.emSplitContainerControl2.Horizontal = false;
            this.emSplitContainerControl2.Location = new Point(0, 0);
            this.emSplitContainerControl2.Panel1.Controls.Add(this.emPannelControl1);
            this.emSplitContainerControl2.Panel2.Controls.Add(this.emPannelControl2);
            this.emSplitContainerControl2.PanelVisibility = DevExpress.XtraEditors.SplitPanelVisibility.Panel1;
            this.emSplitContainerControl2.Size = new Size(275, 513);
            this.emSplitContainerControl2.SplitterPosition = 453;
            this.emSplitContainerControl2.BackColor = CommonService.SetBackColor();
            // emPannelControl1
            this.emPannelControl1.Appearance.BackColor = Color.Transparent;
            this.emPannelControl1.Appearance.Options.UseBackColor = true;
            this.emPannelControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.emPannelControl1.Controls.Add(this.specialTreeList1);
            this.emPannelControl1.Dock = DockStyle.Fill;
            this.emPannelControl1.Location = new Point(0, 0);
            this.emPannelControl1.Size = new Size(275, 513);
            // specialTreeList1
            this.specialTreeList1.Dock = DockStyle.Fill;
            this.specialTreeList1.EmIsShowFilterBar = false;
            this.specialTreeList1.filterForm1.Visible = false;
            this.specialTreeList1.Location = new Point(0, 0);
            this.specialTreeList1.Size = new Size(275, 513);
            // emPannelControl2
            this.emPannelControl2.Appearance.BackColor = CommonService.SetBackColor();
            this.emPannelControl2.Appearance.Options.UseBackColor = true;
            this.emPannelControl2.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.emPannelControl2.Dock = DockStyle.Fill;
            this.emPannelControl2.Location = new Point(0, 0);
            this.emPannelControl2.Size = new Size(0, 0);
            // box
            this.box.Location = new Point(0, 0);
            this.box.Size = new Size(App.TreeWidth, 540);
            this.box.Dock = DockStyle.Left;
            this.box.Controls.Add(emSplitContainerControl2);
            this.box.AppearanceCaption.ForeColor = Color.FromArgb(93, 92, 109);
            this.box.AppearanceCaption.Font = new Font(this.box.AppearanceCaption.Font.FontFamily,
                this.box.AppearanceCaption.Font.Size, FontStyle.Bold);
            // barManager1
            this.barManager1.AllowCustomization = false;
            this.barManager1.AllowMoveBarOnToolbar = false;
            this.barManager1.AllowQuickCustomization = false;
            this.barManager1.AllowShowToolbarsPopup = false;
            this.barManager1.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.MenuBar});
            this.barManager1.Form = this.menuPanel;
            this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.barButtonItem_ExtractData,
            this.barButtonItem_ExportExcel,
            this.barButtonItem_SaveAsBlock,
            this.barButtonItem_LineTranspose,
            this.barButtonItem_AtuoFilter,
             this.barButtonItem_AtuoWith,
            this.barButtonItem_CollectionReport,
            this.barButtonItem_FavoritesManagement,
            this.barButtonItem_DataFind,
            this.barButtonItem_DataSubmit,
            this.barButtonItem_Help,
            this.barButtonItem_Text});

            this.barManager1.MaxItemId = 6;
            // LinkPersistInfo
            this.LinkPersistInfo = new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem_Text, false);
            this.LinkPersistInfo.MostRecentlyUsed = true;
            // MenuBar
            this.MenuBar.DockCol = 0;
            this.MenuBar.DockRow = 0;
            this.MenuBar.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.MenuBar.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem_ExtractData, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem_ExportExcel, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem_LineTranspose, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem_AtuoFilter, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem_AtuoWith, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem_DataFind, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem_DataSubmit, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem_CollectionReport, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem_FavoritesManagement, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem_Help, true),
            this.LinkPersistInfo});
            this.MenuBar.OptionsBar.AllowQuickCustomization = false;
            this.MenuBar.OptionsBar.DisableClose = true;
            this.MenuBar.OptionsBar.DisableCustomization = true;
            this.MenuBar.OptionsBar.DrawDragBorder = false;
            this.MenuBar.OptionsBar.RotateWhenVertical = false;
            this.MenuBar.OptionsBar.UseWholeRow = true;
            // barButtonItem_ExtractData
            this.barButtonItem_ExtractData.Caption = CommonContant.RemoteData;
            this.barButtonItem_ExtractData.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            // barButtonItem_ExportExcel
            this.barButtonItem_ExportExcel.Caption = "导出到Excel";
            this.barButtonItem_ExportExcel.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            // barButtonItem_LineTranspose
            this.barButtonItem_LineTranspose.Caption = "单行转置";
            this.barButtonItem_LineTranspose.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            // barButtonItem_AtuoFilter
            this.barButtonItem_AtuoFilter.Caption = "数据筛选";
            this.barButtonItem_AtuoFilter.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.barButtonItem_AtuoFilter.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(barButtonItem_AtuoFilter_ItemClick);
            // barButtonItem_AtuoWith
            this.barButtonItem_AtuoWith.Caption = "自动列宽";
            this.barButtonItem_AtuoWith.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.barButtonItem_AtuoWith.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(barButtonItem_AtuoWith_ItemClick);
            // barButtonItem_DataFind
            this.barButtonItem_DataFind.Caption = "数据检索";
            this.barButtonItem_DataFind.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.barButtonItem_DataFind.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(barButtonItem_DataFind_ItemClick);
            // barButtonItem_DataSubmit
            this.barButtonItem_DataSubmit.Caption = "需求直通车";
            this.barButtonItem_DataSubmit.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;

            // barButtonItem_Text
            this.barButtonItem_Text.Caption = "";
            // barButtonItem_Help
            this.barButtonItem_Help.Caption = "使用帮助";
            this.barButtonItem_Help.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.barButtonItem_Help.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(barButtonItem_Help_ItemClick);
            this.barButtonItem_Help.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;

            this.barButtonItem_Text.Appearance.Font = new Font(this.barButtonItem_Text.Appearance.Font.Name,
                   this.barButtonItem_Text.Appearance.Font.Size - 2f, FontStyle.Bold);
            this.barButtonItem_Text.Appearance.ForeColor = EMColor.TableSelectedRowBackColor;

            this.barButtonItem_Text.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.Caption;

            // barButtonItem_CollectionReport
            this.barButtonItem_CollectionReport.Caption = "收藏报表";
            this.barButtonItem_CollectionReport.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            // barButtonItem_FavoritesManagement
            this.barButtonItem_FavoritesManagement.Caption = "收藏夹管理";
            this.barButtonItem_FavoritesManagement.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            // barButtonItem_SaveAsBlock
            this.barButtonItem_SaveAsBlock.Caption = "存为板块";
            this.barButtonItem_SaveAsBlock.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            // splitter1
            this.splitter1.Location = new Point(283, 0);
            this.splitter1.Size = new Size(3, 540);
            this.splitter1.TabStop = false;

            this.specialblockTreeList = new SpecialBlockTreeList();
            this.emPannelControl2.Controls.Add(this.specialblockTreeList);
            this.specialblockTreeList.Dock = DockStyle.Fill;
            this.specialblockTreeList.EmIsShowCheckedBox = true;
            this.specialblockTreeList.EmOnlyShowSysBlock = true;
            this.specialblockTreeList.EmShowUserBlockRoot = true;
            this.specialblockTreeList.Location = new Point(0, 0);
            this.specialblockTreeList.Size = new Size(0, 0);
            this.specialblockTreeList.EmIsShowFilterBar = false;
            // SpecialManager
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.emPanelControl1);
            this.Controls.Add(this.splitter1);
            this.LinkPersistInfo.MostRecentlyUsed = true;
            SetTreeImagesList();

            InitMenu();
            this.Controls.Add(this.box);
            this.BackColor = CommonService.SetBackColor();
            this.emPanelControl2.BackColor = CommonService.SetBackColor();
            this.menuPanel.Visible = false;

            this.Size = new Size(867, 540);
            ((System.ComponentModel.ISupportInitialize)(emPanelControl1)).EndInit();
            emPanelControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(emPanelControl2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.menuPanel)).EndInit();
            this.menuPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(emSplitContainerControl2)).EndInit();
            emSplitContainerControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.emPannelControl1)).EndInit();
            emPannelControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(emPannelControl2)).EndInit();
            box.ResumeLayout();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Host parameters such as modType, TreeCode, SecCode, WebKeyId, FilterType and BlnFav,
        /// read by LoadSpecialManager.
        /// </summary>
        public Hashtable IndexUrlParameters
        {
            get { return _indexUrlParameters; }
            set { _indexUrlParameters = value; }
        }

        /// <summary>
        /// Whether the block tree panel is showing; InitStatus and InitBoxTitle copy it to
        /// CommonService.IsShowBlock.
        /// </summary>
        public bool IsShowBlock
        {
            get { return _isShowBlock; }
            set { _isShowBlock = value; }
        }
        /// <summary>
        /// Runs once, before the first instance is created, and sets the localizer for every
        /// DevExpress grid in the process, not only this control's.
        /// </summary>
        static SpecialManager()
        {
            DevExpress.XtraGrid.Localization.GridLocalizer.Active = new MyGridview.XtraGridLocalizer();
        }
        public String ShowTip = "双击品种进入行情，高级功能请使用右键菜单";
        /// <summary>
        /// Lets InitBoxTitle set box.Text only on its first call; InitStatus clears it as well, so
        /// the title is decided by whichever of the two runs first.
        /// </summary>
        private bool _isFirstInitStatus = true;
        /// <summary>
        /// 专题报表构造方法
        /// </summary>
        public SpecialManager()
        {
          
            // Order matters here: CommonContant and the loader come first, InitImages fills the
            // image cache that InitializeComponent reads, and InitCommon needs the tree that
            // InitializeComponent creates.
            CommonContant = new CommonContant();
            LoadSpecialData = new LoadSpecialData();
            LayoutlHelper = new LayoutlHelper();
            // LayoutlHelper receives the same loader instance as this control.
            LayoutlHelper.LoadSpecialData = LoadSpecialData;
            _dataSourcePath = Path.Combine(CommonContant.App.SdataDir, "SpecialReports");
            InitImages();
            InitializeComponent();
            // _timer is created here but configured further down with a 10 ms interval and stays
            // disabled until SpecialManagerLoadIn.
            _timer = new System.Windows.Forms.Timer();

            _timer1 = new System.Windows.Forms.Timer();
            _timer1.Interval = 100;
            _timer1.Tick += _timer1_Tick;
            // Favorites default to a file under the user's info directory when no path has been
            // set yet.
            if (CommonContant.FavoritesDir == null)
            {
                CommonContant.FavoritesDir = string.Format("{0}/SpecialTopicConfig/FavoritesOfSpecials.fav", Authentication.UserInfoDir);

            }
            // SpecialManagerLoadIn handles each LoadIn: it reads the parameters, builds the tree
            // and starts the polling timer.
            LoadIn += SpecialManagerLoadIn;

            InitCommon();


            // Each instance makes its own page info and keeps it in SpeicalPageInfo;
            // LoadSpecialManager writes it back into CommonContant.CurSpeicalPageInfo, so the
            // instance that loaded last owns that slot.
            CommonContant.CurSpeicalPageInfo = new SpecialEntity.Entity.SpeicalPageInfo();
           
            SpeicalPageInfo = CommonContant.CurSpeicalPageInfo;

            LoadOut += SpecialManager_LoadOut;
            this.BackColor = CommonService.SetBackColor();
            this.emPanelControl2.BackColor = CommonService.SetBackColor();
            _timer.Interval = 10;
            _timer.Enabled = false;
            _timer.Tick += timer_Tick;
            this.Disposed += SpecialManager_Disposed;
            // Every instance registers itself as a key; only the key matters and the value stays
            // null. The Disposed handler removes it and runs the shared cleanup when the
            // dictionary becomes empty.
            if (CommonContant.SpecialManagers == null)
            {
                CommonContant.SpecialManagers = new System.Collections.Generic.Dictionary<SpecialManager, string>();
            }
            CommonContant.SpecialManagers[this] = null;

            // Icons are built only while CommonContant.Icon is still null: the favicon from the
            // data folder, and two 16x16 icons made from the A.png and A1.png images through
            // GetHicon.
            if (CommonContant.Icon == null)
            {
                string filename = string.Format("{0}\\Plugin\\Images\\Shell\\favicon.ico", CommonContant.App.MdataDir);
                CommonContant.Icon = Icon.ExtractAssociatedIcon(filename);
                var btm =((global::DraviNix.ClientUIService)ClientCallBack.GetInstance().UIService).GetImage("A.png", new System.Drawing.Point(0, 0), new System.Drawing.Size(16, 16));
                Bitmap bt=new Bitmap(btm);
                btm.Dispose();
                filename = string.Format("{0}\\Plugin\\Images\\Shell\\A.ico", CommonContant.App.MdataDir);
                CommonContant.ICON_A =  Icon.FromHandle(bt.GetHicon());
                bt.Dispose();


                btm = ((global::DraviNix.ClientUIService)ClientCallBack.GetInstance().UIService).GetImage("A1.png", new System.Drawing.Point(0, 0), new System.Drawing.Size(16, 16));
                bt = new Bitmap(btm);
                filename = string.Format("{0}\\Plugin\\Images\\Shell\\A1.ico", CommonContant.App.MdataDir);
                CommonContant.ICON_A1= Icon.FromHandle(bt.GetHicon());
            
            }
            // Subscribes to sync completion and registers the favorites service under the same key
            // that UserDataSync_UserDataSyncCompleted compares the response with.
            ClientCallBack.GetInstance().UserDataSync.UserDataSyncCompleted += new ClientUserDataSync.UserDataSyncCompletedHandler(UserDataSync_UserDataSyncCompleted);
            ClientCallBack.GetInstance().UserDataSync.Register("SpecialFavorite", new FavoritesBussinessService());
        }
        /// <summary>
        /// Rebuilds the favorites tree after a sync of the SpecialFavorite data, and only while
        /// this control is in Favorites mode. Invoke runs the rebuild on the UI thread and blocks
        /// the caller until it finishes.
        /// </summary>
        private void UserDataSync_UserDataSyncCompleted(string response)
        {
            if (response == "SpecialFavorite")
            {
                if (_modeType == "Favorites")
                {
                    RefreshForm ad = new RefreshForm(UpdateSpecialFavoriteTree);
                    this.Invoke(ad);
                }
            }
        }                
        /// <summary>
        /// Loads the favorites objects afresh, then rebinds the tree for the current mode.
        /// </summary>
        private void UpdateSpecialFavoriteTree()
        {
            FavoritesBussiness _FB = new FavoritesBussiness();
            _FB.InitGetObject();
            BindToTreeListOther(_modeType, CommonContant);
        }
        /// <summary>
        /// Moves focus to the topic tree once, 100 ms after a repeat load started this timer, then
        /// stops it.
        /// </summary>
        void _timer1_Tick(object sender, EventArgs e)
        {
            if (specialTreeList1 != null)
            {
                specialTreeList1.Select();
            }
            _timer1.Stop();
        }
        /// <summary>
        /// Releases state shared through CommonContant. Removing the sync handler with a new
        /// delegate works because delegates compare equal by target and method. When this was the
        /// last registered instance, the shared line-transpose, collect, folder and favorites forms
        /// are disposed and DataCache is cleared; the page collections, image cache, combo cache
        /// and loader are cleared on every disposal, and this control's own event handlers are
        /// detached.
        /// </summary>
        void SpecialManager_Disposed(object sender, EventArgs e)
        {
            ClientCallBack.GetInstance().UserDataSync.UserDataSyncCompleted -= new ClientUserDataSync.UserDataSyncCompletedHandler(UserDataSync_UserDataSyncCompleted);
            // Makes the cache thread's pending WaitOne return true so the thread exits.
            _cacheStop.Set();
            CommonContant.SpecialManagers.Remove(this);
            if (CommonContant.SpecialManagers.Count == 0)
            {
                if (CommonContant.LineTranspose != null)
                {
                    CommonContant.LineTranspose.Dispose();
                    CommonContant.LineTranspose = null;
                }
                if (CommonContant.CollectionReports != null)
                {
                    CommonContant.CollectionReports.Dispose();
                    CommonContant.CollectionReports = null;
                }
                if (CommonContant.NewFolder != null)
                {
                    CommonContant.NewFolder.Dispose();
                    CommonContant.NewFolder = null;
                }
                if (CommonContant.FavoritsManage != null)
                {
                    CommonContant.FavoritsManage.Dispose();
                    CommonContant.FavoritsManage = null;
                }
                CommonContant.NewFolder = null;
                CommonContant.FavoritsManage = null;

                // BlnUpdateComboxData is set to true at the same time DataCache is cleared.
                CommonContant.BlnUpdateComboxData = true;
                DataCache.ClearCache();
            }

            if (CommonContant.SameSpecialCodes != null)
            {
                CommonContant.SameSpecialCodes.Clear();
            }

            CommonContant.SameSpecialCodes = null;
            CommonContant.CurSpeicalPageInfo = null;
            CommonContant.NewZedMacGridChartPannel = null;
            CommonContant.NewEmChartControlsPanel = null;
            if (CommonContant.SpecialBlockForSpecialTopicCodes != null)
            {
                CommonContant.SpecialBlockForSpecialTopicCodes.Clear();
            }
            CommonContant.SpecialBlockForSpecialTopicCodes = null;
            if (CommonContant.SameSpecials != null)
            {
                CommonContant.SameSpecials.Clear();
            }
            CommonContant.SameSpecials = null;
            if (CommonContant.SameSpecials != null)
            {
                CommonContant.Types.Clear();
            }
            CommonContant.Types = null;
            CommonContant.SpecialBlockTreeList = null;
            CommonContant.FavFlags.Clear();
            // Disposes every cached image, tree images and toolbar glyphs alike, then drops the
            // dictionary; InitImages refills it when the next instance is created.
            foreach (Image image in CommonContant.ImageCaches.Values)
            {
                image.Dispose();
            }
            CommonContant.ImageCaches.Clear();
            CommonContant.ImageCaches = null;
            // _ComboxCache holds dictionaries of collections; every level is cleared from the
            // inside out before the reference is dropped.
            if (LayoutlHelper._ComboxCache != null)
            {
                foreach (var value in LayoutlHelper._ComboxCache.Values)
                {
                    foreach (var itemvalue in value.Values)
                    {
                        itemvalue.Clear();
                    }
                    value.Clear();
                }
                 LayoutlHelper._ComboxCache.Clear();
                LayoutlHelper._ComboxCache = null;

            }
            // The loader's cache is cleared, then the loader, CommonContant and LayoutlHelper
            // references are set to null.
            LoadSpecialData.ClearDataCache();
            LoadSpecialData = null;
            CommonContant = null;
            LayoutlHelper = null;
            LoadIn -= SpecialManagerLoadIn;

            LoadOut -= SpecialManager_LoadOut;
            this.Disposed -= SpecialManager_Disposed;
        }
        /// <summary>
        /// 动态专题初始化
        /// </summary>
        /// <param name="code"></param>
        public ModSpecialtopic GetModSpecialtopicFromDataRow(string code)
        {
            // Looks the code up in the loader's TreeData and returns its Entity as a
            // ModSpecialtopic. A null code gives null, and an entity of another type also gives
            // null through the as cast.
            if (code == null)
            {
                return null;
            }
            object obj = LoadSpecialData.TreeData[code].Entity;

            return obj as ModSpecialtopic;
        }

        /// <summary>
        /// Hides the shared line-transpose form on leaving, but only when it has no owner or
        /// belongs to this instance, so a form shown by another instance stays visible.
        /// </summary>
        void SpecialManager_LoadOut(object sender, EventArgs e)
        {
            if (CommonContant.LineTranspose != null)
            {
                if (CommonContant.LineTranspose.MainControl == null || CommonContant.LineTranspose.MainControl == this)
                {
                    CommonContant.LineTranspose.Visible = false;
                }

            }
        }

        /// <summary>
        /// Prepares the topic tree and names the fields it binds: ID as key, Name as text, ParentID
        /// for the hierarchy, Category for the node kind. treeList_MouseDown reads the same ID
        /// field, so renaming one means renaming the other. The splitter resize and tree input
        /// handlers added here are removed in Dispose.
        /// </summary>
        private void InitCommon()
        {
            specialTreeList1.InitProperty();
            specialTreeList1.InitEvents();
            specialTreeList1.InitControl();
            specialTreeList1.EmKeyFieldName = "ID";
            specialTreeList1.EmDataMember = "Name";
            specialTreeList1.EmParentFieldName = "ParentID";
            specialTreeList1.EmKeyFieldCategory = "Category";
            emSplitContainerControl2.Resize
                += EmSplitContainerControl2Resize;
            specialTreeList1.treeList.MouseDown += treeList_MouseDown;
            specialTreeList1.treeList.MouseUp += TreeListMouseUp;
            specialTreeList1.treeList.KeyUp += TreeListKeyUp;
        }

        /// <summary>
        /// Records which topic was pressed. The previous code is saved first so TreeListMouseUp can
        /// detect a second click on the same node. A press on a node holds back any pending load
        /// until release; in Favorites mode the code comes from QuotoTemplateType and a node
        /// without one is ignored, otherwise it comes from ID. A press off every node clears the
        /// code.
        /// </summary>
        private void treeList_MouseDown(object sender, MouseEventArgs e)
        {

            if (_mouseDownInfo != null)
            {
                _lastMouseDownInfoSpecialTopicCode = _mouseDownInfo;
            }
            // Right and middle presses keep the pending code; only the copy of the previous code
            // above is updated.
            if (e.Button != MouseButtons.Left)
            {
                return;
            }
            TreeListHitInfo info = specialTreeList1.treeList.CalcHitInfo(e.Location);

            if (info != null && info.Node != null)
            {
                
                // Cleared so the timer cannot start a load between press and release.
                _blnAllowQuest = false;
                if (_modeType == "Favorites")
                {
                    if (info.Node["QuotoTemplateType"] == null)
                    {
                        return;
                    }
                    _mouseDownInfo = info.Node["QuotoTemplateType"].ToString();
                }
                else
                {
                    _mouseDownInfo = info.Node["ID"].ToString();
                }

            }
            else
            {
                _mouseDownInfo = null;
            }
        }
        //键盘上下键选择指数时触发
        private void TreeListKeyUp(object sender, KeyEventArgs e)
        {
            // Only Up and Down trigger a load. The code comes from column 0 of the focused node,
            // not from a named field as on a press, and is released at once through
            // _blnAllowQuest.
            if (e.KeyCode != Keys.Down && e.KeyCode != Keys.Up)
            {
                return;
            }

            if (specialTreeList1.treeList.FocusedNode == null)
            {
                return;
            }
            TreeListNode node = specialTreeList1.treeList.FocusedNode;
            _mouseDownInfo = node[0].ToString();
            _blnAllowQuest = true;
        }
        /// <summary>
        /// 定时器
        /// </summary>
        private void timer_Tick(object sender, EventArgs e)
        {
            // Work runs on every sixth tick: a zero tick does it and restarts the countdown at 5,
            // and the next five ticks count down to 0 again. At the 10 ms interval that is roughly
            // every 60 ms, subject to timer resolution. A pending code with permission is opened
            // and the permission cleared, so each selection opens once; a failed open also clears
            // it.
            if (_tick == 0)
            {
                if (_mouseDownInfo != null && _blnAllowQuest)
                {
                    try
                    {
                        // Cleared before the new topic loads, so a flag left by the previous
                        // layout does not add its controls afterwards.
                        if (_specialLayoutDetails != null && _specialLayoutDetails.BlnAddUi)
                            _specialLayoutDetails.BlnAddUi = false;
                        // Opens the topic synchronously on the UI thread.
                        ShowSpecialTopicForModSpecialtopic(_mouseDownInfo);
                        // This one code also sets the box title shown in the branch.
                        if (_mouseDownInfo == "100000000014701")
                        {
                            // 债券
                            box.Text = "债券专题";
                        }
                        _tick = 10;
                        _blnAllowQuest = false;
                    }
                    catch
                    {
                        _blnAllowQuest = false;
                    }
                }
                // A layout that raised BlnAddUi gets its controls added here on the UI thread; the
                // flag is cleared first, so each request is handled once.
                if (_specialLayoutDetails != null && _specialLayoutDetails.BlnAddUi)
                {

                    _specialLayoutDetails.BlnAddUi = false;

                    _specialLayoutDetails.AddControlToUi();
                }
                _tick = 5;
            }
            else
            {
                _tick--;
            }
            if (_blnInitTree)
            {
                _blnInitTree = false;
                LoadSpecialManager();
            }
        }
        /// <summary>
        /// Releases the pressed code for loading on a left release. If the pressed code equals the
        /// one before it and this release falls within the double-click time of the last release,
        /// the code is cleared and nothing loads, so the second click of a double click does not
        /// open the topic again. Example: with a 500 ms setting, two releases on the same node 300
        /// ms apart stop here; 700 ms apart, the code is released again.
        /// </summary>
        void TreeListMouseUp(object sender, MouseEventArgs e)
        {
            if (_mouseDownInfo != null && _mouseDownInfo == _lastMouseDownInfoSpecialTopicCode)
            {
                int doubleClickTime;
                try { doubleClickTime = GetDoubleClickTime(); }
                catch (Exception ex) when (ex is EntryPointNotFoundException || ex is DllNotFoundException) { doubleClickTime = SystemInformation.DoubleClickTime; } // user32 absent under mono
                if (((int)(DateTime.Now - _currtime).TotalMilliseconds <= doubleClickTime))
                {
                    _currtime = DateTime.Now;
                    _mouseDownInfo = null;
                    return;
                }
            }
            // Recorded on every release, whatever the button, so the next release measures its
            // interval from here.
            _currtime = DateTime.Now;
            if (e.Button != MouseButtons.Left)
            {
                return;
            }
            _blnAllowQuest = true;

        }


        /// <summary>
        /// Opens a topic by code. Queries still registered are cancelled first, whatever the code.
        /// Codes listed in SpecialCodeToWebMap show their URL in the embedded web view and return.
        /// Other codes resolve to a ModSpecialtopic, from the loaded tree or from the favorites
        /// code map, set report type and block tree through SetBaseFormState, and start loading
        /// through ShowNewForm or ShowNewMacForm. Any exception is logged.
        /// </summary>
        public void ShowSpecialTopicForModSpecialtopic(string code)
        {
            try
            {
                // Cancels each query id recorded for the previous topic, then empties the list.
                foreach (var id in CommonContant.QueryThreadIds)
                {
                    DataHelper.CancelQuery(id);
                }
                CommonContant.QueryThreadIds.Clear();
                if (code == null)
                {
                    return;
                }
                string webbrowseurl;
                if (CommonContant.SpecialCodeToWebMap.ContainsKey(code))
                {
                    webbrowseurl = CommonContant.SpecialCodeToWebMap[code];
                    // The menu strip is hidden while a web page is shown.
                    menuPanel.Visible = false;
                    // The web view is made once, sized to emPanelControl1 and kept in step by
                    // emPanelControl1_SizeChanged; later calls reuse it and add it back to the
                    // panel when it has no parent.
                    if (webBrowser == null)
                    {
                        webBrowser = new EmWBBrowser();
                        webBrowser.CreateWebView();
                        webBrowser.Location = new Point(0, 0);
                        webBrowser.Size = this.emPanelControl1.Size;
                        webBrowser.Width = emPanelControl1.Width;
                        this.emPanelControl1.SizeChanged += new EventHandler(emPanelControl1_SizeChanged);
                        webBrowser.RefreshWebView(webbrowseurl);
                        emPanelControl1.Controls.Add(webBrowser);
                    }
                    else
                    {
                        if (webBrowser.Parent == null)
                        {
                            webBrowser.RefreshWebView(webbrowseurl);
                            webBrowser.Visible = true;
                            webBrowser.Size = this.emPanelControl1.Size;
                            emPanelControl1.Controls.Add(webBrowser);
                        }
                        else
                        {
                            webBrowser.Size = this.emPanelControl1.Size;
                            webBrowser.RefreshWebView(webbrowseurl);
                        }
                    }
                    webBrowser.Tag = webbrowseurl;
                    webBrowser.Visible = true;

                    webBrowser.BringToFront();
                    return;
                }
                //1 获取专题信息
                if (_modeType != "Favorites")
                {
                    _modSpecialtopic = GetModSpecialtopicFromDataRow(code);
                }
                else
                {
                    // In Favorites mode the code is resolved through CodeMap, after InitFacMod has
                    // filled it.
                    CommonContant.FavoritesBussiness.InitFacMod();
                    _modSpecialtopic = CommonContant.FavoritesBussiness.CodeMap[code];
                }

                if (_modSpecialtopic == null)
                {
                    return;
                }
                // The rest of the method uses the topic's own SpecialTopicCode rather than the key
                // it was found by.
                code = _modSpecialtopic.SpecialTopicCode;
                //2 设置当前专题信息
                CommonContant.CurSpeicalPageInfo.CurModSpecialtopic = _modSpecialtopic;
                //3 加载界面
                if (_modSpecialtopic != null)
                {
                    // SetBaseFormState creates or reuses _specialLayoutDetails, so it has to run
                    // before the fields below are set on it.
                    SetBaseFormState(_modSpecialtopic, code);
                    _specialLayoutDetails.ModSpecialtopic = _modSpecialtopic;
                    _specialLayoutDetails.AllowFilter = AllFilter;
                    // The back references are set once per layout, the first time it is shown.
                    if (_specialLayoutDetails.SpecialManager == null)
                    {
                        _specialLayoutDetails.CommonContant = CommonContant;
                        _specialLayoutDetails.SpecialManager = this;
                        _specialLayoutDetails.LayoutlHelper = LayoutlHelper;
                    }
                    // MAC report types load through ShowNewMacForm, every other type through
                    // ShowNewForm.
                    if (CommonService.TypeName != CommonService.SpeicalType.MAC)
                    {
                        ShowNewForm(_modSpecialtopic);
                    }
                    else
                    {
                        ShowNewMacForm(_modSpecialtopic);
                    }
                    // A node chosen from TreeCode by BindToTreeListOther is focused only now,
                    // after the topic is shown, and then forgotten.
                    if (FocusNode != null)
                    {
                        specialTreeList1.treeList.FocusedNode = FocusNode;
                        FocusNode = null;
                    }

                }

                // Back from a web topic: the browser stays in the panel but is hidden, and the
                // menu strip returns.
                if (webBrowser != null)
                {
                    //非浏览器加载
                    if (webBrowser.Parent != null)
                    {
                        webBrowser.Visible = false;
                        menuPanel.Visible = true;
                    }
                }
            }
            catch (Exception ex)
            {
                CommonService.Log(ex);
            }
        }

        /// <summary>
        /// Keeps the web view the size of emPanelControl1 and passes the new width and height to
        /// SetRec.
        /// </summary>
        void emPanelControl1_SizeChanged(object sender, EventArgs e)
        {
            if (webBrowser != null)
            {
                webBrowser.Size = this.emPanelControl1.Size;
                webBrowser.SetRec(emPanelControl1.Width, emPanelControl1.Height);
            }
        }
        /// <summary>
        /// 加载数据失败
        /// </summary>
        void ErrorXmlFileLosted()
        {
            // Re-enables the extract button that SetBaseFormState disables, then reports a missing
            // topic configuration file through the host's message box.
            barButtonItem_ExtractData.Enabled = true;
            IApp app = ServiceHelper.GetService<IApp>();
            app.ShowMessageBox("错误", "当前专题配置文件丢失!", MessageBoxButtonType.OkCancel, MessageBoxFormType.ErrorInformation);
        }

        //初始化背景  打开专题时
        private void SetBaseFormState(ModSpecialtopic modSpecialtopic, string code)
        {
            // Sets the report type from the first three characters of the category code (for
            // example "107" gives FSPE), builds the layout, then saves the block category before
            // InitBlockStatus sets the one for the new type, so SetBlockShowState can compare old
            // and new. The extract button stays disabled until the layout raises RequestComplete.
            InitStatus(modSpecialtopic.CateGoryCode.Substring(0, 3));
            BuildLayout(code);
            _oldEBlockCategory = _gategoryCode;
            InitBlockStatus();

            SetBlockShowState(modSpecialtopic);
            barButtonItem_ExtractData.Enabled = false;
        }

        /// <summary>
        /// For MAC report types one layout is kept in emPanelControl2 and reused: a new one is
        /// built only when the panel is empty or the kept layout was made for another type, and on
        /// reuse its request count is reset to 0. Other types get a layout built from the topic's
        /// XML through NewLayout(code).
        /// </summary>
        private void BuildLayout(string code)
        {
            if (CommonService.TypeName == CommonService.SpeicalType.MAC)
            {
                SpecialLayoutDetails layout = null;
                if (_specialLayoutDetails != null && _specialLayoutDetails.ReportTypeName != CommonService.TypeName)
                {
                    // Clearing the panel makes the count check below build a new layout.
                    emPanelControl2.Controls.Clear();
                }
                if (emPanelControl2.Controls.Count == 0)
                {
                    emPanelControl2.SuspendLayout();
                    layout = new SpecialLayoutDetails();
                    layout.RequestComplete += LayoutRequestComplete;
                    layout.Dock = DockStyle.Fill;

                    layout.EMName = null;
                    layout.Location = new Point(0, 0);
                    layout.Name = "layout";
                    layout.Size = emPanelControl2.Size;
                    layout.TabIndex = 0;
                    layout.ReportTypeName = CommonService.TypeName;


                    emPanelControl2.Controls.Clear();
                    _specialLayoutDetails = layout;
                    emPanelControl2.Controls.Add(layout);
                    emPanelControl2.BringToFront();
                    layout.OwnContainer = emPanelControl2;
                    // ShowNewForm compares against this page-info entry before it starts a load.
                    CommonContant.CurSpeicalPageInfo.SpecialLayoutDetails = layout;
                    _specialLayoutDetails = layout;
                    emPanelControl2.ResumeLayout(false);
                }
                else
                {
                    _specialLayoutDetails.CurRequestCount = 0;

                }

            }
            else
            {
                NewLayout(code);
            }
        }

        /// <summary>
        /// Gets the layout XML for the code and lets LayoutlHelper.BuildControl build the controls
        /// into emPanelControl2 and hand back the layout; the two listed codes get a bare
        /// SpecialLayoutDetails instead. Either way the layout is wired to LayoutRequestComplete,
        /// set to fill its container and recorded as current.
        /// </summary>
        private void NewLayout(string code)
        {
            XmlNodeList totalRoot = LayoutlHelper.GetLayoutRoot(this, code, null);
            SpecialLayoutDetails layout = null;
            if (code == "100000000014842" || code == "100000000014841")
            {
                layout = new SpecialLayoutDetails();
            }
            else
            {
                TalreRo.SpecialCommon.LayoutlHelper.BuildControl(emPanelControl2, totalRoot, CommonContant, LayoutlHelper, out layout);
            }
            layout.RequestComplete += LayoutRequestComplete;
            layout.Dock = DockStyle.Fill;

            layout.EMName = null;
            layout.Location = new Point(0, 0);
            layout.Name = "layout";
            layout.Size = emPanelControl2.Size;
            layout.TabIndex = 0;
            layout.ReportTypeName = CommonService.TypeName;
            _specialLayoutDetails = layout;
            layout.BringToFront();
            layout.OwnContainer = emPanelControl2;
            CommonContant.CurSpeicalPageInfo.SpecialLayoutDetails = layout;
        }

        /// <summary>
        /// Hides the block panel if it is showing, then removes every control from the current
        /// layout; exceptions are logged by message only.
        /// </summary>
        private void FavSpecialShow()
        {
            try
            {
                if (emSplitContainerControl2.PanelVisibility == SplitPanelVisibility.Both)
                {
                    emSplitContainerControl2.PanelVisibility = SplitPanelVisibility.Panel1;
                    IsShowBlock = false;
                    CommonService.IsShowBlock = false;
                }

                if (_specialLayoutDetails.Controls.Count == 0)
                {
                    return;
                }
                _specialLayoutDetails.Controls.Clear();
            }
            catch (Exception e)
            {
                CommonService.Log(e.Message);
            }

        }

        //初始化 板块状态
        private void SetBlockShowState(ModSpecialtopic modSpecialtopic)
        {
            // Shows or hides the block tree for a topic and picks the block node to check, between
            // BeginUpdate and EndUpdate on the block tree. With IsShowBlock 1, the branch depends
            // on report type and on whether SpecialBlockForSpecialTopicCodes maps the topic to a
            // category; otherwise the lower panel is hidden. Exceptions are shown in a message
            // box, and the modType 102002011 check after the try runs either way.
            try
            {
                CommonContant.CurSpeicalPageInfo.CurModSpecialtopic = modSpecialtopic;
                specialblockTreeList.treeList.BeginUpdate();
                // Reset for every topic; only the mapped FSPE branch can set it again, when the
                // category's value is 511.
                CommonContant.BlnManageComp = false;
                //1显示板块
                if (modSpecialtopic.IsShowBlock == 1)
                {
                    // Mapped FSPE topics replace _gategoryCode with their category before the
                    // comparison, so the tree is rebound only when it differs from the category
                    // saved before InitBlockStatus. Category value 302008 checks node 302001, the
                    // two listed topics check 301001, and every other category checks the node
                    // whose code is its integer value.
                    if (CommonService.TypeName == CommonService.SpeicalType.FSPE)
                    {
                        if (CommonContant.SpecialBlockForSpecialTopicCodes.ContainsKey(modSpecialtopic.SpecialTopicCode))
                        {
                            EBlockCategory eBlockCategory1 = CommonContant.SpecialBlockForSpecialTopicCodes[modSpecialtopic.SpecialTopicCode];
                            _gategoryCode = eBlockCategory1;
                            CommonContant.BlnManageComp = ((int)eBlockCategory1 == 511);

                            if (_oldEBlockCategory != _gategoryCode)
                            {
                                specialblockTreeList.BindSysTreeList(eBlockCategory1);
                            }
                            
                            if ((int)eBlockCategory1 == 302008)
                            {
                                specialblockTreeList.SetSpeicalNodeCheckState("302001");
                            }
                            else if (modSpecialtopic.SpecialTopicCode == "100000000013662" || modSpecialtopic.SpecialTopicCode == "100000000013661")
                            {
                                specialblockTreeList.SetSpeicalNodeCheckState("301001");
                            }
                            else
                            {
                                specialblockTreeList.SetSpeicalNodeCheckState(((int)eBlockCategory1).ToString(CultureInfo.InvariantCulture));
                            }
                        }
                        else
                        {

                            // Unmapped FSPE topics check node 507013 and rebind the stock block
                            // tree, with user blocks, only when the category changed.
                            if (_oldEBlockCategory != _gategoryCode)
                            {
                                specialblockTreeList.EmShowUserBlockRoot = true;
                                specialblockTreeList.EmOnlyShowSysBlock = false;
                                specialblockTreeList.BindSysTreeList(EBlockCategory.StockSpecialBlock);
                            }
                            specialblockTreeList.SetSpeicalNodeCheckState("507013");
                        }
                    }
                    else if (CommonService.TypeName == CommonService.SpeicalType.BSPE)
                    {
                        // Mapped BSPE topics change _gategoryCode only when it differs, and rebind
                        // only if it also differs from the saved category; the checked node is the
                        // category's integer value as text. Unmapped topics check 617 for the
                        // three listed codes and 617001 for others, without rebinding.
                        if (CommonContant.SpecialBlockForSpecialTopicCodes.ContainsKey(modSpecialtopic.SpecialTopicCode))
                        {
                            EBlockCategory eBlockCategory1 = CommonContant.SpecialBlockForSpecialTopicCodes[modSpecialtopic.SpecialTopicCode];
                            if (_gategoryCode != eBlockCategory1)
                            {
                                _gategoryCode = eBlockCategory1;
                                if (_oldEBlockCategory != _gategoryCode)
                                {
                                    specialblockTreeList.EmShowUserBlockRoot = true;
                                    specialblockTreeList.EmOnlyShowSysBlock = false;
                                    specialblockTreeList.BindSysTreeList(eBlockCategory1);
                                }
                            }
                            specialblockTreeList.SetSpeicalNodeCheckState(((int)eBlockCategory1).ToString());
                        }
                        else
                        {
                            if (modSpecialtopic.SpecialTopicCode == "100000000025801" || modSpecialtopic.SpecialTopicCode == "100000000025821" || modSpecialtopic.SpecialTopicCode == "100000000027241")
                            {
                                specialblockTreeList.SetSpeicalNodeCheckState("617");
                            }
                            else
                            {
                                specialblockTreeList.SetSpeicalNodeCheckState("617001");
                            }

                        }
                    }
                    else if (_gategoryCode == EBlockCategory.IndexSysBlock)
                    {
                        // For the index block category, one listed topic checks node 001 and every
                        // other topic 001004.
                        if (_oldEBlockCategory != _gategoryCode)
                        {
                            specialblockTreeList.EmShowUserBlockRoot = true;
                            specialblockTreeList.EmOnlyShowSysBlock = false;
                            specialblockTreeList.BindSysTreeList(_gategoryCode);
                        }
                        if (modSpecialtopic.SpecialTopicCode == "100000000015721")
                        {
                            specialblockTreeList.SetSpeicalNodeCheckState("001");
                        }
                        else
                        {
                            specialblockTreeList.SetSpeicalNodeCheckState("001004");
                        }
                    }
                    else if (_gategoryCode == EBlockCategory.HKStock)
                    {
                        // Unlike the other branches, HKStock rebinds on every topic, then checks
                        // 401001.
                        specialblockTreeList.BindSysTreeList(_gategoryCode);
                        specialblockTreeList.SetSpeicalNodeCheckState("401001");
                    }
                    else
                    {
                        // Other categories rebind only when changed and check no node here.
                        if (_oldEBlockCategory != _gategoryCode)
                        {
                            specialblockTreeList.BindSysTreeList(_gategoryCode);
                        }

                    }
                    // Showing the lower panel shrinks the upper one, so the topic tree is scrolled
                    // to put the focused node's computed position at the top.
                    if (emSplitContainerControl2.PanelVisibility != SplitPanelVisibility.Both)
                    {
                        emSplitContainerControl2.PanelVisibility = SplitPanelVisibility.Both;
                        int _nodeindex = this.GetIndexFromRootNode(specialTreeList1.treeList,
                                                         specialTreeList1.treeList.FocusedNode);

                        //左侧专题 树滚动到定位位置
                        specialTreeList1.treeList.TopVisibleNodeIndex = _nodeindex;
                        IsShowBlock = true;
                        CommonService.IsShowBlock = true;

                    }
                }
                else
                {
                    // Topics without blocks hide the lower panel but still rebind the block tree
                    // when the category changed.
                    emSplitContainerControl2.PanelVisibility = SplitPanelVisibility.Panel1;
                    if (_oldEBlockCategory != _gategoryCode)
                    {
                        specialblockTreeList.EmShowUserBlockRoot = true;
                        specialblockTreeList.EmOnlyShowSysBlock = false;
                        specialblockTreeList.BindSysTreeList(_gategoryCode);
                    }

                    IsShowBlock = false;
                    CommonService.IsShowBlock = false;
                }

                //板块第一个加载
                if (IsShowBlock)
                {
                    if (specialblockTreeList.treeList.Nodes.Count > 0)
                    {
                        specialblockTreeList.treeList.Nodes[0].Expanded = true;
                    }
                }


                specialblockTreeList.treeList.EndUpdate();
            }
            catch (Exception ex)
            {

                MessageBox.Show("板块加载异常" + ex.Message + ex.StackTrace);
            }
           
            //设置个股关联专题
            if (_modeType == "102002011" && emSplitContainerControl2.PanelVisibility == SplitPanelVisibility.Both)
            {
                emSplitContainerControl2.PanelVisibility = SplitPanelVisibility.Panel1;
                CommonContant.BlnNewThreeBlock = true;
            }
            else
            {
                CommonContant.BlnNewThreeBlock = false;
            }
        }
        //返回当前选择的树节点 到达根节点走过的树节点的总个数
        private int GetIndexFromRootNode(TreeList tree, TreeListNode node)
        {
            //获取节点位置
            int index = tree.GetNodeIndex(node);
            // Estimates the node's row position from the top: its index among its siblings, plus,
            // for each sibling before its parent, what GetIndexChildNode returns, plus the same
            // estimate for the parent, recursively. A root node contributes only its sibling
            // index, for example 2 for the third root.
            if (node.ParentNode != null)
            {
                int j = 0;
                // The loop starts at the parent and walks backwards; each pass counts the sibling
                // before node1, so every earlier sibling of the parent is counted once.
                for (TreeListNode node1 = node.ParentNode; node1.PrevNode != null; node1 = node1.PrevNode)
                {
                    j += GetIndexChildNode(tree, node1.PrevNode);
                }
                j += GetIndexFromRootNode(tree, node.ParentNode);

                index += j;
            }

            return index;
        }
        //返回 下级子节点的总数
        private int GetIndexChildNode(TreeList tree, TreeListNode node)
        {
            // Returns 0 for null or on any exception. For each child k, i becomes the number of
            // direct children plus the result for child k, so the value kept is the last child's.
            // Example: two children, the second with three leaves: k=0 gives 2+0=2, k=1 gives
            // 2+(3+0)=5, so 5 is returned.
            if (node == null)
                return 0;
            try
            {
                int i = 0;

                for (int j = node.Nodes.Count, k = 0; k < j; k++)
                {
                    i = j + GetIndexChildNode(tree, node.Nodes[k]);
                }
                return i;
            }
            catch
            {
                return 0;
            }
        }
        /// <summary>
        /// 重新布局
        /// </summary>
        private void EmSplitContainerControl2Resize(object sender, EventArgs e)
        {
            // Keeps the topic tree at about two thirds of the splitter height on every resize;
            // Convert.ToInt32 rounds, so a 513 px height gives 338.58 and a position of 339.
            int totalHeight = emSplitContainerControl2.Height;

            int treeController = Convert.ToInt32(totalHeight * 0.66);

            emSplitContainerControl2.SplitterPosition = treeController;
        }
        /// <summary>
        /// 加载专题 板块绑定
        /// </summary>
        private void LoadSpecialManager()
        {
            // Runs on each LoadIn and when _blnInitTree is set. It marks the client type,
            // publishes this instance's block tree and page info through CommonContant and shows
            // the shared line-transpose form. The first run reads modType and the optional
            // parameters, then builds the tree through SetExpNode. A repeat run with the same
            // modType only refreshes favorites, the line-transpose form and focus. A stored but
            // different modType falls through and rebuilds the tree for the stored mode.
            try
            {
                CommonService.ISCLIENT = ClientType.Client;
                CommonContant.SpecialBlockTreeList = specialblockTreeList;
                CommonContant.CurSpeicalPageInfo = SpeicalPageInfo;                
                if (CommonContant.LineTranspose != null)
                    CommonContant.LineTranspose.Visible = true;
                if (_modeType == null)
                {
                    // modType must be present; a "107007" prefix makes the help button visible.
                    _modeType = IndexUrlParameters["modType"].ToString();
                    if (_modeType.StartsWith("107007"))
                    {
                        barButtonItem_Help.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
                    }

                    if (_modeType == "Favorites")
                    {
                        BlnFav = true;
                    }
                    else if (IndexUrlParameters.ContainsKey("BlnFav"))
                    {
                        BlnFav = true;
                    }



                    // TreeCode picks the node to open first. SecCode and WebKeyId are stored only
                    // when a TreeCode is given, and FilterType "0" drops SecCode again.
                    if (IndexUrlParameters.ContainsKey("TreeCode"))
                    {
                        CommonContant.TreeCode = IndexUrlParameters["TreeCode"].ToString();
                        if (IndexUrlParameters.ContainsKey("SecCode"))
                        {
                            CommonContant.SecCode = IndexUrlParameters["SecCode"].ToString();
                        }
                        if (IndexUrlParameters.ContainsKey("WebKeyId"))
                        {
                            CommonContant.WebKeyId = IndexUrlParameters["WebKeyId"].ToString();
                        }
                        if (IndexUrlParameters.ContainsKey("FilterType"))
                        {
                            string filtertype = IndexUrlParameters["FilterType"].ToString();
                            if (filtertype == "0")
                            {
                                CommonContant.SecCode = null;
                            }
                        }

                    }
                }
                else if (_modeType == IndexUrlParameters["modType"].ToString())
                {
                    CommonContant.SpecialBlockTreeList = specialblockTreeList;

                    if (BlnFav)
                    {
                        BindToTreeListOther("Favorites", CommonContant);
                    }

                    // The panel's first child is taken as the layout; the line-transpose form is
                    // refilled only when the selected grid has rows.
                    if (emPanelControl2.Controls.Count > 0)
                    {

                        SpecialLayoutDetails layout = emPanelControl2.Controls[0] as SpecialLayoutDetails;
                        if (layout != null && layout.SelectedGrid != null && layout.SelectedGrid.DefaultView.RowCount > 0)
                        {

                            ShowLineTranspose(layout, CommonContant.LineTranspose);
                        }
                    }

                    // Focus goes to the tree now and again from _timer1 100 ms later.
                    specialTreeList1.Select();
                    _timer1.Start();
                    return;
                }

                if (specialTreeList1.treeList != null)
                {
                    SetExpNode(_modeType);
                }
                // The menu strip becomes visible only after a first or rebuilding pass, not after
                // a repeat refresh.
                this.menuPanel.Visible = true;
            }
            catch (Exception e)
            {
                CommonService.Log(e);
            }
        }
        /// <summary>
        /// 加载专题
        /// </summary>
        private void SpecialManagerLoadIn(object sender, EventArgs e)
        {

            // Entry point for each load. While _modeType is still null it is set from modType only
            // for InitBoxTitle, which reads it, then reset, so LoadSpecialManager treats the load
            // as the first. InitBoxTitle picks its case from the first three characters. The
            // shared line-transpose form is claimed by this instance, and the polling timer starts
            // after the tree is built.
            IndexUrlParameters = Parameters;
            CommonContant.BlnFirst = true;
            // The static Control slot of CommonContant now points at this instance.
            TalreRo.SpecialCommon.CommonContant.Control = this;
            if (_modeType == null)
            {
                _modeType = IndexUrlParameters["modType"].ToString();
                InitBoxTitle(IndexUrlParameters["modType"].ToString().Substring(0, 3));
                _modeType = null;
            }
            if (CommonContant.LineTranspose != null)
            {
                CommonContant.LineTranspose.MainControl = this;
                CommonContant.LineTranspose.Visible = true;
            }

            LoadSpecialManager();
            _timer.Enabled = true;
        }
        /// <summary>
        ///设置树列表展开_节点
        /// </summary>
        /// <param name="text">指定专题编号</param>
        public void SetExpNode(string text)
        {
            // Passes the mode as sender to BindIndexManager, which rebuilds the tree for it and
            // logs any exception.
            BindIndexManager(text, null);
        }
        /// <summary>
        /// 绑定时创建
        /// </summary>
        /// <param name="codename"></param>
        /// <param name="CommonContant"></param>
        private void BindToTreeListOther(string codename, CommonContant CommonContant)
        {

            // The tree is rebuilt from scratch for codename. Binding and expanding happen inside
            // BeginUpdate. EndUpdate is called on every path, including the early returns.
            specialTreeList1.EmListDataSource = LoadSpecialData.LoadDataNew(codename, CommonContant);
            specialTreeList1.treeList.BeginUpdate();
            specialTreeList1.IndexTreeListBind();
            specialTreeList1.treeList.ExpandAll();
            // In favorites mode FavShow picks the focused node first; with a pending Mod, its
            // choice stands and the method stops below without opening a topic.
            if (BlnFav)
            {
                FavShow();
            }
            specialTreeList1.filterForm1.Visible = false;
            if (BlnFav && CommonContant.Mod != null)
            {
                specialTreeList1.treeList.EndUpdate();
                return;
            }
            // An empty tree ends here with nothing opened.
            if (specialTreeList1.treeList.Nodes.Count == 0)
            {
                specialTreeList1.treeList.EndUpdate();
                return;
            }
            TreeListNode node = null;
            string webKeyId = null;
            // TreeCode from the parameters picks the start node; a node with children is replaced
            // by its first leaf through FindFirstNode.
            if (CommonContant.TreeCode != null)
            {
                node = specialTreeList1.treeList.FindNodeByFieldValue("ID", CommonContant.TreeCode);
                if (node != null)
                {
                    if (node.HasChildren)
                    {
                        node = FindFirstNode(node);
                    }
                }
            }
            // A found node is focused later through FocusNode and its column 0 gives the code.
            // Without one, the first leaf is focused now and the code comes from QuotoTemplateType
            // in Favorites mode or from ID otherwise.
            if (node != null)
            {
                FocusNode = node;
                webKeyId = node[0].ToString();
            }
            else
            {
                specialTreeList1.treeList.FocusedNode = FindFirstNode(specialTreeList1.treeList.Nodes[0]);
                specialTreeList1.treeList.MakeNodeVisible(specialTreeList1.treeList.FocusedNode);

                string dataid = _modeType == "Favorites" ? "QuotoTemplateType" : "ID";
                webKeyId = specialTreeList1.treeList.FocusedNode != null ?
                    specialTreeList1.treeList.FocusedNode[dataid].ToString() : null;
            }
            specialTreeList1.treeList.EndUpdate();
            // No code to open: in favorites mode the current layout is released, leaving the page
            // empty.
            if (webKeyId == null)
            {
                if (codename == "Favorites")
                {
                    CommonService.DisposeControl(_specialLayoutDetails);
                }
                return;
            }
            // When the cache-code file exists, the cache thread drives the loads instead of the
            // start topic opening here; a new thread starts only if none is alive.
            string filename = CommonContant.App.ConfigDir + "\\BuildCaches\\CacheCodes";
            if (File.Exists(filename))
            {
                if (_cacheThread == null || !_cacheThread.IsAlive)
                {
                    _cacheThread = new Thread(new ThreadStart(BuildCahcheThread));
                    _cacheThread.IsBackground = true;
                    _cacheThread.Start();
                }
            }
            else
            {
                // The TreeCode node is focused and its parent scrolled into view, then FocusNode
                // is forgotten.
                if (FocusNode != null && node != null)
                {
                    specialTreeList1.treeList.FocusedNode = FocusNode;
                    if (FocusNode.ParentNode != null)
                        specialTreeList1.treeList.MakeNodeVisible(FocusNode.ParentNode);
                    FocusNode = null;
                }
                // Mode 105 opens the topic at once; every other mode hands the code to the polling
                // timer.
                if (_modeType == "105")
                {
                    ShowSpecialTopicForModSpecialtopic(webKeyId);
                }
                else
                {
                    _mouseDownInfo = webKeyId;
                    _blnAllowQuest = true;
                }


            }

        }

        /// <summary>
        /// Background loop that hands each code in the cache file to the polling timer, one every
        /// 15 s, then waits 10 minutes and rereads the file. It only writes the two volatile
        /// fields, so the loads run on the UI thread. Setting _cacheStop ends either wait at once.
        /// Example: three codes take 45 s per pass, followed by a 600000 ms wait.
        /// </summary>
        public void BuildCahcheThread()
        {
            while (true)
            {
                string filename = CommonContant.App.ConfigDir + "\\BuildCaches\\CacheCodes";
                string content = File.ReadAllText(filename);

                // Lines are split on CRLF with empty entries dropped; a file using bare LF arrives
                // as a single code.
                string[] codes = content.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
                foreach (string code in codes)
                {

                    _mouseDownInfo = code;
                    _blnAllowQuest = true;
                    if (_cacheStop.WaitOne(15000))
                    {
                        return;
                    }
                }
                if (_cacheStop.WaitOne(600000))
                {
                    return;
                }

            }


        }

        /// <summary>
        /// Follows first children down and returns the first node found without children; a leaf
        /// passed in comes back unchanged. Example: root, then A, then A1 with no children, returns
        /// A1.
        /// </summary>
        private TreeListNode FindFirstNode(TreeListNode node)
        {
            if (node.HasChildren)
            {
                if (node.Nodes[0].HasChildren)
                {
                    return FindFirstNode(node.Nodes[0]);
                }
                return node.Nodes[0];
            }
            return node;
        }
        /// <summary>
        /// Same first-child descent as FindFirstNode, but focuses the leaf it reaches instead of
        /// returning it.
        /// </summary>
        public void SetTheFirstLeafNodeSelected(TreeListNode node)
        {
            if (node.Nodes.Count > 0)
            {
                SetTheFirstLeafNodeSelected(node.Nodes[0]);
                return;
            }
            specialTreeList1.treeList.FocusedNode = node;
            return;

        }
        public void AddFirstSpecialTopic()
        {
            // Column 4 of the focused node is read as a ModSpecialtopic and shown through
            // ShowNewForm; any other value is ignored.
            ModSpecialtopic mod = specialTreeList1.treeList.FocusedNode.GetValue(4)
                                  as ModSpecialtopic;
            if (mod != null)
            {
                ShowNewForm(mod);
            }
        }
        private void InitBlockStatus()
        {
            // Maps the report type to its default block category: BSPE to BondSpecialBlock, SPE to
            // IndexSysBlock, FSPE to StockSpecialBlock, HSPE to HKStock. MAC, MSPE, FUTURE and
            // USPE leave _gategoryCode as it was.
            switch (CommonService.TypeName)
            {
                case CommonService.SpeicalType.BSPE:
                    _gategoryCode = EBlockCategory.BondSpecialBlock;
                    break;
                case CommonService.SpeicalType.SPE:
                    _gategoryCode = EBlockCategory.IndexSysBlock;
                    break;
                case CommonService.SpeicalType.FSPE:
                    _gategoryCode = EBlockCategory.StockSpecialBlock;
                    break;
                case CommonService.SpeicalType.HSPE:
                    _gategoryCode = EBlockCategory.HKStock;
                    break;

            }
        }
        /// <summary>
        /// 控制专题显示状态
        /// </summary>
        /// <param name="type"></param>
        private void InitStatus(string type)
        {
            // Sets CommonService.TypeName from a three-character category prefix: 120, 122, 105,
            // 117 and 121 give MAC, 123 HSPE, 107 FSPE, 109 BSPE, 111 MSPE, 113 FUTURE, 124 USPE,
            // and Fav or anything else SPE. It also publishes IsShowBlock, and every case except
            // 123 clears _isFirstInitStatus, which keeps InitBoxTitle from setting the title
            // afterwards.
            CommonService.IsShowBlock = IsShowBlock;
            switch (type)
            {
                case "120":
                    CommonService.TypeName = CommonService.SpeicalType.MAC;
                    if (_isFirstInitStatus)
                    {
                        _isFirstInitStatus = false;
                    }
                    break;
                case "122":
                    CommonService.TypeName = CommonService.SpeicalType.MAC;
                    if (_isFirstInitStatus)
                    {
                        _isFirstInitStatus = false;
                    }
                    break;
                case "105":
                    CommonService.TypeName = CommonService.SpeicalType.MAC;
                    if (_isFirstInitStatus)
                    {
                        _isFirstInitStatus = false;
                    }
                    break;
                case "117":
                    CommonService.TypeName = CommonService.SpeicalType.MAC;
                    if (_isFirstInitStatus)
                    {
                        _isFirstInitStatus = false;
                    }
                    break;
                case "121":
                    CommonService.TypeName = CommonService.SpeicalType.MAC;
                    if (_isFirstInitStatus)
                    {
                        _isFirstInitStatus = false;
                    }
                    break;
                case "123":
                    CommonService.TypeName = CommonService.SpeicalType.HSPE;
                    break;
                case "107":
                    if (_isFirstInitStatus)
                    {
                        _isFirstInitStatus = false;
                    }
                    CommonService.TypeName = CommonService.SpeicalType.FSPE;
                    break;
                case "109":
                    if (_isFirstInitStatus)
                    {
                        _isFirstInitStatus = false;
                    }
                    CommonService.TypeName = CommonService.SpeicalType.BSPE;
                    break;
                case "102":
                    if (_isFirstInitStatus)
                    {
                        _isFirstInitStatus = false;
                    }
                    CommonService.TypeName = CommonService.SpeicalType.SPE;
                    break;
                case "111":
                    if (_isFirstInitStatus)
                    {
                        _isFirstInitStatus = false;
                    }
                    CommonService.TypeName = CommonService.SpeicalType.MSPE;
                    break;
                case "113":
                    if (_isFirstInitStatus)
                    {
                        _isFirstInitStatus = false;
                    }
                    CommonService.TypeName = CommonService.SpeicalType.FUTURE;
                    break;
                case "Fav":
                    if (_isFirstInitStatus)
                    {
                        _isFirstInitStatus = false;
                    }
                    CommonService.TypeName = CommonService.SpeicalType.SPE;
                    break;
                case "124":
                    if (_isFirstInitStatus)
                    {
                        _isFirstInitStatus = false;
                    }
                    CommonService.TypeName = CommonService.SpeicalType.USPE;
                    break;
                default:
                    if (_isFirstInitStatus)
                    {
                        _isFirstInitStatus = false;
                    }
                    CommonService.TypeName = CommonService.SpeicalType.SPE;
                    break;
            }
        }
        /// <summary>
        /// Same prefix-to-TypeName mapping as InitStatus, plus the box title, set only on the first
        /// call. The 107 and 102 cases refine the title by longer _modeType prefixes, so _modeType
        /// must be non-null here.
        /// </summary>
        private void InitBoxTitle(string type)
        {
            CommonService.IsShowBlock = IsShowBlock;
            switch (type)
            {
                case "120":
                    CommonService.TypeName = CommonService.SpeicalType.MAC;
                    if (_isFirstInitStatus)
                    {
                        _isFirstInitStatus = false;
                        box.Text = "国际宏观专题";
                    }
                    break;
                case "123":
                    CommonService.TypeName = CommonService.SpeicalType.HSPE;
                    if (_isFirstInitStatus)
                    {
                        _isFirstInitStatus = false;
                        box.Text = "港股专题";
                    }
                    break;
                case "122":
                    CommonService.TypeName = CommonService.SpeicalType.MAC;
                    if (_isFirstInitStatus)
                    {
                        _isFirstInitStatus = false;
                        box.Text = "产业链专题";
                    }
                    break;
                case "105":
                    CommonService.TypeName = CommonService.SpeicalType.MAC;
                    if (_isFirstInitStatus)
                    {
                        _isFirstInitStatus = false;
                        box.Text = "宏观专题";
                    }
                    break;
                case "117":
                    CommonService.TypeName = CommonService.SpeicalType.MAC;
                    if (_isFirstInitStatus)
                    {
                        _isFirstInitStatus = false;
                        box.Text = "行业专题";
                    }
                    break;
                case "121":
                    CommonService.TypeName = CommonService.SpeicalType.MAC;
                    if (_isFirstInitStatus)
                    {
                        _isFirstInitStatus = false;
                        box.Text = "房地产专题";
                    }
                    break;
                case "107":
                    if (_isFirstInitStatus)
                    {
                        _isFirstInitStatus = false;
                        if (_modeType.StartsWith("107007"))
                        {
                            box.Text = "集合理财专题";
                        }
                        else if (_modeType.StartsWith("107008"))
                        {
                            box.Text = "阳光私募专题";
                        }
                        else if (_modeType.StartsWith("107002"))
                        {
                            box.Text = "银行理财专题";
                        }
                        else if (_modeType.StartsWith("107009"))
                        {
                            box.Text = "信托专题 ";
                        }
                        else
                        {
                            box.Text = "基金专题";
                        }
                    }
                    CommonService.TypeName = CommonService.SpeicalType.FSPE;
                    break;
                case "109":
                    if (_isFirstInitStatus)
                    {
                        _isFirstInitStatus = false;
                        box.Text = "债券专题";
                    }
                    CommonService.TypeName = CommonService.SpeicalType.BSPE;
                    break;
                case "102":
                    if (_isFirstInitStatus)
                    {
                        _isFirstInitStatus = false;
                        if (_modeType.StartsWith("107010"))
                        {
                            box.Text = "保险专题";
                        }
                        else if (_modeType.StartsWith("107002"))
                        {
                            box.Text = "银行理财专题";
                        }
                        else
                        {
                            box.Text = "股票专题";
                        }
                    }
                    CommonService.TypeName = CommonService.SpeicalType.SPE;
                    break;
                case "111":
                    if (_isFirstInitStatus)
                    {
                        _isFirstInitStatus = false;
                        box.Text = "证券市场概况专题";
                    }
                    CommonService.TypeName = CommonService.SpeicalType.MSPE;
                    break;
                case "113":
                    if (_isFirstInitStatus)
                    {
                        _isFirstInitStatus = false;
                        box.Text = "期货专题";
                    }
                    CommonService.TypeName = CommonService.SpeicalType.FUTURE;
                    break;
                case "Fav":
                    if (_isFirstInitStatus)
                    {
                        _isFirstInitStatus = false;
                        box.Text = "我的专题";
                    }
                    CommonService.TypeName = CommonService.SpeicalType.SPE;
                    break;
                case "124":
                    if (_isFirstInitStatus)
                    {
                        _isFirstInitStatus = false;
                        box.Text = "美股专题";
                    }
                    CommonService.TypeName = CommonService.SpeicalType.USPE;
                    break;
                default:
                    if (_isFirstInitStatus)
                    {
                        _isFirstInitStatus = false;
                        box.Text = "专题";
                    }
                    CommonService.TypeName = CommonService.SpeicalType.SPE;
                    break;
            }
            // These overrides run whatever _isFirstInitStatus holds, so a mode starting with 121
            // always ends with the title set here rather than the one from its case.
            if (_modeType.StartsWith("119"))
            {
                box.Text = "热点专题";
                return;
            }
            if (_modeType.StartsWith("121"))
            {
                box.Text = "行业专题";
                return;
            }

            if (_modeType == "102002010")
            {
                box.Text = "新股改革";
                return;
            }
        }
        /// <summary>
        /// 获取选中树节点编号
        /// </summary>
        private void BindIndexManager(Object sender, EventArgs e)
        {
            // A non-string sender is ignored; a string is the mode to rebuild the tree for, and
            // exceptions are logged instead of propagating.
            try
            {
                if (!(sender is string))
                {
                    return;
                }
                BindToTreeListOther((string)sender, CommonContant);
            }
            catch (Exception ex)
            {
                CommonService.Log(ex);
            }
        }

        /// <summary>
        /// Sets CommonService.ISCLIENT to Config and returns null whatever xml holds.
        /// </summary>
        private SCCompanyLnszie BuildLayout1(string xml)
        {
            CommonService.ISCLIENT = ClientType.Config;
            return null;
        }
        private void FavShow()
        {
            // Without a pending Mod, the first leaf is focused. With one, its node is focused if
            // it is still in favorites. If it is not, Mod is cleared and the first leaf, if any,
            // is used.
            if (CommonContant.Mod == null)
            {
                if (specialTreeList1.treeList.Nodes.Count > 0)
                {
                    SetTheFirstLeafNodeSelected(specialTreeList1.treeList.Nodes[0]);
                    return;
                }
            }
            else
            {
                // The favorites are reloaded to see whether the pending topic is still among them;
                // the tree is refocused to it only when no node has focus yet.
                bool flag = false;
                FavoritesBussiness _FB = new FavoritesBussiness();
                _FB.InitGetObject();
                foreach (BindingType value in _FB.BindingTypes)
                {
                    var mod = value.Entity as ModSpecialtopic;
                    if (mod == null)
                    {
                        continue;
                    }
                    if (mod.SpecialTopicCode == CommonContant.Mod.SpecialTopicCode)
                    {
                        flag = true;
                        if (specialTreeList1.treeList.FocusedNode == null)
                        {
                            _FB.SetFocusNode(specialTreeList1.treeList, mod);
                        }

                        break;
                    }

                }
                if (!flag)
                {
                    CommonContant.Mod = null;
                    if (specialTreeList1.treeList.Nodes.Count > 0)
                    {
                        SetTheFirstLeafNodeSelected(specialTreeList1.treeList.Nodes[0]);
                    }
                }
            }
        }
        /// <summary>
        /// 获取合并专题后的最终专题编号
        /// </summary>
        /// <param name="code">页面展示专题编号</param>
        /// <returns>统一专题编号</returns>
        public string NewModSpecialpic(string code)
        {
            // Follows SameSpecialCodes from a displayed code to the code it merges into, repeating
            // until the result is not a key. Example: with A mapped to B and B to C, A gives C. An
            // empty map or a code that is not a key returns unchanged, and an exception is logged
            // and the code reached so far returned.
            if (CommonContant.SameSpecialCodes.Count == 0)
            {
                return code;
            }
            try
            {
                if (CommonContant.SameSpecialCodes.ContainsKey(code))
                {
                    code = CommonContant.SameSpecialCodes[code];
                    if (CommonContant.SameSpecialCodes.ContainsKey(code))
                    {
                        return NewModSpecialpic(code);
                    }
                    return code;
                }
                return code;
            }
            catch (Exception ex)
            {
                CommonService.Log(ex);
            }

            return code;
        }
        /// <summary>
        /// 初始化背景  打开专题时
        /// </summary>
        public void SetBaseFormState(ModSpecialtopic modSpecialtopic)
        {
            // Public variant without a code: the same steps as the private overload, but non-MAC
            // types get a bare layout from NewLayout() instead of one built from the topic's XML.
            InitStatus(modSpecialtopic.CateGoryCode.Substring(0, 3));
            SpecialLayoutDetails spdetails = BuildLayout();
            _oldEBlockCategory = _gategoryCode;
            InitBlockStatus();

            SetBlockShowState(modSpecialtopic);
                       
            barButtonItem_ExtractData.Enabled = false;
        }
        /// <summary>
        /// Same MAC reuse rule as BuildLayout(code); returns the new layout, or null when the kept
        /// one is reused. Non-MAC types get NewLayout().
        /// </summary>
        private SpecialLayoutDetails BuildLayout()
        {
            SpecialLayoutDetails layout = null;
            if (CommonService.TypeName == CommonService.SpeicalType.MAC)
            {
                if (_specialLayoutDetails != null && _specialLayoutDetails.ReportTypeName != CommonService.TypeName)
                {
                    emPanelControl2.Controls.Clear();
                }
                if (emPanelControl2.Controls.Count == 0)
                {
                    emPanelControl2.SuspendLayout();
                    layout = new SpecialLayoutDetails();
                    layout.RequestComplete += LayoutRequestComplete;
                    layout.Dock = DockStyle.Fill;

                    layout.EMName = null;
                    layout.Location = new Point(0, 0);
                    layout.Name = "layout";
                    layout.Size = emPanelControl2.Size;
                    layout.TabIndex = 0;
                    layout.ReportTypeName = CommonService.TypeName;


                    emPanelControl2.Controls.Clear();
                    _specialLayoutDetails = layout;
                    emPanelControl2.Controls.Add(layout);
                    emPanelControl2.BringToFront();
                    layout.OwnContainer = emPanelControl2;
                    CommonContant.CurSpeicalPageInfo.SpecialLayoutDetails = layout;
                    _specialLayoutDetails = layout;
                    emPanelControl2.ResumeLayout(false);

                }
                else
                {
                    _specialLayoutDetails.CurRequestCount = 0;
                }
                return layout;
            }
            return NewLayout();
        }

        private SpecialLayoutDetails NewLayout()
        {

            // Creates an empty layout with its own SplitContainerControl, wires RequestComplete
            // and records it as current. It is not added to emPanelControl2 here.
            SpecialLayoutDetails layout = new SpecialLayoutDetails();
            layout.RequestComplete += LayoutRequestComplete;
            layout.Dock = DockStyle.Fill;

            layout.EMName = null;
            layout.Location = new Point(0, 0);
            layout.Name = "layout";
            layout.Size = emPanelControl2.Size;
            layout.TabIndex = 0;
            layout.ReportTypeName = CommonService.TypeName;
            _specialLayoutDetails = layout;

            if (layout.SplitContainerControl == null)
            {
                layout.SplitContainerControl = new SplitContainerControl();
            }
            layout.BringToFront();
            layout.OwnContainer = emPanelControl2;
            CommonContant.CurSpeicalPageInfo.SpecialLayoutDetails = layout;

            return layout;
        }

        private void updateLayoutDetails(SpecialLayoutDetails newlayout)
        {
            // Adds the new layout and brings it to front, then removes the previous first child if
            // it is a SpecialLayoutDetails; the old layout is removed from the panel, not
            // disposed.
            SpecialLayoutDetails oldLayout = null;
            if (emPanelControl2.Controls.Count > 0)
            {
                oldLayout = emPanelControl2.Controls[0] as SpecialLayoutDetails;
            }

            emPanelControl2.Controls.Add(newlayout);
            newlayout.BringToFront();
            if (oldLayout != null)
            {
                emPanelControl2.Controls.Remove(oldLayout);
            }
        }
        private void LayoutRequestComplete()
        {
            // Raised by a layout when its requests finish. Invoke runs RefreshMenu on the UI
            // thread and waits; the handle and disposal check keeps Invoke from being called on a
            // control without a handle, where it throws.
            if (this.IsHandleCreated && !this.IsDisposed)
            {
                RefreshMenu fd = new RefreshMenu(RefreshMenu);
                this.Invoke(fd);
            }
        }
        public void RefreshMenu()
        {
            // Re-enables the extract button that SetBaseFormState disabled.
            barButtonItem_ExtractData.Enabled = true;
        }
        //显示宏观专题
        private void ShowNewMacForm(ModSpecialtopic oSpecialtopic)
        {
            // Starts loading a MAC-type topic into the kept layout. A topic without
            // SpecialTopicCode only re-enables extract. Codes containing the listed value turn off
            // export, filter, find and line transpose and leave extract enabled; other topics turn
            // those four on. The grid selected before InitAsyncDataForMac is remembered so its
            // find panel can be hidden afterwards.
            try
            {
                ModSpecialtopic modSpecialtopic = (ModSpecialtopic)oSpecialtopic; //树型表格数据项目

                _specialLayoutDetails.ModSpecialtopic = modSpecialtopic;

                _modSpecialtopic = modSpecialtopic;

                // ObjDataIndex restarts at 0 for every topic.
                CommonContant.ObjDataIndex = 0;
                FileFactory.NewFileDownLoad();

                if (modSpecialtopic.SpecialTopicCode == null)
                {

                    RefreshMenu();
                    return;
                }

                if (_specialLayoutDetails.ModSpecialtopic.SpecialTopicCode.Contains("100000000014603"))
                {
                    barButtonItem_ExtractData.Caption = CommonContant.RemoteData;
                    barButtonItem_ExportExcel.Enabled = false;
                    barButtonItem_AtuoFilter.Enabled = false;
                    barButtonItem_DataFind.Enabled = false;
                    barButtonItem_ExtractData.Enabled = true;
                    barButtonItem_LineTranspose.Enabled = false;

                }
                else
                {
                    barButtonItem_ExportExcel.Enabled = true;
                    barButtonItem_AtuoFilter.Enabled = true;
                    barButtonItem_DataFind.Enabled = true;
                    barButtonItem_LineTranspose.Enabled = true;

                }

                // In Favorites mode the collect button is disabled.
                if (_modeType == "Favorites")
                {

                    barButtonItem_CollectionReport.Enabled = false;
                }
                _specialLayoutDetails.ModSpecialtopic = _modSpecialtopic;
                GridControl g = null;
                if (_specialLayoutDetails.SelectedGrid != null)
                {
                    g = _specialLayoutDetails.SelectedGrid;
                }
                
                _specialLayoutDetails.InitAsyncDataForMac();
                if (g != null)
                {
                    HideFindPanel(g);
                }
            }
            catch (Exception ex)
            {
                CommonService.Log(ex.Message + ex.StackTrace);
            }
        }
        //隐藏查找栏
        public void HideFindPanel(GridControl g)
        {
            // Hides the find panel only when the grid's main view is a GridView.
            GridView view = g.MainView as GridView;
            if (view != null)
            {
                view.HideFindPanel();
            }
        }

        /// <summary>
        /// Starts loading a non-MAC topic. A null SpecialTopicCode only re-enables extract; the two
        /// listed codes turn off export and line transpose, others turn them on. The load starts
        /// only if the page info still names this layout as current, so a layout that has been
        /// replaced does not load. Exceptions, including one from a non-topic argument, are logged.
        /// </summary>
        public void ShowNewForm(Object o)
        {
            try
            {
                ModSpecialtopic modSpecialtopic = o as ModSpecialtopic; //树型表格数据项目

                _specialLayoutDetails.ModSpecialtopic = modSpecialtopic;
                _modSpecialtopic = modSpecialtopic;
                CommonContant.ObjDataIndex = 0;

                if (modSpecialtopic.SpecialTopicCode == null)
                {

                    RefreshMenu();
                    return;

                }

                if (_specialLayoutDetails.ModSpecialtopic.SpecialTopicCode.Contains("100000000014842") ||
                    _specialLayoutDetails.ModSpecialtopic.SpecialTopicCode.Contains("100000000014841"))
                {

                    barButtonItem_ExportExcel.Enabled = false;
                    barButtonItem_LineTranspose.Enabled = false;

                }
                else
                {
                    barButtonItem_ExportExcel.Enabled = true;
                    barButtonItem_LineTranspose.Enabled = true;

                }
                if (_modeType == "Favorites")
                {

                    barButtonItem_CollectionReport.Enabled = false;

                }

                if (CommonContant.CurSpeicalPageInfo.SpecialLayoutDetails != _specialLayoutDetails)
                {
                    return;
                }
                _specialLayoutDetails.InitAsyncData();

            }
            catch (Exception ex)
            {
                CommonService.Log(ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// Builds a 32-bit, 16x16 state image list from the four cached tree images in the order
        /// treeList_GetStateImage indexes them: 0 and 1 for collapsed and expanded groups, 2 and 3
        /// for normal and important topics. A missing cache entry is logged and the tree gets no
        /// state images.
        /// </summary>
        private void SetTreeImagesList()
        {
            try
            {
                ImageList TreeImageList = new ImageList();
                TreeImageList.ColorDepth = ColorDepth.Depth32Bit;
                TreeImageList.ImageSize = new Size(16, 16);
                TreeImageList.Images.Add(CommonContant.ImageCaches["TREE1"]);
                TreeImageList.Images.Add(CommonContant.ImageCaches["TREE2"]);
                TreeImageList.Images.Add(CommonContant.ImageCaches["TREE3"]);
                TreeImageList.Images.Add(CommonContant.ImageCaches["TREE4"]);
                specialTreeList1.treeList.GetStateImage += treeList_GetStateImage;
                specialTreeList1.treeList.StateImageList = TreeImageList;
            }
            catch (Exception ex)
            {
                CommonService.Log(ex);
            }
        }

        /// <summary>
        /// Picks the state icon from the node's record: Category "1" marks a group, with index 1
        /// when expanded and 0 when collapsed. Other records get 3 when their topic has IsImportant
        /// 1, otherwise 2. In Favorites mode the topic comes from CodeMap by QuotoTemplateType, and
        /// a record not found there keeps the default index. Nodes whose record is not a
        /// BindingType are left unchanged.
        /// </summary>
        private void treeList_GetStateImage(object sender, GetStateImageEventArgs e)
        {
            BindingType mod = specialTreeList1.treeList.GetDataRecordByNode(e.Node) as BindingType;

            if (mod != null && mod.Category == "1")//专题集合
            {
                if (e.Node.Expanded)
                {
                    e.NodeImageIndex = 1;
                    return;
                }
                e.NodeImageIndex = 0;
                return;
            }
            if (mod != null)
            {
                if (_modeType == "Favorites")
                {
                    CommonContant.FavoritesBussiness.InitFacMod();
                    if (mod.QuotoTemplateType != null && CommonContant.FavoritesBussiness.CodeMap.ContainsKey(mod.QuotoTemplateType))
                    {
                        ModSpecialtopic modSpecialtopic1 =
                            CommonContant.FavoritesBussiness.CodeMap[mod.QuotoTemplateType];
                        if (modSpecialtopic1.IsImportant == 1)
                        {

                            e.NodeImageIndex = 3;
                            return;

                        }
                        else
                        {
                            e.NodeImageIndex = 2;
                        }
                    }

                    return;
                }
                ModSpecialtopic modSpecialtopic = mod.Entity as ModSpecialtopic;
                if (modSpecialtopic.IsImportant == 1)
                {
                    e.NodeImageIndex = 3;
                    return;
                }
                e.NodeImageIndex = 2;

            }
        }

        /// <summary>
        /// Glyphs first, then click handlers; both run from inside InitializeComponent.
        /// </summary>
        private void InitMenu()
        {
            AddIconToMenu();//添加菜单图标
            AddEventToMenu();//添加菜单按钮事件


        }



        //添加菜单按钮事件
        private void AddEventToMenu()
        {

            // Wires the remaining toolbar handlers; filter, auto width, find and help are wired in
            // InitializeComponent.
            barButtonItem_ExportExcel.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(barButtonItem_ExportExcel_ItemClick);
            barButtonItem_ExtractData.ItemClick
                += BarButtonItemExtractDataItemClick;

            barButtonItem_CollectionReport.ItemClick
                += barButtonItem_CollectionReport_ItemClick;
            barButtonItem_FavoritesManagement.ItemClick
                += barButtonItem_FavoritesManagement_ItemClick;
            barButtonItem_LineTranspose.ItemClick
                += BarButtonItemLineTransposeItemClick;
            barButtonItem_DataSubmit.ItemClick += barButtonItem_DataSubmit_ItemClick;
        }
        /// <summary>
        /// The submit button hands off to GridBusiness.SubWayWeb.
        /// </summary>
        void barButtonItem_DataSubmit_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            GridBusiness.SubWayWeb();
        }
        /// <summary>
        /// Opens the shared collect dialog for the current topic. The form is created once and
        /// centred on this control's client size: 867x540 with a 400x300 form gives (233, 120). Mod
        /// carries the topic into the dialog and fills its name box, and is cleared after the
        /// dialog. A hidden form is shown modally and disposed on close; a visible one is only
        /// brought to front.
        /// </summary>
        void barButtonItem_CollectionReport_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (_modSpecialtopic == null)
            {
                return;
            }
            if (CommonContant.CollectionReports == null)
            {
                CommonContant.CollectionReports = new CollectionReport(CommonContant);
            }
            CommonContant.CollectionReports.TopLevel = true;
            CommonContant.CollectionReports.TopMost = false;
            CommonContant.CollectionReports.StartPosition
                = FormStartPosition.Manual;

            CommonContant.CollectionReports.Location
                = new Point((this.ClientSize.Width - CommonContant.CollectionReports.Width) / 2
                            , (this.ClientSize.Height - CommonContant.CollectionReports.Height) / 2);
            IApp mApp = ServiceHelper.GetService<IApp>();
            string filename = string.Format("{0}\\Plugin\\Images\\Shell\\favicon.ico", mApp.MdataDir);
            CommonContant.CollectionReports.Icon = Icon.ExtractAssociatedIcon(filename);
            CommonContant.CollectionReports.Text = "添加专题报表收藏";
            CommonContant.Mod = _modSpecialtopic;
            if (CommonContant.Mod != null)
            {
                CommonContant.CollectionReports.Collections.textBox1.Text
                    = CommonContant.Mod.SpecialTopicName;
            }

            if (CommonContant.CollectionReports.Visible == false)
            {
                CommonContant.CollectionReports.ShowIcon = false;
                CommonContant.CollectionReports.ShowInTaskbar = false;
                CollectionReport collectionReport = CommonContant.CollectionReports;
                collectionReport.ShowDialog(this);
                collectionReport.Dispose();
            }
            else
            {
                CommonContant.CollectionReports.BringToFront();
            }

            if (CommonContant.Mod != null)
            {
                CommonContant.Mod = null;
            }
        }
//数据检索
        void barButtonItem_DataFind_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Toggles the find panel of the selected grid, and only when it has rows and its main
            // view is a GridView.
            if (_specialLayoutDetails != null)
            {
                if (_specialLayoutDetails.SelectedGrid != null && _specialLayoutDetails.SelectedGrid.DefaultView.RowCount > 0)
                {
                    IGridControl gridcontrol = _specialLayoutDetails.SelectedGrid as IGridControl;
                    if (gridcontrol != null)
                    {
                        GridView view = gridcontrol.MainView as GridView;
                        if (view != null)
                        {
                            if (view.IsFindPanelVisible)
                            {
                                view.HideFindPanel();
                            }
                            else
                            {
                                view.ShowFindPanel();
                            }
                        }
                    }
                }
            }
        }
        //自动列宽
        void barButtonItem_AtuoWith_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Toggles automatic numeric column width on every grid in the layout and swaps the
            // glyph. AtuoWith flips once after the loop, not per grid. When it is true, a grid
            // without a handle, or a disposed one, takes the second branch and gets auto width
            // turned on.
            if (_specialLayoutDetails != null && _specialLayoutDetails.OwerControls != null)
            {
                foreach (Control control in _specialLayoutDetails.OwerControls)
                {
                    IGridControl g = control as IGridControl;
                    if (g != null)
                    {
                        if (AtuoWith == true && g.IsHandleCreated && g.IsDisposed == false)
                        {
                            g.AtuoNumnicColumnWith(false);
                            barButtonItem_AtuoWith.Glyph
                                = CommonContant.ImageCaches["barButtonItem_AtuoWith"];
                        }
                        else
                        {
                            g.AtuoNumnicColumnWith(true);
                            barButtonItem_AtuoWith.Glyph
                                = CommonContant.ImageCaches["barButtonItem_AtuoWith1"];
                        }
                    }
                }

                AtuoWith = !AtuoWith;
            }
        }
        /// <summary>
        /// 单击数据筛选
        /// </summary>
        void barButtonItem_AtuoFilter_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Toggles filter permission on every grid view in the layout; turning it off clears
            // every column filter first. The glyph and AllFilter follow the last grid handled, and
            // the caption flips on every click, even with no layout or grid.
            if (_specialLayoutDetails != null && _specialLayoutDetails.OwerControls != null)
            {
                foreach (Control control in _specialLayoutDetails.OwerControls)
                {
                    IGridControl g = control as IGridControl;
                    if (g != null)
                    {
                        GridView view = g.MainView as GridView;
                        if (view != null)
                        {
                            if (view.OptionsCustomization.AllowFilter)
                            {
                                foreach (DevExpress.XtraGrid.Columns.GridColumn c in view.Columns)
                                {
                                    c.ClearFilter();
                                }
                                barButtonItem_AtuoFilter.Glyph
                                    = CommonContant.ImageCaches["barButtonItem_AtuoFilter"];
                            }
                            else
                            {
                                barButtonItem_AtuoFilter.Glyph =
                                    CommonContant.ImageCaches["barButtonItem_AtuoFilter1"];

                            }
                            view.OptionsCustomization.AllowFilter = !view.OptionsCustomization.AllowFilter;
                            AllFilter = view.OptionsCustomization.AllowFilter;
                        }
                    }
                }
            }

            barButtonItem_AtuoFilter.Caption
                = (barButtonItem_AtuoFilter.Caption == "数据筛选") ? "取消筛选" : "数据筛选";
        }
        /// <summary>
        /// Opens a help document URL with the system's default handler; any failure to start it is
        /// swallowed.
        /// </summary>
        void barButtonItem_Help_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            string url = "http://help.example/Help/";
            string filename = "choice资讯集合理财专题使用帮助文档.pdf";
            string totalurl = url + filename;
            try
            {
                System.Diagnostics.Process.Start(totalurl);
            }
            catch (Exception)
            {

            }
        }
        //收藏夹管理
        void barButtonItem_FavoritesManagement_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Opens the shared favorites manager for the current topic, created once with this
            // loader, centred horizontally and 140 px down. After a modal session in Favorites
            // mode the favorites are reloaded, and the tree is rebuilt only when IsTheSame finds
            // them different from FavFlags. Mod is cleared afterwards.
            if (CommonContant.FavoritsManage == null)
            {
                CommonContant.FavoritsManage = new FavoritsManager(CommonContant, LoadSpecialData);
            }
            CommonContant.FavoritsManage.TopLevel = true;
            CommonContant.FavoritsManage.TopMost = false;
            CommonContant.FavoritsManage.StartPosition
                = FormStartPosition.Manual;

            CommonContant.FavoritsManage.Location
                = new Point((this.ClientSize.Width - CommonContant.FavoritsManage.Width) / 2
                            , 140);
            IApp mApp = ServiceHelper.GetService<IApp>();
            string filename = string.Format("{0}\\Plugin\\Images\\Shell\\favicon.ico", mApp.MdataDir);
            CommonContant.FavoritsManage.Icon = Icon.ExtractAssociatedIcon(filename);
            CommonContant.Mod = _modSpecialtopic;

            if (CommonContant.FavoritsManage.Visible == false)
            {
                CommonContant.FavoritsManage.ShowIcon = false;
                CommonContant.FavoritsManage.ShowInTaskbar = false;
                CommonContant.FavoritsManage.ShowDialog(this);
                if (_modeType == "Favorites")
                {
                    FavoritesBussiness _FB = new FavoritesBussiness();
                    _FB.InitGetObject();
                    if (!FavoritesBussiness.IsTheSame(CommonContant.FavFlags, _FB.BindingTypes))
                    {
                        BindToTreeListOther(_modeType, CommonContant);
                    }
                }
            }
            else
            {
                CommonContant.FavoritsManage.BringToFront();
            }
            if (CommonContant.Mod != null)
            {
                CommonContant.Mod = null;
            }
        }
        /// <summary>
        /// 单击委托重新加载数据
        /// </summary>
        private void BarButtonItemExtractDataItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Requests the current layout's data again when the caption is RemoteData. The button
            // stays disabled until RequestComplete re-enables it, except for codes containing the
            // listed value, which re-enable it at once. Focus moves to the tree before
            // SendFilter(null) is called with BlnNotStop set.
            if (emPanelControl2.Controls.Count == 0)
            {
                return;
            }
            // The panel's first child is taken as the layout; a child of another type leaves
            // layout null and no request is made.
            SpecialLayoutDetails layout = emPanelControl2.Controls[0] as SpecialLayoutDetails;
            string itemCaption = barButtonItem_ExtractData.Caption;
            if (itemCaption == CommonContant.RemoteData)
            {

                barButtonItem_ExtractData.Enabled = false;
                if (layout != null)
                {
                    specialTreeList1.Select();
                    layout.BlnNotStop = true;
                    layout.SendFilter(null);
                }
                if (_specialLayoutDetails.ModSpecialtopic.SpecialTopicCode.Contains("100000000014603"))
                {

                    barButtonItem_ExtractData.Caption = CommonContant.RemoteData;
                    barButtonItem_ExtractData.Enabled = true;

                }
            }
        }
        /// <summary>
        /// 多表头布局 导出到Excel
        /// </summary>
        private void btnExportData_ItemClick(IGridControl mGridControl)
        {
            // Exports a banded grid with a two-row header. Row one has one cell per band spanning
            // its visible columns, and bands with none are skipped; row two has each visible
            // column's caption. Example: band P with two visible columns and band Q with three
            // give "<td colspan='2'>P</td><td colspan='3'>Q</td>" and five caption cells. A grid
            // without data source exports nothing, and exceptions are swallowed.
            try
            {
                BandedGridView bv = mGridControl.MainView as BandedGridView;
                StringBuilder sbtable1 = new StringBuilder();
                //增加栏位 innerHtml
                StringBuilder sbtable2 = new StringBuilder();
                sbtable1.Append("<tr>");
                sbtable2.Append("<tr>");
                List<string> filedname = new List<string>();
                for (int i = 0; i < bv.Bands.Count; i++)
                {
                    List<BandedGridColumn> banlist = new List<BandedGridColumn>();
                    foreach (BandedGridColumn bgc in bv.Bands[i].Columns)
                    {
                        if (bgc.Visible)
                        {
                            banlist.Add(bgc);
                        }
                    }
                    if (banlist.Count == 0)
                    {
                        continue;
                    }

                    sbtable1.AppendFormat("<td colspan='{0}'>", banlist.Count);
                    if (bv.Bands[i].Columns.Count > 0)
                    {
                        foreach (BandedGridColumn bgc in banlist)
                        {
                            sbtable2.Append("<td>");
                            sbtable2.Append(bgc.Caption);
                            sbtable2.Append("</td>");
                            filedname.Add(bgc.FieldName);
                        }
                    }
                    sbtable1.Append(bv.Bands[i].Caption);
                    sbtable1.Append("</td>");
                }

                sbtable1.Append("</tr>");
                sbtable2.Append("</tr>");
                //加上上下两级标题
                string html = string.Format("<table>{0}{1}</table>", sbtable1.ToString(), sbtable2.ToString());
                if (mGridControl.DataSource == null)
                {
                    return;
                }
                // The panel caption names both the view and the .xls file; the header HTML and the
                // fixed-column count go to the export service.
                string filename = GridBusiness.GetPanelCaption(mGridControl);
                mGridControl.MainView.Name = filename;
                ClientCallBack.GetInstance().ExportService.
                    ExportGridViewToExcel(mGridControl.MainView as GridView, html, 2, filename + ".xls", 2,
                                          GridBusiness.GetGridFixCount(mGridControl.GridColumns));



            }
            catch
            {
            }
        }
        /// <summary>
        /// 单击弹出Excel页面
        /// </summary>
        public void barButtonItem_ExportExcel_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Exports the selected grid when it has rows: a plain GridView goes straight to the
            // export service, a BandedGridView through btnExportData_ItemClick for its two-row
            // header. An empty panel makes Controls[0] throw, and that, like any other exception,
            // is swallowed.
            try
            {
                SpecialLayoutDetails layout = emPanelControl2.Controls[0] as SpecialLayoutDetails;
                if (layout != null && layout.SelectedGrid != null && layout.SelectedGrid.DefaultView.RowCount > 0)
                {
                    GridView bv = layout.SelectedGrid.DefaultView as GridView;
                    if (!(bv is BandedGridView))
                    {
                        string filename = GridBusiness.GetPanelCaption(layout.SelectedGrid as IGridControl);
                        bv.Name = filename;
                        ClientCallBack.GetInstance().ExportService.ExportGridViewToExcel(bv, filename + ".xls", 1, GridBusiness.GetGridFixCount((layout.SelectedGrid as IGridControl).GridColumns));
                    }
                    else
                    {
                        //多表头布局 导出
                        btnExportData_ItemClick(layout.SelectedGrid as IGridControl);

                    }

                }
            }
            catch (Exception)
            {

            }
        }
        /// <summary>
        /// 单击行列转置
        /// </summary>
        public void BarButtonItemLineTransposeItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Shows the shared line-transpose form for the selected grid once a topic is open and
            // the grid has rows.
            if (_modSpecialtopic == null)
            {
                return;
            }
            SpecialLayoutDetails layout = emPanelControl2.Controls[0] as SpecialLayoutDetails;
            if (layout != null && layout.SelectedGrid != null && layout.SelectedGrid.DefaultView.RowCount > 0)
            {
                // Created on first use and kept in CommonContant, where LoadSpecialManager and
                // LoadOut also reach it.
                if (CommonContant.LineTranspose == null)
                {
                    CommonContant.LineTranspose = new LineTransposeForm();
                }
                ShowLineTranspose(layout, CommonContant.LineTranspose);

            }
        }

        /// <summary>
        /// Binds the form to the grid and fills it from the grid's view, then places it on the
        /// right: x is this control's client width minus the form width, y is this control's top in
        /// screen coordinates, height is this control's height less 10. Example: client width 867
        /// and form width 300 give x 567. A hidden form is shown owned by this control, a visible
        /// one brought to front.
        /// </summary>
        private void ShowLineTranspose(SpecialLayoutDetails layout, LineTransposeForm lineTransposeForm)
        {
            try
            {
                lineTransposeForm.ctrlFingleRow1.GridControl = layout.SelectedGrid;
                lineTransposeForm.ctrlFingleRow1.UpdateData(layout.SelectedGrid.DefaultView as GridView);
                lineTransposeForm.TopLevel = true;
                lineTransposeForm.TopMost = false;
                lineTransposeForm.StartPosition
                    = FormStartPosition.Manual;
                Point point = PointToScreen(new Point(0, 0));
                Size size = this.ClientSize;
                lineTransposeForm.Location =
                    new Point(size.Width - CommonContant.LineTranspose.Width
                              , point.Y);
                lineTransposeForm.Icon = CommonContant.Icon;
                lineTransposeForm.Text = _modSpecialtopic.SpecialTopicName ?? "专题";
                lineTransposeForm.Size
                            = new Size(CommonContant.LineTranspose.Width, this.Height - 10);
                if (lineTransposeForm.Visible == false)
                {
                    CommonContant.LineTranspose.Show(this);
                }
                else
                {
                    lineTransposeForm.BringToFront();
                }
            }
            catch (Exception ex)
            {
                CommonService.Log(ex);
            }
        }


        /// <summary>
        /// 给工具栏按钮添加图标
        /// </summary>
        private void AddIconToMenu()
        {
            // Sets toolbar glyphs from the image cache, except find and submit, which are cut from
            // the sprite sheet on each call. Only the client build gets glyphs; layout is
            // suspended while they change.
            if (CommonService.ISCLIENT != ClientType.Client)
            {
                return;
            }
            this.SuspendLayout();
            barButtonItem_ExtractData.Glyph = CommonContant.ImageCaches["barButtonItem_ExtractData"];
            barButtonItem_ExportExcel.Glyph = CommonContant.ImageCaches["barButtonItem_ExportExcel"];
            barButtonItem_SaveAsBlock.Glyph = CommonContant.ImageCaches["barButtonItem_SaveAsBlock"];
            barButtonItem_LineTranspose.Glyph = CommonContant.ImageCaches["barButtonItem_LineTranspose"];
            barButtonItem_CollectionReport.Glyph = CommonContant.ImageCaches["barButtonItem_CollectionReport"];
            barButtonItem_FavoritesManagement.Glyph = CommonContant.ImageCaches["barButtonItem_FavoritesManagement"];
            barButtonItem_AtuoFilter.Glyph = CommonContant.ImageCaches["barButtonItem_AtuoFilter"];
            barButtonItem_AtuoFilter.Glyph = CommonContant.ImageCaches["barButtonItem_AtuoFilter"];
            barButtonItem_DataFind.Glyph =
                ClientCallBack.GetInstance().UIService.GetImage("icon2.png", new Point(672, 16), new Size(16, 16));
            barButtonItem_DataSubmit.Glyph =
               ClientCallBack.GetInstance().UIService.GetImage("icon2.png", new Point(704, 16), new Size(16, 16));
            barButtonItem_AtuoWith.Glyph = CommonContant.ImageCaches["barButtonItem_AtuoWith"];
            barButtonItem_Help.Glyph =
                CommonContant.ImageCaches["barButtonItem_Help"];
            this.ResumeLayout(false);
        }



        /// <summary>
        /// Cuts the 16x16 cell at horizontal offset x from the top row of TreeState.png; InitImages
        /// asks for x = 0, 16, 32 and 48, four cells side by side.
        /// </summary>
        private Image GetImage(int x)
        {
            return ClientCallBack.GetInstance().UIService.GetImage("TreeState.png", new Point(x, 0), new Size(16, 16));
        }
        public void InitImages()
        {
            // Fills the image cache for the client build only, and does nothing when it already
            // has entries. It must run before InitializeComponent, whose SetTreeImagesList and
            // AddIconToMenu read these keys; the Disposed handler disposes and drops the cache, so
            // the next instance fills it again.
            if (CommonService.ISCLIENT != ClientType.Client)
            {
                return;
            }

            if (CommonContant.ImageCaches != null && CommonContant.ImageCaches.Count > 0)
            {
                return;
            }

            if (CommonContant.ImageCaches == null)
            {
                CommonContant.ImageCaches = new Dictionary<string, Image>();
            }
            CommonContant.ImageCaches["TREE1"] = GetImage(0);
            CommonContant.ImageCaches["TREE2"] = GetImage(16);
            CommonContant.ImageCaches["TREE3"] = GetImage(32);
            CommonContant.ImageCaches["TREE4"] = GetImage(48);
            var clientUIService = ClientCallBack.GetInstance().UIService;
            CommonContant.ImageCaches["barButtonItem_AtuoFilter"] = clientUIService.GetImage("icon2.png", new Point(720, 16), new Size(16, 16));
            CommonContant.ImageCaches["barButtonItem_AtuoFilter1"] = clientUIService.GetImage("icon2.png", new Point(736, 16), new Size(16, 16));

            CommonContant.ImageCaches["barButtonItem_ExtractData"] = clientUIService.GetImage("icon2.png", new Point(16, 0), new Size(16, 16));
            CommonContant.ImageCaches["barButtonItem_ExportExcel"] = clientUIService.GetImage("icon2.png", new Point(0, 0), new Size(16, 16));
            CommonContant.ImageCaches["barButtonItem_SaveAsBlock"] = clientUIService.GetImage("icon2.png", new Point(48, 0), new Size(16, 16));
            CommonContant.ImageCaches["barButtonItem_LineTranspose"] = clientUIService.GetImage("icon2.png", new Point(288, 0), new Size(16, 16));

            CommonContant.ImageCaches["barButtonItem_CollectionReport"] = clientUIService.GetImage("icon2.png", new Point(384, 16), new Size(16, 16));
            CommonContant.ImageCaches["barButtonItem_FavoritesManagement"] = clientUIService.GetImage("icon2.png", new Point(400, 16), new Size(16, 16));
            CommonContant.ImageCaches["barButtonItem_AtuoWith1"] = clientUIService.GetImage("icon2.png", new Point(816, 16), new Size(16, 16));
            CommonContant.ImageCaches["barButtonItem_AtuoWith"] = clientUIService.GetImage("icon2.png", new Point(832, 16), new Size(16, 16));
            CommonContant.ImageCaches["barButtonItem_Help"] = clientUIService.GetImage("icon2.png", new Point(240, 16), new Size(16, 16));
        }
    }
}
