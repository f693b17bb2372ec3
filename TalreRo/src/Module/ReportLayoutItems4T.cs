/*
 * Shows a filter bar over a main grid in the split container's first panel. The second panel gets
 * one companion control picked at load, with an explanation strip docked beneath it. The load
 * handler sizes the splitter from a height fraction and empties Panel2. It then places the first
 * non-null of the chart, other chart, inventory, image or first tabbed grid, and appends the
 * explanation strip last.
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
    /// 共用：主表+附表1
    /// </summary>
    public partial class ReportLayoutItems4T : SpecialLayoutDetails
    {
        /// <summary>
        /// Share of the control's height given to Panel1; it is read only by the load handler.
        /// </summary>
        private double _splitterPosition = 0.55;
    
        /// <summary>
        /// 构造函数
        /// </summary>
        public ReportLayoutItems4T()
        {
            InitializeComponent();
            // Must follow InitializeComponent, which creates scCompanyLnszie1; before that call
            // the field is null.
            this.scCompanyLnszie1.Appearance.BackColor = CommonService.SetBackColor();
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
        /// 过滤条件
        /// </summary>
        public override CustomControls.SCCompanyLnszie FiltersControl
        {
            get
            {
                // Exposes the filter bar built by the designer code, docked at the top of Panel1
                // above the grid.
                return this.scCompanyLnszie1;
            }
            set
            {
                this.scCompanyLnszie1 = value;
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

        protected override void SpecialLayoutDetailsLoad(object sender, EventArgs e)
        {
            // With the designer height of 323 the splitter becomes 177, because 323 × 0.55 =
            // 177.65 is truncated by the cast.
            this.splitContainerControl1.SplitterPosition = (int)(this.Height * this.SplitterPosition);
            // Clear also takes out the explanation strip from an earlier load; it is added back at
            // the end of this method.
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
                // When no other companion is set, only index 0 of the tabbed grids is shown.
                this.ScGridTabGontrols[0].Dock = DockStyle.Fill;
                this.splitContainerControl1.Panel2.Controls.Add(this.ScGridTabGontrols[0]);
            }

            // The strip is added after the filled control, so it sits later in the collection.
            // WinForms docks later controls first, so the strip takes the bottom edge and the
            // filled control gets the rest. With no companion set, Panel2 shows only this strip.
            this.ScExplain.Dock = DockStyle.Bottom;
            this.splitContainerControl1.Panel2.Controls.Add(this.ScExplain);
        }
    }
}
