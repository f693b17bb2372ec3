namespace RenmeDor
{
    partial class HoldingPeriodGainsAnalysisMain
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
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

                if (m_TradeSettingDataSource != null)
                {
                    m_TradeSettingDataSource.Dispose();
                    m_TradeSettingDataSource = null;
                }

                if (m_CashFlowDataSource != null)
                {
                    m_CashFlowDataSource.Dispose();
                    m_CashFlowDataSource = null;
                }

                if (m_YieldDataSource != null)
                {
                    m_YieldDataSource.Dispose();
                    m_YieldDataSource = null;
                }

                if (m_CurrentBondInfoSource != null)
                {
                    m_CurrentBondInfoSource.Dispose();
                    m_CurrentBondInfoSource = null;
                }

                if (m_ProfitLossDataSource != null)
                {
                    m_ProfitLossDataSource.Dispose();
                    m_ProfitLossDataSource = null;
                }

                if (m_CalculateResultDataSource != null)
                {
                    m_CalculateResultDataSource.Dispose();
                    m_CalculateResultDataSource = null;
                }

                if (m_RepositoryDateEdit != null)
                {
                    m_RepositoryDateEdit.Dispose();
                    m_RepositoryDateEdit = null;
                }

                if (m_RepositoryComboBox != null)
                {
                    m_RepositoryComboBox.Dispose();
                    m_RepositoryComboBox = null;
                }

                if (m_RepositoryMemoEx != null)
                {
                    m_RepositoryMemoEx.Dispose();
                    m_RepositoryMemoEx = null;
                }

                if (m_RepositoryText != null)
                {
                    m_RepositoryText.Dispose();
                    m_RepositoryText = null;
                }

                if (m_RepositoryCheckEdit50 != null)
                {
                    m_RepositoryCheckEdit50.Dispose();
                    m_RepositoryCheckEdit50 = null;
                }

                if (m_RepositoryCheckEdit51 != null)
                {
                    m_RepositoryCheckEdit51.Dispose();
                    m_RepositoryCheckEdit51 = null;
                }

                if (m_RepositoryCheckEdit60 != null)
                {
                    m_RepositoryCheckEdit60.Dispose();
                    m_RepositoryCheckEdit60 = null;
                }

                if (m_RepositoryCheckEdit61 != null)
                {
                    m_RepositoryCheckEdit61.Dispose();
                    m_RepositoryCheckEdit61 = null;
                }

                if (m_RepositoryCheckEdit80 != null)
                {
                    m_RepositoryCheckEdit80.Dispose();
                    m_RepositoryCheckEdit80 = null;
                }

                if (m_RepositoryCheckEdit81 != null)
                {
                    m_RepositoryCheckEdit81.Dispose();
                    m_RepositoryCheckEdit81 = null;
                }

                if (m_RepositoryCheckEdit00 != null)
                {
                    m_RepositoryCheckEdit00.Dispose();
                    m_RepositoryCheckEdit00 = null;
                }

                if (m_RepositoryCheckEdit01 != null)
                {
                    m_RepositoryCheckEdit01.Dispose();
                    m_RepositoryCheckEdit01 = null;
                }

                if (m_RepositoryCheckEdit02 != null)
                {
                    m_RepositoryCheckEdit02.Dispose();
                    m_RepositoryCheckEdit02 = null;
                }

                if (panelControl4 != null) panelControl4.Dispose();
                if (labelModel != null) labelModel.Dispose();
                if (comboModel != null) comboModel.Dispose();
                if (labelControl4 != null) labelControl4.Dispose();
                if (checkTaxes != null) checkTaxes.Dispose();
                if (buttonBondCode != null) buttonBondCode.Dispose();
                if (labelControl3 != null) labelControl3.Dispose();
                if (splitContainerControl1 != null) splitContainerControl1.Dispose();
                if (groupControl4 != null) groupControl4.Dispose();
                if (ucGridCashFlow != null) ucGridCashFlow.Dispose();
                if (groupControl3 != null) groupControl3.Dispose();
                if (ucGridProfitLoss != null) ucGridProfitLoss.Dispose();
                if (groupControl1 != null) groupControl1.Dispose();
                if (labelControl2 != null) labelControl2.Dispose();
                if (labelControl1 != null) labelControl1.Dispose();
                if (panelControl2 != null) panelControl2.Dispose();
                if (buttonCalculate != null) buttonCalculate.Dispose();
                if (buttonSaveResult != null) buttonSaveResult.Dispose();
                if (xtraTabPage1 != null) xtraTabPage1.Dispose();
                if (ucGridDayPriceDetial != null) ucGridDayPriceDetial.Dispose();
                if (textTrade != null) textTrade.Dispose();
                if (textCostRate != null) textCostRate.Dispose();
                if (panel1 != null) panel1.Dispose();
                if (panel2 != null) panel2.Dispose();
                if (ucGridYield != null) ucGridYield.Dispose();
                if (panel3 != null) panel3.Dispose();
                if (labelControl6 != null) labelControl6.Dispose();
                if (ucGridTradeSetting != null) ucGridTradeSetting.Dispose();
                if (panel4 != null) panel4.Dispose();
                if (panel6 != null) panel6.Dispose();
                if (panel5 != null) panel5.Dispose();
                if (labelControl5 != null) labelControl5.Dispose();
                if (ucGridBondInfo != null) ucGridBondInfo.Dispose();

                if (disposing && (components != null))
                {
                    components.Dispose();
                }
                base.Dispose(disposing);
            }
            catch (System.Exception ex)
            {
                LanraVel.LogWriter.Write("债券", "初始化错误：" + ex.Message + "\r\n" + ex.StackTrace, LanraVel.LogScope.Global);
            }
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.panelControl4 = new DevExpress.XtraEditors.PanelControl();
            this.xtraTabPage1 = new CyriTo.EMTabPage();
            this.ucGridDayPriceDetial = new UCGridTableView();
            this.labelModel = new DevExpress.XtraEditors.LabelControl();
            this.comboModel = new DevExpress.XtraEditors.ComboBoxEdit();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.checkTaxes = new DevExpress.XtraEditors.CheckEdit();
            this.buttonBondCode = new DevExpress.XtraEditors.ButtonEdit();
            this.panelControl2 = new DevExpress.XtraEditors.PanelControl();
            this.buttonSaveResult = new DevExpress.XtraEditors.SimpleButton();
            this.buttonCalculate = new DevExpress.XtraEditors.SimpleButton();
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.panel1 = new System.Windows.Forms.Panel();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.textTrade = new DevExpress.XtraEditors.TextEdit();
            this.panel3 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.textCostRate = new DevExpress.XtraEditors.TextEdit();
            this.panel4 = new System.Windows.Forms.Panel();
            this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
            this.ucGridYield = new UCGridVertical();
            this.groupControl3 = new DevExpress.XtraEditors.GroupControl();
            this.ucGridProfitLoss = new UCGridVertical();
            this.groupControl4 = new DevExpress.XtraEditors.GroupControl();
            this.panel6 = new System.Windows.Forms.Panel();
            this.ucGridCashFlow = new UCGridTableView();
            this.splitContainerControl1 = new DevExpress.XtraEditors.SplitContainerControl();
            this.ucGridBondInfo = new UCGridKeyValue();
            this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
            this.panel5 = new System.Windows.Forms.Panel();
            this.ucGridTradeSetting = new UCGridVertical();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl4)).BeginInit();
            this.panelControl4.SuspendLayout();
            this.xtraTabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.comboModel.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkTaxes.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonBondCode.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).BeginInit();
            this.panelControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textTrade.Properties)).BeginInit();
            this.panel3.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textCostRate.Properties)).BeginInit();
            this.panel4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl3)).BeginInit();
            this.groupControl3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl4)).BeginInit();
            this.groupControl4.SuspendLayout();
            this.panel6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).BeginInit();
            this.splitContainerControl1.SuspendLayout();
            this.panel5.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelControl4
            // 
            this.panelControl4.Controls.Add(this.labelModel);
            this.panelControl4.Controls.Add(this.comboModel);
            this.panelControl4.Controls.Add(this.labelControl4);
            this.panelControl4.Controls.Add(this.checkTaxes);
            this.panelControl4.Controls.Add(this.buttonBondCode);
            this.panelControl4.Controls.Add(this.labelControl3);
            this.panelControl4.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelControl4.Location = new System.Drawing.Point(0, 0);
            this.panelControl4.Name = "panelControl4";
            this.panelControl4.Size = new System.Drawing.Size(970, 27);
            this.panelControl4.TabIndex = 10;
            // 
            // xtraTabPage1
            // 
            this.xtraTabPage1.Controls.Add(this.ucGridDayPriceDetial);
            this.xtraTabPage1.IsDrawn = true;
            this.xtraTabPage1.Name = "xtraTabPage1";
            this.xtraTabPage1.Selected = true;
            this.xtraTabPage1.Size = new System.Drawing.Size(772, 68);
            this.xtraTabPage1.TabIndex = 0;
            this.xtraTabPage1.Text = "今日报价明细";
            this.xtraTabPage1.Title = "今日报价明细";
            // 
            // ucGridDayPriceDetial
            // 
            this.ucGridDayPriceDetial.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucGridDayPriceDetial.GridControl = null;
            this.ucGridDayPriceDetial.GridView = null;
            this.ucGridDayPriceDetial.Location = new System.Drawing.Point(0, 0);
            this.ucGridDayPriceDetial.Name = "ucGridDayPriceDetial";
            this.ucGridDayPriceDetial.Size = new System.Drawing.Size(772, 68);
            this.ucGridDayPriceDetial.TabIndex = 0;
            // 
            // labelModel
            // 
            this.labelModel.Location = new System.Drawing.Point(502, 8);
            this.labelModel.Name = "labelModel";
            this.labelModel.Size = new System.Drawing.Size(240, 13);
            this.labelModel.TabIndex = 10;
            this.labelModel.Text = "输入买入价格、卖出价格，计算持有期收益率";
            // 
            // comboModel
            // 
            this.comboModel.EditValue = "计算持有期收益率";
            this.comboModel.Location = new System.Drawing.Point(337, 4);
            this.comboModel.Name = "comboModel";
            this.comboModel.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.comboModel.Properties.Items.AddRange(new object[] {
            "计算持有期收益率",
            "计算卖出价格",
            "计算买入价格",
            "止损点计算"});
            this.comboModel.Size = new System.Drawing.Size(159, 20);
            this.comboModel.TabIndex = 9;
            this.comboModel.SelectedIndexChanged += new System.EventHandler(this.comboModel_SelectedIndexChanged);
            // 
            // labelControl3
            // 
            this.labelControl3.Location = new System.Drawing.Point(13, 7);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(48, 13);
            this.labelControl3.TabIndex = 0;
            this.labelControl3.Text = "债券代码";
            // 
            // labelControl4
            // 
            this.labelControl4.Location = new System.Drawing.Point(283, 8);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new System.Drawing.Size(48, 13);
            this.labelControl4.TabIndex = 8;
            this.labelControl4.Text = "计算模式";
            // 
            // checkTaxes
            // 
            this.checkTaxes.Location = new System.Drawing.Point(182, 5);
            this.checkTaxes.Name = "checkTaxes";
            this.checkTaxes.Properties.Caption = "考虑税费设定";
            this.checkTaxes.Size = new System.Drawing.Size(95, 19);
            this.checkTaxes.TabIndex = 7;
            // 
            // buttonBondCode
            // 
            this.buttonBondCode.Location = new System.Drawing.Point(64, 5);
            this.buttonBondCode.Name = "buttonBondCode";
            this.buttonBondCode.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.buttonBondCode.Properties.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.buttonBondInfo_Properties_ButtonClick);
            this.buttonBondCode.Properties.Click += new System.EventHandler(this.buttonBondCode_Properties_Click);
            this.buttonBondCode.Properties.Leave += new System.EventHandler(this.buttonBondCode_Properties_Leave);
            this.buttonBondCode.Size = new System.Drawing.Size(112, 20);
            this.buttonBondCode.TabIndex = 5;
            this.buttonBondCode.EditValueChanged += new System.EventHandler(this.buttonBondInfo_EditValueChanged);
            // 
            // panelControl2
            // 
            this.panelControl2.Controls.Add(this.buttonCalculate);
            this.panelControl2.Controls.Add(this.buttonSaveResult);
            this.panelControl2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelControl2.Location = new System.Drawing.Point(0, 476);
            this.panelControl2.Name = "panelControl2";
            this.panelControl2.Size = new System.Drawing.Size(970, 29);
            this.panelControl2.TabIndex = 11;
            // 
            // buttonSaveResult
            // 
            this.buttonSaveResult.Location = new System.Drawing.Point(403, 4);
            this.buttonSaveResult.Name = "buttonSaveResult";
            this.buttonSaveResult.Size = new System.Drawing.Size(88, 22);
            this.buttonSaveResult.TabIndex = 0;
            this.buttonSaveResult.Text = "保存试算结果";
            this.buttonSaveResult.Click += new System.EventHandler(this.buttonSaveResult_Click);
            // 
            // buttonCalculate
            // 
            this.buttonCalculate.Location = new System.Drawing.Point(320, 4);
            this.buttonCalculate.Name = "buttonCalculate";
            this.buttonCalculate.Size = new System.Drawing.Size(77, 22);
            this.buttonCalculate.TabIndex = 1;
            this.buttonCalculate.Text = "计算";
            this.buttonCalculate.Click += new System.EventHandler(this.buttonCalculate_Click);
            // 
            // groupControl1
            // 
            this.groupControl1.Controls.Add(this.panel3);
            this.groupControl1.Controls.Add(this.ucGridTradeSetting);
            this.groupControl1.Controls.Add(this.panel1);
            this.groupControl1.Dock = System.Windows.Forms.DockStyle.Left;
            this.groupControl1.Location = new System.Drawing.Point(0, 0);
            this.groupControl1.Name = "groupControl1";
            this.groupControl1.Size = new System.Drawing.Size(502, 476);
            this.groupControl1.TabIndex = 12;
            this.groupControl1.Text = "交易设定";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.textTrade);
            this.panel1.Controls.Add(this.labelControl1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(2, 22);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(498, 28);
            this.panel1.TabIndex = 12;
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(11, 5);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(80, 13);
            this.labelControl1.TabIndex = 0;
            this.labelControl1.Text = "交易面额(万元)";
            // 
            // textTrade
            // 
            this.textTrade.EditValue = "500.0000";
            this.textTrade.Location = new System.Drawing.Point(99, 3);
            this.textTrade.Name = "textTrade";
            this.textTrade.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.textTrade.Properties.Mask.EditMask = "f4";
            this.textTrade.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            this.textTrade.Properties.Mask.UseMaskAsDisplayFormat = true;
            this.textTrade.Size = new System.Drawing.Size(100, 20);
            this.textTrade.TabIndex = 2;
            this.textTrade.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textTrade_KeyDown);
            this.textTrade.Leave += new System.EventHandler(this.textTrade_Leave);
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.ucGridYield);
            this.panel3.Controls.Add(this.panel2);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(2, 341);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(498, 133);
            this.panel3.TabIndex = 13;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.panel4);
            this.panel2.Controls.Add(this.textCostRate);
            this.panel2.Controls.Add(this.labelControl2);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(498, 49);
            this.panel2.TabIndex = 13;
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(11, 27);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(79, 13);
            this.labelControl2.TabIndex = 4;
            this.labelControl2.Text = "资金成本率(%)";
            // 
            // textCostRate
            // 
            this.textCostRate.AllowHtmlTextInToolTip = DevExpress.Utils.DefaultBoolean.False;
            this.textCostRate.EditValue = "0.0000";
            this.textCostRate.Location = new System.Drawing.Point(99, 24);
            this.textCostRate.Name = "textCostRate";
            this.textCostRate.Properties.DisplayFormat.FormatString = "f4";
            this.textCostRate.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.textCostRate.Properties.Mask.EditMask = "f4";
            this.textCostRate.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            this.textCostRate.Properties.Mask.UseMaskAsDisplayFormat = true;
            this.textCostRate.Size = new System.Drawing.Size(100, 20);
            this.textCostRate.TabIndex = 6;
            this.textCostRate.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textCostRate_KeyDown);
            this.textCostRate.Leave += new System.EventHandler(this.textCostRate_Leave);
            // 
            // panel4
            // 
            this.panel4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(228)))), ((int)(((byte)(229)))), ((int)(((byte)(233)))));
            this.panel4.Controls.Add(this.labelControl6);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel4.Location = new System.Drawing.Point(0, 0);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(498, 22);
            this.panel4.TabIndex = 7;
            // 
            // labelControl6
            // 
            this.labelControl6.Location = new System.Drawing.Point(11, 2);
            this.labelControl6.Name = "labelControl6";
            this.labelControl6.Size = new System.Drawing.Size(79, 13);
            this.labelControl6.TabIndex = 4;
            this.labelControl6.Text = "资金成本率(%)";
            // 
            // ucGridYield
            // 
            this.ucGridYield.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucGridYield.ImeMode = System.Windows.Forms.ImeMode.Close;
            this.ucGridYield.Location = new System.Drawing.Point(0, 49);
            this.ucGridYield.Name = "ucGridYield";
            this.ucGridYield.Size = new System.Drawing.Size(498, 84);
            this.ucGridYield.TabIndex = 14;
            // 
            // groupControl3
            // 
            this.groupControl3.Controls.Add(this.ucGridProfitLoss);
            this.groupControl3.Dock = System.Windows.Forms.DockStyle.Left;
            this.groupControl3.Location = new System.Drawing.Point(502, 0);
            this.groupControl3.Name = "groupControl3";
            this.groupControl3.Size = new System.Drawing.Size(342, 476);
            this.groupControl3.TabIndex = 13;
            this.groupControl3.Text = "持有期损益(元)";
            // 
            // ucGridProfitLoss
            // 
            this.ucGridProfitLoss.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucGridProfitLoss.Location = new System.Drawing.Point(2, 22);
            this.ucGridProfitLoss.Name = "ucGridProfitLoss";
            this.ucGridProfitLoss.Size = new System.Drawing.Size(338, 452);
            this.ucGridProfitLoss.TabIndex = 0;
            this.ucGridProfitLoss.GridCustomDrawRowValueCell += new UCGridVertical.GridCustomDrawRowValueCellHandler(this.ucGridProfitLoss_GridCustomDrawRowValueCell);
            // 
            // groupControl4
            // 
            this.groupControl4.Controls.Add(this.panel6);
            this.groupControl4.Controls.Add(this.ucGridBondInfo);
            this.groupControl4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupControl4.Location = new System.Drawing.Point(844, 0);
            this.groupControl4.Name = "groupControl4";
            this.groupControl4.Padding = new System.Windows.Forms.Padding(0, 1, 0, 0);
            this.groupControl4.Size = new System.Drawing.Size(126, 476);
            this.groupControl4.TabIndex = 14;
            this.groupControl4.Text = "债券资料";
            // 
            // panel6
            // 
            this.panel6.Controls.Add(this.ucGridCashFlow);
            this.panel6.Controls.Add(this.panel5);
            this.panel6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel6.Location = new System.Drawing.Point(2, 341);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(122, 133);
            this.panel6.TabIndex = 5;
            // 
            // ucGridCashFlow
            // 
            this.ucGridCashFlow.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucGridCashFlow.GridControl = null;
            this.ucGridCashFlow.GridView = null;
            this.ucGridCashFlow.Location = new System.Drawing.Point(0, 22);
            this.ucGridCashFlow.Name = "ucGridCashFlow";
            this.ucGridCashFlow.Size = new System.Drawing.Size(122, 111);
            this.ucGridCashFlow.TabIndex = 0;
            this.ucGridCashFlow.GridCustomColumnDisplayText += new UCGridTableView.GridCustomColumnDisplayTextHandler(this.ucGridCashFlow_GridCustomColumnDisplayText);
            // 
            // splitContainerControl1
            // 
            this.splitContainerControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerControl1.Horizontal = false;
            this.splitContainerControl1.Location = new System.Drawing.Point(0, 27);
            this.splitContainerControl1.Name = "splitContainerControl1";
            this.splitContainerControl1.Panel1.Controls.Add(this.groupControl4);
            this.splitContainerControl1.Panel1.Controls.Add(this.groupControl3);
            this.splitContainerControl1.Panel1.Controls.Add(this.groupControl1);
            this.splitContainerControl1.Panel1.Controls.Add(this.panelControl2);
            this.splitContainerControl1.Panel1.Text = "Panel1";
            this.splitContainerControl1.Panel2.Text = "Panel2";
            this.splitContainerControl1.Size = new System.Drawing.Size(970, 624);
            this.splitContainerControl1.SplitterPosition = 505;
            this.splitContainerControl1.TabIndex = 11;
            this.splitContainerControl1.Text = "splitContainerControl1";
            // 
            // ucGridBondInfo
            // 
            this.ucGridBondInfo.Dock = System.Windows.Forms.DockStyle.Top;
            this.ucGridBondInfo.GridView = null;
            this.ucGridBondInfo.Location = new System.Drawing.Point(2, 23);
            this.ucGridBondInfo.Name = "ucGridBondInfo";
            this.ucGridBondInfo.Size = new System.Drawing.Size(122, 318);
            this.ucGridBondInfo.TabIndex = 6;
            this.ucGridBondInfo.GridViewShowingEditor += new UCGridKeyValue.GridViewShowingEditorHandler(this.ucGridBondInfo_GridViewShowingEditor);
            this.ucGridBondInfo.GridViewCustomRowCellEdit += new UCGridKeyValue.GridViewCustomRowCellEditHandler(this.ucGridBondInfo_GridViewCustomRowCellEdit);
            this.ucGridBondInfo.GridViewCustomDrawCell += new UCGridKeyValue.GridViewCustomDrawCellHandler(this.ucGridBondInfo_GridViewCustomDrawCell);
            // 
            // labelControl5
            // 
            this.labelControl5.Location = new System.Drawing.Point(11, 2);
            this.labelControl5.Name = "labelControl5";
            this.labelControl5.Size = new System.Drawing.Size(80, 13);
            this.labelControl5.TabIndex = 4;
            this.labelControl5.Text = "投资现金流(元)";
            // 
            // panel5
            // 
            this.panel5.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(228)))), ((int)(((byte)(229)))), ((int)(((byte)(233)))));
            this.panel5.Controls.Add(this.labelControl5);
            this.panel5.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel5.Location = new System.Drawing.Point(0, 0);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(122, 22);
            this.panel5.TabIndex = 3;
            // 
            // ucGridTradeSetting
            // 
            this.ucGridTradeSetting.Dock = System.Windows.Forms.DockStyle.Top;
            this.ucGridTradeSetting.ImeMode = System.Windows.Forms.ImeMode.Close;
            this.ucGridTradeSetting.Location = new System.Drawing.Point(2, 50);
            this.ucGridTradeSetting.Name = "ucGridTradeSetting";
            this.ucGridTradeSetting.Size = new System.Drawing.Size(498, 291);
            this.ucGridTradeSetting.TabIndex = 14;
            this.ucGridTradeSetting.GridShowingEditor += new UCGridVertical.GridShowingEditorHandler(this.ucGridTradeSetting_GridShowingEditor);
            this.ucGridTradeSetting.GridCellValueChanged += new UCGridVertical.GridCellValueChangedHandler(this.ucGridTradeSetting_GridCellValueChanged);
            this.ucGridTradeSetting.GridCustomRecordCellEdit += new UCGridVertical.GridCustomRecordCellEditHandler(this.ucGridTradeSetting_GridCustomRecordCellEdit);
            this.ucGridTradeSetting.GridCustomRecordCellEditForEditing += new UCGridVertical.GridCustomRecordCellEditForEditingHandler(this.ucGridTradeSetting_GridCustomRecordCellEditForEditing);
            this.ucGridTradeSetting.GridCustomDrawRowValueCell += new UCGridVertical.GridCustomDrawRowValueCellHandler(this.ucGridTradeSetting_GridCustomDrawRowValueCell);
            this.ucGridTradeSetting.GridHiddenEditor += new UCGridVertical.GridHiddenEditorHandler(this.ucGridTradeSetting_GridHiddenEditor);
            // 
            // HoldingPeriodGainsAnalysisMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainerControl1);
            this.Controls.Add(this.panelControl4);
            this.Name = "HoldingPeriodGainsAnalysisMain";
            this.Size = new System.Drawing.Size(970, 651);
            this.Load += new System.EventHandler(this.HoldingPeriodGainsAnalysisMain_Load);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl4)).EndInit();
            this.panelControl4.ResumeLayout(false);
            this.panelControl4.PerformLayout();
            this.xtraTabPage1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.comboModel.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkTaxes.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonBondCode.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).EndInit();
            this.panelControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textTrade.Properties)).EndInit();
            this.panel3.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textCostRate.Properties)).EndInit();
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl3)).EndInit();
            this.groupControl3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.groupControl4)).EndInit();
            this.groupControl4.ResumeLayout(false);
            this.panel6.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).EndInit();
            this.splitContainerControl1.ResumeLayout(false);
            this.panel5.ResumeLayout(false);
            this.panel5.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
        private CyriTo.EMTabPage xtraTabPage1;
        private UCGridTableView ucGridDayPriceDetial;
        private DevExpress.XtraEditors.PanelControl panelControl2;
        private DevExpress.XtraEditors.SimpleButton buttonCalculate;
        private DevExpress.XtraEditors.SimpleButton buttonSaveResult;
        private DevExpress.XtraEditors.GroupControl groupControl1;
        private System.Windows.Forms.Panel panel3;
        private UCGridVertical ucGridYield;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel4;
        private DevExpress.XtraEditors.LabelControl labelControl6;
        private DevExpress.XtraEditors.TextEdit textCostRate;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private UCGridVertical ucGridTradeSetting;
        private System.Windows.Forms.Panel panel1;
        private DevExpress.XtraEditors.TextEdit textTrade;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.GroupControl groupControl3;
        private UCGridVertical ucGridProfitLoss;
        private DevExpress.XtraEditors.GroupControl groupControl4;
        private System.Windows.Forms.Panel panel6;
        private DevExpress.XtraEditors.PanelControl panelControl4;
        private DevExpress.XtraEditors.LabelControl labelModel;
        private DevExpress.XtraEditors.ComboBoxEdit comboModel;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private DevExpress.XtraEditors.CheckEdit checkTaxes;
        private DevExpress.XtraEditors.ButtonEdit buttonBondCode;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.SplitContainerControl splitContainerControl1;
        private UCGridTableView ucGridCashFlow;
        private System.Windows.Forms.Panel panel5;
        private DevExpress.XtraEditors.LabelControl labelControl5;
        private UCGridKeyValue ucGridBondInfo;
    }
}
