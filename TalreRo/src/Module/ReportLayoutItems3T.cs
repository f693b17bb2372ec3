/*
 * Hosts a main grid plus a split container whose second panel is filled at load with one companion
 * control taken from properties of the SpecialLayoutDetails base. The splitter fraction lives in a
 * field that callers may change through SplitterPosition. It takes effect only when the load
 * handler runs, so a change made afterwards waits for the next load. Every resize of the control
 * resets the explanation panel's height.
 */
using System;
using System.Reflection;
using DevExpress.XtraEditors;
using System.Windows.Forms;
using DevExpress.XtraCharts;
using TalreRo.Controls;
using TalreRo.SpecialCommon;

namespace TalreRo.Module
{
    /// <summary>
    /// 主表+附表1
    /// </summary>
    public partial class ReportLayoutItems3T : SpecialLayoutDetails
    {
        /// <summary>
        /// Share of the control's height given to Panel1; 0.55 on a 400-pixel-high control puts the
        /// splitter at 220.
        /// </summary>
        private double _splitterPosition = 0.55;

        /// <summary>
        /// 构造函数 
        /// </summary>
        public ReportLayoutItems3T()
        {
            InitializeComponent();
            // Hooked after InitializeComponent, so size changes made while the designer code runs
            // do not reach the handler.
            this.SizeChanged += new EventHandler(EmReprotLayoutItemsSizeChanged);
        }


        /// <summary>
        /// 主表
        /// </summary>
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

        /// <summary>
        /// 说明面板
        /// </summary>
        public override TalreRo.Controls.SCExplain ScExplain
        {
            get
            {
                return this.scExplain1;
            }
        }

        /// <summary>
        /// 分隔条位置
        /// </summary>
        public override double SplitterPosition
        {
            get
            {
                return _splitterPosition;
            }
            set
            {
                _splitterPosition = value;
            }
        }

        /// <summary>
        /// 分隔容器控件
        /// </summary>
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

        private void EmReprotLayoutItemsSizeChanged(object sender, EventArgs e)
        {
            // Pins the explanation strip to 14 pixels on every resize of this control, overriding
            // whatever height layout gave it.
            this.ScExplain.Height = 14;
        }

        /// <summary>
        /// Uses the same priority as ReportLayoutItems4T: chart, other chart, inventory, image,
        /// first tabbed grid. Panel2 stays empty if none is set. The explanation strip lives in
        /// Panel1 here and is not moved.
        /// </summary>
        protected override void SpecialLayoutDetailsLoad(object sender, EventArgs e)
        {
            // The cast truncates: with Height 323 the splitter lands at 177, since 323 × 0.55 =
            // 177.65.
            this.splitContainerControl1.SplitterPosition = (int)(this.Height * this.SplitterPosition);
            // Emptying Panel2 first keeps repeated loads from stacking companion controls; the
            // removed controls are not disposed here.
            this.splitContainerControl1.Panel2.Controls.Clear();
            if (this.EmChartControl != null)
            {
                this.EmChartControl.Dock = DockStyle.Fill;
                this.splitContainerControl1.Panel2.Controls.Add(this.EmChartControl);
            }
            else if (this.MacChartControl != null)
            {
                this.MacChartControl.Dock = DockStyle.Fill;
                this.splitContainerControl1.Panel2.Controls.Add(this.MacChartControl);
            }
            else if (this.Inventory != null)
            {
                this.Inventory.Dock = DockStyle.Fill;
                this.splitContainerControl1.Panel2.Controls.Add(this.Inventory);
            }
            else if (this.ScImage != null)
            {
                this.ScImage.Dock = DockStyle.Fill;
                this.splitContainerControl1.Panel2.Controls.Add(this.ScImage);
            }
            else if (this.ScGridTabGontrols != null && this.ScGridTabGontrols.Count > 0)
            {
                // Only the first tabbed grid is shown; any further entries in the list are left
                // unplaced.
                this.ScGridTabGontrols[0].Dock = DockStyle.Fill;
                this.splitContainerControl1.Panel2.Controls.Add(this.ScGridTabGontrols[0]);
            }
        }
    }
}
