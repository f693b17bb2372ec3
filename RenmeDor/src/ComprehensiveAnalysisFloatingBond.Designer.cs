using SolveZa;

namespace RenmeDor
{
    partial class ComprehensiveAnalysisFloatingBond
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            try
            {
                if (_comprenhensDetail != null)
                {
                    _comprenhensDetail.Dispose();
                    _comprenhensDetail = null;
                }
                if (m_BondPrimaryInfoSource != null)
                {
                    m_BondPrimaryInfoSource = null;
                }
                if (m_CurrentBondInfoSource != null)
                {
                    m_CurrentBondInfoSource.Dispose();
                    m_CurrentBondInfoSource = null;
                }
                if (m_CurrentBondCashFlowSource != null)
                {
                    m_CurrentBondCashFlowSource.Dispose();
                    m_CurrentBondCashFlowSource = null;
                }
                if (m_CurrentBondCashFlowSourceNew != null)
                {
                    m_CurrentBondCashFlowSourceNew.Dispose();
                    m_CurrentBondCashFlowSourceNew = null;
                }
                if (m_FloatingBondDataSource != null)
                {
                    m_FloatingBondDataSource.Dispose();
                    m_FloatingBondDataSource = null;
                }
                if (m_CalculateResultDataSource != null)
                {
                    m_CalculateResultDataSource.Dispose();
                    m_CalculateResultDataSource = null;
                }
                if (m_RateTypeList != null)
                {
                    m_RateTypeList = null;
                }
                if (m_CalculateAssumedCondition != null)
                {
                    m_CalculateAssumedCondition = null;
                }
                if (m_RepositoryText != null)
                {
                    m_RepositoryText.Dispose();
                    m_RepositoryText = null;
                }
                if (m_RepositoryFloatingText != null)
                {
                    m_RepositoryFloatingText.Dispose();
                    m_RepositoryFloatingText = null;
                }
                if (m_RepositoryCheck6 != null)
                {
                    m_RepositoryCheck6.Dispose();
                    m_RepositoryCheck6 = null;
                }
                if (m_RepositoryCheck8 != null)
                {
                    m_RepositoryCheck8.Dispose();
                    m_RepositoryCheck8 = null;
                }
                if (m_RepositoryComboBox != null)
                {
                    m_RepositoryComboBox.Dispose();
                    m_RepositoryComboBox = null;
                }
                if (m_RepositoryComboChinaBond != null)
                {
                    m_RepositoryComboChinaBond.Dispose();
                    m_RepositoryComboChinaBond = null;
                }
                if (m_RepositoryDate != null)
                {
                    m_RepositoryDate.Dispose();
                    m_RepositoryDate = null;
                }
                if (m_RepositoryFrequency != null)
                {
                    m_RepositoryFrequency.Dispose();
                    m_RepositoryFrequency = null;
                }
                if (m_RepositoryBaseRate != null)
                {
                    m_RepositoryBaseRate.Dispose();
                    m_RepositoryBaseRate = null;
                }
                if (m_RepositoryShibor != null)
                {
                    m_RepositoryShibor.Dispose();
                    m_RepositoryShibor = null;
                }
                if (m_RepositorySubBaseRate != null)
                {
                    m_RepositorySubBaseRate.Dispose();
                    m_RepositorySubBaseRate = null;
                }
                if (m_RepositoryMemoEx != null)
                {
                    m_RepositoryMemoEx.Dispose();
                    m_RepositoryMemoEx = null;
                }
                if (m_BondInfoHeadList != null)
                {
                    m_BondInfoHeadList = null;
                }
                if (splitContainerControl2 != null)
                {
                    splitContainerControl2.Dispose();
                }
                if (splitContainerControl1 != null)
                {
                    splitContainerControl1.Dispose();
                }
                if (buttonCalculate != null)
                {
                    buttonCalculate.Dispose();
                }
                if (buttonSaveResult != null)
                {
                    buttonSaveResult.Dispose();
                }
                if (buttonBondCode != null)
                {
                    buttonBondCode.Dispose();
                }
                if (labelControl1 != null)
                {
                    labelControl1.Dispose();
                }
                if (xtraTabBondInfo != null)
                {
                    xtraTabBondInfo.Dispose();
                }
                if (xtraTabPage1 != null)
                {
                    xtraTabPage1.Dispose();
                }
                if (xtraTabPage2 != null)
                {
                    xtraTabPage2.Dispose();
                }
                if (ucGridTableEditBond != null)
                {
                    ucGridTableEditBond.Dispose();
                }
                if (radioGroupBondInfo != null)
                {
                    radioGroupBondInfo.Dispose();
                }
                if (xtraTabControl2 != null)
                {
                    xtraTabControl2.Dispose();
                }
                if (xtraTabPage3 != null)
                {
                    xtraTabPage3.Dispose();
                }
                if (ucGridDayPriceDetial != null)
                {
                    ucGridDayPriceDetial.Dispose();
                }
                if (xtraTabPage4 != null)
                {
                    xtraTabPage4.Dispose();
                }
                if (ucGridDayQuotation != null)
                {
                    ucGridDayQuotation.Dispose();
                }
                if (xtraTabPage5 != null)
                {
                    xtraTabPage5.Dispose();
                }
                if (ucGridDayTurnoverDetial != null)
                {
                    ucGridDayTurnoverDetial.Dispose();
                }
                if (xtraTabPage6 != null)
                {
                    xtraTabPage6.Dispose();
                }
                if (ucGridMonthHistoryPrice != null)
                {
                    ucGridMonthHistoryPrice.Dispose();
                }
                if (xtraTabPage7 != null)
                {
                    xtraTabPage7.Dispose();
                }
                if (ucGridMonthDayQuotation != null)
                {
                    ucGridMonthDayQuotation.Dispose();
                }
                if (xtraTabPage8 != null)
                {
                    xtraTabPage8.Dispose();
                }
                if (ucGridMonthTurnoverDetial != null)
                {
                    ucGridMonthTurnoverDetial.Dispose();
                }
                if (xtraTabPage9 != null)
                {
                    xtraTabPage9.Dispose();
                }
                if (ucGridCalculateResult != null)
                {
                    ucGridCalculateResult.Dispose();
                }
                if (panel2 != null)
                {
                    panel2.Dispose();
                }
                if (panel1 != null)
                {
                    panel1.Dispose();
                }
                if (panel3 != null)
                {
                    panel3.Dispose();
                }
                if (ucGridKeyValueBond != null)
                {
                    ucGridKeyValueBond.Dispose();
                }
                if (ucGridVerticalBond != null)
                {
                    ucGridVerticalBond.Dispose();
                }
                if (toolTipController1 != null)
                {
                    toolTipController1.Dispose();
                }
                if (disposing && (components != null))
                {
                    components.Dispose();
                }
                base.Dispose(disposing);
            }
            catch (System.Exception ex)
            {
                LanraVel.LogWriter.Write("债券", "初始化错误：" + ex.Message + "\r\n" + ex.StackTrace, LanraVel.LogScope.System);
            }
        }

        #region 组件设计器生成的代码

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.splitContainerControl2 = new DevExpress.XtraEditors.SplitContainerControl();
            this.splitContainerControl1 = new DevExpress.XtraEditors.SplitContainerControl();
            this.ucGridVerticalBond = new UCGridVertical();
            this.panel2 = new System.Windows.Forms.Panel();
            this.buttonCalculate = new DevExpress.XtraEditors.SimpleButton();
            this.buttonSaveResult = new DevExpress.XtraEditors.SimpleButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.buttonBondCode = new DevExpress.XtraEditors.ButtonEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.xtraTabBondInfo = new CyriTo.EMTabControl();
            this.xtraTabPage1 = new CyriTo.EMTabPage();
            this.ucGridKeyValueBond = new UCGridKeyValue();
            this.xtraTabPage2 = new CyriTo.EMTabPage();
            this.ucGridTableEditBond = new UCGridTableEdit();
            this.panel3 = new System.Windows.Forms.Panel();
            this.radioGroupBondInfo = new DevExpress.XtraEditors.RadioGroup();
            this.xtraTabControl2 = new CyriTo.EMTabControl();
            this.xtraTabPage3 = new CyriTo.EMTabPage();
            this.ucGridDayPriceDetial = new UCGridTableView();
            this.xtraTabPage4 = new CyriTo.EMTabPage();
            this.ucGridDayQuotation = new UCGridTableView();
            this.xtraTabPage5 = new CyriTo.EMTabPage();
            this.ucGridDayTurnoverDetial = new UCGridTableView();
            this.xtraTabPage6 = new CyriTo.EMTabPage();
            this.ucGridMonthHistoryPrice = new UCGridTableView();
            this.xtraTabPage7 = new CyriTo.EMTabPage();
            this.ucGridMonthDayQuotation = new UCGridTableView();
            this.xtraTabPage8 = new CyriTo.EMTabPage();
            this.ucGridMonthTurnoverDetial = new UCGridTableView();
            this.xtraTabPage9 = new CyriTo.EMTabPage();
            this.ucGridCalculateResult = new UCGridTableView();
            this.toolTipController1 = new DevExpress.Utils.ToolTipController(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl2)).BeginInit();
            this.splitContainerControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).BeginInit();
            this.splitContainerControl1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.buttonBondCode.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabBondInfo)).BeginInit();
            this.xtraTabBondInfo.SuspendLayout();
            this.xtraTabPage1.SuspendLayout();
            this.xtraTabPage2.SuspendLayout();
            this.panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radioGroupBondInfo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl2)).BeginInit();
            this.xtraTabControl2.SuspendLayout();
            this.xtraTabPage3.SuspendLayout();
            this.xtraTabPage4.SuspendLayout();
            this.xtraTabPage5.SuspendLayout();
            this.xtraTabPage6.SuspendLayout();
            this.xtraTabPage7.SuspendLayout();
            this.xtraTabPage8.SuspendLayout();
            this.xtraTabPage9.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainerControl2
            // 
            this.splitContainerControl2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerControl2.Horizontal = false;
            this.splitContainerControl2.Location = new System.Drawing.Point(0, 0);
            this.splitContainerControl2.Name = "splitContainerControl2";
            this.splitContainerControl2.Panel1.Controls.Add(this.splitContainerControl1);
            this.splitContainerControl2.Panel1.Text = "Panel1";
            this.splitContainerControl2.Panel2.Controls.Add(this.xtraTabControl2);
            this.splitContainerControl2.Panel2.Text = "Panel2";
            this.splitContainerControl2.Size = new System.Drawing.Size(1046, 552);
            this.splitContainerControl2.SplitterPosition = 407;
            this.splitContainerControl2.TabIndex = 4;
            this.splitContainerControl2.Text = "splitContainerControl2";
            // 
            // splitContainerControl1
            // 
            this.splitContainerControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerControl1.Location = new System.Drawing.Point(0, 0);
            this.splitContainerControl1.Name = "splitContainerControl1";
            this.splitContainerControl1.Panel1.Controls.Add(this.ucGridVerticalBond);
            this.splitContainerControl1.Panel1.Controls.Add(this.panel2);
            this.splitContainerControl1.Panel1.Controls.Add(this.panel1);
            this.splitContainerControl1.Panel1.Text = "Panel1";
            this.splitContainerControl1.Panel2.Controls.Add(this.xtraTabBondInfo);
            this.splitContainerControl1.Panel2.Controls.Add(this.panel3);
            this.splitContainerControl1.Panel2.Text = "Panel2";
            this.splitContainerControl1.Size = new System.Drawing.Size(1046, 407);
            this.splitContainerControl1.SplitterPosition = 791;
            this.splitContainerControl1.TabIndex = 0;
            this.splitContainerControl1.Text = "splitContainerControl1";
            // 
            // ucGridVerticalBond
            // 
            this.ucGridVerticalBond.AutoSize = true;
            this.ucGridVerticalBond.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ucGridVerticalBond.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucGridVerticalBond.ImeMode = System.Windows.Forms.ImeMode.Close;
            this.ucGridVerticalBond.Location = new System.Drawing.Point(0, 18);
            this.ucGridVerticalBond.Name = "ucGridVerticalBond";
            this.ucGridVerticalBond.Size = new System.Drawing.Size(791, 358);
            this.ucGridVerticalBond.TabIndex = 6;
            this.ucGridVerticalBond.GridShowingEditor += new UCGridVertical.GridShowingEditorHandler(this.ucGridVerticalBond_GridShowingEditor);
            this.ucGridVerticalBond.GridCellValueChanged += new UCGridVertical.GridCellValueChangedHandler(this.ucGridVerticalBond_GridCellValueChanged);
            this.ucGridVerticalBond.GridCustomRecordCellEditForEditing += new UCGridVertical.GridCustomRecordCellEditForEditingHandler(this.ucGridVerticalBond_GridCustomRecordCellEditForEditing);
            this.ucGridVerticalBond.GridCustomDrawRowValueCell += new UCGridVertical.GridCustomDrawRowValueCellHandler(this.ucGridVerticalBond_GridCustomDrawRowValueCell);
            this.ucGridVerticalBond.GridHiddenEditor += new UCGridVertical.GridHiddenEditorHandler(this.ucGridVerticalBond_GridHiddenEditor);
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(229)))), ((int)(((byte)(232)))));
            this.panel2.Controls.Add(this.buttonCalculate);
            this.panel2.Controls.Add(this.buttonSaveResult);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(0, 376);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(791, 31);
            this.panel2.TabIndex = 5;
            // 
            // buttonCalculate
            // 
            this.buttonCalculate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCalculate.Location = new System.Drawing.Point(624, 5);
            this.buttonCalculate.Name = "buttonCalculate";
            this.buttonCalculate.Size = new System.Drawing.Size(73, 21);
            this.buttonCalculate.TabIndex = 1;
            this.buttonCalculate.Text = "计算";
            this.buttonCalculate.Click += new System.EventHandler(this.buttonCalculate_Click);
            // 
            // buttonSaveResult
            // 
            this.buttonSaveResult.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonSaveResult.Location = new System.Drawing.Point(702, 5);
            this.buttonSaveResult.Name = "buttonSaveResult";
            this.buttonSaveResult.Size = new System.Drawing.Size(79, 21);
            this.buttonSaveResult.TabIndex = 0;
            this.buttonSaveResult.Text = "保存试算结果";
            this.buttonSaveResult.Click += new System.EventHandler(this.buttonSaveResult_Click);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(229)))), ((int)(((byte)(232)))));
            this.panel1.Controls.Add(this.buttonBondCode);
            this.panel1.Controls.Add(this.labelControl1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(791, 18);
            this.panel1.TabIndex = 4;
            // 
            // buttonBondCode
            // 
            this.buttonBondCode.Location = new System.Drawing.Point(72, -1);
            this.buttonBondCode.Name = "buttonBondCode";
            this.buttonBondCode.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.buttonBondCode.Properties.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.buttonBondCode_Properties_ButtonClick);
            this.buttonBondCode.Properties.Click += new System.EventHandler(this.buttonBondCode_Properties_Click);
            this.buttonBondCode.Properties.Leave += new System.EventHandler(this.buttonBondCode_Properties_Leave);
            this.buttonBondCode.Size = new System.Drawing.Size(145, 20);
            this.buttonBondCode.TabIndex = 1;
            this.buttonBondCode.EditValueChanged += new System.EventHandler(this.buttonBondCode_EditValueChanged);
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(17, 2);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(48, 13);
            this.labelControl1.TabIndex = 0;
            this.labelControl1.Text = "债券代码";
            // 
            // xtraTabBondInfo
            // 
            this.xtraTabBondInfo.AlwaysShowClose = false;
            this.xtraTabBondInfo.AlwaysShowMenuGlyph = false;
            this.xtraTabBondInfo.CanZoom = false;
            this.xtraTabBondInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.xtraTabBondInfo.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.xtraTabBondInfo.HeaderPosition = CyriTo.TabHeaderPosition.Top;
            this.xtraTabBondInfo.Location = new System.Drawing.Point(0, 0);
            this.xtraTabBondInfo.LockTabControl = false;
            this.xtraTabBondInfo.Name = "xtraTabBondInfo";
            this.xtraTabBondInfo.NewBackColor = System.Drawing.Color.Empty;
            this.xtraTabBondInfo.SelectedTabPage = this.xtraTabPage1;
            this.xtraTabBondInfo.SelectedTabPageIndex = 0;
            this.xtraTabBondInfo.ShowBorder = false;
            this.xtraTabBondInfo.ShowToolTip = false;
            this.xtraTabBondInfo.Size = new System.Drawing.Size(250, 376);
            this.xtraTabBondInfo.TabHeaderStyle = CyriTo.TabHeaderStyle.Flat;
            this.xtraTabBondInfo.TabIndex = 1;
            this.xtraTabBondInfo.TabPages.AddRange(new CyriTo.EMTabPage[] {
            this.xtraTabPage1,
            this.xtraTabPage2});
            this.xtraTabBondInfo.TabPageSelectionChanged += new CyriTo.EMTabPageChangedHandler(this.xtraTabBondInfo_TabPageSelectionChanged);
            // 
            // xtraTabPage1
            // 
            this.xtraTabPage1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.xtraTabPage1.Controls.Add(this.ucGridKeyValueBond);
            this.xtraTabPage1.IsDrawn = true;
            this.xtraTabPage1.Name = "xtraTabPage1";
            this.xtraTabPage1.Selected = true;
            this.xtraTabPage1.Size = new System.Drawing.Size(250, 356);
            this.xtraTabPage1.TabIndex = 0;
            this.xtraTabPage1.Text = "债券信息";
            this.xtraTabPage1.Title = "债券信息";
            // 
            // ucGridKeyValueBond
            // 
            this.ucGridKeyValueBond.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucGridKeyValueBond.GridView = null;
            this.ucGridKeyValueBond.ImeMode = System.Windows.Forms.ImeMode.Close;
            this.ucGridKeyValueBond.Location = new System.Drawing.Point(0, 0);
            this.ucGridKeyValueBond.Name = "ucGridKeyValueBond";
            this.ucGridKeyValueBond.Padding = new System.Windows.Forms.Padding(0, 0, 1, 0);
            this.ucGridKeyValueBond.Size = new System.Drawing.Size(250, 356);
            this.ucGridKeyValueBond.TabIndex = 7;
            this.ucGridKeyValueBond.GridViewShowingEditor += new UCGridKeyValue.GridViewShowingEditorHandler(this.ucGridKeyValueBond_GridViewShowingEditor);
            this.ucGridKeyValueBond.GridViewCustomRowCellEdit += new UCGridKeyValue.GridViewCustomRowCellEditHandler(this.ucGridKeyValueBond_GridViewCustomRowCellEdit);
            this.ucGridKeyValueBond.GridViewCellValueChanged += new UCGridKeyValue.GridViewCellValueChangedHandler(this.ucGridKeyValueBond_GridViewCellValueChanged);
            this.ucGridKeyValueBond.GridViewCustomDrawCell += new UCGridKeyValue.GridViewCustomDrawCellHandler(this.ucGridKeyValueBond_GridViewCustomDrawCell);
            // 
            // xtraTabPage2
            // 
            this.xtraTabPage2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.xtraTabPage2.Controls.Add(this.ucGridTableEditBond);
            this.xtraTabPage2.IsDrawn = true;
            this.xtraTabPage2.Name = "xtraTabPage2";
            this.xtraTabPage2.Size = new System.Drawing.Size(250, 356);
            this.xtraTabPage2.TabIndex = 1;
            this.xtraTabPage2.Text = "现金流";
            this.xtraTabPage2.Title = "现金流";
            // 
            // ucGridTableEditBond
            // 
            this.ucGridTableEditBond.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucGridTableEditBond.GridView = null;
            this.ucGridTableEditBond.ImeMode = System.Windows.Forms.ImeMode.Close;
            this.ucGridTableEditBond.Location = new System.Drawing.Point(0, 0);
            this.ucGridTableEditBond.Name = "ucGridTableEditBond";
            this.ucGridTableEditBond.Size = new System.Drawing.Size(250, 356);
            this.ucGridTableEditBond.TabIndex = 0;
            this.ucGridTableEditBond.GridViewCustomColumnDisplayText += new UCGridTableEdit.GridViewCustomColumnDisplayTextHandler(this.ucGridTableEditBond_GridViewCustomColumnDisplayText);
            this.ucGridTableEditBond.GridViewCellValueChanged += new UCGridTableEdit.GridViewCellValueChangedHandler(this.ucGridTableEditBond_GridViewCellValueChanged);
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(229)))), ((int)(((byte)(232)))));
            this.panel3.Controls.Add(this.radioGroupBondInfo);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel3.Location = new System.Drawing.Point(0, 376);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(250, 31);
            this.panel3.TabIndex = 6;
            // 
            // radioGroupBondInfo
            // 
            this.radioGroupBondInfo.Location = new System.Drawing.Point(13, 5);
            this.radioGroupBondInfo.Name = "radioGroupBondInfo";
            this.radioGroupBondInfo.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.radioGroupBondInfo.Properties.Appearance.Options.UseBackColor = true;
            this.radioGroupBondInfo.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.radioGroupBondInfo.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "原始基本资料"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "假设基本资料")});
            this.radioGroupBondInfo.Size = new System.Drawing.Size(193, 22);
            this.radioGroupBondInfo.TabIndex = 0;
            this.radioGroupBondInfo.SelectedIndexChanged += new System.EventHandler(this.radioGroupBondInfo_SelectedIndexChanged);
            // 
            // xtraTabControl2
            // 
            this.xtraTabControl2.AlwaysShowClose = false;
            this.xtraTabControl2.AlwaysShowMenuGlyph = false;
            this.xtraTabControl2.CanZoom = false;
            this.xtraTabControl2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.xtraTabControl2.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.xtraTabControl2.HeaderPosition = CyriTo.TabHeaderPosition.Top;
            this.xtraTabControl2.Location = new System.Drawing.Point(0, 0);
            this.xtraTabControl2.LockTabControl = false;
            this.xtraTabControl2.Name = "xtraTabControl2";
            this.xtraTabControl2.NewBackColor = System.Drawing.Color.Empty;
            this.xtraTabControl2.SelectedTabPage = this.xtraTabPage3;
            this.xtraTabControl2.SelectedTabPageIndex = 0;
            this.xtraTabControl2.ShowBorder = false;
            this.xtraTabControl2.ShowToolTip = false;
            this.xtraTabControl2.Size = new System.Drawing.Size(1046, 140);
            this.xtraTabControl2.TabHeaderStyle = CyriTo.TabHeaderStyle.Flat;
            this.xtraTabControl2.TabIndex = 1;
            this.xtraTabControl2.TabPages.AddRange(new CyriTo.EMTabPage[] {
            this.xtraTabPage3,
            this.xtraTabPage4,
            this.xtraTabPage5,
            this.xtraTabPage6,
            this.xtraTabPage7,
            this.xtraTabPage8,
            this.xtraTabPage9});
            this.xtraTabControl2.Visible = false;
            // 
            // xtraTabPage3
            // 
            this.xtraTabPage3.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.xtraTabPage3.Controls.Add(this.ucGridDayPriceDetial);
            this.xtraTabPage3.IsDrawn = true;
            this.xtraTabPage3.Name = "xtraTabPage3";
            this.xtraTabPage3.Selected = true;
            this.xtraTabPage3.Size = new System.Drawing.Size(1046, 120);
            this.xtraTabPage3.TabIndex = 0;
            this.xtraTabPage3.Text = "今日报价明细";
            this.xtraTabPage3.Title = "今日报价明细";
            // 
            // ucGridDayPriceDetial
            // 
            this.ucGridDayPriceDetial.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucGridDayPriceDetial.GridControl = null;
            this.ucGridDayPriceDetial.GridView = null;
            this.ucGridDayPriceDetial.Location = new System.Drawing.Point(0, 0);
            this.ucGridDayPriceDetial.Name = "ucGridDayPriceDetial";
            this.ucGridDayPriceDetial.Size = new System.Drawing.Size(1046, 120);
            this.ucGridDayPriceDetial.TabIndex = 0;
            // 
            // xtraTabPage4
            // 
            this.xtraTabPage4.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.xtraTabPage4.Controls.Add(this.ucGridDayQuotation);
            this.xtraTabPage4.IsDrawn = true;
            this.xtraTabPage4.Name = "xtraTabPage4";
            this.xtraTabPage4.Size = new System.Drawing.Size(1046, 120);
            this.xtraTabPage4.TabIndex = 1;
            this.xtraTabPage4.Text = "今日行情";
            this.xtraTabPage4.Title = "今日行情";
            // 
            // ucGridDayQuotation
            // 
            this.ucGridDayQuotation.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucGridDayQuotation.GridControl = null;
            this.ucGridDayQuotation.GridView = null;
            this.ucGridDayQuotation.Location = new System.Drawing.Point(0, 0);
            this.ucGridDayQuotation.Name = "ucGridDayQuotation";
            this.ucGridDayQuotation.Size = new System.Drawing.Size(1046, 120);
            this.ucGridDayQuotation.TabIndex = 0;
            // 
            // xtraTabPage5
            // 
            this.xtraTabPage5.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.xtraTabPage5.Controls.Add(this.ucGridDayTurnoverDetial);
            this.xtraTabPage5.IsDrawn = true;
            this.xtraTabPage5.Name = "xtraTabPage5";
            this.xtraTabPage5.Size = new System.Drawing.Size(1046, 120);
            this.xtraTabPage5.TabIndex = 2;
            this.xtraTabPage5.Text = "今日成交明细";
            this.xtraTabPage5.Title = "今日成交明细";
            // 
            // ucGridDayTurnoverDetial
            // 
            this.ucGridDayTurnoverDetial.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucGridDayTurnoverDetial.GridControl = null;
            this.ucGridDayTurnoverDetial.GridView = null;
            this.ucGridDayTurnoverDetial.Location = new System.Drawing.Point(0, 0);
            this.ucGridDayTurnoverDetial.Name = "ucGridDayTurnoverDetial";
            this.ucGridDayTurnoverDetial.Size = new System.Drawing.Size(1046, 120);
            this.ucGridDayTurnoverDetial.TabIndex = 0;
            // 
            // xtraTabPage6
            // 
            this.xtraTabPage6.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.xtraTabPage6.Controls.Add(this.ucGridMonthHistoryPrice);
            this.xtraTabPage6.IsDrawn = true;
            this.xtraTabPage6.Name = "xtraTabPage6";
            this.xtraTabPage6.Size = new System.Drawing.Size(1046, 120);
            this.xtraTabPage6.TabIndex = 3;
            this.xtraTabPage6.Text = "近一月历史报价";
            this.xtraTabPage6.Title = "近一月历史报价";
            // 
            // ucGridMonthHistoryPrice
            // 
            this.ucGridMonthHistoryPrice.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucGridMonthHistoryPrice.GridControl = null;
            this.ucGridMonthHistoryPrice.GridView = null;
            this.ucGridMonthHistoryPrice.Location = new System.Drawing.Point(0, 0);
            this.ucGridMonthHistoryPrice.Name = "ucGridMonthHistoryPrice";
            this.ucGridMonthHistoryPrice.Size = new System.Drawing.Size(1046, 120);
            this.ucGridMonthHistoryPrice.TabIndex = 0;
            // 
            // xtraTabPage7
            // 
            this.xtraTabPage7.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.xtraTabPage7.Controls.Add(this.ucGridMonthDayQuotation);
            this.xtraTabPage7.IsDrawn = true;
            this.xtraTabPage7.Name = "xtraTabPage7";
            this.xtraTabPage7.Size = new System.Drawing.Size(1046, 120);
            this.xtraTabPage7.TabIndex = 4;
            this.xtraTabPage7.Text = "近一月日行情";
            this.xtraTabPage7.Title = "近一月日行情";
            // 
            // ucGridMonthDayQuotation
            // 
            this.ucGridMonthDayQuotation.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucGridMonthDayQuotation.GridControl = null;
            this.ucGridMonthDayQuotation.GridView = null;
            this.ucGridMonthDayQuotation.Location = new System.Drawing.Point(0, 0);
            this.ucGridMonthDayQuotation.Name = "ucGridMonthDayQuotation";
            this.ucGridMonthDayQuotation.Size = new System.Drawing.Size(1046, 120);
            this.ucGridMonthDayQuotation.TabIndex = 0;
            // 
            // xtraTabPage8
            // 
            this.xtraTabPage8.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.xtraTabPage8.Controls.Add(this.ucGridMonthTurnoverDetial);
            this.xtraTabPage8.IsDrawn = true;
            this.xtraTabPage8.Name = "xtraTabPage8";
            this.xtraTabPage8.Size = new System.Drawing.Size(1046, 120);
            this.xtraTabPage8.TabIndex = 5;
            this.xtraTabPage8.Text = "近一月成交明细";
            this.xtraTabPage8.Title = "近一月成交明细";
            // 
            // ucGridMonthTurnoverDetial
            // 
            this.ucGridMonthTurnoverDetial.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucGridMonthTurnoverDetial.GridControl = null;
            this.ucGridMonthTurnoverDetial.GridView = null;
            this.ucGridMonthTurnoverDetial.Location = new System.Drawing.Point(0, 0);
            this.ucGridMonthTurnoverDetial.Name = "ucGridMonthTurnoverDetial";
            this.ucGridMonthTurnoverDetial.Size = new System.Drawing.Size(1046, 120);
            this.ucGridMonthTurnoverDetial.TabIndex = 0;
            // 
            // xtraTabPage9
            // 
            this.xtraTabPage9.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.xtraTabPage9.Controls.Add(this.ucGridCalculateResult);
            this.xtraTabPage9.IsDrawn = true;
            this.xtraTabPage9.Name = "xtraTabPage9";
            this.xtraTabPage9.Size = new System.Drawing.Size(1046, 120);
            this.xtraTabPage9.TabIndex = 6;
            this.xtraTabPage9.Text = "试算结果比较";
            this.xtraTabPage9.Title = "试算结果比较";
            // 
            // ucGridCalculateResult
            // 
            this.ucGridCalculateResult.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucGridCalculateResult.GridControl = null;
            this.ucGridCalculateResult.GridView = null;
            this.ucGridCalculateResult.Location = new System.Drawing.Point(0, 0);
            this.ucGridCalculateResult.Name = "ucGridCalculateResult";
            this.ucGridCalculateResult.Size = new System.Drawing.Size(1046, 120);
            this.ucGridCalculateResult.TabIndex = 0;
            this.ucGridCalculateResult.GridPopupMenuShowing += new UCGridTableView.GridPopupMenuShowingHandler(this.ucGridCalculateResult_GridPopupMenuShowing);
            // 
            // ComprehensiveAnalysisFloatingBond
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainerControl2);
            this.Name = "ComprehensiveAnalysisFloatingBond";
            this.Size = new System.Drawing.Size(1046, 552);
            this.Load += new System.EventHandler(this.ComprehensiveAnalysisFloatingBond_Load);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl2)).EndInit();
            this.splitContainerControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).EndInit();
            this.splitContainerControl1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.buttonBondCode.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabBondInfo)).EndInit();
            this.xtraTabBondInfo.ResumeLayout(false);
            this.xtraTabPage1.ResumeLayout(false);
            this.xtraTabPage2.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.radioGroupBondInfo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl2)).EndInit();
            this.xtraTabControl2.ResumeLayout(false);
            this.xtraTabPage3.ResumeLayout(false);
            this.xtraTabPage4.ResumeLayout(false);
            this.xtraTabPage5.ResumeLayout(false);
            this.xtraTabPage6.ResumeLayout(false);
            this.xtraTabPage7.ResumeLayout(false);
            this.xtraTabPage8.ResumeLayout(false);
            this.xtraTabPage9.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraEditors.SplitContainerControl splitContainerControl2;
        private DevExpress.XtraEditors.SplitContainerControl splitContainerControl1;
        private DevExpress.XtraEditors.SimpleButton buttonCalculate;
        private DevExpress.XtraEditors.SimpleButton buttonSaveResult;
        private DevExpress.XtraEditors.ButtonEdit buttonBondCode;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private CyriTo.EMTabControl xtraTabBondInfo;
        private DevExpress.XtraEditors.RadioGroup radioGroupBondInfo;
        private CyriTo.EMTabControl xtraTabControl2;
        private CyriTo.EMTabPage xtraTabPage3;
        private UCGridTableView ucGridDayPriceDetial;
        private CyriTo.EMTabPage xtraTabPage4;
        private UCGridTableView ucGridDayQuotation;
        private CyriTo.EMTabPage xtraTabPage5;
        private UCGridTableView ucGridDayTurnoverDetial;
        private CyriTo.EMTabPage xtraTabPage6;
        private UCGridTableView ucGridMonthHistoryPrice;
        private CyriTo.EMTabPage xtraTabPage7;
        private UCGridTableView ucGridMonthDayQuotation;
        private CyriTo.EMTabPage xtraTabPage8;
        private UCGridTableView ucGridMonthTurnoverDetial;
        private CyriTo.EMTabPage xtraTabPage9;
        private UCGridTableView ucGridCalculateResult;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel3;
        private UCGridVertical ucGridVerticalBond;
        private DevExpress.Utils.ToolTipController toolTipController1;
        private CyriTo.EMTabPage xtraTabPage1;
        private UCGridKeyValue ucGridKeyValueBond;
        private CyriTo.EMTabPage xtraTabPage2;
        private UCGridTableEdit ucGridTableEditBond;
    }
}
