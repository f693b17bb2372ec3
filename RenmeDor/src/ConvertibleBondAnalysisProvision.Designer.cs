namespace RenmeDor
{
    partial class ConvertibleBondAnalysisProvision
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;


        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose( bool disposing )
        {
            try
            {
                if(m_StockQuoteTrend!=null)
                {
                    m_StockQuoteTrend.Dispose();
                    m_StockQuoteTrend = null;
                }
                if (m_BondQuoteTrend != null)
                {
                    m_BondQuoteTrend.Dispose();
                    m_BondQuoteTrend = null;
                }
                if (bondLinkStock != null)
                {
                    bondLinkStock.Dispose();
                    bondLinkStock = null;
                }
                if (m_RepositoryMemoExEdit != null)
                {
                    m_RepositoryMemoExEdit.Dispose();
                    m_RepositoryMemoExEdit = null;
                }
                if (tabControlProvision != null)
                {
                    tabControlProvision.Dispose();
                }
                if (xtraTabPage1 != null)
                {
                    xtraTabPage1.Dispose();
                }
                if (xtraTabPage2 != null)
                {
                    xtraTabPage2.Dispose();
                }
                if (xtraTabPage3 != null)
                {
                    xtraTabPage3.Dispose();
                }
                if (xtraTabPage4 != null)
                {
                    xtraTabPage4.Dispose();
                }
                if (xtraTabPage5 != null)
                {
                    xtraTabPage5.Dispose();
                }
                if (xtraTabPageBondStock != null)
                {
                    xtraTabPageBondStock.Dispose();
                }
                if (ucGridProvisionProgress != null)
                {
                    ucGridProvisionProgress.Dispose();
                }
                if (ucGridBackSaleTrack != null)
                {
                    ucGridBackSaleTrack.Dispose();
                }
                if (ucGridRansomTrack != null)
                {
                    ucGridRansomTrack.Dispose();
                }
                if (ucGridCorrectTrack != null)
                {
                    ucGridCorrectTrack.Dispose();
                }
                if (ucGridInterestRate != null)
                {
                    ucGridInterestRate.Dispose();
                }
                if (splitContainerQuotation != null)
                {
                    splitContainerQuotation.Dispose();
                }
                if (emTabPage3 != null)
                {
                    emTabPage3.Dispose();
                }
                if (convertibleBondAnalysisBalanceWarn1 != null)
                {
                    convertibleBondAnalysisBalanceWarn1.Dispose();
                }

                if (disposing && (components != null))
                {
                    components.Dispose();
                }

                base.Dispose(disposing);
            }
            catch (System.Exception ex)
            {
                LanraVel.LogWriter.Write(@"债券", @"初始化错误：" + ex.Message + "\r\n" + ex.StackTrace, LanraVel.LogScope.LogWriterScopeNormal);
            }
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.tabControlProvision = new CyriTo.EMTabControl();
            this.xtraTabPage1 = new CyriTo.EMTabPage();
            this.ucGridProvisionProgress = new RenmeDor.UCGridTableView();
            this.xtraTabPageBondStock = new CyriTo.EMTabPage();
            this.splitContainerQuotation = new DevExpress.XtraEditors.SplitContainerControl();
            this.xtraTabPage2 = new CyriTo.EMTabPage();
            this.ucGridBackSaleTrack = new RenmeDor.UCGridTableView();
            this.xtraTabPage3 = new CyriTo.EMTabPage();
            this.ucGridRansomTrack = new RenmeDor.UCGridTableView();
            this.xtraTabPage4 = new CyriTo.EMTabPage();
            this.ucGridCorrectTrack = new RenmeDor.UCGridTableView();
            this.xtraTabPage5 = new CyriTo.EMTabPage();
            this.ucGridInterestRate = new RenmeDor.UCGridTableView();
            this.emTabPage3 = new CyriTo.EMTabPage();
            this.convertibleBondAnalysisBalanceWarn1 = new RenmeDor.ConvertibleBondAnalysisBalanceWarn();
            ((System.ComponentModel.ISupportInitialize)(this.tabControlProvision)).BeginInit();
            this.tabControlProvision.SuspendLayout();
            this.xtraTabPage1.SuspendLayout();
            this.xtraTabPageBondStock.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerQuotation)).BeginInit();
            this.splitContainerQuotation.SuspendLayout();
            this.xtraTabPage2.SuspendLayout();
            this.xtraTabPage3.SuspendLayout();
            this.xtraTabPage4.SuspendLayout();
            this.xtraTabPage5.SuspendLayout();
            this.emTabPage3.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControlProvision
            // 
            this.tabControlProvision.AlwaysShowClose = false;
            this.tabControlProvision.AlwaysShowMenuGlyph = false;
            this.tabControlProvision.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlProvision.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.tabControlProvision.HeaderPosition = CyriTo.TabHeaderPosition.Bottom;
            this.tabControlProvision.Location = new System.Drawing.Point(0, 0);
            this.tabControlProvision.LockTabControl = false;
            this.tabControlProvision.Name = "tabControlProvision";
            this.tabControlProvision.NewBackColor = System.Drawing.Color.Empty;
            this.tabControlProvision.SelectedTabPage = this.emTabPage3;
            this.tabControlProvision.SelectedTabPageIndex = 6;
            this.tabControlProvision.Size = new System.Drawing.Size(767, 187);
            this.tabControlProvision.TabHeaderStyle = CyriTo.TabHeaderStyle.LineCapRound;
            this.tabControlProvision.TabIndex = 0;
            this.tabControlProvision.TabPages.AddRange(new CyriTo.EMTabPage[] {
            this.xtraTabPageBondStock,
            this.xtraTabPage1,
            this.xtraTabPage2,
            this.xtraTabPage3,
            this.xtraTabPage4,
            this.xtraTabPage5,
            this.emTabPage3});
            this.tabControlProvision.TabPageSelectionChanged += new CyriTo.EMTabPageChangedHandler(this.tabControlProvision_TabPageSelectionChanged);
            // 
            // xtraTabPage1
            // 
            this.xtraTabPage1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.xtraTabPage1.Controls.Add(this.ucGridProvisionProgress);
            this.xtraTabPage1.IsDrawn = true;
            this.xtraTabPage1.Name = "xtraTabPage1";
            this.xtraTabPage1.Size = new System.Drawing.Size(767, 167);
            this.xtraTabPage1.TabIndex = 0;
            this.xtraTabPage1.Text = "条款进度";
            this.xtraTabPage1.Title = "条款进度";
            // 
            // ucGridProvisionProgress
            // 
            this.ucGridProvisionProgress.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucGridProvisionProgress.GridControl = null;
            this.ucGridProvisionProgress.GridView = null;
            this.ucGridProvisionProgress.Location = new System.Drawing.Point(0, 0);
            this.ucGridProvisionProgress.Name = "ucGridProvisionProgress";
            this.ucGridProvisionProgress.Size = new System.Drawing.Size(767, 167);
            this.ucGridProvisionProgress.TabIndex = 0;
            this.ucGridProvisionProgress.GridPopupMenuShowing += new RenmeDor.UCGridTableView.GridPopupMenuShowingHandler(this.ucGridProvisionProgress_GridPopupMenuShowing);
            // 
            // xtraTabPageBondStock
            // 
            this.xtraTabPageBondStock.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.xtraTabPageBondStock.Controls.Add(this.splitContainerQuotation);
            this.xtraTabPageBondStock.IsDrawn = true;
            this.xtraTabPageBondStock.Name = "xtraTabPageBondStock";
            this.xtraTabPageBondStock.Size = new System.Drawing.Size(767, 167);
            this.xtraTabPageBondStock.TabIndex = 5;
            this.xtraTabPageBondStock.Text = "债股走势对照";
            this.xtraTabPageBondStock.Title = "债股走势对照";
            // 
            // splitContainerQuotation
            // 
            this.splitContainerQuotation.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerQuotation.FixedPanel = DevExpress.XtraEditors.SplitFixedPanel.None;
            this.splitContainerQuotation.Location = new System.Drawing.Point(0, 0);
            this.splitContainerQuotation.Name = "splitContainerQuotation";
            this.splitContainerQuotation.Panel1.Text = "Panel1";
            this.splitContainerQuotation.Panel2.Text = "Panel2";
            this.splitContainerQuotation.Size = new System.Drawing.Size(767, 167);
            this.splitContainerQuotation.SplitterPosition = 381;
            this.splitContainerQuotation.TabIndex = 0;
            this.splitContainerQuotation.Text = "splitContainerControl1";
            // 
            // xtraTabPage2
            // 
            this.xtraTabPage2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.xtraTabPage2.Controls.Add(this.ucGridBackSaleTrack);
            this.xtraTabPage2.IsDrawn = true;
            this.xtraTabPage2.Name = "xtraTabPage2";
            this.xtraTabPage2.Size = new System.Drawing.Size(767, 167);
            this.xtraTabPage2.TabIndex = 1;
            this.xtraTabPage2.Text = "回售条款跟踪";
            this.xtraTabPage2.Title = "回售条款跟踪";
            // 
            // ucGridBackSaleTrack
            // 
            this.ucGridBackSaleTrack.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucGridBackSaleTrack.GridControl = null;
            this.ucGridBackSaleTrack.GridView = null;
            this.ucGridBackSaleTrack.Location = new System.Drawing.Point(0, 0);
            this.ucGridBackSaleTrack.Name = "ucGridBackSaleTrack";
            this.ucGridBackSaleTrack.Size = new System.Drawing.Size(767, 167);
            this.ucGridBackSaleTrack.TabIndex = 0;
            this.ucGridBackSaleTrack.GridPopupMenuShowing += new RenmeDor.UCGridTableView.GridPopupMenuShowingHandler(this.ucGridBackSaleTrack_GridPopupMenuShowing);
            this.ucGridBackSaleTrack.GridCustomColumnDisplayText += new RenmeDor.UCGridTableView.GridCustomColumnDisplayTextHandler(this.ucGridBackSaleTrack_GridCustomColumnDisplayText);
            // 
            // xtraTabPage3
            // 
            this.xtraTabPage3.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.xtraTabPage3.Controls.Add(this.ucGridRansomTrack);
            this.xtraTabPage3.IsDrawn = true;
            this.xtraTabPage3.Name = "xtraTabPage3";
            this.xtraTabPage3.Size = new System.Drawing.Size(767, 167);
            this.xtraTabPage3.TabIndex = 2;
            this.xtraTabPage3.Text = "赎回条款跟踪";
            this.xtraTabPage3.Title = "赎回条款跟踪";
            // 
            // ucGridRansomTrack
            // 
            this.ucGridRansomTrack.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucGridRansomTrack.GridControl = null;
            this.ucGridRansomTrack.GridView = null;
            this.ucGridRansomTrack.Location = new System.Drawing.Point(0, 0);
            this.ucGridRansomTrack.Name = "ucGridRansomTrack";
            this.ucGridRansomTrack.Size = new System.Drawing.Size(767, 167);
            this.ucGridRansomTrack.TabIndex = 0;
            this.ucGridRansomTrack.GridPopupMenuShowing += new RenmeDor.UCGridTableView.GridPopupMenuShowingHandler(this.ucGridRansomTrack_GridPopupMenuShowing);
            this.ucGridRansomTrack.GridCustomColumnDisplayText += new RenmeDor.UCGridTableView.GridCustomColumnDisplayTextHandler(this.ucGridRansomTrack_GridCustomColumnDisplayText);
            // 
            // xtraTabPage4
            // 
            this.xtraTabPage4.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.xtraTabPage4.Controls.Add(this.ucGridCorrectTrack);
            this.xtraTabPage4.IsDrawn = true;
            this.xtraTabPage4.Name = "xtraTabPage4";
            this.xtraTabPage4.Size = new System.Drawing.Size(767, 167);
            this.xtraTabPage4.TabIndex = 3;
            this.xtraTabPage4.Text = "修正条款跟踪";
            this.xtraTabPage4.Title = "修正条款跟踪";
            // 
            // ucGridCorrectTrack
            // 
            this.ucGridCorrectTrack.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucGridCorrectTrack.GridControl = null;
            this.ucGridCorrectTrack.GridView = null;
            this.ucGridCorrectTrack.Location = new System.Drawing.Point(0, 0);
            this.ucGridCorrectTrack.Name = "ucGridCorrectTrack";
            this.ucGridCorrectTrack.Size = new System.Drawing.Size(767, 167);
            this.ucGridCorrectTrack.TabIndex = 0;
            this.ucGridCorrectTrack.GridPopupMenuShowing += new RenmeDor.UCGridTableView.GridPopupMenuShowingHandler(this.ucGridCorrectTrack_GridPopupMenuShowing);
            this.ucGridCorrectTrack.GridCustomColumnDisplayText += new RenmeDor.UCGridTableView.GridCustomColumnDisplayTextHandler(this.ucGridCorrectTrack_GridCustomColumnDisplayText);
            // 
            // xtraTabPage5
            // 
            this.xtraTabPage5.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.xtraTabPage5.Controls.Add(this.ucGridInterestRate);
            this.xtraTabPage5.IsDrawn = true;
            this.xtraTabPage5.Name = "xtraTabPage5";
            this.xtraTabPage5.Size = new System.Drawing.Size(767, 167);
            this.xtraTabPage5.TabIndex = 4;
            this.xtraTabPage5.Text = "利率条款";
            this.xtraTabPage5.Title = "利率条款";
            // 
            // ucGridInterestRate
            // 
            this.ucGridInterestRate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucGridInterestRate.GridControl = null;
            this.ucGridInterestRate.GridView = null;
            this.ucGridInterestRate.Location = new System.Drawing.Point(0, 0);
            this.ucGridInterestRate.Name = "ucGridInterestRate";
            this.ucGridInterestRate.Size = new System.Drawing.Size(767, 167);
            this.ucGridInterestRate.TabIndex = 0;
            this.ucGridInterestRate.GridPopupMenuShowing += new RenmeDor.UCGridTableView.GridPopupMenuShowingHandler(this.ucGridInterestRate_GridPopupMenuShowing);
            this.ucGridInterestRate.GridCustomColumnDisplayText += new RenmeDor.UCGridTableView.GridCustomColumnDisplayTextHandler(this.ucGridInterestRate_GridCustomColumnDisplayText);
            // 
            // emTabPage3
            // 
            this.emTabPage3.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.emTabPage3.Controls.Add(this.convertibleBondAnalysisBalanceWarn1);
            this.emTabPage3.IsDrawn = true;
            this.emTabPage3.Name = "emTabPage3";
            this.emTabPage3.Selected = true;
            this.emTabPage3.Size = new System.Drawing.Size(767, 167);
            this.emTabPage3.TabIndex = 6;
            this.emTabPage3.Text = "余额提醒";
            this.emTabPage3.Title = "余额提醒";
            // 
            // convertibleBondAnalysisBalanceWarn1
            // 
            this.convertibleBondAnalysisBalanceWarn1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.convertibleBondAnalysisBalanceWarn1.Location = new System.Drawing.Point(0, 0);
            this.convertibleBondAnalysisBalanceWarn1.Name = "convertibleBondAnalysisBalanceWarn1";
            this.convertibleBondAnalysisBalanceWarn1.Size = new System.Drawing.Size(767, 167);
            this.convertibleBondAnalysisBalanceWarn1.TabIndex = 0;
            // 
            // ConvertibleBondAnalysisProvision
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tabControlProvision);
            this.Name = "ConvertibleBondAnalysisProvision";
            this.Size = new System.Drawing.Size(767, 187);
            this.Load += new System.EventHandler(this.ConvertibleBondAnalysisProvision_Load);
            ((System.ComponentModel.ISupportInitialize)(this.tabControlProvision)).EndInit();
            this.tabControlProvision.ResumeLayout(false);
            this.xtraTabPage1.ResumeLayout(false);
            this.xtraTabPageBondStock.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerQuotation)).EndInit();
            this.splitContainerQuotation.ResumeLayout(false);
            this.xtraTabPage2.ResumeLayout(false);
            this.xtraTabPage3.ResumeLayout(false);
            this.xtraTabPage4.ResumeLayout(false);
            this.xtraTabPage5.ResumeLayout(false);
            this.emTabPage3.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        private CyriTo.EMTabControl tabControlProvision;
        private CyriTo.EMTabPage xtraTabPage1;
        private CyriTo.EMTabPage xtraTabPage2;
        private CyriTo.EMTabPage xtraTabPage3;
        private CyriTo.EMTabPage xtraTabPage4;
        private CyriTo.EMTabPage xtraTabPage5;
        private CyriTo.EMTabPage xtraTabPageBondStock;
        private RenmeDor.UCGridTableView ucGridProvisionProgress;
        private RenmeDor.UCGridTableView ucGridBackSaleTrack;
        private RenmeDor.UCGridTableView ucGridRansomTrack;
        private RenmeDor.UCGridTableView ucGridCorrectTrack;
        private RenmeDor.UCGridTableView ucGridInterestRate;
        private DevExpress.XtraEditors.SplitContainerControl splitContainerQuotation;
        private CyriTo.EMTabPage emTabPage3;
        private RenmeDor.ConvertibleBondAnalysisBalanceWarn convertibleBondAnalysisBalanceWarn1;
    }
}
