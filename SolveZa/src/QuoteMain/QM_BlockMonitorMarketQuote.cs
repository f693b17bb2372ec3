/*
 * Drives a block-monitoring screen with these parts: a report of block indexes and a report of the
 * stocks in the selected block, each with a K-line/trend chart beside it, plus a block tab bar
 * supplied by the caller, a splitter and two news lists below it. Selecting a block maps it to a
 * sector id, which reloads the stock report and the right news list. Selecting a stock updates its
 * chart, and both selections raise public events. While arrow or page keys are held, only the
 * charts follow the selection, and key-up applies the full update once. Layout is rebuilt on
 * resize and whenever the splitter toggles the news area.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using LorreNor;
using SolveZa.ReportForm;
using SolveZa.Base;
using SolveZa.Service;
using SolveZa.CommonControls;
using SolveZa.NewsReport;

namespace SolveZa.QuoteMain
{
    /// <summary>
    /// 板块监控
    /// </summary>
    internal class QM_BlockMonitorMarketQuote : QuoteControlBase
    {
        #region member variable

        /// <summary>
        /// The upper-left report of block indexes. Its selection drives the index chart, the left
        /// news list and the sector shown by the stock report.
        /// </summary>
        private CodeListMarketQuoteReportContainer _IndexMarketQuote;
        /// <summary>
        /// Lists the stocks of whatever sector id is assigned from the selected block.
        /// </summary>
        private MarketQuoteReportContainer _ElementMarketQuote;

        /// <summary>
        /// Each chart sits to the right of its report and follows that report's selected code.
        /// </summary>
        private KLineAndTrendContainer _IndexKLineAndTrend;
        private KLineAndTrendContainer _ElementKLineAndTrend;
        /// <summary>
        /// The tab bar comes from the constructor's caller; this class only positions it and can
        /// activate it.
        /// </summary>
        private HTabContainerNew _HTabBlockBar;
        
        /// <summary>
        /// Clicking this bar toggles the news area below it between shown and hidden.
        /// </summary>
        private HSplitControlBase _HSplitControlBase;

        /// <summary>
        /// The left news list follows the selected block code, and the right one follows the sector
        /// id derived from it.
        /// </summary>
        private NewsListViewWithTitleContainer _LeftNewsListView;
        private NewsListViewWithTitleContainer _RightNewsListView;

        #endregion //member variable

        /// <summary>
        /// Set from the first navigation key-down until the matching key-up. While it is set,
        /// selection changes only move the charts (SetCode with false), and the news, sector and
        /// event updates are skipped.
        /// </summary>
        bool _KeyDown;

        /// <summary>
        /// Records the focused control when the key press began, so key-up knows which report's
        /// final selection to apply.
        /// </summary>
        QuoteControlBase _ControlBaseKeyDownOn;

        #region property

        /// <summary>
        /// These properties pass straight through to the two reports' selection and serial numbers.
        /// </summary>
        public int BlockIndexSelectedCode
        {
            get { return _IndexMarketQuote.SelectedCode; }
            set { _IndexMarketQuote.SelectedCode = value; }
        }
        public int BlockElementSelectedCode
        {
            get { return _ElementMarketQuote.SelectedCode; }
            set { _ElementMarketQuote.SelectedCode = value; }
        }
        public int BlockSerialNumber
        {
            get { return _IndexMarketQuote.SerialNumber; }
        }
        public int StockSerialNumber
        {
            get { return _ElementMarketQuote.SerialNumber; }
        }

        #endregion //property

        #region construct

        public event CodeSelectChangedHandler BlockIndexCodeSelectChanged;
        
        public event CodeSelectChangedHandler BlockElementCodeSelectChanged;

        public event System.EventHandler ExportIndexReportData;

        /// <summary>
        /// The tab bar is added to Charts before InitContainer registers the other children, so it
        /// comes first in Charts.
        /// </summary>
        public QM_BlockMonitorMarketQuote(HTabContainerNew hTabBlockBar)
        {
            _HTabBlockBar = hTabBlockBar;
            Charts.Add(_HTabBlockBar);   
            InitContainer();
        }
        public void ActiveHTabBlockBar() {
            _HTabBlockBar.Active = true;
        }
        #endregion //construct

        #region init

        private void InitContainer()
        {
            #region InitMarketQuote

            // The index report is set up for the block market with the index stock type and the
            // monitor report layout, and it gets its own menu strip and a fixed field list.
            _IndexMarketQuote = new CodeListMarketQuoteReportContainer(LorreNor.MarketType.BLOCK, ReportConfigDefines.ST_Index, ReportConfigDefines.Rep_MarketQuoteMonitor, true, true);
            _IndexMarketQuote.SetMenuHelperStrip(SolveZa.Service.MenuHelper.Model_1);
            _IndexMarketQuote.CodeSelectChanged += new CodeSelectChangedHandler(_IndexMarketQuote_CodeSelectChanged);
            _IndexMarketQuote.ExportData += new EventHandler(_IndexMarketQuote_ExportData);
            _IndexMarketQuote.SetFieldIndexList(ReportFormRequestFieldMananger.ReqBlockMonitReportFields);

            // The stock report starts without a sector; SectorID is assigned once a block is
            // selected.
            _ElementMarketQuote = new MarketQuoteReportContainer(LorreNor.MarketType.BLOCK, ReportConfigDefines.ST_AStock, ReportConfigDefines.Rep_MarketQuote, true, true);
            _ElementMarketQuote.CodeSelectChanged += new CodeSelectChangedHandler(_ElementMarketQuote_CodeSelectChanged);
            _ElementMarketQuote.MultiStock += _ElementMarketQuote_MultiStock;

            #endregion //InitMarketQuote

            _IndexKLineAndTrend = new KLineAndTrendContainer(true, true);
            _ElementKLineAndTrend = new KLineAndTrendContainer(true, true);
            _HSplitControlBase = new HSplitControlBase();
            _HSplitControlBase.StatusInfoBottom = SolveZa.Controls.CtrlQuoteStock.InfoBottomStatus.Show;
            _HSplitControlBase.MouseDown += new HSplitControlBase.DelegateMouseDown(_HSplitControlBase_MouseDown);

            // Both news lists show the stock name with info type and the title. Their
            // InfoMineTypes lists limit the left list to one info source and the right list to two
            // others.
            _LeftNewsListView = new NewsListViewWithTitleContainer("新闻", true, false, default(NewsListColumn), NewsListColumn.StockNameWithInfoType, NewsListColumn.Title);
            _LeftNewsListView.InfoMineTypes = new List<InfoMineOrg>();
            _LeftNewsListView.InfoMineTypes.Add(InfoMineOrg.BELVOLIA_EM);
            
            _RightNewsListView = new NewsListViewWithTitleContainer("公告、研报", true, false, default(NewsListColumn), NewsListColumn.StockNameWithInfoType, NewsListColumn.Title);
            _RightNewsListView.InfoMineTypes = new List<InfoMineOrg>();
            _RightNewsListView.InfoMineTypes.Add(InfoMineOrg.CNINFO);
            _RightNewsListView.InfoMineTypes.Add(LorreNor.InfoMineOrg.OSINFO);

            Charts.Add(_IndexMarketQuote);
            Charts.Add(_ElementMarketQuote);

            Charts.Add(_IndexKLineAndTrend);
            Charts.Add(_ElementKLineAndTrend);
            
            Charts.Add(_HSplitControlBase);
            Charts.Add(_LeftNewsListView);
            Charts.Add(_RightNewsListView);
        }

        /// <summary>
        /// Opens a multi-stock view of the current sector by building a navigation URL from the
        /// sector id and the stock report's current sort.
        /// </summary>
        private void _ElementMarketQuote_MultiStock(object sender, EventArgs e)
        {
            FieldIndex sortFiledIndex = FieldIndex.ChangeRate;
            SortMode sortMode = SortMode.DESC;
            // GetGridSortInfo must assign both out values, so the grid's current sort always
            // replaces the ChangeRate and DESC starting values.
            _ElementMarketQuote.GetGridSortInfo(out sortFiledIndex, out sortMode);

            string strUrl = "EM://quoteloader?view=quotemainview&container=qm_shsz&blockid={0}&reporttype=multiStockList&ms_sortfiledindex={1}&ms_sortmode={2}";
            string strSectorID = _ElementMarketQuote.SectorID;
            string strSortFiledIndex = sortFiledIndex.ToString();
            // ASC maps to "ASC" and any other mode maps to "DESC", so the sent mode
            // follows the grid's mode.
            string strSortMode = (sortMode == SortMode.ASC) ? "ASC" : "DESC";

            // Example: sector "BK0001", ChangeRate, DESC gives
            // blockid=BK0001&ms_sortfiledindex=ChangeRate&ms_sortmode=DESC.
            strUrl = string.Format(strUrl, strSectorID, strSortFiledIndex, strSortMode);

            GotoPage(strUrl);
        }
        #endregion //init

        #region event

        /// <summary>
        /// When an outside ExportIndexReportData handler is attached, it takes over the export.
        /// Only without one does the index report export itself under a fixed title.
        /// </summary>
        private void _IndexMarketQuote_ExportData(object sender, EventArgs e)
        {
            if(ExportIndexReportData!=null)
            {
                ExportIndexReportData(sender, e);
            }
            else
            {
                _IndexMarketQuote.ExportDataToExcel("板块监控数据");
            }
        }

        /// <summary>
        /// Each click flips the news area. Because the rows above change height in the hidden
        /// layout, the full layout is rebuilt and everything repainted.
        /// </summary>
        private void _HSplitControlBase_MouseDown(object sender, MouseEventArgs e)
        {
            #region ui more info

            if (_HSplitControlBase.StatusInfoBottom == SolveZa.Controls.CtrlQuoteStock.InfoBottomStatus.Show)
            {
                _HSplitControlBase.StatusInfoBottom = SolveZa.Controls.CtrlQuoteStock.InfoBottomStatus.Hide;
            }
            else
            {
                _HSplitControlBase.StatusInfoBottom = SolveZa.Controls.CtrlQuoteStock.InfoBottomStatus.Show;
            }

            SetClientRectangle();
            InvalidateAll();
            #endregion //no more info

        }
        
        /// <summary>
        /// Code 0 means no selection and is ignored. The chart always follows the code, and
        /// everything else is deferred to OnKeyUp while a navigation key is held.
        /// </summary>
        private void _IndexMarketQuote_CodeSelectChanged(int codeSelect)
        {
            if(codeSelect==0) return;
            _IndexKLineAndTrend.SetCode(codeSelect, !_KeyDown);
            if (!_KeyDown)
            {
                _LeftNewsListView.SetCode(codeSelect, !_KeyDown);

                // Maps the block code to the sector id the stock report uses. An empty result
                // leaves the stock report and right news unchanged, but the event below is still
                // raised.
                string empublishCode = Dc.GetEmIndexPublishCode(codeSelect);
                if (!string.IsNullOrEmpty(empublishCode))
                {
                    // A new sector resets the stock report's serial number and clears the stock
                    // chart. Data is requested and subscribed at once only when the parent is an
                    // active CtrlCommon; otherwise only the right news list gets the block id,
                    // with false as its last argument.
                    if (_ElementMarketQuote.SectorID != empublishCode)
                    {
                        _ElementMarketQuote.SectorID = empublishCode;
                        _ElementMarketQuote.SetSerialNumber(0);//reset serial

                        _ElementKLineAndTrend.SetCode( 0, false);
                        if (ParentControl is CtrlCommon && ((CtrlCommon)ParentControl).Active)
                        {
                            _RightNewsListView.SetBlockID(empublishCode, false, true);

                            _ElementMarketQuote.RequestData();
                            _ElementMarketQuote.SubscribeData();
                        }
                        else
                        {
                            _RightNewsListView.SetBlockID(empublishCode, false, false);
                        }
                    }
                    else
                    {
                        // If the block maps to the sector already shown, only the element cache is
                        // refreshed and no data is re-requested.
                        _ElementMarketQuote.RefreshSectorElementCache();
                    }
                }

                if(BlockIndexCodeSelectChanged!=null)
                    BlockIndexCodeSelectChanged(codeSelect);
            }
        }

        /// <summary>
        /// Works like the index handler but without sector work: the chart follows the code, and
        /// the event fires only when no navigation key is held.
        /// </summary>
        private void _ElementMarketQuote_CodeSelectChanged(int codeSelect)
        {
            if (codeSelect == 0)
                return;
            _ElementKLineAndTrend.SetCode(codeSelect, !_KeyDown);
            if (!_KeyDown && BlockElementCodeSelectChanged != null)
                BlockElementCodeSelectChanged(codeSelect);
        }

        /// <summary>
        /// Only the first key-down of a press is recorded, so key auto-repeat does not replace the
        /// captured control. The flag is set before the base handles the key, so any selection
        /// change caused by this key sees _KeyDown as true.
        /// </summary>
        public override bool OnKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Up
                || e.KeyCode == System.Windows.Forms.Keys.Down
                || e.KeyCode == System.Windows.Forms.Keys.PageUp
                || e.KeyCode == System.Windows.Forms.Keys.PageDown)
            {
                if (!_KeyDown)
                {
                    _KeyDown = true;
                    _ControlBaseKeyDownOn = this.CurrentControlBase;
                }
            }

            return base.OnKeyDown(sender, e);
        }

        /// <summary>
        /// Releasing a navigation key clears the flag and applies the deferred work for the report
        /// that had focus. The charts and news reload with true, the stock report switches to the
        /// block's sector with no selection and requests data, and the matching event fires once
        /// with the final selection. If focus was on another control, only the flag is cleared.
        /// </summary>
        public override bool OnKeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Up
                || e.KeyCode == System.Windows.Forms.Keys.Down
                || e.KeyCode == System.Windows.Forms.Keys.PageUp
                || e.KeyCode == System.Windows.Forms.Keys.PageDown)
            {
                if (_KeyDown)
                {
                    _KeyDown = false;
                    if (_ControlBaseKeyDownOn == _IndexMarketQuote)
                    {
                        _IndexKLineAndTrend.SetCode(_IndexMarketQuote.SelectedCode, true);
                        _LeftNewsListView.SetCode(_IndexMarketQuote.SelectedCode, true);

                        string empublishCode = Dc.GetEmIndexPublishCode(_IndexMarketQuote.SelectedCode);
                        if (!string.IsNullOrEmpty(empublishCode))
                        {
                            _ElementMarketQuote.SectorID = empublishCode;
                            _ElementMarketQuote.SelectedCode = 0;
                            _ElementMarketQuote.RequestData();
                            _RightNewsListView.SetBlockID(empublishCode, false, true);
                        }

                        if (BlockIndexCodeSelectChanged != null)
                            BlockIndexCodeSelectChanged(_IndexMarketQuote.SelectedCode);
                    }
                    else if (_ControlBaseKeyDownOn == _ElementMarketQuote)
                    {
                        _ElementKLineAndTrend.SetCode(_ElementMarketQuote.SelectedCode, true);
                        if (BlockElementCodeSelectChanged != null)
                            BlockElementCodeSelectChanged(_ElementMarketQuote.SelectedCode);
                    }
                }
            }

            return base.OnKeyUp(sender, e);
        }

        #endregion //event
        /// <summary>
        /// The base handler runs first, then the children are laid out and everything is
        /// invalidated.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            SetClientRectangle();
            InvalidateAll();
        }

        private void SetClientRectangle()
        {
            // A zero width or height skips layout and keeps the previous child rectangles.
            if (ClientRectangle.Width == 0 || ClientRectangle.Height == 0)
                return;
            // In the shown layout, a 1000 x 900 area gives 500 x 300 for each report and chart,
            // with the index row at y 0 and the stock row at y 300. The tab bar and splitter
            // follow, and the news lists split the rest: 900 - 300 - 300 - 20 - 5 = 575 high, if
            // the DPI helper returns 20 and 5.
            if (_HSplitControlBase.StatusInfoBottom == SolveZa.Controls.CtrlQuoteStock.InfoBottomStatus.Show)
            {
                _IndexMarketQuote.ClientRectangle = new Rectangle(ClientRectangle.X, ClientRectangle.Y, ClientRectangle.Width / 2, ClientRectangle.Height / 3);
                _IndexKLineAndTrend.ClientRectangle = new Rectangle(_IndexMarketQuote.Right, _IndexMarketQuote.Top, ClientRectangle.Width - _IndexMarketQuote.Width, _IndexMarketQuote.Height);
                _ElementMarketQuote.ClientRectangle = new Rectangle(ClientRectangle.X, _IndexMarketQuote.Bottom, _IndexMarketQuote.Width, _IndexMarketQuote.Height);
                _ElementKLineAndTrend.ClientRectangle = new Rectangle(_ElementMarketQuote.Right, _ElementMarketQuote.Top, _IndexKLineAndTrend.Width, _IndexKLineAndTrend.Height);
                _HTabBlockBar.ClientRectangle = new Rectangle(ClientRectangle.X, _ElementMarketQuote.Bottom, ClientRectangle.Width, QuoteFontManager.Caculate_Dpi_PX(20));
                _HSplitControlBase.ClientRectangle = new Rectangle(ClientRectangle.X, _HTabBlockBar.Bottom, ClientRectangle.Width, QuoteFontManager.Caculate_Dpi_PX(5));
                _LeftNewsListView.ClientRectangle = new Rectangle(ClientRectangle.X, _HSplitControlBase.Bottom, _IndexMarketQuote.Width, ClientRectangle.Height - _IndexMarketQuote.Height - _ElementMarketQuote.Height - _HTabBlockBar.Height - _HSplitControlBase.Height);
                _RightNewsListView.ClientRectangle = new Rectangle(_LeftNewsListView.Right, _LeftNewsListView.Top, _IndexMarketQuote.Width, _LeftNewsListView.Height);
            }
            else
            {
                // In the hidden layout, a height of 900 gives 450 - 13 = 437 and 450 - 12 = 438
                // for the two rows, if the DPI helper returns its argument. Adding the 20-pixel
                // tab bar and 5-pixel splitter fills exactly 900. The stock chart copies the index
                // chart's height, not the stock report's.
                _IndexMarketQuote.ClientRectangle = new Rectangle(ClientRectangle.X, ClientRectangle.Y, ClientRectangle.Width / 2, ClientRectangle.Height / 2 - QuoteFontManager.Caculate_Dpi_PX(13));
                _IndexKLineAndTrend.ClientRectangle = new Rectangle(_IndexMarketQuote.Right, _IndexMarketQuote.Top, ClientRectangle.Width - _IndexMarketQuote.Width, _IndexMarketQuote.Height);
                _ElementMarketQuote.ClientRectangle = new Rectangle(ClientRectangle.X, _IndexMarketQuote.Bottom, _IndexMarketQuote.Width, ClientRectangle.Height / 2 - QuoteFontManager.Caculate_Dpi_PX(12));
                _ElementKLineAndTrend.ClientRectangle = new Rectangle(_ElementMarketQuote.Right, _ElementMarketQuote.Top, _IndexKLineAndTrend.Width, _IndexKLineAndTrend.Height);
                _HTabBlockBar.ClientRectangle = new Rectangle(ClientRectangle.X, _ElementMarketQuote.Bottom, ClientRectangle.Width, QuoteFontManager.Caculate_Dpi_PX(20));
                _HSplitControlBase.ClientRectangle = new Rectangle(ClientRectangle.X, _HTabBlockBar.Bottom, ClientRectangle.Width, QuoteFontManager.Caculate_Dpi_PX(5));
                // The news lists are given zero size, so they take no space while hidden.
                _LeftNewsListView.ClientRectangle = new Rectangle(ClientRectangle.X, _HSplitControlBase.Bottom, 0, 0);
                _RightNewsListView.ClientRectangle = new Rectangle(_LeftNewsListView.Right, _LeftNewsListView.Top, 0, 0);
            }
        }

        #region HTabBlocBar
        /// <summary>
        /// Holds the last block type applied. Because it starts empty, a first call with an empty
        /// type changes nothing.
        /// </summary>
        private string _BlockType = string.Empty;
        /// <summary>
        /// Only a change of block type loads the given codes into the index report and clears both
        /// selections, the sector, both charts and both news lists. Repeating the current type
        /// ignores the codes passed in.
        /// </summary>
        public void SetBlockTypeAndIndexMarketQuoteCodeList(string blockType, List<int> codes)
        {
            if ( _BlockType!= blockType)
            {
                _BlockType = blockType;
                _IndexMarketQuote.SetReportSectorElement(codes);
                _IndexMarketQuote.SelectedCode = 0;
                _IndexKLineAndTrend.SetCode(0, false);
                _ElementMarketQuote.SectorID = string.Empty;
                _ElementMarketQuote.SelectedCode = 0;
                _ElementKLineAndTrend.SetCode(0, false);
                _LeftNewsListView.SetCode(0, false);
                _RightNewsListView.SetCode(0, false);
            }
        }
        #endregion
        #region Overrides of ContainerBase of .Net thread

        /// <summary>
        /// Worker threads are started and stopped only for the two reports.
        /// </summary>
        public override void StartWorkThread()
        {
            _IndexMarketQuote.StartWorkThread();
            _ElementMarketQuote.StartWorkThread();
        }

        public override void StopWorkThread()
        {
            _IndexMarketQuote.StopWorkThread();
            _ElementMarketQuote.StopWorkThread();
        }
        #endregion

        #region Reportform Setting GridColumn
        /// <summary>
        /// The name is matched case-insensitively; any name other than the two opens nothing.
        /// </summary>
        public void OpenSetGridColumnForm(string marketQuoteReportType)
        {
            if(marketQuoteReportType.Equals("BlockIndex", StringComparison.OrdinalIgnoreCase))
            {
                _IndexMarketQuote.OpenSetGridColumnForm();
            }
            else if(marketQuoteReportType.Equals("BlockElement", StringComparison.OrdinalIgnoreCase))
            {
                _ElementMarketQuote.OpenSetGridColumnForm();
            }
        }
        #endregion

        #region ExportData
        /// <summary>
        /// Any name other than BlockElement exports the index report, using that name as the title.
        /// </summary>
        public void ExportDataToExcel(string reportName)
        {
            if (reportName.Equals("BlockElement", StringComparison.OrdinalIgnoreCase))
            {
                _ElementMarketQuote.ExportDataToExcel();
            }
            else//"BlockIndex"
            {
                _IndexMarketQuote.ExportDataToExcel(reportName);
            }
        }
        /// <summary>
        /// The index export header depends on the current block type, compared in lower case, and
        /// unknown or empty types get the generic header. A report type other than the two exports
        /// nothing.
        /// </summary>
        public void ExportDataToExcel2(string marketQuoteReportType)
        {
            if (marketQuoteReportType.Equals("BlockIndex", StringComparison.OrdinalIgnoreCase))
            {
                string reportHeader = string.Empty;
                switch (_BlockType.ToLower())
                {
                    case "allblock":
                        reportHeader = "全部板块-行情报价（板块监控）";
                        break;
                    case "industryblock":
                        reportHeader = "指数板块-行情报价（板块监控）";
                        break;
                    case "conceptionblock":
                        reportHeader = "概念板块-行情报价（板块监控）";
                        break;
                    case "areablock":
                        reportHeader = "地区板块-行情报价（板块监控）";
                        break;
                    default:
                        reportHeader = "行情报价（板块监控）";
                        break;
                }
                _IndexMarketQuote.ExportDataToExcel(reportHeader);
            }
            else if(marketQuoteReportType.Equals("BlockElement", StringComparison.OrdinalIgnoreCase))
            {
                _ElementMarketQuote.ExportDataToExcel();
            }
        }
        #endregion
        #region Overrides of DisposableObject

        /// <summary>
        /// Drops every subscriber of the three public events before the base cleanup, so this
        /// control no longer calls them.
        /// </summary>
        public override void Dispose()
        {
            BlockIndexCodeSelectChanged = null;
            BlockElementCodeSelectChanged = null;
            ExportIndexReportData = null;
            base.Dispose();
        }
        #endregion

        /// <summary>
        /// A negative value leaves that report's serial number unchanged, so passing -1 for one
        /// argument updates only the other report.
        /// </summary>
        public void SetSerialNumber(int _BlockCodeSelected, int _StockSerialNumber)
        {
            if(_BlockCodeSelected >= 0)
            {
                _IndexMarketQuote.SetSerialNumber(_BlockCodeSelected);
            }
            if (_StockSerialNumber >= 0)
            {
                _ElementMarketQuote.SetSerialNumber(_StockSerialNumber);
            }
        }
    }
}
