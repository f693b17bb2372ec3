/*
 * Builds a report panel with a vertical split. The upper pane holds a filter bar, a grid and a
 * note. After load, the lower pane hosts at most one optional control, and a second note sits
 * docked under the split. The overridden properties return the controls built in
 * InitializeComponent, and the setters let the grid, filter bar and split container be replaced.
 * On load the splitter is placed from a stored height fraction and the lower pane is refilled,
 * while each resize pins the filter bar and upper note to fixed heights.
 */
using System;
using System.ComponentModel;
using DevExpress.XtraEditors;
using TalreRo.Controls;
using TalreRo.CustomControls;
using TalreRo.SpecialCommon;

namespace TalreRo.Module
{
    /// <summary>
    /// Report panel with a filter bar, a grid and a note in the upper pane, and a second note
    /// docked below the split.
    /// </summary>
    public class EmReprotLayoutItems5 : SpecialLayoutDetails
    {
        public EmReprotLayoutItems5()
        {
            InitializeComponent();
            // Each resize reasserts the filter bar and note heights, so layout changes cannot
            // stretch them.
            SizeChanged += EmReprotLayoutItems4SizeChanged;
            // Runs after InitializeComponent so the shared back color replaces the designer color.
            FiltersControl.Appearance.BackColor = CommonService.SetBackColor();
        }

        /// <summary>
        /// The setter, like the other setters below, only swaps the reference returned here. The
        /// control hosted in the upper pane stays the one built in InitializeComponent.
        /// </summary>
        public override IGridControl MainGrid
        {
            get { return iGridControl1; }
            set { iGridControl1 = value; }
        }

        public override SCCompanyLnszie FiltersControl
        {
            get { return scCompanyLnszie1; }
            set { scCompanyLnszie1 = value; }
        }

        public override SCExplain ScExplain
        {
            get { return scExplain1; }
        }

        public override SCExplain ScExplain2
        {
            get { return scExplain2; }
        }

        /// <summary>
        /// Stored as a fraction of the panel height and read only by the load handler, so a new
        /// value moves the splitter only on the next load.
        /// </summary>
        public override double SplitterPosition
        {
            get { return _splitterPosition; }
            set { _splitterPosition = value; }
        }

        public override SplitContainerControl SplitContainer
        {
            get { return splitContainerControl1; }
            set { splitContainerControl1 = value; }
        }

        /// <summary>
        /// Sets the filter bar to 25 and the upper note to 14 pixels, smaller than the 29 and 23
        /// pixels the designer gives them. Both go through the overridden properties, so a replaced
        /// filter bar is the one resized.
        /// </summary>
        private void EmReprotLayoutItems4SizeChanged(object sender, EventArgs e)
        {
            FiltersControl.Height = 25;
            ScExplain.Height = 14;
        }

        protected override void SpecialLayoutDetailsLoad(object sender, EventArgs e)
        {
            // SplitterPosition is a fraction of the panel height; at 415 pixels, 0.55 gives
            // 228.25, truncated to 228.
            splitContainerControl1.SplitterPosition = (int) (Height*SplitterPosition);
            // Clearing first keeps repeated loads from stacking hosted controls in the lower pane.
            splitContainerControl1.Panel2.Controls.Clear();
            // Only the first non-null candidate in this order is hosted.
            if (EmChartControl != null)
            {
                EmChartControl.Dock = System.Windows.Forms.DockStyle.Fill;
                splitContainerControl1.Panel2.Controls.Add(EmChartControl);
            }
            else if (MacChartControl != null)
            {
                MacChartControl.Dock = System.Windows.Forms.DockStyle.Fill;
                splitContainerControl1.Panel2.Controls.Add(MacChartControl);
            }
            else if (Inventory != null)
            {
                Inventory.Dock = System.Windows.Forms.DockStyle.Fill;
                splitContainerControl1.Panel2.Controls.Add(Inventory);
            }
            else if (ScImage != null)
            {
                ScImage.Dock = System.Windows.Forms.DockStyle.Fill;
                splitContainerControl1.Panel2.Controls.Add(ScImage);
            }
            else if (ScGridTabGontrols != null && ScGridTabGontrols.Count > 0)
            {
                ScGridTabGontrols[0].Dock = System.Windows.Forms.DockStyle.Fill;
                splitContainerControl1.Panel2.Controls.Add(ScGridTabGontrols[0]);
            }
        }

        /// <summary>
        /// Any exception while disposing is logged and swallowed, so Dispose never throws. If
        /// components.Dispose throws, base.Dispose is skipped.
        /// </summary>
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
            catch (Exception ex)
            {
                CommonService.Log(ex);
            }
        }

        #region 自动生成

        private System.ComponentModel.IContainer components;
        private SplitContainerControl splitContainerControl1;
        private SCExplain scExplain1;
        private SCCompanyLnszie scCompanyLnszie1;
        private IGridControl iGridControl1;
        private SCExplain scExplain2;
        /// <summary>
        /// Default height fraction read by the load handler through SplitterPosition.
        /// </summary>
        private double _splitterPosition = 0.55;

        /// <summary>
        /// Docking is applied in reverse order of adding. scExplain2 is added last, so it takes the
        /// bottom strip before the split fills the rest. In the upper pane, the filter bar and the
        /// note claim their edges before the grid fills what remains. The filter bar's default
        /// filter is loaded from the class's resource file.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources =
                new System.ComponentModel.ComponentResourceManager(typeof (EmReprotLayoutItems5));
            splitContainerControl1 = new SplitContainerControl();
            iGridControl1 = new IGridControl(components);
            scCompanyLnszie1 = new SCCompanyLnszie();
            scExplain1 = new SCExplain();
            scExplain2 = new SCExplain();
            ((System.ComponentModel.ISupportInitialize) (SplitContainerControl)).BeginInit();
            SplitContainerControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize) (splitContainerControl1)).BeginInit();
            splitContainerControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize) (iGridControl1)).BeginInit();
            SuspendLayout();
            // 
            // scExplain2
            // 
            scExplain2.Appearance.BackColor = System.Drawing.Color.FromArgb(((int) (((byte) (227)))),
                                                                            ((int) (((byte) (229)))),
                                                                            ((int) (((byte) (232)))));
            scExplain2.Appearance.Options.UseBackColor = true;
            scExplain2.BlnRTF = false;
            scExplain2.Dock = System.Windows.Forms.DockStyle.Bottom;
            scExplain2.EMName = null;
            scExplain2.Location = new System.Drawing.Point(0, 387);
            scExplain2.MainForm = null;
            scExplain2.Name = "scExplain2";
            scExplain2.ShowInfo = null;
            scExplain2.Size = new System.Drawing.Size(547, 23);
            scExplain2.TabIndex = 1;
            scExplain2.Title = null;
            scExplain2.XmlHeight = 0D;
            scExplain2.XmlWidth = 0D;
            scExplain2.XmlX = 0D;
            scExplain2.XmlY = 0D;
            // 
            // splitContainerControl1
            // 
            splitContainerControl1.CollapsePanel = SplitCollapsePanel.Panel2;
            splitContainerControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            splitContainerControl1.Horizontal = false;
            splitContainerControl1.Location = new System.Drawing.Point(0, 0);
            splitContainerControl1.Name = "splitContainerControl1";
            splitContainerControl1.Panel1.Controls.Add(iGridControl1);
            splitContainerControl1.Panel1.Controls.Add(scCompanyLnszie1);
            splitContainerControl1.Panel1.Controls.Add(scExplain1);
            splitContainerControl1.Panel1.Text = "Panel1";
            splitContainerControl1.Panel2.Text = "Panel2";
            splitContainerControl1.Size = new System.Drawing.Size(547, 392);
            splitContainerControl1.SplitterPosition = 255;
            splitContainerControl1.TabIndex = 0;
            splitContainerControl1.Text = "splitContainerControl1";
            // 
            // iGridControl1
            // 
            iGridControl1.BlnClientChineseOrder = false;
            iGridControl1.BlnCompoundAverage = false;
            iGridControl1.BlnCompoundGrowthRate = false;
            iGridControl1.BlnFirst = true;
            iGridControl1.BlnNativing = false;
            iGridControl1.BlnNewRowToColSendToChart = false;
            iGridControl1.BlnOverCaption = false;
            iGridControl1.BlnRemoteFilterBlock = false;
            iGridControl1.BlnRemoteFilterForComp = false;
            iGridControl1.BlnRowToColSendToChart = false;
            iGridControl1.BlnStarColor = false;
            iGridControl1.Block = false;
            iGridControl1.BlockColumnName = "SECURITYCODE";
            iGridControl1.CacheFileId = null;
            iGridControl1.ColumnsAsc = false;
            iGridControl1.DataSourceName = null;
            iGridControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            iGridControl1.EMName = null;
            iGridControl1.FilterRespond = true;
            iGridControl1.FundRemoteCode = null;
            iGridControl1.GridColumns = null;
            iGridControl1.IntAverage = 0;
            iGridControl1.Location = new System.Drawing.Point(0, 29);
            iGridControl1.MainForm = null;
            iGridControl1.Name = "iGridControl1";
            iGridControl1.NativeRespond = false;
            iGridControl1.NeedToGroup = false;
            iGridControl1.NeedToInitSendNativeMsg = true;
            iGridControl1.NeedToSendMsg = false;
            iGridControl1.NeedToSendNativeMsg = true;
            iGridControl1.NeedToSendStatic = true;
            iGridControl1.NeedToSendTable = true;
            iGridControl1.PageCount = 115500;
            iGridControl1.PagingData = null;
            iGridControl1.RptRequestConnString = null;
            iGridControl1.SerialName = null;
            iGridControl1.Size = new System.Drawing.Size(547, 203);
            iGridControl1.SquenceNumber = 0;
            iGridControl1.State = false;
            iGridControl1.StatisticsEngName = null;
            iGridControl1.StrAverName = null;
            iGridControl1.StrOrderValue = null;
            iGridControl1.TabIndex = 4;
            iGridControl1.TogetherBandCaption = null;
            iGridControl1.TogetherInTopOrEnd = false;
            iGridControl1.TogetherName = null;
            iGridControl1.UniqueID = 0;
            // 
            // scCompanyLnszie1
            // 
            scCompanyLnszie1.Appearance.BackColor = System.Drawing.Color.FromArgb(((int) (((byte) (227)))),
                                                                                  ((int) (((byte) (229)))),
                                                                                  ((int) (((byte) (232)))));
            scCompanyLnszie1.Appearance.Options.UseBackColor = true;
            scCompanyLnszie1.BindControls = null;
            scCompanyLnszie1.DefaultFilter =
                ((System.Collections.Generic.Dictionary<string, object>)
                 (resources.GetObject("scCompanyLnszie1.DefaultFilter")));
            scCompanyLnszie1.Dock = System.Windows.Forms.DockStyle.Top;
            scCompanyLnszie1.EMName = null;
            scCompanyLnszie1.GridControl = null;
            scCompanyLnszie1.InitSendTransCode = null;
            scCompanyLnszie1.IsShow = true;
            scCompanyLnszie1.Location = new System.Drawing.Point(0, 0);
            scCompanyLnszie1.MainForm = null;
            scCompanyLnszie1.Name = "scCompanyLnszie1";
            scCompanyLnszie1.ReceiveTransCodes = null;
            scCompanyLnszie1.RowCount = 1;
            scCompanyLnszie1.SendTransCodes = null;
            scCompanyLnszie1.Size = new System.Drawing.Size(547, 29);
            scCompanyLnszie1.TabIndex = 3;
            scCompanyLnszie1.XmlHeight = 0D;
            scCompanyLnszie1.XmlWidth = 0D;
            scCompanyLnszie1.XmlX = 0D;
            scCompanyLnszie1.XmlY = 0D;
            // 
            // scExplain1
            // 
            scExplain1.Appearance.BackColor = System.Drawing.Color.FromArgb(((int) (((byte) (227)))),
                                                                            ((int) (((byte) (229)))),
                                                                            ((int) (((byte) (232)))));
            scExplain1.Appearance.Options.UseBackColor = true;
            scExplain1.BlnRTF = false;
            scExplain1.Dock = System.Windows.Forms.DockStyle.Bottom;
            scExplain1.EMName = null;
            scExplain1.Location = new System.Drawing.Point(0, 232);
            scExplain1.MainForm = null;
            scExplain1.Name = "scExplain1";
            scExplain1.ShowInfo = null;
            scExplain1.Size = new System.Drawing.Size(547, 23);
            scExplain1.TabIndex = 2;
            scExplain1.Title = null;
            scExplain1.XmlHeight = 0D;
            scExplain1.XmlWidth = 0D;
            scExplain1.XmlX = 0D;
            scExplain1.XmlY = 0D;
            // 
            // EmReprotLayoutItems5
            // 
            Appearance.BackColor = System.Drawing.Color.FromArgb(((int) (((byte) (227)))), ((int) (((byte) (229)))),
                                                                 ((int) (((byte) (232)))));
            Appearance.Options.UseBackColor = true;
            AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(splitContainerControl1);
            Controls.Add(scExplain2);
            Name = "EmReprotLayoutItems5";
            Size = new System.Drawing.Size(547, 415);
            ((System.ComponentModel.ISupportInitialize) (SplitContainerControl)).EndInit();
            SplitContainerControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize) (splitContainerControl1)).EndInit();
            splitContainerControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize) (iGridControl1)).EndInit();
            ResumeLayout(false);
        }

        #endregion
    }
}
