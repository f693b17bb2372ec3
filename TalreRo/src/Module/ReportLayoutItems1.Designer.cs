using System;
using TalreRo.SpecialCommon;

namespace TalreRo.Module
{
    public class ReportLayoutItems1 : SpecialLayoutDetails
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public ReportLayoutItems1()
        {
            InitializeComponent();
        }

        public override Controls.IGridControl MainGrid
        {
            get
            {
                return this.iGridControl1;
            }
            set
            {
                this.iGridControl1 = value;
            }
        }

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
            catch (Exception error)
            {
                CommonService.Log(error);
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReportLayoutItems1));
            this.iGridControl1 = new TalreRo.Controls.IGridControl(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.iGridControl1)).BeginInit();
            this.SuspendLayout();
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
            this.iGridControl1.Size = new System.Drawing.Size(500, 400);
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
            // ReportLayoutItems1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.iGridControl1);
            this.Name = "ReportLayoutItems1";
            this.Size = new System.Drawing.Size(500, 400);
            ((System.ComponentModel.ISupportInitialize)(this.iGridControl1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private TalreRo.Controls.IGridControl iGridControl1;
    }
}
