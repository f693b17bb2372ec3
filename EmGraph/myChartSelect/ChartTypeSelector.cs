using System;
using System.Windows.Forms;

namespace EmGraph.myChartSelect
{
    /// <summary>
    /// 图表类型选择：下拉列出可选的图表类型，点选后 SelectedType 为所选类型并发出 SelectedTypeChanged。
    /// </summary>
    public class ChartTypeSelector : ToolStripDropDownButton
    {
        private static readonly ChartType[] Types =
        {
            ChartType.Line, ChartType.Bar, ChartType.StackedBar, ChartType.StackedArea, ChartType.Point, ChartType.Pie, ChartType.Doughnut
        };

        private static readonly string[] Names = { "折线图", "柱状图", "堆积柱状图", "面积图", "散点图", "饼图", "环形图" };

        private ChartType _selectedType;

        public ChartTypeSelector()
        {
            Text = "图表类型";
            DisplayStyle = ToolStripItemDisplayStyle.Text;
            for (int i = 0; i < Types.Length; i++)
            {
                var item = new ToolStripMenuItem(Names[i]) { Tag = Types[i] };
                item.Click += ItemClick;
                DropDownItems.Add(item);
            }
            // mono 先以 AppClicked 关闭已打开的下拉，本按钮再把它打开：按在本按钮上的左键留给按钮，由它关闭下拉
            DropDown.Closing += (s, e) => { if (e.CloseReason == ToolStripDropDownCloseReason.AppClicked && Control.MouseButtons == MouseButtons.Left && Owner != null && Owner.RectangleToScreen(Bounds).Contains(Control.MousePosition)) e.Cancel = true; };
        }

        public event EventHandler SelectedTypeChanged;

        /// <summary>当前所选类型（0 为未选）</summary>
        public ChartType SelectedType
        {
            get { return _selectedType; }
            set
            {
                _selectedType = value;
                foreach (ToolStripMenuItem item in DropDownItems)
                {
                    item.Checked = (ChartType)item.Tag == value;
                }
            }
        }

        /// <summary>某类型的菜单项</summary>
        public ToolStripMenuItem ItemOf(ChartType type)
        {
            foreach (ToolStripMenuItem item in DropDownItems)
            {
                if ((ChartType)item.Tag == type)
                {
                    return item;
                }
            }
            return null;
        }

        private void ItemClick(object sender, EventArgs e)
        {
            SelectedType = (ChartType)((ToolStripMenuItem)sender).Tag;
            EventHandler handler = SelectedTypeChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}
