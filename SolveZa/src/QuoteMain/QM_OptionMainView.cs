/*
 * Builds an option quote screen from several chart controls held in Charts. At the top, one tab
 * strip picks an option block, with a quote list of that block's codes and an intraday trend
 * beside it. Below, a second tab strip picks one of three element reports, and two trend charts
 * show the codes picked on that report's left and right sides. Choosing a block tab reloads the
 * quote list and clears the selection, choosing a code there updates the side trend and the
 * current element report, and choosing a side in the element report feeds the lower trends.
 * SetClientRectangle places everything from the view size and the splitter state, and SetDefault
 * activates the first tab of each strip, block strip first.
 */
using System;
using System.Drawing;
using LorreNor;
using System.Windows.Forms;
using SolveZa.Base;
using SolveZa.ReportForm;
using SolveZa.TrendWidgets;
using System.Collections.Generic;
using SolveZa.Controls;
using SolveZa.CommonControls;
using System.Drawing.Drawing2D;
using SolveZa.Service;
using DalsaVexDataIO;

namespace SolveZa.QuoteMain
{
    /// <summary>
    /// Holds every sub-chart as a field and routes selection events between them; the view itself
    /// paints only the shared background and one divider, then asks each chart in Charts to paint
    /// its own background.
    /// </summary>
    public class QM_OptionMainView : QM_BaseMainView
    {
        /// <summary>
        /// Tab definitions for the block strip; each entry's Id becomes the button name and its
        /// Index is turned into an OptionBlockType in _hTab1_ActiveChangedHandle.
        /// </summary>
        List<TabData> _hTabData1 = null;
        /// <summary>
        /// Tab definitions for the element-report strip; each Id is the button name, the key into
        /// _OptionElementReports and the case value in the switch that builds reports.
        /// </summary>
        List<TabData> _hTabData2 = null;
        private HTabContainerNew _hTab1;
        private HTabContainerNew _hTab2;
        /// <summary>
        /// Quote list for the codes of the chosen block; it starts with no codes and receives them
        /// through SetReportSectorElement when a block tab is activated.
        /// </summary>
        private CodeListMarketQuoteReportContainer _quoteReport;
        private TrendContainer _trend1;
        //Option element reports;
        private Dictionary<string, OptionElementReport> _OptionElementReports = null;
        /// <summary>
        /// Report currently in Charts and laid out in the footer area; stays null until a tab of
        /// _hTab2 is first activated.
        /// </summary>
        private OptionElementReport _CurrentOptionElementReport;

        private HSplitControlBase _HSplitControlBase;
        private TrendContainer _trend2; //选中认购期权走势图
        private TrendContainer _trend3; //选中认沽期权走势图

        /// <summary>
        /// Block chosen on _hTab1, passed to each element report together with the selected code.
        /// </summary>
        OptionBlockType _OptionBlockType;
        /// <summary>
        /// Codes of the current block, refilled on each block change and handed to the quote list.
        /// </summary>
        List<int> _Codes;

        /// <summary>
        /// Column sets for the trade, value and venture element reports, in that order; all three
        /// begin with the same serial number and code columns and end with the same change and
        /// latest price columns.
        /// </summary>
        List<OptionReportColumn> _Columns1 = null;
        List<OptionReportColumn> _Columns2 = null;
        List<OptionReportColumn> _Columns3 = null;
        /// <summary>
        /// Id of the element tab last handled; it starts empty, so the first real tab counts as a
        /// change and no old report is found to stop.
        /// </summary>
        string _CurrentOptionElementReportType = string.Empty;

        /// <summary>
        /// Last code chosen in the quote list; 0 means nothing is chosen, and it is reset on every
        /// block change.
        /// </summary>
        int _CodeSelected = 0;

        public QM_OptionMainView()
            : base()
        {
            // Tab data must exist before InitHTabContainer, which sizes its button arrays from
            // these lists; as a result the two tab strips are the first entries in Charts.
            InitData();
            InitHTabContainer();

            _Codes = new List<int>(0);
            _OptionElementReports = new Dictionary<string, OptionElementReport>();

            _quoteReport = new CodeListMarketQuoteReportContainer(MarketType.Market_Option, ReportConfigDefines.ST_Option, ReportConfigDefines.Rep_ZHP_MarketQuote, false,false);
            _quoteReport.SetMenuHelperStrip(MenuHelper.Model_1);
            // Selecting a code here drives _trend1 and the current element report through
            // _quoteReport_CodeSelectChanged.
            _quoteReport.CodeSelectChanged += new CodeSelectChangedHandler(_quoteReport_CodeSelectChanged);
            _quoteReport.ExportData += new EventHandler(_quoteReport_ExportData);
            _quoteReport.SetFieldIndexList(ReportFormRequestFieldMananger.ReqCustomSHSZFields);

            // The order of Charts is the paint order in DrawBackground, so a later entry draws
            // over an earlier one where their one-pixel clip overhangs meet.
            this.Charts.Add(_quoteReport);
            // All three trends are created with the same arguments and JumpAfterDoubleClick; only
            // _trend2 and _trend3 get a border.
            _trend1 = CreateTrendContainerInstance.CreateTrendInstance(MarketType.Market_Option, 2,  true, true, true, false, false, false, true,false);
            _trend1.JumpAfterDoubleClick = true;
            this.Charts.Add(_trend1);

            // Splitter between the element report and the two lower trends; a click toggles
            // whether the trends are shown, and it starts in the shown state.
            _HSplitControlBase = new HSplitControlBase();
            _HSplitControlBase.StatusInfoBottom = SolveZa.Controls.CtrlQuoteStock.InfoBottomStatus.Show;
            _HSplitControlBase.MouseDown += new HSplitControlBase.DelegateMouseDown(_HSplitControlBase_MouseDown);
            this.Charts.Add(_HSplitControlBase);

            _trend2 = CreateTrendContainerInstance.CreateTrendInstance(MarketType.Market_Option, 2, true, true, true, false, false, false, true,false);
            _trend2.HasBorder = true;
            _trend2.HasFullBorder = false;
            _trend2.JumpAfterDoubleClick = true;
            this.Charts.Add(_trend2);
            _trend3 = CreateTrendContainerInstance.CreateTrendInstance(MarketType.Market_Option, 2, true, true, true, false, false, false, true,false);
            _trend3.HasBorder = true;
            _trend3.HasFullBorder = false;
            _trend3.JumpAfterDoubleClick = true;
            this.Charts.Add(_trend3);
        }

        private void InitData()
        {
            _hTabData1 = new List<TabData>();
            _hTabData1.Add(new TabData(0, "1", "股票期权"));           
            _hTabData2 = new List<TabData>();
            _hTabData2.Add(new TabData(0, "trade", "交易"));
            _hTabData2.Add(new TabData(1, "value", "价值"));
            _hTabData2.Add(new TabData(2, "venture", "风险"));

            _Columns1 = new List<OptionReportColumn>();
            // Widths pass through Caculate_Dpi_PX, as does every pixel size in SetClientRectangle
            // and DrawBackground.
            OptionReportColumn column1_One = new OptionReportColumn { ColumnName = "序号", BindIndex = FieldIndex.FIELD_INDEX_AddIndex, FormatStr = "SerialNumber", Width = QuoteFontManager.Caculate_Dpi_PX(60), Display = true };
            OptionReportColumn column1_Tw0 = new OptionReportColumn { ColumnName = "代码", BindIndex = FieldIndex.FIELD_INDEX_OnlyCode, FormatStr = "Code", Width = QuoteFontManager.Caculate_Dpi_PX(80), Display = true };
            OptionReportColumn column1_Three = new OptionReportColumn { ColumnName = "持仓量", BindIndex = FieldIndex.FIELD_INDEX_OpenInsterest, FormatStr = "OpenInterest", Width = QuoteFontManager.Caculate_Dpi_PX(65), Display = true };
            OptionReportColumn column1_Four = new OptionReportColumn { ColumnName = "成交量", BindIndex = FieldIndex.FIELD_INDEX_Vol, FormatStr = "Volume", Width = QuoteFontManager.Caculate_Dpi_PX(65), Display = true };
            OptionReportColumn column1_Five = new OptionReportColumn { ColumnName = "卖量", BindIndex = FieldIndex.FIELD_INDEX_SellVol1, FormatStr = "SellVolume1", Width = QuoteFontManager.Caculate_Dpi_PX(65), Display = true };
            OptionReportColumn column1_Six = new OptionReportColumn { ColumnName = "买量", BindIndex = FieldIndex.FIELD_INDEX_BuyVol1, FormatStr = "BuyVolume1", Width = QuoteFontManager.Caculate_Dpi_PX(65), Display = true };
            OptionReportColumn column1_Seven = new OptionReportColumn { ColumnName = "卖价", BindIndex = FieldIndex.FIELD_INDEX_SellPrice1, FormatStr = "SellPrice1", Width = QuoteFontManager.Caculate_Dpi_PX(65), Display = true };
            OptionReportColumn column1_Eight = new OptionReportColumn { ColumnName = "买价", BindIndex = FieldIndex.FIELD_INDEX_BuyPrice1, FormatStr = "BuyPrice1", Width = QuoteFontManager.Caculate_Dpi_PX(65), Display = true };
            OptionReportColumn column1_Nine = new OptionReportColumn { ColumnName = "涨幅%", BindIndex = FieldIndex.FIELD_INDEX_Differ_Range, FormatStr = "DifferRange", Width = QuoteFontManager.Caculate_Dpi_PX(65), Display = true };
            OptionReportColumn column1_Ten = new OptionReportColumn { ColumnName = "最新价", BindIndex = FieldIndex.FIELD_INDEX_Now, FormatStr = "Now", Width = QuoteFontManager.Caculate_Dpi_PX(65), Display = true };
            _Columns1.Add(column1_One);
            _Columns1.Add(column1_Tw0);
            _Columns1.Add(column1_Three);
            _Columns1.Add(column1_Four);
            _Columns1.Add(column1_Five);
            _Columns1.Add(column1_Six);
            _Columns1.Add(column1_Seven);
            _Columns1.Add(column1_Eight);
            _Columns1.Add(column1_Nine);
            _Columns1.Add(column1_Ten);

            _Columns2 = new List<OptionReportColumn>();
            OptionReportColumn column2_One = new OptionReportColumn { ColumnName = "序号", BindIndex = FieldIndex.FIELD_INDEX_AddIndex, FormatStr = "SerialNumber", Width =  QuoteFontManager.Caculate_Dpi_PX(60), Display = true };
            OptionReportColumn column2_Tw0 = new OptionReportColumn { ColumnName = "代码", BindIndex = FieldIndex.FIELD_INDEX_OnlyCode, FormatStr = "Code", Width = QuoteFontManager.Caculate_Dpi_PX(80), Display = true };
            OptionReportColumn column2_Three = new OptionReportColumn { ColumnName = "持仓量", BindIndex = FieldIndex.FIELD_INDEX_OpenInsterest, FormatStr = "OpenInterest", Width = QuoteFontManager.Caculate_Dpi_PX(65), Display = true };
            OptionReportColumn column2_Four = new OptionReportColumn { ColumnName = "实际杠杆", BindIndex = FieldIndex.FIELD_INDEX_OptionExcursion, FormatStr = "ActualFactor", Width = QuoteFontManager.Caculate_Dpi_PX(80), Display = true };
            OptionReportColumn column2_Five = new OptionReportColumn { ColumnName = "杠杆", BindIndex = FieldIndex.FIELD_INDEX_Factor, FormatStr = "Factor", Width =QuoteFontManager.Caculate_Dpi_PX(65), Display = true };
            OptionReportColumn column2_Six = new OptionReportColumn { ColumnName = "溢价率", BindIndex = FieldIndex.FIELD_INDEX_OptionYJL, FormatStr = "OptionYJL", Width = QuoteFontManager.Caculate_Dpi_PX(70), Display = true };
            OptionReportColumn column2_Seven = new OptionReportColumn { ColumnName = "时间价值", BindIndex = FieldIndex.FIELD_INDEX_TimedValue, FormatStr = "TimedValue", Width = QuoteFontManager.Caculate_Dpi_PX(80), Display = true };
            OptionReportColumn column2_Eight = new OptionReportColumn { ColumnName = "内在价值", BindIndex = FieldIndex.FIELD_INDEX_InnerValue, FormatStr = "InnerValue", Width = QuoteFontManager.Caculate_Dpi_PX(80), Display = true };
            OptionReportColumn column2_Nine = new OptionReportColumn { ColumnName = "涨幅%", BindIndex = FieldIndex.FIELD_INDEX_Differ_Range, FormatStr = "DifferRange", Width =  QuoteFontManager.Caculate_Dpi_PX(65), Display = true };
            OptionReportColumn column2_Ten = new OptionReportColumn { ColumnName = "最新价", BindIndex = FieldIndex.FIELD_INDEX_Now, FormatStr = "Now", Width = QuoteFontManager.Caculate_Dpi_PX(65), Display = true };
            _Columns2.Add(column2_One);
            _Columns2.Add(column2_Tw0);
            _Columns2.Add(column2_Three);
            _Columns2.Add(column2_Four);
            _Columns2.Add(column2_Five);
            _Columns2.Add(column2_Six);
            _Columns2.Add(column2_Seven);
            _Columns2.Add(column2_Eight);
            _Columns2.Add(column2_Nine);
            _Columns2.Add(column2_Ten);

            _Columns3 = new List<OptionReportColumn>();
            //序号	代码	Rho	Vega	Gamma	Theta	Delta	隐含波动率	涨幅%	最新价
            OptionReportColumn column3_One = new OptionReportColumn { ColumnName = "序号", BindIndex = FieldIndex.FIELD_INDEX_AddIndex, FormatStr = "SerialNumber", Width = QuoteFontManager.Caculate_Dpi_PX(60), Display = true };
            OptionReportColumn column3_Tw0 = new OptionReportColumn { ColumnName = "代码", BindIndex = FieldIndex.FIELD_INDEX_OnlyCode, FormatStr = "Code", Width = QuoteFontManager.Caculate_Dpi_PX(80), Display = true };
            OptionReportColumn column3_Three = new OptionReportColumn { ColumnName = "Rho", BindIndex = FieldIndex.FIELD_INDEX_Rho, FormatStr = "Rho", Width = QuoteFontManager.Caculate_Dpi_PX(65), Display = true };
            OptionReportColumn column3_Four = new OptionReportColumn { ColumnName = "Vega", BindIndex = FieldIndex.FIELD_INDEX_Vega, FormatStr = "Vega", Width = QuoteFontManager.Caculate_Dpi_PX(65), Display = true };
            OptionReportColumn column3_Five = new OptionReportColumn { ColumnName = "Gamma", BindIndex = FieldIndex.FIELD_INDEX_Gamma, FormatStr = "Gamma", Width = QuoteFontManager.Caculate_Dpi_PX(65), Display = true };
            OptionReportColumn column3_Six = new OptionReportColumn { ColumnName = "Theta", BindIndex = FieldIndex.FIELD_INDEX_Theta, FormatStr = "Theta", Width = QuoteFontManager.Caculate_Dpi_PX(65), Display = true };
            OptionReportColumn column3_Seven = new OptionReportColumn { ColumnName = "Delta", BindIndex = FieldIndex.FIELD_INDEX_OptionDelta, FormatStr = "OptionDelta", Width =  QuoteFontManager.Caculate_Dpi_PX(65), Display = true };
            OptionReportColumn column3_Eight = new OptionReportColumn { ColumnName = "隐含波动率", BindIndex = FieldIndex.FIELD_INDEX_OptionWACHL, FormatStr = "ImpliedVolatility", Width = QuoteFontManager.Caculate_Dpi_PX(90), Display = true };
            OptionReportColumn column3_Nine = new OptionReportColumn { ColumnName = "涨幅%", BindIndex = FieldIndex.FIELD_INDEX_Differ_Range, FormatStr = "DifferRange", Width =  QuoteFontManager.Caculate_Dpi_PX(65), Display = true };
            OptionReportColumn column3_Ten = new OptionReportColumn { ColumnName = "最新价", BindIndex = FieldIndex.FIELD_INDEX_Now, FormatStr = "Now", Width =  QuoteFontManager.Caculate_Dpi_PX(65), Display = true };
            _Columns3.Add(column3_One);
            _Columns3.Add(column3_Tw0);
            _Columns3.Add(column3_Three);
            _Columns3.Add(column3_Four);
            _Columns3.Add(column3_Five);
            _Columns3.Add(column3_Six);
            _Columns3.Add(column3_Seven);
            _Columns3.Add(column3_Eight);
            _Columns3.Add(column3_Nine);
            _Columns3.Add(column3_Ten);
        }                
        void InitHTabContainer()
        {            
            #region _hTab1        
            // One button per tab entry, in list order; only the last button has its back splitter
            // line drawn.
            HButtonItemContainerBase[] baseContains1 = new HButtonItemContainerBase[_hTabData1.Count];
            for (int i = 0; i < _hTabData1.Count; i++)
            {
                HButtonItemTabContainer bt = new HButtonItemTabContainer();
                bt.Text = _hTabData1[i].Name;
                bt.Name = _hTabData1[i].Id;
                if (i == _hTabData1.Count - 1)
                {
                    bt.DrawBackSpliterLine = true;
                }
                baseContains1[i] = bt;
            }

            _hTab1 = new HTabContainerNew();
            _hTab1.TabButtonStyle = HTabContainerNew.TABNEWSTYLE.TAB_CERTAINSTYLE;
            _hTab1.SetTabCaption(baseContains1);
            // Starting at -1 leaves no tab active, so the later change to 0 in SetDefault is a
            // real change of index.
            _hTab1.ActiveIndex = -1;
            _hTab1.ActiveChangedHandle += _hTab1_ActiveChangedHandle;
            this.Charts.Add(_hTab1);
            #endregion


            #region _hTab2  
            HButtonItemContainerBase[] baseContains2 = new HButtonItemContainerBase[_hTabData2.Count];
            for (int i = 0; i < _hTabData2.Count; i++)
            {
                HButtonItemTabContainer bt = new HButtonItemTabContainer();
                bt.Text = _hTabData2[i].Name;
                bt.Name = _hTabData2[i].Id;
                if (i == _hTabData2.Count - 1)
                {
                    bt.DrawBackSpliterLine = true;
                }
                baseContains2[i] = bt;
            }

            _hTab2 = new HTabContainerNew();
            _hTab2.TabButtonStyle = HTabContainerNew.TABNEWSTYLE.TAB_CERTAINSTYLE;
            _hTab2.SetTabCaption(baseContains2);
            // Starts with no tab active, like _hTab1, so no element report exists until a tab is
            // first activated.
            _hTab2.ActiveIndex =-1;
            _hTab2.ActiveChangedHandle += _hTab2_ActiveChangedHandle;
            this.Charts.Add(_hTab2);
            #endregion
        }

        private void _hTab1_ActiveChangedHandle(int old, int active)
        {
            // The tab Index is offset by one to form the block type: the single entry, with Index
            // 0, yields OptionBlockType value 1.
            _OptionBlockType = (OptionBlockType)(ushort)(_hTabData1[active].Index + 1);
            // The selection and code list are cleared first, so a block with no stocks leaves the
            // quote list empty instead of holding the previous block's codes.
            _CodeSelected = 0;
            _Codes.Clear();
            StockInfoBase[] stocks = null;
            // stocks stays null when TryGetOptionStocks supplies nothing, so the loop below is
            // guarded against both a null and an empty array.
            Dc.TryGetOptionStocks(_OptionBlockType, ref stocks);
            if (stocks != null && stocks.Length > 0)
            {
                for (int i = 0; i < stocks.Length; i++)
                {
                    _Codes.Add(stocks[i].Code);
                }
            }
            // Codes are pushed every time, but data is requested only when the parent is an active
            // CtrlCommon; otherwise the list is filled and waits for a later request.
            _quoteReport.SetReportSectorElement(_Codes);
            if (ParentControl != null && ParentControl is CtrlCommon && ((CtrlCommon)ParentControl).Active)
            {
                _quoteReport.RequestData();
            }
        }

        void _hTab2_ActiveChangedHandle(int old, int active)
        {
            // The tab Id selects the report; reselecting the current tab does nothing.
            string tabData = _hTabData2[active].Id;
            if (_CurrentOptionElementReportType != tabData)
            {
                OptionElementReport report = null;
                _OptionElementReports.TryGetValue(tabData, out report);
                // Reports are built on demand; an Id outside the three known cases leaves report
                // null, so nothing is created or swapped in.
                if (report == null)
                {
                    switch (tabData)
                    {
                        case "trade":
                            report = new OptionElementReport();
                            report.InitReport("trade", _Columns1, "认购", "认沽");
                            break;
                        case "value":
                            report = new OptionElementReport();
                            report.InitReport("value", _Columns2, "认购", "认沽");
                            break;
                        case "venture":
                            report = new OptionElementReport();
                            report.InitReport("venture", _Columns3, "认购", "认沽");
                            break;                        
                        default:
                            break;
                    }
                    // Event hookups and ParentControl are set only at creation; cached reports
                    // keep them when reused, so the handlers are not attached twice.
                    if (report != null)
                    {
                        report.LeftCodeSelectChanged += new CodeSelectChangedHandler(newElementReport_LeftCodeSelectChanged);
                        report.RightCodeSelectChanged += new CodeSelectChangedHandler(newElementReport_RightCodeSelectChanged);
                        report.ParentControl = ParentControl;
                        _OptionElementReports[tabData] = report;
                    }
                }

                // The outgoing report stops its worker thread, drops its data subscription and
                // leaves Charts before the new one is configured, fetched, started and added, so
                // only one element report draws and updates at a time.
                if (report != null)
                {
                    OptionElementReport oldReport = null;
                    // On first use the current type is empty, so no old report is found and
                    // nothing is stopped.
                    _OptionElementReports.TryGetValue(_CurrentOptionElementReportType, out oldReport);
                    if (oldReport != null)
                    {
                        oldReport.StopWorkThread();
                        oldReport.CancelSubscribeData();
                        this.Charts.Remove(oldReport);
                    }
                   
                    _CurrentOptionElementReport = report;
                    // The report gets the current block and selection, so a reused report catches
                    // up with any block or code change made while its tab was inactive.
                    _CurrentOptionElementReport.SetOptionCode(_OptionBlockType, _CodeSelected);
                    _CurrentOptionElementReport.RequestData();
                    _CurrentOptionElementReport.StartWorkThread();
                    this.Charts.Add(_CurrentOptionElementReport);
                    // Layout is recomputed because a newly added report has no rectangle until
                    // SetClientRectangle gives it the footer area.
                    SetClientRectangle();
                    InvalidateAll();                    
                }
                // Updated even when report is null, so an unknown Id is remembered and a repeated
                // selection of it is skipped.
                _CurrentOptionElementReportType = tabData;
            }
        }

        private void newElementReport_LeftCodeSelectChanged(int codeSelect)
        {
            // Code 0 counts as no selection and leaves _trend2 on its previous code.
            if (codeSelect == 0)
            {
                return;
            }
            _trend2.SetCode(codeSelect, true);
        }

        private void newElementReport_RightCodeSelectChanged(int codeSelect)
        {
            // Same rule for the right side: code 0 leaves _trend3 unchanged.
            if (codeSelect == 0)
            {
                return;
            }
            _trend3.SetCode(codeSelect, true);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // Every resize reruns the full layout and repaints all charts.
            SetClientRectangle();
            InvalidateAll();
        }

        private void SetClientRectangle()
        {
            // A zero-sized view keeps the previous rectangles; with zero height the subtraction
            // below would give a negative third.
            if (ClientRectangle.Width == 0 || ClientRectangle.Height == 0)
            {
                return;
            }
            // Three equal heights share what remains after the fixed rows. At unscaled sizes with
            // the top at 0, a 645-pixel view gives (645 - 45) / 3 = 200 for the quote list and for
            // the element report, with the splitter at 444 to 449 and the lower trends getting 645
            // - 449 - 1 = 195.
            int nSigleHeight = (ClientRectangle.Height - QuoteFontManager.Caculate_Dpi_PX(45)) / 3;
            // Shown state: the quote list and _trend1 share the first band, the element report
            // takes the second, and the two lower trends split the rest side by side.
            if (_HSplitControlBase.StatusInfoBottom == CtrlQuoteStock.InfoBottomStatus.Show)
            {
                _hTab1.ClientRectangle = new Rectangle(ClientRectangle.Left, ClientRectangle.Top, ClientRectangle.Width, QuoteFontManager.Caculate_Dpi_PX(20));
                // The quote list gets the width less 402 pixels, leaving a 2-pixel gap and then a
                // fixed 400-pixel column for _trend1.
                _quoteReport.ClientRectangle = new Rectangle(ClientRectangle.Left, _hTab1.Bottom + QuoteFontManager.Caculate_Dpi_PX(1), ClientRectangle.Width-QuoteFontManager.Caculate_Dpi_PX(400+2), nSigleHeight);
                _trend1.ClientRectangle = new Rectangle(_quoteReport.Right+ QuoteFontManager.Caculate_Dpi_PX(2), _quoteReport.Top, QuoteFontManager.Caculate_Dpi_PX(400), _quoteReport.Height);
                _hTab2.ClientRectangle = new Rectangle(ClientRectangle.Left, _quoteReport.Bottom + QuoteFontManager.Caculate_Dpi_PX(1), ClientRectangle.Width, QuoteFontManager.Caculate_Dpi_PX(20));
                Rectangle rectFooter1 = new Rectangle(ClientRectangle.Left, _hTab2.Bottom + QuoteFontManager.Caculate_Dpi_PX(1), ClientRectangle.Width, nSigleHeight);

                if (null != _CurrentOptionElementReport)
                    _CurrentOptionElementReport.ClientRectangle = rectFooter1;
                _HSplitControlBase.ClientRectangle = new Rectangle(ClientRectangle.Left, rectFooter1.Bottom + QuoteFontManager.Caculate_Dpi_PX(1), ClientRectangle.Width, QuoteFontManager.Caculate_Dpi_PX(5));
                // _trend2 takes half the width and the height down to the bottom edge; _trend3
                // takes what remains after a one-pixel gap, so a 1000-pixel width splits into 500
                // and 499.
                _trend2.ClientRectangle = new Rectangle(ClientRectangle.Left, _HSplitControlBase.Bottom + QuoteFontManager.Caculate_Dpi_PX(1), ClientRectangle.Width / 2, ClientRectangle.Bottom - _HSplitControlBase.Bottom -  QuoteFontManager.Caculate_Dpi_PX(1));
                _trend3.ClientRectangle = new Rectangle(_trend2.Right + QuoteFontManager.Caculate_Dpi_PX(1), _trend2.Top, ClientRectangle.Right - _trend2.Right - QuoteFontManager.Caculate_Dpi_PX(1), _trend2.Height);
           
            }
            else
            {
                _hTab1.ClientRectangle = new Rectangle(ClientRectangle.Left, ClientRectangle.Top, ClientRectangle.Width, QuoteFontManager.Caculate_Dpi_PX(20));
                _quoteReport.ClientRectangle = new Rectangle(ClientRectangle.Left, _hTab1.Bottom + QuoteFontManager.Caculate_Dpi_PX(1), ClientRectangle.Width - QuoteFontManager.Caculate_Dpi_PX(400+2), nSigleHeight);
                _trend1.ClientRectangle = new Rectangle(_quoteReport.Right + QuoteFontManager.Caculate_Dpi_PX(2), _quoteReport.Top, QuoteFontManager.Caculate_Dpi_PX(400), _quoteReport.Height);
                _hTab2.ClientRectangle = new Rectangle(ClientRectangle.Left, _quoteReport.Bottom + QuoteFontManager.Caculate_Dpi_PX(1), ClientRectangle.Width, QuoteFontManager.Caculate_Dpi_PX(20));
                // Hidden state: the element report stretches to 6 pixels above the bottom, the
                // one-pixel gap plus the 5-pixel splitter, so the splitter ends at the bottom
                // edge.
                Rectangle rectFooter1 = new Rectangle(ClientRectangle.Left, _hTab2.Bottom + QuoteFontManager.Caculate_Dpi_PX(1), ClientRectangle.Width, ClientRectangle.Bottom - _hTab2.Bottom - QuoteFontManager.Caculate_Dpi_PX(6));
                
                if (null != _CurrentOptionElementReport)
                    _CurrentOptionElementReport.ClientRectangle = rectFooter1;
                _HSplitControlBase.ClientRectangle = new Rectangle(ClientRectangle.Left, rectFooter1.Bottom + QuoteFontManager.Caculate_Dpi_PX(1), ClientRectangle.Width, QuoteFontManager.Caculate_Dpi_PX(5));
                // Zero-sized rectangles keep the lower trends in Charts but give them no area to
                // draw in.
                _trend2.ClientRectangle = new Rectangle(ClientRectangle.Left, _HSplitControlBase.Bottom + QuoteFontManager.Caculate_Dpi_PX(1), 0, 0);
                _trend3.ClientRectangle = new Rectangle(_trend2.Right + QuoteFontManager.Caculate_Dpi_PX(1), _trend2.Top, 0, 0);

            }
        }
        void _HSplitControlBase_MouseDown(object sender, MouseEventArgs e)
        {
            // Any mouse press on the splitter flips between shown and hidden, and the layout is
            // rebuilt at once because SetClientRectangle branches on this state.
            if (_HSplitControlBase.StatusInfoBottom == CtrlQuoteStock.InfoBottomStatus.Show)
            {
                _HSplitControlBase.StatusInfoBottom = CtrlQuoteStock.InfoBottomStatus.Hide;
            }
            else
            {
                _HSplitControlBase.StatusInfoBottom = CtrlQuoteStock.InfoBottomStatus.Show;
            }
            SetClientRectangle();
            InvalidateAll();
        }

        private void _quoteReport_CodeSelectChanged(int codeSelect)
        {
            // Returns only when the new code and the stored code are both 0; a 0 arriving after a
            // real selection still passes through and is forwarded.
            if (codeSelect == 0 && _CodeSelected == codeSelect)
            {
                return;
            }
            _trend1.SetCode(codeSelect, true);
            // The element report is pointed at the chosen code within the current block and asked
            // for fresh data.
            _CurrentOptionElementReport.SetOptionCode(_OptionBlockType, codeSelect);
            _CurrentOptionElementReport.RequestData();
            // Stored so that a later element-tab change passes the same code to the report it
            // activates.
            _CodeSelected = codeSelect;
        }

        void _quoteReport_ExportData(object sender, EventArgs e)
        {
            _quoteReport.ExportDataToExcel("指数报价");
        }

        /// <summary>
        /// 为了消除闪烁，重定义了背景的绘图直接由量化基本视图负责。
        /// </summary>
        /// <param name="graphics"></param>
        public override  void DrawBackground(Graphics graphics)
        {
            // Nothing is painted while the view is inactive or has no area.
            if (!Active || ClientRectangle.Width <= 0 || ClientRectangle.Height <= 0)
            {
                return;
            }
            // The fill reaches one pixel past the right and bottom, matching the overhang of each
            // chart's clip below; the divider drawn next sits at the quote list's Right + 1,
            // inside the 2-pixel gap before _trend1.
            graphics.FillRectangle(QuoteDrawService.BrushColorBackGround, new Rectangle(ClientRectangle.X, ClientRectangle.Y, ClientRectangle.Width +  QuoteFontManager.Caculate_Dpi_PX(1), ClientRectangle.Height +  QuoteFontManager.Caculate_Dpi_PX(1)));

            // 绘制分割线
            graphics.DrawLine(QuoteDrawService.PenColumnSplitColor, _quoteReport.Right +  QuoteFontManager.Caculate_Dpi_PX(1), _hTab1.Bottom, _quoteReport.Right +  QuoteFontManager.Caculate_Dpi_PX(1), _quoteReport.Bottom);

            // Each chart paints inside its own rectangle plus one pixel. Saving and restoring the
            // graphics state keeps one chart's clip from limiting the next, and a thrown exception
            // is logged so the remaining charts still paint.
            foreach (QuoteChartBase quoteBase in Charts)
            {
                GraphicsState state = graphics.Save();
                try
                {
                    graphics.SetClip(new Rectangle(quoteBase.ClientRectangle.X, quoteBase.ClientRectangle.Y, quoteBase.ClientRectangle.Width + QuoteFontManager.Caculate_Dpi_PX(1), quoteBase.ClientRectangle.Height + QuoteFontManager.Caculate_Dpi_PX(1)));
                    quoteBase.DrawBackground(graphics);
                }
                catch (Exception ex)
                {
                    LogUtilities.LogMessage(ex.Message);
                }
                finally
                {
                    graphics.Restore(state);
                }
            }

            // 保存图片供快照使用
            if (this.IsSaveImg)
            {
                // A snapshot is taken only when the parent is a CtrlCommon.
                if (this.ParentControl is SolveZa.Base.CtrlCommon)
                {
                    try
                    {
                        // A GDI source copy moves a Width by Height block from the view's client
                        // origin on the paint graphics to 0,0 in _imgGraphics, then both device
                        // contexts are handed back.
                        IntPtr dstHdc = _imgGraphics.GetHdc();
                        IntPtr srcHdc = graphics.GetHdc();
                        BitBlt(dstHdc, 0, 0, this.Width, this.Height, srcHdc, this.ClientRectangle.X, this.ClientRectangle.Y, SRCCOPY);
                        _imgGraphics.ReleaseHdc(dstHdc);
                        graphics.ReleaseHdc(srcHdc);
                    }
                    catch (Exception ex)
                    {
                        LogUtilities.LogMessage("GetDC 参数无效" + ex.Message);
                    }
                }
            }
        }
        public override void SetDefault()
        {
            // The block tab goes first: if activating the tabs runs their change handlers, the
            // block type and cleared selection are in place before the element tab builds its
            // report from them.
            _hTab1.ActiveIndex = 0;
            _hTab2.ActiveIndex = 0;
        }
    }
}
