/*
 * Layout control that stacks a filter bar, a grid and an explanation strip in the upper panel of a
 * vertical split container. When loaded, it fills the lower panel with one display control taken
 * from the base class. The constructor wires a resize handler that pins the heights of the filter
 * bar and the explanation strip. On load, the splitter is placed at the fraction of the control's
 * height given by SplitterPosition.
 */
using TalreRo.SpecialCommon;

namespace TalreRo.Module
{
    /// <summary>
    /// 描    述：动态加载布局项目
    /// </summary>
    public partial class EmReprotLayoutItems4 : SpecialLayoutDetails
    {
        #region 属性

        /// <summary>
        /// Share of the control's height given to the upper panel; at the designer height of 356,
        /// the splitter lands at 195.
        /// </summary>
        private double _splitterPosition = 0.55;

        #endregion

        #region 构造函数
        public EmReprotLayoutItems4()
        {
            InitializeComponent();
            // Subscribed after InitializeComponent, since the handler reaches the filter and
            // explanation controls that it creates.
            SizeChanged+=new System.EventHandler(EmReprotLayoutItems4SizeChanged);
            scCompanyLnszie1.Appearance.BackColor = CommonService.SetBackColor();
        }
        #endregion

        #region 阻隔属性
        /// <summary>
        /// 加载主grid
        /// </summary>
        public override TalreRo.Controls.IGridControl MainGrid
        {
            get { return iGridControl1; }
            set { iGridControl1 = value; }
        }

        /// <summary>
        /// 加载筛选控件
        /// </summary>
        public override TalreRo.CustomControls.SCCompanyLnszie FiltersControl
        {
            get { return scCompanyLnszie1; }
            set { scCompanyLnszie1 = value; }
        }

        /// <summary>
        /// 注释控件
        /// </summary>
        public override TalreRo.Controls.SCExplain ScExplain
        {
            get { return scExplain1; }
        }
        /// <summary>
        /// 上下分割条位置
        /// </summary>
        public override double SplitterPosition
        {
            get { return _splitterPosition; }
            set { _splitterPosition = value; }
        }

        public override DevExpress.XtraEditors.SplitContainerControl SplitContainer
        {
            get { return splitContainerControl1; }
            set { splitContainerControl1 = value; }
        }
        #endregion

        #region 事件

        /// <summary>
        /// 控件大小变化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void EmReprotLayoutItems4SizeChanged(object sender, System.EventArgs e)
        {
            // Applied on every resize so these two strips keep fixed heights while the grid
            // between them takes the rest.
            FiltersControl.Height = 25;
            ScExplain.Height = 14;
        }

        /// <summary>
        /// 控件加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void SpecialLayoutDetailsLoad(object sender, System.EventArgs e)
        {
            // Truncated to whole pixels, so 356 × 0.55 = 195.8 becomes 195.
            splitContainerControl1.SplitterPosition = (int) (this.Height* SplitterPosition);
            // Cleared first so that running this again replaces the lower panel's content instead
            // of adding to it.
            splitContainerControl1.Panel2.Controls.Clear();
            // Only the first non-null candidate is shown, in this order: EmChartControl,
            // MacChartControl, Inventory, ScImage, then the first of ScGridTabGontrols.
            if (EmChartControl != null)
            {
                EmChartControl.Dock = System.Windows.Forms.DockStyle.Fill;
                splitContainerControl1.Panel2.Controls.Add(EmChartControl);
            }else if (MacChartControl!=null)
            {
                MacChartControl.Dock = System.Windows.Forms.DockStyle.Fill;
                splitContainerControl1.Panel2.Controls.Add(MacChartControl);
            }else if (Inventory != null)
            {
                Inventory.Dock = System.Windows.Forms.DockStyle.Fill;
                splitContainerControl1.Panel2.Controls.Add(Inventory);
            }
            else if (ScImage!=null)
            {
                ScImage.Dock = System.Windows.Forms.DockStyle.Fill;
                splitContainerControl1.Panel2.Controls.Add(ScImage);
            }
            else if (ScGridTabGontrols!=null && ScGridTabGontrols.Count>0)
            {
                ScGridTabGontrols[0].Dock = System.Windows.Forms.DockStyle.Fill;
                splitContainerControl1.Panel2.Controls.Add(ScGridTabGontrols[0]);
            }
        }
        #endregion
    }
}
