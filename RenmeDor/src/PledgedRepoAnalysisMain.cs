/*
 * Implements a WinForms user control for analysing a pledged repo trade. The user picks a repo
 * code from a tree popup and a collateral bond code, edits trade terms in a key-value grid, and
 * sees profit and loss for the positive and reverse repo sides. On load it reads a saved layout
 * from a config XML file and reads the bond cache on a separate thread that is joined. It then
 * loads the repo-code tree and starts asynchronous report queries, whose callbacks marshal back to
 * the UI thread through Control.Invoke. All edit handlers share the single-row trade table
 * m_TradeInfoDataSource; depending on which of two checkbox editors holds a non-null ValueChecked,
 * they compute the maturity amount from the repo rate or the rate from the amount. The repurchase
 * table is rebuilt from the trade grid with optional fee and tax lookups, and saved trial results
 * are appended, skipping duplicates, to a table shown in a detail control.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.ComponentModel; 
using System.Windows.Forms; 
using LanraVel;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.Utils;
using EmGraph;
using CyriTo;
using ZenraBex;
using PriroVel;

namespace RenmeDor
{
    /// <summary>
    /// Implements ISecurityCallBack so the securities assistant opened from the bond-code box can
    /// hand the chosen security back through SecurityCallBack.
    /// </summary>
    public class PledgedRepoAnalysisMain : ControlBase, ISecurityCallBack
    {
        /// <summary>
        /// Host application service, used for the config directory and for the confirmation dialog
        /// shown before clearing saved results.
        /// </summary>
        CyriTo.IApp app = ServiceHelper.GetService<IApp>();
        /// <summary>
        /// Detail control placed in the lower split panel; it shows saved results and receives the
        /// current repo code without its ".IB" suffix, for example "R007" for "R007.IB".
        /// </summary>
        private ComprenhensDetail _comprenhensDetail;
        /// <summary>
        /// Bond cache keyed by full code with market suffix, such as "080225.IB"; it is looked up
        /// by the text of the bond-code box, so codes not in it are ignored.
        /// </summary>
        private Dictionary<string, BondPrimaryInfo> m_BondPrimaryInfoSource;
        /// <summary>
        /// One-row table with 16 string fields col1..col16, which the trade grid lays out two per
        /// grid row: grid row r shows field 2r in column 1 and field 2r+1 in column 3. For example,
        /// row 6 column 3 is field 13, the maturity settlement amount.
        /// </summary>
        private DataTable m_TradeInfoDataSource;
        /// <summary>
        /// Repo-code tree data read from XML; its first table is keyed on "code" so Rows.Find can
        /// fetch a code's "days" and "type".
        /// </summary>
        private DataSet m_PledgedRepoCodeDataSource;
        /// <summary>
        /// Two rows, positive repo then reverse repo, each with eight columns: the party name
        /// followed by first amount, repayment amount, repo interest, fee, period interest income,
        /// bond interest tax and total.
        /// </summary>
        private DataTable m_RepurchaseDataSource;
        /// <summary>
        /// Bond profile table taken from the saved layout file; it is only used to create the bond
        /// grid, before the live query result replaces it.
        /// </summary>
        private DataTable m_BondInfoDataSource;
        /// <summary>
        /// Bond whose code is sent in every query; while it is null, the trade, bond and interest
        /// queries are skipped and trade-grid edits are not recomputed.
        /// </summary>
        private BondPrimaryInfo m_CurrentBondInfo;
        /// <summary>
        /// Created on the first save; each row is one saved trial result, compared field by field
        /// so duplicates are skipped.
        /// </summary>
        private DataTable m_CalculateResultDataSource;
        /// <summary>
        /// Numeric text editor with four decimals, used while typing the face amount, repo rate and
        /// maturity amount.
        /// </summary>
        private RepositoryItemTextEdit m_RepositoryText;
        private RepositoryItemDateEdit m_RepositoryDate;
        private RepositoryItemComboBox m_RepositoryComboBoxT;
        private RepositoryItemComboBox m_RepositoryComboBoxWay;
        /// <summary>
        /// Checkbox editor for the repo-rate cell (grid row 5, column 3). A non-null ValueChecked
        /// marks rate mode, where the maturity amount is computed from the rate.
        /// m_RepositoryCheck36 plays the same part for the maturity-amount cell (row 6, column 3),
        /// and the handlers give one of the two a value and set the other to null.
        /// </summary>
        private RepositoryItemCheckEdit m_RepositoryCheck35;
        private RepositoryItemCheckEdit m_RepositoryCheck36;
        /// <summary>
        /// Read-only memo editor for the special-terms cell of the bond grid.
        /// </summary>
        private RepositoryItemMemoExEdit m_RepositoryMemoEx;

        //临时变量，记录最后修改的单元格的位置
        private CellValueChangedEventArgs e;
        /// <summary>
        /// Grid row and column of the cell whose editor was last about to open; recorded in
        /// ucGridTradeInfo_GridViewShowingEditor and read back when an editor closes.
        /// </summary>
        private int _rowIndex;
        private int _columnIndex;

        /// <summary>
        /// Releases every owned table, repository editor and designer control and clears the data
        /// fields; an exception is written to the log instead of escaping. Designer controls are
        /// disposed whether or not disposing is true, while components is disposed only when it is.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (_comprenhensDetail != null)
                {
                    _comprenhensDetail.Dispose();
                    _comprenhensDetail = null;
                }

                // Only the reference is dropped; the dictionary comes from
                // CacheBondInfo.CacheBondPrimaryList and is not modified here.
                if (m_BondPrimaryInfoSource != null)
                {
                    m_BondPrimaryInfoSource = null;
                }

                if (m_TradeInfoDataSource != null)
                {
                    m_TradeInfoDataSource.Dispose();
                    m_TradeInfoDataSource = null;
                }

                if (m_PledgedRepoCodeDataSource != null)
                {
                    m_PledgedRepoCodeDataSource.Dispose();
                    m_PledgedRepoCodeDataSource = null;
                }

                if (m_RepurchaseDataSource != null)
                {
                    m_RepurchaseDataSource.Dispose();
                    m_RepurchaseDataSource = null;
                }

                if (m_BondInfoDataSource != null)
                {
                    m_BondInfoDataSource.Dispose();
                    m_BondInfoDataSource = null;
                }

                if (m_CalculateResultDataSource != null)
                {
                    m_CalculateResultDataSource.Dispose();
                    m_CalculateResultDataSource = null;
                }

                if (m_RepositoryText != null)
                {
                    m_RepositoryText.Dispose();
                    m_RepositoryText = null;
                }

                if (m_RepositoryDate != null)
                {
                    m_RepositoryDate.Dispose();
                    m_RepositoryDate = null;
                }

                if (m_RepositoryComboBoxT != null)
                {
                    m_RepositoryComboBoxT.Dispose();
                    m_RepositoryComboBoxT = null;
                }

                if (m_RepositoryComboBoxWay != null)
                {
                    m_RepositoryComboBoxWay.Dispose();
                    m_RepositoryComboBoxWay = null;
                }

                if (m_RepositoryCheck35 != null)
                {
                    m_RepositoryCheck35.Dispose();
                    m_RepositoryCheck35 = null;
                }

                if (m_RepositoryCheck36 != null)
                {
                    m_RepositoryCheck36.Dispose();
                    m_RepositoryCheck36 = null;
                }

                if (m_RepositoryMemoEx != null)
                {
                    m_RepositoryMemoEx.Dispose();
                    m_RepositoryMemoEx = null;
                }

                if (buttonCalculate != null)
                {
                    this.buttonCalculate.Dispose();
                }

                if (buttonSave != null)
                {
                    this.buttonSave.Dispose();
                }

                if (this.checkTaxSetting != null)
                {
                    this.checkTaxSetting.Dispose();
                }

                if (this.buttonBondCode != null)
                {
                    this.buttonBondCode.Dispose();
                }

                if (this.labelControl2 != null)
                {
                    this.labelControl2.Dispose();
                }

                if (this.labelControl1 != null)
                {
                    this.labelControl1.Dispose();
                }

                if (this.groupControl1 != null)
                {
                    this.groupControl1.Dispose();
                }

                if (this.popupRepoCode != null)
                {
                    this.popupRepoCode.Dispose();
                }

                if (panelControl3 != null)
                {
                    this.panelControl3.Dispose();
                }

                if (panelControl4 != null)
                {
                    this.panelControl4.Dispose();
                }

                if (splitContainerControl3 != null)
                {
                    this.splitContainerControl3.Dispose();
                }

                if (treeListColumnName != null)
                {
                    this.treeListColumnName.Dispose();
                }

                if (treeListColumnCode != null)
                {
                    this.treeListColumnCode.Dispose();
                }

                if (popupContainerControl1 != null)
                {
                    this.popupContainerControl1.Dispose();
                }

                if (treeListRepoCode != null)
                {
                    this.treeListRepoCode.Dispose();
                }

                if (ucGridBondInfo != null)
                {
                    this.ucGridBondInfo.Dispose();
                }

                if (this.panel1 != null)
                {
                    this.panel1.Dispose();
                }

                if (label1 != null)
                {
                    this.label1.Dispose();
                }

                if (this.panel2 != null)
                {
                    this.panel2.Dispose();
                }

                if (ucGridRepurchase != null)
                {
                    this.ucGridRepurchase.Dispose();
                }

                if (ucGridTradeInfo != null)
                {
                    this.ucGridTradeInfo.Dispose();
                }

                if (this.panel3 != null)
                {
                    this.panel3.Dispose();
                }

                // components is disposed only on an explicit dispose, following the usual designer
                // pattern.
                if (disposing && (components != null))
                {
                    components.Dispose();
                }

                base.Dispose(disposing);
            }
            catch (Exception ex)
            {
                LogWriter.Write("债券", "初始化错误：" + ex.Message + "\r\n" + ex.StackTrace, LogScope.Error);
            }
        }

        #region Component Designer generated code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Designer-created controls: the top panel holds the repo code, bond code and tax option,
        /// and the bottom panel holds the calculate and save buttons.
        /// </summary>
        private DevExpress.XtraEditors.SimpleButton buttonCalculate;
        private DevExpress.XtraEditors.SimpleButton buttonSave;
        private DevExpress.XtraEditors.CheckEdit checkTaxSetting;
        private DevExpress.XtraEditors.ButtonEdit buttonBondCode;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.GroupControl groupControl1;
        private DevExpress.XtraEditors.PopupContainerEdit popupRepoCode;
        private DevExpress.XtraEditors.PanelControl panelControl3;
        private DevExpress.XtraEditors.PanelControl panelControl4;
        private DevExpress.XtraEditors.SplitContainerControl splitContainerControl3;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumnName;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumnCode;
        private DevExpress.XtraEditors.PopupContainerControl popupContainerControl1;
        private DevExpress.XtraTreeList.TreeList treeListRepoCode;
        private UCGridKeyValue ucGridBondInfo;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel panel2;
        private UCGridVertical ucGridRepurchase;
        private UCGridKeyValue ucGridTradeInfo;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.LinkLabel linkLabel;

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.buttonCalculate = new DevExpress.XtraEditors.SimpleButton();
            this.buttonSave = new DevExpress.XtraEditors.SimpleButton();
            this.popupRepoCode = new DevExpress.XtraEditors.PopupContainerEdit();
            this.popupContainerControl1 = new DevExpress.XtraEditors.PopupContainerControl();
            this.treeListRepoCode = new DevExpress.XtraTreeList.TreeList();
            this.treeListColumnCode = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumnName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.checkTaxSetting = new DevExpress.XtraEditors.CheckEdit();
            this.buttonBondCode = new DevExpress.XtraEditors.ButtonEdit();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.ucGridBondInfo = new UCGridKeyValue();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.panelControl3 = new DevExpress.XtraEditors.PanelControl();
            this.panelControl4 = new DevExpress.XtraEditors.PanelControl();
            this.splitContainerControl3 = new DevExpress.XtraEditors.SplitContainerControl();
            this.ucGridRepurchase = new UCGridVertical();
            this.ucGridTradeInfo = new UCGridKeyValue();
            this.panel3 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.linkLabel = new System.Windows.Forms.LinkLabel();
            ((System.ComponentModel.ISupportInitialize)(this.popupRepoCode.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupContainerControl1)).BeginInit();
            this.popupContainerControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.treeListRepoCode)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkTaxSetting.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonBondCode.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl3)).BeginInit();
            this.panelControl3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl4)).BeginInit();
            this.panelControl4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl3)).BeginInit();
            this.splitContainerControl3.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonCalculate
            // 
            this.buttonCalculate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCalculate.Location = new System.Drawing.Point(778, 4);
            this.buttonCalculate.Name = "buttonCalculate";
            this.buttonCalculate.Size = new System.Drawing.Size(75, 20);
            this.buttonCalculate.TabIndex = 0;
            this.buttonCalculate.Text = "计算";
            this.buttonCalculate.Click += new System.EventHandler(this.buttonCalculate_Click);
            // 
            // buttonSave
            // 
            this.buttonSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonSave.Location = new System.Drawing.Point(859, 4);
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Size = new System.Drawing.Size(84, 20);
            this.buttonSave.TabIndex = 1;
            this.buttonSave.Text = "保存试算结果";
            this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
            // 
            // popupRepoCode
            // 
            this.popupRepoCode.Location = new System.Drawing.Point(67, 4);
            this.popupRepoCode.Name = "popupRepoCode";
            this.popupRepoCode.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.popupRepoCode.Properties.PopupControl = this.popupContainerControl1;
            this.popupRepoCode.Size = new System.Drawing.Size(100, 21);
            this.popupRepoCode.TabIndex = 0;
            this.popupRepoCode.Click += new System.EventHandler(this.popupRepoCode_Click);
            // 
            // popupContainerControl1
            // 
            this.popupContainerControl1.Controls.Add(this.treeListRepoCode);
            this.popupContainerControl1.Location = new System.Drawing.Point(63, 53);
            this.popupContainerControl1.Name = "popupContainerControl1";
            this.popupContainerControl1.Size = new System.Drawing.Size(200, 261);
            this.popupContainerControl1.TabIndex = 8;
            // 
            // treeListRepoCode
            // 
            this.treeListRepoCode.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.treeListColumnCode,
            this.treeListColumnName});
            this.treeListRepoCode.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeListRepoCode.Location = new System.Drawing.Point(0, 0);
            this.treeListRepoCode.Name = "treeListRepoCode";
            this.treeListRepoCode.OptionsBehavior.Editable = false;
            this.treeListRepoCode.OptionsView.ShowColumns = false;
            this.treeListRepoCode.OptionsView.ShowHorzLines = false;
            this.treeListRepoCode.OptionsView.ShowIndicator = false;
            this.treeListRepoCode.OptionsView.ShowVertLines = false;
            this.treeListRepoCode.Size = new System.Drawing.Size(200, 261);
            this.treeListRepoCode.TabIndex = 1;
            this.treeListRepoCode.DoubleClick += new System.EventHandler(this.treeListRepoCode_DoubleClick);
            // 
            // treeListColumnCode
            // 
            this.treeListColumnCode.Caption = "treeListColumn1";
            this.treeListColumnCode.FieldName = "code";
            this.treeListColumnCode.Name = "treeListColumnCode";
            // 
            // treeListColumnName
            // 
            this.treeListColumnName.Caption = "treeListColumn1";
            this.treeListColumnName.FieldName = "name";
            this.treeListColumnName.Name = "treeListColumnName";
            this.treeListColumnName.Visible = true;
            this.treeListColumnName.VisibleIndex = 0;
            // 
            // checkTaxSetting
            // 
            this.checkTaxSetting.Location = new System.Drawing.Point(357, 4);
            this.checkTaxSetting.Name = "checkTaxSetting";
            this.checkTaxSetting.Properties.Caption = "考虑税费设定";
            this.checkTaxSetting.Size = new System.Drawing.Size(101, 19);
            this.checkTaxSetting.TabIndex = 3;
            // 
            // buttonBondCode
            // 
            this.buttonBondCode.Location = new System.Drawing.Point(235, 3);
            this.buttonBondCode.Name = "buttonBondCode";
            this.buttonBondCode.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.buttonBondCode.Properties.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.buttonBondCode_Properties_ButtonClick);
            this.buttonBondCode.Properties.Click += new System.EventHandler(this.buttonBondCode_Properties_Click);
            this.buttonBondCode.Properties.Leave += new System.EventHandler(this.buttonBondCode_Properties_Leave);
            this.buttonBondCode.Size = new System.Drawing.Size(112, 21);
            this.buttonBondCode.TabIndex = 2;
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(177, 7);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(48, 14);
            this.labelControl2.TabIndex = 1;
            this.labelControl2.Text = "债券代码";
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(9, 7);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(48, 14);
            this.labelControl1.TabIndex = 0;
            this.labelControl1.Text = "回购代码";
            // 
            // groupControl1
            // 
            this.groupControl1.Controls.Add(this.ucGridBondInfo);
            this.groupControl1.Controls.Add(this.panel1);
            this.groupControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupControl1.Location = new System.Drawing.Point(957, 2);
            this.groupControl1.Name = "groupControl1";
            this.groupControl1.ShowCaption = false;
            this.groupControl1.Size = new System.Drawing.Size(137, 454);
            this.groupControl1.TabIndex = 0;
            this.groupControl1.Text = "质押券资料";
            // 
            // ucGridBondInfo
            // 
            this.ucGridBondInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucGridBondInfo.GridView = null;
            this.ucGridBondInfo.Location = new System.Drawing.Point(2, 29);
            this.ucGridBondInfo.Name = "ucGridBondInfo";
            this.ucGridBondInfo.Padding = new System.Windows.Forms.Padding(0, 1, 0, 0);
            this.ucGridBondInfo.Size = new System.Drawing.Size(133, 423);
            this.ucGridBondInfo.TabIndex = 2;
            this.ucGridBondInfo.GridViewShowingEditor += new UCGridKeyValue.GridViewShowingEditorHandler(this.ucGridBondInfo_GridViewShowingEditor);
            this.ucGridBondInfo.GridViewCustomRowCellEdit += new UCGridKeyValue.GridViewCustomRowCellEditHandler(this.ucGridBondInfo_GridViewCustomRowCellEdit);
            this.ucGridBondInfo.GridViewCustomDrawCell += new UCGridKeyValue.GridViewCustomDrawCellHandler(this.ucGridBondInfo_GridViewCustomDrawCell);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.label1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(2, 2);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(133, 27);
            this.panel1.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 7);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "质押券资料";
            // 
            // panelControl3
            // 
            this.panelControl3.Controls.Add(this.groupControl1);
            this.panelControl3.Controls.Add(this.panelControl4);
            this.panelControl3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelControl3.Location = new System.Drawing.Point(0, 0);
            this.panelControl3.Name = "panelControl3";
            this.panelControl3.Size = new System.Drawing.Size(1096, 458);
            this.panelControl3.TabIndex = 1;
            // 
            // panelControl4
            // 
            this.panelControl4.Controls.Add(this.splitContainerControl3);
            this.panelControl4.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelControl4.Location = new System.Drawing.Point(2, 2);
            this.panelControl4.Name = "panelControl4";
            this.panelControl4.Size = new System.Drawing.Size(955, 454);
            this.panelControl4.TabIndex = 0;
            // 
            // splitContainerControl3
            // 
            this.splitContainerControl3.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(236)))), ((int)(((byte)(239)))));
            this.splitContainerControl3.Appearance.Options.UseBackColor = true;
            this.splitContainerControl3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerControl3.Horizontal = false;
            this.splitContainerControl3.Location = new System.Drawing.Point(2, 2);
            this.splitContainerControl3.Name = "splitContainerControl3";
            // 
            // splitContainerControl3.Panel1
            // 
            this.splitContainerControl3.Panel1.Controls.Add(this.ucGridRepurchase);
            this.splitContainerControl3.Panel1.Controls.Add(this.ucGridTradeInfo);
            this.splitContainerControl3.Panel1.Controls.Add(this.panel3);
            this.splitContainerControl3.Panel1.Controls.Add(this.panel2);
            this.splitContainerControl3.Panel1.Controls.Add(this.popupContainerControl1);
            this.splitContainerControl3.Panel1.Text = "Panel1";
            this.splitContainerControl3.Panel2.Text = "Panel2";
            this.splitContainerControl3.Size = new System.Drawing.Size(951, 450);
            this.splitContainerControl3.SplitterPosition = 273;
            this.splitContainerControl3.TabIndex = 0;
            this.splitContainerControl3.Text = "splitContainerControl3";
            // 
            // ucGridRepurchase
            // 
            this.ucGridRepurchase.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucGridRepurchase.ImeMode = ImeMode.Close;
            this.ucGridRepurchase.Location = new System.Drawing.Point(492, 27);
            this.ucGridRepurchase.Margin = new System.Windows.Forms.Padding(0);
            this.ucGridRepurchase.Name = "ucGridRepurchase";
            this.ucGridRepurchase.Size = new System.Drawing.Size(459, 218);
            this.ucGridRepurchase.TabIndex = 14;
            this.ucGridRepurchase.GridCustomDrawRowValueCell += new UCGridVertical.GridCustomDrawRowValueCellHandler(this.ucGridRepurchase_GridCustomDrawRowValueCell);
            // 
            // ucGridTradeInfo
            // 
            this.ucGridTradeInfo.Dock = System.Windows.Forms.DockStyle.Left;
            this.ucGridTradeInfo.GridView = null;
            this.ucGridTradeInfo.ImeMode = ImeMode.Close;
            this.ucGridTradeInfo.Location = new System.Drawing.Point(0, 27);
            this.ucGridTradeInfo.Name = "ucGridTradeInfo";
            this.ucGridTradeInfo.Padding = new System.Windows.Forms.Padding(0, 1, 0, 0);
            this.ucGridTradeInfo.Size = new System.Drawing.Size(492, 218);
            this.ucGridTradeInfo.TabIndex = 13;
            this.ucGridTradeInfo.GridViewCustomRowCellEditForEditing += new UCGridKeyValue.GridViewCustomRowCellEditForEditingHandler(this.ucGridTradeInfo_GridViewCustomRowCellEditForEditing);
            this.ucGridTradeInfo.GridViewShowingEditor += new UCGridKeyValue.GridViewShowingEditorHandler(this.ucGridTradeInfo_GridViewShowingEditor);
            this.ucGridTradeInfo.GridViewCellValueChanged += new UCGridKeyValue.GridViewCellValueChangedHandler(this.ucGridTradeInfo_GridViewCellValueChanged);
            this.ucGridTradeInfo.GridViewCustomRowCellEdit += new UCGridKeyValue.GridViewCustomRowCellEditHandler(this.ucGridTradeInfo_GridViewCustomRowCellEdit);
            this.ucGridTradeInfo.GridViewCustomDrawCell += new UCGridKeyValue.GridViewCustomDrawCellHandler(this.ucGridTradeInfo_GridViewCustomDrawCell);
            this.ucGridTradeInfo.GridViewHiddenEditor += new UCGridKeyValue.GridViewHiddenEditorHandler(this.ucGridTradeInfo_GridViewHiddenEditor);
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(229)))), ((int)(((byte)(232)))));
            this.panel3.Controls.Add(this.buttonCalculate);
            this.panel3.Controls.Add(this.buttonSave);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel3.Location = new System.Drawing.Point(0, 245);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(951, 28);
            this.panel3.TabIndex = 12;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.popupRepoCode);
            this.panel2.Controls.Add(this.labelControl1);
            this.panel2.Controls.Add(this.checkTaxSetting);
            this.panel2.Controls.Add(this.labelControl2);
            this.panel2.Controls.Add(this.buttonBondCode);
            this.panel2.Controls.Add(this.linkLabel);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(951, 27);
            this.panel2.TabIndex = 9;
            // 
            // linkLabel
            // 
            this.linkLabel.Location = new System.Drawing.Point(890, 7);
            this.linkLabel.Name = "linkLabel";
            this.linkLabel.Size = new System.Drawing.Size(60, 17);
            this.linkLabel.TabIndex = 4;
            this.linkLabel.TabStop = true;
            this.linkLabel.Text = "使用帮助";
            // 
            // PledgedRepoAnalysisMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(236)))), ((int)(((byte)(239)))));
            this.Controls.Add(this.panelControl3);
            this.Name = "PledgedRepoAnalysisMain";
            this.Size = new System.Drawing.Size(1096, 458);
            this.Load += new System.EventHandler(this.PledgedRepoAnalysisMain_Load);
            ((System.ComponentModel.ISupportInitialize)(this.popupRepoCode.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupContainerControl1)).EndInit();
            this.popupContainerControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.treeListRepoCode)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkTaxSetting.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonBondCode.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl3)).EndInit();
            this.panelControl3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl4)).EndInit();
            this.panelControl4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl3)).EndInit();
            this.splitContainerControl3.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
        /// <summary>
        /// Builds the designer layout and marks both key-value grids editable; data loading waits
        /// for the Load event.
        /// </summary>
        public PledgedRepoAnalysisMain()
        {
            InitializeComponent();
            InitViewConrols();
        }

        /// <summary>
        /// 初始化GridControl的可编辑属性
        /// </summary>
        private void InitViewConrols()
        {
            // Turns editing on for the whole grid; which cells can actually open an editor is
            // decided per cell in the ShowingEditor handlers.
            ucGridBondInfo.GridViewIsEdit = true;
            ucGridTradeInfo.GridViewIsEdit = true;
        }

        /// <summary>
        /// 获取一个特定选中值的CheckBox单元格的编辑器
        /// </summary>
        /// <param name="value"></param>
        /// <param name="description"></param>
        /// <param name="itemCheck"></param>
        /// <returns></returns>
        private RepositoryItemCheckEdit GetRepositoryItemCheck(object value, string description, RepositoryItemCheckEdit itemCheck)
        {
            // With null a new checkbox editor is created; otherwise the given editor is reused and
            // only its caption and checked value change. Callers that pass the field itself
            // therefore mutate the editor the grid is already using.
            if (itemCheck == null)
            {
                itemCheck = new RepositoryItemCheckEdit();
                itemCheck.CheckStyle = CheckStyles.Style1;
                itemCheck.GlyphAlignment = HorzAlignment.Near;//设置字符串靠左显示
            }
            // The caption is normalised through DoubleTryParser with "f4" and, if it then parses
            // as a number, shown with thousands separators: "12345.6" becomes "12,345.6000", while
            // "--" stays as it is.
            description = CommonHelper.DoubleTryParser(description, "f4").ToString();
            double xValue = 0.0;
            if (double.TryParse(description, out xValue))
            {
                itemCheck.Caption = xValue.ToString("N4"); ;
            }
            else
            {
                itemCheck.Caption = description;
            }

            // The grid shows the cell as checked when the cell's value equals ValueChecked; this
            // is how rate or amount mode becomes visible.
            itemCheck.ValueChecked = value;
            return itemCheck;
        }

        /// <summary>
        /// 初始化Grid中所有Repository编辑器
        /// </summary>
        private void InitializeRepositoryControls()
        {
            // Builds the per-cell editors once; the CustomRowCellEdit handlers of both grids hand
            // them out by grid row and column.
            m_RepositoryText = new RepositoryItemTextEdit();
            m_RepositoryText.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            m_RepositoryText.Mask.EditMask = "f4";
            m_RepositoryText.Mask.UseMaskAsDisplayFormat = true;
            // Hooked so an emptied numeric cell falls back to its previous value.
            m_RepositoryText.Validating += new System.ComponentModel.CancelEventHandler(m_RepositoryText_Validating);

            m_RepositoryDate = new RepositoryItemDateEdit();
            m_RepositoryDate.Mask.UseMaskAsDisplayFormat = true;
            m_RepositoryDate.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTime;
            m_RepositoryDate.Mask.EditMask = "yyyy-MM-dd";

            // Settlement speed choices; typing is disabled, so only these two values can be
            // chosen. "T+1" maps to tradeManner=1 in the edit query and anything else to 0.
            m_RepositoryComboBoxT = new RepositoryItemComboBox();
            m_RepositoryComboBoxT.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            m_RepositoryComboBoxT.Items.Add("T+1");
            m_RepositoryComboBoxT.Items.Add("T+0");

            // Settlement method choices for the first and maturity legs; typing is disabled here
            // as well.
            m_RepositoryComboBoxWay = new RepositoryItemComboBox();
            m_RepositoryComboBoxWay.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            m_RepositoryComboBoxWay.Items.Add("券款对付");
            m_RepositoryComboBoxWay.Items.Add("见券付款");
            m_RepositoryComboBoxWay.Items.Add("见款付券");

            // The initial state is rate mode: the rate checkbox gets a non-null ValueChecked (an
            // empty string) and the amount checkbox gets null.
            m_RepositoryCheck35 = GetRepositoryItemCheck(string.Empty, "--", null);
            m_RepositoryCheck36 = GetRepositoryItemCheck(null, "--", null);

            m_RepositoryMemoEx = new RepositoryItemMemoExEdit();
            m_RepositoryMemoEx.ReadOnly = true;
            m_RepositoryMemoEx.ScrollBars = ScrollBars.Vertical;

            // An empty ContextMenu replaces the default text menu of the numeric and date editors.
            m_RepositoryText.ContextMenu = new ContextMenu();
            m_RepositoryDate.ContextMenu = new ContextMenu();
        }

        /// <summary>
        /// Restores the previous value when the numeric editor is left empty, so an empty string
        /// does not reach the calculations that parse these cells.
        /// </summary>
        void m_RepositoryText_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (string.IsNullOrEmpty(((TextEdit)sender).Text))
            {
                ((TextEdit)sender).Text = ((BaseEdit)sender).OldEditValue.ToString();
            }
        }

        #region 加载回购代码的数据源
        /// <summary>
        /// 加载回购代码
        /// </summary>
        private void LoadPledgedRepoCode()
        {
            // Depends on App.AppDir; ReadXml throws if the file is absent, and the exception
            // propagates to Loader.
            string FileName = this.App.AppDir + "\\data\\mdata\\BondData\\PledgedRepoCode.xml";
            m_PledgedRepoCodeDataSource = new DataSet();
            m_PledgedRepoCodeDataSource.ReadXml(FileName);
            // The key on "code" makes Rows.Find work for the repo code held in popupRepoCode.Tag,
            // such as "R007.IB"; setting the key fails if the file has duplicate codes.
            m_PledgedRepoCodeDataSource.Tables[0].PrimaryKey = new DataColumn[] { m_PledgedRepoCodeDataSource.Tables[0].Columns["code"] };

            // The tree builds its hierarchy by matching parentCode against code and shows name;
            // only leaf nodes can be chosen in treeListRepoCode_DoubleClick.
            this.treeListRepoCode.PreviewFieldName = "name";
            this.treeListRepoCode.DataMember = "Item";
            this.treeListRepoCode.ParentFieldName = "parentCode";
            this.treeListRepoCode.KeyFieldName = "code";
            this.treeListRepoCode.DataSource = m_PledgedRepoCodeDataSource;
        }
        #endregion

        #region 交易信息方法

        /// <summary>
        /// 交易信息数据源更新方法(切换不同回购代码或者修改部分数据时需要更新)
        /// </summary>
        /// <param name="isDefaultValue">是否是默认值，如果切换回购代码则是默认值</param>
        /// <param name="dtSource">返回的源数据，修改时的源数据</param>
        private void UpdateTradeInfoDataSource(bool isDefaultValue, DataTable dtSource)
        {
            // Copies the first server row into the trade fields: server columns 0 to 8 go to
            // fields 1, 3, 6, 7, 8, 9, 10, 5 and 12, with numbers reformatted to four decimals. A
            // null or empty reply changes nothing.
            if (dtSource != null && dtSource.Rows.Count > 0)
            {
                m_TradeInfoDataSource.Rows[0][1] = CommonHelper.DoubleTryParser(dtSource.Rows[0][0], "f4");
                m_TradeInfoDataSource.Rows[0][3] = dtSource.Rows[0][1];
                m_TradeInfoDataSource.Rows[0][6] = dtSource.Rows[0][2];
                m_TradeInfoDataSource.Rows[0][7] = dtSource.Rows[0][3];
                m_TradeInfoDataSource.Rows[0][8] = CommonHelper.DoubleTryParser(dtSource.Rows[0][4], "f4");
                m_TradeInfoDataSource.Rows[0][9] = CommonHelper.DoubleTryParser(dtSource.Rows[0][5], "f4");
                m_TradeInfoDataSource.Rows[0][10] = dtSource.Rows[0][6];
                m_TradeInfoDataSource.Rows[0][5] = CommonHelper.DoubleTryParser(dtSource.Rows[0][7], "f4");
                m_TradeInfoDataSource.Rows[0][12] = CommonHelper.DoubleTryParser(dtSource.Rows[0][8], "f4");
                // The repo rate (field 11) and maturity amount (field 13) come from the server
                // only on a default load; after an edit they keep the user's values.
                if (isDefaultValue)
                {
                    m_TradeInfoDataSource.Rows[0][11] = CommonHelper.DoubleTryParser(dtSource.Rows[0][9], "f4");
                    m_TradeInfoDataSource.Rows[0][13] = CommonHelper.DoubleTryParser(dtSource.Rows[0][10], "f4");
                }
            }
        }

        /// <summary>
        /// 设置交易信息数据源更新方法
        /// </summary>
        /// <param name="isDefaultValue">数据是否是默认值</param>
        /// <param name="dtSource">服务器返回的数据源(默认值情况下为Null)</param>
        private void SetTradeInfoDataSource(bool isDefaultValue, DataTable dtSource)
        {
            // The table is created only when none exists, with 16 columns named col1..col16; a
            // table supplied by the saved layout file, or one built earlier, is reused.
            if (m_TradeInfoDataSource == null)
            {
                m_TradeInfoDataSource = new DataTable();
                IList<string> strList = StringHelper.SplitString(
                    "col1,col2,col3,col4,col5,col6,col7,col8,col9,col10,col11,col12,col13,col14,col15,col16", ',');
                foreach (string item in strList)
                {
                    m_TradeInfoDataSource.Columns.Add(item);
                }
            }
            // A default load, or a reply with no rows, replaces the single row with defaults: face
            // amount 1000, today as trade date, the repo code's days, T+1, tomorrow for both
            // settlement dates, delivery versus payment for both settlement methods, and "--"
            // everywhere else.
            if (isDefaultValue || dtSource == null || dtSource.Rows.Count < 1)
            {
                m_TradeInfoDataSource.Rows.Clear();
                DataRow row = m_TradeInfoDataSource.NewRow();
                for (int i = 0; i < m_TradeInfoDataSource.Columns.Count; i++)
                {
                    switch (i)
                    {
                        case 0:
                            row[0] = 1000.0.ToString("f4");
                            continue;
                        case 2:
                            row[2] = DateTime.Now.ToString("yyyy-MM-dd");
                            continue;
                        case 3:
                            // Needs the repo-code table loaded and popupRepoCode.Tag set to a code
                            // present in it; otherwise Find returns null and the indexer throws.
                            row[3] = m_PledgedRepoCodeDataSource.Tables[0].Rows.Find(popupRepoCode.Tag.ToString())["days"];
                            continue;
                        case 4:
                            row[4] = "T+1";
                            continue;
                        case 6:
                            row[6] = DateTime.Now.AddDays(1.0).ToString("yyyy-MM-dd");
                            continue;
                        case 7:
                            row[7] = row[6];
                            continue;
                        // Cases 14 and 15 each write both fields, so whichever index comes first
                        // fills the pair.
                        case 14:
                        case 15:
                            row[14] = "券款对付";
                            row[15] = "券款对付";
                            continue;
                        default:
                            row[i] = "--";
                            continue;
                    }
                }
                m_TradeInfoDataSource.Rows.Add(row);
            }
            // Runs after the defaults, so any server values overwrite them.
            UpdateTradeInfoDataSource(isDefaultValue, dtSource);
        }

        /// <summary>
        /// 交易信息gridcontrol加载方法
        /// </summary>
        private void LoadTradeInfoGridControl(bool isUpdate)//isUpdate为false时为初始化，为true时为更新
        {
            IList<string> columnList = StringHelper.SplitString(
                "回购券面额(万元),折算比例,交易日期,回购期限(天),清算速度,最新回购利率(%),首次结算日期,到期结算日期,首次结算应计利息,到期结算应计利息,资金占用天数,回购利率(%),首次结算金额(元),到期结算金额(元),首次结算方式,到期结算方式"
                , ',');
            // Without a current bond, nothing is requested and the grid keeps its last data.
            if (m_CurrentBondInfo != null)
            {
                string strParam = "rpt name=ZysAnalysis";
                // Only the repo code loses its ".IB": a Tag of "R007.IB" produces "rpt
                // name=ZysAnalysis code=R007 emCode=<BondCode> tradeManner=1", with the bond code
                // sent unchanged.
                string str2 = "code=" + popupRepoCode.Tag.ToString().Replace(".IB", string.Empty)
                    + " emCode=" + m_CurrentBondInfo.BondCode +" tradeManner=1";
                               
                string commandText = string.Empty;
                if (!string.IsNullOrEmpty(str2))
                {
                    commandText = strParam + " " + str2;
                }
                else
                {
                    commandText = strParam;
                }
                // The call returns at once and the table arrives later in BindTradeInfoForGrid, so
                // nothing after this line can rely on the new data.
                Requestor.AsyncBindDataSource<DataTable>(commandText, BindTradeInfoForGrid, "Bond", null, "--", "f4");
                LogWriter.Write("质押式回购", "加载交易信息：" + commandText, LogScope.Debug);
            }
        }


        /// <summary>
        /// Marshals the reply onto the control's thread with Control.Invoke, which blocks the
        /// calling thread until UpdateBindTradeInfoForGrid returns.
        /// </summary>
        private void BindTradeInfoForGrid(System.Data.DataTable dtSource)
        {
            UpdateDataSource update = new UpdateDataSource(UpdateBindTradeInfoForGrid);
            base.Invoke(update, new object[] { dtSource });
        }


        private void UpdateBindTradeInfoForGrid(System.Data.DataTable dtSource)
        {
            try
            {
                if (dtSource == null)
                {
                    LogWriter.Write("质押式回购", "加载交易信息数据为空", LogScope.Debug);
                }
                else
                {
                    LogWriter.Write("质押式回购", "加载交易信息获取数据成功", LogScope.Debug);
                }
                
                // This is always a default load, so edited rates, amounts and dates are replaced
                // by the defaults and the server row; a null reply leaves just the defaults.
                SetTradeInfoDataSource(true, dtSource);
                
                IList<string> columnList = StringHelper.SplitString(
                "回购券面额(万元),折算比例,交易日期,回购期限(天),清算速度,最新回购利率(%),首次结算日期,到期结算日期,首次结算应计利息,到期结算应计利息,资金占用天数,回购利率(%),首次结算金额(元),到期结算金额(元),首次结算方式,到期结算方式"
                , ',');
            
                ucGridTradeInfo.RefreshDataSource(columnList, m_TradeInfoDataSource, 4);

                // A null sender resets the checkboxes to rate mode, with captions taken from the
                // new row.
                ucGridTradeInfo_GridViewHiddenEditor(null, null);

                // The repurchase table is computed from the trade grid, so it is rebuilt only
                // after the grid holds the new values.
                LoadRepurchaseGridControl(true);
            }
            catch (Exception ex)
            {
                // Failures are logged and the grids keep whatever state they had reached.
                LogWriter.Write("质押式回购", "更新交易信息失败：" + ex.Message + "\r\n" + ex.StackTrace, LogScope.Error);
            }
            
        }
        #endregion


        //计算交易日期和资金利息之间的利息收入
        private double GetPeriodInterestIncome()
        {
            // Synchronously queries the bond's cash flows between the trade date (row 1, column 1)
            // and the maturity settlement date (row 3, column 3) for the face amount (row 0,
            // column 1), then sums the second column; two rows of 300 and 200 give 500. Returns 0
            // without a bond or with an empty reply.
            double sum = 0;
            string strParam = "rpt name=InvestCashFlow";
            if (m_CurrentBondInfo != null)
            {
                // DateTime.Parse and double.Parse throw when a cell holds "--", and the exception
                // goes to the caller.
                string strCondition = "emCode=" + m_CurrentBondInfo.BondCode
                + " startDate=" + DateTime.Parse(ucGridTradeInfo.GridGetRowCellValue(1, 1).ToString()).ToString("yyyyMMdd")
                + " endDate=" + DateTime.Parse(ucGridTradeInfo.GridGetRowCellValue(3, 3).ToString()).ToString("yyyyMMdd")
                + " volume=" + double.Parse(ucGridTradeInfo.GridGetRowCellValue(0, 1).ToString());
                DataTable dt = DataHelper.QueryDataSource(strParam, strCondition);
                if (dt!=null&&dt.Rows.Count > 0)
                {
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                         sum += double.Parse(dt.Rows[i][1].ToString());
                    }
                }
            }
            return sum;
            
        }
        
        
                /// <summary>
        /// 收益信息的数据绑定方法
        /// </summary>
        private void BindPeriodInterestIncome(DataTable dtSource)
        {
            // Uses the same summation as GetPeriodInterestIncome on a table passed in: the sum
            // goes to the positive-repo row's period-income column, or "0.0000" for an empty
            // table, and the repurchase grid is then redrawn.
            double sum = 0;
            if (dtSource != null && dtSource.Rows.Count > 0)
            {
                for (int i = 0; i < dtSource.Rows.Count; i++)
                {
                    sum += double.Parse(dtSource.Rows[i][1].ToString());                                        		
                }
                m_RepurchaseDataSource.Rows[0][5] = sum;
            }
            else
            {
                m_RepurchaseDataSource.Rows[0][5] =  "0.0000";
            }
            ucGridRepurchase.GridRefreshDataSource(m_RepurchaseDataSource);
        }

        /// <summary>
        /// 收益信息数据源更新方法
        /// </summary>
        private void SetRepurchaseDataSource()
        {
            // Reads the first settlement amount (field 12) and the maturity amount (field 13) from
            // the grid; if either is not a valid value, such as "--", the repurchase table is left
            // untouched.
            string tmp = ucGridTradeInfo.GridGetRowCellValue(6, 1).ToString();
            string tmp2 = ucGridTradeInfo.GridGetRowCellValue(6, 3).ToString();
            if (CommonHelper.JudgeStringValidity(tmp, tmp2))
            {
                double FirstDealAmount = double.Parse(tmp);
                double FirstBail = double.Parse(tmp2);
                // Both parties see the same amounts, and the repo interest is their difference
                // with opposite signs. For example, a first amount of 1,000,000 and a maturity
                // amount of 1,000,500 give -500.0000 for the positive repo row and 500.0000 for
                // the reverse repo row.
                m_RepurchaseDataSource.Rows[0][1] = FirstDealAmount.ToString("f4");
                m_RepurchaseDataSource.Rows[1][1] = FirstDealAmount.ToString("f4");
                m_RepurchaseDataSource.Rows[0][2] = FirstBail.ToString("f4");
                m_RepurchaseDataSource.Rows[1][2] = FirstBail.ToString("f4");
                m_RepurchaseDataSource.Rows[0][3] = (FirstDealAmount - FirstBail).ToString("f4");
                m_RepurchaseDataSource.Rows[1][3] = (FirstBail - FirstDealAmount).ToString("f4");
                // Fees start at zero and stay there unless the tax option is ticked and a matching
                // fee row exists.
                m_RepurchaseDataSource.Rows[0][4] = "0.0000";
                m_RepurchaseDataSource.Rows[1][4] = "0.0000";
                string FundsDays = string.Empty;
                if (checkTaxSetting.Checked)
                {
                    // The fee table is chosen by the repo code's "type", which falls back to the
                    // Shanghai market when it cannot be converted, and its row is found by the
                    // code's days.
                    DataRow findRow = m_PledgedRepoCodeDataSource.Tables[0].Rows.Find(popupRepoCode.Tag.ToString());
                    if (findRow != null)
                    {
                        FundsDays = findRow["days"].ToString();
                        DataRow row2 = m_PledgedRepoCodeDataSource.Tables[0].Rows.Find(popupRepoCode.Tag.ToString());
                        TradeMarketType MarketType = TradeMarketType.ShangHaiMarket;
                        if (row2 != null)
                        {
                            //交易行情类型
                            MarketType = EnumHelper.Object2Enum<TradeMarketType>(row2["type"], TradeMarketType.ShangHaiMarket);

                            switch (MarketType)
                            {
                                case TradeMarketType.OverCounter://场外市场(柜台交易税)  
                                case TradeMarketType.BankMarket:
                                    {
                                        DataRow findTaxDataRow;
                                        if (MarketType == TradeMarketType.BankMarket)
                                        {
                                            findTaxDataRow = CacheTaxSettingSource.TradeVarietiesBankSource.Rows.Find(FundsDays);
                                        }
                                        else
                                        {
                                            findTaxDataRow = CacheTaxSettingSource.TradeVarietiesOTCSource.Rows.Find(FundsDays);
                                        }
                                        if (findTaxDataRow != null)
                                        {

                                            // Bank and OTC fee = rate × amount / 10000000 + fixed
                                            // part. With rate 5, amount 1,000,000 and a fixed part
                                            // of 2, this gives 0.5 + 2 = 2.5000; both parties are
                                            // charged the same fee.
                                            m_RepurchaseDataSource.Rows[0][4] = (double.Parse(findTaxDataRow[0].ToString()) * FirstDealAmount / 10000000 + double.Parse(findTaxDataRow[1].ToString())).ToString("f4");
                                            m_RepurchaseDataSource.Rows[1][4] = m_RepurchaseDataSource.Rows[0][4];
                                        }
                                    }
                                    break;
                                case TradeMarketType.ShangHaiMarket:
                                case TradeMarketType.ShenZhenMarket:

                                    {
                                        DataRow findTaxDataRow;
                                        if (MarketType == TradeMarketType.ShangHaiMarket)
                                        {
                                            findTaxDataRow = CacheTaxSettingSource.TradeVarietiesSHSource.Rows.Find(FundsDays);
                                        }
                                        else
                                        {
                                            findTaxDataRow = CacheTaxSettingSource.TradeVarietiesSZSource.Rows.Find(FundsDays);
                                        }
                                        if (findTaxDataRow != null)
                                        {
                                            double tax1 = 0, tax2 = 0;

                                            // The Shanghai and Shenzhen fee has two parts, each
                                            // the larger of rate% × amount and its minimum. With
                                            // rate 0.001, amount 1,000,000 and minimum 5, a part
                                            // is max(10, 5) = 10.
                                            tax1 = double.Parse(findTaxDataRow[0].ToString()) / 100 * FirstDealAmount > double.Parse(findTaxDataRow[1].ToString()) ? double.Parse(findTaxDataRow[0].ToString()) / 100 * FirstDealAmount : double.Parse(findTaxDataRow[1].ToString());
                                            tax2 = double.Parse(findTaxDataRow[2].ToString()) / 100 * FirstDealAmount > double.Parse(findTaxDataRow[3].ToString()) ? double.Parse(findTaxDataRow[2].ToString()) / 100 * FirstDealAmount : double.Parse(findTaxDataRow[3].ToString());
                                            
                                            m_RepurchaseDataSource.Rows[0][4] = (tax1 + tax2).ToString("f4");
                                            m_RepurchaseDataSource.Rows[1][4] = m_RepurchaseDataSource.Rows[0][4];
                                            
                                        }
                                        
                                    }
                                    break;
                            }
                        }
                    }
                }

                GetPeriodInterestIncome();
                // Period interest income goes to the positive repo row only; the reverse repo row
                // gets zero.
                m_RepurchaseDataSource.Rows[0][5] = GetPeriodInterestIncome().ToString("f4");

                m_RepurchaseDataSource.Rows[1][5] = "0.0000";
                m_RepurchaseDataSource.Rows[0][6] = "0.0000";
                // Bond interest tax applies only when the tax option is ticked and a rate row
                // exists for the bond's TaxBondType: tax = income × rate / 100, for example 500 ×
                // 20 / 100 = 100.
                if (m_CurrentBondInfo != null && checkTaxSetting.Checked)
                {
                    DataRow row3 = CacheTaxSettingSource.CompanyTaxesSource.Rows.Find(m_CurrentBondInfo.TaxBondType);
                    if (row3 != null && CommonHelper.JudgeStringValidity(m_RepurchaseDataSource.Rows[0][5]))
                    {
                        m_RepurchaseDataSource.Rows[0][6] = (
                            double.Parse(m_RepurchaseDataSource.Rows[0][5].ToString()) * double.Parse(row3[0].ToString()) / 100
                            ).ToString("f4");
                    }
                }
                m_RepurchaseDataSource.Rows[1][6] = "0.0000";
                // Total = interest - fee + income - tax, for example -500 - 2.5 + 500 - 100 =
                // -102.5000; any invalid part, such as "--", makes the total "--".
                if (CommonHelper.JudgeStringValidity(
                    m_RepurchaseDataSource.Rows[0][3],
                    m_RepurchaseDataSource.Rows[0][4],
                    m_RepurchaseDataSource.Rows[0][5],
                    m_RepurchaseDataSource.Rows[0][6]))
                {
                    m_RepurchaseDataSource.Rows[0][7] =
                    (CommonHelper.DoubleTryParser(m_RepurchaseDataSource.Rows[0][3], 0)
                    - CommonHelper.DoubleTryParser(m_RepurchaseDataSource.Rows[0][4], 0)
                    + CommonHelper.DoubleTryParser(m_RepurchaseDataSource.Rows[0][5], 0)
                    - CommonHelper.DoubleTryParser(m_RepurchaseDataSource.Rows[0][6], 0)
                    ).ToString("f4");
                }
                else
                {
                    m_RepurchaseDataSource.Rows[0][7] = "--";
                }

                // The reverse repo total uses the same formula; with income and tax fixed at zero,
                // it comes to interest minus fee.
                if (CommonHelper.JudgeStringValidity(
                    m_RepurchaseDataSource.Rows[1][3],
                    m_RepurchaseDataSource.Rows[1][4],
                    m_RepurchaseDataSource.Rows[1][5],
                    m_RepurchaseDataSource.Rows[1][6]))
                {
                    m_RepurchaseDataSource.Rows[1][7] =
                        (CommonHelper.DoubleTryParser(m_RepurchaseDataSource.Rows[1][3], 0)
                        - CommonHelper.DoubleTryParser(m_RepurchaseDataSource.Rows[1][4], 0)
                        + CommonHelper.DoubleTryParser(m_RepurchaseDataSource.Rows[1][5], 0)
                        - CommonHelper.DoubleTryParser(m_RepurchaseDataSource.Rows[1][6], 0)
                        ).ToString("f4");
                }
                else
                {
                    m_RepurchaseDataSource.Rows[1][7] = "--"; ;
                }
            }
        }

        /// <summary>
        /// 收益信息gridcontrol加载方法
        /// </summary>
        private void LoadRepurchaseGridControl(bool isUpdate)//isUpdate为false时为初始化，为true时为更新
        {
            // The row labels are not stored in the table; the grid received them in
            // GetDefaultDataAndCreateViews.
            IList<string> rowList = StringHelper.SplitString(
                "期间损益(元),首次成交金额,到期还款金额,回购利息,减:回购手续费,加:期间利息收入,减:债券利息税,总损益"
                , ',');
            // Seven value columns plus the name column; their keys skip col7, matching the keys
            // given to the grid in GetDefaultDataAndCreateViews.
            IList<string> columnList = StringHelper.SplitString("col1,col2,col3,col4,col5,col6,col8,col9", ',');
            IList<string> rowHeaderList = StringHelper.SplitString("正回购方,逆回购方", ',');
            // The table is discarded first, so each call starts from a fresh table with the party
            // names and "--" in every value cell.
            m_RepurchaseDataSource = null;
            if (m_RepurchaseDataSource == null)
            {
                m_RepurchaseDataSource = new DataTable();
                foreach (string item in columnList)
                {
                    m_RepurchaseDataSource.Columns.Add(item);
                }
                for (int i = 0; i < rowHeaderList.Count; i++)
                {
                    DataRow row = m_RepurchaseDataSource.NewRow();
                    for (int j = 0; j < m_RepurchaseDataSource.Columns.Count; j++)
                    {
                        if (j == 0)
                        {
                            row[0] = rowHeaderList[i];
                        }
                        else
                        {
                            row[j] = "--";
                        }
                    }
                    m_RepurchaseDataSource.Rows.Add(row);
                }
            }
            // Fills the fresh table from the trade grid; if the amounts there are invalid, the
            // cells stay "--" when the grid is redrawn.
            SetRepurchaseDataSource();
            ucGridRepurchase.GridRefreshDataSource(m_RepurchaseDataSource);
        }

        #region 质押券资料方法

        /// <summary>
        /// 质押券资料数据源加载
        /// </summary>
        private void GetBondInfoDataSource()
        {
            // Requests the bond profile report for the current bond; the reply comes back through
            // BindBondInfoForGrid and is handled on the UI thread through Invoke.
            if (m_CurrentBondInfo != null)
            {
                string strParam = "rpt name=BondInfoEx";
                string str2 = "emCode=" + m_CurrentBondInfo.BondCode;
                string commandText = string.Empty;
                if (!string.IsNullOrEmpty(str2))
                {
                    commandText = strParam + " " + str2;
                }
                else
                {
                    commandText = strParam;
                }
                Requestor.AsyncBindDataSource<DataTable>(commandText, BindBondInfoForGrid, "Bond", null, "--", "f4");
                LogWriter.Write("质押式回购", "获取债券基本信息数据源：" + commandText, LogScope.Debug);
            }
        }

        private void BindBondInfoForGrid(System.Data.DataTable dtSource)
        {
            UpdateDataSource update = new UpdateDataSource(Update);
            base.Invoke(update, new object[] { dtSource });
        }

        /// <summary>
        /// Formats the first row before display: numeric columns to four decimals, remaining years
        /// (Column7) clamped at zero, and remaining days (Column8) clamped at zero and rounded. An
        /// empty or null reply is still passed to the grid.
        /// </summary>
        private void Update(System.Data.DataTable dtSource)
        {
            if (dtSource != null && dtSource.Rows.Count > 0)
            {
                LogWriter.Write("质押式回购", "获取债券基本信息数据成功", LogScope.Debug);

                dtSource.Rows[0]["Column6"] = CommonHelper.DoubleTryParser(dtSource.Rows[0]["Column6"], "f4");
                if (CommonHelper.JudgeStringValidity(dtSource.Rows[0]["Column7"]))
                {
                    double d9 = double.Parse(dtSource.Rows[0]["Column7"].ToString());
                    // -0.3 becomes "0.0000", and 2.345678 becomes "2.3457".
                    if (d9 < 0.0)
                    {
                        dtSource.Rows[0]["Column7"] = "0.0000";
                    }
                    else
                    {
                        dtSource.Rows[0]["Column7"] = d9.ToString("f4");
                    }
                }
                if (CommonHelper.JudgeStringValidity(dtSource.Rows[0]["Column8"]))
                {
                    double d10 = double.Parse(dtSource.Rows[0]["Column8"].ToString());
                    if (d10 < 0.0)
                    {
                        // Negative days become 0, and 45.6 becomes "46".
                        dtSource.Rows[0]["Column8"] = 0;
                    }
                    else
                    {
                        dtSource.Rows[0]["Column8"] = d10.ToString("f0");
                    }
                }
                dtSource.Rows[0]["Column18"] = CommonHelper.DoubleTryParser(dtSource.Rows[0]["Column18"], "f4");
                dtSource.Rows[0]["Column19"] = CommonHelper.DoubleTryParser(dtSource.Rows[0]["Column19"], "f4");
                dtSource.Rows[0]["Column20"] = CommonHelper.DoubleTryParser(dtSource.Rows[0]["Column20"], "f4");
            }
            else
            {
                LogWriter.Write("质押式回购", "获取债券基本信息数据为空", LogScope.Debug);
            }
            IList<string> rowHeaderList = StringHelper.SplitString(
                "债券简称,债券类型,当期票面利率(%),最新债券评级,最新主体评级,上市地点,发行期限,剩余年限,剩余天数,发行日期,上市日期,起息日期,到期日期,最新份额(亿元),下一付息日,距付息日天数,付息频率,内含特殊条款,前收盘全价,最新全价,最新到期收益率"
                , ',');
            IList<string> columnList = StringHelper.SplitString(
                "Column0,Column1,Column2,Column3,Column4,Column5,Column6,Column7,Column8,Column9,Column10,Column11,Column12,Column13,Column14,Column15,Column16,Column17,Column18,Column19,Column20"
                , ',');
            // Grid rows follow the 21 labels above, each one reading the matching ColumnN of the
            // reply.
            ucGridBondInfo.RefreshDataSource(rowHeaderList, dtSource, 2, columnList);
        }

        /// <summary>
        /// 质押券资料gridcontrol加载
        /// </summary>
        private void LoadBondInfoGridControl(bool isUpdate)
        {
            // Only starts the asynchronous query; the grid updates when the reply arrives.
            GetBondInfoDataSource();
        }

        #endregion

        #region 保存计算结果并填入表格方法

        /// <summary>
        /// Collects one trial result from the trade and repurchase grids into a new row of
        /// m_CalculateResultDataSource, whose columns are created in buttonSave_Click. The row uses
        /// indices 0 to 25, so the table needs at least 26 columns; nothing happens until that
        /// table exists.
        /// </summary>
        private void SaveCalculateResult()
        {
            if (m_CalculateResultDataSource != null)
            {
                DataRow CalculateResultRow = m_CalculateResultDataSource.NewRow();
                // Index map: 1 term days, 2 face amount, 3 funding days, 4 latest rate, 5 repo
                // rate, 6 settlement speed, 7 bond code, 8 conversion ratio, then trade date,
                // first settlement date, accrued interest, amount and method, then the same four
                // maturity fields; 18 to 25 hold the first amount, repayment, interest and total
                // for each party.
                CalculateResultRow[0] = popupRepoCode.Text;
                CalculateResultRow[1] = ucGridTradeInfo.GridGetRowCellValue(1, 3);
                CalculateResultRow[2] = ucGridTradeInfo.GridGetRowCellValue(0, 1);
                CalculateResultRow[3] = ucGridTradeInfo.GridGetRowCellValue(5, 1);
                CalculateResultRow[4] = ucGridTradeInfo.GridGetRowCellValue(2, 3);
                CalculateResultRow[5] = ucGridTradeInfo.GridGetRowCellValue(5, 3);
                CalculateResultRow[6] = ucGridTradeInfo.GridGetRowCellValue(2, 1);
                CalculateResultRow[7] = buttonBondCode.Text;
                CalculateResultRow[8] = ucGridTradeInfo.GridGetRowCellValue(0, 3);
                CalculateResultRow[9] = ucGridTradeInfo.GridGetRowCellValue(1, 1);
                CalculateResultRow[10] = ucGridTradeInfo.GridGetRowCellValue(3, 1);
                CalculateResultRow[11] = ucGridTradeInfo.GridGetRowCellValue(4, 1);
                CalculateResultRow[12] = ucGridTradeInfo.GridGetRowCellValue(6, 1);
                CalculateResultRow[13] = ucGridTradeInfo.GridGetRowCellValue(7, 1);
                CalculateResultRow[14] = ucGridTradeInfo.GridGetRowCellValue(3, 3);
                CalculateResultRow[15] = ucGridTradeInfo.GridGetRowCellValue(4, 3);
                CalculateResultRow[16] = ucGridTradeInfo.GridGetRowCellValue(6, 3);
                CalculateResultRow[17] = ucGridTradeInfo.GridGetRowCellValue(7, 3);
                CalculateResultRow[18] = ucGridRepurchase.GridGetRowCell(1, 0);
                CalculateResultRow[19] = ucGridRepurchase.GridGetRowCell(2, 0);
                CalculateResultRow[20] = ucGridRepurchase.GridGetRowCell(3, 0);
                CalculateResultRow[21] = ucGridRepurchase.GridGetRowCell(7, 0);
                CalculateResultRow[22] = ucGridRepurchase.GridGetRowCell(1, 1);
                CalculateResultRow[23] = ucGridRepurchase.GridGetRowCell(2, 1);
                CalculateResultRow[24] = ucGridRepurchase.GridGetRowCell(3, 1);
                CalculateResultRow[25] = ucGridRepurchase.GridGetRowCell(7, 1);
                // The duplicate check compares all 26 values as text; an identical result makes
                // the method return before the detail control is refreshed.
                for (int i = 0; i < m_CalculateResultDataSource.Rows.Count; i++)
                {
                    if (m_CalculateResultDataSource.Rows[i][0].ToString() == CalculateResultRow[0].ToString()
                        && m_CalculateResultDataSource.Rows[i][1].ToString() == CalculateResultRow[1].ToString()
                        && m_CalculateResultDataSource.Rows[i][2].ToString() == CalculateResultRow[2].ToString()
                        && m_CalculateResultDataSource.Rows[i][3].ToString() == CalculateResultRow[3].ToString()
                        && m_CalculateResultDataSource.Rows[i][4].ToString() == CalculateResultRow[4].ToString()
                        && m_CalculateResultDataSource.Rows[i][5].ToString() == CalculateResultRow[5].ToString()
                        && m_CalculateResultDataSource.Rows[i][6].ToString() == CalculateResultRow[6].ToString()
                        && m_CalculateResultDataSource.Rows[i][7].ToString() == CalculateResultRow[7].ToString()
                        && m_CalculateResultDataSource.Rows[i][8].ToString() == CalculateResultRow[8].ToString()
                        && m_CalculateResultDataSource.Rows[i][9].ToString() == CalculateResultRow[9].ToString()
                        && m_CalculateResultDataSource.Rows[i][10].ToString() == CalculateResultRow[10].ToString()
                        && m_CalculateResultDataSource.Rows[i][11].ToString() == CalculateResultRow[11].ToString()
                        && m_CalculateResultDataSource.Rows[i][12].ToString() == CalculateResultRow[12].ToString()
                        && m_CalculateResultDataSource.Rows[i][13].ToString() == CalculateResultRow[13].ToString()
                        && m_CalculateResultDataSource.Rows[i][14].ToString() == CalculateResultRow[14].ToString()
                        && m_CalculateResultDataSource.Rows[i][15].ToString() == CalculateResultRow[15].ToString()
                        && m_CalculateResultDataSource.Rows[i][16].ToString() == CalculateResultRow[16].ToString()
                        && m_CalculateResultDataSource.Rows[i][17].ToString() == CalculateResultRow[17].ToString()
                        && m_CalculateResultDataSource.Rows[i][18].ToString() == CalculateResultRow[18].ToString()
                        && m_CalculateResultDataSource.Rows[i][19].ToString() == CalculateResultRow[19].ToString()
                        && m_CalculateResultDataSource.Rows[i][20].ToString() == CalculateResultRow[20].ToString()
                        && m_CalculateResultDataSource.Rows[i][21].ToString() == CalculateResultRow[21].ToString()
                        && m_CalculateResultDataSource.Rows[i][22].ToString() == CalculateResultRow[22].ToString()
                        && m_CalculateResultDataSource.Rows[i][23].ToString() == CalculateResultRow[23].ToString()
                        && m_CalculateResultDataSource.Rows[i][24].ToString() == CalculateResultRow[24].ToString()
                        && m_CalculateResultDataSource.Rows[i][25].ToString() == CalculateResultRow[25].ToString())
                    {
                        return;
                    }
                }
                // Rows are added only while the count is at most 2000; beyond that the result is
                // not stored, though the detail control is still refreshed.
                if (m_CalculateResultDataSource.Rows.Count <= 2000)
                {
                    m_CalculateResultDataSource.Rows.Add(CalculateResultRow);
                }
                // Relies on _comprenhensDetail, which is created in PledgedRepoAnalysisMain_Load.
                _comprenhensDetail.CalculateResult(m_CalculateResultDataSource);
            }
        }
        #endregion

        private void DataBindGridBondView()
        {
        }

        /// <summary>
        /// 更新Repository中指定单元格的checkbox
        /// </summary>
        /// <param name="columnIndex"></param>
        /// <param name="rowIndex"></param>
        private void RefreshRepositoryCheck(int columnIndex, int rowIndex)
        {
            // Rebuilds both checkbox editors after a change. Editing the rate cell (row 5, column
            // 3) checks the rate box with the new value and clears the amount box; editing the
            // amount cell (row 6) does the reverse; any other cell keeps the current mode and only
            // refreshes both captions from the grid.
            object currentValue = ucGridTradeInfo.GridGetRowCellValue(rowIndex, columnIndex);
            if (columnIndex == 3 && rowIndex == 5)
            {
                m_RepositoryCheck35 = GetRepositoryItemCheck(currentValue, currentValue.ToString(), null);
                m_RepositoryCheck36 = GetRepositoryItemCheck(null, ucGridTradeInfo.GridGetRowCellValue(6, 3).ToString(), null);
            }
            else if (columnIndex == 3 && rowIndex == 6)
            {
                m_RepositoryCheck35 = GetRepositoryItemCheck(null, ucGridTradeInfo.GridGetRowCellValue(5, 3).ToString(), null);
                m_RepositoryCheck36 = GetRepositoryItemCheck(currentValue, currentValue.ToString(), null);
            }
            else
            {
                // The null test on ValueChecked carries the mode over: a box that had a value is
                // rebuilt and checked against the current cell value.
                m_RepositoryCheck35 = GetRepositoryItemCheck(m_RepositoryCheck35.ValueChecked == null ? null : ucGridTradeInfo.GridGetRowCellValue(5, 3), ucGridTradeInfo.GridGetRowCellValue(5, 3).ToString(), null);
                m_RepositoryCheck36 = GetRepositoryItemCheck(m_RepositoryCheck36.ValueChecked == null ? null : ucGridTradeInfo.GridGetRowCellValue(6, 3), ucGridTradeInfo.GridGetRowCellValue(6, 3).ToString(), null);
            }
        }

        /// <summary>
        /// The order matters: the grids are created, the detail control and cell editors are built,
        /// and the bond cache is read, all before Loader queries any data.
        /// </summary>
        private void PledgedRepoAnalysisMain_Load(object sender, EventArgs e)
        {
            AddHelpFileLink();
            GetDefaultDataAndCreateViews();
            //添加计算明细控件
            _comprenhensDetail = new ComprenhensDetail(CashBondType.Zhiyashihuigou);
            _comprenhensDetail.AddEvent += new ComprenhensDetail.AddEventdelegate(AddEvent);
            this.splitContainerControl3.Panel2.Controls.Add(_comprenhensDetail);
            //初始化Grid单元格的编辑方式
            InitializeRepositoryControls();

            // The bond cache is read on a worker thread, and Loader waits for it to finish before
            // running on the UI thread. If m_CurrentBondInfo is still null, the trade-info
            // and bond-info queries are skipped.
            System.Threading.Thread loaderThread = new System.Threading.Thread(SourceLoader);
            // Join blocks the UI thread until SourceLoader finishes, so m_CurrentBondInfo is
            // settled before Loader runs.
            loaderThread.Start();
            loaderThread.Join();
            // Tag holds the code used by lookups and queries, and EditValue holds the text shown.
            // Both are set before Loader attaches the change handlers, so these assignments
            // trigger no reload.
            popupRepoCode.Tag = "R007.IB"; popupRepoCode.EditValue = "7日回购";
            this.buttonBondCode.Text = "080225.IB"; 
            // Invoke called from the owning thread runs Loader directly, before Load returns.
            this.Invoke(new LayoutProcess(Loader));
        }

        private void AddHelpFileLink()
        {
            // Load calls this once; every further call would add another click handler.
            linkLabel.Click += new EventHandler(linkLabel_Click);
        }

        void linkLabel_Click(object sender, EventArgs e)
        {
            string filePath = @"http://help.example/Help/质押式回购分析使用帮助.pdf";
            // Opens the help document through CommonHelper.ShowHelpFile.
            CommonHelper.ShowHelpFile(filePath);
        }

        private void SourceLoader()
        {
            // The cache reference may be null; then neither field is set.
            m_BondPrimaryInfoSource = CacheBondInfo.CacheBondPrimaryList;
            if (m_BondPrimaryInfoSource != null && m_BondPrimaryInfoSource.ContainsKey("080225.IB"))
            {
                m_CurrentBondInfo = m_BondPrimaryInfoSource["080225.IB"];
            }
        }

        private void Loader()
        {
            // The repo-code tree is loaded first because the trade defaults look up the code's
            // days in it.
            LoadPledgedRepoCode();
            //初始化交易信息
            LoadTradeInfoGridControl(false);
            //初始化质押券资料
            LoadBondInfoGridControl(false);
            DataBindGridBondView();
            // Handlers are attached only after the defaults are in place, so they react only to
            // later changes.
            this.popupRepoCode.EditValueChanged += new EventHandler(popupRepoCode_EditValueChanged);
            this.buttonBondCode.EditValueChanged += new EventHandler(buttonBondCode_EditValueChanged);
            this.buttonBondCode.KeyDown += new KeyEventHandler(buttonBondCode_KeyDown);
            // The detail control receives the repo code without ".IB", for example "R007".
            _comprenhensDetail.CurrentEmCode = popupRepoCode.Tag.ToString().Replace(".IB", string.Empty);
            _comprenhensDetail.RefreshData();
        }

        /// <summary>
        /// 创建各个特部分视图
        /// </summary>
        private void GetDefaultDataAndCreateViews()
        {
            try
            {
                // The saved layout supplies tables 0, 1 and 3 as initial grid data. A missing or
                // unreadable file is silently ignored, and the grids are created with whatever the
                // fields hold, which on first load is null.
                string fileName = app.ConfigDir + @"\CashBond\DispalyMainControl\PledgedRepoAnalysisMain.xml";
                if (System.IO.File.Exists(fileName))
                {
                    DataSet dataSource = new DataSet();
                    dataSource.ReadXml(fileName);
                    m_TradeInfoDataSource = dataSource.Tables[0];
                    m_RepurchaseDataSource = dataSource.Tables[1];
                    m_BondInfoDataSource = dataSource.Tables[3];
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                //交易信息的gridcontrol设置
                IList<string> columnList = StringHelper.SplitString("回购券面额(万元),折算比例,交易日期,回购期限(天),清算速度," +
                   "最新回购利率(%),首次结算日期,到期结算日期,首次结算应计利息,到期结算应计利息,资金占用天数,回购利率(%),首次结算金额(元)," +
                    "到期结算金额(元),首次结算方式,到期结算方式", ',');
                // Key-value layout with four grid columns (label, value, label, value), so the 16
                // fields fill 8 rows.
                ucGridTradeInfo.CreateGridControl(columnList, m_TradeInfoDataSource, 4);

                //收益信息gridcontrol设置
                columnList = StringHelper.SplitString(
                    "期间损益(元),首次成交金额,到期还款金额,回购利息,减:回购手续费,加:期间利息收入,减:债券利息税,总损益"
                    , ',');

                IList<string> columnKeyList = StringHelper.SplitString("col1,col2,col3,col4,col5,col6,col8,col9", ',');

                IList<string> rowHeaderList = StringHelper.SplitString(
                    "正回购方,逆回购方"
                    , ',');

                // The repurchase grid is read-only; its rows are the eight labels and its records
                // are the two parties.
                ucGridRepurchase.GridEditable = false;
                ucGridRepurchase.GridRowHeaderWidth = 150;
                ucGridRepurchase.GridRowColumnWidth = 150;
                ucGridRepurchase.CreateGridControl(columnList, columnKeyList, m_RepurchaseDataSource);



                //质押券资料gridcontrol设置
                IList<string> rowKeyList = StringHelper.SplitString(
                    "债券简称,债券类型,当期票面利率(%),最新债券评级,最新主体评级,上市地点,发行期限,剩余年限,剩余天数,发行日期,上市日期,起息日期,到期日期,最新份额(亿元),下一付息日,距付息日天数,付息频率,内含特殊条款,前收盘全价,最新全价,最新到期收益率", ',');
                IList<string> rowControlList = StringHelper.SplitString(
                    "Column0,Column1,Column2,Column3,Column4,Column5,Column6,Column7,Column8,Column9,Column10,Column11,Column12,Column13,Column14,Column15,Column16,Column17,Column18,Column19,Column20", ',');
                ucGridBondInfo.CreateGridControl(rowKeyList, m_BondInfoDataSource, 2, rowControlList);

                // Sets up the checkbox editors from the grid's rate and amount cells in rate mode;
                // InitializeRepositoryControls replaces them later during Load.
                ucGridTradeInfo_GridViewHiddenEditor(null, null);
            }

        }

        #region 查询债券代码控件
        /// <summary>
        /// 回购代码查询界面展示
        /// </summary>
        private void treeListRepoCode_DoubleClick(object sender, System.EventArgs e)
        {
            // Only leaf nodes are codes; double-clicking a group node does nothing. Tag is set
            // before Text so that handlers reacting to the text change already see the new code.
            if (!treeListRepoCode.FocusedNode.HasChildren)
            {
                PopupContainerEdit refedit = popupContainerControl1.OwnerEdit;
                refedit.Tag = treeListRepoCode.FocusedNode.GetValue("code");
                refedit.Text = treeListRepoCode.FocusedNode.GetValue("name").ToString();
                refedit.ClosePopup();
            }
        }
        #endregion

        #region 交易信息方法

        /// <summary>
        /// 交易信息gridcontrol单元格需要自动赋值时触发方法
        /// </summary>
        private void ucGridTradeInfo_GridViewCustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            // Label columns 0 and 2 get the header colour; the value cells that
            // ucGridTradeInfo_GridViewShowingEditor lets open get the editable colours.
            int rowHandle = e.RowHandle;
            switch (e.Column.ColumnHandle)
            {
                case 0:
                case 2:
                    e.Appearance.BackColor = GridColor.GridHeaderBackColor; //设置行头背景颜色
                    break;
                case 1:
                    if (rowHandle == 0 || rowHandle == 1 || rowHandle == 2 || rowHandle == 7)
                    {
                        e.Appearance.BackColor = GridColor.GridCellEditableBackColor;
                        e.Appearance.ForeColor = GridColor.GridCellEditableForeColor;
                    }
                    break;
                case 3:
                    if (rowHandle == 3 || rowHandle == 5 || rowHandle == 6 || rowHandle == 7)
                    {
                        e.Appearance.BackColor = GridColor.GridCellEditableBackColor;
                        e.Appearance.ForeColor = GridColor.GridCellEditableForeColor;
                    }
                    break;
            }
            // Funding days (row 5, column 1) and repo term (row 1, column 3) are shown without
            // decimals, so "7.0000" displays as "7".
            if ((e.Column.ColumnHandle == 1 && e.RowHandle == 5) || (e.Column.ColumnHandle == 3 && e.RowHandle == 1))
            {
                float xValue = 0.0f;
                if (float.TryParse(e.CellValue.ToString(), out xValue))
                {
                    e.DisplayText = xValue.ToString("F0");
                }
            }
        }

        /// <summary>
        /// 收益信息gridcontrol单元格需要自动赋值时触发方法
        /// </summary>
        private void ucGridRepurchase_GridCustomDrawRowValueCell(object sender, DevExpress.XtraVerticalGrid.Events.CustomDrawRowValueCellEventArgs e)
        {
            // Row 0 is the party-name row and gets the header colour; the value rows for both
            // parties get the editable foreground colour.
            if (e.Row.Index == 0)
            {
                e.Appearance.BackColor = GridColor.GridHeaderBackColor;
            }
            else if (e.RecordIndex == 0 || e.RecordIndex == 1)
            {
                e.Appearance.ForeColor = GridColor.GridCellEditableForeColor;
            }
        }

        /// <summary>
        /// 交易信息gridcontrol单元格内容发生变化触发方法
        /// </summary>
        private void ucGridTradeInfo_GridViewCellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            try
            {
                // Without a bond, nothing is recomputed and the edit stays only in the grid.
                if (m_CurrentBondInfo == null)
                {
                    return;
                }
                // Kept for RefreshData, which finishes this edit when the server reply arrives.
                this.e = e;
                // Changing the face amount, trade date or settlement speed needs fresh server
                // values, so the handler sends a query and returns; the rest of the work happens
                // in RefreshData.
                if (e.Column.ColumnHandle == 1
                    && (e.RowHandle == 0 || e.RowHandle == 1 || e.RowHandle == 2)
                    && m_CurrentBondInfo != null)
                {

                    string strParam = "rpt name=ZysAnalysis";
                    // tradeManner is 1 for T+1 and 0 otherwise; the face amount is sent as entered
                    // in the grid.
                    string str2 = "code=" + popupRepoCode.Tag.ToString().Replace(".IB", string.Empty)
                        + " emCode=" + m_CurrentBondInfo.BondCode
                        + " tradeManner=" + (ucGridTradeInfo.GridGetRowCellValue(2, 1).ToString() == "T+1" ? "1" : "0")
                        + " date=" + DateTime.Parse(ucGridTradeInfo.GridGetRowCellValue(1, 1).ToString()).ToString("yyyyMMdd")
                    +" volume=" + ucGridTradeInfo.GridGetRowCellValue(0, 1).ToString();
                    string commandText = string.Empty;
                    if (!string.IsNullOrEmpty(str2))
                    {
                        commandText = strParam + " " + str2;
                    }
                    else
                    {
                        commandText = strParam;
                    }
                    Requestor.AsyncBindDataSource<DataTable>(commandText, BindataForGrid, "Bond", null, "--", "f4");
                    LogWriter.Write("质押式回购", "债券交易信息修改后进行查询：" + commandText, LogScope.Debug);
                    return;
                }
                else if (e.Column.ColumnHandle == 1
                    && e.RowHandle == 7)
                {
                    // The first settlement method (row 7, column 1) is field 14.
                    m_TradeInfoDataSource.Rows[0][14] = e.Value;
                }

                // The face amount and funding days are read before this edit is applied; a
                // maturity-date edit replaces tempCount below.
                string repoValue = m_TradeInfoDataSource.Rows[0][0].ToString();
                string tempCount = m_TradeInfoDataSource.Rows[0][10].ToString();

                if (e.Column.ColumnHandle == 3)
                {
                    switch (e.RowHandle)
                    {
                        case 3://到期结算日期
                            {

                                // A new maturity date fetches the accrued interest at that date
                                // synchronously, then recomputes funding days as maturity date
                                // minus first settlement date; a first settlement date of "--"
                                // gives "--".
                                string str1 = "fun name=Calc.AccruedInterest emCode=" + m_CurrentBondInfo.BondCode + " balanceDate=" + DateTime.Parse(e.Value.ToString()).ToString("yyyyMMdd");
                                double tResult = Requestor.GetObject<double>(str1, "Bond");
                                m_TradeInfoDataSource.Rows[0][9] = CommonHelper.DoubleTryParser(tResult, "f4");

                                if (CommonHelper.JudgeStringValidity(ucGridTradeInfo.GridGetRowCellValue(3, 1)))
                                {
                                    // The OADate difference is in days and is rounded, so dates
                                    // seven days apart give "7".
                                    tempCount = (DateTime.Parse(e.Value.ToString()).ToOADate() -
                                        DateTime.Parse(ucGridTradeInfo.GridGetRowCellValue(3, 1).ToString()).ToOADate()).ToString("f0");
                                }
                                else
                                {
                                    tempCount = "--";
                                }
                                m_TradeInfoDataSource.Rows[0][10] = tempCount;
                                m_TradeInfoDataSource.Rows[0][7] = e.Value;
                            }
                            break;
                        case 5://回购利率
                            {
                                m_TradeInfoDataSource.Rows[0][11] = e.Value;
                            }
                            break;
                        case 6://到期结算金额
                            {
                                m_TradeInfoDataSource.Rows[0][13] = e.Value;
                            }
                            break;
                        case 7://到期结算方式
                            {
                                m_TradeInfoDataSource.Rows[0][15] = e.Value;
                            }
                            break;
                        default:
                            break;
                    }
                }

                // Rate mode: maturity amount = face × 10000 × (1 + rate / 100 × days / 365). A
                // face of 1000, rate 2.5 and 7 days give 10,000,000 × 1.000479452 = 10004794.5205.
                if (m_RepositoryCheck35.ValueChecked != null)
                {
                    if (CommonHelper.JudgeStringValidity(tempCount, repoValue, ucGridTradeInfo.GridGetRowCellValue(5, 3).ToString()))
                    {
                        m_TradeInfoDataSource.Rows[0][13] = (
                        double.Parse(repoValue) * 10000 *
                        (1 + double.Parse(ucGridTradeInfo.GridGetRowCellValue(5, 3).ToString()) / 100 * double.Parse(tempCount) / 365)).ToString("f4");
                    }
                    else
                    {
                        m_TradeInfoDataSource.Rows[0][13] = "--";
                    }
                }
                else
                {
                    // Amount mode: rate = (amount / face / 10000 - 1) × 365 / days × 100, so
                    // 10004794.5205 with a face of 1000 over 7 days gives 2.5000. Zero days or a
                    // zero face gives 0 instead of dividing by zero.
                    if (CommonHelper.JudgeStringValidity(ucGridTradeInfo.GridGetRowCellValue(6, 3).ToString(),
                         repoValue,
                         tempCount))
                    {

                        if (double.Parse(tempCount) == 0 || double.Parse(repoValue) == 0)
                        {
                            m_TradeInfoDataSource.Rows[0][11] = 0;
                        }
                        else
                        {
                            m_TradeInfoDataSource.Rows[0][11] =
                                ((double.Parse(ucGridTradeInfo.GridGetRowCellValue(6, 3).ToString()) / double.Parse(repoValue) / 10000 - 1) * 365 / double.Parse(tempCount) * 100).ToString("f4");
                        }
                    }
                    else
                    {
                        m_TradeInfoDataSource.Rows[0][11] = "--";
                    }
                }

                // The edited value itself is written last, reformatted to four decimals, so the
                // recomputation above does not overwrite it.
                if (e.Column.ColumnHandle == 1 && e.RowHandle == 0)
                {
                    m_TradeInfoDataSource.Rows[0][0] = CommonHelper.DoubleTryParser(e.Value, "f4");
                }
                else if (e.Column.ColumnHandle == 3 && e.RowHandle == 5)
                {
                    m_TradeInfoDataSource.Rows[0][11] = CommonHelper.DoubleTryParser(e.Value, "f4");
                }
                else if (e.Column.ColumnHandle == 3 && e.RowHandle == 6)
                {
                    m_TradeInfoDataSource.Rows[0][13] = CommonHelper.DoubleTryParser(e.Value, "f4");
                }

                IList<string> rowHeaderList = StringHelper.SplitString(
                    "回购券面额(万元),折算比例,交易日期,回购期限(天),清算速度,最新回购利率(%),首次结算日期,到期结算日期,首次结算应计利息,到期结算应计利息,资金占用天数,回购利率(%),首次结算金额(元),到期结算金额(元),首次结算方式,到期结算方式"
                    , ',');

                // Pushes the recomputed row back to the grid, then rebuilds the checkbox editors
                // for the new mode and captions.
                ucGridTradeInfo.RefreshDataSource(rowHeaderList, m_TradeInfoDataSource, 4);
                RefreshRepositoryCheck(e.Column.ColumnHandle, e.RowHandle);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Reply handler for the edit query; like the other callbacks, it runs the update on the
        /// control's thread.
        /// </summary>
        private void BindataForGrid(System.Data.DataTable dtSource)
        {
            UpdateDataSource update = new UpdateDataSource(RefreshData);
            base.Invoke(update, new object[] { dtSource });
        }

        private void RefreshData(System.Data.DataTable dtSource)
        {
            if (dtSource == null)
            {
                LogWriter.Write("质押式回购", "债券交易信息修改后进行查询,数据为空", LogScope.Debug);
            }
            else
            {
                LogWriter.Write("质押式回购", "债券交易信息修改后进行查询，获取到数据", LogScope.Debug);
            }
            // This is not a default load, so fields 11 and 13 keep the user's rate and amount; a
            // null or empty reply resets the row to defaults instead.
            SetTradeInfoDataSource(false, dtSource);
            // Writes the edited value back into its field. The query path is reached only from
            // column 1, where field = 2 × row, so rows 0, 1 and 2 map to fields 0, 2 and 4: face
            // amount, trade date and settlement speed.
            m_TradeInfoDataSource.Rows[0][2 * e.RowHandle] = e.Value.ToString();

            string repoValue = m_TradeInfoDataSource.Rows[0][0].ToString();
            string tempCount = m_TradeInfoDataSource.Rows[0][10].ToString();

            if (e.Column.ColumnHandle == 3)
            {
                switch (e.RowHandle)
                {
                    case 3://到期结算日期
                        {

                            string str1 = "fun name=Calc.AccruedInterest emCode=" + m_CurrentBondInfo.BondCode + " balanceDate=" + DateTime.Parse(e.Value.ToString()).ToString("yyyyMMdd");
                            double tResult = Requestor.GetObject<double>(str1, "Bond");

                            m_TradeInfoDataSource.Rows[0][9] = CommonHelper.DoubleTryParser(tResult, "f4");


                            if (CommonHelper.JudgeStringValidity(ucGridTradeInfo.GridGetRowCellValue(3, 1)))
                            {
                                tempCount = (DateTime.Parse(e.Value.ToString()).ToOADate() -
                                    DateTime.Parse(ucGridTradeInfo.GridGetRowCellValue(3, 1).ToString()).ToOADate()).ToString("f0");
                            }
                            else
                            {
                                tempCount = "--";
                            }
                            m_TradeInfoDataSource.Rows[0][10] = tempCount;
                            m_TradeInfoDataSource.Rows[0][7] = e.Value;
                        }
                        break;
                    case 5://回购利率
                        {
                            m_TradeInfoDataSource.Rows[0][11] = e.Value;
                        }
                        break;
                    case 6://到期结算金额
                        {
                            m_TradeInfoDataSource.Rows[0][13] = e.Value;
                        }
                        break;
                    default:
                        break;
                }
            }
            // Same rate-or-amount recomputation as in ucGridTradeInfo_GridViewCellValueChanged,
            // now using the values the server returned.
            if (m_RepositoryCheck35.ValueChecked != null)
            {
                if (CommonHelper.JudgeStringValidity(tempCount, repoValue, ucGridTradeInfo.GridGetRowCellValue(5, 3).ToString()))
                {
                    m_TradeInfoDataSource.Rows[0][13] = (
                    double.Parse(repoValue) * 10000 *
                    (1 + double.Parse(ucGridTradeInfo.GridGetRowCellValue(5, 3).ToString()) / 100 * double.Parse(tempCount) / 365)).ToString("f4");
                }
                else
                {
                    m_TradeInfoDataSource.Rows[0][13] = "--";
                }
            }
            else
            {
                if (CommonHelper.JudgeStringValidity(ucGridTradeInfo.GridGetRowCellValue(6, 3).ToString(),
                     repoValue,
                     tempCount))
                {
                    if (double.Parse(tempCount) == 0 || double.Parse(repoValue) == 0)
                    {
                        m_TradeInfoDataSource.Rows[0][11] = 0;
                    }
                    else
                    {
                        m_TradeInfoDataSource.Rows[0][11] =
                            ((double.Parse(ucGridTradeInfo.GridGetRowCellValue(6, 3).ToString()) / double.Parse(repoValue) / 10000 - 1) * 365 / double.Parse(tempCount) * 100).ToString("f4");
                    }
                }
                else
                {
                    m_TradeInfoDataSource.Rows[0][11] = "--";
                }
            }

            if (e.Column.ColumnHandle == 1 && e.RowHandle == 0)
            {
                m_TradeInfoDataSource.Rows[0][0] = CommonHelper.DoubleTryParser(e.Value, "f4");
            }
            else if (e.Column.ColumnHandle == 3 && e.RowHandle == 5)
            {
                m_TradeInfoDataSource.Rows[0][11] = CommonHelper.DoubleTryParser(e.Value, "f4");
            }
            else if (e.Column.ColumnHandle == 3 && e.RowHandle == 6)
            {
                m_TradeInfoDataSource.Rows[0][13] = CommonHelper.DoubleTryParser(e.Value, "f4");
            }

            IList<string> rowHeaderList = StringHelper.SplitString(
                "回购券面额(万元),折算比例,交易日期,回购期限(天),清算速度,最新回购利率(%),首次结算日期,到期结算日期,首次结算应计利息,到期结算应计利息,资金占用天数,回购利率(%),首次结算金额(元),到期结算金额(元),首次结算方式,到期结算方式"
                , ',');

            // Redraws the grid and rebuilds the checkboxes for the stored edit, just as the local
            // edit path does.
            ucGridTradeInfo.RefreshDataSource(rowHeaderList, m_TradeInfoDataSource, 4);
            RefreshRepositoryCheck(e.Column.ColumnHandle, e.RowHandle);
        }

        /// <summary>
        /// 交易信息gridcontrol单元格编辑前的初始化
        /// </summary>
        private void ucGridTradeInfo_GridViewCustomRowCellEdit(object sender, CustomRowCellEditEventArgs e)
        {
            // Chooses the display editor per cell: date editors for the trade date (row 1, column
            // 1) and maturity date (row 3, column 3), combo boxes for settlement speed and
            // methods, and checkboxes for the rate and amount cells.
            int rowHandle = ucGridTradeInfo.GridFocusedRowIndex;
            int columnHandle = ucGridTradeInfo.GridFocusedColumnIndex;
            string cellValue = e.CellValue.ToString();
            if (e.Column.ColumnHandle == 1)
            {
                switch (e.RowHandle)
                {
                    case 1:
                        e.RepositoryItem = m_RepositoryDate;
                        break;
                    case 2:
                        e.RepositoryItem = m_RepositoryComboBoxT;
                        break;
                    case 7:
                        e.RepositoryItem = m_RepositoryComboBoxWay;
                        break;
                }
            }
            if (e.Column.ColumnHandle == 3)
            {
                switch (e.RowHandle)
                {
                    case 3:
                        e.RepositoryItem = m_RepositoryDate;
                        break;
                    case 5:
                        {
                            // The existing editor is reused with its mode kept and its caption
                            // refreshed from the cell value.
                            m_RepositoryCheck35 = GetRepositoryItemCheck(m_RepositoryCheck35.ValueChecked, cellValue, m_RepositoryCheck35);
                            e.RepositoryItem = m_RepositoryCheck35;
                        }
                        break;
                    case 6:
                        {
                            m_RepositoryCheck36 = GetRepositoryItemCheck(m_RepositoryCheck36.ValueChecked, cellValue, m_RepositoryCheck36);
                            e.RepositoryItem = m_RepositoryCheck36;
                        }
                        break;
                    case 7:
                        e.RepositoryItem = m_RepositoryComboBoxWay;
                        break;
                }
            }

            // Separately, when the focused cell is the rate or amount cell, the mode switches to
            // that cell: its box is checked against its own caption and the other box is cleared.
            if (columnHandle == 3)
            {
                switch (rowHandle)
                {
                    case 5://回购利率
                        {
                            m_RepositoryCheck35.ValueChecked = m_RepositoryCheck35.Caption;
                            m_RepositoryCheck36.ValueChecked = null;
                        }
                        break;
                    case 6://到期结算金额
                        {
                            m_RepositoryCheck35.ValueChecked = null;
                            m_RepositoryCheck36.ValueChecked = m_RepositoryCheck36.Caption;
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// 交易信息gridcontrol单元格编辑前配置属性
        /// </summary>
        private void ucGridTradeInfo_GridViewCustomRowCellEditForEditing(object sender, CustomRowCellEditEventArgs e)
        {
            // While a value is typed, the rate, amount and face-amount cells use the numeric
            // four-decimal editor instead of the checkbox or plain display.
            switch (e.Column.ColumnHandle)
            {
                case 3:
                    {
                        switch (e.RowHandle)
                        {
                            case 5:
                            case 6:
                                e.RepositoryItem = m_RepositoryText;
                                break;
                            default:
                                break;
                        }
                    }
                    break;
                case 1:
                    {
                        if (e.RowHandle == 0)
                        {
                            e.RepositoryItem = m_RepositoryText;
                        }
                    }
                    break;
                default:
                    break;
            }
            // A non-null sender makes the hidden-editor handler apply the focused cell's mode
            // switch as soon as the editor opens.
            ucGridTradeInfo_GridViewHiddenEditor(sender, null);
        }

        /// <summary>
        /// 交易信息gridcontrol单元格编辑结束触发事件
        /// </summary>
        private void ucGridTradeInfo_GridViewHiddenEditor(object sender, EventArgs e)
        {
            // Works in two modes. With a null sender, as after every data load, both checkboxes
            // are rebuilt from the grid with rate mode on; otherwise the focused cell decides the
            // mode, as in ucGridTradeInfo_GridViewCustomRowCellEdit. It ends by refreshing the
            // grid from m_TradeInfoDataSource and rebuilding the checkboxes for the cell recorded
            // when its editor opened.
            string cellValue = string.Empty;
            int colunmIndex = ucGridTradeInfo.GridFocusedColumnIndex;
            int rowIndex = ucGridTradeInfo.GridFocusedRowIndex;

            if (sender == null)
            {
                cellValue = ucGridTradeInfo.GridGetRowCellValue(5, 3).ToString();
                // ValueChecked equals the cell value, so the rate box starts out checked.
                m_RepositoryCheck35 = GetRepositoryItemCheck(cellValue, cellValue, null);
                cellValue = ucGridTradeInfo.GridGetRowCellValue(6, 3).ToString();
                m_RepositoryCheck36 = GetRepositoryItemCheck(null, cellValue, null);
            }
            else
            {
                cellValue = ucGridTradeInfo.GridGetRowCellValue(rowIndex, colunmIndex).ToString();
                if (colunmIndex == 3 && rowIndex == 5)
                {
                    m_RepositoryCheck35.ValueChecked = m_RepositoryCheck35.Caption;
                    m_RepositoryCheck36.ValueChecked = null;
                }
                else if (colunmIndex == 3 && rowIndex == 6)
                {
                    m_RepositoryCheck35.ValueChecked = null;
                    m_RepositoryCheck36.ValueChecked = m_RepositoryCheck36.Caption;
                }
                else
                {
                    m_RepositoryCheck35 = GetRepositoryItemCheck(m_RepositoryCheck35.ValueChecked, m_RepositoryCheck35.Caption, null);
                    m_RepositoryCheck36 = GetRepositoryItemCheck(m_RepositoryCheck36.ValueChecked, m_RepositoryCheck36.Caption, null);
                }
            }

            IList<string> rowHeaderList = StringHelper.SplitString(
                "回购券面额(万元),折算比例,交易日期,回购期限(天),清算速度,最新回购利率(%),首次结算日期,到期结算日期,首次结算应计利息,到期结算应计利息,资金占用天数,回购利率(%),首次结算金额(元),到期结算金额(元),首次结算方式,到期结算方式", ',');
            ucGridTradeInfo.RefreshDataSource(rowHeaderList, m_TradeInfoDataSource, 4);
            // _columnIndex and _rowIndex start at 0, which matches neither checkbox cell, so
            // before any editor opens this call only refreshes the captions.
            RefreshRepositoryCheck(_columnIndex, _rowIndex);
        }

        /// <summary>
        /// 交易信息gridcontrol单元格是否可编辑
        /// </summary>
        private void ucGridTradeInfo_GridViewShowingEditor(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Records the cell for later use. In column 1 only the face amount, trade date,
            // settlement speed and first settlement method may be edited; in column 3 only the
            // maturity date, rate, amount and maturity method; label columns never open an editor.
            int rowHandle = ucGridTradeInfo.GridFocusedRowIndex;
            int columnHandle = ucGridTradeInfo.GridFocusedColumnIndex;
            _rowIndex = rowHandle;
            _columnIndex = columnHandle;
            switch (columnHandle)
            {
                case 1:
                    {
                        if (rowHandle == 0 || rowHandle == 1 || rowHandle == 2 || rowHandle == 7)
                        {
                            e.Cancel = false;
                        }
                        else
                        {
                            e.Cancel = true;
                        }
                    }
                    break;
                case 3:
                    {
                        switch (rowHandle)
                        {
                            case 3:
                            case 5:
                            case 6:
                            case 7:
                                e.Cancel = false;
                                break;
                            default:
                                e.Cancel = true;
                                break;
                        }
                    }
                    break;
                default:
                    e.Cancel = true;
                    break;
            }
        }

        #endregion

        /// <summary>
        /// 回购代码数据更新触发事件
        /// </summary>
        private void popupRepoCode_EditValueChanged(object sender, System.EventArgs e)
        {
            // A new repo code reloads trade and bond data asynchronously and resets rate mode. The
            // old code becomes the detail control's history code before the new one, without
            // ".IB", is set and refreshed.
            LoadTradeInfoGridControl(true);
            LoadBondInfoGridControl(true);
            ucGridTradeInfo_GridViewHiddenEditor(null, null);

            if (!string.IsNullOrEmpty(_comprenhensDetail.CurrentEmCode))
            {
                _comprenhensDetail.HistroyEmCode = _comprenhensDetail.CurrentEmCode;
            }
            _comprenhensDetail.CurrentEmCode = popupRepoCode.Tag.ToString().Replace(".IB", string.Empty);
            _comprenhensDetail.RefreshData();
        }

        #region 债券信息查询相关

        //债券代码数据更新触发事件
        private void buttonBondCode_EditValueChanged(object sender, System.EventArgs e)
        {
            // Every edit of the bond box opens the securities assistant, and a chosen security
            // comes back through SecurityCallBack. The caret is then moved to the end so typing
            // can continue.
            SecuAsstAPI.Show(buttonBondCode,this, this, PriroVel.Data.SecuAsstBlockType.Bond);
            buttonBondCode.SelectionLength = 0;
            buttonBondCode.SelectionStart = buttonBondCode.Text.Length;
        }

        private void buttonBondCode_Properties_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            // Manual import dialog restricted to bonds; only the first code of the chosen set is
            // used.
            TorroVan.BlockDetails.ImportByManual frmImport = new TorroVan.BlockDetails.ImportByManual();
            frmImport.OImportByManualControl.OEBlockCategoryCode = LanraVel.EBlockCategory.Bond;//设置板块类型为债券
            frmImport.ShowDialog();
            if (frmImport.DialogResult == DialogResult.OK
                && frmImport.OImportByManualControl.CurrentSectorView != null)
            {
                DataTable dt = frmImport.OImportByManualControl.CurrentSectorView.ToTable();
                if (dt != null && dt.Rows.Count > 0)
                {
                    // The handler is detached while the text is set in code, so the assistant does
                    // not pop up for it.
                    this.buttonBondCode.EditValueChanged -= new System.EventHandler(this.buttonBondCode_EditValueChanged);
                    this.buttonBondCode.Text = dt.Rows[0][0].ToString();
                    this.buttonBondCode.EditValueChanged += new System.EventHandler(this.buttonBondCode_EditValueChanged);
                    //债券代码改变以后开始处理数据
                    if (m_BondPrimaryInfoSource != null)
                    {
                        BondPrimaryInfo info;
                        // A code missing from the cache, or a null cache, leaves the current bond
                        // and the grids unchanged.
                        m_BondPrimaryInfoSource.TryGetValue(this.buttonBondCode.EditValue.ToString(), out info);
                        if (info != null)
                        {
                            m_CurrentBondInfo = info;
                            LoadTradeInfoGridControl(true);
                            LoadBondInfoGridControl(true);
                            ucGridTradeInfo_GridViewHiddenEditor(null, null);
                        }
                    }
                }
            }
            frmImport.Dispose();
        }

        private void ucGridBondInfo_GridViewCustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            // The label column gets the header colour; remaining days (row 8) and days to the next
            // coupon (row 15) are shown as whole numbers when they are numeric.
            if (e.Column.ColumnHandle == 0)
            {
                e.Appearance.BackColor = GridColor.GridHeaderBackColor; //设置行头背景颜色
            }
            if (e.Column.ColumnHandle == 1)
            {
                if (e.RowHandle == 8 || e.RowHandle == 15)
                {
                    float xValue = 0.0f;
                    if (e.CellValue != null && float.TryParse(e.CellValue.ToString(), out xValue))
                    {
                        e.DisplayText = xValue.ToString("F0");
                    }
                }
            }
        }

        private void ucGridBondInfo_GridViewCustomRowCellEdit(object sender, CustomRowCellEditEventArgs e)
        {
            // Row 17, the special terms, uses the read-only memo editor, and
            // ucGridBondInfo_GridViewShowingEditor lets only this cell open, so long text can be
            // read but not changed.
            if (e.Column.ColumnHandle == 1 && e.RowHandle == 17)
            {
                e.RepositoryItem = m_RepositoryMemoEx;
            }
        }

        private void ucGridBondInfo_GridViewShowingEditor(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (ucGridBondInfo.GridFocusedColumnIndex == 1 && ucGridBondInfo.GridFocusedRowIndex == 17)
            {
                e.Cancel = false;
            }
            else
            {
                e.Cancel = true;
            }
        }

        #endregion

        /// <summary>
        /// 计算按钮触发事件
        /// </summary>
        private void buttonCalculate_Click(object sender, System.EventArgs e)
        {
            // Recomputes only the repurchase table from the current trade grid; nothing is saved.
            SetRepurchaseDataSource();
            ucGridRepurchase.GridRefreshDataSource(m_RepurchaseDataSource);
        }

        /// <summary>
        /// 保存试算结果
        /// </summary>
        private void buttonSave_Click(object sender, System.EventArgs e)
        {
            // Saving always recomputes first, so the stored row matches what is shown.
            SetRepurchaseDataSource();
            ucGridRepurchase.GridRefreshDataSource(m_RepurchaseDataSource);

            if (m_CalculateResultDataSource == null)
            {
                m_CalculateResultDataSource = new DataTable();
                // The column names come from CommonHelper.SplitString over this grouped spec; only
                // the dictionary's keys become columns, in the order the dictionary enumerates
                // them.
                Dictionary<string, string> dic = CommonHelper.SplitString(
                    "Column2|回购简称,Column3|回购期限(天),Column4|回购券面额(万元),Column5|资金占用天数(天)," +
                        "Column6|最新回购利率(%),Column7|回购利率(%),Column8|清算速度,Column9|抵押券,Column10|折算比例, " +

                    "^Column12|交易日,Column13|结算日,Column14|应计利息,Column15|结算金额(元)," +
                        "Column11|首次结算方式,首次交易" +

                    "^Column17|结算日,Column18|应计利息,Columna19|结算金额(元)," +
                        "Column111|到期结算方式,到期交易" +

                    "^Column20|首次成交金额(元),Column21|到期还款金额(元),Column22|回购利息(元),Column23|总损益(元)," +
                        "正回购方" +

                    "^Column24|首次成交金额(元),Column25|到期还款金额(元),Column26|回购利息(元),Column27|总损益(元)," +
                        "逆回购方"
                    , ',', '|', '^');
                foreach (string str in dic.Keys)
                {
                    m_CalculateResultDataSource.Columns.Add(str);
                }
            }
            SaveCalculateResult();
        }

        private void AddEvent()
        {
            // Hooks the right-click menu of the detail control's result grid once that grid
            // exists; the detail control raises AddEvent so this can happen.
            if (_comprenhensDetail.CalculateResultView == null)
            {
                return;
            }
            _comprenhensDetail.CalculateResultView.GridPopupMenuShowing += new UCGridTableView.GridPopupMenuShowingHandler(ucGridCalculateResult_GridPopupMenuShowing);
        }

        private void ucGridCalculateResult_GridPopupMenuShowing(object sender, DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventArgs e)
        {
            // Items are added only to an empty menu, so reopening it does not duplicate the delete
            // and clear items.
            if (e.Menu != null && e.Menu.Items.Count < 1)
            {
                e.Menu.Items.Add(new DevExpress.Utils.Menu.DXMenuItem("删除", this.ucGridCalculateResult_DeleteRow));
                e.Menu.Items.Add(new DevExpress.Utils.Menu.DXMenuItem("清空", this.ucGridCalculateResult_ClearRows));

            }
        }

        private void ucGridCalculateResult_DeleteRow(object sender, EventArgs e)
        {
            if (_comprenhensDetail.CalculateResultView == null)
            {
                return;
            }
            // Selected row indices are used directly as positions in m_CalculateResultDataSource
            // and removed by walking the array backwards; this keeps the remaining indices valid
            // when the array is in ascending order.
            int[] rows = _comprenhensDetail.CalculateResultView.GridGetSelectedRows();
            if (rows != null && rows.Length > 0)
            {
                for (int i = rows.Length - 1; i > -1; i--)
                {
                    m_CalculateResultDataSource.Rows.RemoveAt(rows[i]);
                }
            }
        }

        private void ucGridCalculateResult_ClearRows(object sender, EventArgs e)
        {
            // Clearing all saved results requires confirmation; Cancel leaves the table as it is.
            DialogResult dr = app.ShowMessageBox("债券计算器", "确定要删除所有已存结果吗?", CyriTo.MessageBoxButtonType.OKCancel, CyriTo.MessageBoxFormType.WarningInformation);
            if (dr == DialogResult.OK)
            {
                m_CalculateResultDataSource.Rows.Clear();
            }
        }

        private void popupRepoCode_Click(object sender, EventArgs e)
        {
            // Expands the first top-level node and all its children whenever the popup box is
            // clicked, if the tree has data.
            if (treeListRepoCode.Nodes.Count > 0)
            {
                this.treeListRepoCode.Nodes.FirstNode.ExpandAll();
            }
        }

        #region ISecurityCallBack 成员

        /// <summary>
        /// Receives the security picked in the assistant. It writes the code without reopening the
        /// assistant, then switches to that bond if the cache knows it, reloading trade and bond
        /// data and resetting rate mode.
        /// </summary>
        public void SecurityCallBack(LanraVel.Security security)
        {
            this.buttonBondCode.EditValueChanged -= new System.EventHandler(this.buttonBondCode_EditValueChanged);
            this.buttonBondCode.Text = security.EmCode;
            this.buttonBondCode.EditValueChanged += new System.EventHandler(this.buttonBondCode_EditValueChanged);
            //债券代码改变以后开始处理数据
            if (m_BondPrimaryInfoSource != null)
            {
                BondPrimaryInfo info;
                m_BondPrimaryInfoSource.TryGetValue(this.buttonBondCode.EditValue.ToString(), out info);
                if (info != null)
                {
                    m_CurrentBondInfo = info;
                    LoadTradeInfoGridControl(true);
                    LoadBondInfoGridControl(true);
                    ucGridTradeInfo_GridViewHiddenEditor(null, null);
                }
            }
        }

        #endregion

        private void buttonBondCode_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                IApp app = ServiceHelper.GetService<IApp>();
                // Forwards the key to the securities assistant; errors are logged rather than
                // raised.
                SecuAsstAPI.KeyDownEvent(buttonBondCode, e);
            }
            catch (Exception ex)
            {
                LogWriter.Write("债券行情", "获取债券代码发生错误：" + ex.Message + "\r\n" + ex.StackTrace, LogScope.Error);
            }
        }

        /// <summary>
        /// Text the box held before it was clicked; buttonBondCode_Properties_Leave restores it if
        /// the user leaves the box empty.
        /// </summary>
        string oldValue = string.Empty;
        private void buttonBondCode_Properties_Click(object sender, EventArgs e)
        {
            // Clicking saves the current code and clears the box for a new one.
            oldValue = this.buttonBondCode.Text;
            this.buttonBondCode.Text = string.Empty;
        }

        private void buttonBondCode_Properties_Leave(object sender, EventArgs e)
        {
            // The old text is restored with the handler detached, so the assistant does not open
            // for it.
            if (string.IsNullOrEmpty(this.buttonBondCode.Text))
            {
                this.buttonBondCode.EditValueChanged -= new System.EventHandler(this.buttonBondCode_EditValueChanged);
                this.buttonBondCode.Text = oldValue;
                this.buttonBondCode.EditValueChanged += new System.EventHandler(this.buttonBondCode_EditValueChanged);
            }
        }
    }
}
