/*
 * A user control that stacks a grid above a second panel in a vertical split container. On load,
 * it sets the splitter height from a stored fraction and fills the lower panel with one companion
 * control chosen from the base class. The overridden properties hand the grid, the split container
 * and the fraction to the base class, which may also replace them.
 */
using System;
using System.ComponentModel;
using DevExpress.XtraEditors;
using TalreRo.Controls;
using TalreRo.SpecialCommon;

namespace TalreRo.Module
{
    public class ReportLayoutItems2T : SpecialLayoutDetails
    {
        /// <summary>
        /// Any exception raised while disposing is passed to CommonService.Log and swallowed rather
        /// than rethrown.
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

        #region CODE 自动生成

        private System.ComponentModel.IContainer components;
        private SplitContainerControl splitContainerControl1;
        private IGridControl iGridControl1;

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof (ReportLayoutItems2T));
            splitContainerControl1 = new SplitContainerControl();
            iGridControl1 = new IGridControl(components);
            ((ISupportInitialize) (splitContainerControl1)).BeginInit();
            splitContainerControl1.SuspendLayout();
            ((ISupportInitialize) (iGridControl1)).BeginInit();
            SuspendLayout();
            // 
            // splitContainerControl1
            // 
            splitContainerControl1.CollapsePanel = SplitCollapsePanel.Panel2;
            splitContainerControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            splitContainerControl1.Horizontal = false;
            splitContainerControl1.Location = new System.Drawing.Point(0, 0);
            splitContainerControl1.Name = "splitContainerControl1";
            splitContainerControl1.Panel1.Controls.Add(iGridControl1);
            splitContainerControl1.Panel1.Text = "Panel1";
            splitContainerControl1.Panel2.Text = "Panel2";
            splitContainerControl1.Size = new System.Drawing.Size(274, 215);
            splitContainerControl1.SplitterPosition = 127;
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
            iGridControl1.Location = new System.Drawing.Point(0, 0);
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
            iGridControl1.Size = new System.Drawing.Size(274, 127);
            iGridControl1.SquenceNumber = 0;
            iGridControl1.State = false;
            iGridControl1.StatisticsEngName = null;
            iGridControl1.StrAverName = null;
            iGridControl1.StrOrderValue = null;
            iGridControl1.TabIndex = 0;
            iGridControl1.TogetherBandCaption = null;
            iGridControl1.TogetherInTopOrEnd = false;
            iGridControl1.TogetherName = null;
            iGridControl1.UniqueID = 0;
            // 
            // ReportLayoutItems2T
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(splitContainerControl1);
            Name = "ReportLayoutItems2T";
            Size = new System.Drawing.Size(274, 215);
            ((ISupportInitialize) (splitContainerControl1)).EndInit();
            splitContainerControl1.ResumeLayout(false);
            ((ISupportInitialize) (iGridControl1)).EndInit();
            ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// Share of the control's height given to the top grid panel, so 0.55 on a 215-pixel-tall
        /// control gives a splitter at 118 pixels.
        /// </summary>
        private double _splitterPosition = 0.55;

        public ReportLayoutItems2T()
        {
            InitializeComponent();
        }

        public override IGridControl MainGrid
        {
            get { return iGridControl1; }
            set { iGridControl1 = value; }
        }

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

        protected override void SpecialLayoutDetailsLoad(object sender, EventArgs e)
        {
            // The cast truncates, so 215*0.55=118.25 becomes 118; this runs only at load, so later
            // resizes do not recompute it.
            splitContainerControl1.SplitterPosition = (int) (Height*SplitterPosition);
            // Emptying the panel first keeps repeated loads from stacking several companion
            // controls.
            splitContainerControl1.Panel2.Controls.Clear();
            // Only the first non-null candidate is shown, checked in this order: EmChartControl,
            // MacChartControl, Inventory, ScImage, then the first tab control.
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
    }
}
