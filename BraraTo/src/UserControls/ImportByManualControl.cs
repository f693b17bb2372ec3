/*
 * Lets a user build a list of securities by moving rows between a candidate grid and a selected
 * grid. The candidate grid is filled from the block tree's element table, and the selected grid is
 * backed by the CurrentSectorView DataView. A host assigns OEBlockCategoryCode and SystemTreeList,
 * then calls InitBlockTreeControl, which builds the empty candidate table and hooks the tree
 * events. When the tree reports the elements of the currently selected block, they are marshalled
 * onto the control's thread and rebuilt into candidate rows, one per code. The four buttons, the
 * double clicks and the SecuAsstAPI callback copy rows with the same four string columns between
 * the two tables, rebind the grids and refresh both group titles with their row counts.
 */
#region Using directives

using LanraVel;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using PriroVel;
using PriroVel.Data;
using BraraTo.Common;
using TorroVan.BlockTreeList;
using CyriTo;

#endregion Using directives

namespace BraraTo.UserControls
{
    /// <summary>
    /// 手工挑选证券的控件。
    /// </summary>
    public class ImportByManualControl : UserControl, ISecurityCallBack
    {
        #region 声明变量,常量

        /// <summary>
        /// String type given as DataType to each column that InitBakSelectView builds; tables built
        /// by the DataColumn(name) constructor elsewhere get string as the default type.
        /// </summary>
        private readonly Type typString = Type.GetType("System.String");

        private const string CON_CROSS = "cross";
        private const string CON_ADD = "add";
        private const string CON_SUBSTRACT = "substract";

        /// <summary>
        /// These four column names form the shared schema of both tables, in this order: code,
        /// short name, publish code, category code. Index 2 and 3 are the last two, which are the
        /// columns hidden after each rebind.
        /// </summary>
        private const string CON_SECURITYCODE = "SECURITYCODE";
        /// <summary>
        /// Captions shown as grid headers for the code and short-name columns; the two hidden
        /// columns keep their own names as captions.
        /// </summary>
        private const string CON_SECURITYCODENAME = "证券代码";
        private const string CON_SECURITYSHORTCHINA = "SECURITYSHORTNAME";
        private const string CON_SECURITYSHORTNAMECHINA = "证券简称";
        private const string PROPERTY_PUBLISHCODE = "PUBLISHCODE";
        private const string PROPERTY_CATEGORYCODE = "CATEGORYCODE";
        /// <summary>
        /// Group titles: {0} takes the row count, so 12 candidates gives "待选产品列表 (总数:12)". The
        /// _EMPTY forms are used when the candidate grid has no rows or CurrentSectorView is null.
        /// </summary>
        private const string CON_SELECTTITLE_EMPTY = "待选产品列表";
        private const string CON_SELECTTITLE = "待选产品列表 (总数:{0})";
        private const string CON_ALREADYSELECTTITLE_EMPTY = "已选产品列表";
        private const string CON_ALREADYSELECTTITLE = "已选产品列表 (总数:{0})";
        /// <summary>
        /// Owns TimeRefresh, so the timer is disposed together with this container when disposing
        /// is true.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel4;
        private DevExpress.XtraEditors.GroupControl gcSelected;
        private DevExpress.XtraGrid.GridControl gcResult;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewSelected;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private DevExpress.XtraEditors.TextEdit securityCodeEdit;
        private DevExpress.XtraEditors.GroupControl gcManualSelect;
        private DevExpress.XtraGrid.GridControl gcManualGrid;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewAllSelect;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView7;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView4;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView6;
        private DevExpress.XtraEditors.GroupControl gcMarketBlock;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private DevExpress.XtraEditors.SimpleButton btnRemoveOne;
        private DevExpress.XtraEditors.SimpleButton btnAddOne;
        private DevExpress.XtraEditors.SimpleButton btnAddAll;
        private DevExpress.XtraEditors.SimpleButton btnRemoveAll;
        private System.Windows.Forms.Label emLabelControl6;
        private System.Windows.Forms.Timer TimeRefresh;
        /// <summary>
        /// Exposed through CurrentSectorViewReadToChoose and disposed with the control; no grid in
        /// this class is bound to it.
        /// </summary>
        private DataView _currentSectorViewReadToChoose = null;
        /// <summary>
        /// Block tree supplied by the host through SystemTreeList and hosted inside gcMarketBlock.
        /// Its click and element events drive the candidate list.
        /// </summary>
        private BlockTreeList _systemTreeList = null;
        /// <summary>
        /// The selected set. Most edits replace it with the DefaultView of a new table, so a host
        /// should re-read CurrentSectorView after a change rather than keep an older view.
        /// </summary>
        private DataView _currentSectorView = null;        
        /// <summary>
        /// Decides both how InitBlockTreeControl binds the tree and which block type the security
        /// assistant is opened with when the edit box changes.
        /// </summary>
        private EBlockCategory _oEBlockCategoryCode = default(EBlockCategory);
        /// <summary>
        /// 当前选择的板块内的产品
        /// </summary>
        private List<LanraVel.BindingType> _list = null;
        #endregion 声明变量,常量

        #region 构造函数

        /// <summary>
        /// The designer builds the controls here. Button and edit-box handlers are attached later
        /// in the Load handler, so those controls react only after the control has loaded.
        /// </summary>
        public ImportByManualControl()
        {
            InitializeComponent();
        }

        #endregion 构造函数

        #region 自定义函数

        /// <summary>
        /// The explicit control disposals, event release and disposal of host-supplied objects run
        /// whether disposing is true or false; only components is gated on disposing. Any exception
        /// there is logged, and base.Dispose still runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                this.tableLayoutPanel4.Dispose();
                this.gcSelected.Dispose();
                this.gcResult.Dispose();
                this.gridViewSelected.Dispose();
                this.tableLayoutPanel1.Dispose();
                this.securityCodeEdit.Dispose();
                
                this.gcManualSelect.Dispose();
                this.gcManualGrid.Dispose();
                this.gridViewAllSelect.Dispose();
                this.gridView7.Dispose();
                this.gridView4.Dispose();
                this.gridView6.Dispose();
                this.gcMarketBlock.Dispose();
                this.tableLayoutPanel2.Dispose();
                this.btnRemoveOne.Dispose();
                this.btnAddOne.Dispose();
                this.btnAddAll.Dispose();
                this.btnRemoveAll.Dispose();
                this.emLabelControl6.Dispose();
                this.TimeRefresh.Dispose();                

                // Detaches the handlers that BindEvents attached to the edit box, the buttons and
                // the selected grid.
                ReleaseEvents();

                // The view, tree and selected-set references may come from the host, yet they are
                // disposed here. A host must not reuse them after this control is disposed.
                if (_currentSectorViewReadToChoose != null)
                    _currentSectorViewReadToChoose.Dispose();
                if (_systemTreeList != null)
                    _systemTreeList.Dispose();
                // The list is only cleared, because List<T> has no Dispose; the host's list object
                // therefore ends up empty.
                if (_list != null)
                    _list.Clear();
                if (_currentSectorView != null)
                    _currentSectorView.Dispose();
            }
            catch (System.Exception e)
            {
                // Logs the message and stack trace at debug scope and continues, so one failing
                // disposal does not prevent components and the base from being disposed.
                LanraVel.LogWriter.Write("行情序列：dispose--", e.Message + Environment.NewLine + e.StackTrace, LogScope.Log_Debug);
            }
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Layout: the outer panel has four columns. They hold the tree (48%), the candidate grid
        /// (52%), an 85 px button column and a 380 px panel; that panel stacks the selected grid
        /// above the search box. The candidate grid's focus and double-click handlers are wired
        /// here, unlike the handlers in BindEvents.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DevExpress.XtraGrid.GridLevelNode gridLevelNode1 = new DevExpress.XtraGrid.GridLevelNode();
            this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
            this.securityCodeEdit = new DevExpress.XtraEditors.TextEdit();
            this.gcSelected = new DevExpress.XtraEditors.GroupControl();
            this.gcResult = new DevExpress.XtraGrid.GridControl();
            this.gridViewSelected = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.gcManualSelect = new DevExpress.XtraEditors.GroupControl();
            this.gcManualGrid = new DevExpress.XtraGrid.GridControl();
            this.gridViewAllSelect = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridView7 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridView4 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridView6 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcMarketBlock = new DevExpress.XtraEditors.GroupControl();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.emLabelControl6 = new System.Windows.Forms.Label();
            this.btnRemoveOne = new DevExpress.XtraEditors.SimpleButton();
            this.btnAddOne = new DevExpress.XtraEditors.SimpleButton();
            this.btnAddAll = new DevExpress.XtraEditors.SimpleButton();
            this.btnRemoveAll = new DevExpress.XtraEditors.SimpleButton();
            this.TimeRefresh = new System.Windows.Forms.Timer(this.components);
            this.tableLayoutPanel4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.securityCodeEdit.Properties)).
                BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcSelected)).BeginInit();
            this.gcSelected.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gcResult)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewSelected)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gcManualSelect)).BeginInit();
            this.gcManualSelect.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gcManualGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewAllSelect)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcMarketBlock)).BeginInit();
            this.tableLayoutPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel4
            // 
            this.tableLayoutPanel4.ColumnCount = 1;
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel4.Controls.Add(this.securityCodeEdit, 0, 1);
            this.tableLayoutPanel4.Controls.Add(this.gcSelected, 0, 0);
            this.tableLayoutPanel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel4.Location = new System.Drawing.Point(822, 3);
            this.tableLayoutPanel4.Name = "tableLayoutPanel4";
            this.tableLayoutPanel4.RowCount = 3;
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));

            this.tableLayoutPanel4.Size = new System.Drawing.Size(375, 270);
            this.tableLayoutPanel4.TabIndex = 25;
            // 
            // securityCodeEdit
            // 
            this.securityCodeEdit.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.securityCodeEdit.Location = new System.Drawing.Point(0, 245);
            this.securityCodeEdit.Margin = new System.Windows.Forms.Padding(0);
            this.securityCodeEdit.Name = "securityCodeEdit";
            this.securityCodeEdit.Properties.Appearance.BackColor = System.Drawing.Color.FromArgb(
                ((int)((byte)(255))), ((int)((byte)(255))), ((int)((byte)(192)))
                );
            this.securityCodeEdit.Properties.Appearance.ForeColor = System.Drawing.Color.Silver;
            this.securityCodeEdit.Properties.Appearance.Options.UseBackColor = true;
            this.securityCodeEdit.Properties.Appearance.Options.UseForeColor = true;
            this.securityCodeEdit.Properties.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.securityCodeEdit.Properties.NullText = "在此输入证券简称或编码";
            this.securityCodeEdit.Size = new System.Drawing.Size(375, 21);
            this.securityCodeEdit.TabIndex = 28;
            // 
            // gcSelected
            // 
            this.gcSelected.Controls.Add(this.gcResult);
            this.gcSelected.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gcSelected.Location = new System.Drawing.Point(0, 0);
            this.gcSelected.Margin = new System.Windows.Forms.Padding(0, 0, 1, 0);
            this.gcSelected.Name = "gcSelected";
            this.gcSelected.Size = new System.Drawing.Size(374, 245);
            this.gcSelected.TabIndex = 27;
            this.gcSelected.Text = "已选产品列表 ";
            // 
            // gcResult
            // 
            this.gcResult.Dock = System.Windows.Forms.DockStyle.Fill;
            gridLevelNode1.RelationName = "Level1";
            this.gcResult.LevelTree.Nodes.AddRange(new DevExpress.XtraGrid.GridLevelNode[] {
            gridLevelNode1});
            this.gcResult.Location = new System.Drawing.Point(2, 23);
            this.gcResult.MainView = this.gridViewSelected;
            this.gcResult.Name = "gcResult";
            this.gcResult.Size = new System.Drawing.Size(370, 220);
            this.gcResult.TabIndex = 0;
            this.gcResult.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewSelected});
            this.gcResult.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.gcResult_MouseDoubleClick);
            // 
            // gridViewSelected
            // 
            this.gridViewSelected.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.gridViewSelected.GridControl = this.gcResult;
            this.gridViewSelected.Name = "gridViewSelected";
            this.gridViewSelected.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.True;
            this.gridViewSelected.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.True;
            this.gridViewSelected.OptionsBehavior.Editable = false;
            this.gridViewSelected.OptionsCustomization.AllowColumnMoving = false;
            this.gridViewSelected.OptionsCustomization.AllowFilter = false;
            this.gridViewSelected.OptionsCustomization.AllowSort = false;
            this.gridViewSelected.OptionsFilter.AllowFilterEditor = false;
            this.gridViewSelected.OptionsFind.AllowFindPanel = false;
            this.gridViewSelected.OptionsMenu.EnableColumnMenu = false;
            this.gridViewSelected.OptionsMenu.EnableFooterMenu = false;
            this.gridViewSelected.OptionsMenu.EnableGroupPanelMenu = false;
            this.gridViewSelected.OptionsMenu.ShowAutoFilterRowItem = false;
            this.gridViewSelected.OptionsMenu.ShowDateTimeGroupIntervalItems = false;
            this.gridViewSelected.OptionsMenu.ShowGroupSortSummaryItems = false;
            this.gridViewSelected.OptionsNavigation.AutoFocusNewRow = true;
            this.gridViewSelected.OptionsSelection.MultiSelect = true;
            this.gridViewSelected.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            this.gridViewSelected.OptionsView.ShowGroupPanel = false;


            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 4;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 48F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 52F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 85F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 380F));
            this.tableLayoutPanel1.Controls.Add(this.gcManualSelect, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.gcMarketBlock, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel4, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel2, 2, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(1200, 276);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // gcManualSelect
            // 
            this.gcManualSelect.Controls.Add(this.gcManualGrid);
            this.gcManualSelect.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gcManualSelect.Location = new System.Drawing.Point(355, 0);
            this.gcManualSelect.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.gcManualSelect.Name = "gcManualSelect";
            this.gcManualSelect.Size = new System.Drawing.Size(376, 276);
            this.gcManualSelect.TabIndex = 27;
            this.gcManualSelect.Text = "待选产品列表";
            // 
            // gcManualGrid
            // 
            this.gcManualGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gcManualGrid.Location = new System.Drawing.Point(2, 23);
            this.gcManualGrid.MainView = this.gridViewAllSelect;
            this.gcManualGrid.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.gcManualGrid.Name = "gcManualGrid";
            this.gcManualGrid.Size = new System.Drawing.Size(372, 251);
            this.gcManualGrid.TabIndex = 2;
            this.gcManualGrid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewAllSelect,
            this.gridView7,
            this.gridView4,
            this.gridView6});
            this.gcManualGrid.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.gcManualGrid_MouseDoubleClick);
            // 
            // gridViewAllSelect
            // 
            this.gridViewAllSelect.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.gridViewAllSelect.GridControl = this.gcManualGrid;
            this.gridViewAllSelect.Name = "gridViewAllSelect";
            this.gridViewAllSelect.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.True;
            this.gridViewAllSelect.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.True;
            this.gridViewAllSelect.OptionsBehavior.Editable = false;
            this.gridViewAllSelect.OptionsCustomization.AllowColumnMoving = false;
            this.gridViewAllSelect.OptionsCustomization.AllowFilter = false;
            this.gridViewAllSelect.OptionsCustomization.AllowSort = false;
            this.gridViewAllSelect.OptionsFilter.AllowFilterEditor = false;
            this.gridViewAllSelect.OptionsFind.AllowFindPanel = false;
            this.gridViewAllSelect.OptionsMenu.EnableColumnMenu = false;
            this.gridViewAllSelect.OptionsMenu.EnableFooterMenu = false;
            this.gridViewAllSelect.OptionsMenu.EnableGroupPanelMenu = false;
            this.gridViewAllSelect.OptionsMenu.ShowAutoFilterRowItem = false;
            this.gridViewAllSelect.OptionsMenu.ShowDateTimeGroupIntervalItems = false;
            this.gridViewAllSelect.OptionsMenu.ShowGroupSortSummaryItems = false;
            this.gridViewAllSelect.OptionsSelection.MultiSelect = true;
            this.gridViewAllSelect.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            this.gridViewAllSelect.OptionsView.ShowGroupPanel = false;
            this.gridViewAllSelect.LostFocus += new System.EventHandler(this.gridViewAllSelect_LostFocus);
            this.gridViewAllSelect.GotFocus += new System.EventHandler(this.gridViewAllSelect_GotFocus);
            // 
            // gridView7
            // 
            this.gridView7.GridControl = this.gcManualGrid;
            this.gridView7.Name = "gridView7";
            // 
            // gridView4
            // 
            this.gridView4.GridControl = this.gcManualGrid;
            this.gridView4.Name = "gridView4";
            // 
            // gridView6
            // 
            this.gridView6.GridControl = this.gcManualGrid;
            this.gridView6.Name = "gridView6";
            // 
            // gcMarketBlock
            // 
            this.gcMarketBlock.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gcMarketBlock.Location = new System.Drawing.Point(1, 0);
            this.gcMarketBlock.Margin = new System.Windows.Forms.Padding(1, 0, 0, 0);
            this.gcMarketBlock.Name = "gcMarketBlock";
            this.gcMarketBlock.Size = new System.Drawing.Size(351, 276);
            this.gcMarketBlock.TabIndex = 26;
            this.gcMarketBlock.Text = "待选产品分类";
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 3;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 10F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 80F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 10F));
            this.tableLayoutPanel2.Controls.Add(this.emLabelControl6, 1, 7);
            this.tableLayoutPanel2.Controls.Add(this.btnRemoveOne, 1, 4);
            this.tableLayoutPanel2.Controls.Add(this.btnAddOne, 1, 2);
            this.tableLayoutPanel2.Controls.Add(this.btnAddAll, 1, 1);
            this.tableLayoutPanel2.Controls.Add(this.btnRemoveAll, 1, 5);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(734, 0);
            this.tableLayoutPanel2.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 8;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33334F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33334F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(85, 276);
            this.tableLayoutPanel2.TabIndex = 28;
            // 
            // emLabelControl6
            // 
            this.emLabelControl6.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.emLabelControl6.Location = new System.Drawing.Point(11, 252);
            this.emLabelControl6.Name = "emLabelControl6";
            this.emLabelControl6.Size = new System.Drawing.Size(62, 16);
            this.emLabelControl6.TabIndex = 47;
            this.emLabelControl6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // btnRemoveOne
            // 
            this.btnRemoveOne.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnRemoveOne.Location = new System.Drawing.Point(11, 147);
            this.btnRemoveOne.Name = "btnRemoveOne";
            this.btnRemoveOne.Size = new System.Drawing.Size(62, 22);
            this.btnRemoveOne.TabIndex = 6;
            this.btnRemoveOne.Text = "<";
            // 
            // btnAddOne
            // 
            this.btnAddOne.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnAddOne.Location = new System.Drawing.Point(11, 75);
            this.btnAddOne.Name = "btnAddOne";
            this.btnAddOne.Size = new System.Drawing.Size(62, 22);
            this.btnAddOne.TabIndex = 5;
            this.btnAddOne.Text = ">";
            // 
            // btnAddAll
            // 
            this.btnAddAll.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnAddAll.Location = new System.Drawing.Point(11, 47);
            this.btnAddAll.Name = "btnAddAll";
            this.btnAddAll.Size = new System.Drawing.Size(62, 22);
            this.btnAddAll.TabIndex = 4;
            this.btnAddAll.Text = ">>";
            // 
            // btnRemoveAll
            // 
            this.btnRemoveAll.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnRemoveAll.Location = new System.Drawing.Point(11, 175);
            this.btnRemoveAll.Name = "btnRemoveAll";
            this.btnRemoveAll.Size = new System.Drawing.Size(62, 22);
            this.btnRemoveAll.TabIndex = 7;
            this.btnRemoveAll.Text = "<<";
            // 
            // TimeRefresh
            // 
            this.TimeRefresh.Interval = 50;
            this.TimeRefresh.Tick += new System.EventHandler(this.TimeRefresh_Tick);
            // 
            // ImportByManualControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(
                ((int)(((byte)(191)))), ((int)(((byte)(191)))), ((int)(((byte)(191))))
                );
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "ImportByManualControl";
            this.Size = new System.Drawing.Size(1200, 276);
            this.Load += new System.EventHandler(this.ImportByManualControl_Load);
            this.tableLayoutPanel4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.securityCodeEdit.Properties)).
                EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcSelected)).EndInit();
            this.gcSelected.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gcResult)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewSelected)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gcManualSelect)).EndInit();
            this.gcManualSelect.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gcManualGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewAllSelect)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcMarketBlock)).EndInit();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// 设置是否启用定时器进行刷新
        /// </summary>
        /// <param name="isEnable"></param>
        public void SetTimerStart(bool isEnable)
        {
            // Enabling the timer gives a single tick about 50 ms later, because TimeRefresh_Tick
            // switches it off again.
            this.TimeRefresh.Enabled = isEnable;
        }

        /// <summary>
        /// Plain pass-through to the backing field. The view is not bound to any grid here and is
        /// only disposed with the control.
        /// </summary>
        public DataView CurrentSectorViewReadToChoose
        {
            get { return this._currentSectorViewReadToChoose; }
            set { this._currentSectorViewReadToChoose = value; }
        }

        /// <summary>
        /// 左侧市场分类树控件
        /// </summary>
        public BlockTreeList SystemTreeList
        {
            // Assigning a tree clears the selected list at once through ClearSelectSecuritys. If
            // CurrentSectorView was set before this, its rows are emptied. The tree is not placed
            // or hooked until InitBlockTreeControl is called.
            set
            {
                this._systemTreeList = value;
                ClearSelectSecuritys();
            }
        }

        /// <summary>
        /// Stored for the host and cleared in Dispose; no other method of this class reads it.
        /// </summary>
        public List<LanraVel.BindingType> List
        {
            get { return _list; }
            set { _list = value; }
        }

        /// <summary>
        /// 当前已选择的产品
        /// </summary>
        public DataView CurrentSectorView
        {
            // Plain get/set with no rebinding. After setting it, call InitData so gcResult shows
            // the new view.
            get { return _currentSectorView; }
            set { _currentSectorView = value; }
        }

        /// <summary>
        /// 当前选择的产品板块类型
        /// </summary>
        public EBlockCategory OEBlockCategoryCode
        {
            // Set this before InitBlockTreeControl, which passes it to BindSysTreeList, and before
            // typing in the edit box, where it picks the assistant block type.
            get { return this._oEBlockCategoryCode; }
            set { this._oEBlockCategoryCode = value; }
        }

        // 初始化已选证券板块成分grid
        public void InitData()
        {
            // Binds the selected grid to CurrentSectorView. The column indexers that follow rely
            // on the view having at least four columns, so the grid has auto-created columns 2 and
            // 3.
            this.gcResult.BeginUpdate();
            this.gcResult.DataSource = CurrentSectorView;
            this.gridViewSelected.Columns[2].Visible = false;
            this.gridViewSelected.Columns[3].Visible = false;
            this.gcResult.EndUpdate();
        }

        /// <summary>
        /// 显示待选grid可用样式
        /// </summary>
        public void InitGridViewLayOutViewAllSelect()
        {
            #region 初始化待选列表 ，控件样式

            // The focused cell starts with the lost-focus colours. gridViewAllSelect_GotFocus
            // switches them to the selected-row colours, and the LostFocus handler restores these.
            this.gridViewAllSelect.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.gridViewAllSelect.Appearance.FocusedCell.BackColor = DataConst.LostFocusBackColor;
            this.gridViewAllSelect.Appearance.FocusedCell.ForeColor = DataConst.LostFocusForeColor;
            this.gridViewAllSelect.Appearance.FocusedCell.Options.UseBackColor = true;
            this.gridViewAllSelect.Appearance.FocusedCell.Options.UseForeColor = true;

            // The focused row uses the selected-row colours at all times; only the focused cell
            // changes with focus.
            this.gridViewAllSelect.Appearance.FocusedRow.BackColor = EMColor.TableSelectedRowBackColor;
            this.gridViewAllSelect.Appearance.FocusedRow.ForeColor = EMColor.TableSelectedRowForeColor;
            this.gridViewAllSelect.Appearance.FocusedRow.Options.UseBackColor = true;
            this.gridViewAllSelect.Appearance.FocusedRow.Options.UseForeColor = true;

            this.gridViewAllSelect.Appearance.GroupPanel.BackColor = EMColor.TableSelectedRowBackColor;
            this.gridViewAllSelect.Appearance.GroupPanel.Options.UseBackColor = true;

            // Rows that stay selected while the grid lacks focus are drawn with the lost-focus
            // colours.
            this.gridViewAllSelect.Appearance.HideSelectionRow.BackColor = DataConst.LostFocusBackColor;
            this.gridViewAllSelect.Appearance.HideSelectionRow.Options.UseForeColor = true;
            this.gridViewAllSelect.Appearance.HideSelectionRow.ForeColor = DataConst.LostFocusForeColor;

            #endregion 初始化待选列表 ，控件样式
        }

        /// <summary>
        /// 显示已选grid可用样式
        /// </summary>
        public void InitGridViewLayOutViewSelected()
        {
            #region 初始化右边 ，控件样式

            // Same starting style as the candidate grid. It is toggled by
            // gridViewSelected_GotFocus and gridViewSelected_LostFocus, which are attached in
            // BindEvents.
            this.gridViewSelected.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.gridViewSelected.Appearance.FocusedCell.BackColor = DataConst.LostFocusBackColor;
            this.gridViewSelected.Appearance.FocusedCell.ForeColor = DataConst.LostFocusForeColor;
            this.gridViewSelected.Appearance.FocusedCell.Options.UseBackColor = true;
            this.gridViewSelected.Appearance.FocusedCell.Options.UseForeColor = true;

            this.gridViewSelected.Appearance.FocusedRow.BackColor = EMColor.TableSelectedRowBackColor;
            this.gridViewSelected.Appearance.FocusedRow.ForeColor = EMColor.TableSelectedRowForeColor;
            this.gridViewSelected.Appearance.FocusedRow.Options.UseBackColor = true;
            this.gridViewSelected.Appearance.FocusedRow.Options.UseForeColor = true;

            this.gridViewSelected.Appearance.GroupPanel.BackColor = EMColor.TableSelectedRowBackColor;
            this.gridViewSelected.Appearance.GroupPanel.Options.UseBackColor = true;

            this.gridViewSelected.Appearance.HideSelectionRow.BackColor = DataConst.LostFocusBackColor;
            this.gridViewSelected.Appearance.HideSelectionRow.Options.UseForeColor = true;
            this.gridViewSelected.Appearance.HideSelectionRow.ForeColor = DataConst.LostFocusForeColor;

            #endregion 初始化右边 ，控件样式
        }

        /// <summary>
        /// 初始化可用产品树
        /// </summary>
        public void InitBlockTreeControl()
        {
            // Does nothing until a tree has been assigned through SystemTreeList.
            if (_systemTreeList != null)
            {
                _systemTreeList.Dock = DockStyle.Fill;
                // Clearing gcMarketBlock first means repeated calls leave only the current tree in
                // the group box.
                this.gcMarketBlock.Controls.Clear();
                this.gcMarketBlock.Controls.Add(_systemTreeList);
                _systemTreeList.EmShowUserBlockRoot = true;
                _systemTreeList.EmFirstNodeCollapse = true;
                // Binds the tree for the current OEBlockCategoryCode, so that property must be set
                // beforehand.
                _systemTreeList.BindSysTreeList(OEBlockCategoryCode);
                // Each handler is removed before it is added. Repeated calls therefore keep one
                // subscription each, since removing a delegate that is not attached has no effect.
                _systemTreeList.OnTreeListOnceClick -= new TorroVan.Event.TreeListCustomEvent.TreeListOnceClickEventHandle(systemTreeList_OnTreeListOnceClick);
                _systemTreeList.OnGetBlockElements -= new TorroVan.Event.TreeListCustomEvent.GetBlockElementsHandle(_systemTreeList_OnGetBlockElements);
                _systemTreeList.OnTreeListOnceClick += new TorroVan.Event.TreeListCustomEvent.TreeListOnceClickEventHandle(systemTreeList_OnTreeListOnceClick);
                _systemTreeList.OnGetBlockElements += new TorroVan.Event.TreeListCustomEvent.GetBlockElementsHandle(_systemTreeList_OnGetBlockElements);
                // Gives gcManualGrid an empty four-column DataTable. RefreshBlockDetails and the
                // move handlers cast gcManualGrid.DataSource to DataTable and need that table in
                // place.
                InitBakSelectView();
            }
        }

        /// <summary>
        /// Ignores payloads that are not a DataTable. It also ignores elements for any block other
        /// than the tree's current SelectSectorID, so a reply for an earlier click cannot overwrite
        /// the list of the block now selected.
        /// </summary>
        void _systemTreeList_OnGetBlockElements(string blockCode, object dtElemets)
        {
            System.Data.DataTable dt = dtElemets as System.Data.DataTable;
            if (dt != null && _systemTreeList.SelectSectorID == blockCode)
            {
                // BeginInvoke queues RefreshBlockDetails on the control's thread and returns
                // without waiting for it.
                this.BeginInvoke(new RefreshBlockDetailsDelegate(this.RefreshBlockDetails), dt);
            }
        }

        /// <summary>
        /// 刷新可用产品列表
        /// </summary>
        /// <param name="dtElement"></param>
        private void RefreshBlockDetails(DataTable dtElement)
        {
            // Any exception, including a source table without the four expected columns, is caught
            // and written to the prompt log, and the grid keeps whatever state it reached.
            try
            {
                Dictionary<string, bool> ex = new Dictionary<string, bool>();
                // Reuses the candidate table bound by InitBakSelectView and empties it, so its
                // schema and captions carry over. If no table is bound, the cast yields null and
                // the failure is logged.
                DataTable dt = (DataTable)this.gcManualGrid.DataSource;
                dt.Rows.Clear();
                DataRow newEntityRow;
                string code = "";
                foreach (DataRow entityRow in dtElement.Rows)
                {
                    code = entityRow[CON_SECURITYCODE].ToString();
                    // Skips repeated codes, keeping the first occurrence. For example, element
                    // rows A, B, A produce two candidate rows, A and B.
                    if (ex.ContainsKey(code) == false)
                    {
                        newEntityRow = dt.NewRow();
                        newEntityRow[CON_SECURITYCODE] = entityRow[CON_SECURITYCODE].ToString();
                        newEntityRow[CON_SECURITYSHORTCHINA] = entityRow[CON_SECURITYSHORTCHINA].ToString();
                        newEntityRow[PROPERTY_PUBLISHCODE] = entityRow[PROPERTY_PUBLISHCODE].ToString();
                        newEntityRow[PROPERTY_CATEGORYCODE] = entityRow[PROPERTY_CATEGORYCODE].ToString();
                        dt.Rows.Add(newEntityRow);
                        ex[code] = true;
                    }
                }
                // Rebinds the same table and hides the publish and category columns again.
                this.gcManualGrid.BeginUpdate();
                this.gcManualGrid.DataSource = dt;
                this.gridViewAllSelect.Columns[2].Visible = false;
                this.gridViewAllSelect.Columns[3].Visible = false;
                // Selects the first row, when there is one, so the add button has a selection
                // straight away.
                if (dt.Rows.Count > 0)
                    this.gridViewAllSelect.SelectRow(0);
                this.gcManualGrid.EndUpdate();
                // Updates both titles, for example "待选产品列表 (总数:2)" for the A, B case.
                ReflashGroupTitle();
            }
            catch (Exception ex)
            {
                LogWriter.Write("行情序列", "刷新板块成分失败。", LogScope.Log_Prompt);
                LogWriter.Write("行情序列", ex.Message, LogScope.Log_Prompt);
                LogWriter.Write("行情序列", ex.StackTrace, LogScope.Log_Prompt);
            }
        }

        /// <summary>
        /// Signature used with BeginInvoke to pass the element table to RefreshBlockDetails.
        /// </summary>
        private delegate void RefreshBlockDetailsDelegate(DataTable dtBlockDetails);
        #endregion 自定义函数

        #region 自定义函数

        /// <summary>
        /// 加载数据
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">传递的参数</param>
        private void ImportByManualControl_Load(object sender, EventArgs e)
        {
            // Load attaches the handlers once and applies the starting unfocused styles to both
            // grids.
            BindEvents();
            //设置Gridview样式
            InitGridViewLayOutViewAllSelect();
            //设置Gridview样式
            InitGridViewLayOutViewSelected();
        }

        /// <summary>
        /// 绑定事件
        /// </summary>
        private void BindEvents()
        {
            // The edit-box handlers manage the placeholder text and the SecuAsstAPI assistant.
            this.securityCodeEdit.EditValueChanged += new EventHandler(securityCodeEdit_EditValueChanged);
            this.securityCodeEdit.KeyDown += new KeyEventHandler(securityCodeEdit_KeyDown);
            this.securityCodeEdit.Leave += new EventHandler(securityCodeEdit_Leave);
            this.securityCodeEdit.Enter += new EventHandler(securityCodeEdit_Enter);

            // The four move buttons: ">>" adds all, ">" adds the selected rows, "<" removes the
            // selected rows and "<<" removes all.
            this.btnRemoveAll.Click += new EventHandler(btnRemoveAll_Click);
            this.btnRemoveOne.Click += new EventHandler(btnRemoveOne_Click);
            this.btnAddOne.Click += new EventHandler(btnAddOne_Click);
            this.btnAddAll.Click += new EventHandler(btnAddAll_Click);

            // The focus colours of the selected grid are wired here. The candidate grid's are
            // wired in InitializeComponent.
            this.gridViewSelected.LostFocus += new EventHandler(gridViewSelected_LostFocus);
            this.gridViewSelected.GotFocus += new EventHandler(gridViewSelected_GotFocus);
        }

        /// <summary>
        /// 释放事件
        /// </summary>
        private void ReleaseEvents()
        {
            // Each removal passes a new delegate for the same method and instance. Delegates
            // compare equal on target and method, so these detach the handlers that BindEvents
            // added.
            this.securityCodeEdit.EditValueChanged -= new EventHandler(securityCodeEdit_EditValueChanged);
            this.securityCodeEdit.KeyDown -= new KeyEventHandler(securityCodeEdit_KeyDown);
            this.securityCodeEdit.Leave -= new EventHandler(securityCodeEdit_Leave);
            this.securityCodeEdit.Enter -= new EventHandler(securityCodeEdit_Enter);

            this.btnRemoveAll.Click -= new EventHandler(btnRemoveAll_Click);
            this.btnRemoveOne.Click -= new EventHandler(btnRemoveOne_Click);
            this.btnAddOne.Click -= new EventHandler(btnAddOne_Click);
            this.btnAddAll.Click -= new EventHandler(btnAddAll_Click);

            this.gridViewSelected.LostFocus -= new EventHandler(gridViewSelected_LostFocus);
            this.gridViewSelected.GotFocus -= new EventHandler(gridViewSelected_GotFocus);
        }

        /// <summary>
        /// 设置控件属性
        /// </summary>
        public void SetControlVisiable()
        {
            // Shows both list group boxes.
            this.gcManualSelect.Visible = true;
            this.gcSelected.Visible = true;
        }

        /// <summary>
        /// 初始化备选证券板块成份
        /// </summary>
        private void InitBakSelectView()
        {
            // Builds the empty candidate schema. The last two columns use their own names as
            // captions because they are hidden after binding. A failure is logged and leaves the
            // previous data source bound.
            try
            {
                DataTable dt = new DataTable();
                DataColumn dc = new DataColumn();
                dc.ColumnName = CON_SECURITYCODE;
                dc.DataType = this.typString;
                dc.Caption = CON_SECURITYCODENAME;
                dt.Columns.Add(dc);
                dc = new DataColumn();
                dc.ColumnName = CON_SECURITYSHORTCHINA;
                dc.DataType = this.typString;
                dc.Caption = CON_SECURITYSHORTNAMECHINA;
                dt.Columns.Add(dc);
                dc = new DataColumn();
                dc.ColumnName = PROPERTY_PUBLISHCODE;
                dc.DataType = this.typString;
                dc.Caption = PROPERTY_PUBLISHCODE;
                dt.Columns.Add(dc);
                dc = new DataColumn();
                dc.ColumnName = PROPERTY_CATEGORYCODE;
                dc.DataType = this.typString;
                dc.Caption = PROPERTY_CATEGORYCODE;
                dt.Columns.Add(dc);

                // Binds and hides the publish and category columns, then resets the titles. The
                // candidate title falls back to the empty form because the new table has no rows.
                this.gcManualGrid.BeginUpdate();
                this.gcManualGrid.DataSource = dt;
                this.gridViewAllSelect.Columns[2].Visible = false;
                this.gridViewAllSelect.Columns[3].Visible = false;
                this.gcManualGrid.EndUpdate();
                ReflashGroupTitle();
            }
            catch (Exception ex)
            {
                LogWriter.Write("行情序列", "初始化备选列表失败。", LogScope.Log_Prompt);
                LogWriter.Write("行情序列", ex.Message, LogScope.Log_Prompt);
                LogWriter.Write("行情序列", ex.StackTrace, LogScope.Log_Prompt);
            }
        }        

        /// <summary>
        /// 挑选可用证券市场分类
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="eventArgs">传递的参数</param>
        private void systemTreeList_OnTreeListOnceClick(object sender, System.Windows.Forms.MouseEventArgs eventArgs, LanraVel.BindingType rows)
        {
            // Ignores clicks that carry no row data.
            if (rows == null)
                return;

            // The click itself changes nothing in the grids here. Candidate rows arrive through
            // OnGetBlockElements and RefreshBlockDetails.
            BindToSelectBlock(rows);
        }
        
        /// <summary>
        /// 绑定产品
        /// </summary>
        /// <param name="rows">产品行</param>
        private void BindToSelectBlock(BindingType rows)
        {            
        }

        /// <summary>
        /// 重置已选产品标题信息
        /// </summary>
        private void ReflashGroupTitle()
        {                       
            // The candidate count is the grid's RowCount, while the selected count is
            // CurrentSectorView.Count. For example, a view with 3 rows gives "已选产品列表 (总数:3)".
            if (this.gridViewAllSelect.RowCount > 0)
                this.gcManualSelect.Text = string.Format(CON_SELECTTITLE, this.gridViewAllSelect.RowCount);
            else
                this.gcManualSelect.Text = CON_SELECTTITLE_EMPTY;

            if (CurrentSectorView != null)
                this.gcSelected.Text = string.Format(CON_ALREADYSELECTTITLE, CurrentSectorView.Count);
            else
                this.gcSelected.Text = CON_ALREADYSELECTTITLE_EMPTY;
        }

        /// <summary>
        /// 获取已选证券板块成份
        /// </summary>
        /// <returns></returns>
        private Dictionary<string, string> GetSelectedBond()
        {
            // Maps each code shown in the selected grid to its short name, in display order. When
            // a code repeats, its first name is kept.
            Dictionary<string, string> ex = new Dictionary<string, string>();
            string securityId = "";
            string securityName = "";
            if (this.gridViewSelected.DataSource != null)
            {
                for (int i = 0; i < this.gridViewSelected.RowCount; i++)
                {
                    securityId = this.gridViewSelected.GetRowCellValue(i, CON_SECURITYCODE).ToString();
                    securityName = this.gridViewSelected.GetRowCellValue(i, CON_SECURITYSHORTCHINA).ToString();
                    if (ex.ContainsKey(securityId) == false)
                    {
                        ex.Add(securityId, securityName);
                    }
                }
            }
            return ex;
        }

        /// <summary>
        /// 获取备选证券板块成份
        /// </summary>
        /// <returns></returns>
        private Dictionary<string, string> GetSelectedBakBond()
        {
            // Maps each code in the candidate grid to its name. The remove handlers use it to
            // avoid putting a code back into the candidates when it is already listed there.
            Dictionary<string, string> ex = new Dictionary<string, string>();
            string securityId = "";
            string securityName = "";
            if (this.gridViewAllSelect.DataSource != null)
            {
                for (int i = 0; i < this.gridViewAllSelect.RowCount; i++)
                {
                    securityId = this.gridViewAllSelect.GetRowCellValue(i, CON_SECURITYCODE).ToString();
                    securityName = this.gridViewAllSelect.GetRowCellValue(i, CON_SECURITYSHORTCHINA).ToString();
                    if (ex.ContainsKey(securityId) == false)
                    {
                        ex.Add(securityId, securityName);
                    }
                }
            }
            return ex;
        }

        /// <summary>
        /// 获取已选证券板块成份
        /// </summary>
        /// <returns></returns>
        private DataTable GetSelectedDataTable()
        {
            // With no selected view, returns a fresh empty four-column table with the default
            // string type. Otherwise ToTable returns a copy, so edits to the result do not touch
            // CurrentSectorView until it is reassigned.
            DataTable dtResult = new DataTable();
            if (CurrentSectorView == null)
            {
                DataColumn dc = new DataColumn(CON_SECURITYCODE);
                dc.Caption = CON_SECURITYCODENAME;
                dtResult.Columns.Add(dc);
                dc = new DataColumn(CON_SECURITYSHORTCHINA);
                dc.Caption = CON_SECURITYSHORTNAMECHINA;
                dtResult.Columns.Add(dc);
                dc = new DataColumn(PROPERTY_PUBLISHCODE);
                dtResult.Columns.Add(dc);
                dc = new DataColumn(PROPERTY_CATEGORYCODE);
                dtResult.Columns.Add(dc);
            }
            else
            {
                dtResult = CurrentSectorView.ToTable();
            }
            return dtResult;
        }

        /// <summary>
        /// 清空已选列表
        /// </summary>
        private void ClearSelectSecuritys()
        {
            // Copies the schema through ToTable, drops the rows and makes the empty copy the new
            // CurrentSectorView. Later adds therefore find the four columns. With no view, only
            // the titles are refreshed.
            if (CurrentSectorView != null)
            {
                DataTable dt = CurrentSectorView.ToTable();
                dt.Rows.Clear();
                this.gcResult.BeginUpdate();
                this.gcResult.DataSource = dt;
                this.gridViewSelected.Columns[2].Visible = false;
                this.gridViewSelected.Columns[3].Visible = false;
                this.gcResult.EndUpdate();
                CurrentSectorView = dt.DefaultView;
            }
            ReflashGroupTitle();
        }

        #endregion 自定义函数

        #region 页面事件

        /// <summary>
        /// Each selected candidate is passed to AddSecurityToResultGridView, which skips codes
        /// already present. The selected rows are then removed from the candidate table.
        /// </summary>
        private void btnAddOne_Click(object sender, EventArgs e)
        {
            int[] selectIndex = this.gridViewAllSelect.GetSelectedRows();
            Dictionary<string, string> dic = GetSelectedBond();
            DataTable dt = GetSelectedDataTable();
            string securityId = "";
            string securityName = "";
            string securityTypeCode = "";
            string stCatCode = "";
            int count = this.gridViewSelected.RowCount;
            // The same table object the candidate grid shows; rows are removed from it in place.
            DataTable dtAll = (DataTable)this.gcManualGrid.DataSource;
            foreach (int ss in selectIndex)
            {
                securityId = this.gridViewAllSelect.GetRowCellValue(ss, CON_SECURITYCODE).ToString();
                securityName = this.gridViewAllSelect.GetRowCellValue(ss, CON_SECURITYSHORTCHINA).ToString();
                securityTypeCode = this.gridViewAllSelect.GetRowCellValue(ss, PROPERTY_PUBLISHCODE).ToString();
                stCatCode = this.gridViewAllSelect.GetRowCellValue(ss, PROPERTY_CATEGORYCODE).ToString();
                AddSecurityToResultGridView(securityId, securityName, securityTypeCode, stCatCode);
            }
            // The handles are removed from highest to lowest so each removal leaves the lower
            // indices unchanged. With rows 1 and 4 selected, 4 goes first and then 1; ascending
            // order would remove 1 and then hit the former row 5.
            Array.Sort(selectIndex);
            Array.Reverse(selectIndex);
            foreach (int sss in selectIndex)
            {
                dtAll.Rows.RemoveAt(sss);
            }
            this.gcManualGrid.BeginUpdate();
            // Setting null before reassigning the same table makes the grid rebind to the
            // shortened table.
            this.gcManualGrid.DataSource = null;
            this.gcManualGrid.DataSource = dtAll;
            this.gcManualGrid.Refresh();
            this.gcManualGrid.EndUpdate();
            ReflashGroupTitle();
        }
        /// <summary>
        /// Does nothing when there is no selected view. Otherwise it edits a copy of the selected
        /// table and moves selected rows back to the end of the candidates, skipping codes the
        /// candidates already hold.
        /// </summary>
        private void btnRemoveOne_Click(object sender, EventArgs e)
        {
            if (CurrentSectorView == null)
                return;
            DataTable dt = CurrentSectorView.ToTable();
            DataTable dtAll = (DataTable)this.gcManualGrid.DataSource;
            Dictionary<string, string> dic = GetSelectedBakBond();
            string securityId = "";
            string securityName = "";
            string securityTypeCode = "";
            string stCatCode = "";
            int count = this.gridViewAllSelect.RowCount;
            // Row handles serve as DataTable indices. User sorting and filtering are turned off in
            // InitializeComponent, so the grid shows rows in table order.
            int[] selectIndex = this.gridViewSelected.GetSelectedRows();

            // Cell values are read from gridViewSelected, which still shows the unchanged
            // CurrentSectorView table. Removals from the copy dt do not shift what later handles
            // read, and the descending order keeps each handle a valid index into dt.
            Array.Sort(selectIndex);
            Array.Reverse(selectIndex);
            foreach (int ss in selectIndex)
            {
                if (dic.ContainsKey(this.gridViewSelected.GetRowCellValue(ss, CON_SECURITYCODE).ToString()))
                    dt.Rows.RemoveAt(ss);
                else
                {
                    securityId = this.gridViewSelected.GetRowCellValue(ss, CON_SECURITYCODE).ToString();
                    securityName = this.gridViewSelected.GetRowCellValue(ss, CON_SECURITYSHORTCHINA).ToString();
                    securityTypeCode = this.gridViewSelected.GetRowCellValue(ss, PROPERTY_PUBLISHCODE).ToString();
                    stCatCode = this.gridViewSelected.GetRowCellValue(ss, PROPERTY_CATEGORYCODE).ToString();
                    DataRow newEntityRow = dtAll.NewRow();
                    newEntityRow[CON_SECURITYCODE] = securityId;
                    newEntityRow[CON_SECURITYSHORTCHINA] = securityName;
                    newEntityRow[PROPERTY_PUBLISHCODE] = securityTypeCode;
                    newEntityRow[PROPERTY_CATEGORYCODE] = stCatCode;
                    // Every moved row is inserted at the candidate count taken before the loop, so
                    // the rows keep their original order. With count 10 and handles 5 then 2, row
                    // 5 goes in at 10, then row 2 goes in at 10 and row 5 moves to 11.
                    dtAll.Rows.InsertAt(newEntityRow, count);
                    dt.Rows.RemoveAt(ss);
                }
            }
            this.gcResult.BeginUpdate();
            this.gcResult.DataSource = dt;
            this.gridViewSelected.Columns[2].Visible = false;
            this.gridViewSelected.Columns[3].Visible = false;
            this.gcResult.EndUpdate();
            this.gcManualGrid.BeginUpdate();
            this.gcManualGrid.DataSource = dtAll;
            this.gcManualGrid.EndUpdate();
            // The edited copy becomes the selected set, so CurrentSectorView now refers to a new
            // table.
            CurrentSectorView = dt.DefaultView;
            ReflashGroupTitle();
        }

        /// <summary>
        /// Selects every candidate row and moves each one whose code is not yet selected into a
        /// copy of the selected table. Codes already selected stay in the candidate list.
        /// </summary>
        private void btnAddAll_Click(object sender, EventArgs e)
        {
            Dictionary<string, string> dic = GetSelectedBond();
            DataTable dt = GetSelectedDataTable();
            string securityId = "";
            string securityName = "";
            string securityTypeCode = "";
            string stCatCode = "";
            int count = this.gridViewSelected.RowCount;
            DataTable dtAll = (DataTable)this.gcManualGrid.DataSource;
            this.gridViewAllSelect.SelectAll();
            int[] selectIndex = this.gridViewAllSelect.GetSelectedRows();
            // When the handles come back ascending, reversing them lets each RemoveAt on dtAll
            // leave the remaining lower handles valid.
            Array.Reverse(selectIndex);
            foreach (int ss in selectIndex)
            {
                if (dic.ContainsKey(this.gridViewAllSelect.GetRowCellValue(ss, CON_SECURITYCODE).ToString()))
                    continue;
                securityId = this.gridViewAllSelect.GetRowCellValue(ss, CON_SECURITYCODE).ToString();
                securityName = this.gridViewAllSelect.GetRowCellValue(ss, CON_SECURITYSHORTCHINA).ToString();
                securityTypeCode = this.gridViewAllSelect.GetRowCellValue(ss, PROPERTY_PUBLISHCODE).ToString();
                stCatCode = this.gridViewAllSelect.GetRowCellValue(ss, PROPERTY_CATEGORYCODE).ToString();
                DataRow newEntityRow = dt.NewRow();
                newEntityRow[CON_SECURITYCODE] = securityId;
                newEntityRow[CON_SECURITYSHORTCHINA] = securityName;
                newEntityRow[PROPERTY_PUBLISHCODE] = securityTypeCode;
                newEntityRow[PROPERTY_CATEGORYCODE] = stCatCode;
                // Inserting at the fixed selected count while walking backwards keeps the original
                // order. With count 2 and candidates A, B, C, C goes in at 2, then B at 2, then A
                // at 2, so the table ends ..., A, B, C.
                dt.Rows.InsertAt(newEntityRow, count);
                dtAll.Rows.RemoveAt(ss);
            }
            // Gives the code and short-name columns their header captions before the table is
            // bound, whichever branch of GetSelectedDataTable built it.
            dt.Columns[0].Caption = CON_SECURITYCODENAME;
            dt.Columns[1].Caption = CON_SECURITYSHORTNAMECHINA;
            CurrentSectorView = dt.DefaultView;
            this.gcResult.BeginUpdate();
            this.gcResult.DataSource = CurrentSectorView;
            this.gridViewSelected.Columns[2].Visible = false;
            this.gridViewSelected.Columns[3].Visible = false;
            this.gcResult.EndUpdate();
            this.gcManualGrid.BeginUpdate();
            this.gcManualGrid.DataSource = dtAll;
            this.gcManualGrid.EndUpdate();
            ReflashGroupTitle();
        }

        /// <summary>
        /// Does nothing when there is no selected view. Every selected code not already a candidate
        /// is appended to the end of the candidate table, and then the selected table is emptied.
        /// </summary>
        private void btnRemoveAll_Click(object sender, EventArgs e)
        {
            if (CurrentSectorView != null)
            {
                Dictionary<string, string> dic = GetSelectedBakBond();
                DataTable dt = CurrentSectorView.ToTable();
                DataTable dtAll = (DataTable)this.gcManualGrid.DataSource;
                string securityId = "";
                string securityName = "";
                string securityTypeCode = "";
                string stCatCode = "";
                // Selecting all rows lets GetSelectedRows return every handle in the selected
                // grid.
                this.gridViewSelected.SelectAll();
                int[] selectIndex = this.gridViewSelected.GetSelectedRows();
                foreach (int ss in selectIndex)
                {
                    if (dic.ContainsKey(this.gridViewSelected.GetRowCellValue(ss, CON_SECURITYCODE).ToString()))
                        continue;
                    securityId = this.gridViewSelected.GetRowCellValue(ss, CON_SECURITYCODE).ToString();
                    securityName = this.gridViewSelected.GetRowCellValue(ss, CON_SECURITYSHORTCHINA).ToString();
                    securityTypeCode = this.gridViewSelected.GetRowCellValue(ss, PROPERTY_PUBLISHCODE).ToString();
                    stCatCode = this.gridViewSelected.GetRowCellValue(ss, PROPERTY_CATEGORYCODE).ToString();
                    DataRow newEntityRow = dtAll.NewRow();
                    newEntityRow[CON_SECURITYCODE] = securityId;
                    newEntityRow[CON_SECURITYSHORTCHINA] = securityName;
                    newEntityRow[PROPERTY_PUBLISHCODE] = securityTypeCode;
                    newEntityRow[PROPERTY_CATEGORYCODE] = stCatCode;
                    dtAll.Rows.Add(newEntityRow);
                }
                this.gcManualGrid.BeginUpdate();
                this.gcManualGrid.DataSource = dtAll;
                this.gcManualGrid.EndUpdate();

                // Clears the table behind the current view in place rather than replacing it, so
                // the same view object stays bound and anyone holding it sees it empty.
                CurrentSectorView.Table.Clear();
                this.gcResult.BeginUpdate();
                this.gcResult.DataSource = CurrentSectorView;
                this.gridViewSelected.Columns[2].Visible = false;
                this.gridViewSelected.Columns[3].Visible = false;
                this.gcResult.EndUpdate();
                ReflashGroupTitle();
            }
        }

        /// <summary>
        /// 进入证券代码编辑框获取焦点（显示提示信息，提示信息去掉，字体变黑）
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void securityCodeEdit_Enter(object sender, EventArgs e)
        {
            // The placeholder string is written into Text by the Leave handler. Entering the box
            // removes it and switches to black text for typing.
            if (this.securityCodeEdit.Text.Trim() == "在此输入证券简称或编码")
            {
                this.securityCodeEdit.Text = "";
                this.securityCodeEdit.Properties.Appearance.ForeColor = Color.Black;
            }
        }

        /// <summary>
        /// 离开证券代码编辑框（为空时显示提示信息，字体变灰）
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void securityCodeEdit_Leave(object sender, EventArgs e)
        {
            // A blank box gets the placeholder text back in silver. Writing Text raises
            // EditValueChanged, which ignores the placeholder value.
            if (this.securityCodeEdit.Text.Trim() == "")
            {
                this.securityCodeEdit.Text = "在此输入证券简称或编码";
                this.securityCodeEdit.Properties.Appearance.ForeColor = Color.Silver;
            }
        }

        /// <summary>
        /// 改变证券代码编辑框的值 调用键盘精灵
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void securityCodeEdit_EditValueChanged(object sender, EventArgs e)
        {
            // Opens the security assistant for whatever was typed, anchored to the edit box and
            // gcSelected, with this control receiving the choice in SecurityCallBack. Any failure
            // is logged.
            try
            {
                if (this.securityCodeEdit.Text.Trim() == "在此输入证券简称或编码")
                    return;
                // Stock, OTC and index categories each map to their own assistant block type;
                // every other category opens the assistant without a type filter.
                switch (this._oEBlockCategoryCode)
                {
                    case LanraVel.EBlockCategory.CateStock:
                        SecuAsstAPI.Show(securityCodeEdit, gcSelected, this, SecuAsstBlockType.bothStock);
                        break;
                    case LanraVel.EBlockCategory.CateOtc:
                        SecuAsstAPI.Show(securityCodeEdit, gcSelected, this, SecuAsstBlockType.otcFund);
                        break;
                    case LanraVel.EBlockCategory.CateIndex:
                        SecuAsstAPI.Show(securityCodeEdit, gcSelected, this, SecuAsstBlockType.openFund);
                        break;
                    default:
                        SecuAsstAPI.Show(securityCodeEdit, gcSelected, this);
                        break;
                }
            }
            catch (System.Exception ex)
            {
                LogWriter.Write("行情序列", "调用键盘精灵失败。", LogScope.Log_Prompt);
                LogWriter.Write("行情序列", ex.Message, LogScope.Log_Prompt);
                LogWriter.Write("行情序列", ex.StackTrace, LogScope.Log_Prompt);
            }
        }
        /// <summary>
        /// 证券代码编辑框 下快捷键
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void securityCodeEdit_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // Passes every key press in the edit box to the assistant together with the box;
                // failures are logged.
                SecuAsstAPI.KeyDownEvent(this.securityCodeEdit, e);
            }
            catch (System.Exception ex)
            {
                LogWriter.Write("行情序列", "调用键盘精灵失败。", LogScope.Log_Prompt);
                LogWriter.Write("行情序列", ex.Message, LogScope.Log_Prompt);
                LogWriter.Write("行情序列", ex.StackTrace, LogScope.Log_Prompt);
            }
        }

        /// <summary>
        /// 键盘精灵返回值
        /// </summary>
        /// <param name="security"></param>
        public void SecurityCallBack(LanraVel.Security security)
        {
            // Receives the security chosen in the assistant and adds it to the selected list. The
            // candidate list is left unchanged.
            try
            {
                // EditValueChanged is detached while Text is set and cleared, so those writes do
                // not reopen the assistant. The handler is attached again at the end.
                this.securityCodeEdit.EditValueChanged -= new EventHandler(securityCodeEdit_EditValueChanged);
                this.securityCodeEdit.Text = security.EmCode;
                // UserDefine fills the publish-code column and StrTypeCode the category column. A
                // code already in the selected list is skipped inside AddSecurityToResultGridView.
                AddSecurityToResultGridView(this.securityCodeEdit.Text, security.Chinese, security.UserDefine, security.StrTypeCode);
                ReflashGroupTitle();
                this.securityCodeEdit.Text = "";
                this.securityCodeEdit.EditValueChanged += new EventHandler(securityCodeEdit_EditValueChanged);
            }
            catch (System.Exception ex)
            {
                LogWriter.Write("行情序列", "键盘精灵回调函数失败。", LogScope.Log_Prompt);
                LogWriter.Write("行情序列", ex.Message, LogScope.Log_Prompt);
                LogWriter.Write("行情序列", ex.StackTrace, LogScope.Log_Prompt);
            }
        }

        /// <summary>
        /// 向右侧已选列表中添加一行证券信息
        /// </summary>
        /// <param name="securityId"></param>
        /// <param name="securityName"></param>
        /// <param name="securityTypeCode"></param>
        /// <param name="categoryCode"></param>
        private void AddSecurityToResultGridView(string securityId, string securityName, string securityTypeCode, string categoryCode)
        {
            #region 若原有代码不首先build巨大DataView，则可以全部注释掉该段代码
            // When a selected view exists, its underlying table is edited in place rather than
            // copied. With no view, a new four-column table is built and later becomes
            // CurrentSectorView.
            bool secExist = false;
            DataTable dtSector = new DataTable();
            if (CurrentSectorView == null)
            {
                //构建列
                DataColumn dc = new DataColumn(CON_SECURITYCODE);
                dc.Caption = CON_SECURITYCODENAME;
                dtSector.Columns.Add(dc);
                dc = new DataColumn(CON_SECURITYSHORTCHINA);
                dc.Caption = CON_SECURITYSHORTNAMECHINA;
                dtSector.Columns.Add(dc);
                dc = new DataColumn(PROPERTY_PUBLISHCODE);
                dtSector.Columns.Add(dc);
                dc = new DataColumn(PROPERTY_CATEGORYCODE);
                dtSector.Columns.Add(dc);
            }
            else
            {
                if (CurrentSectorView != null)
                {
                    dtSector = CurrentSectorView.Table;
                }
            }
            if (dtSector != null)
            {
                // Linear scan of column 0, which is the code column. A code already present leaves
                // both the table and the grid unchanged, with no rebind.
                foreach (DataRow ss in dtSector.Rows)
                {
                    if (ss[0].ToString() == securityId)
                    {
                        secExist = true;
                        break;
                    }
                }
                if (!secExist)
                {
                    DataRow newEntityRow = dtSector.NewRow();
                    newEntityRow[CON_SECURITYCODE] = securityId;
                    newEntityRow[CON_SECURITYSHORTCHINA] = securityName;
                    newEntityRow[PROPERTY_PUBLISHCODE] = securityTypeCode;
                    newEntityRow[PROPERTY_CATEGORYCODE] = categoryCode;
                    dtSector.Rows.Add(newEntityRow);
                    // Only a real addition resets CurrentSectorView and rebinds gcResult, hiding
                    // the publish and category columns again.
                    CurrentSectorView = dtSector.DefaultView;
                    this.gcResult.BeginUpdate();
                    this.gcResult.DataSource = CurrentSectorView;
                    this.gridViewSelected.Columns[2].Visible = false;
                    this.gridViewSelected.Columns[3].Visible = false;
                    this.gcResult.EndUpdate();
                }
            }
            #endregion 若原有代码不首先build巨大DataView，则可以全部注释掉该段代码
        }

        /// <summary>
        /// 双击待选表格，把当前产品移动到已选列表
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gcManualGrid_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Only a left double click is handled. CalcHitInfo returns a negative handle for
            // clicks outside a data row, such as a header or empty space, and those are ignored.
            if (e.Button != MouseButtons.Left) return;
            int RowIndex = this.gridViewAllSelect.CalcHitInfo(e.Location).RowHandle;
            if (RowIndex < 0) return;

            int RowIndexBake = this.gridViewSelected.RowCount;
            DataTable dtAll = (DataTable)this.gcManualGrid.DataSource;
            string securityId = this.gridViewAllSelect.GetRowCellValue(RowIndex, CON_SECURITYCODE).ToString();
            string securityName = this.gridViewAllSelect.GetRowCellValue(RowIndex, CON_SECURITYSHORTCHINA).ToString();
            string securityTypeCode = this.gridViewAllSelect.GetRowCellValue(RowIndex, PROPERTY_PUBLISHCODE).ToString();
            string stCatCode = this.gridViewAllSelect.GetRowCellValue(RowIndex, PROPERTY_CATEGORYCODE).ToString();
            // The clicked candidate is copied into the selected list, then removed from the
            // candidate table by its handle, which matches the table index in the unsorted grid.
            AddSecurityToResultGridView(securityId, securityName, securityTypeCode, stCatCode);

            dtAll.Rows.RemoveAt(RowIndex);
            this.gcManualGrid.BeginUpdate();
            // Setting null before reassigning the same table makes the grid rebind to the
            // shortened table.
            this.gcManualGrid.DataSource = null;
            this.gcManualGrid.DataSource = dtAll;
            this.gcManualGrid.EndUpdate();
            ReflashGroupTitle();
        }

        /// <summary>
        /// 双击已选产品，移到待选产品列表中
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gcResult_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Moves the double-clicked selected row back to the candidates and removes it from a
            // copy of the selected table. The copy then becomes CurrentSectorView.
            if (e.Button != MouseButtons.Left) return;
            int RowIndex = this.gridViewSelected.CalcHitInfo(e.Location).RowHandle;
            if (RowIndex < 0) return;

            DataTable dt = CurrentSectorView.ToTable();
            DataTable dtAll = (DataTable)this.gcManualGrid.DataSource;
            Dictionary<string, string> dic = GetSelectedBakBond();
            int count = this.gridViewAllSelect.RowCount;
            int[] selectIndex = this.gridViewSelected.GetSelectedRows();

            // The row is added to the candidates only when its code is not already listed there.
            // Either way it leaves the selected list.
            if (!dic.ContainsKey(this.gridViewSelected.GetRowCellValue(RowIndex, CON_SECURITYCODE).ToString()))
            {
                string securityId = this.gridViewSelected.GetRowCellValue(RowIndex, CON_SECURITYCODE).ToString();
                string securityName = this.gridViewSelected.GetRowCellValue(RowIndex, CON_SECURITYSHORTCHINA).ToString();
                string securityTypeCode = this.gridViewSelected.GetRowCellValue(RowIndex, PROPERTY_PUBLISHCODE).ToString();
                string stCatCode = this.gridViewSelected.GetRowCellValue(RowIndex, PROPERTY_CATEGORYCODE).ToString();
                DataRow newEntityRow = dtAll.NewRow();
                newEntityRow[CON_SECURITYCODE] = securityId;
                newEntityRow[CON_SECURITYSHORTCHINA] = securityName;
                newEntityRow[PROPERTY_PUBLISHCODE] = securityTypeCode;
                newEntityRow[PROPERTY_CATEGORYCODE] = stCatCode;
                // count is the current candidate row count, so the returning row is placed at the
                // end of the list.
                dtAll.Rows.InsertAt(newEntityRow, count);
                this.gcManualGrid.BeginUpdate();
                this.gcManualGrid.DataSource = dtAll;
                this.gcManualGrid.EndUpdate();
            }

            // The handle is used as an index into the copy made from CurrentSectorView, which the
            // grid shows in table order.
            dt.Rows.RemoveAt(RowIndex);
            this.gcResult.BeginUpdate();
            this.gcResult.DataSource = dt;
            this.gridViewSelected.Columns[2].Visible = false;
            this.gridViewSelected.Columns[3].Visible = false;
            this.gcResult.EndUpdate();
            CurrentSectorView = dt.DefaultView;
            ReflashGroupTitle();
        }
        #endregion 页面事件

        /// <summary>
        /// Stops the timer on its first tick, so SetTimerStart(true) results in one tick and no
        /// further work here.
        /// </summary>
        private void TimeRefresh_Tick(object sender, EventArgs e)
        {
            this.TimeRefresh.Enabled = false;
        }

        /// <summary>
        /// While the candidate grid has focus, its focused cell uses the selected-row colours.
        /// </summary>
        private void gridViewAllSelect_GotFocus(object sender, EventArgs e)
        {
            // 初始化左侧，控件样式

            this.gridViewAllSelect.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.gridViewAllSelect.Appearance.FocusedCell.BackColor = EMColor.TableSelectedRowBackColor;
            this.gridViewAllSelect.Appearance.FocusedCell.Options.UseBackColor = true;
            this.gridViewAllSelect.Appearance.FocusedCell.ForeColor = EMColor.TableSelectedRowForeColor;
            this.gridViewAllSelect.Appearance.FocusedCell.Options.UseForeColor = true;

        }

        /// <summary>
        /// Restores the lost-focus colours first set by InitGridViewLayOutViewAllSelect, for both
        /// the focused cell and rows that stay selected.
        /// </summary>
        private void gridViewAllSelect_LostFocus(object sender, EventArgs e)
        {
            // 初始化左侧，控件样式

            this.gridViewAllSelect.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.gridViewAllSelect.Appearance.FocusedCell.Options.UseBackColor = true;
            this.gridViewAllSelect.Appearance.FocusedCell.BackColor = DataConst.LostFocusBackColor;
            this.gridViewAllSelect.Appearance.FocusedCell.Options.UseForeColor = true;
            this.gridViewAllSelect.Appearance.FocusedCell.ForeColor = DataConst.LostFocusForeColor;

            this.gridViewAllSelect.Appearance.HideSelectionRow.BackColor = DataConst.LostFocusBackColor;
            this.gridViewAllSelect.Appearance.HideSelectionRow.Options.UseForeColor = true;
            this.gridViewAllSelect.Appearance.HideSelectionRow.ForeColor = DataConst.LostFocusForeColor;
        }

        /// <summary>
        /// Attached in BindEvents, so this takes effect only after Load; it gives the focused cell
        /// the selected-row colours.
        /// </summary>
        private void gridViewSelected_GotFocus(object sender, EventArgs e)
        {
            this.gridViewSelected.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.gridViewSelected.Appearance.FocusedCell.BackColor = EMColor.TableSelectedRowBackColor;
            this.gridViewSelected.Appearance.FocusedCell.Options.UseBackColor = true;
            this.gridViewSelected.Appearance.FocusedCell.ForeColor = EMColor.TableSelectedRowForeColor;
            this.gridViewSelected.Appearance.FocusedCell.Options.UseForeColor = true;
        }

        /// <summary>
        /// Restores the unfocused colours that InitGridViewLayOutViewSelected applies, for the
        /// focused cell and for rows that stay selected.
        /// </summary>
        private void gridViewSelected_LostFocus(object sender, EventArgs e)
        {
            this.gridViewSelected.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.gridViewSelected.Appearance.FocusedCell.Options.UseBackColor = true;
            this.gridViewSelected.Appearance.FocusedCell.BackColor = DataConst.LostFocusBackColor;
            this.gridViewSelected.Appearance.FocusedCell.Options.UseForeColor = true;
            this.gridViewSelected.Appearance.FocusedCell.ForeColor = DataConst.LostFocusForeColor;
            this.gridViewSelected.Appearance.HideSelectionRow.BackColor = DataConst.LostFocusBackColor;
            this.gridViewSelected.Appearance.HideSelectionRow.Options.UseForeColor = true;
            this.gridViewSelected.Appearance.HideSelectionRow.ForeColor = DataConst.LostFocusForeColor;
        }

    }
}
