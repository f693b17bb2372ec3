namespace TalreRo.Module
{
    partial class ReportLayoutItems3T
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraEditors.SplitContainerControl splitContainerControl1;
        private TalreRo.Controls.SCExplain scExplain1;
        private TalreRo.Controls.IGridControl iGridControl1;
        
        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing && (components != null))
                {
                    components.Dispose();
                }
                base.Dispose(disposing);
            }
            catch(System.Exception ex)
            {
                TalreRo.SpecialCommon.CommonService.Log(ex);
            }

        }
    
        #region 组件设计器生成的代码
    
        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReportLayoutItems3T));
            this.splitContainerControl1 = new DevExpress.XtraEditors.SplitContainerControl();
            this.iGridControl1 = new TalreRo.Controls.IGridControl(this.components);
            this.scExplain1 = new TalreRo.Controls.SCExplain();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).BeginInit();
            this.splitContainerControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.iGridControl1)).BeginInit();
            this.SuspendLayout();
            // 
            // splitContainerControl1
            // 
            this.splitContainerControl1.CollapsePanel = DevExpress.XtraEditors.SplitCollapsePanel.Panel2;
            this.splitContainerControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerControl1.Horizontal = false;
            this.splitContainerControl1.Location = new System.Drawing.Point(0, 0);
            this.splitContainerControl1.Name = "splitContainerControl1";
            // 
            // splitContainerControl1.Panel1
            // 
            this.splitContainerControl1.Panel1.Controls.Add(this.iGridControl1);
            this.splitContainerControl1.Panel1.Controls.Add(this.scExplain1);
            this.splitContainerControl1.Panel1.Text = "Panel1";
            this.splitContainerControl1.Panel2.Text = "Panel2";
            this.splitContainerControl1.Size = new System.Drawing.Size(379, 364);
            this.splitContainerControl1.SplitterPosition = 230;
            this.splitContainerControl1.TabIndex = 0;
            this.splitContainerControl1.Text = "splitContainerControl1";
            // 
            // iGridControl1
            // 
            this.iGridControl1.BlnClientChineseOrder = false;
            this.iGridControl1.BlnCompoundAverage = false;
            this.iGridControl1.BlnCompoundGrowthRate = false;
            this.iGridControl1.BlnFirst = true;
            this.iGridControl1.BlnNativing = false;
            this.iGridControl1.BlnNewRowToColSendToChart = false;
            this.iGridControl1.BlnOverCaption = false;
            this.iGridControl1.BlnRemoteFilterBlock = false;
            this.iGridControl1.BlnRemoteFilterForComp = false;
            this.iGridControl1.BlnRowToColSendToChart = false;
            this.iGridControl1.BlnStarColor = false;
            this.iGridControl1.Block = false;
            this.iGridControl1.BlockColumnName = "SECURITYCODE";
            this.iGridControl1.CacheFileId = null;
            this.iGridControl1.ColumnsAsc = false;
            this.iGridControl1.DataSourceName = null;
            this.iGridControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.iGridControl1.EMName = null;
            this.iGridControl1.FilterRespond = true;
            this.iGridControl1.FundRemoteCode = null;
            this.iGridControl1.GridColumns = null;
            this.iGridControl1.IntAverage = 0;
            this.iGridControl1.Location = new System.Drawing.Point(0, 0);
            this.iGridControl1.MainForm = null;
            this.iGridControl1.Name = "iGridControl1";
            this.iGridControl1.NativeRespond = false;
            this.iGridControl1.NeedToGroup = false;
            this.iGridControl1.NeedToInitSendNativeMsg = true;
            this.iGridControl1.NeedToSendMsg = false;
            this.iGridControl1.NeedToSendNativeMsg = true;
            this.iGridControl1.NeedToSendStatic = true;
            this.iGridControl1.NeedToSendTable = true;
            this.iGridControl1.PageCount = 115500;
            this.iGridControl1.PagingData = null;
            this.iGridControl1.RptRequestConnString = null;
            this.iGridControl1.SerialName = null;
            this.iGridControl1.Size = new System.Drawing.Size(379, 202);
            this.iGridControl1.SquenceNumber = 0;
            this.iGridControl1.State = false;
            this.iGridControl1.StatisticsEngName = null;
            this.iGridControl1.StrAverName = null;
            this.iGridControl1.StrOrderValue = null;
            this.iGridControl1.TabIndex = 0;
            this.iGridControl1.TogetherBandCaption = null;
            this.iGridControl1.TogetherInTopOrEnd = false;
            this.iGridControl1.TogetherName = null;
            this.iGridControl1.UniqueID = 0;
            // 
            // scExplain1
            // 
            this.scExplain1.Appearance.BackColor = TalreRo.SpecialCommon.CommonService.SetBackColor();
            this.scExplain1.Appearance.Options.UseBackColor = true;
            this.scExplain1.BlnRTF = false;
            this.scExplain1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.scExplain1.EMName = null;
            this.scExplain1.Location = new System.Drawing.Point(0, 202);
            this.scExplain1.MainForm = null;
            this.scExplain1.Name = "scExplain1";
            this.scExplain1.ShowInfo = null;
            this.scExplain1.Size = new System.Drawing.Size(379, 28);
            this.scExplain1.TabIndex = 1;
            this.scExplain1.Title = null;
            this.scExplain1.XmlHeight = 0;
            this.scExplain1.XmlWidth = 0;
            this.scExplain1.XmlX = 0;
            this.scExplain1.XmlY = 0;
            // 
            // ReportLayoutItems3T
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainerControl1);
            this.Name = "ReportLayoutItems3T";
            this.Size = new System.Drawing.Size(379, 364);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).EndInit();
            this.splitContainerControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.iGridControl1)).EndInit();
            this.ResumeLayout(false);

        }
    
        #endregion
    }
}
