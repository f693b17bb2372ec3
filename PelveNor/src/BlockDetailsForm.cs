using System;
using System.Data;
using System.Windows.Forms;
using CyriTo;
using QuateMex.Entity;

namespace PelveNor
{
    /// <summary>
    /// 板块指标明细窗口：当前板块的成分明细
    /// </summary>
    public partial class BlockDetailsForm : EMBaseForm
    {
        /// <summary>
        /// 主要的数据明细列表
        /// </summary>
        public DataTable dtSource;

        /// <summary>
        /// 指标描述(列标题)
        /// </summary>
        public string InidicatorColumnCation { get; set; }

        /// <summary>
        /// 当前选中指标
        /// </summary>
        public Indicator CurrentIndicator { get; set; }

        /// <summary>
        /// 当前选中板块
        /// </summary>
        public string CurrentBlockName { get; set; }

        public BlockDetailsForm()
        {
            InitializeComponent();
        }

        private void BlockDetailsForm_Load(object sender, EventArgs e)
        {
            this.Text = CurrentBlockName + " - " + InidicatorColumnCation;
            this.lblTitle.Text = "板块：" + CurrentBlockName + "    指标：" + InidicatorColumnCation;
            this.gridDetails.DataSource = dtSource;
        }
    }
}
