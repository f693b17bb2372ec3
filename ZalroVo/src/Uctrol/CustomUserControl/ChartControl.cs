/*
 * Shows a chart of indicator series next to a checked list of the indicator names, where list item
 * i always stands for chart series i. Draw builds the series from a DataTable, labels them from
 * the indicator list by position, and leaves only the first five visible and checked. Ticking a
 * list item shows or hides the series at the same index. The two "all" boxes set every item and
 * series at once, with the per-item handler detached while they do so. Zoom-button clicks and
 * chart double-clicks are passed on as events, and SetZoomImage swaps the button icon that
 * IsToBiggerImg reads back.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using EmGraph;
using ZalroVo.Entity;
using ZalroVo.Utility;

namespace ZalroVo.Uctrol.CustomUserControl
{
    public partial class ChartControl
    {
        /// <summary>
        /// Cap on series shown after Draw. For example, 8 indicators give series 0 to 4 visible and
        /// checked, and series 5 to 7 hidden and unchecked.
        /// </summary>
        private const int MaxVisibleSeries = 5;

        /// <summary>
        /// Created once in the constructor and reused by SetZoomImage for the zoom button's hint.
        /// </summary>
        private ToolTip zoomButtonToolTip;

        /// <summary>
        /// Raised from the chart's DoubleClickGraph, with the chart's sender and args passed
        /// through unchanged.
        /// </summary>
        public event EventHandler ChartDoubleClick;

        public event EventHandler ChartZoomButonClick;

        /// <summary>
        /// Compares by reference, so this is true only while the button holds the exact Sx image
        /// object, which is set by SetZoomImage(true).
        /// </summary>
        public bool IsToBiggerImg
        {
            get { return ReferenceEquals(EMChart_Chart.Sx, EMChart_Chart.ZoomButon.Image); }
        }

        public EmGraph.EMChart.EMChart EdbEMChart
        {
            get { return EMChart_Chart; }
        }

        /// <summary>
        /// These settings run after InitializeComponent and override designer values such as the
        /// legend flags. ChartTitle.IsVisible is assigned twice, and the later true wins.
        /// </summary>
        public ChartControl()
        {
            InitializeComponent();
            EMChart_Chart.BlnChartAutoHeight = true;
            EMChart_Chart.ChartTitle.IsVisible = false;
            EMChart_Chart.IsShowLegend = true;
            EMChart_Chart.IsShowLegendCheckBox = false;
            EMChart_Chart.IsShowXAxisTile = true;
            EMChart_Chart.IsShowYAxisTile = true;
            EMChart_Chart.LegendPosition = LegendPos.Top;
            EMChart_Chart.IsEnableZoom = false;
            EMChart_Chart.IsUseExportFileName = true;
            EMChart_Chart.ChartTitle.IsVisible = true;
            EMChart_Chart.IsPieChartVisible = false;
            zoomButtonToolTip = new ToolTip();
            // These subscriptions are removed again in Dispose.
            chklstBoxChartControl.ItemCheck += chklstBoxChartControl_ItemCheck;
            EMChart_Chart.ZoomButon.Visible = true;
            EMChart_Chart.ZoomButon.Click += ZoomButon_Click;
            EMChart_Chart.DoubleClickGraph += Chart_MouseDoubleClick;
        }

        /// <summary>
        /// Sets the icon and its tooltip together: true shows Sx with "shrink chart area", and
        /// false shows Fd with "enlarge chart area".
        /// </summary>
        public void SetZoomImage(bool toBigger)
        {
            if (toBigger)
            {
                EMChart_Chart.ZoomButon.Image = EMChart_Chart.Sx;
                zoomButtonToolTip.SetToolTip(EMChart_Chart.ZoomButon, "缩小图区");
                return;
            }
            EMChart_Chart.ZoomButon.Image = EMChart_Chart.Fd;
            zoomButtonToolTip.SetToolTip(EMChart_Chart.ZoomButon, "放大图区");
        }

        private void Chart_MouseDoubleClick(object sender, EventArgs e)
        {
            // Copying the delegate to a local first means a handler removed between the null test
            // and the call cannot leave a null invoke.
            EventHandler handler = ChartDoubleClick;
            if (handler != null)
            {
                handler(sender, e);
            }
        }

        private void ZoomButon_Click(object sender, EventArgs e)
        {
            EventHandler handler = ChartZoomButonClick;
            if (handler != null)
            {
                handler(sender, e);
            }
        }

        public void Draw(DataTable displayTable, List<MacroIndicator> indicators, string dateFormate)
        {
            // An empty table with no indicators clears the chart and disables both "all" boxes, so
            // they cannot act on a stale list.
            if (displayTable != null && displayTable.Rows.Count == 0 && indicators.Count == 0)
            {
                EMChart_Chart.ClearChart();
                checkAllEdit.Enabled = false;
                unCheckAllEdit.Enabled = false;
                return;
            }
            try
            {
                checkAllEdit.Enabled = true;
                unCheckAllEdit.Enabled = true;
                // The first column becomes the date-typed X axis, formatted with the caller's
                // dateFormate.
                EMChart_Chart.XAxisFiledName = displayTable.Columns[0].ColumnName;
                EMChart_Chart.XAxisDataType = AxisType.DateTime;
                EMChart_Chart.XAxisFormat = dateFormate;
                EMChart_Chart.ExportFileName = CommonHelper.IndicatorTitle;
                EMChart_Chart.SeriesInfos = null;
                EMChart_Chart.SeriesInfos = EMChart_Chart.GenerateSeriesInfos(displayTable);

                // Series and indicators are paired by position, so indicators must follow the
                // order of the generated series and have at least as many entries.
                int index = 0;
                foreach (EmGraph.EMChart.SeriesInfo seriesInfo in EMChart_Chart.SeriesInfos)
                {
                    seriesInfo.ValueFormat = indicators[index].ResverNo;
                    seriesInfo.LegendName = indicators[index].MacroName;
                    index++;
                }

                // Series past the cap are hidden before the first DrawChart, so the initial draw
                // shows at most five.
                for (int i = MaxVisibleSeries; i < EMChart_Chart.SeriesInfos.Count; i++)
                {
                    EMChart_Chart.SeriesInfos[i].Visible = false;
                }

                EMChart_Chart.DrawChart(displayTable);

                // Names are added in indicator order, so list index i matches SeriesInfos[i] for
                // ShowOrHideSeries and MakeAllCheckBoxChange.
                List<string> names = new List<string>();
                foreach (MacroIndicator indicator in indicators)
                {
                    names.Add(indicator.MacroName);
                }
                GenListBox(names);
            }
            catch (Exception ex)
            {
                // Any failure is shown and logged without being rethrown, so the chart and list
                // may be left partly updated.
                MessageBox.Show(ex.Message + Environment.NewLine + ex.StackTrace);
                Logger.Write(ex);
            }
        }

        public void CleanChartAndCheckbox()
        {
            chklstBoxChartControl.Items.Clear();
            CleanChart(EMChart_Chart);
        }

        private void CleanChart(EmGraph.EMChart.EMChart chart)
        {
            // The series list is emptied only when it has entries, and then the property is set to
            // null.
            if (chart.SeriesInfos != null && chart.SeriesInfos.Count > 0)
            {
                chart.SeriesInfos.Clear();
                EMChart_Chart.SeriesInfos = null;
            }
            try
            {
                // Redraws with no series; any exception from this draw is discarded.
                chart.DrawChart();
            }
            catch
            {
            }
        }

        /// <summary>
        /// selectIndex is a list item index used directly as the series index. Nothing happens
        /// while no series exist.
        /// </summary>
        private void ShowOrHideSeries(int selectIndex, bool visible)
        {
            if (EMChart_Chart.SeriesInfos != null && EMChart_Chart.SeriesInfos.Count > 0)
            {
                EMChart_Chart.SeriesInfos[selectIndex].Visible = visible;
                EMChart_Chart.DrawChart();
            }
        }

        /// <summary>
        /// Once no item is checked, the chart is cleared instead of being drawn with every series
        /// hidden.
        /// </summary>
        private void CheckChartIsAllClean()
        {
            bool allUnchecked = true;
            foreach (CheckedListBoxItem item in chklstBoxChartControl.Items)
            {
                if (item.CheckState == CheckState.Checked)
                {
                    allUnchecked = false;
                    break;
                }
            }
            if (allUnchecked)
            {
                EMChart_Chart.ClearChart();
            }
        }

        /// <summary>
        /// Each name serves as both value and text, and items past the cap start unchecked. Setting
        /// the "all" boxes below fires their CheckedChanged handlers when the value changes. For
        /// instance, with 3 names checkAllEdit becomes true, which runs
        /// MakeAllCheckBoxChange(Checked) and redraws.
        /// </summary>
        private void GenListBox(List<string> pnList)
        {
            try
            {
                chklstBoxChartControl.BeginUpdate();
                chklstBoxChartControl.Items.Clear();
                for (int i = 0; i < pnList.Count; i++)
                {
                    CheckState state = i < MaxVisibleSeries ? CheckState.Checked : CheckState.Unchecked;
                    chklstBoxChartControl.Items.Add(new CheckedListBoxItem(pnList[i], pnList[i], state, true));
                }
                if (pnList.Count <= MaxVisibleSeries)
                {
                    unCheckAllEdit.Checked = false;
                    checkAllEdit.Checked = true;
                }
                else
                {
                    unCheckAllEdit.Checked = checkAllEdit.Checked = false;
                }
            }
            finally
            {
                // EndUpdate runs even if an Add throws, so BeginUpdate is always paired.
                chklstBoxChartControl.EndUpdate();
            }
        }

        private void chklstBoxChartControl_ItemCheck(object sender, DevExpress.XtraEditors.Controls.ItemCheckEventArgs e)
        {
            if (chklstBoxChartControl.Items.Count == 0)
            {
                return;
            }
            if (e.Index <= -1)
            {
                return;
            }
            // Keeps the "all" boxes in line with the items. For example, 3 of 7 checked leaves
            // both false, 7 of 7 sets checkAllEdit, and 0 sets unCheckAllEdit.
            int checkedCount = chklstBoxChartControl.CheckedItemsCount;
            int itemCount = chklstBoxChartControl.Items.Count;
            checkAllEdit.Checked = checkedCount == itemCount;
            unCheckAllEdit.Checked = checkedCount == 0;
            ShowOrHideSeries(e.Index, e.State == CheckState.Checked);
            CheckChartIsAllClean();
        }

        private void unCheckAllEdit_CheckedChanged(object sender, EventArgs e)
        {
            // Checking this unchecks every item, hides every series and clears the chart. It then
            // resets checkAllEdit, whose handler does nothing more unless every item is still
            // checked.
            if (unCheckAllEdit.Checked)
            {
                MakeAllCheckBoxChange(CheckState.Unchecked);
                checkAllEdit.CheckState = CheckState.Unchecked;
                EMChart_Chart.ReSizeChartAera();
                return;
            }
            // Unchecking this while nothing is selected snaps it back to checked, so it cannot
            // look cleared over an empty selection.
            if (chklstBoxChartControl.CheckedItemsCount == 0)
            {
                unCheckAllEdit.CheckState = CheckState.Checked;
            }
        }

        private void checkAllEdit_CheckedChanged(object sender, EventArgs e)
        {
            if (checkAllEdit.Checked)
            {
                MakeAllCheckBoxChange(CheckState.Checked);
                unCheckAllEdit.CheckState = CheckState.Unchecked;
                return;
            }
            // Mirrors the rule above: the box cannot be unticked while every item is still
            // checked.
            if (chklstBoxChartControl.Items.Count > 0 && chklstBoxChartControl.CheckedItemsCount == chklstBoxChartControl.Items.Count)
            {
                checkAllEdit.CheckState = CheckState.Checked;
            }
        }

        private void MakeAllCheckBoxChange(CheckState newState)
        {
            int itemCount = chklstBoxChartControl.ItemCount;
            bool visible = newState == CheckState.Checked;
            try
            {
                // Detaching ItemCheck stops each item change from redrawing on its own, so only
                // one DrawChart or ClearChart runs at the end. The handler is reattached in
                // finally, even if the loop throws.
                chklstBoxChartControl.ItemCheck -= chklstBoxChartControl_ItemCheck;
                for (int i = 0; i < itemCount; i++)
                {
                    chklstBoxChartControl.Items[i].CheckState = newState;
                    // The item index also indexes SeriesInfos, so there must be at least as many
                    // series as list items.
                    EMChart_Chart.SeriesInfos[i].Visible = visible;
                }
                if (visible)
                {
                    EMChart_Chart.DrawChart();
                }
                else
                {
                    EMChart_Chart.ClearChart();
                }
            }
            finally
            {
                chklstBoxChartControl.ItemCheck += chklstBoxChartControl_ItemCheck;
            }
        }

        /// <summary>
        /// Child controls are disposed explicitly before their handlers are detached. Any exception
        /// is logged and not rethrown, so base.Dispose is skipped if an earlier step fails.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (EMChart_Chart != null)
                {
                    EMChart_Chart.Dispose();
                }
                if (panelControl1 != null)
                {
                    panelControl1.Dispose();
                }
                if (textEdit1 != null)
                {
                    textEdit1.Dispose();
                }
                if (checkAllEdit != null)
                {
                    checkAllEdit.Dispose();
                }
                if (chklstBoxChartControl != null)
                {
                    chklstBoxChartControl.Dispose();
                }
                if (splitContainerControl1 != null)
                {
                    splitContainerControl1.Dispose();
                }
                if (EMChart_Chart != null)
                {
                    EMChart_Chart.ZoomButon.Click -= ZoomButon_Click;
                    EMChart_Chart.DoubleClickGraph -= Chart_MouseDoubleClick;
                }
                if (chklstBoxChartControl != null)
                {
                    chklstBoxChartControl.ItemCheck -= chklstBoxChartControl_ItemCheck;
                }
                if (disposing && components != null)
                {
                    components.Dispose();
                }
                base.Dispose(disposing);
            }
            catch (Exception ex)
            {
                Logger.Write(ex);
            }
        }
    }
}
