using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using TorroVan.BlockTreeList;
using LanraVel;
using DorsaTec;
using CyriTo;
using BraraTo.Common;
using BraraTo.Data;
using BraraTo.Data.Excel;
using BraraTo.QueryCondition;

namespace BraraTo.Componet
{
    /// <summary>
    /// 数据序列主界面：构造、字段与输出线程
    /// </summary>
    public partial class QuoteSequence : ControlBase
    {
        #region 常量

        private const string MESSAGE_TIP = "提示";
        private const string STOCKALERTMESSAGE = "您的权限最多只能导出300只证券的行情序列！";
        private const string MESSAGE_OUTPUT_OUTING = "正在输出数据，请稍候……";
        private const string MESSAGE_OUTPUT_SUCCESS = "数据导出成功：";
        private const string MESSAGE_OUTPUT_FAIL = "数据导出失败：";
        private const string MESSAGE_OUTPUT_NODATA = "没有符合条件的数据。";
        /// <summary>
        /// 延迟启动证券选择控件定时器的毫秒数
        /// </summary>
        private const int INDEX_JJ = 500;

        #endregion

        #region 字段

        private MarketType _marketType = MarketType.Stock;
        private SequenceSearchConditionData _sequenceStockConditionData = new SequenceSearchConditionData();
        private SequenceSearchConditionData _sequenceFundConditionData = new SequenceSearchConditionData();
        private SequenceSearchConditionData _sequenceIndexConditionData = new SequenceSearchConditionData();
        private SequenceSearchConditionData _sequenceSearchConditionData = new SequenceSearchConditionData();
        private IApp _app;
        private DataQuery _dataQuery;
        private Image ImgStockOutput;
        private Image ImgOrderOutput;
        private Image ImgTypeTime;
        private Image ImgTimeType;
        private BlockTreeList _systemTreeListStock;
        private BlockTreeList _systemTreeListFund;
        private BlockTreeList _systemTreeListIndex;
        // 股票页在打开时已显示过，基金、指数页首次切入时保留初始布局
        private bool _isStockFirstClick = false;
        private bool _isFundFirstClick = true;
        private bool _isIndexFirstClick = true;
        private bool _isEndOutput = false;
        private bool _isStartOutFile = false;
        private bool flag = false;
        private DataSet dsResult;
        private DataSet dsResultFunction;
        private List<string> _lstQueryGuidId = new List<string>();
        private List<string> _lstQueryFunctionGuidId = new List<string>();
        private List<string> _lstSearchFuncNames = new List<string>();
        private SortedDictionary<string, string> _dicSearchFieldNms = new SortedDictionary<string, string>();
        private string _saveFilePath = "";

        #endregion

        public QuoteSequence()
        {
            InitializeComponent();
            _app = ServiceHelper.GetService<IApp>();
            _dataQuery = _app != null ? _app.DataQuery : new DataQuery();
        }

        #region 画面布局

        /// <summary>
        /// 按市场类型设置证券选择控件、可选指标和输出方式
        /// </summary>
        private void InitControlLayout()
        {
            switch (_marketType)
            {
                case MarketType.Fund:
                    if (_systemTreeListFund == null) _systemTreeListFund = new BlockTreeList();
                    selectStock.OEBlockCategoryCode = EBlockCategory.CateOtc;
                    selectStock.SystemTreeList = _systemTreeListFund;
                    break;
                case MarketType.Index:
                    if (_systemTreeListIndex == null) _systemTreeListIndex = new BlockTreeList();
                    selectStock.OEBlockCategoryCode = EBlockCategory.CateIndex;
                    selectStock.SystemTreeList = _systemTreeListIndex;
                    break;
                default:
                    if (_systemTreeListStock == null) _systemTreeListStock = new BlockTreeList();
                    selectStock.OEBlockCategoryCode = EBlockCategory.CateStock;
                    selectStock.SystemTreeList = _systemTreeListStock;
                    break;
            }
            selectStock.CurrentSectorView = null;
            try
            {
                selectStock.InitBlockTreeControl();
            }
            catch (Exception ex)
            {
                LogWriter.Write(DataConst.LOG_TITLE_QUOTESEQUENCE, "加载板块树失败：" + ex.Message, LogScope.Error);
            }
            selectStock.SetControlVisiable();

            // 各市场可选的指标(与DataConst中各市场定义了字段的指标一致)及其名称
            CheckEdit[] all = { Chk11Open, Chk12Spj, Chk13High, Chk14Low, Chk15Zd, Chk16Zdf, Chk17QSpj, Chk18kJJ, Chk19TVol, Chk20ValCny, Chk21TurnRate,
                Chk22PE, Chk23PB, Chk24PS, Chk25Zsz, Chk26AGCirMarketValue, Chk27BGCirMarketValue, Chk28TotalShare, Chk29AGCirMarketShare, Chk30BGCirMarketShare, Chk31PCF, Chk32TTM };
            string[] captions;
            switch (_marketType)
            {
                case MarketType.Fund:
                    captions = new string[] { "开盘价", "收盘价", "最高价", "最低价", "涨跌", "涨跌幅", "前收盘价", "均价", "成交量", "成交金额", "换手率",
                        null, null, null, null, "单位净值", "累计净值", "复权净值", null, null, null, null };
                    break;
                case MarketType.Index:
                    captions = new string[] { "开盘价", "收盘价", "最高价", "最低价", "涨跌", "涨跌幅", "前收盘价", "成交量", "成交金额", "流通市值", null,
                        null, null, null, null, "PE(TTM)", "总市值", null, null, null, null, null };
                    break;
                default:
                    captions = new string[] { "开盘价", "收盘价", "最高价", "最低价", "涨跌", "涨跌幅", "前收盘价", "均价", "成交量", "成交金额", "换手率",
                        "PE市盈率", "PB市净率", "PS市销率", "总市值", "A股流通市值", "B股流通市值", "总股本", "A股流通股本", "B股流通股本", "PCF市现率", "市盈率TTM" };
                    break;
            }
            for (int i = 0; i < all.Length; i++)
            {
                all[i].Checked = false;
                all[i].Visible = captions[i] != null;
                if (captions[i] != null)
                    all[i].Properties.Caption = captions[i];
            }
            ChkAll.Checked = false;
            Chk11Open.Checked = Chk12Spj.Checked = Chk13High.Checked = Chk14Low.Checked = true;

            // 复权只对股票、基金有意义
            radNoneComplexRight.Enabled = radBeforeComplexRight.Enabled = radAfterComplexRight.Enabled = radGroupWeightBase.Enabled = _marketType != MarketType.Index;

            radOneMonth.Checked = true;
            fromDateEdit.DateTime = DateTime.Today.AddYears(-1);
            fromDateEdit1.DateTime = DateTime.Today.AddMonths(-3);
            toDateEdit.DateTime = DateTime.Today;
            lblMarketInDay.Text = "最早交易日：" + Utility.FormatDateValue(new DateTime(1990, 12, 19), DateFormat.YYYY_MM_DD);
            lblLastestDay.Text = "最新交易日：" + Utility.FormatDateValue(Utility.GetEndDate(DateTime.Today, CalculatePeriod.Day), DateFormat.YYYY_MM_DD);
            radDay.Checked = true;
            radNoneComplexRight.Checked = true;
            radGroupWeightBase.SelectedIndex = 0;
            radNullFormatNone.Checked = true;
            radDateFormatYyyy_Mm_Dd.Checked = true;
            radFileFormatExcel.Checked = true;
            radGroupFileFormat_SelectedIndexChanged(radFileFormatExcel, EventArgs.Empty);
            cmbOutputTypeEdit.SelectedIndex = 0;
            emLabelControl28.Text = "";
            lblOutputTip.Text = "";
            blockTimer.Start();
        }

        private void ChkAll_CheckedChanged(object sender, EventArgs e)
        {
            foreach (Control control in tableLayoutPanel4.Controls)
            {
                CheckEdit chk = control as CheckEdit;
                if (chk != null && chk != ChkAll && chk.Visible)
                    chk.Checked = ChkAll.Checked;
            }
        }

        /// <summary>
        /// 按保存的条件选中时间范围
        /// </summary>
        private void SetSelectIndex(SequenceSearchConditionData conditionData)
        {
            RadioButton[] ranges = { radOneWeek, radOneMonth, radThreeMonth, radOneYear, radThreeYear, radFiveYear, radTenYear, radFromListing, radFrom, radFromTo };
            foreach (RadioButton rad in ranges)
                rad.Checked = false;
            int index = conditionData.SelectStartIndex;
            ranges[index >= 0 && index < ranges.Length ? index : 1].Checked = true;
            if (index == 8 && conditionData.DtStart != DateTime.MinValue)
                fromDateEdit.DateTime = conditionData.DtStart;
            if (index == 9)
            {
                if (conditionData.DtStart != DateTime.MinValue) fromDateEdit1.DateTime = conditionData.DtStart;
                if (conditionData.DtEnd != DateTime.MaxValue) toDateEdit.DateTime = conditionData.DtEnd;
            }
            // 指标选择
            foreach (Control control in tableLayoutPanel4.Controls)
            {
                CheckEdit chk = control as CheckEdit;
                if (chk == null) continue;
                System.Reflection.PropertyInfo property = typeof(SequenceSearchConditionData).GetProperty(chk.Name);
                if (property != null)
                    chk.Checked = Utility.GetSpecifyPropertyValue(property, conditionData);
            }
        }

        /// <summary>
        /// 按保存的条件设置周期
        /// </summary>
        private void SetCalcPeriod(SequenceSearchConditionData conditionData)
        {
            RadioButton[] periods = { radDay, radWeek, radMonth, radYear };
            int index = conditionData.SelectCalcPeriodIndex;
            periods[index >= 0 && index < periods.Length ? index : 0].Checked = true;
        }

        /// <summary>
        /// 切换市场前保存当前画面的条件
        /// </summary>
        private void SaveScreenCondioton()
        {
            SequenceSearchConditionData conditionData = GetSequenceSearchConditionData();
            switch (_marketType)
            {
                case MarketType.Stock:
                    _sequenceStockConditionData = conditionData;
                    break;
                case MarketType.Fund:
                    _sequenceFundConditionData = conditionData;
                    break;
                case MarketType.Index:
                    _sequenceIndexConditionData = conditionData;
                    break;
            }
        }

        #endregion

        #region 取数条件

        /// <summary>
        /// 读取画面上的条件
        /// </summary>
        private SequenceSearchConditionData GetSequenceSearchConditionData()
        {
            SequenceSearchConditionData conditionData = new SequenceSearchConditionData();
            conditionData.MarketType = _marketType;
            if (selectStock.CurrentSectorView != null)
            {
                foreach (DataRowView row in selectStock.CurrentSectorView)
                {
                    string code = Convert.ToString(row[DataConst.SecurityCode]);
                    if (string.IsNullOrEmpty(code) || conditionData.LstTotalSecurityCds.Contains(code)) continue;
                    conditionData.LstTotalSecurityCds.Add(code);
                    conditionData.LstTotalSecurityNms.Add(Convert.ToString(row[DataConst.SecurityShortName]));
                }
            }
            conditionData.LstSearchSecurityCds.AddRange(conditionData.LstTotalSecurityCds);
            conditionData.LstSearchSecurityNms.AddRange(conditionData.LstTotalSecurityNms);

            conditionData.Chk11Open = Chk11Open.Visible && Chk11Open.Checked;
            conditionData.Chk12Spj = Chk12Spj.Visible && Chk12Spj.Checked;
            conditionData.Chk13High = Chk13High.Visible && Chk13High.Checked;
            conditionData.Chk14Low = Chk14Low.Visible && Chk14Low.Checked;
            conditionData.Chk15Zd = Chk15Zd.Visible && Chk15Zd.Checked;
            conditionData.Chk16Zdf = Chk16Zdf.Visible && Chk16Zdf.Checked;
            conditionData.Chk17QSpj = Chk17QSpj.Visible && Chk17QSpj.Checked;
            conditionData.Chk18kJJ = Chk18kJJ.Visible && Chk18kJJ.Checked;
            conditionData.Chk19TVol = Chk19TVol.Visible && Chk19TVol.Checked;
            conditionData.Chk20ValCny = Chk20ValCny.Visible && Chk20ValCny.Checked;
            conditionData.Chk21TurnRate = Chk21TurnRate.Visible && Chk21TurnRate.Checked;
            conditionData.Chk22PE = Chk22PE.Visible && Chk22PE.Checked;
            conditionData.Chk23PB = Chk23PB.Visible && Chk23PB.Checked;
            conditionData.Chk24PS = Chk24PS.Visible && Chk24PS.Checked;
            conditionData.Chk25Zsz = Chk25Zsz.Visible && Chk25Zsz.Checked;
            conditionData.Chk26AGCirMarketValue = Chk26AGCirMarketValue.Visible && Chk26AGCirMarketValue.Checked;
            conditionData.Chk27BGCirMarketValue = Chk27BGCirMarketValue.Visible && Chk27BGCirMarketValue.Checked;
            conditionData.Chk28TotalShare = Chk28TotalShare.Visible && Chk28TotalShare.Checked;
            conditionData.Chk29AGCirMarketShare = Chk29AGCirMarketShare.Visible && Chk29AGCirMarketShare.Checked;
            conditionData.Chk30BGCirMarketShare = Chk30BGCirMarketShare.Visible && Chk30BGCirMarketShare.Checked;
            conditionData.Chk31PCF = Chk31PCF.Visible && Chk31PCF.Checked;
            conditionData.Chk32TTM = Chk32TTM.Visible && Chk32TTM.Checked;

            conditionData.ComplexRightType = radBeforeComplexRight.Checked ? ComplexRightType.Before
                : radAfterComplexRight.Checked ? ComplexRightType.After : ComplexRightType.None;
            conditionData.ComplexRightBase = radGroupWeightBase.SelectedIndex == 1 ? ComplexRightBase.FirstDaySection : ComplexRightBase.MarketInDay;

            RadioButton[] periods = { radDay, radWeek, radMonth, radYear };
            CalculatePeriod[] periodValues = { CalculatePeriod.Day, CalculatePeriod.Week, CalculatePeriod.Month, CalculatePeriod.Year };
            for (int i = 0; i < periods.Length; i++)
            {
                if (periods[i].Checked)
                {
                    conditionData.SelectCalcPeriodIndex = i;
                    conditionData.CalcPeriod = periodValues[i];
                }
            }

            // 时间范围：截止日为最近交易日，起始日按所选区间往前推
            DateTime dtEnd = Utility.GetEndDate(DateTime.Today, CalculatePeriod.Day);
            DateTime dtStart = dtEnd;
            RadioButton[] ranges = { radOneWeek, radOneMonth, radThreeMonth, radOneYear, radThreeYear, radFiveYear, radTenYear, radFromListing, radFrom, radFromTo };
            int selectIndex = 1;
            for (int i = 0; i < ranges.Length; i++)
                if (ranges[i].Checked) selectIndex = i;
            switch (selectIndex)
            {
                case 0: dtStart = dtEnd.AddDays(-7); break;
                case 1: dtStart = dtEnd.AddMonths(-1); break;
                case 2: dtStart = dtEnd.AddMonths(-3); break;
                case 3: dtStart = dtEnd.AddYears(-1); break;
                case 4: dtStart = dtEnd.AddYears(-3); break;
                case 5: dtStart = dtEnd.AddYears(-5); break;
                case 6: dtStart = dtEnd.AddYears(-10); break;
                case 7: dtStart = new DateTime(1990, 12, 19); break;
                case 8: dtStart = fromDateEdit.DateTime.Date; break;
                case 9:
                    dtStart = fromDateEdit1.DateTime.Date;
                    dtEnd = toDateEdit.DateTime.Date;
                    break;
            }
            conditionData.SelectStartIndex = selectIndex;
            conditionData.SelectEndIndex = selectIndex;
            conditionData.DtStart = Utility.GetStartDate(dtStart, conditionData.CalcPeriod);
            conditionData.DtEnd = dtEnd;

            conditionData.NullFormat = radNullFormatZero.Checked ? NullFormat.Zero
                : radNullFormatNA.Checked ? NullFormat.NA
                : radNullFormatBlank.Checked ? NullFormat.Blank : NullFormat.None;
            conditionData.DateFormat = radDateFormatYyyyMmDd.Checked ? DateFormat.YYYYMMDD : DateFormat.YYYY_MM_DD;
            conditionData.FileType = radFileFormatDbf.Checked ? FileType.DBF : radFileFormatCsv.Checked ? FileType.CSV : FileType.EXCEL;
            switch (cmbOutputTypeEdit.SelectedIndex)
            {
                case 1: conditionData.OutputType = OutputType.Order; break;
                case 2: conditionData.OutputType = OutputType.ItemTime; break;
                case 3: conditionData.OutputType = OutputType.TimeItem; break;
                default: conditionData.OutputType = OutputType.StockOneByOne; break;
            }
            return conditionData;
        }

        /// <summary>
        /// 校验画面输入
        /// </summary>
        private bool CheckInputValid()
        {
            string message = null;
            if (selectStock.CurrentSectorView == null || selectStock.CurrentSectorView.Count == 0)
                message = "请先选择要导出的证券！";
            else
            {
                bool anyField = false;
                foreach (Control control in tableLayoutPanel4.Controls)
                {
                    CheckEdit chk = control as CheckEdit;
                    if (chk != null && chk != ChkAll && chk.Visible && chk.Checked) anyField = true;
                }
                if (!anyField)
                    message = "请至少选择一个指标！";
                else if (radFromTo.Checked && fromDateEdit1.DateTime.Date > toDateEdit.DateTime.Date)
                    message = "起始日期不能晚于截止日期！";
                else if (radFrom.Checked && fromDateEdit.DateTime.Date > DateTime.Today)
                    message = "起始日期不能晚于今天！";
            }
            if (message == null)
                return true;
            lblOutputTip.Text = message;
            if (_app != null)
                _app.ShowMessageBox(MESSAGE_TIP, message, MessageBoxButtonType.OK, MessageBoxFormType.Warning);
            return false;
        }

        /// <summary>
        /// 港股、美股代码不能导出
        /// </summary>
        private bool CheckSecurityCds(List<string> lstSecurityCds)
        {
            foreach (string code in lstSecurityCds)
            {
                string upper = code.ToUpperInvariant();
                if (upper.EndsWith(".HK") || upper.EndsWith(".N") || upper.EndsWith(".O") || upper.EndsWith(".A"))
                    return false;
            }
            return true;
        }

        private void ClearOutPutValue()
        {
            _isEndOutput = false;
            _isStartOutFile = false;
            dsResult = null;
            dsResultFunction = null;
            flag = false;
            _saveFilePath = "";
            title.Clear();
            lblOutputTip.Text = "";
        }

        private static string GetFileExtension(FileType fileType)
        {
            switch (fileType)
            {
                case FileType.DBF: return ".dbf";
                case FileType.CSV: return ".csv";
                default: return ".xls";
            }
        }

        /// <summary>
        /// 默认文件名：行情序列_市场_周期_日期
        /// </summary>
        private string GetDefaultFileName(SequenceSearchConditionData conditionData)
        {
            string[] markets = { "股票", "基金", "指数" };
            return string.Format("行情序列_{0}_{1}_{2}{3}", markets[(int)conditionData.MarketType],
                DataConst.CalcPeriodNames[(int)conditionData.CalcPeriod - 1], DateTime.Now.ToString(DataConst.FormatyyyyMMdd), GetFileExtension(conditionData.FileType));
        }

        private void SetSaveFileDialogProperty(SequenceSearchConditionData conditionData, SaveFileDialog dialog)
        {
            dialog.Title = "保存行情序列";
            dialog.OverwritePrompt = true;
            dialog.RestoreDirectory = true;
            dialog.AddExtension = true;
            switch (conditionData.FileType)
            {
                case FileType.DBF:
                    dialog.Filter = "DBF文件(*.dbf)|*.dbf";
                    dialog.DefaultExt = "dbf";
                    break;
                case FileType.CSV:
                    dialog.Filter = "CSV文件(*.csv)|*.csv";
                    dialog.DefaultExt = "csv";
                    break;
                default:
                    dialog.Filter = "Excel文件(*.xls)|*.xls";
                    dialog.DefaultExt = "xls";
                    break;
            }
        }

        #endregion

        #region 输出

        private void RefreshProcessBar(bool isStop, string messageTip)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new RefreshProcessBarDelegate(RefreshProcessBar), isStop, messageTip);
                return;
            }
            lblOutputTip.Text = messageTip;
            btnExportData.Enabled = isStop;
            btnStopExportData.Enabled = !isStop;
            stockButton.Enabled = fundButton.Enabled = indexButton.Enabled = isStop;
        }

        /// <summary>
        /// 输出线程：按条件取行情序列，转换成输出格式后写文件
        /// </summary>
        private void SearchData()
        {
            SequenceSearchConditionData conditionData = _sequenceSearchConditionData;
            bool isSuccess = false;
            string message;
            try
            {
                _dicSearchFieldNms = Utility.GetSpecifySearchFieldNames(conditionData);
                List<string> lstFields = new List<string>();
                lstFields.Add(conditionData.MarketType == MarketType.Fund ? "STR_FUNDCODE" : conditionData.MarketType == MarketType.Index ? "INDEXCODE" : DataConst.SecurityCode);
                lstFields.Add(conditionData.MarketType == MarketType.Fund ? "DAT_CHANGEDATE" : "ENDDATE");
                foreach (string field in _dicSearchFieldNms.Values)
                    if (!lstFields.Contains(field)) lstFields.Add(field);
                _lstSearchFuncNames = new List<string>(_dicSearchFieldNms.Keys);

                // 表头取各指标的显示名称，顺序与字段字典一致
                title.Clear();
                foreach (string chkName in _dicSearchFieldNms.Keys)
                {
                    Control[] found = tableLayoutPanel4.Controls.Find(chkName, false);
                    title.Add(found.Length > 0 ? ((CheckEdit)found[0]).Properties.Caption : chkName);
                }

                RequestQuoteData(conditionData, lstFields);
                if (_isEndOutput)
                    return;
                if (dsResult == null || dsResult.Tables.Count == 0 || dsResult.Tables[0].Rows.Count == 0)
                {
                    message = MESSAGE_OUTPUT_NODATA;
                }
                else
                {
                    _isStartOutFile = true;
                    DataTable dtResult = dsResult.Tables[0];
                    // 代码、日期列统一成各数据类所读的列名
                    dtResult.Columns[0].ColumnName = DataConst.SECUCODE;
                    dtResult.Columns[1].ColumnName = DataConst.TRADEDAY;
                    Dictionary<string, string[][]> dicOutput;
                    switch (conditionData.MarketType)
                    {
                        case MarketType.Fund:
                            dicOutput = FundInfoData.ConvertFundDataByOutputType(conditionData, FundInfoData.FormateFundInfo(conditionData, dtResult, lstFields), _dicSearchFieldNms);
                            break;
                        case MarketType.Index:
                            dicOutput = IndexInfoData.ConvertIndexDataByOutputType(conditionData, IndexInfoData.FormateIndexInfo(conditionData, dtResult, lstFields), _dicSearchFieldNms);
                            break;
                        default:
                            dicOutput = StockInfoData.ConvertStockDataByOutputType(conditionData, StockInfoData.FormateStockInfo(conditionData, dtResult, lstFields), _dicSearchFieldNms);
                            break;
                    }
                    if (_isEndOutput)
                        return;
                    message = WriteOutputFile(conditionData, dicOutput);
                    isSuccess = message != null;
                    message = isSuccess ? MESSAGE_OUTPUT_SUCCESS + message : MESSAGE_OUTPUT_FAIL + (dicOutput == null ? "数据转换失败。" : "未选择保存的文件。");
                }
            }
            catch (Exception ex)
            {
                LogWriter.Write(DataConst.LOG_TITLE_QUOTESEQUENCE, ex.Message + Environment.NewLine + ex.StackTrace, LogScope.Error);
                message = MESSAGE_OUTPUT_FAIL + ex.Message;
            }
            finally
            {
                _isStartOutFile = false;
            }
            if (IsHandleCreated)
                BeginInvoke(new DisplayExcelResultAndOpenExcelDelegate(DisplayExcelResultAndOpenExcel), isSuccess, message);
            else
                lblOutputTip.Text = message;
        }

        /// <summary>
        /// 发出行情序列查询并等待结果(停止输出时取消)
        /// </summary>
        private void RequestQuoteData(SequenceSearchConditionData conditionData, List<string> lstFields)
        {
            flag = false;
            dsResult = null;
            string guid;
            _dataQuery.Query(SequenceQueryConditionHelper.GenerateQuerySearchCondition(conditionData, lstFields), out guid, delegate(ResultData result)
            {
                if (result != null && result.ErrCode == ResultCode.Success)
                    dsResult = result.Data;
                else if (result != null)
                    LogWriter.Write(DataConst.LOG_TITLE_QUOTESEQUENCE, "行情序列查询失败：" + result.Message, LogScope.Error);
                flag = true;
            });
            if (!string.IsNullOrEmpty(guid))
                _lstQueryGuidId.Add(guid);
            while (!flag && !_isEndOutput)
                Thread.Sleep(50);
            _lstQueryGuidId.Remove(guid);
        }

        /// <summary>
        /// 按文件类型写出各表(逐股输出的CSV/DBF每只证券一个文件)；返回写出的路径，失败返回null
        /// </summary>
        private string WriteOutputFile(SequenceSearchConditionData conditionData, Dictionary<string, string[][]> dicOutput)
        {
            if (dicOutput == null)
                return null;
            switch (conditionData.FileType)
            {
                case FileType.CSV:
                case FileType.DBF:
                    bool oneByOne = conditionData.OutputType == OutputType.StockOneByOne;
                    foreach (KeyValuePair<string, string[][]> sheet in dicOutput)
                    {
                        string path = oneByOne
                            ? Utility.GetFileName(_saveFilePath, sheet.Key + GetFileExtension(conditionData.FileType))
                            : _saveFilePath;
                        if (conditionData.FileType == FileType.CSV)
                            CSVHelper.WriteCSV(ToDataTable(sheet.Value, false), path);
                        else
                            DBFHelper.WriteDBF(ToDataTable(sheet.Value, true), path);
                        if (!oneByOne)
                            break;
                    }
                    return _saveFilePath;
                default:
                    List<ExcelOutputData> lstExcelOutputData = new List<ExcelOutputData>();
                    foreach (KeyValuePair<string, string[][]> sheet in dicOutput)
                    {
                        ExcelOutputData outputData = new ExcelOutputData();
                        DataTable dt = ToDataTable(sheet.Value, false);
                        outputData.Data = dt.DefaultView;
                        outputData.IsShowTitle = true;
                        outputData.Titles = new string[] { sheet.Key };
                        lstExcelOutputData.Add(outputData);
                    }
                    if (IsHandleCreated)
                        Invoke(new ExportDataViewToExcelDelegate(ExportDataViewToExcel), _saveFilePath, lstExcelOutputData, false);
                    else
                        ExportDataViewToExcel(_saveFilePath, lstExcelOutputData, false);
                    return string.IsNullOrEmpty(_saveFilePath) ? null : _saveFilePath;
            }
        }

        /// <summary>
        /// 行数组转成表：firstRowAsColumns时首行为列名(重名加序号)，否则全部作数据行
        /// </summary>
        private static DataTable ToDataTable(string[][] rows, bool firstRowAsColumns)
        {
            DataTable dt = new DataTable("Sheet1");
            int columnCount = 0;
            foreach (string[] row in rows)
                columnCount = Math.Max(columnCount, row.Length);
            for (int i = 0; i < columnCount; i++)
            {
                string name = firstRowAsColumns && rows.Length > 0 && i < rows[0].Length && !string.IsNullOrEmpty(rows[0][i]) ? rows[0][i] : "F" + (i + 1);
                string unique = name;
                for (int n = 1; dt.Columns.Contains(unique); n++)
                    unique = name + n;
                dt.Columns.Add(unique, typeof(string));
            }
            for (int r = firstRowAsColumns ? 1 : 0; r < rows.Length; r++)
                dt.Rows.Add(rows[r]);
            return dt;
        }

        /// <summary>
        /// 在界面线程上选择Excel文件并写出
        /// </summary>
        private void ExportDataViewToExcel(string saveFilePath, List<ExcelOutputData> lstExcelOutputData, bool isOutofMaxCount)
        {
            if (string.IsNullOrEmpty(saveFilePath))
            {
                using (SaveFileDialog dialog = new SaveFileDialog())
                {
                    SetSaveFileDialogProperty(_sequenceSearchConditionData, dialog);
                    dialog.FileName = GetDefaultFileName(_sequenceSearchConditionData);
                    if (dialog.ShowDialog() != DialogResult.OK)
                        return;
                    saveFilePath = dialog.FileName;
                }
            }
            // 各表依次写在一张表单上，表之间空一行；表头行已在数据中，不另写列名
            DataTable sheetTable = new DataTable("Sheet1");
            foreach (ExcelOutputData outputData in lstExcelOutputData)
            {
                if (sheetTable.Rows.Count > 0)
                    sheetTable.Rows.Add(sheetTable.NewRow());
                DataTable dt = outputData.Data.ToTable();
                while (sheetTable.Columns.Count < dt.Columns.Count)
                    sheetTable.Columns.Add("F" + (sheetTable.Columns.Count + 1), typeof(string));
                foreach (DataRow row in dt.Rows)
                    sheetTable.Rows.Add(row.ItemArray);
            }
            DraviNix.ClientCallBack.GetInstance().ExportService.ExportDataTableToExcel(new DraviNix.DataTableData(sheetTable, Point.Empty), string.Empty, (DraviNix.ImageData)null, saveFilePath, false);
            _saveFilePath = saveFilePath;
        }

        private void DisplayExcelResultAndOpenExcel(bool isSuccess, string displayMessage)
        {
            RefreshProcessBar(true, displayMessage);
            if (!isSuccess)
                return;
            if (_sequenceSearchConditionData.FileType == FileType.EXCEL)
                VALExportHelper.OpenExcelFile(false, _saveFilePath);
            else
                CSVHelper.OpenCSVFile(false, _saveFilePath);
        }

        private void ReleaseEvents()
        {
            this.Load -= new EventHandler(this.QuoteSequence_Load);
            this.cmbOutputTypeEdit.SelectedIndexChanged -= new EventHandler(this.cmbOutputTypeEdit_SelectedIndexChanged);
            this.btnExportData.Click -= new EventHandler(this.btnExportData_Click);
            this.btnStopExportData.Click -= new EventHandler(this.btnStopExportData_Click);
            this.blockTimer.Tick -= new EventHandler(this.blockTimer_Tick);
            this.blockTimer.Stop();
        }

        #endregion
    }
}
