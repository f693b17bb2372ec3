/*
 * Exports the owner view's grid data to an Excel file. Besides the plain table it can add a
 * resized chart image, or it can produce a formula-based workbook instead. The two-argument
 * constructor picks the data: the owner's selected table if there is one, otherwise the whole grid
 * rounded by GetShowingData. It then builds a default save path through SetFileName. On Load the
 * buttons are initialized, formula export is gated by the owner's tree type, and any saved
 * settings override the defaults; "set default" and "reset" write or remove those settings,
 * storing the checked titles as a bitmap of list positions. Confirm runs ExportFunction, which
 * picks the formula or the normal route and sets DialogResult, while path fields avoid files held
 * open elsewhere through IsFileOpen and recursive ReName numbering.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using System.Data;
using ZalroVo.Model;
using System.IO;
using System.Drawing.Imaging;
using ZalroVo.Model.Entity;
using CyriTo;
using ZalroVo.Model.Constant;
using ZalroVo.Uctrol.CustomUserControl;
using ZalroVo.Model.Enum;
using ZalroVo.DAL;
using DraviNix;
using System.Runtime.InteropServices;
using ZalroVo.Utility;
using System.IO.MemoryMappedFiles;

namespace ZalroVo.Uctrol.PopupWindow
{
    /// <summary>
    /// 数据导出窗口
    /// </summary>

    public partial class ExportForm : CyriTo.EMBaseForm
    {
        private const ushort MaxColumnCount = 255; // 每页(sheet)支持的最大列数(指扣掉第一列日期后的最大可放入数)

        private ImageButton btnBrowserLocal;

        private ImageButton btnExportCancel;

        private ImageButton btnExportConfirm;

        private ImageButton btnReset;

        private ImageButton btnSetDefault;

        private CheckEdit chkAllTitles;

        private CheckEdit chkExcelFuc;

        private CheckEdit chkShowImage;

        private System.ComponentModel.IContainer components;

        private CheckedListBoxControl ckListBoxTitleControl;

        private ComboBoxEdit ddlExportFomat;

        /// <summary>
        /// Bare file name from the constructor; SetFileName joins it with the local storage root
        /// and the Excel extension reported by the export service.
        /// </summary>
        private String _exportFileName;

        private GroupBox gbDateSort;

        private GroupBox groupBox2;

        private GroupBox groupBox4;

        private SpinEdit imgHeigh;

        private SpinEdit imgWidth;

        private Label label1;

        private Label label2;

        private Label label3;

        private Label label4;

        /// <summary>
        /// Holds either the owner's selected table or a rounded copy of the whole grid;
        /// ExportNormalExcel may replace it with a grid copy and trim columns from its right end.
        /// </summary>
        private DataTable dataSource;  // 第一列为日期

        private ZalroVo.Uctrol.CustomUserControl.ChartControl _mainFormChart = null; // 获取主界面报表

        /// <summary>
        /// Owning view that supplies data, chart, headers and tree type; ExportForm_Load and
        /// btnReset_Click allow it to be null, but the export methods read it directly, so
        /// exporting expects the two-argument constructor.
        /// </summary>
        MacroIndustryView _owner;

        /// <summary>
        /// Rebuilt from the checked list items on every read of CheckedColumns.
        /// </summary>
        private List<ZalroVo.Model.Enum.ColumnTitles> _exportColIndexs;

        private Panel panel1, panel2, panel3, panel4, panel5;

        private RadioGroup radioDateSortGrp;

        private SaveFileDialog saveFileDialog1;

        private TextEdit txtSavedFilePath;

        /// <summary>
        /// Set by ckListBoxTitleControl_ItemCheck and cleared by chbSelectAll_CheckedChanged after
        /// one use; it tells the "all" handler that the change came from a single item.
        /// </summary>
        private bool _isNotAllChecked = false;

        /// <summary>
        /// Filled during ExportForm_Load when a saved settings file can be read.
        /// </summary>
        private ExportSetting _settingData;

        /// <summary>
        /// Result of the owner's GetSelectedDataTable; null means there is no selection and the
        /// whole grid is exported.
        /// </summary>
        private DataTable SelectDataTable;

        /// <summary>
        /// Rebuilt from the checked list items on every read of DicCheckedColumns; keys are
        /// ColumnTitles values and values are item captions.
        /// </summary>
        private Dictionary<ColumnTitles, string> _DicCheckedColumns;

        /// <summary>
        /// Win32 file open used only by IsFileOpen to probe whether another process holds a file;
        /// it returns -1 as the handle on failure.
        /// </summary>
        [DllImport("kernel32.dll")]
        public static extern IntPtr _lopen(string lpPathName, int iReadWrite);

        /// <summary>
        /// Releases a handle obtained from _lopen so the probe leaves no handle behind.
        /// </summary>
        [DllImport("kernel32.dll")]
        public static extern bool CloseHandle(IntPtr hObject);
        /// <summary>
        /// Clears and disposes the data table, disposes each designer control that is set, and
        /// empties the two column collections; the components container is disposed only when
        /// disposing is true, before the base form is disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (dataSource != null)
            {
                dataSource.Clear();
                dataSource.Dispose();
            }
            if (gbDateSort != null)
            {
                gbDateSort.Dispose();
            }
            if (btnExportCancel != null)
            {
                btnExportCancel.Dispose();
            }
            if (btnExportConfirm!=null)
            {
                btnExportConfirm.Dispose();
            }
            if (gbDateSort!=null)
            {
                gbDateSort.Dispose();
            }
            if (groupBox2!=null)
            {
                groupBox2.Dispose();
            }
            if (imgHeigh != null)
            {
                imgHeigh.Dispose();
            }
            if (imgWidth!=null)
            {
                imgWidth.Dispose();
            }
            if (label2!=null)
            {
                label2.Dispose();
            }
            if (label1!=null)
            {
                label1.Dispose();
            }
            if (groupBox4!=null)
            {
                groupBox4.Dispose();
            }
            if (ckListBoxTitleControl!=null)
            {
                ckListBoxTitleControl.Dispose();
            }
            if (chkAllTitles!=null)
            {
                chkAllTitles.Dispose();
            }
            if (chkExcelFuc!=null)
            {
                chkExcelFuc.Dispose();
            }
            if (saveFileDialog1!=null)
            {
                saveFileDialog1.Dispose();
            }
            if (btnBrowserLocal!=null)
            {
                btnBrowserLocal.Dispose();
            }
            if (ddlExportFomat!=null)
            {
                ddlExportFomat.Dispose();
            }
            if (txtSavedFilePath!=null)
            {
                txtSavedFilePath.Dispose();
            }
            if (chkShowImage!=null)
            {
                chkShowImage.Dispose();
            }
            if (radioDateSortGrp!=null)
            {
                radioDateSortGrp.Dispose();
            }
            if (_exportColIndexs!=null)
            {
                _exportColIndexs.Clear();   
            }
            if (_DicCheckedColumns!=null)
            {
                _DicCheckedColumns.Clear();
            }
            if (panel1!=null)
            {
                panel1.Dispose();
            }
            if (panel2!=null)
            {
                panel2.Dispose();
            }
            if (disposing && (components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. Each title item carries an integer ColumnTitles value and a caption,
        /// and the value differs from its list position: position 0 holds value 2 and position 8
        /// holds value 1. CheckedColumns and DicCheckedColumns read the values, while the settings
        /// bitmap and btnReset_Click use positions.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel5 = new System.Windows.Forms.Panel();
            this.ddlExportFomat = new DevExpress.XtraEditors.ComboBoxEdit();
            this.panel3 = new System.Windows.Forms.Panel();
            this.txtSavedFilePath = new DevExpress.XtraEditors.TextEdit();
            this.label2 = new System.Windows.Forms.Label();
            this.chkExcelFuc = new DevExpress.XtraEditors.CheckEdit();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.ckListBoxTitleControl = new DevExpress.XtraEditors.CheckedListBoxControl();
            this.panel4 = new System.Windows.Forms.Panel();
            this.chkAllTitles = new DevExpress.XtraEditors.CheckEdit();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.imgHeigh = new DevExpress.XtraEditors.SpinEdit();
            this.imgWidth = new DevExpress.XtraEditors.SpinEdit();
            this.chkShowImage = new DevExpress.XtraEditors.CheckEdit();
            this.gbDateSort = new System.Windows.Forms.GroupBox();
            this.radioDateSortGrp = new DevExpress.XtraEditors.RadioGroup();
            this.label1 = new System.Windows.Forms.Label();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.btnExportCancel = new ImageButton();
            this.btnExportConfirm = new ImageButton();
            this.btnReset = new ImageButton();
            this.btnSetDefault = new ImageButton();
            this.btnBrowserLocal = new ImageButton();
            this.panel2.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ddlExportFomat.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSavedFilePath.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkExcelFuc.Properties)).BeginInit();
            this.groupBox4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ckListBoxTitleControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkAllTitles.Properties)).BeginInit();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.imgHeigh.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgWidth.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkShowImage.Properties)).BeginInit();
            this.gbDateSort.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radioDateSortGrp.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(195)))), ((int)(((byte)(195)))), ((int)(((byte)(195)))));
            this.panel2.Controls.Add(this.btnExportCancel);
            this.panel2.Controls.Add(this.btnExportConfirm);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(0, 526);
            this.panel2.Margin = new System.Windows.Forms.Padding(0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(413, 39);
            this.panel2.TabIndex = 1;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(237)))), ((int)(((byte)(237)))));
            this.panel1.Controls.Add(this.panel5);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Controls.Add(this.ddlExportFomat);
            this.panel1.Controls.Add(this.btnReset);
            this.panel1.Controls.Add(this.btnSetDefault);
            this.panel1.Controls.Add(this.panel3);
            this.panel1.Controls.Add(this.btnBrowserLocal);
            this.panel1.Controls.Add(this.txtSavedFilePath);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.chkExcelFuc);
            this.panel1.Controls.Add(this.groupBox4);
            this.panel1.Controls.Add(this.groupBox2);
            this.panel1.Controls.Add(this.gbDateSort);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(413, 565);
            this.panel1.TabIndex = 1;
            // 
            // panel5
            // 
            this.panel5.BackColor = System.Drawing.Color.DarkGray;
            this.panel5.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.panel5.Location = new System.Drawing.Point(27, 471);
            this.panel5.Margin = new System.Windows.Forms.Padding(0);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(358, 1);
            this.panel5.TabIndex = 16;
            // 
            // ddlExportFomat
            // 
            this.ddlExportFomat.EditValue = "Microsoft Excel";
            this.ddlExportFomat.Location = new System.Drawing.Point(73, 15);
            this.ddlExportFomat.Name = "ddlExportFomat";
            this.ddlExportFomat.Properties.Appearance.BackColor = System.Drawing.Color.White;
            this.ddlExportFomat.Properties.Appearance.Options.UseBackColor = true;
            this.ddlExportFomat.Properties.AutoHeight = false;
            this.ddlExportFomat.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.ddlExportFomat.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.ddlExportFomat.Properties.Items.AddRange(new object[] {
            "Microsoft Excel"});
            this.ddlExportFomat.Properties.ReadOnly = true;
            this.ddlExportFomat.Size = new System.Drawing.Size(322, 23);
            this.ddlExportFomat.TabIndex = 15;
            this.ddlExportFomat.SelectedIndexChanged += new System.EventHandler(this.ddlExportFomat_SelectedIndexChanged);
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(237)))), ((int)(((byte)(237)))));
            this.panel3.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.panel3.Location = new System.Drawing.Point(21, 463);
            this.panel3.Margin = new System.Windows.Forms.Padding(0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(370, 1);
            this.panel3.TabIndex = 11;
            // 
            // txtSavedFilePath
            // 
            this.txtSavedFilePath.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.txtSavedFilePath.Location = new System.Drawing.Point(80, 421);
            this.txtSavedFilePath.Name = "txtSavedFilePath";
            this.txtSavedFilePath.Properties.Appearance.BackColor = System.Drawing.Color.White;
            this.txtSavedFilePath.Properties.Appearance.Options.UseBackColor = true;
            this.txtSavedFilePath.Properties.AutoHeight = false;
            this.txtSavedFilePath.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.txtSavedFilePath.Size = new System.Drawing.Size(208, 23);
            this.txtSavedFilePath.TabIndex = 9;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.ForeColor = System.Drawing.Color.Black;
            this.label2.Location = new System.Drawing.Point(21, 426);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(53, 12);
            this.label2.TabIndex = 8;
            this.label2.Text = "导出路径";
            // 
            // chkExcelFuc
            // 
            this.chkExcelFuc.Location = new System.Drawing.Point(23, 392);
            this.chkExcelFuc.Name = "chkExcelFuc";
            this.chkExcelFuc.Properties.Appearance.ForeColor = System.Drawing.SystemColors.WindowText;
            this.chkExcelFuc.Properties.Appearance.Options.UseForeColor = true;
            this.chkExcelFuc.Properties.Caption = "使用函数方式导出（Excel 数据会自动更新）";
            this.chkExcelFuc.Size = new System.Drawing.Size(258, 19);
            this.chkExcelFuc.TabIndex = 7;
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.ckListBoxTitleControl);
            this.groupBox4.Controls.Add(this.panel4);
            this.groupBox4.Controls.Add(this.chkAllTitles);
            this.groupBox4.Location = new System.Drawing.Point(21, 203);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(370, 164);
            this.groupBox4.TabIndex = 6;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "所有标题元素";
            // 
            // ckListBoxTitleControl
            // 
            this.ckListBoxTitleControl.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(237)))), ((int)(((byte)(237)))));
            this.ckListBoxTitleControl.Appearance.Options.UseBackColor = true;
            this.ckListBoxTitleControl.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ckListBoxTitleControl.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.ckListBoxTitleControl.CheckOnClick = true;
            this.ckListBoxTitleControl.ColumnWidth = 113;
            this.ckListBoxTitleControl.HotTrackSelectMode = DevExpress.XtraEditors.HotTrackSelectMode.SelectItemOnClick;
            this.ckListBoxTitleControl.ItemHeight = 30;
            this.ckListBoxTitleControl.Items.AddRange(new DevExpress.XtraEditors.Controls.CheckedListBoxItem[] {
            new DevExpress.XtraEditors.Controls.CheckedListBoxItem(2, "指标名称",System.Windows.Forms.CheckState.Checked),
            new DevExpress.XtraEditors.Controls.CheckedListBoxItem(4, "单位",System.Windows.Forms.CheckState.Checked),
            new DevExpress.XtraEditors.Controls.CheckedListBoxItem(0, "国家"),
            new DevExpress.XtraEditors.Controls.CheckedListBoxItem(5, "指标ID"),
            new DevExpress.XtraEditors.Controls.CheckedListBoxItem(6, "时间区间"),
            new DevExpress.XtraEditors.Controls.CheckedListBoxItem(7, "更新时间"),
            new DevExpress.XtraEditors.Controls.CheckedListBoxItem(3, "频率",System.Windows.Forms.CheckState.Checked),
            new DevExpress.XtraEditors.Controls.CheckedListBoxItem(8, "来源",System.Windows.Forms.CheckState.Checked),
            new DevExpress.XtraEditors.Controls.CheckedListBoxItem(1, "表名")});
            this.ckListBoxTitleControl.Location = new System.Drawing.Point(23, 63);
            this.ckListBoxTitleControl.MultiColumn = true;
            this.ckListBoxTitleControl.Name = "ckListBoxTitleControl";
            this.ckListBoxTitleControl.SelectionMode = System.Windows.Forms.SelectionMode.MultiSimple;
            this.ckListBoxTitleControl.Size = new System.Drawing.Size(341, 95);
            this.ckListBoxTitleControl.TabIndex = 13;
            this.ckListBoxTitleControl.ItemCheck += new DevExpress.XtraEditors.Controls.ItemCheckEventHandler(this.ckListBoxTitleControl_ItemCheck);
            // 
            // panel4
            // 
            this.panel4.BackColor = System.Drawing.Color.DarkGray;
            this.panel4.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.panel4.Location = new System.Drawing.Point(6, 55);
            this.panel4.Margin = new System.Windows.Forms.Padding(0);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(358, 1);
            this.panel4.TabIndex = 12;
            // 
            // chkAllTitles
            // 
            this.chkAllTitles.Location = new System.Drawing.Point(25, 28);
            this.chkAllTitles.Name = "chkAllTitles";
            this.chkAllTitles.Properties.Appearance.ForeColor = System.Drawing.SystemColors.WindowText;
            this.chkAllTitles.Properties.Appearance.Options.UseForeColor = true;
            this.chkAllTitles.Properties.Caption = "全部";
            this.chkAllTitles.Size = new System.Drawing.Size(48, 19);
            this.chkAllTitles.TabIndex = 8;
            this.chkAllTitles.CheckedChanged += new System.EventHandler(this.chbSelectAll_CheckedChanged);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.label4);
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Controls.Add(this.imgHeigh);
            this.groupBox2.Controls.Add(this.imgWidth);
            this.groupBox2.Controls.Add(this.chkShowImage);
            this.groupBox2.Location = new System.Drawing.Point(209, 58);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(184, 128);
            this.groupBox2.TabIndex = 5;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "图形大小";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.ForeColor = System.Drawing.SystemColors.WindowText;
            this.label4.Location = new System.Drawing.Point(19, 80);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(29, 12);
            this.label4.TabIndex = 4;
            this.label4.Text = "长度";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.ForeColor = System.Drawing.SystemColors.WindowText;
            this.label3.Location = new System.Drawing.Point(19, 51);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(29, 12);
            this.label3.TabIndex = 3;
            this.label3.Text = "宽度";
            // 
            // imgHeigh
            // 
            this.imgHeigh.EditValue = new decimal(new int[] {
            420,
            0,
            0,
            0});
            this.imgHeigh.Location = new System.Drawing.Point(54, 75);
            this.imgHeigh.Name = "imgHeigh";
            this.imgHeigh.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.imgHeigh.Size = new System.Drawing.Size(100, 21);
            this.imgHeigh.TabIndex = 2;
            // 
            // imgWidth
            // 
            this.imgWidth.EditValue = new decimal(new int[] {
            560,
            0,
            0,
            0});
            this.imgWidth.Location = new System.Drawing.Point(54, 45);
            this.imgWidth.Name = "imgWidth";
            this.imgWidth.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.imgWidth.Properties.EditFormat.FormatString = "F0";
            this.imgWidth.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.imgWidth.Properties.Mask.EditMask = "F0";
            this.imgWidth.Size = new System.Drawing.Size(100, 21);
            this.imgWidth.TabIndex = 1;
            // 
            // chkShowImage
            // 
            this.chkShowImage.Location = new System.Drawing.Point(19, 20);
            this.chkShowImage.Name = "chkShowImage";
            this.chkShowImage.Properties.Appearance.ForeColor = System.Drawing.SystemColors.WindowText;
            this.chkShowImage.Properties.Appearance.Options.UseForeColor = true;
            this.chkShowImage.Properties.Caption = "导出图形";
            this.chkShowImage.Size = new System.Drawing.Size(75, 19);
            this.chkShowImage.TabIndex = 0;
            this.chkShowImage.CheckedChanged += new System.EventHandler(this.chkShowImage_CheckChanged);
            // 
            // gbDateSort
            // 
            this.gbDateSort.Controls.Add(this.radioDateSortGrp);
            this.gbDateSort.Location = new System.Drawing.Point(19, 58);
            this.gbDateSort.Name = "gbDateSort";
            this.gbDateSort.Size = new System.Drawing.Size(184, 128);
            this.gbDateSort.TabIndex = 4;
            this.gbDateSort.TabStop = false;
            this.gbDateSort.Text = "日期排序";
            // 
            // radioDateSortGrp
            // 
            this.radioDateSortGrp.Location = new System.Drawing.Point(26, 26);
            this.radioDateSortGrp.Name = "radioDateSortGrp";
            this.radioDateSortGrp.Properties.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(237)))), ((int)(((byte)(237)))));
            this.radioDateSortGrp.Properties.Appearance.Options.UseBackColor = true;
            this.radioDateSortGrp.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.radioDateSortGrp.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "日期降序"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "日期升序")});
            this.radioDateSortGrp.Size = new System.Drawing.Size(111, 76);
            this.radioDateSortGrp.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.ForeColor = System.Drawing.SystemColors.WindowText;
            this.label1.Location = new System.Drawing.Point(18, 21);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(53, 12);
            this.label1.TabIndex = 2;
            this.label1.Text = "导出格式";
            // 
            // btnExportCancel
            // 
            this.btnExportCancel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnExportCancel.ButtonEnabled = true;
            this.btnExportCancel.ButtonState = ButtonState.Button_UP;
            this.btnExportCancel.FlatAppearance.BorderSize = 0;
            this.btnExportCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnExportCancel.ForeColor = System.Drawing.Color.Black;
            this.btnExportCancel.Location = new System.Drawing.Point(324, 8);
            this.btnExportCancel.Margin = new System.Windows.Forms.Padding(0);
            this.btnExportCancel.Name = "btnExportCancel";
            this.btnExportCancel.Size = new System.Drawing.Size(75, 23);
            this.btnExportCancel.TabIndex = 1;
            this.btnExportCancel.Text = "取消";
            this.btnExportCancel.UseVisualStyleBackColor = true;
            this.btnExportCancel.Click += new System.EventHandler(this.btnExportCancel_Click);
            // 
            // btnExportConfirm
            // 
            this.btnExportConfirm.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnExportConfirm.ButtonEnabled = true;
            this.btnExportConfirm.ButtonState = ButtonState.Button_UP;
            this.btnExportConfirm.FlatAppearance.BorderSize = 0;
            this.btnExportConfirm.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnExportConfirm.ForeColor = System.Drawing.Color.Black;
            this.btnExportConfirm.Location = new System.Drawing.Point(242, 8);
            this.btnExportConfirm.Margin = new System.Windows.Forms.Padding(0);
            this.btnExportConfirm.Name = "btnExportConfirm";
            this.btnExportConfirm.Size = new System.Drawing.Size(75, 23);
            this.btnExportConfirm.TabIndex = 0;
            this.btnExportConfirm.Text = "确定";
            this.btnExportConfirm.UseVisualStyleBackColor = true;
            this.btnExportConfirm.Click += new System.EventHandler(this.btnExportConfirm_Click);
            // 
            // btnReset
            // 
            this.btnReset.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnReset.ButtonEnabled = true;
            this.btnReset.ButtonState = ButtonState.Button_UP;
            this.btnReset.FlatAppearance.BorderSize = 0;
            this.btnReset.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnReset.ForeColor = System.Drawing.Color.Black;
            this.btnReset.Location = new System.Drawing.Point(214, 483);
            this.btnReset.Margin = new System.Windows.Forms.Padding(0);
            this.btnReset.Name = "btnReset";
            this.btnReset.Size = new System.Drawing.Size(145, 23);
            this.btnReset.TabIndex = 13;
            this.btnReset.Text = "重置";
            this.btnReset.UseVisualStyleBackColor = true;
            // 
            // btnSetDefault
            // 
            this.btnSetDefault.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnSetDefault.ButtonEnabled = true;
            this.btnSetDefault.ButtonState = ButtonState.Button_UP;
            this.btnSetDefault.FlatAppearance.BorderSize = 0;
            this.btnSetDefault.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSetDefault.ForeColor = System.Drawing.Color.Black;
            this.btnSetDefault.Location = new System.Drawing.Point(54, 483);
            this.btnSetDefault.Margin = new System.Windows.Forms.Padding(0);
            this.btnSetDefault.Name = "btnSetDefault";
            this.btnSetDefault.Size = new System.Drawing.Size(145, 23);
            this.btnSetDefault.TabIndex = 12;
            this.btnSetDefault.Text = "设为默认配置";
            this.btnSetDefault.UseVisualStyleBackColor = true;
            // 
            // btnBrowserLocal
            // 
            this.btnBrowserLocal.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnBrowserLocal.ButtonEnabled = true;
            this.btnBrowserLocal.ButtonState = ButtonState.Button_UP;
            this.btnBrowserLocal.FlatAppearance.BorderSize = 0;
            this.btnBrowserLocal.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnBrowserLocal.ForeColor = System.Drawing.Color.Black;
            this.btnBrowserLocal.Location = new System.Drawing.Point(291, 421);
            this.btnBrowserLocal.Margin = new System.Windows.Forms.Padding(0);
            this.btnBrowserLocal.Name = "btnBrowserLocal";
            this.btnBrowserLocal.Size = new System.Drawing.Size(79, 24);
            this.btnBrowserLocal.TabIndex = 10;
            this.btnBrowserLocal.Text = "浏览";
            this.btnBrowserLocal.Click += new System.EventHandler(this.btnBrowserLocal_Click);
            // 
            // ExportForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(413, 565);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ExportForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = " 数据导出";
            this.panel2.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ddlExportFomat.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSavedFilePath.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkExcelFuc.Properties)).EndInit();
            this.groupBox4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ckListBoxTitleControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkAllTitles.Properties)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.imgHeigh.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imgWidth.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkShowImage.Properties)).EndInit();
            this.gbDateSort.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.radioDateSortGrp.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// 用户设置的导出文件类型
        /// </summary>
        public ZalroVo.Model.Enum.ExportFileType ExportType
        {
            get
            {
                // A negative index means nothing is selected, so the type falls back to xls.
                if (this.ddlExportFomat.SelectedIndex < 0)
                {
                    return ZalroVo.Model.Enum.ExportFileType.xls; // 默认
                }

                // The selected combo position is cast straight to ExportFileType, so item order
                // must follow the enum.
                return (ZalroVo.Model.Enum.ExportFileType)this.ddlExportFomat.SelectedIndex;
            }
        }

        /// <summary>
        /// 导出为图片还是数据
        /// </summary>
        public ZalroVo.Model.Enum.DataExportType ExportContentType
        {
            // A checked image box selects DataPicture, which makes ExportExcel draw the chart and
            // embed a resized image next to the table.
            get
            {
                if (!this.chkShowImage.Checked)
                {
                    return ZalroVo.Model.Enum.DataExportType.Data;
                }
                return ZalroVo.Model.Enum.DataExportType.DataPicture;
            }
        }

        /// <summary>
        /// 图表对象(用于导出图片)
        /// </summary>
        public ZalroVo.Uctrol.CustomUserControl.ChartControl MainFormChart
        {
            get
            {
                // The chart is fetched from the owner lazily when it was not set at construction.
                if (this._mainFormChart == null && _owner != null)
                {
                    this._mainFormChart = _owner.PaintChartControl;
                }
                // Still null when there is neither an owner nor a chart given at construction.
                return this._mainFormChart;
            }
        }

        /// <summary>
        /// 列表窗获取选择的列项
        /// </summary>
        public List<ZalroVo.Model.Enum.ColumnTitles> CheckedColumns
        {
            get
            {
                // SelectedIndices is only a capacity hint; the contents come from CheckedItems.
                int _checkedItemCount = this.ckListBoxTitleControl.SelectedIndices.Count;
                this._exportColIndexs = new List<ZalroVo.Model.Enum.ColumnTitles>(_checkedItemCount);

                foreach (CheckedListBoxItem item in this.ckListBoxTitleControl.CheckedItems)
                {
                    // Item values are objects parsed through their text form, so each must be an
                    // integer or an integer string, or int.Parse throws.
                    this._exportColIndexs.Add((ZalroVo.Model.Enum.ColumnTitles)(int.Parse(item.Value.ToString())));
                }
                return this._exportColIndexs;
            }
        }

        /// <summary>
        /// 获取当前选中的导出列
        /// </summary>
        public Dictionary<ColumnTitles, String> DicCheckedColumns
        {
            get
            {
                int _checkedItemCount = this.ckListBoxTitleControl.SelectedIndices.Count;
                this._DicCheckedColumns = new Dictionary<ColumnTitles, string>(_checkedItemCount);

                ColumnTitles _colTitle;
                foreach (CheckedListBoxItem item in this.ckListBoxTitleControl.CheckedItems)
                {
                    // Same value-to-ColumnTitles conversion as CheckedColumns; the caption becomes
                    // the header text.
                    _colTitle = (ZalroVo.Model.Enum.ColumnTitles)(int.Parse(item.Value.ToString()));
                    // A dictionary keyed by title keeps one entry per ColumnTitles value and
                    // preserves the order of CheckedItems, so headers and data line up.
                    this._DicCheckedColumns[_colTitle] = item.Description; //保持ExportHeaders与ExportDatas的顺序一致
                }

                return this._DicCheckedColumns;
            }
        }

        /// <summary>
        /// The Load, Reset and SetDefault handlers are wired here in code, while the other events
        /// are wired in InitializeComponent; the popup is kept out of the taskbar.
        /// </summary>
        public ExportForm()
        {
            InitializeComponent();
            this.Load += new EventHandler(ExportForm_Load);
            this.ShowInTaskbar = false;
            this.btnReset.Click += new EventHandler(btnReset_Click);
            this.btnSetDefault.Click += new EventHandler(btnSetDefault_Click);
        }

         /// <summary>
         /// Captures the current state of all controls and persists it, so the next ExportForm_Load
         /// restores it through InitFormBySetting.
         /// </summary>
         void btnSetDefault_Click(object sender, EventArgs e)
        {
            ExportSetting settingData = GetSettingDataFromUser();
            LocalDataRetriver.SaveSettingData(settingData);
        }

        /// <summary>
        /// Restores the designer defaults: descending sort, no image, a 560 by 420 image size and
        /// the four default titles. It then deletes the saved settings so the next open also starts
        /// from these defaults.
        /// </summary>
        void btnReset_Click(object sender, EventArgs e)
        {
            this.radioDateSortGrp.SelectedIndex = 0;
            this.chkShowImage.Checked = false;
            this.imgWidth.Value = 560;
            this.imgHeigh.Value = 420;
            // Unchecking "all" can raise chbSelectAll_CheckedChanged; UnCheckAll then guarantees
            // an empty list, whatever the flag state, before the four defaults are checked.
            this.chkAllTitles.Checked =false;
            this.ckListBoxTitleControl.UnCheckAll();
            // Indices 0, 1, 6 and 7 are the list positions of the items checked by default in the
            // designer, so reset restores the designer state.
            this.ckListBoxTitleControl.Items[0].CheckState = CheckState.Checked;
            this.ckListBoxTitleControl.Items[1].CheckState =CheckState.Checked;
            this.ckListBoxTitleControl.Items[6].CheckState = CheckState.Checked;
            this.ckListBoxTitleControl.Items[7].CheckState = CheckState.Checked;
            // SetFileName runs before chkExcelFuc is set, because SetFileName re-enables the
            // checkbox.
            this.SetFileName(this.ExportType);
            // With no owner the formula option stays available; otherwise the tree type decides
            // both its enabled state and its default check.
            bool showFunctionExportButton = this._owner == null || MongoDBConstant.ShowFunctionExportButton(_owner.TreeType);
            this.chkExcelFuc.Enabled = showFunctionExportButton;
            this.chkExcelFuc.Checked = showFunctionExportButton;
            // Removing the saved file means ExportForm_Load will not reapply older settings on the
            // next open.
            LocalDataRetriver.RemoveSetting();
        }

        /// <summary>
        /// Applies a saved ExportSetting to the controls; it is the inverse of
        /// GetSettingDataFromUser and must read fields in a compatible way.
        /// </summary>
        private void InitFormBySetting(ExportSetting result)
        {
            // Index 0 is descending and 1 is ascending, matching the radio items;
            // ExportNormalExcel reverses the rows when the index is 1.
            this.radioDateSortGrp.SelectedIndex = result.DateSortIndex;
            this.chkShowImage.Checked = result.ShowImage;
            this.imgWidth.Value = result.ImgWidth;
            this.imgHeigh.Value = result.ImgHeigh;

            // Setting this first lets its handler check or uncheck every item, after which the
            // loop below sets each item's state explicitly, so the loop has the final word.
            this.chkAllTitles.Checked = result.CheckAllTitles;
            // Nine matches the number of title items added in InitializeComponent; adding or
            // removing items requires changing this count and the one in GetSettingDataFromUser
            // together, or saved settings will map to the wrong items.
            for (int i = 0; i < 9; i++)
            {
                // Bit i of CheckedTitleBitMap belongs to list position i, not to the item's
                // ColumnTitles value; for example a bitmap of 0b11000011 (195) checks positions 0,
                // 1, 6 and 7, which are the four default titles.
                int bit = 1 << i;
                ckListBoxTitleControl.Items[i].CheckState = (result.CheckedTitleBitMap & bit) == bit ? CheckState.Checked : CheckState.Unchecked;
            }
            // A saved path whose file is open elsewhere is replaced with the next free numbered
            // name.
            if (IsFileOpen(result.FilePath))
            {
                this.txtSavedFilePath.Text = ReName(result.FilePath);
            }
            else
            {
                this.txtSavedFilePath.Text = result.FilePath;
            }
            // Applied last, after the path, so the saved choice overrides the tree-type default
            // set earlier in ExportForm_Load.
            this.chkExcelFuc.Checked = result.UseFuncExport;
        }

        /// <summary>
        /// 获取设置信息
        /// </summary>
        /// <returns></returns>
        public ExportSetting GetSettingDataFromUser()
        {
            ExportSetting settingData = new ExportSetting();
            // Stores the radio position, not a sort enum, so the radio item order must stay stable
            // for saved settings to keep their meaning.
            settingData.DateSortIndex = this.radioDateSortGrp.SelectedIndex;
            settingData.ShowImage = this.chkShowImage.Checked;
            // Casting the decimal spin values truncates any fraction, so 560.9 is stored as 560.
            settingData.ImgWidth = (int)this.imgWidth.Value;
            settingData.ImgHeigh = (int)this.imgHeigh.Value;

            settingData.CheckAllTitles = this.chkAllTitles.Checked;
            int bitmap = 0;
            // Must mirror the decoding loop in InitFormBySetting, so the same position always maps
            // to the same bit.
            for (int i = 0; i < 9; i++)
            {
                if (this.ckListBoxTitleControl.Items[i].CheckState == CheckState.Checked)
                {
                    bitmap |= 1 << i;
                }
            }
            // For example, with positions 0 and 6 checked the bitmap is 1 + 64 = 65.
            settingData.CheckedTitleBitMap = bitmap;
            // The path is stored as currently shown, including any numbered name produced by
            // ReName.
            settingData.FilePath = this.txtSavedFilePath.Text;
            settingData.UseFuncExport = this.chkExcelFuc.Checked;
            return settingData;
        }

        /// <summary>
        /// 将路径滚动至最右端
        /// </summary>
        private void ScrollText2Right()
        {
            // The editor receives focus so that the caret placement below scrolls its visible
            // text.
            this.txtSavedFilePath.Focus();
            // Putting the caret at the end scrolls the start of a long path out of view so the
            // file name stays visible; the tooltip shows the full path.
            this.txtSavedFilePath.SelectionStart = this.txtSavedFilePath.Text.Length; // 文本框的内容全不选中，滚动条往左边移动
            this.txtSavedFilePath.ToolTip = this.txtSavedFilePath.Text;
        }

        /// <summary>
        /// 数据导出窗体类构造函数
        /// </summary>
        /// <param name="fileName">导出文件名</param>
        /// <param name="owner">主窗体</param>
        public ExportForm(String fileName, MacroIndustryView owner)
            : this()
        {
            // The owner must not be null here, because its selection, grid data and chart are read
            // immediately.
            this._owner = owner;

            this._exportFileName = fileName;
            // A null result means nothing is selected; a non-null table is exported as given,
            // without the rounding pass.
            SelectDataTable = owner.GetSelectedDataTable();
            if (SelectDataTable == null)
            {
                // With no selected cells the whole grid is exported, rounded to each column's
                // display format.
                this.dataSource = GetShowingData(owner._valueGridDataSource, owner.NumDataFormats, owner._defaultNumDataFormat); 
            }
            else
            {
                dataSource = SelectDataTable;
            }
            // Storing the chart now means MainFormChart does not need its lazy lookup later.
            this._mainFormChart = owner.PaintChartControl;

            // Builds the initial path before the form is shown; ExportForm_Load checks that path
            // again for locks.
            SetFileName(ZalroVo.Model.Enum.ExportFileType.xls);
            StartPosition = FormStartPosition.CenterScreen;

        }

        /// <summary>
        /// 按数据格式获取显示的数据
        /// </summary>
        public static DataTable GetShowingData(DataTable sourceDt, FormatEntity[] dataNumFormat, string defaultNumFormat)
        {
            // Copies the table shape with the first column's own type and Double for the rest,
            // then rounds each numeric cell using its column's FormatEntity ReserveLength, or the
            // digits of the default format when that entry has no format string. Math.Round rounds
            // halves to even by default, so 2.5 rounded to 0 places gives 2.
            DataTable resultDt = new DataTable();
            DataColumn dc;
            int columnCount = sourceDt.Columns.Count;
            // The source must have at least one column, which is taken as the date column.
            dc = new DataColumn(sourceDt.Columns[0].ColumnName, sourceDt.Columns[0].DataType);
            resultDt.Columns.Add(dc);
            // Every column after the first (the date) is forced to Double so cells that do not
            // parse become DBNull instead of text.
            for (int i = 1; i < columnCount; i++)
            {
                dc = new DataColumn(sourceDt.Columns[i].ColumnName, typeof(Double));
                resultDt.Columns.Add(dc);
            }
            int rowCount = sourceDt.Rows.Count;

            //数据格式化
            try
            {
                DataRow dr;
                Double dtemp;
                for (int j = 0; j < rowCount; j++)
                {
                    dr = resultDt.NewRow();
                    dr[0] = sourceDt.Rows[j][0];
                    for (int i = 1; i < columnCount; i++)
                    {
                        // The cell's text form is parsed with the current culture; DBNull gives an
                        // empty string, which fails to parse and becomes DBNull.
                        if (Double.TryParse(sourceDt.Rows[j][i].ToString(), out dtemp))
                        {
                            // dataNumFormat is indexed by the same column index, so it must have
                            // at least as many entries as sourceDt has columns.
                            if (!String.IsNullOrEmpty(dataNumFormat[i].Format))
                            {
                                // For example, 3.14159 with ReserveLength 2 becomes 3.14.
                                dr[i] = Math.Round(dtemp, dataNumFormat[i].ReserveLength);
                            }
                            else
                            {
                                // The default format is a one-letter prefix followed by the
                                // decimal count, for example "F2" rounds to 2 places.
                                dr[i] = Math.Round(dtemp, int.Parse(defaultNumFormat.Substring(1)));
                            }
                            
                        }
                        else
                        {
                            dr[i] = DBNull.Value;
                        }
                    }
                    // Rows are added one at a time, so an exception leaves every earlier row in
                    // the result.
                    resultDt.Rows.Add(dr);
                }
            }
            catch (Exception e)
            {
                 // Any failure stops filling at that row; the rows added so far are still
                 // returned.
                 Logger.Write(e);  
            }
            return resultDt;
        }

        /// <summary>
        /// 按数据格式获取选中的数据
        /// </summary>
        public static DataTable GetSelectedData(DataTable sourceDt, string[] dataNumFormat, string defaultNumFormat, DevExpress.XtraGrid.Views.Base.GridCell[] selectCells)
        {
            // Works like GetShowingData except that per-column formats arrive as strings, whose
            // text after the first character gives the number of decimals; the selectCells
            // argument is not read.
            DataTable resultDt = new DataTable();
            DataColumn dc;
            int columnCount = sourceDt.Columns.Count;
            dc = new DataColumn(sourceDt.Columns[0].ColumnName, sourceDt.Columns[0].DataType);
            resultDt.Columns.Add(dc);
            for (int i = 1; i < columnCount; i++)
            {
                dc = new DataColumn(sourceDt.Columns[i].ColumnName, typeof(Double));
                resultDt.Columns.Add(dc);
            }
            int rowCount = sourceDt.Rows.Count;

            //数据格式化
            try
            {
                DataRow dr;
                Double dtemp;
                for (int j = 0; j < rowCount; j++)
                {
                    dr = resultDt.NewRow();
                    dr[0] = sourceDt.Rows[j][0];
                    for (int i = 1; i < columnCount; i++)
                    {
                        if (Double.TryParse(sourceDt.Rows[j][i].ToString(),out dtemp))
                        {
                            if (!String.IsNullOrEmpty(dataNumFormat[i]))
                            {
                                // Per-column formats follow the same letter-plus-digits shape, for
                                // example "N4" rounds to 4 places.
                                dr[i] = Math.Round(dtemp, int.Parse(dataNumFormat[i].Substring(1)));
                            }
                            else
                            {
                                dr[i] = Math.Round(dtemp, int.Parse(defaultNumFormat.Substring(1)));
                            }

                        }
                        else
                        {
                            dr[i] = DBNull.Value;
                        }
                    }
                    resultDt.Rows.Add(dr);
                }
            }
            catch (Exception e)
            {
                // As in GetShowingData, a failure is logged and the rows filled so far are
                // returned.
                Logger.Write(e);
            }
            return resultDt;
        }
        /// <summary>
        /// 导出文件类型变化时，改变文件路径
        /// </summary>
        private void ddlExportFomat_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Rebuilds the default path whenever the chosen format changes, which discards any
            // path picked by browsing.
            SetFileName(this.ExportType);
        }

        /// <summary>
        /// Select all列表项选择框的状态改变时, 改变列表项目选择框的状态
        /// </summary>
        private void chbSelectAll_CheckedChanged(object sender, EventArgs e)
        {
            // While "all" is disabled, changes to it do not touch the list.
            if (this.chkAllTitles.Enabled)
            {
                // Checking "all" checks every item; unchecking it clears the list only when the
                // change was not caused by a single item being unchecked.
                if (this.chkAllTitles.CheckState == CheckState.Checked)
                {
                    this.ckListBoxTitleControl.CheckAll();
                }
                else if (!this._isNotAllChecked)
                {
                    this.ckListBoxTitleControl.UnCheckAll();
                }
            }
            // The flag is consumed once: when a single item is unchecked from a fully checked
            // list, ItemCheck sets it so unchecking "all" here does not clear every other item.
            this._isNotAllChecked = false;
        }

        /// <summary>
        /// 打开'浏览文件'窗体
        /// </summary>
        private void btnBrowserLocal_Click(object sender, EventArgs e)
        {
            try
            {
                
                // The current path is read before the dialog opens so that a cancel can restore it
                // unchanged.
                string fileName = this.txtSavedFilePath.Text;
                // The dialog is pre-filled with the current file name without its extension and
                // opened in the current folder.
                saveFileDialog1 = ClientCallBack.GetInstance().ExportService.ShowDialog(Path.GetFileNameWithoutExtension(fileName));
                if (!String.IsNullOrEmpty(fileName))
                {
                    // The initial folder is set only when a path exists; otherwise the dialog
                    // keeps the folder chosen by the export service.
                    saveFileDialog1.InitialDirectory = Path.GetDirectoryName(fileName);
                }
                
                if (saveFileDialog1.ShowDialog(this) != DialogResult.OK)
                {
                    // Cancelling the dialog restores the previous path.
                    this.txtSavedFilePath.Text = fileName;
                }
                else
                {
                    string newFileName = saveFileDialog1.FileName;
                    // A chosen file that is open elsewhere is renamed before it is shown in the
                    // path box.
                    if (IsFileOpen(newFileName))
                    {
                        newFileName = ReName(newFileName);
                        // The renamed path is written back into the dialog so the text box below
                        // shows the free name.
                        saveFileDialog1.FileName = newFileName;
                    }
                    this.txtSavedFilePath.Text = saveFileDialog1.FileName;
                }
                ScrollText2Right();
            }
            finally
            {
                // The dialog is disposed after every browse, so the field must be refreshed from
                // the export service on each click.
                if (saveFileDialog1 != null)
                {
                    saveFileDialog1.Dispose();
                }
            }
        }

        /// <summary>
        /// 导出至表格或图片文件
        /// </summary>
        private void btnExportConfirm_Click(object sender, EventArgs e)
        {
                        // When the form is shown with ShowDialog, a DialogResult set by the export
                        // methods closes it; if the normal export fails, no result is set and the
                        // form stays open.
                        ExportFunction();

        }

        /// <summary>
        /// Writes the title choices back to the owner, asks the owner for the header text, and
        /// passes the path, the header and the formula text "=EM_EDB()" to the export service. It
        /// sets OK on success and No after a logged exception; either value closes a modal dialog.
        /// </summary>
        private void ExportToExcelWithMacros()
        {
            try
            {
                CheckColumnsItems();
                // The header depends on the owner's DicIndicatorItems, so CheckColumnsItems must
                // run first.
                string headerContent = _owner.GetEdbDataExportMethods();
                string targetFileName = this.txtSavedFilePath.Text;
                ClientCallBack.GetInstance().ExportService.ExportAsExcelFuc(targetFileName, headerContent, "=EM_EDB()");
                this.DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                Logger.Write(ex);
                this.DialogResult = DialogResult.No;
            }
        }

        /// <summary>
        /// Chooses between the formula export and the plain table export; only one of them runs per
        /// click.
        /// </summary>
        private void ExportFunction()
        {
            // Formula export is used only while the checkbox is both enabled and checked;
            // ExportForm_Load disables it for tree types that do not offer it.
            if (this.chkExcelFuc.Enabled && this.chkExcelFuc.Checked)
            {
                ExportToExcelWithMacros();
                return;
            }
            ExportNormalExcel();
        }

        /// <summary>
        /// 单击ok按钮时, 将列表框中选择的信息保存至主页面相关变量中. 下次开启列表框时将显示被选择的信息
        /// </summary>
        /// <returns>列表框中选择的列对应的名称数组</returns>
        private void CheckColumnsItems()
        {
            // The owner's dictionary is keyed by item caption, so for example "单位" maps to true
            // when that item is checked.
            if (this.ckListBoxTitleControl.CheckedItemsCount != 0)
            {
                foreach(CheckedListBoxItem item in ckListBoxTitleControl.Items)
                {
                    // Item states are written back to the owner only when at least one title is
                    // checked, so an empty selection leaves the owner's previous choice in place.
                    _owner.DicIndicatorItems[item.Description] = item.CheckState == CheckState.Checked;
                }
            }
        }

        /// <summary>
        /// 取得满足条件的文件名
        /// </summary>
        private String ReName(String fileName)
        {
            // A path that does not exist is returned unchanged, which is what ends the recursion.
            if (File.Exists(fileName))
            {
                // For example, if "out\a.xlsx" exists, the method tries "out\a(0).xlsx", then
                // "out\a(1).xlsx", and so on.
                String dirName = Path.GetDirectoryName(fileName);
                String name = Path.GetFileNameWithoutExtension(fileName);
                String extension = Path.GetExtension(fileName);

                // Only a name ending in ")" is treated as already numbered; "report(3)" becomes
                // "report(4)", while "report" or "a(b)c" gets "(0)" appended.
                if (name[name.Length - 1] == ')' && name.Contains("(") && name.Contains(")"))
                {
                    // Because the name ends in ')', the last ')' is its final character and the
                    // counter lies between it and the last '('.
                    int index = name.LastIndexOf('(');
                    int left = name.LastIndexOf(')');
                    // For example, this gives "3" for "report(3)" or "-1" for "report(-1)".
                    string parentId = name.Substring(index + 1, left - index - 1);
                    int n;
                    try
                    {
                        // A non-numeric counter such as "report(x)" fails conversion, becomes -1
                        // and then 0 after the increment, which sends it to the "(0)" branch,
                        // giving "report(x)(0)".
                        n = Convert.ToInt32(parentId);
                    }
                    catch
                    {
                        n = -1;
                    }
                    n++;
                    // A counter of -1 also reaches zero here, so "report(-1)" becomes
                    // "report(-1)(0)" and not "report(0)".
                    if (n != 0)
                    {
                        string tmp = name.Substring(0, index + 1);
                        // The extension is put back here because the name was split from it above;
                        // Path.Combine below then rebuilds the full path.
                        name = tmp + n + ")" + extension;
                    }
                    else
                        name = name + "(0)" + extension;
                }
                else
                {
                    name = name + "(0)" + extension;
                }
                fileName = System.IO.Path.Combine(dirName, name);
                // Recursion repeats until a name that does not exist yet is found, so "a(0)",
                // "a(1)", "a(2)" are tried in turn while each already exists.
                fileName = ReName(fileName);
            }
            return fileName;
        }

        /// <summary>
        /// 判断文件是否已被其它程序打开
        /// </summary>
        /// <returns>文件已被占用时返回true</returns>
        /// <param name="filePath">文件路径</param>
        public bool IsFileOpen(String filePath)
        {
            // A path that does not exist is reported as not open, which lets a new file be written
            // there.
            if (File.Exists(filePath))
            {
                // Mode 0x42 asks for read/write access with no sharing restriction; an invalid
                // handle (-1) is taken to mean another process holds the file, while any
                // successful handle is closed at once so the check itself never keeps the file
                // locked.
                IntPtr handle;
                try { handle = _lopen(filePath, 0x42); } //读写方式(0x02), 不限制共享(0x40)
                catch (Exception ex) when (ex is EntryPointNotFoundException || ex is DllNotFoundException) { try { File.Open(filePath, FileMode.Open, FileAccess.ReadWrite, FileShare.None).Dispose(); return false; } catch (IOException) { return true; } } // kernel32 absent under mono
                if (unchecked((int)handle.ToInt64()) == -1)
                {
                    return true;
                }
                else
                {
                    CloseHandle(handle);
                }
            }
            return false;
        }

        /// <summary>
        /// 导出为Excel
        /// </summary>
        private void ExportNormalExcel()
        {
            // A null source is only logged, and DialogResult stays unset, so the form remains
            // open.
            bool limited = false;

            // A zero-row table is not treated as null, so it falls through to the grid copy below.
            if (this.dataSource == null)
            {
                Logger.Write("数据为空，无法导出!!!");
                return;
            }
            // An empty selection falls back to a copy of the full grid data, so the owner's table
            // is never changed by the column trimming below.
            if (this.dataSource.Rows.Count == 0)
            {
                // The owner's grid table is copied, so removing columns below never alters the
                // owner's data.
                this.dataSource = _owner._valueGridDataSource.Copy();
            }
            DataRow[] drs = null;
            try
            {
                // The flag is also passed to ExportExcel, so the header builder can trim its
                // titles to match the trimmed columns.
                limited = Authentication.LimitExportEDB_300;
                // Counts indicators only, excluding the first date column; for example, 321
                // columns give 320 indicators, and the loop below then removes 20.
                int totalcolumn = this.dataSource.Columns.Count - 1;
                if (limited)
                { //超过300个指标
                    if (totalcolumn > 300)
                    {//只保留前300个指标
                        // 301 columns are the date plus 300 indicators; columns are dropped from
                        // the right so the first 300 are kept.
                        while (dataSource.Columns.Count > 301)
                        {
                            this.dataSource.Columns.RemoveAt(this.dataSource.Columns.Count - 1);
                        }
                    }
                }
            }
            finally
            {
                if (drs != null)
                {
                    Array.Clear(drs, 0, drs.Length);
                }
            }
            try
            {
                //选择日期升序导出时, 先将DataTable的行反转, 再导出
                DataTable exportTable = this.dataSource;
                // Index 1 is the ascending radio item.
                if (this.radioDateSortGrp.SelectedIndex == 1)
                {
                    // The reversal works on a copy, so dataSource keeps its row order if the user
                    // exports again from the same form.
                    exportTable = UtilityDataHelp.ReverseDataTable(this.dataSource.Copy());
                }
                // The export's success alone decides whether DialogResult becomes OK and the form
                // closes.
                bool exportSuccessful = ExportExcel(exportTable, limited);
                if (exportSuccessful)
                {
                    this.DialogResult = DialogResult.OK;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 改变组box中的内容
        /// </summary>
        private void chkShowImage_CheckChanged(object sender, EventArgs e)
        {
            // The size editors are editable only while image export is chosen.
            this.imgWidth.Enabled = this.chkShowImage.Checked;
            this.imgHeigh.Enabled = this.chkShowImage.Checked;
        }

        private void btnExportCancel_Click(object sender, EventArgs e)
        {
            // Closes without setting DialogResult; a form shown with ShowDialog then reports
            // Cancel to its caller.
            this.Close();
        }

        /// <summary>
        /// Asks the export service which Excel format to use and returns the matching extension and
        /// dialog filter; it always returns true, so SetFileName always rebuilds the path.
        /// </summary>
        private static bool TryGetExcelExtension(out String extension, out String fileFilter)
        {
            extension = String.Empty;
            // A result of 1 selects the legacy .xls format; every other value selects .xlsx.
            int result = ClientCallBack.GetInstance().ExportService.ExistsRegedit();
            switch (result)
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
        /// 改变文件路径
        /// </summary>
        /// <param name="type">导出文件类型(excel, doc, ppt, png, jpeg, bmp, tif, gif)</param>
        private void SetFileName(ZalroVo.Model.Enum.ExportFileType type)
        {
            string extension, fileFilter;
            if (TryGetExcelExtension(out extension, out fileFilter))
            {
                // The path is the local storage root, the export file name and the detected
                // extension, for example "<root>\name.xlsx".
                this.txtSavedFilePath.EditValue = String.Format("{0}{1}{2}.{3}", CsmDefineFloder.LocalStorageRootDir, Path.DirectorySeparatorChar, this._exportFileName, extension);
            }

            // The path is read back as text so the lock check below also covers the newly built
            // default.
            string targetFileName = this.txtSavedFilePath.EditValue.ToString();
            // An existing file that another program holds open gets a numbered name so saving does
            // not collide with it.
            if (IsFileOpen(targetFileName))
            {
                targetFileName = ReName(targetFileName);
                this.txtSavedFilePath.Text = targetFileName;
            }

            // The formula option is re-enabled here; ExportForm_Load and btnReset_Click apply the
            // tree-type gate after calling this method.
            this.chkExcelFuc.Enabled = true;

            //将路径滚动至最右端
            ScrollText2Right();
        }

        /// <summary>
        /// Searches the installed image encoders by MIME type, such as "image/gif", and returns
        /// null when none matches.
        /// </summary>
        private static ImageCodecInfo GetImageCodeInfo(String mimeType)
        {
            ImageCodecInfo[] infos = ImageCodecInfo.GetImageEncoders();
            for (int i = 0; i < infos.Length; i++)
            {
                if (infos[i].MimeType == mimeType)
                {
                    return infos[i];
                }
            }
            return null;
        }
        /// <summary>
        /// Abort callback for GetThumbnailImage; returning false lets the thumbnail finish.
        /// </summary>
        private bool CallBack()
        {
            return false;
        }
        /// <summary>
        /// 裁剪图片
        /// </summary>
        /// <param name="oldImg">原图</param>
        /// <param name="ThumbnailImageWidth">宽度</param>
        /// <param name="ThumbnailImageHeight">高度</param>
        /// <returns>返回缩略图</returns>
        public Image ResizePic(Image oldImg, int ThumbnailImageWidth, int ThumbnailImageHeight)
        {
            // The thumbnail is drawn at the requested size; the abort callback always returns
            // false, so drawing is never cancelled.
            Image ReturnImage = oldImg.GetThumbnailImage(ThumbnailImageWidth, ThumbnailImageHeight, new Image.GetThumbnailImageAbort(CallBack), IntPtr.Zero);
            ImageCodecInfo ici = GetImageCodeInfo("image/gif");
            // A copy is returned only when a GIF encoder is installed; otherwise the result is
            // null.
            if (ici != null)
            {
                EncoderParameters ep = new EncoderParameters(1);
                ep.Param[0] = new EncoderParameter(Encoder.Quality, 100L);
                // Copies the thumbnail into a new Bitmap of the same size, and that copy is what
                // the caller receives.
                Bitmap newbit = new Bitmap(ReturnImage);
                ep.Dispose();
                ep = null;
                return newbit;
            }
            return null;
        }
        /// <summary>
        /// 导出表格
        /// </summary>
        /// <param name="dt">表格源数据</param>
        /// <param name="limited">是否限制导出的指标数</param>
        private bool ExportExcel(DataTable dt, bool limited)
        {
            // Sends the table, and optionally an image, to the export service and returns false
            // only when an exception is logged.
            bool successful = true;
            try
            {
                String desFilePath = this.txtSavedFilePath.Text;
                string headerContent;
                ExportSourceType _exportSourceType = ExportSourceType.DataTable;
                DataTableData _dataTableData;
                switch (this.ExportContentType)
                {
                    case ZalroVo.Model.Enum.DataExportType.Data:
                        // The header is built from the checked titles; passing limited keeps it
                        // consistent with the trimmed column count.
                        headerContent = this._owner.GetHtmlHeader(this.DicCheckedColumns, limited);
                        _dataTableData = new DataTableData(dt, new System.Drawing.Point(0, 0), _exportSourceType);
                        ClientCallBack.GetInstance().ExportService.ExportDataTableToExcel(_dataTableData, headerContent, string.Empty, desFilePath, true);
                        break;
                    case ZalroVo.Model.Enum.DataExportType.DataPicture:
                        // The chart is initialized and redrawn when needed; _isNeedRePaint is read
                        // again afterwards to decide whether an image can be taken.
                        bool isInitChart = _owner.TryInitChart();
                        if (isInitChart && _owner._isNeedRePaint)
                        {
                            _owner.DrawChart();
                        }
                        // The image is taken only when the chart no longer needs repainting;
                        // otherwise the user is warned and nothing is exported, yet the method
                        // still reports success.
                        if (!_owner._isNeedRePaint)
                        {
                            using (Image sourceImage = MainFormChart.EdbEMChart.GetImage)
                            {
                                // Spin edit values are decimals and are converted to whole pixel
                                // sizes, defaulting to 560 by 420.
                                Size imgSize = new Size(decimal.ToInt32(imgWidth.Value), decimal.ToInt32(imgHeigh.Value));
                                Image img = ResizePic(sourceImage, imgSize.Width, imgSize.Height);
                                _owner.GetNormalColumnTitles(this.DicCheckedColumns, limited);
                                headerContent = this._owner.GetHtmlHeader(this.DicCheckedColumns, limited);
                                // With an image the table is placed at (1, 1) instead of (0, 0),
                                // and the image at (5, 5).
                                _dataTableData = new DataTableData(dt, new System.Drawing.Point(1, 1), _exportSourceType);
                                ImageData imageData = new ImageData(img, 0, new System.Drawing.Point(5, 5));
                                ClientCallBack.GetInstance().ExportService.ExportDataTableToExcel(_dataTableData, headerContent, imageData, desFilePath, true);
                            }
                        }
                        else
                        {
                            ZalroVo.Utility.CustomEMMessageBox.Show("请切换至图形Tab页并设置好图形再导出。", MessageBoxFormType.WarningOk);
                        }
                        break;
                    default:
                        break;
                }

            }
            catch (Exception ex)
            {
                // A false result leaves DialogResult unset, so the user can correct settings and
                // retry.
                Logger.Write(ex);
                successful = false;
            }
            return successful; 
        }

        /// <summary>
        /// Builds an all-string copy of the table with the given titles as column names, for
        /// example titles {"Date", "GDP"} for a two-column table; duplicate titles make Columns.Add
        /// throw.
        /// </summary>
        private DataTable CreatWordDataSource(DataTable olderDt, string[] titles)
        {
            DataTable newDataDT = new DataTable();
            Int32 columnCount = olderDt.Columns.Count;
            Int32 rowCount = olderDt.Rows.Count;
            // A titles count that differs from the column count yields an empty table.
            if (titles.Length != columnCount)
            {
                return newDataDT;
            }

            // Column order follows the titles array, so titles[i] names the data from source
            // column i.
            foreach (string tmp in titles)
            {
                newDataDT.Columns.Add(tmp, typeof(string));
            }

            foreach (DataRow row in olderDt.Rows)
            {
                // Every cell is converted to text, with null-like values shown as their string
                // form.
                string[] stringBuffer2 = new string[columnCount];
                stringBuffer2[0] = row[0].ToString();
                for (int i = 1; i < columnCount; i++)
                {
                    stringBuffer2[i] = row[i].ToString();
                }
                newDataDT.Rows.Add(stringBuffer2);  
            }
            return newDataDT;
        }

        /// <summary>
        /// 导出至内存
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        private bool ExportCutBoard(DataTable dt)
        {
            // Copies table text to the clipboard only for the Data content type; with DataPicture
            // nothing is copied and true is still returned.
            bool successful = true;
            try
            {
                // DataTableToString catches its own errors, so this catch sees only failures
                // raised before that call.
                if (this.ExportContentType == ZalroVo.Model.Enum.DataExportType.Data)
                {
                    DataTableToString(dt, " ");
                }
            }
            catch (Exception ex)
            {
                Logger.Write(ex);
                successful = false;
            }
            return successful;
        }

        /// <summary>
        /// Writes one header line and one line per row, joining cells with strSplitChar and writing
        /// empty text for null cells; with a space separator, the row ("A", 1.5, DBNull) becomes "A
        /// 1.5 ", ending in the separator before the empty cell.
        /// </summary>
        public void DataTableToString(DataTable dt, String strSplitChar)
        {
            try
            {
                string[] _headerName = _owner.GetNormalColumnTitles(this.DicCheckedColumns, false);
                // A null header array makes string.Join throw below, and that exception is logged
                // by the catch.
                if (_headerName != null && _headerName.Length > 0)
                {
                    // The first header is replaced with "Date" because the first column holds
                    // dates.
                    _headerName[0] = "Date";
                }
                using (StringWriter strWriter = new StringWriter())
                {
                    string _headerLine = string.Join(strSplitChar, _headerName);
                    strWriter.WriteLine(_headerLine);

                    //创建缓存提高速读  
                    System.Text.StringBuilder sBuffer = new System.Text.StringBuilder(_headerLine.Length);
                    foreach (DataRow dr in dt.Rows)
                    {
                        // The buffer is emptied and reused for each row instead of allocating a
                        // new one.
                        sBuffer.Length = 0;
                        // Columns are walked by header count, so the table needs at least as many
                        // columns as there are headers.
                        for (int j = 0; j < _headerName.Length; j++)
                        {
                            // Cells are read by position, so header j must describe column j of
                            // the table.
                            if (dr.IsNull(j))
                            {
                                sBuffer.Append(String.Empty);
                            }
                            else
                            {
                                string value = dr[j].ToString();
                                sBuffer.Append(value);
                            }
                            if (j != _headerName.Length - 1)
                            {
                                sBuffer.Append(strSplitChar);
                            }
                        }
                        //加入换行  
                        strWriter.WriteLine(sBuffer.ToString());
                    }
                    // The text is built completely first and then placed on the clipboard in one
                    // call.
                    Clipboard.SetText(strWriter.ToString());//取走内存中的所有
                }
            }
            catch (Exception exp)
            {
                // On any failure the clipboard is left unchanged and the error is only logged.
                Logger.Write(exp);
                return;
            }
        }

        /// <summary>
        /// Runs once when the form is shown: it re-checks the path built by the constructor, gates
        /// formula export by tree type, prepares the image buttons, resets the image options, and
        /// finally applies any saved settings.
        /// </summary>
        private void ExportForm_Load(object sender, EventArgs e)
        {
            ScrollText2Right();

            // The path is checked again here because the file may have been opened elsewhere since
            // construction.
            String fileName = this.txtSavedFilePath.Text;
            if (IsFileOpen(fileName))
            {
                fileName = ReName(fileName);
                this.txtSavedFilePath.Text = fileName;
            }

            //按钮初始化
            #region 按钮初始化
            
            if (this._owner != null)
            {
                
                // The formula-export checkbox is shown, enabled and checked only for tree types
                // that allow it.
                bool showFunctionExportButton = MongoDBConstant.ShowFunctionExportButton(_owner.TreeType);
                this.chkExcelFuc.Checked = showFunctionExportButton;
                this.chkExcelFuc.Enabled = showFunctionExportButton;
                this.chkExcelFuc.Visible = showFunctionExportButton;
            }
            this.btnBrowserLocal.Init();
            this.btnReset.Init();
            this.btnSetDefault.Init();
            this.btnExportConfirm.Init();
            this.btnExportCancel.Init();

            #endregion
            // Checked raises its handler only when the value changes, so the two editors are also
            // disabled explicitly below in case it was already false.
            this.chkShowImage.Checked = false;
            this.imgWidth.Enabled = false;
            this.imgHeigh.Enabled = false;
            // Saved defaults are applied last so they override the image and formula settings made
            // above.
            if (LocalDataRetriver.TryGetSettingDataFromFile(out _settingData))
            {
                this.InitFormBySetting(_settingData);
            }
        }

        /// <summary>
        /// Keeps "all" in step with the list: for example, 4 of 9 checked sets the flag and clears
        /// "all", while 9 of 9 checks "all", whose CheckAll then changes nothing.
        /// </summary>
        private void ckListBoxTitleControl_ItemCheck(object sender, DevExpress.XtraEditors.Controls.ItemCheckEventArgs e)
        {
            // With zero items checked the flag is not set, so the resulting uncheck of "all" runs
            // UnCheckAll on an already empty list.
            int itemChecked = this.ckListBoxTitleControl.CheckedItemsCount;
            int itemCount = ckListBoxTitleControl.Items.Count;
            // A partial selection marks the upcoming "all" change as caused by an item, not by the
            // user clicking "all".
            if (itemChecked > 0 && itemChecked < itemCount)
            {
                this._isNotAllChecked = true;
            }
            // Setting Checked raises chbSelectAll_CheckedChanged, which reads _isNotAllChecked set
            // just above, so this order matters.
            this.chkAllTitles.Checked = (itemChecked == itemCount);
        }

    }

}
