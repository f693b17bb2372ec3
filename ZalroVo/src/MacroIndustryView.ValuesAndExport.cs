using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using ZalroVo.BLL;
using ZalroVo.Entity;
using ZalroVo.Model.Enum;
using ZalroVo.Uctrol;
using ZalroVo.Uctrol.CustomUserControl;
using ZalroVo.Uctrol.PopupWindow;
using ZalroVo.Utility;

namespace ZalroVo
{
    /// <summary>
    /// 取值、定位、统计、导出表头等（续）
    /// </summary>
    public partial class MacroIndustryView
    {
        #region 按钮图标位置（icon2.png 中 16×16 的格子）
        private static readonly Point[] points = Enumerable.Range(0, 14).Select(i => new Point(16 * i, 16)).ToArray();
        private static readonly Point[] funPoints = Enumerable.Range(0, 20).Select(i => new Point(16 * i, 32)).ToArray();
        #endregion

        #region 取值
        /// <summary>
        /// 提取表格中全部指标的数据：取数、运行公式、对齐日期、按时间设置截取，绑定到取值表格
        /// </summary>
        public void ExtratValueData()
        {
            List<MacroIndicator> indicators = IndicatorGridDataSource;
            if (indicators == null || indicators.Count == 0)
            {
                return;
            }
            Cursor = Cursors.WaitCursor;
            sw.Reset();
            sw.Start();
            try
            {
                List<MacroIndicatorValue> values = FormulaHelper.GetDataAfterRunFormula(indicators);
                BindIndicatorValueGrid(GenerateValueDataSourceContainsEmpty(InDateOrder(values)));
                _hasExtracted = true;
                _isNeedRePaint = true;
                if (xtraTabControl2.SelectedTabPageIndex == 1)
                {
                    SwitchScreen(xtraTabControl2.SelectedTabPageIndex);
                }
            }
            catch (Exception ex)
            {
                Logger.Write(ex);
                CustomEMMessageBox.Show("提取数据失败：" + ex.Message, CyriTo.MessageBoxFormType.Warning);
            }
            finally
            {
                StopInProgressStates();
            }
        }

        /// <summary>
        /// 由指标值表（STR_MACROID, DAT_OBSERVEDATE, DEC_NUMERICALVALUE，每行一个观察值）得到对齐后的指标值
        /// </summary>
        private List<MacroIndicatorValue> GetFinaValue(DataTable dt)
        {
            List<MacroIndicatorValue> values = DataTransformer.GetValueListFromTable(IndicatorGridDataSource, dt);
            return GenerateValueDataSourceContainsEmpty(InDateOrder(FormulaHelper.RunFormula(values)));
        }

        /// <summary>
        /// 公式结果为新日期在前；补齐日期（AddUp）需要按日期从早到晚
        /// </summary>
        private static List<MacroIndicatorValue> InDateOrder(List<MacroIndicatorValue> values)
        {
            foreach (MacroIndicatorValue value in values)
            {
                if (value.SeriesValues.Count > 1 && value.SeriesValues[0].Key > value.SeriesValues[value.SeriesValues.Count - 1].Key)
                {
                    value.SeriesValues.Reverse();
                }
            }
            return values;
        }

        /// <summary>
        /// 结束取值中的状态
        /// </summary>
        private void StopInProgressStates()
        {
            sw.Stop();
            Cursor = Cursors.Default;
            SetEnableForValueGrid(MacroIndicatorValueList != null && MacroIndicatorValueList.Count > 0);
            ChangeLabelInfo();
        }

        private void ChangeLabelInfo()
        {
            lblIndicatorInfo.Text = string.Format("[行]:{0}  [总指标数]:{1}  [选中指标]:{2}", gvIndicatorsValues.RowCount, gvIndicators.RowCount, gvIndicators.SelectedRowsCount);
        }
        #endregion

        #region 定位指标（搜索、指标查找、其他界面跳转）
        /// <summary>
        /// 在指标树中定位 _selectNodesInfo（code, pcode）所指的指标并加入表格
        /// </summary>
        private void LocateWantedNode(MacroDataType type, bool hasNoExtracted)
        {
            IndicatorsContainer container;
            if (_dicTreeZoneMap != null && _dicTreeZoneMap.TryGetValue(type, out container) && _selectNodesInfo != null)
            {
                ShowCurrTreeZone(type, hasNoExtracted);
                container.tlIndicators.LocateNodeAdd2Tempalte(type, _selectNodesInfo);
                if (!hasNoExtracted) ExtratValueData();
                return;
            }
            ShowCurrTreeZone(type, hasNoExtracted);
        }

        public void LocateNodeGetIndicatorData(MacroDataType type, DataRow row, bool hasNoExtracted)
        {
            _currTreeType = type;
            _selectNodesInfo = new object[] { row["STR_MACROCODE"], row["STR_PARENTCODE"] };
            LoadTopButtons();
            LocateWantedNode(type, hasNoExtracted);
        }

        public void LocateNodeGetIndicatorData(List<DataRow> rows, bool hasNoExtracted)
        {
            List<MacroIndicator> indicators = DataTransformer.GenerateIndicators(rows);
            if (indicators.Count == 0) return;
            BindOtherIndicatorsGrid(indicators);
            if (!hasNoExtracted) ExtratValueData();
        }
        #endregion

        #region 切换数据 / 图形
        /// <summary>
        /// 0：数据表格；1：图形（需要时重绘）
        /// </summary>
        private void SwitchScreen(int tabIndex)
        {
            if (tabIndex != 1) return;
            if (TryInitChart() && _isNeedRePaint && MacroIndicatorValueList != null && MacroIndicatorValueList.Count > 0)
            {
                DrawChart();
            }
        }

        /// <summary>
        /// 图形控件在第一次显示图形页时创建
        /// </summary>
        public bool TryInitChart()
        {
            try
            {
                if (_chartControl == null || _chartControl.IsDisposed)
                {
                    _chartControl = new ChartControl();
                    _chartControl.Dock = DockStyle.Fill;
                    xtraTabPage5.Controls.Add(_chartControl);
                    _isNeedRePaint = true;
                }
                return true;
            }
            catch (Exception ex)
            {
                Logger.Write(ex);
                return false;
            }
        }
        #endregion

        #region 指标表格
        private MacroIndicator GetFocusedMacroIndicator(int rowHandle)
        {
            return gvIndicators.GetRow(rowHandle) as MacroIndicator;
        }

        /// <summary>
        /// 重新打开指标最后一个公式的窗口；确定后替换该公式并重新取值
        /// </summary>
        private void RePopupExistWindow(MacroIndicator indicator, ExtendXtraFrom window)
        {
            using (window)
            {
                window.StartPosition = FormStartPosition.CenterScreen;
                window.ShowDialog(this);
                if (window.ReturnFormula == null) return;
                indicator.Formulas[indicator.Formulas.Count - 1] = window.ReturnFormula;
                BindData2Grid(gcIndicators, gvIndicators, _indicatorGridDataSource);
                ExtratValueData();
            }
        }

        /// <summary>
        /// 查看用户注释
        /// </summary>
        private void AddUserComment(string userComment)
        {
            using (UserCommentWindows window = new UserCommentWindows(userComment))
            {
                window.ShowDialog(this);
            }
        }

        /// <summary>
        /// 给选中的指标增加用户注释
        /// </summary>
        private void ToolStripMenuItemAddRead_Click(object sender, EventArgs e)
        {
            MacroIndicator indicator = GetFocusedMacroIndicator(gvIndicators.FocusedRowHandle);
            if (indicator == null) return;
            using (UserCommentWindows window = new UserCommentWindows(indicator.UserComment))
            {
                if (window.ShowDialog(this) == DialogResult.OK)
                {
                    indicator.UserComment = window.UserComment;
                    gvIndicators.RefreshData();
                }
            }
        }
        #endregion

        #region 取值表格
        private void SetGridViewEditEnable(GridView view, bool enable)
        {
            view.OptionsBehavior.Editable = enable;
        }

        /// <summary>
        /// 编辑过的单元格以醒目颜色显示
        /// </summary>
        private void gvIndicatorsValues_RowCellStyle(object sender, RowCellStyleEventArgs e)
        {
            if (e.Column == null || e.Column.AbsoluteIndex == 0 || _originalCellValue == null) return;
            if (_originalCellValue.ContainsKey(string.Format("{0},{1}", e.RowHandle, e.Column.AbsoluteIndex)))
            {
                e.Appearance.ForeColor = Color.Red;
            }
        }

        private void gvIndicatorsValues_FocusedColumnChanged(object sender, FocusedColumnChangedEventArgs e)
        {
            if (!_isRotated && canCloseLabel.Visible && e.FocusedColumn != null && e.FocusedColumn.AbsoluteIndex > 0)
            {
                canCloseLabel.Text = DataStatistics();
            }
        }

        private void gvIndicatorsValues_RowCountChanged(object sender, EventArgs e)
        {
            ChangeLabelInfo();
        }

        /// <summary>
        /// 数据统计：当前指标（列，转置时为行）的个数、合计、均值、最大值、最小值
        /// </summary>
        private string DataStatistics()
        {
            List<double> values = new List<double>();
            DataView view = gvIndicatorsValues.DataSource as DataView;
            DataTable table = view != null ? view.Table : gvIndicatorsValues.DataSource as DataTable;
            if (table == null) return string.Empty;
            if (!_isRotated)
            {
                int col = gvIndicatorsValues.FocusedColumn == null ? 1 : Math.Max(1, gvIndicatorsValues.FocusedColumn.AbsoluteIndex);
                if (col >= table.Columns.Count) return string.Empty;
                foreach (DataRow row in table.Rows)
                {
                    if (row[col] != DBNull.Value) values.Add(Convert.ToDouble(row[col]));
                }
            }
            else
            {
                int rowIndex = Math.Max(0, gvIndicatorsValues.FocusedRowHandle);
                if (rowIndex >= table.Rows.Count) return string.Empty;
                for (int c = 6; c < table.Columns.Count; c++)
                {
                    double d;
                    if (double.TryParse(Convert.ToString(table.Rows[rowIndex][c]), out d)) values.Add(d);
                }
            }
            if (values.Count == 0) return "[个数]:0";
            return string.Format("[个数]:{0}  [合计]:{1:N4}  [均值]:{2:N4}  [最大值]:{3:N4}  [最小值]:{4:N4}",
                values.Count, values.Sum(), values.Average(), values.Max(), values.Min());
        }

        /// <summary>
        /// 数据定位：在取值表格中查找输入的内容并选中所在单元格
        /// </summary>
        private void ToolStripMenuDateLocateItem_Click(object sender, EventArgs e)
        {
            DataLocateWindows window = DataLocateWindows.Current;
            window.FindContent -= DataLocateWindowsFindContent;
            window.FindContent += DataLocateWindowsFindContent;
            if (!window.Visible) window.Show(this);
            window.Activate();
        }

        private void DataLocateWindowsFindContent(object sender, EventArgs e)
        {
            DataLocateWindows window = (DataLocateWindows)sender;
            for (int r = 0; r < gvIndicatorsValues.RowCount; r++)
            {
                foreach (GridColumn col in gvIndicatorsValues.Columns)
                {
                    string text = gvIndicatorsValues.GetRowCellDisplayText(r, col);
                    if (text != null && text.Contains(window.FindValue))
                    {
                        window.RowIndex = r;
                        window.ColumnIndex = col.AbsoluteIndex;
                        gvIndicatorsValues.FocusedRowHandle = r;
                        gvIndicatorsValues.FocusedColumn = col;
                        return;
                    }
                }
            }
            CustomEMMessageBox.Show("没有找到：" + window.FindValue, CyriTo.MessageBoxFormType.Information);
        }

        /// <summary>
        /// 增加空行：显示各指标缺失日期的空行
        /// </summary>
        private void ToolStripMenuItemAddNewRow_Click(object sender, EventArgs e)
        {
            if (MacroIndicatorValueList == null || MacroIndicatorValueList.Count == 0) return;
            _valueGridDataSource = UtilityDataHelp.GetGridDataWithEmptyValue(MacroIndicatorValueList, _valueGridDataSource);
            if (!_isRotated)
            {
                BindNormalGrid(_valueGridDataSource, GetNormalGridCols(MacroIndicatorValueList, _dateFormat));
            }
        }
        #endregion

        #region 导出
        /// <summary>
        /// 指标表头某一项的值
        /// </summary>
        private static string GetTitleValue(MacroIndicatorValue value, ColumnTitles title)
        {
            MacroIndicator mi = value.Indicator;
            switch (title)
            {
                case ColumnTitles.Region: return mi.Region;
                case ColumnTitles.TableName: return mi.TableName;
                case ColumnTitles.MacroName: return mi.MacroName;
                case ColumnTitles.UpdateFrequency: return mi.CurrentFrequencyText;
                case ColumnTitles.Unit: return mi.Unit;
                case ColumnTitles.MacroCode: return mi.MacroID;
                case ColumnTitles.TimeDuration:
                    return value.SeriesValues == null || value.SeriesValues.Count == 0 ? string.Empty
                        : string.Format("{0}~{1}", value.SeriesValues.First().Key.ToString(_dateFormatOf(value)), value.SeriesValues.Last().Key.ToString(_dateFormatOf(value)));
                case ColumnTitles.UpdateTime: return mi.UpdateTime;
                default: return mi.DataSource;
            }
        }

        private static string _dateFormatOf(MacroIndicatorValue value)
        {
            return UtilityDataHelp.GetDateFormatByFrequency(value.Indicator.CurrFrequency);
        }

        /// <summary>
        /// 取值表格的列标题：日期列，其后每个指标一列（所选表头项以换行连接；limited 时只用指标名称）
        /// </summary>
        public string[] GetNormalColumnTitles(Dictionary<ColumnTitles, string> titles, bool limited)
        {
            List<MacroIndicatorValue> values = MacroIndicatorValueList ?? new List<MacroIndicatorValue>();
            string[] result = new string[values.Count + 1];
            result[0] = "日期";
            for (int i = 0; i < values.Count; i++)
            {
                result[i + 1] = limited || titles == null || titles.Count == 0
                    ? values[i].Indicator.MacroName
                    : string.Join("\r\n", titles.Keys.Select(t => GetTitleValue(values[i], t)).ToArray());
            }
            return result;
        }

        /// <summary>
        /// 导出文件的表头（html 表格）：每个所选表头项一行，各指标一列
        /// </summary>
        public string GetHtmlHeader(Dictionary<ColumnTitles, string> titles, bool limited)
        {
            List<MacroIndicatorValue> values = MacroIndicatorValueList ?? new List<MacroIndicatorValue>();
            StringBuilder html = new StringBuilder("<table>");
            foreach (KeyValuePair<ColumnTitles, string> title in titles ?? new Dictionary<ColumnTitles, string>())
            {
                if (limited && title.Key != ColumnTitles.MacroName) continue;
                html.Append("<tr><td>").Append(System.Web.HttpUtility.HtmlEncode(title.Value)).Append("</td>");
                foreach (MacroIndicatorValue value in values)
                {
                    html.Append("<td>").Append(System.Web.HttpUtility.HtmlEncode(GetTitleValue(value, title.Key))).Append("</td>");
                }
                html.Append("</tr>");
            }
            return html.Append("</table>").ToString();
        }

        /// <summary>
        /// Excel 函数导出的表头：所选表头项与指标ID（Excel 插件按指标ID刷新数据）
        /// </summary>
        public string GetEdbDataExportMethods()
        {
            List<MacroIndicator> indicators = IndicatorGridDataSource ?? new List<MacroIndicator>();
            StringBuilder html = new StringBuilder("<table>");
            foreach (KeyValuePair<string, bool> item in DicIndicatorItems ?? new Dictionary<string, bool>())
            {
                if (!item.Value) continue;
                html.Append("<tr><td>").Append(System.Web.HttpUtility.HtmlEncode(item.Key)).Append("</td></tr>");
            }
            html.Append("<tr><td>指标ID</td>");
            foreach (MacroIndicator mi in indicators)
            {
                html.Append("<td>").Append(System.Web.HttpUtility.HtmlEncode(mi.OldMacroID)).Append("</td>");
            }
            return html.Append("</tr></table>").ToString();
        }
        #endregion
    }
}
