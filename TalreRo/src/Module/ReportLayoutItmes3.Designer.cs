namespace TalreRo.Module
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using LanraVel;
    using TalreRo.Controls;
    using TalreRo.SpecialCommon;
    using TalreRo.CustomControls;
    using System.Collections.Generic;

    public class ReportLayoutItmes3 : SpecialLayoutDetails
    {
        private IContainer components = null;
        private double _splitterPosition = 0.55;
        private DevExpress.XtraEditors.SplitContainerControl splitContainerControl1;
        private TalreRo.CustomControls.SCCompanyLnszie scCompanyLnszie1;
        private IGridControl iGridControl1;

        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing && (this.components != null))
                {
                    this.components.Dispose();
                }
                base.Dispose(disposing);
            }
            catch (Exception exception)
            {
                CommonService.Log(exception);
            }
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager manager = new ComponentResourceManager(typeof(ReportLayoutItmes3));
            this.splitContainerControl1 = new DevExpress.XtraEditors.SplitContainerControl();
            this.scCompanyLnszie1 = new TalreRo.CustomControls.SCCompanyLnszie();
            this.iGridControl1 = new TalreRo.Controls.IGridControl(this.components);
            ((ISupportInitialize) this.splitContainerControl1).BeginInit();
            this.splitContainerControl1.SuspendLayout();
            ((ISupportInitialize) this.iGridControl1).BeginInit();
            base.SuspendLayout();
            this.splitContainerControl1.CollapsePanel = DevExpress.XtraEditors.SplitCollapsePanel.Panel2;
            this.splitContainerControl1.Dock = DockStyle.Fill;
            this.splitContainerControl1.Horizontal = false;
            this.splitContainerControl1.Location = new Point(0, 0);
            this.splitContainerControl1.Name = "splitContainerControl1";
            this.splitContainerControl1.Panel1.Controls.Add(this.iGridControl1);
            this.splitContainerControl1.Panel1.Controls.Add(this.scCompanyLnszie1);
            this.splitContainerControl1.Panel1.Text = "Panel1";
            this.splitContainerControl1.Panel2.Text = "Panel2";
            this.splitContainerControl1.Size = new Size(0x1bb, 0x167);
            this.splitContainerControl1.SplitterPosition = 0xea;
            this.splitContainerControl1.TabIndex = 0;
            this.splitContainerControl1.Text = "splitContainerControl1";
            this.scCompanyLnszie1.Appearance.BackColor = CommonService.SetBackColor();
            this.scCompanyLnszie1.Appearance.Options.UseBackColor = true;
            this.scCompanyLnszie1.BindControls = null;
            this.scCompanyLnszie1.DefaultFilter = (Dictionary<string, object>) manager.GetObject("scCompanyLnszie1.DefaultFilter");
            this.scCompanyLnszie1.Dock = DockStyle.Top;
            this.scCompanyLnszie1.EMName = null;
            this.scCompanyLnszie1.GridControl = null;
            this.scCompanyLnszie1.InitSendTransCode = null;
            this.scCompanyLnszie1.IsShow = true;
            this.scCompanyLnszie1.Location = new Point(0, 0);
            this.scCompanyLnszie1.MainForm = null;
            this.scCompanyLnszie1.Name = "scCompanyLnszie1";
            this.scCompanyLnszie1.ReceiveTransCodes = null;
            this.scCompanyLnszie1.RowCount = 1;
            this.scCompanyLnszie1.SendTransCodes = null;
            this.scCompanyLnszie1.Size = new Size(0x1bb, 0x19);
            this.scCompanyLnszie1.TabIndex = 0;
            this.scCompanyLnszie1.XmlHeight = 0.0;
            this.scCompanyLnszie1.XmlWidth = 0.0;
            this.scCompanyLnszie1.XmlX = 0.0;
            this.scCompanyLnszie1.XmlY = 0.0;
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
            this.iGridControl1.Dock = DockStyle.Fill;
            this.iGridControl1.EMName = null;
            this.iGridControl1.FilterRespond = true;
            this.iGridControl1.FundRemoteCode = null;
            this.iGridControl1.GridColumns = null;
            this.iGridControl1.IntAverage = 0;
            this.iGridControl1.Location = new Point(0, 0x19);
            this.iGridControl1.MainForm = null;
            this.iGridControl1.Name = "iGridControl1";
            this.iGridControl1.NativeRespond = false;
            this.iGridControl1.NeedToGroup = false;
            this.iGridControl1.NeedToInitSendNativeMsg = true;
            this.iGridControl1.NeedToSendMsg = false;
            this.iGridControl1.NeedToSendNativeMsg = true;
            this.iGridControl1.NeedToSendStatic = true;
            this.iGridControl1.NeedToSendTable = true;
            this.iGridControl1.PageCount = 0x1c32c;
            this.iGridControl1.PagingData = null;
            this.iGridControl1.RptRequestConnString = null;
            this.iGridControl1.SerialName = null;
            this.iGridControl1.Size = new Size(0x1bb, 0xd1);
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
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.Controls.Add(this.splitContainerControl1);
            base.Name = "ReportLayoutItmes3";
            base.Size = new Size(0x1bb, 0x167);
            ((ISupportInitialize) this.splitContainerControl1).EndInit();
            this.splitContainerControl1.ResumeLayout(false);
            ((ISupportInitialize) this.iGridControl1).EndInit();
            base.ResumeLayout(false);
        }

        public ReportLayoutItmes3()
        {
            this.InitializeComponent();
            base.SizeChanged += new EventHandler(this.ReportLayoutItmes3SizeChanged);
            this.scCompanyLnszie1.Appearance.BackColor = CommonService.SetBackColor();
        }

        private void ReportLayoutItmes3SizeChanged(object sender, EventArgs e)
        {
            if ((this.ScExplain != null) && this.splitContainerControl1.Panel2.Controls.Contains(this.ScExplain))
            {
                this.splitContainerControl1.SplitterPosition = (int)(base.Height * 0.92);
            }
        }

        protected override void SpecialLayoutDetailsLoad(object sender, EventArgs e)
        {
            this.splitContainerControl1.SplitterPosition = (int)(base.Height * this.SplitterPosition);
            if (base.IsMainTab)
            {
                this.splitContainerControl1.Panel1.Controls.Clear();
                this.ScGridTabGontrols[0].Dock = DockStyle.Fill;
                this.splitContainerControl1.Panel1.Controls.Add(this.ScGridTabGontrols[0]);
                this.FiltersControl.Dock = DockStyle.Top;
                this.FiltersControl.Height = 0x19;
                this.splitContainerControl1.Panel1.Controls.Add(this.FiltersControl);
            }
            int num = 0;
            foreach (Control control in this.FiltersControl.Controls)
            {
                num += control.Width;
            }
            if (num == 0)
            {
                this.FiltersControl.Visible = false;
            }
            this.splitContainerControl1.Panel2.Controls.Clear();
            if (this.EmChartControl != null)
            {
                this.EmChartControl.Dock = DockStyle.Fill;
                this.splitContainerControl1.Panel2.Controls.Add(this.EmChartControl);
            }
            else
            {
                if (this.MacChartControl != null)
                {
                    this.MacChartControl.Dock = DockStyle.Fill;
                    this.splitContainerControl1.Panel2.Controls.Add(this.MacChartControl);
                    return;
                }
                if (this.ScExplain != null)
                {
                    this.splitContainerControl1.SplitterPosition = (int)(base.Height * 0.92);
                    this.ScExplain.Dock = DockStyle.Fill;
                    this.splitContainerControl1.Panel2.Controls.Add(this.ScExplain);
                }
                else
                {
                    if (this.Inventory != null)
                    {
                        this.Inventory.Dock = DockStyle.Fill;
                        this.splitContainerControl1.Panel2.Controls.Add(this.Inventory);
                    }
                    else
                    {
                        if (this.ScImage != null)
                        {
                            this.ScImage.Dock = DockStyle.Fill;
                            this.splitContainerControl1.Panel2.Controls.Add(this.ScImage);
                        }
                        else
                        {
                            if ((this.ScGridTabGontrols != null) && (this.ScGridTabGontrols.Count > 0))
                            {
                                if ((this.ScGridTabGontrols.Count == 1) && base.IsMainTab)
                                {
                                    return;
                                }
                                this.ScGridTabGontrols[this.ScGridTabGontrols.Count - 1].Dock = DockStyle.Fill;
                                this.splitContainerControl1.Panel2.Controls.Add(this.ScGridTabGontrols[this.ScGridTabGontrols.Count - 1]);
                            }
                        }
                    }
                }
            }
        }

        public override IGridControl MainGrid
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

        public override SCCompanyLnszie FiltersControl
        {
            get
            {
                return this.scCompanyLnszie1;
            }
            set
            {
                this.scCompanyLnszie1 = value;
            }
        }

        public override double SplitterPosition
        {
            get
            {
                return this._splitterPosition;
            }
            set
            {
                this._splitterPosition = value;
            }
        }

        public override DevExpress.XtraEditors.SplitContainerControl SplitContainer
        {
            get
            {
                return this.splitContainerControl1;
            }
            set
            {
                this.splitContainerControl1 = value;
            }
        }
    }
}
