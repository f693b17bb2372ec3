using DevExpress.XtraEditors;
using TalreRo.Common;
using TalreRo.Controls;
using TalreRo.CustomControls;
using TalreRo.SpecialCommon;

namespace TalreRo.Module
{
    partial class ReportLayoutItems2
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private SCCompanyLnszie scCompanyLnszie1;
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
            catch (System.Exception ex)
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReportLayoutItems2));
            this.scCompanyLnszie1 = new TalreRo.CustomControls.SCCompanyLnszie();
            this.iGridControl1 = new TalreRo.Controls.IGridControl(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.iGridControl1)).BeginInit();
            this.SuspendLayout();
            // 
            // scCompanyLnszie1
            // 
            this.scCompanyLnszie1.Appearance.BackColor = TalreRo.SpecialCommon.CommonService.SetBackColor();
            this.scCompanyLnszie1.Appearance.Options.UseBackColor = true;
            this.scCompanyLnszie1.BindControls = null;
            this.scCompanyLnszie1.DefaultFilter = ((System.Collections.Generic.Dictionary<string, object>)(resources.GetObject("scCompanyLnszie1.DefaultFilter")));
            this.scCompanyLnszie1.Dock = System.Windows.Forms.DockStyle.Top;
            this.scCompanyLnszie1.EMName = null;
            this.scCompanyLnszie1.GridControl = null;
            this.scCompanyLnszie1.InitSendTransCode = null;
            this.scCompanyLnszie1.IsShow = true;
            this.scCompanyLnszie1.Location = new System.Drawing.Point(0, 0);
            this.scCompanyLnszie1.MainForm = null;
            this.scCompanyLnszie1.Name = "scCompanyLnszie1";
            this.scCompanyLnszie1.ReceiveTransCodes = null;
            this.scCompanyLnszie1.RowCount = 1;
            this.scCompanyLnszie1.SendTransCodes = null;
            this.scCompanyLnszie1.Size = new System.Drawing.Size(545, 25);
            this.scCompanyLnszie1.TabIndex = 0;
            this.scCompanyLnszie1.XmlHeight = 0;
            this.scCompanyLnszie1.XmlWidth = 0;
            this.scCompanyLnszie1.XmlX = 0;
            this.scCompanyLnszie1.XmlY = 0;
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
            this.iGridControl1.Location = new System.Drawing.Point(0, 25);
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
            this.iGridControl1.Size = new System.Drawing.Size(545, 366);
            this.iGridControl1.SquenceNumber = 0;
            this.iGridControl1.State = false;
            this.iGridControl1.StatisticsEngName = null;
            this.iGridControl1.StrAverName = null;
            this.iGridControl1.StrOrderValue = null;
            this.iGridControl1.TabIndex = 1;
            this.iGridControl1.TogetherBandCaption = null;
            this.iGridControl1.TogetherInTopOrEnd = false;
            this.iGridControl1.TogetherName = null;
            this.iGridControl1.UniqueID = 0;
            // 
            // ReportLayoutItems2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.iGridControl1);
            this.Controls.Add(this.scCompanyLnszie1);
            this.Name = "ReportLayoutItems2";
            this.Size = new System.Drawing.Size(545, 391);
            ((System.ComponentModel.ISupportInitialize)(this.iGridControl1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        public ReportLayoutItems2()
        {
            InitializeComponent();
            scCompanyLnszie1.Appearance.BackColor = TalreRo.SpecialCommon.CommonService.SetBackColor();
        }


        /// <summary>
        /// 专题页布局控件加载
        /// </summary>
        protected override  void SpecialLayoutDetailsLoad(object sender, System.EventArgs e) 
        {
            int count = 0;

            foreach (System.Windows.Forms.Control c in FiltersControl.Controls)
            {
                 count += c.Width;
            }
            if (count==0)
            ((System.Windows.Forms.Control)FiltersControl).Visible = false;
        }

        /// <summary>
        /// 主控件 网格
        /// </summary>
        public override IGridControl MainGrid
        {
            get { return iGridControl1; }
            set { iGridControl1 = value;}
        }

        /// <summary>
        /// 选择控件
        /// </summary>
        public override SCCompanyLnszie FiltersControl
        {
            get { return scCompanyLnszie1; }
            set { scCompanyLnszie1 = value; }
        }
    }
}
