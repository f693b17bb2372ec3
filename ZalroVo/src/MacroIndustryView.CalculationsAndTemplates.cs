/*
 * Handles the calculation, context-menu and template commands of the macro industry view. Ribbon
 * button handlers forward to the matching context-menu handlers. Most of those handlers check that
 * indicators are selected and share one frequency, then open a modal calculation window through
 * PopCalculateWindow. When that window returns a formula, each selected indicator is cloned, the
 * formula is appended to the clone's formula chain, and the clones are appended to
 * _indicatorGridDataSource. Template commands either save the grid's indicators as a user template
 * or load a template on a background delegate and marshal back to the UI thread to bind it, with
 * the Action and IsSaveConfig fields remembering how loaded rows merge with existing ones.
 */
namespace ZalroVo
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Drawing;
    using System.Globalization;
    using System.Linq;
    using System.Runtime.Remoting.Messaging;
    using System.Windows.Forms;

    using DevExpress.XtraBars;
    using DevExpress.XtraEditors.Repository;
    using DevExpress.XtraGrid;
    using DevExpress.XtraGrid.Columns;
    using DevExpress.XtraGrid.Views.Grid;
    using DevExpress.XtraGrid.Views.Grid.ViewInfo;
    using DevExpress.XtraTreeList;

    using CyriTo;

    using ZalroVo.BLL;
    using ZalroVo.DAL;
    using ZalroVo.Entity;
    using ZalroVo.Model.Constant;
    using ZalroVo.Model.Delegates;
    using ZalroVo.Model.Entity;
    using ZalroVo.Model.Entity.Formula;
    using ZalroVo.Model.Enum;
    using ZalroVo.Properties;
    using ZalroVo.Uctrol;
    using ZalroVo.Uctrol.PopupWindow;
    using ZalroVo.Uctrol.SaveTemplateList;
    using ZalroVo.Utility;

    /// <summary>
    ///   The macro industry view.
    /// </summary>
    public partial class MacroIndustryView : ControlBase, ILocateToWantedNode
    {
        #region Event Handling

        /// <summary>
        /// Opens the cut-by-time window for the selected indicators. A null selection shows a
        /// prompt and stops. Mixed frequencies show a warning and stop, because every indicator is
        /// compared with the first one's CurrFrequency. An empty list passes TrueForAll, since the
        /// predicate is never called.
        /// </summary>
        private void ToolStripMenuItemSubstractSample_Click(object sender, EventArgs e)
        {
            var selectedIndicators = this.GetCurrSelectedIndicators();
            if (selectedIndicators == null)
            {
                CustomEMMessageBox.Show("请选择指标", MessageBoxFormType.SuccessOk);
                return;
            }
            if (!selectedIndicators.TrueForAll(x => x.CurrFrequency == selectedIndicators[0].CurrFrequency))
            {
                CustomEMMessageBox.Show(Resources.MacroIndustry_ToolStripMenuItemIndex_Click_, MessageBoxFormType.WarningOk);
                return;
            }

            // The using block disposes the window only after PopCalculateWindow returns, and
            // ShowDialog there is modal, so the returned formula is read before disposal.
            using (var window = new CutByTimeWindow(this))
            {
                window.StartPosition = FormStartPosition.CenterScreen;
                this.PopCalculateWindow(window);
            }
        }

        /// <summary>
        /// Forwards to the context-menu handler so the ribbon and the menu run the same checks and
        /// window.
        /// </summary>
        private void btnCutByTime_ItemClick(object sender, ItemClickEventArgs e)
        {
            ToolStripMenuItemSubstractSample_Click(sender, e);
        }

        /// <summary>
        /// Runs the same selection and frequency checks as cut-by-time, then opens the merge
        /// window. Its MergeIndictorFormula result supplies the clones' start and end dates in
        /// PopCalculateWindow.
        /// </summary>
        private void ToolStripMenuItemIndicatorMerge_Click(object sender, EventArgs e)
        {
            var selectedIndicators = this.GetCurrSelectedIndicators();
            if (selectedIndicators == null)
            {
                CustomEMMessageBox.Show("请选择指标", MessageBoxFormType.SuccessOk);
                return;
            }
            if (!selectedIndicators.TrueForAll(x => x.CurrFrequency == selectedIndicators[0].CurrFrequency))
            {
                CustomEMMessageBox.Show(Resources.MacroIndustry_ToolStripMenuItemIndex_Click_, MessageBoxFormType.WarningOk);
                return;
            }

            using (var window = new MergeWindow(this))
            {
                window.StartPosition = FormStartPosition.CenterScreen;
                this.PopCalculateWindow(window);
            }
        }

        private void btnIndicarosMerge_ItemClick(object sender, ItemClickEventArgs e)
        {
            ToolStripMenuItemIndicatorMerge_Click(sender, e);
        }

        /// <summary>
        /// Ribbon entry for rounding, forwarding to the menu handler.
        /// </summary>
        private void btnRound_ItemClick(object sender, ItemClickEventArgs e)
        {
            ToolStripMenuItemRound_Click(sender, e);
        }

        /// <summary>
        /// Opens the rounding window without the selection or frequency checks the other commands
        /// run; PopCalculateWindow still reads the current selection itself.
        /// </summary>
        private void ToolStripMenuItemRound_Click(object sender, EventArgs e)
        {
            using (var window = new RoundWindow(this))
            {
                window.StartPosition = FormStartPosition.CenterScreen;
                this.PopCalculateWindow(window);
            }
        }

        /// <summary>
        /// Interval-sum command: the usual null and shared-frequency checks, then the region-sum
        /// window.
        /// </summary>
        private void ToolStripMenuItemPeriodSum_Click(object sender, EventArgs e)
        {
            var selectedIndicators = this.GetCurrSelectedIndicators();
            if (selectedIndicators == null)
            {
                CustomEMMessageBox.Show("请选择指标", MessageBoxFormType.SuccessOk);
                return;
            }
            if (!selectedIndicators.TrueForAll(x => x.CurrFrequency == selectedIndicators[0].CurrFrequency))
            {
                CustomEMMessageBox.Show(Resources.MacroIndustry_ToolStripMenuItemIndex_Click_, MessageBoxFormType.WarningOk);
                return;
            }

            using (var window = new RegionSumWindow(this))
            {
                window.StartPosition = FormStartPosition.CenterScreen;
                this.PopCalculateWindow(window);
            }
        }

        private void btnZoneSum_ItemClick(object sender, ItemClickEventArgs e)
        {
            ToolStripMenuItemPeriodSum_Click(sender, e);
        }

        /// <summary>
        /// Like rounding, standardizing opens its window with no selection checks.
        /// </summary>
        private void ToolStripMenuItemStandard_Click(object sender, EventArgs e)
        {
            using (var window = new StandardizeWindow(this))
            {
                window.StartPosition = FormStartPosition.CenterScreen;
                this.PopCalculateWindow(window);
            }
        }

        private void btnStandard_ItemClick(object sender, ItemClickEventArgs e)
        {
            ToolStripMenuItemStandard_Click(sender, e);
        }

        private void btnCalcaulateWithIndicator_ItemClick(object sender, ItemClickEventArgs e)
        {
            ToolStripMenuItemIndicatorBetweenCompute_Click(sender, e);
        }

        /// <summary>
        /// Calculation between indicators. IsCalculating is set before the window is shown. In
        /// PopCalculateWindow this window type triggers date intersection with the window's
        /// AimIndicator and parenthesised naming.
        /// </summary>
        private void ToolStripMenuItemIndicatorBetweenCompute_Click(object sender, EventArgs e)
        {
            var selectedIndicators = this.GetCurrSelectedIndicators();
            if (selectedIndicators == null)
            {
                CustomEMMessageBox.Show("请选择指标", MessageBoxFormType.SuccessOk);
                return;
            }
            if (!selectedIndicators.TrueForAll(x => x.CurrFrequency == selectedIndicators[0].CurrFrequency))
            {
                CustomEMMessageBox.Show(Resources.MacroIndustry_ToolStripMenuItemIndex_Click_, MessageBoxFormType.WarningOk);
                return;
            }

            using (var window = new CalculateWithIndicatorWindow(this))
            {
                window.StartPosition = FormStartPosition.CenterScreen;
                window.IsCalculating = true;
                this.PopCalculateWindow(window);
            }
        }

        private void btnCalculateWithConst_ItemClick(object sender, ItemClickEventArgs e)
        {
            ToolStripMenuItemIndicatorConst_Click(sender, e);
        }

        /// <summary>
        /// Indicator-with-constant calculation, with the usual selection and frequency checks
        /// before the window opens.
        /// </summary>
        private void ToolStripMenuItemIndicatorConst_Click(object sender, EventArgs e)
        {
            var selectedIndicators = this.GetCurrSelectedIndicators();
            if (selectedIndicators == null)
            {
                CustomEMMessageBox.Show("请选择指标", MessageBoxFormType.SuccessOk);
                return;
            }
            if (!selectedIndicators.TrueForAll(x => x.CurrFrequency == selectedIndicators[0].CurrFrequency))
            {
                CustomEMMessageBox.Show(Resources.MacroIndustry_ToolStripMenuItemIndex_Click_, MessageBoxFormType.WarningOk);
                return;
            }

            using (var window = new CalculateWithConstWindow(this))
            {
                window.StartPosition = FormStartPosition.CenterScreen;
                this.PopCalculateWindow(window);
            }
        }

        private void btnMutiIndicatorCalculte_ItemClick(object sender, ItemClickEventArgs e)
        {
            ToolStripMenuItemMultiIndicator_Click(sender, e);
        }

        /// <summary>
        /// The tool strip menu item multi indicator_ click.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void ToolStripMenuItemMultiIndicator_Click(object sender, EventArgs e)
        {
            // Unlike the other commands, this one shows the window itself instead of going through
            // PopCalculateWindow. It produces one new row for the whole selection rather than one
            // per selected indicator.
            var selectedIndicators = this.GetCurrSelectedIndicators();
            if (selectedIndicators == null)
            {
                CustomEMMessageBox.Show("请选择指标", MessageBoxFormType.SuccessOk);
                return;
            }
            if (!selectedIndicators.TrueForAll(x => x.CurrFrequency == selectedIndicators[0].CurrFrequency))
            {
                CustomEMMessageBox.Show(Resources.MacroIndustry_ToolStripMenuItemIndex_Click_, MessageBoxFormType.WarningOk);
                return;
            }

            using (var window = new MutiIndicatorCalculateWindow(this))
            {
                window.StartPosition = FormStartPosition.CenterScreen;
                window.ShowDialog(this);
                // ReturnFormula is null when the window closes without a result, and then nothing
                // changes.
                var formula = window.ReturnFormula;

                if (formula != null)
                {
                    var formulaName = null as string;
                    var formulaID = null as string;
                    if (formula.Setting != null)
                    {
                        formulaName = formula.Setting.MacroName;
                        formulaID = formula.Setting.MacroID;
                    }

                    // 获取当前选中行的索引
                    var currSelIndex = gvIndicators.GetSelectedRows().Last();

                    // The first selected indicator is cloned as the model for the new row, so its
                    // frequency and other copied fields come from it, while the dates span the
                    // whole selection.
                    var iii = selectedIndicators[0].Clone() as MacroIndicator; 
                    if (iii != null)
                    {
                        // A new list is built and assigned rather than calling Add on the clone's
                        // existing Formulas list; a null or empty chain starts with just this
                        // formula.
                        var oldFormulas = new List<BaseFormula>();
                        if (iii.Formulas != null)
                        {
                            if (iii.Formulas.Any())
                            {
                                oldFormulas.AddRange(iii.Formulas);
                            }
                        }

                        oldFormulas.Add(formula);
                        iii.Formulas = oldFormulas;
                        // Without a name from the formula's Setting, the formula expression text
                        // becomes the row name.
                        iii.MacroName = string.IsNullOrEmpty(formulaName) ? formula.FormulaExpress : formulaName;
                        // Generated IDs count rows that already carry formulas: with two such rows
                        // in the grid, the new row becomes EM3. A MacroID from Setting overrides
                        // this.
                        iii.MacroID = !string.IsNullOrEmpty(formulaID) ? formulaID : ("EM" + (_indicatorGridDataSource.Where(x => x.Formulas != null).Count() + 1).ToString(CultureInfo.InvariantCulture));
                        string startDate, endDate;

                        // Start and end dates come from UtilityDataHelp.GetTimeSpan across all
                        // selected indicators.
                        UtilityDataHelp.GetTimeSpan(selectedIndicators, out startDate, out endDate);

                        iii.StartDate = startDate;
                        iii.EndDate = endDate;
                        // An empty NewUnit from the window keeps the first selected indicator's
                        // unit.
                        iii.Unit = string.IsNullOrEmpty(window.NewUnit) ? selectedIndicators[0].Unit : window.NewUnit;
                        iii.DataSource = "Choice数据";
                        iii.Region = "中国";
                        iii.CurrentFrequencyText = CommonHelper.KeepSameWithCurrFrequency(iii.CurrFrequency);

                        // The new row is inserted directly below the last selected row, and later
                        // rows shift down by one.
                        _indicatorGridDataSource.Insert(currSelIndex + 1, iii);

                        var rowCnt = _indicatorGridDataSource.Count;
                        // Selects only the inserted row and clears every other selection, so the
                        // new result is highlighted and the next command acts on it.
                        for (var i = 0; i < rowCnt; ++i)
                        {
                            if (currSelIndex + 1 == i)
                            {
                                this.gvIndicators.SelectRow(i);
                            }
                            else
                            {
                                this.gvIndicators.UnselectRow(i);    
                            }
                            
                        }
                    }

                    // Reassigning DataSource and calling RefreshDataSource make the grid show the
                    // inserted row.
                    this.gcIndicators.DataSource = _indicatorGridDataSource;

                    this.gcIndicators.RefreshDataSource();
                }
            }
        }

        /// <summary>
        /// 指标复制
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void ToolStripMenuItemIndicatorCopy_Click(object sender, EventArgs e)
        {
            // Copy opens its window with no selection checks; PopCalculateWindow does the cloning.
            using (var window = new IndicatorCopyWindow(this))
            {
                window.StartPosition = FormStartPosition.CenterScreen;
                this.PopCalculateWindow(window);
            }
        }

        /// <summary>
        ///   弹出经济数据运算界面
        /// </summary>
        public void PopCalculateWindow(ExtendXtraFrom form)
        {
            // Shows the given calculation window modally. If it returns a formula, each indicator
            // that was selected when the call started becomes a new derived row. The selection is
            // read before the dialog opens, and any exception is logged and rethrown to the
            // caller.
            try
            {
                var seleIndicator = this.GetCurrSelectedIndicators();
                form.StartPosition = FormStartPosition.CenterScreen;
                form.ShowDialog(this);

                var returnValue = form.ReturnFormula;
                if (returnValue != null)
                {
                    var result = new List<MacroIndicator>();
                    // Numbering starts after the rows that already carry formulas and advances
                    // once per selected indicator: with one formula row and three selected
                    // indicators, the IDs are EM2, EM3 and EM4. If Setting supplies a MacroID,
                    // every clone gets that same ID.
                    var currentCount = _indicatorGridDataSource.Where(x => x.Formulas != null).Count() + 1;

                    var formulaName = null as string;
                    var formulaID = null as string;
                    var reserveNo = null as string;

                    if (returnValue.Setting != null)
                    {
                        formulaName = returnValue.Setting.MacroName;
                        formulaID = returnValue.Setting.MacroID;
                        reserveNo = returnValue.Setting.ReserveNo;
                    }

                    // A CurrFrequency of zero on the formula makes each clone keep its source's
                    // frequency; any other value replaces it.
                    var preCurrFrequency = returnValue.CurrFrequency;

                    foreach (var asi in seleIndicator)
                    {
                        var iii = asi.Clone() as MacroIndicator;
                        if (iii != null)
                        {
                            iii.MacroID = string.IsNullOrEmpty(formulaID) ? "EM" + currentCount : formulaID;
                            var oldFormulas = new List<BaseFormula>();
                            if (iii.Formulas != null)
                            {
                                if (iii.Formulas.Any())
                                {
                                    oldFormulas.AddRange(iii.Formulas);
                                }
                            }

                            // The formula is appended last, so Formulas holds the source's
                            // existing chain first and this calculation after it.
                            oldFormulas.Add(returnValue);
                            iii.Formulas = oldFormulas;
                            // The default name is the source name followed by the formula
                            // expression.
                            iii.MacroName = string.IsNullOrEmpty(formulaName) ? asi.MacroName + returnValue.FormulaExpress : formulaName;

                            // This branch is chosen by window type, while the two branches below
                            // are chosen by formula type.
                            if (form is CalculateWithIndicatorWindow)
                            {
                                // 有效期的数据，必须做交集
                                CalculateWithIndicatorWindow window = form as CalculateWithIndicatorWindow;
                                string startDate, endDate;

                                // Dates are the span GetTimeSpan returns for the source and the
                                // target indicator together. The name is wrapped in parentheses
                                // with the target's name inside: source A, expression text "+" and
                                // target B give "(A+B)".
                                UtilityDataHelp.GetTimeSpan(new List<MacroIndicator>() { asi, window.AimIndicator }, out startDate, out endDate);

                                iii.StartDate = startDate;
                                iii.EndDate = endDate;
                                var temp = returnValue as CalculateWithIndicatorFormula;
                                iii.MacroName = "(" + iii.MacroName + (temp != null ? temp.AimIndicator.MacroName : null) + ")";
                            }
                            else if (returnValue is CutByTimeFormula)
                            {
                                CutByTimeFormula temp = returnValue as CutByTimeFormula;
                                // Cut dates are formatted with the pattern
                                // GetDateFormatByFrequency returns for the clone's frequency, read
                                // before the frequency is replaced further down.
                                var mode = UtilityDataHelp.GetDateFormatByFrequency(iii.CurrFrequency);
                                iii.StartDate = temp.BenginDate.ToString(mode);
                                iii.EndDate = temp.EndDate.ToString(mode);
                            }
                            else if (returnValue is MergeIndictorFormula)
                            {
                                // Merged rows take the start and end dates held by the merge
                                // formula as they are.
                                MergeIndictorFormula temp = returnValue as MergeIndictorFormula;
                                iii.StartDate = temp.StartDate;
                                iii.EndDate = temp.EndDate;
                            }

                            iii.CurrFrequency = preCurrFrequency == 0 ? asi.CurrFrequency : preCurrFrequency;
                            iii.Unit = string.IsNullOrEmpty(form.NewUnit) ? asi.Unit : form.NewUnit;
                            // An empty ReserveNo falls back to N2.
                            iii.ResverNo = string.IsNullOrEmpty(reserveNo) ? "N2" : reserveNo;
                            iii.DataSource = "Choice数据";
                            iii.Region = "中国";
                            iii.CurrentFrequencyText = CommonHelper.KeepSameWithCurrFrequency(iii.CurrFrequency);
                            result.Add(iii);
                        }

                        // The counter advances even when a clone fails the cast, so a skipped
                        // indicator still uses up an ID number.
                        currentCount++;
                    }

                    // All clones are added in one call after the loop.
                    this.AppendFormulaedInidicators(result);
                }
            }
            catch (Exception ex)
            {
                Logger.Write(ex);
                throw;
            }
        }

        private void btnIndicatorCopy_ItemClick(object sender, ItemClickEventArgs e)
        {
            ToolStripMenuItemIndicatorCopy_Click(sender, e);
        }

        /// <summary>
        /// Context menu for the indicator list. The clicked row is focused first so GetFocusedRow
        /// returns it. For an UnRegular-frequency indicator, menu items from index 15 to the end
        /// and btnIndicataor are disabled. For any other row they are enabled again, because the
        /// same menu object is reused. Clicks outside a row show no menu.
        /// </summary>
        public void gvIndicators_ShowGridMenu(object sender, PopupMenuShowingEventArgs e)
        {
            // 直接用PopupMenu.Show(e.Point)弹出的菜单默认位置不好看，改用下面的方法
            GridHitInfo hitInfo = gvIndicators.CalcHitInfo(e.Point);

            if (hitInfo.InRow)
            {
                this.gvIndicators.FocusedRowHandle = hitInfo.RowHandle;
                var data = this.gvIndicators.GetFocusedRow() as MacroIndicator;
                if (data != null && data.CurrFrequency == DataFrequency.UnRegular)
                {
                    for (var i = 15; i < this.cMenuPoint.Items.Count; ++i)
                    {
                        cMenuPoint.Items[i].Enabled = false;
                    }
                    btnIndicataor.Enabled = false;
                }
                else
                {
                    for (var i = 15; i < this.cMenuPoint.Items.Count; ++i)
                    {
                        cMenuPoint.Items[i].Enabled = true;
                    }
                    btnIndicataor.Enabled = true;
                }

                Point pp = new Point(e.Point.X, e.Point.Y);
                cMenuPoint.Show(this.gvIndicators.GridControl, pp);
            }
        }

        public void gvIndicatorsValues_ShowGridMenu(object sender, PopupMenuShowingEventArgs e)
        {
            // 直接用PopupMenu.Show(e.Point)弹出的菜单默认位置不好看，改用下面的方法
            GridHitInfo hitInfo = gvIndicatorsValues.CalcHitInfo(e.Point);
            // The menu appears over a data cell, or over a column header other than the column
            // with AbsoluteIndex 0.
            if (hitInfo.InRowCell ||
                (hitInfo.InColumn && hitInfo.Column.AbsoluteIndex > 0))
            {
                this.gvIndicatorsValues.FocusedRowHandle = hitInfo.RowHandle;
                Point pp = new Point(e.Point.X, e.Point.Y);
                cMenuTree.Show(this.gcIndicatorsValues, pp);
            }
        }

        /// <summary>
        ///   清空
        /// </summary>
        private void ClearIndicatorsValues()
        {
            // Empties the values table and drops the reference; when the field is already null,
            // nothing happens, so repeated calls are harmless.
            if (_valueGridDataSource != null)
            {
                _valueGridDataSource.Rows.Clear();
                _valueGridDataSource.Clear();
                _valueGridDataSource = null;
            }
        }

        /// <summary>
        /// The tool strip menu item save_ click.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void SaveNewTemplateItemItemClick(object sender, ItemClickEventArgs e)
        {
            // Only a grid bound to a List<MacroIndicator> can be saved; any other source returns
            // without action.
            var selData = this.gvIndicators.DataSource as List<MacroIndicator>;
            if (selData == null)
            {
                return;
            }

            // 解决模板名字和单位回显ID的问题
            var GridColumnMacoName = this.gvIndicators.Columns[0];
            var GridColumnRemark = gvIndicators.Columns[3];

            // Names and units are overwritten in place on the bound indicator objects with the
            // text the grid shows for them in columns 0 and 3. The template therefore stores what
            // the user sees, and the grid's own rows change too.
            for (int i = 0; i < selData.Count; i++)
            {
                string name = this.gvIndicators.GetDisplayTextByColumnValue(GridColumnMacoName, selData[i].MacroName);
                string remark2 = gvIndicators.GetDisplayTextByColumnValue(GridColumnRemark, selData[i].Unit);
                selData[i].MacroName = name;
                selData[i].Unit = remark2;
            }

            // With no rows, no dialog opens and the template tree is not rebound.
            if (this.gvIndicators.RowCount > 0)
            {
                // The default template name comes from MongoDBConstant.DictMoudleTempleteName for
                // the current TreeType and is put in the dialog's name box.
                CsmDefineFloder.EdbFileName = MongoDBConstant.DictMoudleTempleteName[this.TreeType];
                using (CollectionTemplate form = new CollectionTemplate())
                {
                    form.UserTemplateObject = null;

                    form.StartPosition = FormStartPosition.CenterParent;
                    form.IndicatorList = selData;
                    // UserTemplateObject is first set to null, then filled with the user's
                    // existing templates for this tree type before the dialog opens.
                    form.UserTemplateObject = TemplateRetriver.GetTemplateData(this.TreeType, ETempleteType.User);
                    form.TopLevel = true;
                    form.TopMost = false;
                    // This Manual setting replaces the CenterParent position set a few lines
                    // earlier.
                    form.StartPosition = FormStartPosition.Manual;
                    
                    IApp owner = CyriTo.ServiceHelper.GetService<IApp>();
                    // The icon path is built under the MdataDir of the IApp service.
                    string strFilename = string.Format("{0}\\Plugin\\Images\\Shell\\favicon.ico", owner.MdataDir);
                    form.Icon = Icon.ExtractAssociatedIcon(strFilename);
                    form.Text = "模板另存为";
                    form.Collections.textBox1.Text = CsmDefineFloder.EdbFileName;
                    ((Form)form).ShowIcon = true;
                    ((Form)form).ShowInTaskbar = true;
                    form.ShowDialog(this);

                    // 添加新增的模板到绑定数据源
                    if (form.TemplateDIR != null)
                    {
                        // A cancelled dialog leaves TemplateDIR null. Otherwise, the saved
                        // indicators are recorded under that key in newAddedTemplates as a new
                        // list holding the same indicator objects.
                        newAddedTemplates.Add(form.TemplateDIR, new List<MacroIndicator>(selData));
                    }
                }

                // TryGetValue writes its result into the _currTreeContainer field. That
                // container's user-template tree is then rebound for this TreeType so the new
                // template appears.
                if (_dicTreeZoneMap.TryGetValue(this._currTreeType, out this._currTreeContainer) && this._currTreeContainer.TlMyModel != null)
                {
                    this._currTreeContainer.TlMyModel.AsyncBindTemp(this.TreeType, ETempleteType.User);
                }
            }
        }

        private void barOpenTemplateItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                // Opening a template runs in three stages. The modal picker sets
                // CsmDefineFloder.OpenFileName. The file is deserialized on the UI thread.
                // DataTransformer.UpdateIndicatorInfo then runs on a thread-pool thread through
                // the delegate's BeginInvoke.
                using (OpenTempForm form = new OpenTempForm())
                {
                    // The picker receives GetIndicatorsFormTemptesFile as the callback for reading
                    // indicators from a template file.
                    form.GetIndicators = GetIndicatorsFormTemptesFile;
                    form.TreeType = this.TreeType;
                    form.UserTemplateObject = null;

                    form.StartPosition = FormStartPosition.CenterParent;

                    // 加载dataStorage 数据比较大
                    form.UserTemplateObject = TemplateRetriver.GetTemplateData(this.TreeType, ETempleteType.User);

                    IApp owner = CyriTo.ServiceHelper.GetService<IApp>();
                    string strFilename = string.Format("{0}\\Plugin\\Images\\Shell\\favicon.ico", owner.MdataDir);
                    form.Icon = Icon.ExtractAssociatedIcon(strFilename);
                    form.ShowDialog(this);
                    // OpenFileName is a static value; null means no template was chosen.
                    if (CsmDefineFloder.OpenFileName != null)
                    {
                        // 加载序列到本地然后绑定
                        var templateIndicators = CsmDefineFloder.DeSerializeMacroIndicator(CsmDefineFloder.OpenFileName, TreeType);

                        FuncUpdateIndicatorInfo fuii = new FuncUpdateIndicatorInfo(DataTransformer.UpdateIndicatorInfo);

                        // In the completion callback, AsyncResult gives back the delegate so
                        // EndInvoke can collect the result; any exception thrown by
                        // UpdateIndicatorInfo surfaces at EndInvoke.
                        fuii.BeginInvoke(templateIndicators, this.TreeType, @async =>
                            {
                                var asynchronousResult = (AsyncResult)@async;
                                var invokedMethod = (FuncUpdateIndicatorInfo)asynchronousResult.AsyncDelegate;

                                try
                                {
                                    var temp = invokedMethod.EndInvoke(@async);

                                    // The callback runs off the UI thread, so binding is
                                    // marshalled back with Control.BeginInvoke before the grid is
                                    // touched.
                                    this.BeginInvoke(
                                            new FuncBindTempleteIndicators(this.BindTempleteIndicators),
                                            new object[] { temp });
                                }
                                catch (Exception ex)
                                {
                                    // Failures in the background update are only logged; the user
                                    // sees no message and the grid stays unchanged.
                                    Logger.Write(ex);
                                }
                            }, null);
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions on the UI thread, such as from loading templates or deserializing,
                // are logged and the user is told the template is being updated.
                Logger.Write(ex);
                MessageBox.Show("模板正在更新中!");
            }
        }

        /// <summary>
        /// 绑定 grid
        /// </summary>
        /// <param name="gc">
        /// The gc.
        /// </param>
        /// <param name="gv">
        /// The gv.
        /// </param>
        /// <param name="source">
        /// The source.
        /// </param>
        private static void BindData2Grid(GridControl gc, GridView gv, object source)
        {
            // BeginDataUpdate and EndDataUpdate hold off view updates while the source changes.
            // EndDataUpdate sits in finally so the view is not left suspended if an assignment
            // throws. Setting DataSource to null first makes the grid rebind even when source is
            // the object already bound.
            try
            {
                gv.BeginDataUpdate();
                gc.DataSource = null;
                gc.DataSource = source;
            }
            finally
            {
                gv.EndDataUpdate();
            }
        }

        /// <summary>
        /// 在打开模板之前判断选择
        /// </summary>
        /// <param name="tempData">
        /// The temp data.
        /// </param>
        private void PopupBeforeOpenTemplateWindow(List<MacroIndicator> tempData)
        {
            // Asks how a loaded template should combine with the current rows. Replace clears the
            // grid source, then appends; Append keeps existing rows. The chosen action and the
            // remember flag are stored for later loads. Any result other than OK resets Action to
            // Na and IsSaveConfig to false, so the next load asks again.
            using (BeforeOpenTemplateWindow window = new BeforeOpenTemplateWindow())
            {
                // The dialog is owned by ConstValues.CurrForm rather than by this control.
                DialogResult result = window.ShowDialog(ConstValues.CurrForm);
                if (DialogResult.OK == result)
                {
                    if (window.Action == BeforeOpenTemplateAction.Replace)
                    {
                        this._indicatorGridDataSource.Clear();
                        AppendDataToIndicatorGrid(tempData);
                    }
                    else if (window.Action == BeforeOpenTemplateAction.Append)
                    {
                        this.AppendDataToIndicatorGrid(tempData);
                    }

                    Action = window.Action;
                    IsSaveConfig = window.IsSaveConfig;
                    return;
                }

                Action = BeforeOpenTemplateAction.Na;
                IsSaveConfig = false;
                return;
            }
        }

        /// <summary>
        /// 绑定打开模版数据之后 进行的操作
        /// </summary>
        /// <param name="tempData">
        /// The temp data.
        /// </param>
        private void BindTempleteIndicators(List<MacroIndicator> tempData)
        {
            // Decides how template indicators reach the grid. A null or empty template does
            // nothing, and an empty grid takes the rows without asking. Otherwise the user is
            // asked, unless a remembered choice exists.
            if (tempData == null || tempData.Count == 0)
            {
                return;
            }

            if (_indicatorGridDataSource == null || _indicatorGridDataSource.Count == 0)
            {
                AppendDataToIndicatorGrid(tempData);
                return;
            }

            if (!IsSaveConfig)
            {
                PopupBeforeOpenTemplateWindow(tempData);
                return;
            }

            // With IsSaveConfig set, the stored Action is reapplied without a prompt. Na still
            // prompts, and any other value does nothing.
            switch (Action)
            {
                case BeforeOpenTemplateAction.Append:
                    AppendDataToIndicatorGrid(tempData);
                    return;
                case BeforeOpenTemplateAction.Replace:
                    this._indicatorGridDataSource.Clear();
                    AppendDataToIndicatorGrid(tempData);
                    return;
                case BeforeOpenTemplateAction.Na:
                    PopupBeforeOpenTemplateWindow(tempData);
                    return;
                default:
                    return;
            }
        }
        #endregion
    }
}
