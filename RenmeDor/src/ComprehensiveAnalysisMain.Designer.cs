namespace RenmeDor
{
    partial class ComprehensiveAnalysisMain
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
                if (this.tabControlBond != null)
                {
                    this.tabControlBond.Dispose();
                }
                if (this.tabPageFixedBond != null)
                {
                    this.tabPageFixedBond.Dispose();
                }
                if (this.tabPageFloatingBond != null)
                {
                    this.tabPageFloatingBond.Dispose();
                }
                if (this.tabPageIncludingBond != null)
                {
                    this.tabPageIncludingBond.Dispose();
                }
                if (this.analysisFixedBond != null)
                {
                    this.analysisFixedBond.Dispose();
                }
                if (this.analysisFloatingBond != null)
                {
                    this.analysisFloatingBond.Dispose();
                }
                if (this.analysisIncludingBond != null)
                {
                    this.analysisIncludingBond.Dispose();
                }

                if (disposing && (components != null))
                {
                    components.Dispose();
                }
                base.Dispose(disposing);
            }
            catch (System.Exception ex)
            {
                LanraVel.LogWriter.Write("债券", "初始化错误：" + ex.Message + "\r\n" + ex.StackTrace, LanraVel.LogScope.Error);
            }
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.tabControlBond = new CyriTo.EMTabControl();
            this.tabPageFixedBond = new CyriTo.EMTabPage();
            this.analysisFixedBond = new RenmeDor.ComprehensiveAnalysisFixedBond();
            this.tabPageFloatingBond = new CyriTo.EMTabPage();
            this.analysisFloatingBond = new RenmeDor.ComprehensiveAnalysisFloatingBond();
            this.tabPageIncludingBond = new CyriTo.EMTabPage();
            this.analysisIncludingBond = new RenmeDor.ComprehensiveAnalysisIncludingBond();
            ((System.ComponentModel.ISupportInitialize)(this.tabControlBond)).BeginInit();
            this.tabControlBond.SuspendLayout();
            this.tabPageFixedBond.SuspendLayout();
            this.tabPageFloatingBond.SuspendLayout();
            this.tabPageIncludingBond.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControlBond
            // 
            this.tabControlBond.AlwaysShowClose = false;
            this.tabControlBond.AlwaysShowMenuGlyph = false;
            this.tabControlBond.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlBond.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.tabControlBond.HeaderPosition = CyriTo.TabHeaderPosition.Top;
            this.tabControlBond.Location = new System.Drawing.Point(0, 0);
            this.tabControlBond.Name = "tabControlBond";
            this.tabControlBond.Size = new System.Drawing.Size(987, 512);
            this.tabControlBond.TabHeaderStyle = CyriTo.TabHeaderStyle.Text;
            // 
            // tabPageFixedBond
            // 
            this.tabPageFixedBond.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.tabPageFixedBond.Controls.Add(this.analysisFixedBond);
            this.tabPageFixedBond.IsDrawn = true;
            this.tabPageFixedBond.Name = "tabPageFixedBond";
            this.tabPageFixedBond.Selected = true;
            this.tabPageFixedBond.Size = new System.Drawing.Size(985, 492);
            this.tabPageFixedBond.TabIndex = 0;
            this.tabPageFixedBond.Text = "固息债";
            this.tabPageFixedBond.Title = "固息债";
            // 
            // analysisFixedBond
            // 
            this.analysisFixedBond.Dock = System.Windows.Forms.DockStyle.Fill;
            this.analysisFixedBond.Location = new System.Drawing.Point(0, 0);
            this.analysisFixedBond.Name = "analysisFixedBond";
            this.analysisFixedBond.Size = new System.Drawing.Size(985, 492);
            this.analysisFixedBond.TabIndex = 0;
            this.analysisFixedBond.BondTypeChanged += new RenmeDor.ComprehensiveAnalysisFixedBond.BondTypeChangedHandler(this.analysisFixedBond_BondTypeChanged);
            // 
            // tabPageFloatingBond
            // 
            this.tabPageFloatingBond.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.tabPageFloatingBond.IsDrawn = true;
            this.tabPageFloatingBond.Name = "tabPageFloatingBond";
            this.tabPageFloatingBond.Size = new System.Drawing.Size(985, 492);
            this.tabPageFloatingBond.TabIndex = 1;
            this.tabPageFloatingBond.Text = "浮息债";
            this.tabPageFloatingBond.Title = "浮息债";
            // 
            // analysisFloatingBond
            // 
            this.analysisFloatingBond.Dock = System.Windows.Forms.DockStyle.Fill;
            this.analysisFloatingBond.Location = new System.Drawing.Point(0, 0);
            this.analysisFloatingBond.Name = "analysisFloatingBond";
            this.analysisFloatingBond.Size = new System.Drawing.Size(985, 492);
            this.analysisFloatingBond.TabIndex = 0;
            this.analysisFloatingBond.BondTypeChanged += new RenmeDor.ComprehensiveAnalysisFloatingBond.BondTypeChangedHandler(this.analysisFloatingBond_BondTypeChanged);
            // 
            // tabPageIncludingBond
            // 
            this.tabPageIncludingBond.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.tabPageIncludingBond.IsDrawn = true;
            this.tabPageIncludingBond.Name = "tabPageIncludingBond";
            this.tabPageIncludingBond.Size = new System.Drawing.Size(985, 492);
            this.tabPageIncludingBond.TabIndex = 2;
            this.tabPageIncludingBond.Text = "含期权债券";
            this.tabPageIncludingBond.Title = "含期权债券";
            // 
            // analysisIncludingBond
            // 
            this.analysisIncludingBond.Dock = System.Windows.Forms.DockStyle.Fill;
            this.analysisIncludingBond.Location = new System.Drawing.Point(0, 0);
            this.analysisIncludingBond.Name = "analysisIncludingBond";
            this.analysisIncludingBond.Size = new System.Drawing.Size(985, 492);
            this.analysisIncludingBond.TabIndex = 0;
            this.analysisIncludingBond.BondTypeChanged += new RenmeDor.ComprehensiveAnalysisIncludingBond.BondTypeChangedHandler(this.analysisIncludingBond_BondTypeChanged);
            this.tabControlBond.AddTab(this.tabPageFixedBond, true);
            this.tabControlBond.AddTab(this.tabPageFloatingBond, false);
            this.tabControlBond.AddTab(this.tabPageIncludingBond, false);
            // 
            // ComprehensiveAnalysisMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tabControlBond);
            this.Name = "ComprehensiveAnalysisMain";
            this.Size = new System.Drawing.Size(987, 512);
            this.Load += new System.EventHandler(this.ComprehensiveAnalysisMain_Load);
            ((System.ComponentModel.ISupportInitialize)(this.tabControlBond)).EndInit();
            this.tabControlBond.ResumeLayout(false);
            this.tabPageFixedBond.ResumeLayout(false);
            this.tabPageFloatingBond.ResumeLayout(false);
            this.tabPageIncludingBond.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private CyriTo.EMTabControl tabControlBond;
        private CyriTo.EMTabPage tabPageFixedBond;
        private CyriTo.EMTabPage tabPageFloatingBond;
        private CyriTo.EMTabPage tabPageIncludingBond;
        private ComprehensiveAnalysisFixedBond analysisFixedBond;
        private ComprehensiveAnalysisFloatingBond analysisFloatingBond;
        private ComprehensiveAnalysisIncludingBond analysisIncludingBond;
    }
}
