/*
 * A WinForms user control for building a list of securities by hand, capped at 100 entries.
 * Choosing a node in the category tree makes it raise OnGetBlockElements; that handler builds a
 * de-duplicated four-column candidate table and posts it to RefreshForm, which fills the middle
 * grid. The arrow buttons and double-clicks copy candidate rows into the result list, or remove
 * them from it. Typing in the code box opens a lookup through SecuAsstAPI, and a chosen security
 * returns through SecurityCallBack. The result list lives in _currentSectorView while gcResult
 * shows a copy of it, and every add or remove action raises BlockElementChangedEvent. Category
 * settings and any starting list must be assigned before Load, which binds the tree and wires the
 * events.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Linq;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTreeList;
using CyriTo;
using TorroVan.BlockTreeList;
using TorroVan.Comm;
using WellaNia;
using WellaNia.XtraBars;
using LanraVel;
using TorroVan.Event;
using PriroVel;
using PriroVel.Data;

namespace LorreLio
{
    /// <summary>
    /// Implements ISecurityCallBack so this control can be handed to SecuAsstAPI.Show, and
    /// SecurityCallBack is the method that receives a chosen security.
    /// </summary>
    public class ImportByManualControlNews : UserControl,ISecurityCallBack
    {

        #region 实体

        private IContainer components = null;
        /// <summary>
        /// Left panel; InitializeComponent docks the category tree inside it.
        /// </summary>
        private EMGroupControl gcManualBlock;
        private BlockTreeList systemTreeList;
        private EMGroupControl gcManualSelect;
        private GridView gridView1;
        /// <summary>
        /// Middle grid of candidate securities, bound by RefreshForm to the table built for the
        /// current tree node.
        /// </summary>
        private WellaNia.XtraGrid.EMGridControl gcManualGrid;
        /// <summary>
        /// Right panel around the result grid; ReflashGroupTitle writes the selected count into its
        /// caption.
        /// </summary>
        private EMGroupControl groupControl2;
        private TextEdit SecurityCodeEdit;
        private GridView gridViewResult;
        /// <summary>
        /// Result grid; it is always bound to a table separate from the one behind
        /// _currentSectorView, except right after ClearSelectedItems or a removal.
        /// </summary>
        private GridControl gcResult;
        private WellaNia.XtraEditors.EMSimpleButton btnRemoveAll;
        private WellaNia.XtraEditors.EMSimpleButton btnRemoveOne;
        private WellaNia.XtraEditors.EMSimpleButton btnAddOne;
        private WellaNia.XtraEditors.EMSimpleButton btnAddAll;

        /// <summary>
        /// Resolved from ServiceHelper when the control is constructed.
        /// </summary>
        IApp App = ServiceHelper.GetService<IApp>();

        /// <summary>
        /// Copied to the tree only in Load, so changing it afterwards has no effect on the tree.
        /// </summary>
        [DefaultValue(false)]
        public bool EmOnlyShowUserBlock = false;

        [DefaultValue(true)]
        public bool EmOnlyShowSysBlock = true;

        /// <summary>
        /// Exposed through List and cleared in Dispose.
        /// </summary>
        private System.Collections.Generic.List<BindingType> _list = new System.Collections.Generic.List<BindingType>();

        /// <summary>
        /// Only stored and returned by VisibleOKAndClose.
        /// </summary>
        private bool _visibleOKAndClose = true;

        /// <summary>
        /// The selected-securities state. It stays null until InitData, ClearSelectedItems or the
        /// first add. Adds append to its underlying Table, while removals replace it with the
        /// DefaultView of a fresh copy.
        /// </summary>
        private DataView _currentSectorView;

        /// <summary>
        /// When non-empty, this list takes precedence over the single category, both for binding
        /// the tree in Load and for picking the lookup scope in SecurityCodeEdit_EditValueChanged.
        /// </summary>
        private System.Collections.Generic.List<BlockTreeListCategory> _lstBlockTreeListCategoryCodes =
            new System.Collections.Generic.List<BlockTreeListCategory>();

        /// <summary>
        /// Filled only by systemTreeList2_OnTreeListOnceClick.
        /// </summary>
        private IDictionary<string, string> NodeCodeNameMapping = new Dictionary<string, string>();

        private DataTable _dtCalculateData1 = null;
        private DataTable _dtCalculateData2 = null;

        /// <summary>
        /// Signature used to marshal a candidate table to RefreshForm through BeginInvoke.
        /// </summary>
        public delegate void RefreshFormDelegate(DataTable dt);


        /// <summary>
        /// Only creates and lays out the controls; binding the tree and hooking the events wait
        /// until Load, so properties set between construction and Load are still honoured.
        /// </summary>
        public ImportByManualControlNews()
        {
            InitializeComponent();

        }

        /// <summary>
        /// 释放资源
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // The whole teardown is wrapped so that any exception is logged and swallowed, and
            // components and base disposal still run afterwards.
            try
            {
                // Handlers are detached first, while every control they reference still exists.
                ReleaseEvents();
                if (_list != null)
                {
                    _list.Clear();
                }
                if (_dtCalculateData1 != null)
                {
                    _dtCalculateData1 = null;
                }
                if (_dtCalculateData2 != null)
                {
                    _dtCalculateData2 = null;
                }
                if (_currentSectorViewReadToChoose != null)
                {
                    _currentSectorViewReadToChoose = null;
                }
                if (groupControl2 != null)
                {
                    groupControl2.Dispose();
                    groupControl2 = null;
                }
                if (gcResult != null)
                {
                    gcResult.Dispose();
                    gcResult = null;
                }
                if (gridViewResult != null)
                {
                    gridViewResult.Dispose();
                    gridViewResult = null;
                }
                if (btnRemoveAll != null)
                {
                    btnRemoveAll.Dispose();
                    btnRemoveAll = null;
                }
                if (btnRemoveOne != null)
                {
                    btnRemoveOne.Dispose();
                    btnRemoveOne = null;
                }
                if (btnAddOne != null)
                {
                    btnAddOne.Dispose();
                    btnAddOne = null;
                }
                if (btnAddAll != null)
                {
                    btnAddAll.Dispose();
                    btnAddAll = null;
                }
                if (SecurityCodeEdit != null)
                {
                    SecurityCodeEdit.Dispose();
                    SecurityCodeEdit = null;
                }
                if (gcManualBlock != null)
                {
                    gcManualBlock.Dispose();
                    gcManualBlock = null;
                }
                if (gcManualSelect != null)
                {
                    gcManualSelect.Dispose();
                    gcManualSelect = null;
                }
                if (gcManualGrid != null)
                {
                    gcManualGrid.Dispose();
                    gcManualGrid = null;
                }
                if (gridView1 != null)
                {
                    gridView1.Dispose();
                    gridView1 = null;
                }
                if (systemTreeList != null)
                {
                    systemTreeList.Dispose();
                    systemTreeList = null;
                }
            }
            catch (Exception ex)
            {
                LogWriter.Write("高级搜索ImportByManualControlNews", "销毁资源发生错误：" + ex.Message + "\r\n" + ex.StackTrace, LogScope.Exception);
            }

            // Designer components are disposed only on an explicit Dispose call and not on a
            // finalizer path.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Places the tree on the left, the candidate grid in the middle, the four arrow buttons
        /// beside it, and the result grid with the code box below it on the right. Both grid views
        /// are set read-only and multi-select, with sorting, filtering, menus and the find panel
        /// turned off, so rows appear in the order of their bound table.
        /// </summary>
        private void InitializeComponent()
        {
            GridLevelNode gridLevelNode1 = new GridLevelNode();
            SecurityCodeEdit = new TextEdit();
            groupControl2 = new EMGroupControl();
            gcResult = new GridControl();
            gridViewResult = new GridView();
            gcManualSelect = new EMGroupControl();
            gcManualGrid = new WellaNia.XtraGrid.EMGridControl();
            gridView1 = new GridView();
            gcManualBlock = new EMGroupControl();
            btnRemoveAll = new WellaNia.XtraEditors.EMSimpleButton();
            btnRemoveOne = new WellaNia.XtraEditors.EMSimpleButton();
            btnAddOne = new WellaNia.XtraEditors.EMSimpleButton();
            btnAddAll = new WellaNia.XtraEditors.EMSimpleButton();
            systemTreeList = new BlockTreeList();
            ((ISupportInitialize)SecurityCodeEdit.Properties).BeginInit();
            ((ISupportInitialize)groupControl2).BeginInit();
            groupControl2.SuspendLayout();
            ((ISupportInitialize)gcResult).BeginInit();
            ((ISupportInitialize)gridViewResult).BeginInit();
            ((ISupportInitialize)gcManualSelect).BeginInit();
            gcManualSelect.SuspendLayout();
            ((ISupportInitialize)gcManualGrid).BeginInit();
            ((ISupportInitialize)gridView1).BeginInit();
            ((ISupportInitialize)gcManualBlock).BeginInit();
            SuspendLayout();
            // 
            // systemTreeList
            // 
            systemTreeList.Dock = DockStyle.Fill;
            systemTreeList.EmShowUserBlockRoot = true;
            gcManualBlock.Controls.Add(systemTreeList);
            // 
            // SecurityCodeEdit
            // 
            SecurityCodeEdit.Location = new Point(525, 400);
            SecurityCodeEdit.Properties.Appearance.BackColor = Color.FromArgb(255, 255, 192);
            SecurityCodeEdit.Name = "SecurityCodeEdit";
            SecurityCodeEdit.Properties.NullText = "在此输入证券简称或编码";
            SecurityCodeEdit.Properties.Appearance.ForeColor = Color.Silver;
            SecurityCodeEdit.Properties.Appearance.Options.UseBackColor = true;
            SecurityCodeEdit.Properties.Appearance.Options.UseForeColor = true;
            SecurityCodeEdit.Properties.CharacterCasing = CharacterCasing.Upper;
            SecurityCodeEdit.Size = new Size(230, 21);
            SecurityCodeEdit.TabIndex = 28;
            // 
            // groupControl2
            // 
            groupControl2.Controls.Add(gcResult);
            groupControl2.EMName = null;
            groupControl2.Location = new Point(525, 0);
            groupControl2.Name = "groupControl2";
            groupControl2.Size = new Size(230, 380);
            groupControl2.TabIndex = 27;
            groupControl2.Text = "已选产品列表";
            // 
            // gcResult
            // 
            gcResult.Dock = DockStyle.Fill;
            gridLevelNode1.RelationName = "Level1";
            gcResult.LevelTree.Nodes.AddRange(new GridLevelNode[] {gridLevelNode1});
            gcResult.Location = new Point(2, 23);
            gcResult.MainView = gridViewResult;
            gcResult.Name = "gcResult";
            gcResult.Margin = new Padding(0);
            gcResult.Size = new Size(158, 242);
            gcResult.TabIndex = 0;
            gcResult.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {gridViewResult});
            // 
            // gridViewResult
            // 
            gridViewResult.FocusRectStyle = DrawFocusRectStyle.RowFocus;
            gridViewResult.GridControl = gcResult;
            gridViewResult.Name = "gridViewResult";
            gridViewResult.OptionsNavigation.AutoFocusNewRow = true;
            gridViewResult.OptionsNavigation.AutoMoveRowFocus = true;
            gridViewResult.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
            gridViewResult.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
            gridViewResult.OptionsBehavior.Editable = false;
            gridViewResult.OptionsCustomization.AllowColumnMoving = false;
            gridViewResult.OptionsCustomization.AllowFilter = false;
            gridViewResult.OptionsCustomization.AllowSort = false;
            gridViewResult.OptionsFilter.AllowFilterEditor = false;
            gridViewResult.OptionsFind.AllowFindPanel = false;
            gridViewResult.OptionsMenu.EnableColumnMenu = false;
            gridViewResult.OptionsMenu.EnableFooterMenu = false;
            gridViewResult.OptionsMenu.EnableGroupPanelMenu = false;
            gridViewResult.OptionsMenu.ShowAutoFilterRowItem = false;
            gridViewResult.OptionsMenu.ShowDateTimeGroupIntervalItems = false;
            gridViewResult.OptionsMenu.ShowGroupSortSummaryItems = false;
            gridViewResult.OptionsSelection.MultiSelect = true;
            gridViewResult.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            gridViewResult.OptionsView.ShowGroupPanel = false;
            // 
            // gcManualSelect
            // 
            gcManualSelect.Controls.Add(gcManualGrid);
            gcManualSelect.EMName = null;
            gcManualSelect.Location = new Point(231, 0);
            gcManualSelect.Name = "gcManualSelect";
            gcManualSelect.Size = new Size(230, 430);
            gcManualSelect.TabIndex = 11;
            gcManualSelect.Text = "待选产品列表";
            gcManualSelect.Margin = new Padding(0);
            // 
            // gcManualGrid
            // 
            gcManualGrid.Dock = DockStyle.Fill;
            gcManualGrid.EMName = null;
            gcManualGrid.Location = new Point(2, 23);
            gcManualGrid.MainView = gridView1;
            gcManualGrid.Name = "gcManualGrid";
            gcManualGrid.Size = new Size(160, 266);
            gcManualGrid.TabIndex = 2;
            gcManualGrid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {gridView1});
            gcManualGrid.Margin = new Padding(0);
            // 
            // gridView1
            // 
            gridView1.FocusRectStyle = DrawFocusRectStyle.RowFocus;
            gridView1.GridControl = gcManualGrid;
            gridView1.Name = "gridView1";
            gridView1.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
            gridView1.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
            gridView1.OptionsBehavior.Editable = false;
            gridView1.OptionsCustomization.AllowColumnMoving = false;
            gridView1.OptionsCustomization.AllowFilter = false;
            gridView1.OptionsCustomization.AllowSort = false;
            gridView1.OptionsFilter.AllowFilterEditor = false;
            gridView1.OptionsFind.AllowFindPanel = false;
            gridView1.OptionsMenu.EnableColumnMenu = false;
            gridView1.OptionsMenu.EnableFooterMenu = false;
            gridView1.OptionsMenu.EnableGroupPanelMenu = false;
            gridView1.OptionsMenu.ShowAutoFilterRowItem = false;
            gridView1.OptionsMenu.ShowDateTimeGroupIntervalItems = false;
            gridView1.OptionsMenu.ShowGroupSortSummaryItems = false;
            gridView1.OptionsSelection.MultiSelect = true;
            gridView1.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            gridView1.OptionsView.ShowGroupPanel = false;
            // 
            // gcManualBlock
            // 
            gcManualBlock.EMName = null;
            gcManualBlock.Location = new Point(0, 0);
            gcManualBlock.Name = "gcManualBlock";
            gcManualBlock.Size = new Size(230, 430);
            gcManualBlock.TabIndex = 9;
            gcManualBlock.Text = "待选产品分类";
            gcManualBlock.Margin = new Padding(0, 0, 1, 0);
            // 
            // btnRemoveAll
            // 
            btnRemoveAll.EMName = null;
            btnRemoveAll.Location = new Point(480, 204);
            btnRemoveAll.Name = "btnRemoveAll";
            btnRemoveAll.Size = new Size(25, 25);
            btnRemoveAll.TabIndex = 3;
            btnRemoveAll.Text = "<<";
            // 
            // btnRemoveOne
            // 
            btnRemoveOne.EMName = null;
            btnRemoveOne.Location = new Point(480, 162);
            btnRemoveOne.Name = "btnRemoveOne";
            btnRemoveOne.Size = new Size(25, 25);
            btnRemoveOne.TabIndex = 2;
            btnRemoveOne.Text = "<";
            // 
            // btnAddOne
            // 
            btnAddOne.EMName = null;
            btnAddOne.Location = new Point(480, 120);
            btnAddOne.Name = "btnAddOne";
            btnAddOne.Size = new Size(25, 25);
            btnAddOne.TabIndex = 1;
            btnAddOne.Text = ">";
            // 
            // btnAddAll
            // 
            btnAddAll.EMName = null;
            btnAddAll.Location = new Point(480, 81);
            btnAddAll.Name = "btnAddAll";
            btnAddAll.Size = new Size(25, 25);
            btnAddAll.TabIndex = 0;
            btnAddAll.Text = ">>";
            // 
            // ImportByManualControlNews
            // 
            AutoScaleDimensions = new SizeF(6F, 12F);
            AutoScaleMode = AutoScaleMode.None;
            BackColor = Color.Transparent;
            Controls.Add(gcManualBlock);
            Controls.Add(gcManualSelect);
            Controls.Add(btnRemoveAll);
            Controls.Add(btnRemoveOne);
            Controls.Add(btnAddOne);
            Controls.Add(btnAddAll);
            Controls.Add(groupControl2);
            Controls.Add(SecurityCodeEdit);
            Name = "ImportByManualControl";
            Size = new Size(570, 403);
            Load += ImportByManualControl_Load;
            ((ISupportInitialize)SecurityCodeEdit.Properties).EndInit();
            ((ISupportInitialize)groupControl2).EndInit();
            groupControl2.ResumeLayout(false);
            ((ISupportInitialize)gcResult).EndInit();
            ((ISupportInitialize)gridViewResult).EndInit();
            ((ISupportInitialize)gcManualSelect).EndInit();
            gcManualSelect.ResumeLayout(false);
            ((ISupportInitialize)gcManualGrid).EndInit();
            ((ISupportInitialize)gridView1).EndInit();
            ((ISupportInitialize)gcManualBlock).EndInit();
            ResumeLayout(false);
        }

        #region 属性

        /// <summary>
        /// Plain accessor for _list; the setter replaces the list object itself.
        /// </summary>
        public System.Collections.Generic.List<BindingType> List
        {
            get { return _list; }
            set { _list = value; }
        }

        /// <summary>
        /// Assigning this before Load makes Load pass it to InitData. Assigning it later only
        /// changes the field and leaves gcResult as it was.
        /// </summary>
        public DataView CurrentSectorView
        {
            get { return _currentSectorView; }
            set { _currentSectorView = value; }
        }


        /// <summary>
        /// Stored only; nothing in this control reads it.
        /// </summary>
        public bool VisibleOKAndClose
        {
            get { return _visibleOKAndClose; }
            set { _visibleOKAndClose = value; }
        }

        /// <summary>
        /// 板块类型编码
        /// </summary>
        public System.Collections.Generic.List<BlockTreeListCategory> LstBlockTreeListCategoryCodes
        {
            // Read by Load to bind the tree and by SecurityCodeEdit_EditValueChanged; replacing it
            // after Load does not rebind the tree.
            get { return _lstBlockTreeListCategoryCodes; }
            set
            {
                _lstBlockTreeListCategoryCodes = value;

            }
        }



        private BlockTreeListCategory _blockTreeListCategoryCode;

        /// <summary>
        /// Shares its backing field with OEBlockCategoryCode, so setting either one changes both.
        /// </summary>
        public BlockTreeListCategory OEBlockTreeListCategoryCode
        {
            get { return _blockTreeListCategoryCode; }
            set { _blockTreeListCategoryCode = value; }
        }

        /// <summary>
        /// 板块类型编码集合  
        /// </summary>
        public System.Collections.Generic.List<EBlockCategory> LstEBlockCategoryCode
        {
            get
            {
                // Builds a new converted list on each read, so editing the returned list does not
                // change the control.
                System.Collections.Generic.List<EBlockCategory> eBlockCategories =
                    new System.Collections.Generic.List<EBlockCategory>();
                foreach (BlockTreeListCategory e in _lstBlockTreeListCategoryCodes)
                {
                    eBlockCategories.Add(Utility.ConvertEBlockCategory(e));
                }

                return eBlockCategories;
            }
            set
            {
                // Appends each converted value to the existing list instead of replacing it, so
                // assigning two sets in turn leaves both in the list.
                foreach (EBlockCategory e in value)
                {
                    _lstBlockTreeListCategoryCodes.Add(Utility.ConvertBlockTreeListCategory(e));
                }
            }
        }

        /// <summary>
        /// 板块类型编码 
        /// </summary>
        public EBlockCategory OEBlockCategoryCode
        {
            // Both directions go through Utility conversions over the same field as
            // OEBlockTreeListCategoryCode.
            get { return Utility.ConvertEBlockCategory(_blockTreeListCategoryCode); }
            set { _blockTreeListCategoryCode = Utility.ConvertBlockTreeListCategory(value); }
        }

        private DataView _currentSectorViewReadToChoose;
        /// <summary>
        /// Only stored here and set to null in Dispose.
        /// </summary>
        public DataView CurrentSectorViewReadToChoose
        {
            get { return _currentSectorViewReadToChoose; }
            set { _currentSectorViewReadToChoose = value; }
        }

        /// <summary>
        /// Raised with no arguments after each add or remove action, even when the add was skipped
        /// because the code was a duplicate or the list was full.
        /// </summary>
        public event TreeListCustomEvent.BlockElementChangedHandle BlockElementChangedEvent;


        #endregion

        #region 初始化
        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="dv"></param>
        public void InitData(DataView dv)
        {
            // The caller's view itself becomes the state, so later adds write into dv's own table,
            // while the grid only receives a ToTable snapshot.
            _currentSectorView = dv;

            gcResult.BeginUpdate();
            gcResult.DataSource = dv.ToTable();
            gcResult.EndUpdate();

            // Captions and hiding are applied only when the table has more than the two visible
            // columns. For example, a four-column table shows code and short name, and hides
            // PUBLISHCODE and CATEGORYCODE.
            if (dv.ToTable().Columns.Count > 3)
            {
                gridViewResult.Columns[0].Caption = "证券代码";
                gridViewResult.Columns[1].Caption = "证券简称";
                gridViewResult.Columns[2].Visible = false;
                gridViewResult.Columns[3].Visible = false;
            }

            // Refreshes both captions, so the result caption reflects dv.Count.
            ReflashGroupTitle();
        }


        public void ClearSelectedItems()
        {
            // Resets to an empty table with the standard four-column layout.
            DataTable table = FormatDataTable();
            gcResult.BeginUpdate();
            gcResult.DataSource = table;
            gcResult.EndUpdate();
            // Here the state and the grid share the same table, unlike InitData, which binds a
            // copy.
            _currentSectorView = table.DefaultView;
            if (table.Columns.Count > 3)
            {
                gridViewResult.Columns[0].Caption = "证券代码";
                gridViewResult.Columns[1].Caption = "证券简称";
                gridViewResult.Columns[2].Visible = false;
                gridViewResult.Columns[3].Visible = false;
            }

            ReflashGroupTitle();
        }

        /// <summary>
        /// Runs once, when the control first loads. It binds the tree, wires the handlers, applies
        /// the initial grid colours, and then shows any list set beforehand.
        /// </summary>
        private void ImportByManualControl_Load(object sender, EventArgs e)
        {
            // The flags must reach the tree before BindSysTreeList so the binding can use them.
            systemTreeList.EmOnlyShowUserBlock = EmOnlyShowUserBlock;
            systemTreeList.EmOnlyShowSysBlock = EmOnlyShowSysBlock;
            // Begin/EndUnboundLoad bracket the node creation so the tree list loads all its nodes
            // in one batch.
            systemTreeList.treeList.BeginUnboundLoad();
            // A non-empty category list wins. Otherwise the single category is bound, which is the
            // enum's default value if nothing was assigned.
            if (_lstBlockTreeListCategoryCodes.Count > 0)
            {
                systemTreeList.BindSysTreeList(_lstBlockTreeListCategoryCodes.ToArray());
            }
            else
            {
                systemTreeList.BindSysTreeList(_blockTreeListCategoryCode);
            }
            systemTreeList.treeList.EndUnboundLoad();

            // Handlers are attached only after binding, so tree events raised during
            // BindSysTreeList are not handled here.
            BindEvents();
            InitGridViewLayOutViewAllSelect();
            // Covers a CurrentSectorView assigned before the control loaded.
            if (_currentSectorView != null)
            {
                InitData(_currentSectorView);
            }
        }

        #endregion

        #region 绑定关联事件
        /// <summary>
        /// 绑定关联事件
        /// </summary>
        private void BindEvents()
        {
            // Each call adds another subscription to every event, so this must run only once; Load
            // is its only caller.
            systemTreeList.OnTreeListOnceClick += systemTreeList_OnTreeListOnceClick;
            systemTreeList.OnGetBlockElements += systemTreeList_OnGetBlockElements;

            SecurityCodeEdit.EditValueChanged += SecurityCodeEdit_EditValueChanged;
            SecurityCodeEdit.KeyDown += SecurityCodeEdit_KeyDown;
            SecurityCodeEdit.Leave += SecurityCodeEdit_Leave;
            SecurityCodeEdit.Enter += SecurityCodeEdit_Enter;

            btnRemoveAll.Click += btnRemoveAll_Click;
            btnRemoveOne.Click += btnRemoveOne_Click;
            btnAddOne.Click += btnAddOne_Click;
            btnAddAll.Click += btnAddAll_Click;

            gridView1.LostFocus += gridView1_LostFocus;
            gridView1.GotFocus += gridView1_GotFocus;
            gridViewResult.LostFocus += gridViewResult_LostFocus;
            gridViewResult.GotFocus += gridViewResult_GotFocus;
            gridViewResult.DoubleClick += gridViewResult_DoubleClick;
            gridView1.DoubleClick += gridView1_DoubleClick;

        }

        /// <summary>
        /// Receives the securities of a tree block, possibly off the UI thread, and always produces
        /// a four-column candidate table for RefreshForm. The table is empty if the payload is not
        /// a DataTable or if blockCode is no longer the tree's selected sector, so a stale reply
        /// clears the grid instead of showing the wrong block.
        /// </summary>
        private void systemTreeList_OnGetBlockElements(string blockCode, object dtElemets)
        {
            // Remembers the codes already copied, so the first row for each SECURITYCODE wins.
            Dictionary<string, bool> dictionary = new Dictionary<string, bool>();
            DataTable dt = new DataTable();
            DataColumn column = new DataColumn();
            column.ColumnName = "SECURITYCODE";
            column.DataType = Const.TYPE_String;
            column.Caption = "证券代码";
            dt.Columns.Add(column);

            column = new DataColumn();
            column.ColumnName = "SECURITYSHORTNAME";
            column.DataType = Const.TYPE_String;
            column.Caption = "证券简称";
            dt.Columns.Add(column);

            column = new DataColumn();
            column.ColumnName = "PUBLISHCODE";
            column.DataType = Const.TYPE_String;
            column.Caption = "PUBLISHCODE";
            dt.Columns.Add(column);

            column = new DataColumn();
            column.ColumnName = "CATEGORYCODE";
            column.DataType = Const.TYPE_String;
            column.Caption = "CATEGORYCODE";
            dt.Columns.Add(column);

            // The payload arrives as object; a non-DataTable value leaves dt with columns but no
            // rows.
            DataTable dateTable = dtElemets as DataTable;

            if (dateTable != null)
            {
                // Guards against a reply for a node that was selected earlier and has since been
                // replaced by another selection.
                if (systemTreeList.SelectSectorID == blockCode)
                {
                    DataRow dr;
                    foreach (DataRow drTemp in dateTable.Rows)
                    {
                        // For example, source codes A, B, A produce two rows, with the first A
                        // kept.
                        if (!dictionary.ContainsKey(drTemp["SECURITYCODE"].ToString()))
                        {
                            dr = dt.NewRow();
                            dr["SECURITYCODE"] = drTemp["SECURITYCODE"].ToString();
                            dr["SECURITYSHORTNAME"] = drTemp["SECURITYSHORTNAME"].ToString();
                            dr["PUBLISHCODE"] = drTemp["PUBLISHCODE"].ToString();
                            dr["CATEGORYCODE"] = drTemp["CATEGORYCODE"].ToString();
                            dt.Rows.Add(dr);
                            dictionary[drTemp["SECURITYCODE"].ToString()] = true;
                        }
                    }
                }
            }

            // 异步调用 窗体刷新 不与该线程死锁
            BeginInvoke(new RefreshFormDelegate(RefreshForm), dt);
        }

        /// <summary>
        /// Must run on the UI thread, which is why OnGetBlockElements reaches it through
        /// BeginInvoke.
        /// </summary>
        public void RefreshForm(DataTable dt)
        {
            gcManualGrid.BeginUpdate();
            gcManualGrid.DataSource = dt;//获取DataTable清单

            // Indexes 2 and 3 assume the four-column layout built in
            // systemTreeList_OnGetBlockElements, where they are PUBLISHCODE and CATEGORYCODE.
            gridView1.Columns[2].Visible = false;
            gridView1.Columns[3].Visible = false;
            gcManualGrid.EndUpdate();
            // Updates the candidate count in the middle caption.
            ReflashGroupTitle();
        }


        /// <summary>
        /// Gives both grids their unfocused look at start-up; the GotFocus and LostFocus handlers
        /// then switch the focused-cell colours.
        /// </summary>
        public void InitGridViewLayOutViewAllSelect()
        {

            gridViewResult.FocusRectStyle = DrawFocusRectStyle.RowFocus;
            gridViewResult.Appearance.FocusedCell.BackColor = Const.LostFocusBackColor;
            gridViewResult.Appearance.FocusedCell.ForeColor = Const.LostFocusForeColor;
            gridViewResult.Appearance.FocusedCell.Options.UseBackColor = true;
            gridViewResult.Appearance.FocusedCell.Options.UseForeColor = true;
            gridViewResult.Appearance.FocusedRow.BackColor = EMColor.TableSelectedRowBackColor;
            gridViewResult.Appearance.FocusedRow.ForeColor = EMColor.TableSelectedRowForeColor;
            gridViewResult.Appearance.FocusedRow.Options.UseBackColor = true;
            gridViewResult.Appearance.FocusedRow.Options.UseForeColor = true;
            gridViewResult.Appearance.GroupPanel.BackColor = EMColor.TableSelectedRowBackColor;
            gridViewResult.Appearance.GroupPanel.Options.UseBackColor = true;
            gridViewResult.FocusRectStyle = DrawFocusRectStyle.RowFocus;
            gridViewResult.Appearance.HideSelectionRow.BackColor = Const.LostFocusBackColor;
            gridViewResult.Appearance.HideSelectionRow.Options.UseForeColor = true;
            gridViewResult.Appearance.HideSelectionRow.ForeColor = Const.LostFocusForeColor;

            


            gridView1.FocusRectStyle = DrawFocusRectStyle.RowFocus;
            gridView1.Appearance.FocusedCell.BackColor = Const.LostFocusBackColor;
            gridView1.Appearance.FocusedCell.ForeColor = Const.LostFocusForeColor;
            gridView1.Appearance.FocusedCell.Options.UseBackColor = true;
            gridView1.Appearance.FocusedCell.Options.UseForeColor = true;
            gridView1.Appearance.FocusedRow.BackColor = EMColor.TableSelectedRowBackColor;
            gridView1.Appearance.FocusedRow.ForeColor = EMColor.TableSelectedRowForeColor;
            gridView1.Appearance.FocusedRow.Options.UseBackColor = true;
            gridView1.Appearance.FocusedRow.Options.UseForeColor = true;
            gridView1.Appearance.GroupPanel.BackColor = EMColor.TableSelectedRowBackColor;
            gridView1.Appearance.GroupPanel.Options.UseBackColor = true;
            gridView1.FocusRectStyle = DrawFocusRectStyle.RowFocus;
            gridView1.Appearance.HideSelectionRow.BackColor = Const.LostFocusBackColor;
            gridView1.Appearance.HideSelectionRow.Options.UseForeColor = true;
            gridView1.Appearance.HideSelectionRow.ForeColor = Const.LostFocusForeColor;

        }

        /// <summary>
        /// Mirrors BindEvents for the handlers listed here. The empty catch lets Dispose continue
        /// if detaching throws.
        /// </summary>
        private void ReleaseEvents()
        {
            try
            {
                systemTreeList.OnTreeListOnceClick -= systemTreeList_OnTreeListOnceClick;
                SecurityCodeEdit.EditValueChanged -= SecurityCodeEdit_EditValueChanged;
                SecurityCodeEdit.KeyDown -= SecurityCodeEdit_KeyDown;
                SecurityCodeEdit.Leave -= SecurityCodeEdit_Leave;
                SecurityCodeEdit.Enter -= SecurityCodeEdit_Enter;
                btnRemoveAll.Click -= btnRemoveAll_Click;
                btnRemoveOne.Click -= btnRemoveOne_Click;
                btnAddOne.Click -= btnAddOne_Click;
                btnAddAll.Click -= btnAddAll_Click;

                gridView1.LostFocus -= gridView1_LostFocus;
                gridView1.GotFocus -= gridView1_GotFocus;
                gridViewResult.LostFocus -= gridViewResult_LostFocus;
                gridViewResult.GotFocus -= gridViewResult_GotFocus;
                gridViewResult.DoubleClick -= gridViewResult_DoubleClick;
                gridView1.DoubleClick -= gridView1_DoubleClick;
            }
            catch (Exception)
            {
            }
        }

        #endregion

        #region 树状图  板块问题

        private void systemTreeList_OnTreeListOnceClick(object sender, MouseEventArgs eventArgs, BindingType rows)
        { 
        }

        /// <summary>
        /// Keeps an ID-to-name map of clicked nodes; for an ID already present, the first name
        /// recorded is kept.
        /// </summary>
        private void systemTreeList2_OnTreeListOnceClick(object sender, MouseEventArgs eventArgs, BindingType rows)
        {

            BindingType bindType = rows as BindingType;

            // The as-cast on a value already typed BindingType only filters out null.
            if (bindType != null)
            {
                if (!NodeCodeNameMapping.ContainsKey(bindType.ID))
                {
                    NodeCodeNameMapping.Add(bindType.ID, bindType.Name);
                }
            }
        }

        #endregion

        #region 私有方法

        /// <summary>
        /// Candidate count comes from the middle view's row count. The result caption is rewritten
        /// only while a result view exists, so it keeps its previous text while the state is null.
        /// </summary>
        private void ReflashGroupTitle()
        {
            if (gridView1.RowCount > 0)

            {
                gcManualSelect.Text = string.Format("待选产品列表 (总数:{0})", gridView1.RowCount);
            }
            else
            {
                gcManualSelect.Text = string.Format("待选产品列表 (总数:{0})", 0);
            }
            if (CurrentSectorView != null)
            {
                groupControl2.Text = string.Format("已选产品列表 (总数:{0})", CurrentSectorView.Count);
            }

        }

        /// <summary>
        /// 手动选择
        /// </summary>
        /// <returns></returns>
        private DataTable FormatDataTable()
        {
            // Builds the empty result layout used by ClearSelectedItems: four string columns in
            // the fixed order that other methods rely on when hiding indexes 2 and 3.
            DataTable dt = new DataTable();
            DataColumn dc = new DataColumn("SECURITYCODE");
            dc.Caption = "证券代码";
            dc.DataType = Const.TYPE_String;
            dt.Columns.Add(dc); //构建结果列表的表格
            dc = new DataColumn("SECURITYSHORTNAME");
            dc.DataType = Const.TYPE_String;
            dc.Caption = "证券简称";
            dt.Columns.Add(dc);
            dc = new DataColumn("PUBLISHCODE");
            dc.DataType = Const.TYPE_String;
            //不显示的字段，都不需要设置Caption属性
            dt.Columns.Add(dc);
            dc = new DataColumn("CATEGORYCODE");
            dc.DataType = Const.TYPE_String;
            dt.Columns.Add(dc);
            return dt;
        }



        #endregion
        #endregion


        #region   Button Click 事件
        /// <summary>
        /// 添加一条记录
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnAddOne_Click(object sender, EventArgs e)
        {
            // Adds every selected candidate row. De-duplication and the 100-row cap are left to
            // AddSecurityToResultGridView.
            int[] selectedRowsHandle = gridView1.GetSelectedRows();
            DataTable dt = new DataTable();

            if (CurrentSectorView == null)
            {
                DataColumn dcCODE = new DataColumn("SECURITYCODE");
                dcCODE.Caption = "证券代码";
                DataColumn dcNAME = new DataColumn("SECURITYSHORTNAME");
                dcNAME.Caption = "证券简称";
                DataColumn dcPublishCode = new DataColumn("PUBLISHCODE");
                dcPublishCode.Caption = "PUBLISHCODE";
                DataColumn dcCategoryCode = new DataColumn("CATEGORYCODE");
                dt.Columns.AddRange(new[] {dcCODE, dcNAME, dcPublishCode, dcCategoryCode});
            }
            else
            {
                dt = CurrentSectorView.ToTable();
            }

            string id = "";
            string name = "";
            string publishid = "";
            string categoryid = "";
            // Each selected handle's four cells are read from the candidate view; a null cell here
            // would throw on ToString.
            foreach (int handle in selectedRowsHandle)
            {
                id = gridView1.GetRowCellValue(handle, "SECURITYCODE").ToString();
                name = gridView1.GetRowCellValue(handle, "SECURITYSHORTNAME").ToString();
                publishid = gridView1.GetRowCellValue(handle, "PUBLISHCODE").ToString();
                categoryid = gridView1.GetRowCellValue(handle, "CATEGORYCODE").ToString();
                AddSecurityToResultGridView(id, name, publishid, categoryid);
            }

            ReflashGroupTitle();
            // Raised once after the whole batch, not once per row.
            if (BlockElementChangedEvent != null)
            {
                BlockElementChangedEvent();
            }
        }

        private void btnRemoveOne_Click(object sender, EventArgs e)
        {
            // Does nothing but refresh the captions when no result list exists yet.
            if (CurrentSectorView != null)
            {
                // Works on a copy, which then becomes the new state, so the table passed to
                // InitData keeps its rows.
                DataTable dt = CurrentSectorView.ToTable();
                int[] selectedRowsHandle = gridViewResult.GetSelectedRows();
                // Handles are sorted and removed from highest to lowest, so each removal leaves
                // the smaller indexes untouched. For example, selected [4, 1] becomes [1, 4], and
                // row 4 goes before row 1. Each handle is taken as the row's index in the copy,
                // which holds because the view keeps table order.
                Array.Sort(selectedRowsHandle);
                for (int i = selectedRowsHandle.Length - 1; i >= 0; i--)
                {
                    dt.Rows.RemoveAt(selectedRowsHandle[i]);
                }

                gcResult.BeginUpdate();
                gcResult.DataSource = dt;
                gridViewResult.Columns[2].Visible = false;
                gridViewResult.Columns[3].Visible = false;
                gcResult.EndUpdate();
                // The copy now backs both the grid and the state, so the next add appends to this
                // table.
                _currentSectorView = dt.DefaultView;
                if (BlockElementChangedEvent != null)
                {
                    BlockElementChangedEvent();
                }
            }
            ReflashGroupTitle();
        }

        private void btnAddAll_Click(object sender, EventArgs e)
        {
            // Copies candidates in order until the result reaches 100 rows, skipping codes already
            // in the result grid. For example, with 95 selected and 10 new candidates, 5 are added
            // and the loop stops.
            Dictionary<string, string> dictionary = new Dictionary<string, string>();
            DataTable dt = new DataTable();

            if (CurrentSectorView == null)
            {
                DataColumn dcCODE = new DataColumn("SECURITYCODE");
                DataColumn dcNAME = new DataColumn("SECURITYSHORTNAME");
                DataColumn dcPublishCode = new DataColumn("PUBLISHCODE");
                DataColumn dcCategoryCode = new DataColumn("CATEGORYCODE");
                dt.Columns.AddRange(new[] {dcCODE, dcNAME, dcPublishCode, dcCategoryCode});
            }
            else
            {
                dt = CurrentSectorView.ToTable();
            }

            // The skip set is built from what the result grid shows, which matches the state
            // whenever both come from the same rows.
            if (gridViewResult.DataSource != null)
            {
                for (int i = 0; i < gridViewResult.RowCount; i++)
                {
                    string code = gridViewResult.GetRowCellValue(i, "SECURITYCODE").ToString();
                    string name = gridViewResult.GetRowCellValue(i, "SECURITYSHORTNAME").ToString();

                    if (!dictionary.ContainsKey(code))
                    {
                        dictionary.Add(code, name);
                    }
                }
            }

            // Candidates are not added to the skip set as they are copied; the candidate table is
            // already unique by code because systemTreeList_OnGetBlockElements de-duplicated it.
            for (int i = 0; i < gridView1.RowCount; i++)
            {
                // The cap is checked before each candidate, so a list already at 100 or more adds
                // nothing.
                if (dt.Rows.Count >= 100)
                {
                    break;
                }

                if (!dictionary.ContainsKey(gridView1.GetRowCellValue(i, "SECURITYCODE").ToString()))
                {
                    string code = gridView1.GetRowCellValue(i, "SECURITYCODE").ToString();
                    string name = gridView1.GetRowCellValue(i, "SECURITYSHORTNAME").ToString();
                    string publishid = gridView1.GetRowCellValue(i, "PUBLISHCODE").ToString();
                    string categoryid = gridView1.GetRowCellValue(i, "CATEGORYCODE").ToString();
                    DataRow dataRow = dt.NewRow();
                    dataRow["SECURITYCODE"] = code;
                    dataRow["SECURITYSHORTNAME"] = name;
                    dataRow["PUBLISHCODE"] = publishid;
                    dataRow["CATEGORYCODE"] = categoryid;
                    dt.Rows.Add(dataRow);
                }
            }

            // Captions are reapplied because the table may have been created above without them.
            dt.Columns[0].Caption = "证券代码";
            dt.Columns[1].Caption = "证券简称";

            // Here the grid and the state share the same table, so no copy is made.
            _currentSectorView = dt.DefaultView;
            gcResult.BeginUpdate();
            gcResult.DataSource = dt;
            gridViewResult.Columns[2].Visible = false;
            gridViewResult.Columns[3].Visible = false;
            gcResult.EndUpdate();
            ReflashGroupTitle();
            if (BlockElementChangedEvent != null)
            {
                BlockElementChangedEvent();
            }
        }

        private void btnRemoveAll_Click(object sender, EventArgs e)
        {
            // Does nothing when no result list exists yet.
            if (CurrentSectorView != null)
            {
                // Clears the state's own table, which is the caller's table if it came from
                // InitData. The view keeps pointing at that now-empty table.
                CurrentSectorView.Table.Clear();
                gcResult.BeginUpdate();
                // The grid is bound to an empty copy, so the two tables are separate again.
                gcResult.DataSource = CurrentSectorView.ToTable();
                gridViewResult.Columns[2].Visible = false;
                gridViewResult.Columns[3].Visible = false;
                gcResult.EndUpdate();
                if (BlockElementChangedEvent != null)
                {
                    BlockElementChangedEvent();
                }
                ReflashGroupTitle();
            }
        }

        /// <summary>
        /// 保存证券列表
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSave_Click_1(object sender, EventArgs e)
        {
            // Sets the parent form's DialogResult to OK and closes it; a parent that is not an
            // EMBaseForm makes the cast yield null.
            if (ParentForm != null)
            {
                (ParentForm as EMBaseForm).DialogResult = DialogResult.OK;
                ParentForm.Close();
            }
        }

        /// <summary>
        /// 关闭窗口
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnClosed_Click_1(object sender, EventArgs e)
        {
            if (ParentForm != null)
            {
                (ParentForm as EMBaseForm).DialogResult = DialogResult.Cancel;
                ParentForm.Close();
            }
        }
        #endregion

        #region 直接输入证券代码 EidtBox SimpleButton

        /// <summary>
        /// 当文本框中的值改变时触发。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SecurityCodeEdit_EditValueChanged(object sender, EventArgs e)
        {
            // The placeholder text written by SecurityCodeEdit_Leave must not open a lookup.
            if (SecurityCodeEdit.Text.Trim() == "在此输入证券简称或编码")
                return;

            // The scope stays ImportSelector only if the branch below does not change it.
            SecuAsstBlockType type = SecuAsstBlockType.ImportSelector;

            // With several categories, the first one's scope is taken and later ones are OR-ed in.
            // Any category that maps to ImportSelector replaces the scope with ImportSelector and
            // stops the loop. For example, [STOCK, BOND] gives OnlyStockSelector |
            // OnlyBondSelector, while [STOCK, WORLDWIDESTOCK, FUND] ends as ImportSelector.
            if (_lstBlockTreeListCategoryCodes.Count > 0)
            {
                type = SecuAsstBlockType.BlockSelector;
                SecuAsstBlockType tempType = SecuAsstBlockType.BlockSelector;
                foreach (BlockTreeListCategory category in _lstBlockTreeListCategoryCodes)
                {
                    tempType = ConvertToSecuAsstBlockType(category);
                    // The stop test runs on the next pass, after tempType is computed, so a
                    // category that turned the scope into ImportSelector ends the merge one step
                    // later.
                    if (type == SecuAsstBlockType.ImportSelector)
                    {
                        break;
                    }
                    // BlockSelector is only the starting marker: the first category replaces it
                    // instead of being OR-ed with it.
                    if (type == SecuAsstBlockType.BlockSelector || tempType == SecuAsstBlockType.ImportSelector)
                    {
                        type = tempType;
                    }
                    else
                    {
                        type |= tempType;
                    }
                }
            }
            else
            {
                // Without a list, the single category decides the scope.
                type = ConvertToSecuAsstBlockType(_blockTreeListCategoryCode);
            }

            // Passes this control as the ISecurityCallBack, so the lookup's choice can come back
            // through SecurityCallBack.
            SecuAsstAPI.Show(SecurityCodeEdit, SecurityCodeEdit.Parent, this, type);
        }

        /// <summary>
        /// Maps a tree category to a search scope. WORLDWIDESTOCK and any category not listed fall
        /// back to ImportSelector, which the merge above treats as the widest scope.
        /// </summary>
        private SecuAsstBlockType ConvertToSecuAsstBlockType(BlockTreeListCategory type)
        {
            // The value kept for WORLDWIDESTOCK and for any category without a case.
            SecuAsstBlockType secuAsstBlockType = SecuAsstBlockType.ImportSelector;

            switch (type)
            {
                case BlockTreeListCategory.STOCK:
                    secuAsstBlockType = SecuAsstBlockType.OnlyStockSelector;
                    break;
                case BlockTreeListCategory.BOND:
                    secuAsstBlockType = SecuAsstBlockType.OnlyBondSelector;
                    break;
                case BlockTreeListCategory.FUND:
                    secuAsstBlockType = SecuAsstBlockType.OnlyFundSelector;
                    break;
                case BlockTreeListCategory.BLOCK:
                    secuAsstBlockType = SecuAsstBlockType.OnlyBlockSelector;
                    break;
                // The tree has no warrant, convertible-bond or interbank category (TorroVan's BlockTreeListCategory).
                case BlockTreeListCategory.FUTURE:
                    secuAsstBlockType = SecuAsstBlockType.OnlyCFFEXFuturesSelector;
                    break;
                case BlockTreeListCategory.INDICATOR:
                    secuAsstBlockType = SecuAsstBlockType.OnlyIndexSelector;
                    break;
                case BlockTreeListCategory.WORLDWIDESTOCK:
                    break;
            }
            return secuAsstBlockType;
        }


        private void SecurityCodeEdit_KeyDown(object sender, KeyEventArgs e)
        {
            // Forwards keys such as navigation inside the lookup popup to SecuAsstAPI.
            SecuAsstAPI.KeyDownEvent(SecurityCodeEdit, e);
        }

        private void SecurityCodeEdit_Leave(object sender, EventArgs e)
        {
            // Restores the grey placeholder only when the box was left empty or holding spaces.
            if (SecurityCodeEdit.Text.Trim() == "")
            {
                // The handler is detached while the placeholder is written, so that write does not
                // open a lookup, and is reattached right after.
                SecurityCodeEdit.EditValueChanged -= SecurityCodeEdit_EditValueChanged;
                SecurityCodeEdit.Text = "在此输入证券简称或编码";

                SecurityCodeEdit.Properties.Appearance.ForeColor = Color.Silver;
                SecurityCodeEdit.EditValueChanged += SecurityCodeEdit_EditValueChanged;
            }
        }

        private void SecurityCodeEdit_Enter(object sender, EventArgs e)
        {
            // Clears the placeholder on entry and switches to black text for real input.
            if (SecurityCodeEdit.Text.Trim() == "在此输入证券简称或编码")
            {
                SecurityCodeEdit.Text = "";
                SecurityCodeEdit.Properties.Appearance.ForeColor = Color.Black;
            }
        }

        /// <summary>
        /// 输入证券回调
        /// </summary>
        /// <param name="security"></param>
        public void SecurityCallBack(Security security)
        {
            // Detached so that writing the chosen code and then clearing the box does not reopen
            // the lookup; it is reattached at the end.
            SecurityCodeEdit.EditValueChanged -= SecurityCodeEdit_EditValueChanged;
            SecurityCodeEdit.Properties.CharacterCasing = CharacterCasing.Upper;
            // The security's EmCode goes into the box, and that text is what is passed on as the
            // code. The short name, publish code and category come from Chinese, UserDefine and
            // StrTypeCode.
            SecurityCodeEdit.Text = security.EmCode;
            // 增加输入一次放一次白板数据
            AddSecurityToResultGridView(SecurityCodeEdit.Text, security.Chinese, security.UserDefine,security.StrTypeCode);

            if (BlockElementChangedEvent != null)
            {
                BlockElementChangedEvent();
            }

            ReflashGroupTitle();

            // The box is emptied for the next entry instead of showing the placeholder.
            SecurityCodeEdit.Text = "";
            SecurityCodeEdit.EditValueChanged += SecurityCodeEdit_EditValueChanged;
        }

        /// <summary>
        /// 增加添加证券到白板数据
        /// </summary>
        /// <param name="securityId"></param>
        /// <param name="securityName"></param>
        /// <param name="securityPublishCode"></param>
        /// <param name="categoryCode"></param>
        private void AddSecurityToResultGridView(string securityId, string securityName, string securityPublishCode,string categoryCode)
        {

            // Adding is refused once the state holds 100 or more rows. For example, at 99 rows one
            // more is added, and the next call returns at once.
            if (CurrentSectorView != null) if (CurrentSectorView.Count >= 100) return;

            bool bExist = false; //不存在
            DataTable dt = new DataTable();
            // The first add, with no state yet, creates a fresh four-column table that becomes the
            // state below.
            if (CurrentSectorView == null)
            {
                DataColumn dcCODE = new DataColumn("SECURITYCODE");
                dcCODE.Caption = "证券代码";
                DataColumn dcNAME = new DataColumn("SECURITYSHORTNAME");
                dcNAME.Caption = "证券简称";
                DataColumn dcPublishCode = new DataColumn("PUBLISHCODE");
                DataColumn dcCategoryCode = new DataColumn("CATEGORYCODE");
                dt.Columns.AddRange(new[] {dcCODE, dcNAME, dcPublishCode, dcCategoryCode});
            }
            else if (CurrentSectorView != null)
            {
                // Uses the state's own table rather than a copy, so the new row also appears in
                // whatever table was passed to InitData.
                dt = CurrentSectorView.Table;
            }
            if (dt != null)
            {
                // Duplicates are found by exact, case-sensitive string comparison of the first
                // column, SECURITYCODE; a code already present adds nothing.
                foreach (DataRow drt in dt.Rows)
                {
                    if (drt[0].ToString() == securityId)
                    {
                        bExist = true;
                        break;
                    }
                }
                DataRow dr;
                if (!bExist)
                {
                    dr = dt.NewRow();
                    dr["SECURITYCODE"] = securityId;
                    dr["SECURITYSHORTNAME"] = securityName;
                    dr["PUBLISHCODE"] = securityPublishCode;
                    dr["CATEGORYCODE"] = categoryCode;
                    dt.Rows.Add(dr);
                    // Re-points the state at the table's default view; the grid on the next lines
                    // gets a copy of it.
                    _currentSectorView = dt.DefaultView;
                    gcResult.BeginUpdate();
                    //给结果stock赋值
                    gcResult.DataSource = _currentSectorView.ToTable();

                    // Indexes 2 and 3 are PUBLISHCODE and CATEGORYCODE in every table this control
                    // builds.
                    gridViewResult.Columns[2].Visible = false;
                    gridViewResult.Columns[3].Visible = false;

                    gcResult.EndUpdate();
                }
            }
        }
        #endregion

        #region gridView双击action

        /// <summary>
        /// 底表双击事件，添加选中的记录
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gridView1_DoubleClick(object sender, EventArgs e)
        {
            // Behaves the same as the single-add button: every selected candidate row goes through
            // AddSecurityToResultGridView, then the event is raised and the captions are
            // refreshed.
            int[] selectedRowsHandle = gridView1.GetSelectedRows();
            DataTable dt = new DataTable();

            if (CurrentSectorView == null)
            {
                DataColumn dcCODE = new DataColumn("SECURITYCODE");
                dcCODE.Caption = "证券代码";
                DataColumn dcNAME = new DataColumn("SECURITYSHORTNAME");
                dcNAME.Caption = "证券简称";
                DataColumn dcPublishCode = new DataColumn("PUBLISHCODE");
                DataColumn dcCategoryCode = new DataColumn("CATEGORYCODE");
                dt.Columns.AddRange(new[] {dcCODE, dcNAME, dcPublishCode, dcCategoryCode});
            }
            else
            {
                dt = CurrentSectorView.ToTable();
            }

            string id = "";
            string name = "";
            string publishid = "";
            string categoryid = "";
            foreach (int handle in selectedRowsHandle)
            {
                id = gridView1.GetRowCellValue(handle, "SECURITYCODE").ToString();
                name = gridView1.GetRowCellValue(handle, "SECURITYSHORTNAME").ToString();
                publishid = gridView1.GetRowCellValue(handle, "PUBLISHCODE").ToString();
                categoryid = gridView1.GetRowCellValue(handle, "CATEGORYCODE").ToString();

                AddSecurityToResultGridView(id, name, publishid,categoryid);
            }
            if (BlockElementChangedEvent != null)
            {
                BlockElementChangedEvent();
            }

            ReflashGroupTitle();
        }

        /// <summary>
        /// 结果表双击事件，移除选中的记录
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gridViewResult_DoubleClick(object sender, EventArgs e)
        {
            if (CurrentSectorView != null)
            {
                // Same removal as btnRemoveOne_Click: it edits a copy, removes rows from highest
                // handle to lowest, and makes the copy the new state.
                DataTable dt = CurrentSectorView.ToTable();
                int[] selectedRowsHandle = gridViewResult.GetSelectedRows();
                Array.Sort(selectedRowsHandle);
                for (int i = selectedRowsHandle.Length - 1; i >= 0; i--)
                {
                    dt.Rows.RemoveAt(selectedRowsHandle[i]);
                }
                gcResult.BeginUpdate();
                gcResult.DataSource = dt;
                gridViewResult.Columns[2].Visible = false;
                gridViewResult.Columns[3].Visible = false;
                gcResult.EndUpdate();
                _currentSectorView = dt.DefaultView;
                if (BlockElementChangedEvent != null)
                {
                    BlockElementChangedEvent();
                }
            }
            ReflashGroupTitle();
        }
        #endregion

        #region gridView GotFocus() LostFocus()

        /// <summary>
        /// While the grid has focus, its focused cell uses the selected-row colours, matching the
        /// focused row set in InitGridViewLayOutViewAllSelect.
        /// </summary>
        private void gridViewResult_GotFocus(object sender, EventArgs eventArgs)
        {
            gridViewResult.FocusRectStyle = DrawFocusRectStyle.RowFocus;
            gridViewResult.Appearance.FocusedCell.BackColor = EMColor.TableSelectedRowBackColor;
            gridViewResult.Appearance.FocusedCell.Options.UseBackColor = true;
            gridViewResult.Appearance.FocusedCell.ForeColor = EMColor.TableSelectedRowForeColor;
            gridViewResult.Appearance.FocusedCell.Options.UseForeColor = true;
        }

        /// <summary>
        /// Restores the unfocused colours for the focused cell and the hidden-selection rows, which
        /// are the same values InitGridViewLayOutViewAllSelect sets at load.
        /// </summary>
        private void gridViewResult_LostFocus(object sender, EventArgs eventArgs)
        {
            gridViewResult.FocusRectStyle = DrawFocusRectStyle.RowFocus;
            gridViewResult.Appearance.FocusedCell.BackColor = Const.LostFocusBackColor;
            gridViewResult.Appearance.FocusedCell.Options.UseBackColor = true;
            gridViewResult.Appearance.FocusedCell.ForeColor = Const.LostFocusForeColor;
            gridViewResult.Appearance.FocusedCell.Options.UseForeColor = true;

            gridViewResult.Appearance.HideSelectionRow.BackColor = Const.LostFocusBackColor;
            gridViewResult.Appearance.HideSelectionRow.ForeColor = Const.LostFocusForeColor;
            gridViewResult.Appearance.HideSelectionRow.Options.UseForeColor = true;
        }

        /// <summary>
        /// The candidate grid uses the same focus colour scheme as the result grid.
        /// </summary>
        private void gridView1_GotFocus(object sender, EventArgs eventArgs)
        {
            gridView1.FocusRectStyle = DrawFocusRectStyle.RowFocus;
            gridView1.Appearance.FocusedCell.BackColor = EMColor.TableSelectedRowBackColor;
            gridView1.Appearance.FocusedCell.Options.UseBackColor = true;
            gridView1.Appearance.FocusedCell.ForeColor = EMColor.TableSelectedRowForeColor;
            gridView1.Appearance.FocusedCell.Options.UseForeColor = true;
        }

        private void gridView1_LostFocus(object sender, EventArgs eventArgs)
        {
            gridView1.FocusRectStyle = DrawFocusRectStyle.RowFocus;
            gridView1.Appearance.FocusedCell.BackColor = Const.LostFocusBackColor;
            gridView1.Appearance.FocusedCell.Options.UseBackColor = true;
            gridView1.Appearance.FocusedCell.ForeColor = Const.LostFocusForeColor;
            gridView1.Appearance.FocusedCell.Options.UseForeColor = true;

            gridView1.Appearance.HideSelectionRow.BackColor = Const.LostFocusBackColor;
            gridView1.Appearance.HideSelectionRow.ForeColor = Const.LostFocusForeColor;
            gridView1.Appearance.HideSelectionRow.Options.UseForeColor = true;
        }
        #endregion
    }
}
