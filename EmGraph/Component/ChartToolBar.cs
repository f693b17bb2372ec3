using System;
using System.Windows.Forms;
using EmGraph.myChartSelect;

namespace EmGraph.Component
{
    /// <summary>
    /// 图表上方的工具栏：图表类型、多图、网格、数值、导出图片、复制图片。
    /// </summary>
    internal class ChartToolBar : ToolStrip
    {
        private readonly EMChart.EMChart _chart;
        private readonly ToolStripButton _multi;
        private readonly ToolStripButton _gridLines;
        private readonly ToolStripButton _values;
        private bool _syncing;

        public ChartToolBar(EMChart.EMChart chart)
        {
            _chart = chart;
            GripStyle = ToolStripGripStyle.Hidden;
            TypeSelector = new ChartTypeSelector();
            TypeSelector.SelectedTypeChanged += (s, e) => _chart.ChangeChartType(TypeSelector.SelectedType);
            _multi = Toggle("多图", v => _chart.MultiMap = v);
            _gridLines = Toggle("网格", v => _chart.IsShowGridLines = v);
            _values = Toggle("数值", v => _chart.IsShowItemTip = v);
            Items.Add(TypeSelector);
            Items.Add(new ToolStripSeparator());
            Items.Add(_multi);
            Items.Add(_gridLines);
            Items.Add(_values);
            Items.Add(new ToolStripSeparator());
            Items.Add(new ToolStripButton("导出图片", null, (s, e) => _chart.Export.ExportToImage(_chart)));
            Items.Add(new ToolStripButton("复制", null, (s, e) => _chart.Export.ExportToClipBoard(_chart)));
        }

        public ChartTypeSelector TypeSelector { get; private set; }

        /// <summary>按图表的当前类型和开关设置各按钮</summary>
        public void SyncState()
        {
            _syncing = true;
            TypeSelector.SelectedType = _chart.ChartType;
            TypeSelector.Enabled = !_chart.UnAllowChangeChartType;
            foreach (ChartType pie in new[] { ChartType.Pie, ChartType.Doughnut })
            {
                TypeSelector.ItemOf(pie).Visible = _chart.IsPieChartVisible;
                TypeSelector.ItemOf(pie).Enabled = _chart.IsPieChartEnable;
            }
            TypeSelector.ItemOf(ChartType.Bar).Visible = _chart.IsHorizontalBarVisible;
            TypeSelector.ItemOf(ChartType.StackedBar).Visible = _chart.IsMulHistogramVisible;
            _multi.Enabled = _chart.IsMultiSingleMapEnable;
            _multi.Checked = _chart.MultiMap;
            _gridLines.Checked = _chart.IsShowGridLines;
            _values.Checked = _chart.IsShowItemTip;
            _syncing = false;
        }

        private ToolStripButton Toggle(string text, Action<bool> apply)
        {
            var button = new ToolStripButton(text) { CheckOnClick = true };
            button.CheckedChanged += (s, e) =>
            {
                if (_syncing)
                {
                    return;
                }
                apply(button.Checked);
                if (_chart.DataTable != null)
                {
                    _chart.DrawChart();
                }
            };
            return button;
        }
    }
}
