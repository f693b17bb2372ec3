/*
 * Drives a quote-sequence export screen: the user picks a market (stock, fund or index),
 * securities, fields, a period, price-adjustment options and an output layout, then exports the
 * data. Each market keeps its own condition object, and the market buttons save the screen into
 * it, rebuild the layout and, on later visits, restore the controls through SetScreenCondition.
 * The export button checks the row limit, the input and the security codes, asks for a save
 * location when the output is not Excel, then starts SearchData on a new thread. The stop button
 * cancels every query id still held in its two lists. Loading is deferred through BeginInvoke and
 * a one-shot timer, and Dispose releases cached images, tree lists and controls.
 */
#region Using Derective

using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using TorroVan.BlockTreeList;
using LanraVel;
using PriroVel;
using DorsaTec;
using CyriTo;
using BraraTo.Common;
using BraraTo.Data;
using BraraTo.UserControls;


#endregion

namespace BraraTo.Componet
{
    /// <summary>
    /// 数据序列主界面
    /// </summary>
    public partial class QuoteSequence : ControlBase
    {
        /// <summary>
        ///设置画面上的选择条件状态
        /// </summary>
        private void SetScreenCondition()
        {
            // Starts from a fresh default object, so a market type that matches no case below
            // still gives a non-null condition object for the rest of the method.
            SequenceSearchConditionData conditionData = new SequenceSearchConditionData();
            switch (_marketType)
            {
                case MarketType.Stock:
                    conditionData = _sequenceStockConditionData;
                    break;
                case MarketType.Fund:
                    conditionData = _sequenceFundConditionData;
                    break;
                case MarketType.Index:
                    conditionData = _sequenceIndexConditionData;
                    break;
            }
            // The index selection and, further down, the calculation period are restored by helper
            // calls before each radio group is set from the same condition object.
            SetSelectIndex(conditionData);


            // Each radio group is cleared first and then exactly one button is checked; a value
            // not matched by any case falls back to the group's first option.
            radNoneComplexRight.Checked = false;
            radBeforeComplexRight.Checked = false;
            radAfterComplexRight.Checked = false;
            switch (conditionData.ComplexRightType)
            {
                case ComplexRightType.None:
                    radNoneComplexRight.Checked = true;
                    break;
                case ComplexRightType.Before:
                    radBeforeComplexRight.Checked = true;
                    break;
                case ComplexRightType.After:
                    radAfterComplexRight.Checked = true;
                    break;
                default:
                    radNoneComplexRight.Checked = true;
                    break;
            }
            // A base other than MarketInDay or FirstDaySection leaves the group with no selection
            // (-1).
            radGroupWeightBase.SelectedIndex
                = conditionData.ComplexRightBase == ComplexRightBase.MarketInDay
                ? 0
                : conditionData.ComplexRightBase == ComplexRightBase.FirstDaySection
                ? 1
                : -1;

            // SetCalcPeriod runs before the period radios are set, so the radios below reflect
            // conditionData.CalcPeriod whatever the helper does.
            SetCalcPeriod(conditionData);
            radDay.Checked
                = radWeek.Checked
                = radMonth.Checked
                = radYear.Checked = false;
            switch (conditionData.CalcPeriod)
            {
                case CalculatePeriod.Day:
                    radDay.Checked = true;
                    break;
                case CalculatePeriod.Week:
                    radWeek.Checked = true;
                    break;
                case CalculatePeriod.Month:
                    radMonth.Checked = true;
                    break;
                case CalculatePeriod.Year:
                    radYear.Checked = true;
                    break;
                default:
                    radDay.Checked = true;
                    break;
            }
            // The null-value format follows the same clear-then-check pattern; an unknown
            // NullFormat shows as None.
            radNullFormatNone.Checked
                = radNullFormatZero.Checked
                = radNullFormatNA.Checked
                = radNullFormatBlank.Checked = false;
            switch (conditionData.NullFormat)
            {
                case NullFormat.None:
                    radNullFormatNone.Checked = true;
                    break;
                case NullFormat.Zero:
                    radNullFormatZero.Checked = true;
                    break;
                case NullFormat.NA:
                    radNullFormatNA.Checked = true;
                    break;
                case NullFormat.Blank:
                    radNullFormatBlank.Checked = true;
                    break;
                default:
                    radNullFormatNone.Checked = true;
                    break;
            }
            // Only two date formats exist here; any other value is shown as the dashed YYYY_MM_DD
            // form.
            radDateFormatYyyy_Mm_Dd.Checked = radDateFormatYyyyMmDd.Checked = false;
            switch (conditionData.DateFormat)
            {
                case DateFormat.YYYY_MM_DD:
                    radDateFormatYyyy_Mm_Dd.Checked = true;
                    break;
                case DateFormat.YYYYMMDD:
                    radDateFormatYyyyMmDd.Checked = true;
                    break;
                default:
                    radDateFormatYyyy_Mm_Dd.Checked = true;
                    break;
            }
            // An unrecognised file type is shown as Excel, the same default the output-type
            // handler forces when DBF is disabled.
            radFileFormatExcel.Checked = radFileFormatDbf.Checked = radFileFormatCsv.Checked = false;
            switch (conditionData.FileType)
            {
                case FileType.EXCEL:
                    radFileFormatExcel.Checked = true;
                    break;
                case FileType.DBF:
                    radFileFormatDbf.Checked = true;
                    break;
                case FileType.CSV:
                    radFileFormatCsv.Checked = true;
                    break;
                default:
                    radFileFormatExcel.Checked = true;
                    break;
            }
            // The index order 0 to 3 (StockOneByOne, Order, ItemTime, TimeItem) must match the
            // cases in cmbOutputTypeEdit_SelectedIndexChanged; any other output type leaves the
            // combo with no selection (-1), which that handler treats as its default case.
            cmbOutputTypeEdit.SelectedIndex 
                = conditionData.OutputType == OutputType.StockOneByOne
                ? 0 : conditionData.OutputType == OutputType.Order
                ? 1 : conditionData.OutputType == OutputType.ItemTime 
                ? 2 : conditionData.OutputType == OutputType.TimeItem ? 3 : -1;
        }

        /// <summary>
        /// Called only through BeginInvoke from the Load handler, so the layout is built after Load
        /// has returned rather than inside it.
        /// </summary>
        private void LoadFormData()
        {
            InitControlLayout();
        }

        #region Event Handlers

        private void QuoteSequence_Load(object sender, EventArgs e)
        {
            // BeginInvoke needs a window handle; without one the layout build is not queued here
            // at all.
            if (IsHandleCreated)
                BeginInvoke(new LoadFormDataDelegate(LoadFormData));//异步
             // A one-shot timer: its tick starts the security selector's own timer and then stops
             // itself, so the selector begins its delayed loading INDEX_JJ milliseconds after
             // Load.
             System.Windows.Forms.Timer tmr = new System.Windows.Forms.Timer();
             tmr.Interval = INDEX_JJ;
             tmr.Tick += new EventHandler(timer1_Tick);
             tmr.Start();
        }

        /// <summary>
        /// 右侧选择项改变后设置窗口布局
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmbOutputTypeEdit_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Maps the output-type index to a preview image and to whether DBF is allowed. Indexes
            // 0 and 1 allow DBF, while 2, 3 and any other value disable it and force Excel. Each
            // image is fetched once, cached in its field, and disposed in Dispose.
            switch (cmbOutputTypeEdit.SelectedIndex)
            {
                case 0:
                    radFileFormatDbf.Enabled = true;
                    if (ImgStockOutput == null)
                        ImgStockOutput = DraviNix.ClientCallBack.GetInstance().UIService.GetImage(DataConst.IconStockOutput, new Point(0, 0), new Size(547, 245));
                    picBoxGraphStyle.BackgroundImage = ImgStockOutput;
                    break;
                case 1:
                    radFileFormatDbf.Enabled = true;
                    if (ImgOrderOutput == null)
                        ImgOrderOutput = DraviNix.ClientCallBack.GetInstance().UIService.GetImage(DataConst.IconOrderOutput, new Point(0, 0), new Size(547, 245));
                    picBoxGraphStyle.BackgroundImage = ImgOrderOutput;
                    break;
                case 2:
                    radFileFormatDbf.Enabled = false;
                    radFileFormatExcel.Checked = true;
                    if (ImgTypeTime == null)
                        ImgTypeTime = DraviNix.ClientCallBack.GetInstance().UIService.GetImage(DataConst.IconTypeTime, new Point(0, 0), new Size(547, 245));
                    picBoxGraphStyle.BackgroundImage = ImgTypeTime;
                    break;
                case 3:
                    radFileFormatDbf.Enabled = false;
                    radFileFormatExcel.Checked = true;
                    if (ImgTimeType == null)
                        ImgTimeType = DraviNix.ClientCallBack.GetInstance().UIService.GetImage(DataConst.IconTimeType, new Point(0, 0), new Size(547, 245));
                    picBoxGraphStyle.BackgroundImage = ImgTimeType;
                    break;
                default:
                    radFileFormatDbf.Enabled = false;
                    radFileFormatExcel.Checked = true;
                    // The default case, for example SelectedIndex -1 after an unknown output type,
                    // reuses the stock-by-stock image.
                    if (ImgStockOutput == null)
                        ImgStockOutput = DraviNix.ClientCallBack.GetInstance().UIService.GetImage(DataConst.IconStockOutput, new Point(0, 0), new Size(547, 245));
                    picBoxGraphStyle.BackgroundImage = ImgStockOutput;
                    break;
            }
        }


        /// <summary>
        /// 点击数据预览
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnExportData_Click(object sender, EventArgs e)
        {
            //因为股票权限和555相关（暂借用之前的数值），当做,柜台联席、经纪中心、资管联席可以导出300的产品。
            if (Authentication.LimitExportQuote_300)
            {//只有特定用户才会执行该段代码
                // For users under the export limit, a current sector view with more than 300 rows
                // stops the export with a warning. For example, 301 rows shows STOCKALERTMESSAGE
                // and returns; 300 rows passes.
                if (selectStock.CurrentSectorView != null)
                {
                    DataTable dt = selectStock.CurrentSectorView.ToTable();
                    if (dt != null && dt.Rows.Count > 300)
                    {
                        _app.ShowMessageBox(
                            MESSAGE_TIP,
                            STOCKALERTMESSAGE,
                            MessageBoxButtonType.OK,
                            MessageBoxFormType.Warning);
                        return;
                    }
                }
            }
            //清空之前的数据
            ClearOutPutValue();
            // The condition object built here is stored in a field because the worker thread
            // started below reads the search conditions from the screen's state.
            if (CheckInputValid())
            {
                _sequenceSearchConditionData = GetSequenceSearchConditionData();
                //校验插入调用参数的证券代码是否合法
                if (!CheckSecurityCds(_sequenceSearchConditionData.LstTotalSecurityCds))
                {
                    // Raised when CheckSecurityCds rejects the collected security codes; the
                    // export stops before any dialog or thread.
                    _app.ShowMessageBox(
                            MESSAGE_TIP,
                            "暂时不支持美股或港股的数据导出",
                            MessageBoxButtonType.OK,
                            MessageBoxFormType.Warning);
                    return;
                }
                // Excel output skips both dialogs, so _saveFilePath keeps whatever value it
                // already had for that path.
                if (_sequenceSearchConditionData.FileType != FileType.EXCEL)
                {
                    // The default name is computed for both branches but only the save-file dialog
                    // uses it; the folder dialog ignores it.
                    string fileName = GetDefaultFileName(_sequenceSearchConditionData);
                    // Inside this branch the file type is already not Excel, so only the
                    // StockOneByOne output type sends the user to a folder picker instead of a
                    // file picker.
                    if (_sequenceSearchConditionData.FileType != FileType.EXCEL
                            && _sequenceSearchConditionData.OutputType == OutputType.StockOneByOne)//证券一览表需要选择文件路径
                    {
                        // Cancelling the folder dialog returns with nothing started.
                        FolderBrowserDialog fbProjectFolder = new FolderBrowserDialog();
                        if (fbProjectFolder.ShowDialog() != DialogResult.OK)
                            return;
                        //结果集读取完成，并取数条件填写正确
                        _saveFilePath = fbProjectFolder.SelectedPath;

                    }
                    else//其他形式，可以进行文件保存
                    {
                        // SetSaveFileDialogProperty configures the dialog for the chosen
                        // conditions, and a non-empty default name then overrides the suggested
                        // file name.
                        SaveFileDialog fbProjectFolder = new SaveFileDialog();
                        //保存框弹出的初始文件为日期格式文件名
                        SetSaveFileDialogProperty(_sequenceSearchConditionData, fbProjectFolder);
                        if (!string.IsNullOrEmpty(fileName))
                        {
                            fbProjectFolder.FileName = fileName;
                        }

                        // Cancelling the save dialog returns with nothing started.
                        if (fbProjectFolder.ShowDialog() != DialogResult.OK)
                            return;



                        //结果集读取完成，并取数条件填写正确
                        _saveFilePath = fbProjectFolder.FileName;
                    }
                    // A bare name with no rooted path is not saved: the export stops here before
                    // any thread or progress bar is started.
                    if (!System.IO.Path.IsPathRooted(_saveFilePath))
                        return;
                }
                // The progress bar is switched to the outputting message before the thread starts,
                // so it shows from the moment the export begins.
                RefreshProcessBar(false, MESSAGE_OUTPUT_OUTING);
                //点击输出;
                Thread threadSearchData = new Thread(SearchData);
                // SearchData runs on its own thread, so the button handler returns at once and the
                // stop button stays usable during the export.
                threadSearchData.Start();
            }
        }

        /// <summary>
        ///  停止输出
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnStopExportData_Click(object sender, EventArgs e)
        {
            //清空之前的数据
            ClearOutPutValue();

            // 停止处理数据并生成文件，输出
            this._isEndOutput = true;
            // Results and flags are reset so that any work still running sees the end-output state
            // and no leftover data sets.
            _isStartOutFile = false;
            dsResult = null;
            dsResultFunction = null;
            this.flag = false;
            // Every outstanding request id in both lists is cancelled, then each list is cleared,
            // so a later stop does not cancel the same ids again.
            foreach (string queryGuidId in _lstQueryGuidId)
            {
                _dataQuery.CancelRequest(queryGuidId);
            }
            _lstQueryGuidId.Clear();
            foreach (string queryGuidId in _lstQueryFunctionGuidId)
            {
                _dataQuery.CancelRequest(queryGuidId);
            }
            _lstQueryFunctionGuidId.Clear();
        }

        /// <summary>
        /// 关闭界面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnClose_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// 切换至股票
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void stockButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The current screen is saved while _marketType still names the market being left, so
            // its conditions are stored under that market before the switch.
            SaveScreenCondioton();
            _marketType = MarketType.Stock;

            //重新布局
            tableLayoutPanel4.SuspendLayout();
            // The layout rebuild is wrapped in Suspend/ResumeLayout so the panel recalculates once
            // after InitControlLayout rather than on each control change.
            InitControlLayout();
            tableLayoutPanel4.ResumeLayout();
            tableLayoutPanel4.PerformLayout();

            // Only the clicked market's bar button stays pressed.
            stockButton.Down = true;
            fundButton.Down = false;
            indexButton.Down = false;

            // On the first visit to a market the controls keep what InitControlLayout set; from
            // the second visit on they are restored from that market's saved conditions.
            if (!_isStockFirstClick)
            {
                SetScreenCondition();
            }
            _isStockFirstClick = false;
        }

        /// <summary>
        /// 切换至基金
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void fundButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Same sequence as the stock button: save under the old market, switch, rebuild, then
            // restore if this is not the first visit.
            SaveScreenCondioton();
            _marketType = MarketType.Fund;

            //重新布局
            tableLayoutPanel4.SuspendLayout();
            InitControlLayout();
            tableLayoutPanel4.ResumeLayout();
            tableLayoutPanel4.PerformLayout();


            stockButton.Down = false;
            fundButton.Down = true;
            indexButton.Down = false;
            // The fund flag is separate from the stock and index flags, so each market skips
            // restoration only on its own first visit.
            if (!_isFundFirstClick)
            {
                SetScreenCondition();
            }
            _isFundFirstClick = false;
        }

        /// <summary>
        /// 切换至指数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void indexButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Same sequence as the other market buttons, here for indexes.
            SaveScreenCondioton();
            _marketType = MarketType.Index;

            //重新布局
            tableLayoutPanel4.SuspendLayout();
            InitControlLayout();
            tableLayoutPanel4.ResumeLayout();
            tableLayoutPanel4.PerformLayout();

            stockButton.Down = false;
            fundButton.Down = false;
            indexButton.Down = true;
            // After this runs once, every later index click restores the saved index conditions.
            if (!_isIndexFirstClick)
            {
                SetScreenCondition();
            }
            _isIndexFirstClick = false;
        }
        /// <summary>
        /// 切换文件格式改变输出方式的值
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void radGroupFileFormat_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The old index is remembered because clearing and refilling the items resets the
            // combo's selection.
            int currentSelectedIndex = cmbOutputTypeEdit.SelectedIndex;
            // DBF uses its own list of output-type names, while every other file format uses the
            // general list.
            if (radFileFormatDbf.Checked)
            {
                cmbOutputTypeEdit.Properties.Items.Clear();
                cmbOutputTypeEdit.Properties.Items.AddRange(DataConst.OutputTypeNamesDBF);
                // The old index is kept if the new list is long enough, otherwise selection falls
                // back to 0; for example index 3 with a two-item list becomes 0.
                cmbOutputTypeEdit.SelectedIndex = cmbOutputTypeEdit.Properties.Items.Count > currentSelectedIndex ? currentSelectedIndex : 0;
            }
            else
            {
                cmbOutputTypeEdit.Properties.Items.Clear();
                cmbOutputTypeEdit.Properties.Items.AddRange(DataConst.OutputTypeNames);
                cmbOutputTypeEdit.SelectedIndex = cmbOutputTypeEdit.Properties.Items.Count > currentSelectedIndex ? currentSelectedIndex : 0;
            }
        }
        #endregion

        #region 延迟加载选择控件

        /// <summary>
        /// 延迟加载数据，为了解决界面卡顿现象 及时行情到序列完成开始加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void timer1_Tick(object sender, EventArgs e)
        {
            // Starts the selector's own timer and stops the sender, so this one-shot timer fires
            // once.
            selectStock.SetTimerStart(true);
            (sender as System.Windows.Forms.Timer).Stop();
        }

        /// <summary>
        /// Shows the index, time and result group controls; repeated ticks only set Visible to true
        /// again.
        /// </summary>
        private void blockTimer_Tick(object sender, EventArgs e)
        {
            gcSelectIndex.Visible = true;
            gcTimeSelect.Visible = true;
            gcResult.Visible = true;
        }

        #endregion
        
        #region Dispose
        /// <summary>
        /// 释放资源
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {

            // Exceptions during cleanup are logged and swallowed, so components and base.Dispose
            // below still run.
            try
            {
                // Events are released before the objects they reference are disposed.
                ReleaseEvents();

                // Each tree list is disposed and nulled, so a repeated Dispose call skips it
                // through the null check.
                if (_systemTreeListStock != null)
                {
                    _systemTreeListStock.Dispose();
                    _systemTreeListStock = null;
                }
                if (_systemTreeListFund != null)
                {
                    _systemTreeListFund.Dispose();
                    _systemTreeListFund = null;
                }
                if (_systemTreeListIndex != null)
                {
                    _systemTreeListIndex.Dispose();
                    _systemTreeListIndex = null;
                }
                // These are the preview images cached by the output-type handler; any that were
                // never loaded are still null and skipped.
                if (ImgStockOutput != null)
                {
                    ImgStockOutput.Dispose();
                    ImgStockOutput = null;
                }
                if (ImgOrderOutput != null)
                {
                    ImgOrderOutput.Dispose();
                    ImgOrderOutput = null;
                }
                if (ImgTypeTime != null)
                {
                    ImgTypeTime.Dispose();
                    ImgTypeTime = null;
                }
                if (ImgTimeType != null)
                {
                    ImgTimeType.Dispose();
                    ImgTimeType = null;
                }
                // The function-name list and field-name dictionary are emptied and dropped
                // together with the other cached state.
                if (_lstSearchFuncNames != null)
                {
                    _lstSearchFuncNames.Clear();
                    _lstSearchFuncNames = null;
                }
                if (_dicSearchFieldNms != null)
                {
                    _dicSearchFieldNms.Clear();
                    _dicSearchFieldNms = null;
                }
                // The bar items and designer controls are disposed one by one inside the try
                // block, regardless of the disposing flag.
                bar3.Dispose();
                barManager1.Dispose();
                bar1.Dispose();
                stockButton.Dispose();
                indexButton.Dispose();
                barDockControl1.Dispose();
                barDockControl2.Dispose();
                barDockControl3.Dispose();
                barDockControl4.Dispose();
                fundButton.Dispose();
                tableLayoutPanel8.Dispose();
                tableLayoutPanel2.Dispose();

                btnExportData.Dispose();
                btnStopExportData.Dispose();

                selectStock.Dispose();
                gcSelectIndex.Dispose();

                tableLayoutPanel4.Dispose();
                ChkAll.Dispose();
                Chk11Open.Dispose();
                Chk12Spj.Dispose();
                Chk13High.Dispose();
                Chk14Low.Dispose();
                Chk15Zd.Dispose();
                Chk16Zdf.Dispose();
                Chk17QSpj.Dispose();
                Chk18kJJ.Dispose();
                Chk19TVol.Dispose();
                Chk26AGCirMarketValue.Dispose();
                Chk20ValCny.Dispose();
                Chk27BGCirMarketValue.Dispose();
                Chk21TurnRate.Dispose();
                Chk28TotalShare.Dispose();
                Chk22PE.Dispose();
                Chk29AGCirMarketShare.Dispose();
                Chk23PB.Dispose();
                Chk30BGCirMarketShare.Dispose();
                Chk24PS.Dispose();
                Chk31PCF.Dispose();
                Chk25Zsz.Dispose();
                Chk32TTM.Dispose();
                tableLayoutPanel5.Dispose();
                lblComplexRight.Dispose();
                radGroupWeightBase.Dispose();
                gcTimeSelect.Dispose();
                tableLayoutPanel6.Dispose();
                tableLayoutPanel7.Dispose();
                tableLayoutPanel9.Dispose();
                tableLayoutPanel10.Dispose();
                tableLayoutPanel11.Dispose();
                tableLayoutPanel12.Dispose();
                emLabelControl3.Dispose();
                emLabelControl4.Dispose();
                toDateEdit.Dispose();
                emLabelControl7.Dispose();
                emLabelControl9.Dispose();
                emLabelControl28.Dispose();
                emLabelControl27.Dispose();
                gcResult.Dispose();
                fromDateEdit.Dispose();
                fromDateEdit1.Dispose();
                lblMarketInDay.Dispose();
                lblLastestDay.Dispose();
                lblOutputTip.Dispose();
                emLabelControl5.Dispose();
                cmbOutputTypeEdit.Dispose();
                emLabelControl25.Dispose();
                picBoxGraphStyle.Dispose();
                radOneWeek.Dispose();
                radOneMonth.Dispose();
                radThreeMonth.Dispose();
                radOneYear.Dispose();
                radThreeYear.Dispose();
                radFiveYear.Dispose();
                radTenYear.Dispose();
                radFromListing.Dispose();
                radFrom.Dispose();
                radFromTo.Dispose();
                radNoneComplexRight.Dispose();
                radAfterComplexRight.Dispose();
                radBeforeComplexRight.Dispose();
                radDay.Dispose();
                radWeek.Dispose();
                radMonth.Dispose();
                radYear.Dispose();
                radDateFormatYyyy_Mm_Dd.Dispose();
                radDateFormatYyyyMmDd.Dispose();
                radNullFormatNone.Dispose();
                radNullFormatZero.Dispose();
                radNullFormatNA.Dispose();
                radNullFormatBlank.Dispose();
                radFileFormatExcel.Dispose();
                radFileFormatDbf.Dispose();
                radFileFormatCsv.Dispose();
            }
            catch (Exception ex)
            {
                // The log entry keeps the message and stack trace; the exception is not rethrown.
                LogWriter.Write("行情序列：dispose--", ex.Message + Environment.NewLine + ex.StackTrace, LogScope.Manual);
            }

            // The designer component container is disposed only on an explicit Dispose call, not
            // when disposing is false.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The base dispose runs last, after this class's own resources.
            base.Dispose(disposing);
        }
        #endregion
    }
}
