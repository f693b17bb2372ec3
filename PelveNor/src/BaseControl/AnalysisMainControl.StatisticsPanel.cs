/*
 * Builds the statistics area of AnalysisMainControl at run time. It styles the existing
 * gvStockPool grid view and wires its events, then creates three things: a hidden panel of
 * statistic check boxes, selection buttons and a weighting combo box, plus a one-row grid
 * gcGridCount pinned to the bottom of panel1. gvStockPool, gcStockPool, tbPanel, panel1 and
 * labelControl1 are used but not created here, so they must exist before LoadStaticticsPanel runs.
 * Layout runs inside BeginInit/EndInit and SuspendLayout/ResumeLayout pairs, and the cell-draw
 * handlers are attached after EndInit. Only then does the method fetch the IApp service, start the
 * CheckCount thread and hook the index callback.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using CyriTo;
using WellaNia.XtraGrid;
using LanraVel;
using LordeRex;
using QuateMex;
using QuateMex.DataService;
using DevExpress.Data;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using WellaNia;
using System.Drawing.Drawing2D;

namespace PelveNor.BaseControl
{
    public partial class AnalysisMainControl : UserControl, IndexDataCallBack
    {

        /// <summary>
        /// Has no guard against repeat calls. Each call creates new controls, subscribes every
        /// gvStockPool handler again and starts another CheckCount thread, so a second call leaves
        /// two subscriptions per event and two threads.
        /// </summary>
        public void LoadStaticticsPanel() 
        {
            // Any exception is logged and swallowed, and the caller is not told. Steps already
            // done stay applied, so a failure part way can leave the grid styled while the panel,
            // the thread or the callback is missing.
            try
            {
                #region 统计量的gvStockPool列表初始化
                // Links the existing view to its grid control; every option below acts on this
                // view, which the method does not create.
                this.gvStockPool.GridControl = this.gcStockPool;
                // Reserves a 50-pixel row indicator column, the area the CustomDrawRowIndicator
                // handler wired below draws into.
                this.gvStockPool.IndicatorWidth = 50;
                this.gvStockPool.Name = "gvStockPool";
                // Filtering, grouping, quick hide, the find panel and the column, footer and group
                // menus are all turned off. Column moving and resizing stay on, and those changes
                // reach gvStockPool_ColumnPositionChanged and gvStockPool_ColumnWidthChanged.
                this.gvStockPool.OptionsCustomization.AllowFilter = false;
                this.gvStockPool.OptionsCustomization.AllowGroup = false;
                this.gvStockPool.OptionsCustomization.AllowQuickHideColumns = false;
                this.gvStockPool.OptionsCustomization.AllowColumnMoving = true;
                this.gvStockPool.OptionsCustomization.AllowColumnResizing = true;
                this.gvStockPool.OptionsFilter.AllowColumnMRUFilterList = false;
                this.gvStockPool.OptionsFilter.AllowFilterEditor = false;
                this.gvStockPool.OptionsFilter.AllowMRUFilterList = false;
                this.gvStockPool.OptionsFind.AllowFindPanel = false;
                this.gvStockPool.OptionsMenu.EnableColumnMenu = false;
                this.gvStockPool.OptionsMenu.EnableFooterMenu = false;
                this.gvStockPool.OptionsMenu.EnableGroupPanelMenu = false;
                this.gvStockPool.OptionsMenu.ShowAddNewSummaryItem = DevExpress.Utils.DefaultBoolean.False;
                this.gvStockPool.OptionsMenu.ShowAutoFilterRowItem = false;
                this.gvStockPool.OptionsSelection.EnableAppearanceFocusedCell = false;
                // With the RowSelect mode set further down, the user selects whole rows, several
                // at once; each change reaches gvStockPool_SelectionChanged.
                this.gvStockPool.OptionsSelection.MultiSelect = true;//允许多选
                // Columns keep their own widths instead of being squeezed to fit the grid, so wide
                // tables scroll sideways using the always-visible horizontal scroll bar set below.
                this.gvStockPool.OptionsView.ColumnAutoWidth = false;
                this.gvStockPool.OptionsView.EnableAppearanceEvenRow = true;
                this.gvStockPool.OptionsView.EnableAppearanceOddRow = true;
                this.gvStockPool.OptionsView.ShowDetailButtons = false;
                this.gvStockPool.OptionsView.ShowGroupExpandCollapseButtons = false;
                this.gvStockPool.OptionsView.ShowGroupPanel = false;
                this.gvStockPool.OptionsView.ShowVertLines = true;
                this.gvStockPool.ShowButtonMode = ShowButtonModeEnum.ShowAlways; //设置数据选区中下拉选择框的显示方式
                this.gvStockPool.HorzScrollVisibility = ScrollVisibility.Always;//设置滚动条可见
                this.gvStockPool.VertScrollVisibility = ScrollVisibility.Always;//设置滚动条可见
                //---
                this.gvStockPool.CustomDrawColumnHeader += new ColumnHeaderCustomDrawEventHandler(gvStockPool_CustomDrawColumnHeader);//列头重绘事件
                this.gvStockPool.CustomDrawRowIndicator += new RowIndicatorCustomDrawEventHandler(gvStockPool_CustomDrawRowIndicator);//指示列重绘事件
                this.gvStockPool.ColumnWidthChanged += new ColumnEventHandler(gvStockPool_ColumnWidthChanged);//列宽变化事件
                this.gvStockPool.SelectionChanged += new SelectionChangedEventHandler(gvStockPool_SelectionChanged);//选中的行变化事件
                this.gvStockPool.ColumnPositionChanged += new EventHandler(gvStockPool_ColumnPositionChanged);//列位置变化事件
                // Unbound columns get their cell values from gvStockPool_CustomUnboundColumnData
                // rather than from the data source.
                this.gvStockPool.CustomUnboundColumnData += new CustomColumnDataEventHandler(gvStockPool_CustomUnboundColumnData);//非绑定列的取值处理事件
                this.gvStockPool.MouseDown += new MouseEventHandler(gvStockPool_MouseDown);//鼠标按下事件
                this.gvStockPool.DoubleClick += new EventHandler(gvStockPool_DoubleClick);//双击事件
                this.gvStockPool.DataSourceChanged += new EventHandler(gvStockPool_DataSourceChanged);//数据源变化事件
                // Horizontal scrolling of gvStockPool raises LeftCoordChanged, which goes to the
                // handler named for the count grid; this is the only event here that ties the two
                // views together.
                this.gvStockPool.LeftCoordChanged += new EventHandler(gvGridCount_LeftCoordChanged); 

                // Focused and selected rows use the same colors, so with multi-select the focused
                // row looks like any other selected row.
                this.gvStockPool.Appearance.FocusedRow.BackColor = EMColor.TableSelectedRowBackColor;
                this.gvStockPool.Appearance.FocusedRow.ForeColor = EMColor.TableSelectedRowForeColor;
                this.gvStockPool.Appearance.FocusedRow.Options.UseBackColor = true;
                this.gvStockPool.Appearance.FocusedRow.Options.UseForeColor = true;

                this.gvStockPool.Appearance.SelectedRow.Options.UseBackColor = true;
                this.gvStockPool.Appearance.SelectedRow.Options.UseForeColor = true;

                this.gvStockPool.OptionsSelection.EnableAppearanceFocusedCell = false;
                this.gvStockPool.Appearance.SelectedRow.BackColor = EMColor.TableSelectedRowBackColor;
                this.gvStockPool.Appearance.SelectedRow.ForeColor = EMColor.TableSelectedRowForeColor;
                // Selection covers whole rows, not cell ranges.
                this.gvStockPool.OptionsSelection.MultiSelectMode = GridMultiSelectMode.RowSelect;

                // These colors are used for selected rows while the grid lacks focus, so the
                // selection stays visible when the user works in another control.
                this.gvStockPool.Appearance.HideSelectionRow.BackColor = EMColor.TableHideSelectionRowBackColor;
                this.gvStockPool.Appearance.HideSelectionRow.ForeColor = EMColor.TableHideSelectionRowForeColor;
                this.gvStockPool.Appearance.HideSelectionRow.Options.UseBackColor = true;
                this.gvStockPool.Appearance.HideSelectionRow.Options.UseForeColor = true;
                this.gvStockPool.OptionsNavigation.AutoMoveRowFocus = true;

                #endregion
                //用户选择显示列，拉升数据框设置，上移，下移按钮设置
                this.btnPalDownFilter = new SimpleButton();
                // All controls of the statistics panel are created here and their fields
                // overwritten. labelControl1 is the exception and is taken from its field as it
                // is.
                this.btnPalUpFilter = new SimpleButton();
                this.btnPalUnSelectAll = new SimpleButton();
                this.btnPalSelectAll = new SimpleButton();

                this.pcZQPJ = new DevExpress.XtraEditors.PanelControl();
                this.chkJQPJ = new DevExpress.XtraEditors.CheckEdit();

                this.chkZTFC = new DevExpress.XtraEditors.CheckEdit();
                this.chkFC = new DevExpress.XtraEditors.CheckEdit();
                this.chkZWS = new DevExpress.XtraEditors.CheckEdit();
                this.chkZD = new DevExpress.XtraEditors.CheckEdit();
                this.chkJS = new DevExpress.XtraEditors.CheckEdit();
                this.chkZX = new DevExpress.XtraEditors.CheckEdit();
                this.chkZTBZC = new DevExpress.XtraEditors.CheckEdit();
                this.chkSSPJ = new DevExpress.XtraEditors.CheckEdit();
                this.chkBZC = new DevExpress.XtraEditors.CheckEdit();
                this.chkQH = new DevExpress.XtraEditors.CheckEdit();
                this.cbbEditBox = new DevExpress.XtraEditors.ComboBoxEdit();
                this.pcCheckedList = new DevExpress.XtraEditors.PanelControl();
                // gcGridCount is an EMGridControl forming a one-row strip that later sits on the
                // bottom edge of panel1. gvGridCount is its only view and CaptionColumn its fixed
                // first column.
                this.gcGridCount = new EMGridControl();
                this.gvGridCount = new DevExpress.XtraGrid.Views.Grid.GridView();
                this.CaptionColumn = new DevExpress.XtraGrid.Columns.GridColumn();

                ((ISupportInitialize)(this.pcZQPJ)).BeginInit();
                ((ISupportInitialize)(this.chkJQPJ.Properties)).BeginInit();
                ((ISupportInitialize)(this.chkZTFC.Properties)).BeginInit();
                ((ISupportInitialize)(this.chkFC.Properties)).BeginInit();
                ((ISupportInitialize)(this.chkZWS.Properties)).BeginInit();
                ((ISupportInitialize)(this.chkZD.Properties)).BeginInit();
                ((ISupportInitialize)(this.chkJS.Properties)).BeginInit();
                ((ISupportInitialize)(this.chkZX.Properties)).BeginInit();
                ((ISupportInitialize)(this.chkZTBZC.Properties)).BeginInit();
                ((ISupportInitialize)(this.chkSSPJ.Properties)).BeginInit();
                ((ISupportInitialize)(this.chkBZC.Properties)).BeginInit();
                ((ISupportInitialize)(this.chkQH.Properties)).BeginInit();
                ((ISupportInitialize)(this.pcCheckedList)).BeginInit();
                ((ISupportInitialize)(this.cbbEditBox.Properties)).BeginInit();
                ((ISupportInitialize)(this.gcGridCount)).BeginInit();
                ((ISupportInitialize)(this.gvGridCount)).BeginInit();

                this.pcCheckedList.BorderStyle = BorderStyles.NoBorder;
                // Layout of both panels is held until all children are placed, then resumed after
                // the strip is sized.
                this.pcZQPJ.SuspendLayout();
                this.pcCheckedList.SuspendLayout();
                this.pcZQPJ.BorderStyle = BorderStyles.NoBorder;
                #region 统计量选择列表
                // Anchoring to bottom, left and right keeps the strip on panel1's bottom edge and
                // stretches it with the width when panel1 resizes. The location given here is
                // replaced later by one computed from panel1's height.
                this.gcGridCount.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
                this.gcGridCount.EMName = null;
                this.gcGridCount.Location = new Point(0, 531);
                this.gcGridCount.MainView = this.gvGridCount;
                this.gcGridCount.Margin = new Padding(0);
                this.gcGridCount.Name = "gcGridCount";
                this.gcGridCount.TabIndex = 1;
                this.gcGridCount.ViewCollection.AddRange(new BaseView[] {
            this.gvGridCount});
                //
                // gvGridCount
                //
                this.gvGridCount.BorderStyle = BorderStyles.NoBorder;
                // Headers are hidden below, so the 10-pixel header and row heights keep the strip
                // thin. With no scroll bars and no indicator, only the cells remain visible.
                this.gvGridCount.ColumnPanelRowHeight = 10;
                this.gvGridCount.Columns.AddRange(new GridColumn[] {
            this.CaptionColumn});
                this.gvGridCount.GridControl = this.gcGridCount;
                this.gvGridCount.Name = "gvGridCount";
                this.gvGridCount.OptionsCustomization.AllowColumnMoving = true;
                this.gvGridCount.OptionsCustomization.AllowSort = false;
                this.gvGridCount.OptionsSelection.EnableAppearanceFocusedCell = false;
                this.gvGridCount.OptionsSelection.EnableAppearanceFocusedRow = false;
                this.gvGridCount.OptionsSelection.EnableAppearanceHideSelection = false;
                this.gvGridCount.OptionsSelection.UseIndicatorForSelection = false;
                this.gvGridCount.OptionsView.AnimationType = GridAnimationType.AnimateAllContent;
                this.gvGridCount.OptionsView.ColumnAutoWidth = false;
                this.gvGridCount.OptionsView.ShowColumnHeaders = false;
                this.gvGridCount.OptionsView.ShowDetailButtons = false;
                this.gvGridCount.OptionsView.ShowGroupExpandCollapseButtons = false;
                this.gvGridCount.OptionsView.ShowGroupPanel = false;
                this.gvGridCount.OptionsView.ShowIndicator = false;
                this.gvGridCount.RowHeight = 10;
                this.gvGridCount.HorzScrollVisibility = ScrollVisibility.Never;
                this.gvGridCount.VertScrollVisibility = ScrollVisibility.Never;
                // Clicks on the strip's view go to gvGridCount_Click.
                this.gvGridCount.Click += new EventHandler(gvGridCount_Click);
                // CaptionColumn
                // 
                this.CaptionColumn.AppearanceCell.BackColor = Color.FromArgb(255, 255, 230);
                // Back color, second gradient color and border all use the same light yellow (255,
                // 255, 230), so the caption cell shows as one flat block with no visible edge.
                this.CaptionColumn.AppearanceCell.BackColor2 = Color.FromArgb(255, 255, 230);
                this.CaptionColumn.AppearanceCell.BorderColor = Color.FromArgb(255, 255, 230);
                this.CaptionColumn.AppearanceCell.Options.UseBackColor = true;
                this.CaptionColumn.AppearanceCell.Options.UseBorderColor = true;
                this.CaptionColumn.AppearanceCell.Options.UseTextOptions = true;
                this.CaptionColumn.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
                this.CaptionColumn.Caption = "CaptionColumn";
                // The cell text is read from a field named CAPTION in whatever rows gvGridCount is
                // bound to; no data source is set in this method.
                this.CaptionColumn.FieldName = "CAPTION";
                // The column is pinned left and 224 pixels wide. It can't be moved, hidden,
                // sorted, focused or edited, so the caption stays fixed at the strip's left edge.
                this.CaptionColumn.Fixed = FixedStyle.Left;
                this.CaptionColumn.Name = "CaptionColumn";
                this.CaptionColumn.OptionsColumn.AllowEdit = false;
                this.CaptionColumn.OptionsColumn.AllowFocus = false;
                this.CaptionColumn.OptionsColumn.AllowMove = false;
                this.CaptionColumn.OptionsColumn.AllowShowHide = false;
                this.CaptionColumn.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
                this.CaptionColumn.OptionsColumn.ReadOnly = true;
                this.CaptionColumn.OptionsColumn.ShowCaption = false;
                this.CaptionColumn.Visible = true;
                this.CaptionColumn.VisibleIndex = 0;
                this.CaptionColumn.Width = 224;
                #endregion

                #region 统计量选择列表
                // pcCheckedList receives four buttons, the weighting sub-panel and ten statistic
                // check boxes: chkZTFC, chkFC, chkZWS, chkZD, chkJS, chkZX, chkZTBZC, chkSSPJ,
                // chkBZC and chkQH.
                this.pcCheckedList.Controls.Add(this.btnPalDownFilter);
                this.pcCheckedList.Controls.Add(this.btnPalUpFilter);
                this.pcCheckedList.Controls.Add(this.btnPalUnSelectAll);
                this.pcCheckedList.Controls.Add(this.btnPalSelectAll);
                this.pcCheckedList.Controls.Add(this.pcZQPJ);
                this.pcCheckedList.Controls.Add(this.chkZTFC);
                this.pcCheckedList.Controls.Add(this.chkFC);
                this.pcCheckedList.Controls.Add(this.chkZWS);
                this.pcCheckedList.Controls.Add(this.chkZD);
                this.pcCheckedList.Controls.Add(this.chkJS);
                this.pcCheckedList.Controls.Add(this.chkZX);
                this.pcCheckedList.Controls.Add(this.chkZTBZC);
                this.pcCheckedList.Controls.Add(this.chkSSPJ);
                this.pcCheckedList.Controls.Add(this.chkBZC);
                this.pcCheckedList.Controls.Add(chkQH);
                // Dock Fill makes the panel take the whole table cell it is added to later, so the
                // Location set next does not decide where it appears.
                this.pcCheckedList.Dock = DockStyle.Fill;
                this.pcCheckedList.Location = new Point(0, 554);
                this.pcCheckedList.Margin = new Padding(0);
                this.pcCheckedList.Name = "pcCheckedList";
                this.pcCheckedList.Size = new Size(994, 67);
                this.pcCheckedList.TabIndex = 2;
                // The panel starts hidden, and nothing in this method shows it; it stays invisible
                // until Visible is set elsewhere.
                this.pcCheckedList.Visible = false;
                // 
                // btnPalDownFilter
                // 
                this.btnPalDownFilter.Location = new Point(86, 37);
                // The four buttons form a two-by-two block in columns at x 14 and x 86. 全部选中 and
                // 全部反选 sit on the row at y 9, and 向上剔除 and 向下剔除 on the row at y 37.
                this.btnPalDownFilter.Name = "btnPalDownFilter";
                this.btnPalDownFilter.Size = new Size(56, 23);
                this.btnPalDownFilter.TabIndex = 33;
                this.btnPalDownFilter.Text = "向下剔除";
                this.btnPalDownFilter.Click += new EventHandler(btnPalDownFilter_Click);
                // 
                // btnPalUpFilter
                // 
                this.btnPalUpFilter.Location = new Point(14, 37);
                this.btnPalUpFilter.Name = "btnPalUpFilter";
                this.btnPalUpFilter.Size = new Size(56, 23);
                this.btnPalUpFilter.TabIndex = 32;
                this.btnPalUpFilter.Text = "向上剔除";
                this.btnPalUpFilter.Click += new EventHandler(btnPalUpFilter_Click);
                // 
                // btnPalUnSelectAll
                // 
                this.btnPalUnSelectAll.Location = new Point(86, 9);
                this.btnPalUnSelectAll.Name = "btnPalUnSelectAll";
                this.btnPalUnSelectAll.Size = new Size(56, 23);
                this.btnPalUnSelectAll.TabIndex = 31;
                this.btnPalUnSelectAll.Text = "全部反选";
                this.btnPalUnSelectAll.Click += new EventHandler(btnPalUnSelectAll_Click);
                // 
                // btnPalSelectAll
                // 
                this.btnPalSelectAll.Location = new Point(14, 9);
                this.btnPalSelectAll.Name = "btnPalSelectAll";
                this.btnPalSelectAll.Size = new Size(56, 23);
                this.btnPalSelectAll.TabIndex = 30;
                this.btnPalSelectAll.Text = "全部选中";
                this.btnPalSelectAll.Click += new EventHandler(btnPalSelectAll_Click);
                // 
                // pcZQPJ
                // 
                this.pcZQPJ.Controls.Add(this.cbbEditBox);
                // labelControl1 is not constructed in this method, so the field must already hold
                // a label before this line runs.
                this.pcZQPJ.Controls.Add(this.labelControl1);
                this.pcZQPJ.Controls.Add(this.chkJQPJ);
                // The sub-panel starts at x 289, right after the 算术平均 box (219 + 70). It groups
                // the 加权平均 check box, its hint label and the weighting combo box.
                this.pcZQPJ.Location = new Point(289, 6);
                this.pcZQPJ.Name = "pcZQPJ";
                this.pcZQPJ.Size = new Size(236, 52);
                this.pcZQPJ.TabIndex = 29;
                // 
                // cbbEditBox
                // 
                this.cbbEditBox.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
                this.cbbEditBox.Location = new Point(6, 27);
                this.cbbEditBox.Name = "cbbEditBox";
                this.cbbEditBox.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
                // The user can only pick from the list and can't type; this method adds no items
                // to it.
                this.cbbEditBox.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
                this.cbbEditBox.Size = new Size(224, 21);
                this.cbbEditBox.TabIndex = 19;
                // Picking an entry raises cbbEditBox_SelectedIndexChanged.
                this.cbbEditBox.SelectedIndexChanged += new EventHandler(cbbEditBox_SelectedIndexChanged);
                // 
                // labelControl1
                // 
                this.labelControl1.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
                this.labelControl1.Location = new Point(76, 6);
                this.labelControl1.Name = "labelControl1";
                this.labelControl1.Size = new Size(144, 14);
                this.labelControl1.TabIndex = GridDefaultHeight;
                this.labelControl1.Text = "（从下框中选择加权因子）";
                // 
                // chkJQPJ
                // 
                this.chkJQPJ.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
                this.chkJQPJ.Location = new Point(4, 5);
                this.chkJQPJ.Name = "chkJQPJ";
                this.chkJQPJ.Properties.Caption = "加权平均";
                this.chkJQPJ.Size = new Size(86, 19);
                this.chkJQPJ.TabIndex = 17;
                // chkJQPJ is wired to CheckedChanged only. The ten statistic boxes below also
                // route Click to the same handler as CheckedChanged.
                this.chkJQPJ.CheckedChanged += new EventHandler(chkJQPJ_CheckedChanged);

                // 
                // chkZTFC
                // 
                this.chkZTFC.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
                // Statistic boxes sit on two rows, y 17 and y 41, in columns at x 169, 219, 528,
                // 576 and 658. Each column stacks two related statistics, such as 方差 above 总体方差
                // here.
                this.chkZTFC.Location = new Point(658, 41);
                this.chkZTFC.Name = "chkZTFC";
                this.chkZTFC.Properties.Caption = "总体方差";
                this.chkZTFC.Size = new Size(70, 19);
                this.chkZTFC.TabIndex = 27;
                this.chkZTFC.CheckedChanged += new EventHandler(chkZTFC_CheckedChanged);
                // A mouse click changes Checked and also raises Click, so whatever
                // chkZTFC_CheckedChanged does can happen twice for one click. The same holds for
                // every box wired this way.
                this.chkZTFC.Click += new EventHandler(chkZTFC_CheckedChanged);
                // 
                // chkFC
                // 
                this.chkFC.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
                this.chkFC.Location = new Point(658, 17);
                this.chkFC.Name = "chkFC";
                this.chkFC.Properties.Caption = "方差";
                this.chkFC.Size = new Size(47, 19);
                this.chkFC.TabIndex = 26;
                this.chkFC.CheckedChanged += new EventHandler(chkFC_CheckedChanged);
                this.chkFC.Click += new EventHandler(chkFC_CheckedChanged);
                // 
                // chkZWS
                // 
                this.chkZWS.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
                this.chkZWS.Location = new Point(219, 41);
                this.chkZWS.Name = "chkZWS";
                this.chkZWS.Properties.Caption = "中位数";
                this.chkZWS.Size = new Size(58, 19);
                this.chkZWS.TabIndex = 24;
                this.chkZWS.CheckedChanged += new EventHandler(chkZWS_CheckedChanged);
                this.chkZWS.Click += new EventHandler(chkZWS_CheckedChanged);
                // 
                // chkZD
                // 
                this.chkZD.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
                this.chkZD.Location = new Point(528, 17);
                this.chkZD.Name = "chkZD";
                this.chkZD.Properties.Caption = "最大";
                this.chkZD.Size = new Size(47, 19);
                this.chkZD.TabIndex = 25;
                this.chkZD.CheckedChanged += new EventHandler(chkZD_CheckedChanged);
                this.chkZD.Click += new EventHandler(chkZD_CheckedChanged);
                // 
                // chkJS
                // 
                this.chkJS.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
                this.chkJS.Location = new Point(169, 41);
                this.chkJS.Name = "chkJS";
                this.chkJS.Properties.Caption = "计数";
                this.chkJS.Size = new Size(46, 19);
                this.chkJS.TabIndex = 23;
                this.chkJS.CheckedChanged += new EventHandler(chkJS_CheckedChanged);
                this.chkJS.Click += new EventHandler(chkJS_CheckedChanged);
                // 
                // chkZX
                // 
                this.chkZX.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
                this.chkZX.Location = new Point(528, 41);
                this.chkZX.Name = "chkZX";
                this.chkZX.Properties.Caption = "最小";
                this.chkZX.Size = new Size(47, 19);
                this.chkZX.TabIndex = 20;
                this.chkZX.CheckedChanged += new EventHandler(chkZX_CheckedChanged);
                this.chkZX.Click += new EventHandler(chkZX_CheckedChanged);
                // 
                // chkZTBZC
                // 
                this.chkZTBZC.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
                this.chkZTBZC.Location = new Point(576, 41);
                this.chkZTBZC.Name = "chkZTBZC";
                this.chkZTBZC.Properties.Caption = "总体标准差";
                this.chkZTBZC.Size = new Size(83, 19);
                this.chkZTBZC.TabIndex = 22;
                this.chkZTBZC.CheckedChanged += new EventHandler(chkZTBZC_CheckedChanged);
                this.chkZTBZC.Click += new EventHandler(chkZTBZC_CheckedChanged);
                // 
                // chkSSPJ
                // 
                this.chkSSPJ.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
                this.chkSSPJ.Location = new Point(219, 17);
                this.chkSSPJ.Name = "chkSSPJ";
                this.chkSSPJ.Properties.Caption = "算术平均";
                this.chkSSPJ.Size = new Size(70, 19);
                this.chkSSPJ.TabIndex = 21;
                this.chkSSPJ.CheckedChanged += new EventHandler(chkSSPJ_CheckedChanged);
                this.chkSSPJ.Click += new EventHandler(chkSSPJ_CheckedChanged);
                // 
                // chkBZC
                // 
                this.chkBZC.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
                this.chkBZC.Location = new Point(576, 17);
                this.chkBZC.Name = "chkBZC";
                this.chkBZC.Properties.Caption = "标准差";
                this.chkBZC.Size = new Size(58, 19);
                this.chkBZC.TabIndex = 19;
                this.chkBZC.CheckedChanged += new EventHandler(chkBZC_CheckedChanged);
                this.chkBZC.Click += new EventHandler(chkBZC_CheckedChanged);
                // 
                // chkQH
                // 
                this.chkQH.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
                this.chkQH.Location = new Point(169, 17);
                this.chkQH.Name = "chkQH";
                this.chkQH.Properties.Caption = "总和";
                this.chkQH.Size = new Size(46, 19);
                this.chkQH.TabIndex = GridDefaultHeight;
                this.chkQH.CheckedChanged += new EventHandler(chkQH_CheckedChanged);
                this.chkQH.Click += new EventHandler(chkQH_CheckedChanged);
                #endregion


                this.pcCheckedList.Margin = new Padding(0);
                // The three-argument Add places the panel at column 0, row 1 of tbPanel's table
                // layout, where Dock Fill makes it fill the cell.
                this.tbPanel.Controls.Add(this.pcCheckedList,0,1);

                // The strip goes into panel1, not tbPanel. Its size and position are computed
                // right after it is added, so they use panel1's current height.
                this.panel1.Controls.Add(this.gcGridCount);

                //精算统计量矩阵层位置大小
                this.gcGridCount.Size = new Size(this.tbPanel.Width - 17, 17); //17列宽是scrol的大小，所以固定
                // The strip's height is 17 and its y position puts its bottom on panel1's bottom
                // edge: with panel1 600 pixels high, y = 600 - 17 = 583. Width follows tbPanel
                // while position follows panel1, so both must already be sized before this runs.
                this.gcGridCount.Location = new Point(0, panel1.Height - gcGridCount.Height);

                // gcStockPool grows to at least panel1's height and never shrinks: a 400-pixel
                // grid in a 600-pixel panel becomes 600, while a 700-pixel one stays 700.
                if (this.gcStockPool.Height < this.panel1.Height)
                    this.gcStockPool.Height = this.panel1.Height;

                // Layout resumes without an immediate pass for pcCheckedList, while pcZQPJ gets
                // one through PerformLayout.
                this.pcCheckedList.ResumeLayout(false);
                this.pcZQPJ.ResumeLayout(false);
                this.pcZQPJ.PerformLayout();
                #region some detail

                ((ISupportInitialize)(this.chkJQPJ.Properties)).EndInit();
                ((ISupportInitialize)(this.chkZTFC.Properties)).EndInit();
                ((ISupportInitialize)(this.chkFC.Properties)).EndInit();
                ((ISupportInitialize)(this.chkZWS.Properties)).EndInit();
                ((ISupportInitialize)(this.chkZD.Properties)).EndInit();
                ((ISupportInitialize)(this.chkJS.Properties)).EndInit();
                ((ISupportInitialize)(this.chkZX.Properties)).EndInit();
                ((ISupportInitialize)(this.chkZTBZC.Properties)).EndInit();
                ((ISupportInitialize)(this.chkSSPJ.Properties)).EndInit();
                ((ISupportInitialize)(this.chkBZC.Properties)).EndInit();
                ((ISupportInitialize)(this.chkQH.Properties)).EndInit();
                ((ISupportInitialize)(this.pcZQPJ)).EndInit();
                ((ISupportInitialize)(this.pcCheckedList)).EndInit();
                ((ISupportInitialize)(this.cbbEditBox.Properties)).EndInit();
                ((System.ComponentModel.ISupportInitialize)(this.gcGridCount)).EndInit();
                ((System.ComponentModel.ISupportInitialize)(this.gvGridCount)).EndInit();
                

                // The cell-draw handlers for both views are attached only after EndInit, so they
                // are not hooked while the views are still initializing.
                this.gvGridCount.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.gvGridCount_CustomDrawCell);
                this.gvStockPool.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.gvStockPool_CustomDrawCell); 
                // When an update changes the focused row's values and moves its position, focus
                // follows that record instead of staying at the old position.
                this.gvStockPool.OptionsBehavior.KeepFocusedRowOnUpdate = true;
                #endregion

                //---用 get service方式获取IApp，提供设置统计量选项、精算状态项等功能
                this.App = ServiceHelper.GetService<CyriTo.IApp>();

                // CheckCount runs on its own background thread, and IsBackground lets the process
                // exit without waiting for it. The thread starts before allDataAcceptIndexHandle
                // is assigned below.
                this.countThread = new Thread(CheckCount);
                this.countThread.IsBackground = true;
                this.countThread.Start();

                // A new AcceptIndexHandle is created on every call and replaces any earlier one in
                // the field. Its AcceptCallBackEvent delivers results to
                // AcceptAllIndexHandle_AcceptCallBackEvent.
                this.allDataAcceptIndexHandle = new AcceptIndexHandle();
                this.allDataAcceptIndexHandle.AcceptCallBackEvent += new AcceptCallBackEventHandle(AcceptAllIndexHandle_AcceptCallBackEvent);
            }
            catch (Exception ex)
            {
                // Logs the message and stack trace at Error scope; the exception is not rethrown.
                LogWriter.Write("数据浏览器：", ex.Message + Environment.NewLine + ex.StackTrace, LogScope.Error);
            }
        }
    }
}
