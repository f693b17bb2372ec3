/*
 * Collects export options for an owner view's grid data and chart, then writes that data to an
 * Excel file through the client export service. The two-argument constructor takes either the
 * owner's selected table or a rounded copy of its whole grid built by GetShowingData, and proposes
 * a save path through SetFileName. Load and the browse button give that path a numbered name when
 * the file is locked. Confirm goes through ExportFunction: it runs function export when that
 * checkbox is enabled and checked, and otherwise runs ExportNormalExcel, which may cap and reverse
 * the table before ExportExcel writes it with header text from the owner. The title list and the
 * "select all" box update each other through the shared _isNotAllChecked flag.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraLayout.Utils;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using CyriTo;
using DraviNix;
using ZalroVo.Model.Constant;
using ZalroVo.Model.Enum;
using ZalroVo.Uctrol.CustomUserControl;
using ZalroVo.Utility;
using ZalroVo.Model;

namespace ZalroVo.Uctrol.PopupWindow
{
    /// <summary>
    /// 文件导出窗体
    /// </summary>
    public class ExportFileWindow : EMBaseForm
    {
        /// <summary>
        /// 最大导出数量
        /// </summary>
        private const UInt16 MaxColumnCount = 255;
        private System.ComponentModel.IContainer components;
        private GroupBox gbSaveFile;
        private GroupBox gbDateSort;
        private TableLayoutPanel tableLayoutPanel1;
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private GroupBox groupBox1;
        private GroupBox groupBox2;
        private SpinEdit lengthUpDown;
        private SpinEdit widthUpDown;
        private Label label2;
        private Label label1;
        private PanelControl panelControl1;
        private GroupBox groupBox4;
        private CheckedListBoxControl ckListBoxTitleControl;
        private CheckEdit chbSelectAll;
        private CheckEdit ckExcelFuc;
        private SaveFileDialog saveFileDialog1;
        private SimpleButton btnBrowserLocal;
        private ComboBoxEdit ddlExportFomat;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private TextEdit txtSavedFilePath;
        private RadioGroup radioContentGrp;
        private RadioGroup radioDateSortGrp;
        private PanelControl panelControl2;
        private SimpleButton btnExportCancel;
        private SimpleButton btnExportConfirm;
        /// <summary>
        /// Bare base name with no folder or extension. SetFileName joins it with the local storage
        /// root and the Excel extension, so it must be set before SetFileName runs.
        /// </summary>
        private string _exportFileName;
        /// <summary>
        /// Table that ExportNormalExcel writes. When the constructor took the owner's selected
        /// table, this field and SelectDataTable point to the same object, so Dispose clears and
        /// disposes that table as well.
        /// </summary>
        private DataTable dataSource;
        private ChartControl _mainFormChart;
        private MacroIndustryView _owner;
        /// <summary>
        /// Rebuilt from scratch on every CheckedColumns read. Callers get this same list object,
        /// and Dispose empties it.
        /// </summary>
        private List<ColumnTitles> _exportColIndexs;
        private DataTable SelectDataTable;
        /// <summary>
        /// Rebuilt on every DicCheckedColumns read. ExportExcel reads that property several times
        /// per export, so each read reflects the current check states.
        /// </summary>
        private Dictionary<ColumnTitles, string> _DicCheckedColumns;

        /// <summary>
        /// 导出格式类型
        /// </summary>
        public ExportFileType ExportType
        {
            // A negative index, meaning nothing is selected, falls back to xls. Otherwise the
            // combo position maps directly onto the enum value.
            get 
            {
                if(ddlExportFomat.SelectedIndex<0)
                {
                    return ExportFileType.xls;
                }

                return (ExportFileType)ddlExportFomat.SelectedIndex;
            }
        }

        /// <summary>
        /// 数据导出内容类型
        /// </summary>
        public DataExportType ExportContentType
        {
            get
            {
                // Radio position 0 is data only and 1 is data with picture.
                return (DataExportType)(byte)radioContentGrp.SelectedIndex;
            }
        }

        /// <summary>
        /// 当前显示页面的图表
        /// </summary>
        public ChartControl MainFormChart
        {
            get
            {
                // Fetched lazily, so a window built with the parameterless constructor still gets
                // the chart once an owner is set.
                if (_mainFormChart == null && _owner != null)
                {
                    _mainFormChart = _owner.PaintChartControl;
                }
                return _mainFormChart;
            }
        }

        /// <summary>
        /// 选择的表格列
        /// </summary>
        public List<ColumnTitles> CheckedColumns
        {
            get
            {
                // Capacity comes from SelectedIndices, which is only a size hint. SelectionMode is
                // None.
                int selectCount = this.ckListBoxTitleControl.SelectedIndices.Count;
                // The list is always new, so a list returned by an earlier read is not changed by
                // later reads, only by Dispose.
                this._exportColIndexs = new List<ColumnTitles>(selectCount);
                // int.Parse throws FormatException if an item value is not an integer string. The
                // order follows CheckedItems.
                foreach (CheckedListBoxItem checkedItem in this.ckListBoxTitleControl.CheckedItems)
                {
                    // Item values "0" to "8" are the ColumnTitles numbers.
                    this._exportColIndexs.Add((ColumnTitles)int.Parse(checkedItem.Value.ToString()));
                }
                return this._exportColIndexs;
            }
        }

        /// <summary>
        /// 选择的表格列
        /// </summary>
        public Dictionary<ColumnTitles, string> DicCheckedColumns
        {
            get
            {
                int selectCount = this.ckListBoxTitleControl.SelectedIndices.Count;
                // Rebuilt on every read. It maps each checked title to its display text.
                this._DicCheckedColumns = new Dictionary<ColumnTitles, string>(selectCount);
                ColumnTitles key;
                foreach (CheckedListBoxItem checkedItem in this.ckListBoxTitleControl.CheckedItems)
                {
                    key = (ColumnTitles)int.Parse(checkedItem.Value.ToString());
                    // Assigning through the indexer means a repeated key overwrites the earlier
                    // text instead of throwing, as Add would.
                    this._DicCheckedColumns[key] = checkedItem.Description;
                }
                return this._DicCheckedColumns;
            }
        }

        /// <summary>
        /// 释放对象资源
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // The data table is cleared and disposed before the controls. This block and the
            // control disposals below run whatever the disposing flag is. Only components depends
            // on it.
            if (this.dataSource != null)
            {
                this.dataSource.Clear();
                this.dataSource.Dispose();
            }

            if (this.gbSaveFile != null) { this.gbSaveFile.Dispose(); }
            if (this.gbDateSort != null) { this.gbDateSort.Dispose(); }
            if (this.tableLayoutPanel1 != null) { this.tableLayoutPanel1.Dispose(); }
            if (this.panelControl2 != null) { this.panelControl2.Dispose(); }
            if (this.btnExportCancel != null) { this.btnExportCancel.Dispose(); }
            if (this.btnExportConfirm != null) { this.btnExportConfirm.Dispose(); }
            if (this.layoutControl1 != null) { this.layoutControl1.Dispose(); }
            if (this.layoutControlGroup1 != null) { this.layoutControlGroup1.Dispose(); }
            if (this.groupBox1 != null) { this.groupBox1.Dispose(); }
            if (this.groupBox2 != null) { this.groupBox2.Dispose(); }
            if (this.lengthUpDown != null) { this.lengthUpDown.Dispose(); }
            if (this.widthUpDown != null) { this.widthUpDown.Dispose(); }
            if (this.label2 != null) { this.label2.Dispose(); }
            if (this.label1 != null) { this.label1.Dispose(); }
            if (this.panelControl1 != null) { this.panelControl1.Dispose(); }
            if (this.groupBox4 != null) { this.groupBox4.Dispose(); }
            if (this.ckListBoxTitleControl != null) { this.ckListBoxTitleControl.Dispose(); }
            if (this.chbSelectAll != null) { this.chbSelectAll.Dispose(); }
            if (this.ckExcelFuc != null) { this.ckExcelFuc.Dispose(); }
            if (this.saveFileDialog1 != null) { this.saveFileDialog1.Dispose(); }
            if (this.btnBrowserLocal != null) { this.btnBrowserLocal.Dispose(); }
            if (this.ddlExportFomat != null) { this.ddlExportFomat.Dispose(); }
            if (this.layoutControlItem1 != null) { this.layoutControlItem1.Dispose(); }
            if (this.txtSavedFilePath != null) { this.txtSavedFilePath.Dispose(); }
            if (this.radioContentGrp != null) { this.radioContentGrp.Dispose(); }
            if (this.radioDateSortGrp != null) { this.radioDateSortGrp.Dispose(); }
            // Because CheckedColumns and DicCheckedColumns hand out these same objects, a caller
            // still holding one sees it emptied after Dispose.
            if (this._exportColIndexs != null) { this._exportColIndexs.Clear(); }
            if (this._DicCheckedColumns != null) { this._DicCheckedColumns.Clear(); }

            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// Places controls in a two-column table. The format combo sits on top, content choice and
        /// picture size on the left, and the title list panel on the right across two rows. Date
        /// sort, the function-export box and the path box each span both columns, with the buttons
        /// at the bottom. Defaults: title items valued "0" to "8" with 2, 3, 4 and 8 checked, a
        /// selection mode of None, function export checked, descending date order, data-only
        /// content, and the size editors disabled.
        /// </summary>
        private void InitializeComponent()
        {
            this.gbSaveFile = new System.Windows.Forms.GroupBox();
            this.txtSavedFilePath = new DevExpress.XtraEditors.TextEdit();
            this.btnBrowserLocal = new DevExpress.XtraEditors.SimpleButton();
            this.gbDateSort = new System.Windows.Forms.GroupBox();
            this.radioDateSortGrp = new DevExpress.XtraEditors.RadioGroup();
            this.ckExcelFuc = new DevExpress.XtraEditors.CheckEdit();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.ckListBoxTitleControl = new DevExpress.XtraEditors.CheckedListBoxControl();
            this.chbSelectAll = new DevExpress.XtraEditors.CheckEdit();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.lengthUpDown = new DevExpress.XtraEditors.SpinEdit();
            this.widthUpDown = new DevExpress.XtraEditors.SpinEdit();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.radioContentGrp = new DevExpress.XtraEditors.RadioGroup();
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.ddlExportFomat = new DevExpress.XtraEditors.ComboBoxEdit();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.btnExportConfirm = new DevExpress.XtraEditors.SimpleButton();
            this.btnExportCancel = new DevExpress.XtraEditors.SimpleButton();
            this.panelControl2 = new DevExpress.XtraEditors.PanelControl();
            this.gbSaveFile.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtSavedFilePath.Properties)).BeginInit();
            this.gbDateSort.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radioDateSortGrp.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ckExcelFuc.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            this.groupBox4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ckListBoxTitleControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chbSelectAll.Properties)).BeginInit();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lengthUpDown.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.widthUpDown.Properties)).BeginInit();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radioContentGrp.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ddlExportFomat.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).BeginInit();
            this.panelControl2.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbSaveFile
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.gbSaveFile, 2);
            this.gbSaveFile.Controls.Add(this.txtSavedFilePath);
            this.gbSaveFile.Controls.Add(this.btnBrowserLocal);
            this.gbSaveFile.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbSaveFile.Location = new System.Drawing.Point(9, 360);
            this.gbSaveFile.Margin = new System.Windows.Forms.Padding(9);
            this.gbSaveFile.Name = "gbSaveFile";
            this.gbSaveFile.Size = new System.Drawing.Size(310, 41);
            this.gbSaveFile.TabIndex = 8;
            this.gbSaveFile.TabStop = false;
            this.gbSaveFile.Text = "导出路径";
            // 
            // txtSavedFilePath
            // 
            this.txtSavedFilePath.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.txtSavedFilePath.Location = new System.Drawing.Point(11, 15);
            this.txtSavedFilePath.Name = "txtSavedFilePath";
            this.txtSavedFilePath.Size = new System.Drawing.Size(229, 21);
            this.txtSavedFilePath.TabIndex = 2;
            // 
            // btnBrowserLocal
            // 
            this.btnBrowserLocal.Location = new System.Drawing.Point(246, 15);
            this.btnBrowserLocal.Name = "btnBrowserLocal";
            this.btnBrowserLocal.Size = new System.Drawing.Size(49, 20);
            this.btnBrowserLocal.TabIndex = 1;
            this.btnBrowserLocal.Text = "...";
            this.btnBrowserLocal.Click += new System.EventHandler(this.btnBrowserLocal_Click);
            // 
            // gbDateSort
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.gbDateSort, 2);
            this.gbDateSort.Controls.Add(this.radioDateSortGrp);
            this.gbDateSort.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbDateSort.Location = new System.Drawing.Point(9, 267);
            this.gbDateSort.Margin = new System.Windows.Forms.Padding(9);
            this.gbDateSort.Name = "gbDateSort";
            this.gbDateSort.Size = new System.Drawing.Size(310, 47);
            this.gbDateSort.TabIndex = 8;
            this.gbDateSort.TabStop = false;
            this.gbDateSort.Text = "日期排序";
            // 
            // radioDateSortGrp
            // 
            this.radioDateSortGrp.EditValue = 0F;
            this.radioDateSortGrp.Location = new System.Drawing.Point(11, 15);
            this.radioDateSortGrp.Name = "radioDateSortGrp";
            this.radioDateSortGrp.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(0F, "日期降序"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(1F, "日期升序")});
            this.radioDateSortGrp.Size = new System.Drawing.Size(284, 27);
            this.radioDateSortGrp.TabIndex = 0;
            // 
            // ckExcelFuc
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.ckExcelFuc, 2);
            this.ckExcelFuc.Dock = System.Windows.Forms.DockStyle.Top;
            this.ckExcelFuc.Location = new System.Drawing.Point(3, 326);
            this.ckExcelFuc.Name = "ckExcelFuc";
            this.ckExcelFuc.Properties.Caption = "使用函数方式导出（Excel数据会自动更新）";
            this.ckExcelFuc.Size = new System.Drawing.Size(322, 19);
            this.ckExcelFuc.TabIndex = 16;
            this.ckExcelFuc.Checked = true;
            // 
            // panelControl1
            // 
            this.panelControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl1.Controls.Add(this.groupBox4);
            this.panelControl1.Controls.Add(this.chbSelectAll);
            this.panelControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelControl1.Location = new System.Drawing.Point(163, 31);
            this.panelControl1.Margin = new System.Windows.Forms.Padding(0);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Padding = new System.Windows.Forms.Padding(9);
            this.tableLayoutPanel1.SetRowSpan(this.panelControl1, 2);
            this.panelControl1.Size = new System.Drawing.Size(165, 227);
            this.panelControl1.TabIndex = 3;
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.ckListBoxTitleControl);
            this.groupBox4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox4.Location = new System.Drawing.Point(9, 28);
            this.groupBox4.Margin = new System.Windows.Forms.Padding(9);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Padding = new System.Windows.Forms.Padding(0);
            this.groupBox4.Size = new System.Drawing.Size(147, 190);
            this.groupBox4.TabIndex = 2;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "所有标题元素";
            // 
            // ckListBoxTitleControl
            // 
            this.ckListBoxTitleControl.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.ckListBoxTitleControl.CheckOnClick = true;
            this.ckListBoxTitleControl.HotTrackSelectMode = DevExpress.XtraEditors.HotTrackSelectMode.SelectItemOptionally;
            this.ckListBoxTitleControl.Items.AddRange(new DevExpress.XtraEditors.Controls.CheckedListBoxItem[] {
            new DevExpress.XtraEditors.Controls.CheckedListBoxItem("0", "国家", System.Windows.Forms.CheckState.Unchecked),
            new DevExpress.XtraEditors.Controls.CheckedListBoxItem("1", "表名", System.Windows.Forms.CheckState.Unchecked),
            new DevExpress.XtraEditors.Controls.CheckedListBoxItem("2", "指标名称", System.Windows.Forms.CheckState.Checked),
            new DevExpress.XtraEditors.Controls.CheckedListBoxItem("3", "频率", System.Windows.Forms.CheckState.Checked),
            new DevExpress.XtraEditors.Controls.CheckedListBoxItem("4", "单位", System.Windows.Forms.CheckState.Checked),
            new DevExpress.XtraEditors.Controls.CheckedListBoxItem("5", "指标ID", System.Windows.Forms.CheckState.Unchecked),
            new DevExpress.XtraEditors.Controls.CheckedListBoxItem("6", "时间区间", System.Windows.Forms.CheckState.Unchecked),
            new DevExpress.XtraEditors.Controls.CheckedListBoxItem("7", "更新时间", System.Windows.Forms.CheckState.Unchecked),
            new DevExpress.XtraEditors.Controls.CheckedListBoxItem("8", "来源", System.Windows.Forms.CheckState.Checked)});
            this.ckListBoxTitleControl.Location = new System.Drawing.Point(10, 17);
            this.ckListBoxTitleControl.Margin = new System.Windows.Forms.Padding(26, 3, 3, 3);
            this.ckListBoxTitleControl.Name = "ckListBoxTitleControl";
            this.ckListBoxTitleControl.Padding = new System.Windows.Forms.Padding(26, 0, 0, 0);
            this.ckListBoxTitleControl.SelectionMode = System.Windows.Forms.SelectionMode.None;
            this.ckListBoxTitleControl.Size = new System.Drawing.Size(122, 162);
            this.ckListBoxTitleControl.TabIndex = 1;
            this.ckListBoxTitleControl.ItemCheck += new DevExpress.XtraEditors.Controls.ItemCheckEventHandler(this.ckListBoxTitleControl_ItemCheck);
            // 
            // chbSelectAll
            // 
            this.chbSelectAll.Dock = System.Windows.Forms.DockStyle.Top;
            this.chbSelectAll.EditValue = true;
            this.chbSelectAll.Location = new System.Drawing.Point(9, 9);
            this.chbSelectAll.Margin = new System.Windows.Forms.Padding(26, 3, 3, 3);
            this.chbSelectAll.Name = "chbSelectAll";
            this.chbSelectAll.Properties.Caption = "包含所有标题元素";
            this.chbSelectAll.Size = new System.Drawing.Size(147, 19);
            this.chbSelectAll.Checked = false;
            this.chbSelectAll.TabIndex = 0;
            this.chbSelectAll.CheckedChanged += new System.EventHandler(this.chbSelectAll_CheckedChanged);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.lengthUpDown);
            this.groupBox2.Controls.Add(this.widthUpDown);
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox2.Location = new System.Drawing.Point(9, 169);
            this.groupBox2.Margin = new System.Windows.Forms.Padding(9);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Padding = new System.Windows.Forms.Padding(0);
            this.groupBox2.Size = new System.Drawing.Size(145, 80);
            this.groupBox2.TabIndex = 2;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "图形大小";
            // 
            // lengthUpDown
            // 
            this.lengthUpDown.EditValue = new decimal(new int[] {
            420,
            0,
            0,
            0});
            this.lengthUpDown.Enabled = false;
            this.lengthUpDown.Location = new System.Drawing.Point(63, 54);
            this.lengthUpDown.Name = "lengthUpDown";
            this.lengthUpDown.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.lengthUpDown.Properties.DisplayFormat.FormatString = "f0";
            this.lengthUpDown.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.lengthUpDown.Properties.EditFormat.FormatString = "f0";
            this.lengthUpDown.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.lengthUpDown.Properties.Mask.EditMask = "f0";
            this.lengthUpDown.Properties.MaxValue = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.lengthUpDown.Size = new System.Drawing.Size(72, 21);
            this.lengthUpDown.TabIndex = 3;
            // 
            // widthUpDown
            // 
            this.widthUpDown.EditValue = new decimal(new int[] {
            560,
            0,
            0,
            0});
            this.widthUpDown.Enabled = false;
            this.widthUpDown.Location = new System.Drawing.Point(63, 20);
            this.widthUpDown.Name = "widthUpDown";
            this.widthUpDown.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.widthUpDown.Properties.DisplayFormat.FormatString = "f0";
            this.widthUpDown.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.widthUpDown.Properties.EditFormat.FormatString = "f0";
            this.widthUpDown.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.widthUpDown.Properties.Mask.EditMask = "f0";
            this.widthUpDown.Properties.MaxValue = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.widthUpDown.Size = new System.Drawing.Size(72, 21);
            this.widthUpDown.TabIndex = 2;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(13, 57);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(29, 12);
            this.label2.TabIndex = 1;
            this.label2.Text = "长度";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(13, 23);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(29, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "宽度";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.radioContentGrp);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(9, 40);
            this.groupBox1.Margin = new System.Windows.Forms.Padding(9);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new System.Windows.Forms.Padding(0);
            this.groupBox1.Size = new System.Drawing.Size(145, 111);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "内容";
            // 
            // radioContentGrp
            // 
            this.radioContentGrp.EditValue = 0F;
            this.radioContentGrp.Location = new System.Drawing.Point(11, 15);
            this.radioContentGrp.Name = "radioContentGrp";
            this.radioContentGrp.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(0F, "数据表"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(1F, "数据表和图形")});
            this.radioContentGrp.Size = new System.Drawing.Size(123, 90);
            this.radioContentGrp.TabIndex = 0;
            this.radioContentGrp.SelectedIndexChanged += new System.EventHandler(this.radioContentGrp_SelectedIndexChanged);
            // 
            // layoutControl1
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.layoutControl1, 2);
            this.layoutControl1.Controls.Add(this.ddlExportFomat);
            this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl1.Location = new System.Drawing.Point(0, 0);
            this.layoutControl1.Margin = new System.Windows.Forms.Padding(0);
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.Root = this.layoutControlGroup1;
            this.layoutControl1.Size = new System.Drawing.Size(328, 31);
            this.layoutControl1.TabIndex = 0;
            this.layoutControl1.Text = "layoutControl1";
            // 
            // ddlExportFomat
            // 
            this.ddlExportFomat.EditValue = "Microsoft Excel";
            this.ddlExportFomat.Location = new System.Drawing.Point(54, 2);
            this.ddlExportFomat.Name = "ddlExportFomat";
            this.ddlExportFomat.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.ddlExportFomat.Properties.Items.AddRange(new object[] {
            "Microsoft Excel"});
            this.ddlExportFomat.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.ddlExportFomat.Size = new System.Drawing.Size(272, 21);
            this.ddlExportFomat.StyleController = this.layoutControl1;
            this.ddlExportFomat.TabIndex = 4;
            this.ddlExportFomat.SelectedIndexChanged += new System.EventHandler(this.ddlExportFomat_SelectedIndexChanged);
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.CustomizationFormText = "layoutControlGroup1";
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.False;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1});
            this.layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup1.Name = "layoutControlGroup1";
            this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup1.Size = new System.Drawing.Size(328, 26);
            this.layoutControlGroup1.Text = "layoutControlGroup1";
            this.layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.ddlExportFomat;
            this.layoutControlItem1.CustomizationFormText = "导出格式";
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(328, 31);
            this.layoutControlItem1.Text = "导出格式";
            this.layoutControlItem1.TextSize = new System.Drawing.Size(48, 14);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 49.76077F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50.23923F));
            this.tableLayoutPanel1.Controls.Add(this.panelControl2, 1, 7);
            this.tableLayoutPanel1.Controls.Add(this.layoutControl1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.groupBox1, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.groupBox2, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.gbDateSort, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.ckExcelFuc, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.panelControl1, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.gbSaveFile, 0, 5);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 8;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 19.86755F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 80.13245F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 98F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 65F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 59F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 13F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 43F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(328, 475);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // btnExportConfirm
            // 
            this.btnExportConfirm.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnExportConfirm.Location = new System.Drawing.Point(167, 3);
            this.btnExportConfirm.Name = "btnExportConfirm";
            this.btnExportConfirm.Size = new System.Drawing.Size(64, 20);
            this.btnExportConfirm.TabIndex = 0;
            this.btnExportConfirm.Text = "确定";
            this.btnExportConfirm.Click += new System.EventHandler(this.btnExportConfirm_Click);
            // 
            // btnExportCancel
            // 
            this.btnExportCancel.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.btnExportCancel.Location = new System.Drawing.Point(237, 3);
            this.btnExportCancel.Name = "btnExportCancel";
            this.btnExportCancel.Size = new System.Drawing.Size(64, 20);
            this.btnExportCancel.TabIndex = 1;
            this.btnExportCancel.Text = "取消";
            this.btnExportCancel.Click += new System.EventHandler(this.btnExportCancel_Click);
            // 
            // panelControl2
            // 
            this.panelControl2.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.tableLayoutPanel1.SetCellPosition(this.panelControl2, new System.Windows.Forms.TableLayoutPanelCellPosition(0, 8)); // .NET moves the span of 2 that overflows at column 1 to the next row (row 8, the 43 px style); mono refuses the overflow
            this.tableLayoutPanel1.SetColumnSpan(this.panelControl2, 2);
            this.panelControl2.Controls.Add(this.btnExportCancel);
            this.panelControl2.Controls.Add(this.btnExportConfirm);
            this.panelControl2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelControl2.Location = new System.Drawing.Point(3, 438);
            this.panelControl2.Name = "panelControl2";
            this.panelControl2.Size = new System.Drawing.Size(322, 34);
            this.panelControl2.TabIndex = 7;
            // 
            // ExportFileWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(214)))), ((int)(((byte)(214)))), ((int)(((byte)(214)))));
            this.ClientSize = new System.Drawing.Size(328, 475);
            this.Controls.Add(this.tableLayoutPanel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ExportFileWindow";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "数据导出";
            this.Load += new System.EventHandler(this.ExportFileWindow_Load);
            this.gbSaveFile.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.txtSavedFilePath.Properties)).EndInit();
            this.gbDateSort.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.radioDateSortGrp.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ckExcelFuc.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ckListBoxTitleControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chbSelectAll.Properties)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lengthUpDown.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.widthUpDown.Properties)).EndInit();
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.radioContentGrp.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ddlExportFomat.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).EndInit();
            this.panelControl2.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// 初始化
        /// </summary>
        public ExportFileWindow()
        {
            // This constructor never sets _owner. Members that read the owner, such as
            // ExportNormalExcel's empty-table fallback, ExportExcel, CheckColumnsItems and the
            // function-export setup in Load, need the two-argument constructor.
            InitializeComponent();
            // Load is also wired in InitializeComponent, so ExportFileWindow_Load is attached
            // twice and runs twice.
            this.Load += new EventHandler(ExportFileWindow_Load);
            this.ShowInTaskbar = false;
        }

        /// <summary>
        /// 将文本框内容滚动到最右边
        /// </summary>
        private void ScrollText2Right()
        {
            // Focus comes first so that moving SelectionStart to the end scrolls a long path and
            // shows the file name. The tooltip then shows the full path.
            txtSavedFilePath.Focus();
            txtSavedFilePath.SelectionStart = txtSavedFilePath.Text.Length;
            txtSavedFilePath.ToolTip = txtSavedFilePath.Text;
        }

        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="owner"></param>
        public ExportFileWindow(string fileName, MacroIndustryView owner)
            : this()
        {
            // Both fields are set before SetFileName below, which builds the path from
            // _exportFileName.
            _owner = owner;
            _exportFileName = fileName;

            // A non-null selection is exported exactly as the owner returns it, without the
            // per-column rounding. Only the fallback goes through GetShowingData.
            this.SelectDataTable = owner.GetSelectedDataTable();
            if (SelectDataTable == null)
            {
                // Rounds each value column with the owner's per-column formats, or with the
                // default format when a column has none.
                this.dataSource = ExportFileWindow.GetShowingData(
                    this._owner._valueGridDataSource,
                    this._owner.NumDataFormats,
                    this._owner._defaultNumDataFormat);
            }
            else
            {
                dataSource = SelectDataTable;
            }

            _mainFormChart = owner.PaintChartControl;
            // Must come after _exportFileName is assigned. It also enables the function-export
            // box, which Load may later disable again.
            SetFileName(ExportFileType.xls);

            // Overrides the designer's CenterParent.
            this.StartPosition = FormStartPosition.CenterScreen;
        }

        /// <summary>
        /// Builds a display copy of the grid data. Column 0 keeps its type. Every other column
        /// becomes double, rounded per column, and cells that are not numeric become DBNull.
        /// dataNumFormat is indexed by column number, so it needs at least as many entries as
        /// sourceDt has columns.
        /// </summary>
        public static DataTable GetShowingData(DataTable sourceDt, FormatEntity[] dataNumFormat, string defaultNumFormat)
        {
            DataTable dt = new DataTable();
            DataColumn dc;
            // sourceDt needs at least one column, because Columns[0] is read unconditionally.
            int colCount = sourceDt.Columns.Count;
            dc = new DataColumn(sourceDt.Columns[0].ColumnName, sourceDt.Columns[0].DataType);
            dt.Columns.Add(dc);
            for (int i = 1; i < colCount; i++)
            {
                dc = new DataColumn(sourceDt.Columns[i].ColumnName, typeof(double));
                dt.Columns.Add(dc);
            }

            int dtRowCount = sourceDt.Rows.Count;
            try
            {
                DataRow dataRow;
                double valueTemp;
                for (int i = 0; i < dtRowCount; i++)
                {
                    dataRow = dt.NewRow();
                    // Column 0, normally the date, is copied unchanged with its original type.
                    dataRow[0] = sourceDt.Rows[i][0];
                    for (int j = 1; j < colCount; j++)
                    {
                        // The cell is parsed from its ToString text in the current culture. DBNull
                        // prints as an empty string, so empty cells fail the parse and become
                        // DBNull. Example: ("2020-01", "3.14159", "abc") with a ReserveLength of 2
                        // on column 1 gives ("2020-01", 3.14, DBNull).
                        if (double.TryParse(sourceDt.Rows[i][j].ToString(), out valueTemp))
                        {
                            // A column without its own format uses the default format string minus
                            // its first character as the decimal count. For example "f2" gives
                            // Math.Round(x, 2).
                            if (!string.IsNullOrEmpty(dataNumFormat[j].Format))
                            {
                                dataRow[j] = Math.Round(valueTemp, dataNumFormat[j].ReserveLength);
                            }
                            else
                            {
                                dataRow[j] = Math.Round(valueTemp, int.Parse(defaultNumFormat.Substring(1)));
                            }
                        }
                        else
                        {
                            dataRow[j] = DBNull.Value;
                        }
                    }
                    dt.Rows.Add(dataRow);
                }
            }
            catch (Exception ex)
            {
                Logger.Write(ex);
                // "throw;" rethrows the original exception after logging, so a failure here
                // reaches the constructor's caller.
                throw;
            }

            return dt;
        }

        /// <summary>
        /// Same conversion as GetShowingData, but each column format is a string such as "f3", and
        /// its digits after the first character give the decimal count, here 3.
        /// </summary>
        public static DataTable GetSelectedData(DataTable sourceDt, string[] dataNumFormat, string defaultNumFormat, GridCell[] selectCells)
        {
            DataTable dt = new DataTable();
            DataColumn dc;
            int colCount = sourceDt.Columns.Count;
            // The layout matches GetShowingData: column 0 keeps its type and all later columns are
            // double.
            dc = new DataColumn(sourceDt.Columns[0].ColumnName, sourceDt.Columns[0].DataType);
            dt.Columns.Add(dc);
            for (int i = 1; i < colCount; i++)
            {
                dc = new DataColumn(sourceDt.Columns[i].ColumnName, typeof(double));
                dt.Columns.Add(dc);
            }

            int dtRowCount = sourceDt.Rows.Count;
            try
            {
                DataRow dataRow;
                double valueTemp;
                for (int i = 0; i < dtRowCount; i++)
                {
                    dataRow = dt.NewRow();
                    dataRow[0] = sourceDt.Rows[i][0];
                    for (int j = 1; j < colCount; j++)
                    {
                        // Non-numeric text becomes DBNull here too, before any format string is
                        // looked at.
                        if (double.TryParse(sourceDt.Rows[i][j].ToString(), out valueTemp))
                        {
                            if (!string.IsNullOrEmpty(dataNumFormat[j]))
                            {
                                // Throws if the part after the first character is not an integer.
                                // The catch below logs it and rethrows.
                                dataRow[j] = Math.Round(valueTemp, int.Parse(dataNumFormat[j].Substring(1)));
                            }
                            else
                            {
                                // The default format is parsed again for every numeric cell. A
                                // default such as "n" with no digits makes int.Parse throw.
                                dataRow[j] = Math.Round(valueTemp, int.Parse(defaultNumFormat.Substring(1)));
                            }
                        }
                        else
                        {
                            dataRow[j] = DBNull.Value;
                        }
                    }
                    dt.Rows.Add(dataRow);
                }
            }
            catch (Exception ex)
            {
                Logger.Write(ex);
                throw;
            }

            return dt;
        }

        /// <summary>
        /// 更改格式类型
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ddlExportFomat_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Rebuilds the path from the stored base name, which replaces any path typed or
            // browsed earlier.
            SetFileName(this.ExportType);

            txtSavedFilePath.Enabled = true;
            this.btnBrowserLocal.Enabled = txtSavedFilePath.Enabled;
            radioContentGrp.Enabled = true;

            // This is always true, so changing the format always re-enables the title list and
            // "select all".
            bool exportToExcelEnabled = true;
            ckListBoxTitleControl.Enabled = exportToExcelEnabled;
            this.chbSelectAll.Enabled = exportToExcelEnabled;
            // This enables the picture-size group box only. The two spin editors keep their own
            // Enabled state, which radioContentGrp_SelectedIndexChanged sets.
            this.groupBox2.Enabled = true;
        }

        private void chbSelectAll_CheckedChanged(object sender, EventArgs e)
        {
            // Disabled state ignores the change, so setting Checked in code while disabled never
            // alters the list.
            if (this.chbSelectAll.Enabled)
            {
                // Only a fully checked state checks every item. Any other state, including
                // Indeterminate, goes to the uncheck branch.
                if (this.chbSelectAll.CheckState == CheckState.Checked)
                {
                    this.ckListBoxTitleControl.CheckAll();
                }
                else
                {
                    if (!this._isNotAllChecked) //退出勾选状态时会再次触发checkAll，造成多选
                    {
                        this.ckListBoxTitleControl.UnCheckAll();
                    }
                }
            }
            // Reset on every call, so the suppression only applies to the one CheckedChanged
            // raised by the item handler.
            this._isNotAllChecked = false;
        }

        /// <summary>
        /// 选择文件路径
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnBrowserLocal_Click(object sender, EventArgs e)
        {
            try
            {
                // Kept so a cancelled dialog restores the old path, and so its bare name seeds the
                // dialog's file name.
                string fileFullName = txtSavedFilePath.Text;
                // Replaces the designer-created dialog field with one supplied by the export
                // service. The finally block disposes whichever object the field holds.
                saveFileDialog1 = DraviNix.ClientCallBack.GetInstance().ExportService.ShowDialog(Path.GetFileNameWithoutExtension(fileFullName));
                // The dialog always starts in the local storage root, whatever folder the current
                // path names.
                saveFileDialog1.InitialDirectory = CsmDefineFloder.LocalStorageRootDir;
                if (this.saveFileDialog1.ShowDialog(this) == DialogResult.OK)
                {
                    string path = this.saveFileDialog1.FileName;
                    // A locked file necessarily exists, so ReName always moves it on to a numbered
                    // name such as "x(0).xlsx".
                    if (IsFileOpen(path))
                    {
                        path = this.ReName(path);
                        this.saveFileDialog1.FileName = path;
                    }
                    txtSavedFilePath.Text = this.saveFileDialog1.FileName;
                }
                else
                {
                    // On cancel the text is rewritten with its earlier value. ScrollText2Right
                    // still runs afterwards.
                    txtSavedFilePath.Text = fileFullName;
                }
                this.ScrollText2Right();
            }
            finally
            {
                // The dialog is created by the export service on each click and disposed here.
                saveFileDialog1.Dispose();
            }
        }

        /// <summary>
        /// 导出文件确定
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnExportConfirm_Click(object sender, EventArgs e)
        {
            this.ExportFunction();
        }

        /// <summary>
        /// Function export. Any exception is swallowed and turns into DialogResult.No instead of an
        /// error message.
        /// </summary>
        private void ExportToExcelWithMacros()
        {
            try
            {
                // The owner's title flags must be updated before the export methods are fetched,
                // so that the function text reflects the chosen rows.
                this.CheckColumnsItems();
                // The owner builds the function text from the title flags that CheckColumnsItems
                // just wrote.
                string method = _owner.GetEdbDataExportMethods();
                // The path, the method text and the literal "=EM_EDB()" are passed to the export
                // service exactly as written here.
                ClientCallBack.GetInstance().ExportService.ExportAsExcelFuc(txtSavedFilePath.Text, method, "=EM_EDB()");
                // Setting DialogResult on a form shown with ShowDialog closes it, so success ends
                // the dialog.
                this.DialogResult = System.Windows.Forms.DialogResult.OK;
            }
            catch
            {
                // No is also a non-None result, so a failed function export also closes a modal
                // dialog.
                this.DialogResult = System.Windows.Forms.DialogResult.No;
            }
        }

        private void ExportFunction()
        {
            // Function export runs only when the box is both enabled and checked. Load disables it
            // for tree types that do not support it, even though it is checked by default.
            if (ckExcelFuc.Enabled && this.ckExcelFuc.Checked)
            {
                // The return keeps the plain export from also running after a function export.
                this.ExportToExcelWithMacros();
                return;
            }
            this.ExportNormalExcel();
        }

        private void CheckColumnsItems()
        {
            // With nothing checked, the owner's previous flags are kept. Otherwise every item is
            // written, both checked and unchecked, keyed by its display text.
            if (this.ckListBoxTitleControl.CheckedItemsCount > 0)
            {
                foreach (CheckedListBoxItem item in this.ckListBoxTitleControl.Items)
                {
                    // Keys are display texts, so the owner's dictionary has to use the same
                    // captions. The indexer adds any caption that is missing.
                    _owner.DicIndicatorItems[item.Description] = item.CheckState == CheckState.Checked;
                }
            }
        }

        /// <summary>
        /// Recursively finds a free name beside the given one. For example "a.xlsx" becomes
        /// "a(0).xlsx", then "a(1).xlsx", "a(2).xlsx", until no such file exists. A path that does
        /// not exist is returned unchanged.
        /// </summary>
        private string ReName(string fileName)
        {
            if (System.IO.File.Exists(fileName))
            {
                string dir = Path.GetDirectoryName(fileName);
                string shortFileName = Path.GetFileNameWithoutExtension(fileName);
                string extension = Path.GetExtension(fileName);
                // Only a name ending in ")" is treated as already numbered. "rep(3)" becomes
                // "rep(4)".
                if (shortFileName[shortFileName.Length - 1] == ')' && shortFileName.Contains("(") && shortFileName.Contains(")"))
                {
                    int start = shortFileName.LastIndexOf('(');
                    int end = shortFileName.LastIndexOf(')');
                    // This takes the text between the last "(" and the last ")". Because the name
                    // ends in ")", end is its final character.
                    string number = shortFileName.Substring(start + 1, end - start - 1);
                    int num;
                    try
                    {
                        // An empty suffix, as in "rep()", also throws here. It takes the -1 path
                        // and becomes "rep()(0)".
                        num = Convert.ToInt32(number);
                    }
                    catch
                    {
                        // A non-numeric suffix becomes -1, so after the increment it is 0 and
                        // falls to the "(0)" branch. "rep(x)" becomes "rep(x)(0)". "rep(-1)" also
                        // gives 0 and becomes "rep(-1)(0)".
                        num = -1;
                    }
                    num++;
                    if (num != 0)
                    {
                        string preFix = shortFileName.Substring(0, start + 1);
                        // The extension is appended here, so the new name already carries it
                        // before Path.Combine.
                        shortFileName = preFix + num + ")" + extension;
                    }
                    else
                    {
                        shortFileName = shortFileName + "(0)" + extension;
                    }
                }
                else
                {
                    shortFileName = shortFileName + "(0)" + extension;
                }
                // Combined with the original folder, so a renamed file stays beside the one it
                // replaces.
                fileName = Path.Combine(dir, shortFileName);
                // The recursion advances one number per existing file. If "a.xlsx" and "a(0).xlsx"
                // both exist, the chain is "a(0).xlsx" and then "a(1).xlsx".
                fileName = ReName(fileName);
            }
            return fileName;
        }

        /// <summary>
        /// Returns true only when the file exists and cannot be opened with the given mode. A
        /// missing file counts as not open. A handle that does open is closed again at once.
        /// </summary>
        public bool IsFileOpen(string filePath)
        {
            // Files that do not exist skip the native call and count as not open.
            if (System.IO.File.Exists(filePath))
            {
                IntPtr vHandle;
                // If the native entry point is unavailable, the check instead opens the file
                // read-write with FileShare.None and disposes it at once. Only an IOException
                // counts as open. Other errors, such as UnauthorizedAccessException, propagate to
                // the caller.
                try { vHandle = _lopen(filePath, 66); }
                catch (Exception ex) when (ex is EntryPointNotFoundException || ex is DllNotFoundException) { try { System.IO.File.Open(filePath, System.IO.FileMode.Open, System.IO.FileAccess.ReadWrite, System.IO.FileShare.None).Dispose(); return false; } catch (System.IO.IOException) { return true; } } // kernel32 absent under mono
                // A handle of -1 is the failure value of _lopen and is taken to mean another
                // process holds the file.
                if (unchecked((int)vHandle.ToInt64()) == -1) return true;
                else CloseHandle(vHandle);
            }
            return false;
        }
        /// <summary>
        /// Native declarations used only by IsFileOpen. The mode value is passed through unchanged.
        /// </summary>
        [DllImport("kernel32.dll")]
        public static extern IntPtr _lopen(string lpPathName, int iReadWrite);
        /// <summary>
        /// 关闭指定句柄
        /// </summary>
        [DllImport("kernel32.dll")]
        public static extern bool CloseHandle(IntPtr hObject);

        /// <summary>
        /// Plain export path. The table may be trimmed and reversed before it is written, and
        /// DialogResult becomes OK only when ExportExcel reports success.
        /// </summary>
        private void ExportNormalExcel()
        {
            // Stays false unless the authentication flag below is read. ExportExcel uses it to
            // build a header that matches the trimmed table.
            bool limited = false;
            // A null source is only logged. The dialog stays open with no result set.
            if (this.dataSource == null)
            {
                Logger.Write("数据为空，无法导出!!!");
                return;
            }

            // An empty selection falls back to a full copy of the owner's grid data, unrounded.
            if (this.dataSource.Rows.Count == 0)
            {
                // Copy keeps the owner's column types and values exactly, so this fallback is not
                // rounded and the owner's table is not touched.
                this.dataSource = _owner._valueGridDataSource.Copy();
            }

            DataRow[] rows = null;
            try
            {
                // Example: with the flag set and 306 columns (a date plus 305 values), the loop
                // below removes the last 5 columns and keeps 301.
                limited = CyriTo.Authentication.LimitExportEDB_300;
                // The count excludes column 0, the date column.
                int columnCount = this.dataSource.Columns.Count - 1;
                if (limited && columnCount > 300)
                {
                    //移除后面的列，导出前面展示列
                    while (this.dataSource.Columns.Count > 300 + 1)
                    {
                        // Columns are removed from dataSource itself, so a later confirm on the
                        // same window sees the trimmed table.
                        this.dataSource.Columns.RemoveAt(this.dataSource.Columns.Count - 1);
                    }
                }
            }
            catch 
            {
                throw;
            }
            finally
            {
                if (rows != null)
                {
                    Array.Clear(rows, 0, rows.Length);
                }
            }
            
            try
            {
                // Index 1 is "日期升序". The source is taken to be in descending order, which is the
                // default choice, so it is reversed only for ascending.
                DataTable exportTable = this.dataSource;
                if (this.radioDateSortGrp.SelectedIndex == 1)
                {
                    // The copy is what gets reversed, so dataSource keeps its order for any later
                    // confirm or for a change back to descending.
                    exportTable = UtilityDataHelp.ReverseDataTable(this.dataSource.Copy());
                }
                // A false result, from a logged exception or a chart that is not ready, leaves
                // DialogResult unset and the window open.
                bool flag = this.ExportExcel(exportTable, limited);
                if (flag)
                {
                    this.DialogResult = System.Windows.Forms.DialogResult.OK;
                }
            }
            catch (Exception err)
            {
                throw err;
            }
        }

        /// <summary>
        /// 切换内容类型
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void radioContentGrp_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Picture size editors are enabled only for the data-with-picture choice. Function
            // export also needs the first format entry.
            byte index = (byte)radioContentGrp.SelectedIndex;
            DataExportType exportType = (DataExportType)(byte)index;
            // This is always true, so the title list, "select all" and date sort are re-enabled on
            // every content change.
            bool isDataExport = true;

            ckListBoxTitleControl.Enabled = isDataExport;

            this.chbSelectAll.Enabled = isDataExport;
            this.radioDateSortGrp.Enabled = isDataExport;

            // A format combo with no selection, index -1, disables function export.
            this.ckExcelFuc.Enabled = isDataExport && ddlExportFomat.SelectedIndex == 0;

            bool isDataAndPictureExport = !(exportType == DataExportType.Data);
            this.widthUpDown.Enabled = isDataAndPictureExport;
            this.lengthUpDown.Enabled = isDataAndPictureExport;
        }

        /// <summary>
        /// 取消按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnExportCancel_Click(object sender, EventArgs e)
        {
            // Closing without setting DialogResult makes a ShowDialog caller receive Cancel.
            this.Close();
        }

        /// <summary>
        /// 测试获取2003版去Excel文件的扩展名,如果测试当前需要安装的是Excel2003,但是本机却安装的是Excel2007或者是新版本
        /// </summary>
        /// <param name="extension">返回用于测试的扩展名</param>
        /// <param name="fileFilter">返回获取文件的文件扩存名</param>
        /// <returns></returns>
        private static bool TryGetExcelExtension(out string extension, out string fileFilter)
        {
            // Both out values are assigned in every branch, so the method always returns true.
            extension = string.Empty;

            // Only a flag of exactly 1 selects the xls pair. Any other value, negatives included,
            // gives xlsx.
            int existsFlag = DraviNix.ClientCallBack.GetInstance().ExportService.ExistsRegedit();
            switch (existsFlag)
            {
                case 1:

                    extension = "xls";
                    fileFilter = "Excel 97~2003 工作薄(*.xls)|*.xls";
                    break;
                default:

                    extension = "xlsx";
                    fileFilter = "Excel 工作薄(*.xlsx)|*.xlsx";
                    break;
            }

            return true;
        }

        /// <summary>
        /// 根据格式设置地址栏对应的扩展名及保存地址文本框的值
        /// </summary>
        /// <param name="type"></param>
        private void SetFileName(ExportFileType type)
        {
            string extension;
            string fileFilter;
            if (TryGetExcelExtension(out extension, out fileFilter))
            {
                // Example: for the base name "GDP" and extension "xlsx", the path is the storage
                // root, the platform separator, then "GDP.xlsx".
                this.txtSavedFilePath.EditValue = string.Format("{0}{1}{2}.{3}", CsmDefineFloder.LocalStorageRootDir, Path.DirectorySeparatorChar, this._exportFileName, extension);
            }

            // Reads EditValue just after setting it, so it is never null here.
            string newFileName = this.txtSavedFilePath.EditValue.ToString();
            // Only a locked file gets renamed here. An existing file that can be opened keeps its
            // name.
            if (this.IsFileOpen(newFileName))
            {
                newFileName = this.ReName(newFileName);
                this.txtSavedFilePath.Text = newFileName;
            }

            // This runs in the constructor before Load, so Load's tree-type check afterwards
            // decides the final state of the box.
            this.ckExcelFuc.Enabled = true;
            this.ScrollText2Right();
        }
        /// <summary>      
        /// 获取指定Mime的编码类型      
        /// </summary>      
        /// <param name="mimeType"></param>      
        /// <returns></returns>      
        private static System.Drawing.Imaging.ImageCodecInfo GetImageCodeInfo(string mimeType)
        {
            // Returns null when no encoder matches the MIME type.
            System.Drawing.Imaging.ImageCodecInfo[] CodecInfo = System.Drawing.Imaging.ImageCodecInfo.GetImageEncoders();
            // Encoders are scanned in order and the first exact, case-sensitive MIME match is
            // returned.
            for (int i = 0; i < CodecInfo.Length; i++)
            {
                if (CodecInfo[i].MimeType == mimeType)
                {
                    return CodecInfo[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Passed as the thumbnail abort callback. Its constant false means never abort.
        /// </summary>
        private bool CallBack()
        {
            return false;
        }

        /// <summary>
        /// Returns a new Bitmap of the requested size, or null when no GIF encoder is installed.
        /// The caller owns the returned image.
        /// </summary>
        public Image ResizePic(Image oldImg, int ThumbnailImageWidth, int ThumbnailImageHeight)
        {
            // The abort callback always returns false, so thumbnail creation is never cut short.
            Image targetImg = oldImg.GetThumbnailImage(ThumbnailImageWidth, ThumbnailImageHeight, new Image.GetThumbnailImageAbort(CallBack), new IntPtr());
            //设置压缩质量     
            System.Drawing.Imaging.ImageCodecInfo info = GetImageCodeInfo("image/gif");
            // The quality parameter is built only on this branch. When no GIF encoder exists,
            // ExportExcel receives null as the thumbnail.
            if (info != null)
            {
                System.Drawing.Imaging.EncoderParameters eps = new System.Drawing.Imaging.EncoderParameters(1);
                eps.Param[0] = new System.Drawing.Imaging.EncoderParameter(System.Drawing.Imaging.Encoder.Quality, (long)100);
                // The copy stays valid after the thumbnail is released.
                Bitmap b = new Bitmap(targetImg);
                eps.Dispose();
                eps = null;
                return b;
            }
            return (null);
        }
        /// <summary>
        /// 导出Excel
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="limited"></param>
        /// <returns></returns>
        private bool ExportExcel(DataTable dt, bool limited)
        {
            // This starts true, so a content type that matches neither case below returns true
            // without writing anything.
            bool result = true;
            try
            {
                string filePath = this.txtSavedFilePath.Text;

                string htmlHeader;

                switch (this.ExportContentType)
                {
                    case DataExportType.Data:
                        // The header text is rebuilt from the current check states and the column
                        // limit, so it matches the possibly trimmed table.
                        htmlHeader = this._owner.GetHtmlHeader(DicCheckedColumns,limited);
                        // Data only: the table starts at cell offset (0,0).
                        DataTableData headerData = new DataTableData(dt, new Point(0, 0), ExportSourceType.Excel);
                        // The empty string fills the image argument of the data-only export.
                        ClientCallBack.GetInstance().ExportService.ExportDataTableToExcel(headerData, htmlHeader, "", this.txtSavedFilePath.Text, true);
                        break;
                    case DataExportType.DataPicture:
                        // Redraws the chart only if it can be initialised and is flagged for
                        // repaint. If the flag is still set afterwards, the image path is skipped
                        // and the user is told to prepare the chart first.
                        if (this._owner.TryInitChart() && this._owner._isNeedRePaint)
                        {
                            this._owner.DrawChart();
                        }
                        if (!this._owner._isNeedRePaint)
                        {
                            //图片尺寸在界面上调整
                            using (Image img = this.MainFormChart.EdbEMChart.GetImage)
                            {
                                // Width and height come from the spin editors, which are capped at
                                // 1000. The defaults are 560 by 420.
                                Size picSize = new Size(decimal.ToInt32(this.widthUpDown.Value), decimal.ToInt32(this.lengthUpDown.Value));
                                Image imgThumbnail = this.ResizePic(img, picSize.Width, picSize.Height);
                                this._owner.GetNormalColumnTitles(DicCheckedColumns, limited);
                                htmlHeader = this._owner.GetHtmlHeader(DicCheckedColumns,limited);
                                // With a picture the table moves to (1,1) and the image is placed
                                // at (5,5).
                                headerData = new DataTableData(dt, new Point(1, 1), ExportSourceType.Excel);
                                ImageData imgData = new ImageData(imgThumbnail, 0, new Point(5, 5));
                                ClientCallBack.GetInstance().ExportService.ExportDataTableToExcel(headerData, htmlHeader, imgData, this.txtSavedFilePath.Text, true);
                            }
                        }
                        else
                        {
                            // Returning false keeps the dialog open so the user can prepare the
                            // chart and confirm again.
                            CustomEMMessageBox.Show("请切换至图形Tab页并设置好图形再导出。", MessageBoxFormType.SuccessOkOnly);
                            result = false;
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and reported only through the false result, and nothing is
                // shown to the user.
                Logger.Write(ex);
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Returns an empty table when the title count does not match the column count. Otherwise
        /// every cell is copied as a string.
        /// </summary>
        private DataTable CreatWordDataSource(DataTable olderDt, string[] titles)
        {
            DataTable dt = new DataTable();
            int colCount = olderDt.Columns.Count;
            int rowCount = olderDt.Rows.Count;
            // Example: three titles for a four-column table give an empty table with no columns.
            if (titles.Length != colCount)
            {
                return dt;
            }

            foreach (string temp in titles)
            {
                // DataColumnCollection.Add throws DuplicateNameException on a repeated title, so
                // titles must be distinct.
                dt.Columns.Add(temp, typeof(string));
            }

            string[] strs;
            for (int i = 0; i < rowCount; i++)
            {
                strs = new string[colCount];
                strs[0] = olderDt.Rows[i][0].ToString();
                for (int j = 1; j < colCount; j++)
                {
                    strs[j] = olderDt.Rows[i][j].ToString();
                }
                dt.Rows.Add(strs);
            }

            return dt;
        }

        /// <summary>
        /// 导出到剪贴板
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        private bool ExportCutBoard(DataTable dt)
        {
            bool result = true;
            try
            {
                // Only data-only content, index 0, copies anything. Other choices still return
                // true.
                if (this.radioContentGrp.SelectedIndex == 0)
                {
                    this.DataTableToString(dt, " ");
                }
            }
            catch
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// dataTable 转字符串
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="strSplitChar"></param>
        /// <returns></returns>
        public void DataTableToString(DataTable dt, string strSplitChar)
        {
            // Any failure, including clipboard access, is logged and not rethrown.
            try
            {
                // Titles are built with limited set to false, so the header length does not depend
                // on the export column cap.
                string[] dataItemColumnNames = _owner.GetNormalColumnTitles(DicCheckedColumns, false);

                // "Date" replaces the first title. A null array goes on to string.Join, which
                // throws, and the catch below logs it.
                if (dataItemColumnNames != null && dataItemColumnNames.Length > 0)
                {
                    //替换第一列的显示名称
                    dataItemColumnNames[0] = "Date";
                }

                #region 拼接列

                using (StringWriter m_StringWriter = new StringWriter())
                {
                    // Example: titles ["Date", "GDP"] joined with " " give the line "Date GDP".
                    string columStr = string.Join(strSplitChar, dataItemColumnNames);

                    m_StringWriter.WriteLine(columStr);
                    #endregion

                    #region 拼接资料

                    StringBuilder sb = new StringBuilder(columStr.Length);
                    foreach (DataRow row in dt.Rows)
                    {
                        // The builder is reset and reused for each row instead of being
                        // reallocated.
                        sb.Length = 0;

                        // Iterates by header count, so dt needs at least as many columns as there
                        // are titles. Null cells become empty fields.
                        for (int i = 0; i < dataItemColumnNames.Length; i++)
                        {
                            if (row.IsNull(i))
                            {
                                sb.Append(string.Empty);
                            }
                            else
                            {
                                string rowdata = row[i].ToString();
                                sb.Append(rowdata);
                            }

                            if (i != dataItemColumnNames.Length - 1)
                            {
                                sb.Append(strSplitChar);
                            }                            
                        }
                        m_StringWriter.WriteLine(sb.ToString());
                    }
                    #endregion

                    // Clipboard.SetText needs an STA thread. Its exceptions end up in the catch
                    // below.
                    Clipboard.SetText(m_StringWriter.ToString());
                }
            }
            catch (Exception ex)
            {
                Logger.Write(ex);
            }
        }

        /// <summary>
        /// 加载事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ExportFileWindow_Load(object sender, EventArgs e)
        {
            AppRender.AddToRender(this, true);
            this.ScrollText2Right();

            string fileName = this.txtSavedFilePath.Text;
            // Load runs twice, so the second pass sees the already renamed path and renames again
            // only if that file is locked too.
            if (IsFileOpen(fileName))
            {
                fileName = this.ReName(fileName);
                this.txtSavedFilePath.Text = fileName;
            }

            if (this._owner != null)
            {
                //导出函数需要特殊处理的品种栏目
                bool isDataTreeNode = MongoDBConstant.ShowFunctionExportButton(_owner.TreeType);
                // Checked, Enabled and Visible take the same value, so a hidden box can never be
                // checked and route the export to ExportToExcelWithMacros.
                this.ckExcelFuc.Checked = isDataTreeNode;
                this.ckExcelFuc.Enabled = isDataTreeNode;
                this.ckExcelFuc.Visible = isDataTreeNode;
            }
        }

        /// <summary>
        /// Set by the item handler when only some items are checked. It lets the "select all"
        /// handler tell a user click apart from the uncheck that the item handler causes.
        /// </summary>
        private bool _isNotAllChecked;
        private void ckListBoxTitleControl_ItemCheck(object sender, DevExpress.XtraEditors.Controls.ItemCheckEventArgs e)
        {
            // Assumes CheckedItemsCount already includes the item being toggled. If it did not,
            // the "select all" box would lag one click behind.
            int selectcount = this.ckListBoxTitleControl.CheckedItemsCount;
            int count = this.ckListBoxTitleControl.Items.Count;
            // A partial selection must not be wiped out. Unchecking "select all" from here would
            // otherwise call UnCheckAll and clear the items the user just picked.
            if (selectcount > 0 && selectcount < count)
            {
                // Example: with 9 items and 4 checked, the flag is set and "select all" is set to
                // false. Its handler then skips UnCheckAll and clears the flag.
                this._isNotAllChecked = true;
            }

            //当有选项未选择时，对包含所有选项的编辑器取消选中状态
            this.chbSelectAll.Checked = (selectcount == count) ? true : false;
        }
    }
}
