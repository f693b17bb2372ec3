/*
 * Hosts a switchable market report table with a sector bar under it and, in a strip at the bottom,
 * an intraday trend chart beside a small K-line chart. Setting CurrentReportFormID builds or
 * reuses a report container for that type, starts it and stops the previous one. Rows picked in
 * the report feed their code to both charts, which are only built on the first pick; until then
 * margin placeholders fill their slots. The sector bar's hide button moves the charts (or
 * placeholders) in and out of ControlBases, and SetClientRectangle re-lays out every part for both
 * states. Activation, deactivation and navigation-key release start, stop or refresh data
 * requests.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CyriTo;
using SolveZa.KlineTinyComponent;
using SolveZa.Base;
using SolveZa.CommonControls;
using SolveZa.TrendWidgets;
using DalsaVexDataCore;
using EmQTCP;
using SolveZa.SectorCtrl;
using DalsaVexDataIO;
using LorreNor;

namespace SolveZa.ReportForm
{
    public class CtrlReportForm : CtrlCommon
    {
        #region - 成员变量及属性 -

        /// <summary>
        /// Cache of report containers keyed by the report ID exactly as it was assigned, so each
        /// type is built once and reused; lookup is case-sensitive, while type matching below is
        /// not, so "MoneyFlow" and "moneyflow" would give two separate instances.
        /// </summary>
        Dictionary<string, ReportFormContainer> _ReportContainers;
        string _CurrentReportFormID = string.Empty;               //当前报表ID
        /// <summary>
        /// Null until CurrentReportFormID is first set to a recognised type; BlockID, SelectedCode,
        /// OnActive, OnDeactive, SetMarketContainerID and DestroyWorkThread all dereference it
        /// without a check.
        /// </summary>
        ReportFormContainer _CurrentReportFormContainer;    //当前Container
        /// <summary>
        /// Last report area worked out by SetClientRectangle; newly built containers start with it
        /// before the layout is run again.
        /// </summary>
        Rectangle _CurrentReportFormContainerRectangle;     //当前贴紧的Rectangle

        /// <summary>
        /// Placeholders that fill the K-line and trend slots until the real charts are built on the
        /// first code selection.
        /// </summary>
        MarginContainer kLineMarginContainer;
        MarginContainer mTrendMarginContainer;
        TinyKlineContainerConstructor kLineContainer;
        TrendContainer mTrendContainer;

        /// <summary>
        /// 获取报表所挂载板块的ID
        /// </summary>
        public string BlockID
        {
            get
            {
                // Requires a current report container.
                return _CurrentReportFormContainer.SectorID;
            }
        }

        /// <summary>
        /// 获取当前报表选中的证券数据
        /// </summary>
        public int SelectedCode
        {
            get 
            {
                return _CurrentReportFormContainer.SelectedCode;
            }
            set
            {
                _CurrentReportFormContainer.SelectedCode = value;
            }
        }
        /// <summary>
        /// 获取或设置当前显示的报表类型ID
        /// </summary>
        public string CurrentReportFormID
        {
            get 
            {
                return _CurrentReportFormID;
            }
            set
            {
                // Only a real change triggers a swap. The switch runs while the field still holds
                // the old ID, and the field is updated afterwards.
                if (_CurrentReportFormID != value)
                {
                    this.OnReportContainerChanged(_CurrentReportFormID, value);
                    _CurrentReportFormID = value;
                }
            }
        }

        private SectorBarContainer _SectorBarContainer;
        public event SectorSelectedHandler SectorSelected;
        public event CodeSelectChangedHandler CodeSelectChanged;
        public event SectorElementCopyHandler SectorElementCopy;

        #endregion

        #region - 构造函数及内容初始化逻辑 -

        public CtrlReportForm()
        {
            // Must exist before InitializeComponent and any report swap, since the swap reads and
            // fills it.
            _ReportContainers = new Dictionary<string, ReportFormContainer>();

            InitializeComponent();
            this.InitContainers();
            // Block edits reach OnCustomBlockElementUpdated for the whole life of the control;
            // that handler itself filters on Active and sector ID.
            this._blockService.OnBlockElementUpdated += this.OnCustomBlockElementUpdated;
        }

        /// <summary>
        /// Builds the sector bar and both chart placeholders and registers them in ControlBases;
        /// the bar becomes the current control base until a report container replaces it.
        /// </summary>
        private void InitContainers()
        {
            this._SectorBarContainer = new SectorBarContainer();
            this._SectorBarContainer.ParentControl = this;
            this._SectorBarContainer.SectorSelected += new SectorSelectedHandler(_SectorBarContainer_SectorSelected);
            this._SectorBarContainer.Has_HideButton = true;
            this._SectorBarContainer.ButContainer.HideButtonClick += new ButtonArrowsContainer.HideButtonClickHandler(_SectorBarContainer_HideButtonClick);

            this.kLineMarginContainer = new MarginContainer();
            this.kLineMarginContainer.ParentControl = this;
            this.kLineMarginContainer.MarginContainerStyle = MarginContainer.MarginStyle.MARGINKLINE;

            this.mTrendMarginContainer = new MarginContainer();
            this.mTrendMarginContainer.ParentControl = this;
            this.mTrendMarginContainer.MarginContainerStyle = MarginContainer.MarginStyle.MARGINTREND;

            this.ControlBases.Add(this._SectorBarContainer);
            this.ControlBases.Add(this.kLineMarginContainer);
            this.ControlBases.Add(this.mTrendMarginContainer);

            this.CurrentControlBase = this.ControlBases[0];
        }

        /// <summary>
        /// 响应报表容器改变
        /// </summary>
        void OnReportContainerChanged(string oldReportType, string newReportType)
        {
            ReportFormContainer newReportContainer = null;
            // A cached container is reused as is; its handlers and parent were wired when it was
            // first built.
            if (_ReportContainers.ContainsKey(newReportType))
            {
                newReportContainer = this._ReportContainers[newReportType];
            }
            else
            {
                // Matching is case-insensitive. An unrecognised ID leaves newReportContainer null,
                // so nothing new is shown.
                switch (newReportType.ToLower())
                {
                    case "marketquotation":
                        {
                            newReportContainer = new MarketQuoteReportContainer(MarketType.mtStock, ReportConfigDefines.Rep_MarketQuote, true, true);
                            break;
                        }
                    case "positionchange":
                        {
                            newReportContainer = new PositionChangeReportContainer(MarketType.mtStock, ReportConfigDefines.Rep_PositionChange, true, true);
                            break;
                        }
                    case "moneyflow":
                        {
                            newReportContainer = new MoneyFlowReportContainer(MarketType.mtStock, ReportConfigDefines.Rep_MoneyFlow, true, true);
                            break;
                        }
                    case "ddedecision":
                        {
                            newReportContainer = new DDEReportContainer(MarketType.mtStock, ReportConfigDefines.Rep_DDEDecision, true, true);
                            break;
                        }
                    case "profitforecast":
                        {
                            newReportContainer = new ProfitForecastReportContainer(MarketType.mtStock, ReportConfigDefines.Rep_ProfitForecast, true, true);
                            break;
                        }
                    case "financialdata":
                        {
                            newReportContainer = new FinancialDataReportContainer(MarketType.mtStock, ReportConfigDefines.Rep_FinancialData, true, true);
                            break;
                        }
                    default:
                        break;
                }

                // Event wiring happens only here, on first build, so cached containers never get
                // duplicate handlers.
                if (newReportContainer != null)
                {
                    newReportContainer.CodeSelectChanged += new CodeSelectChangedHandler(_ReportContainer_CodeSelectChanged);
                    newReportContainer.ReportElementCopy += new SectorElementCopyHandler(_ReportContainer_SectorElementCopy);
                    newReportContainer.MultiStock += new EventHandler(newReportContainer_MultiStock);
                    newReportContainer.ClientRectangle = this._CurrentReportFormContainerRectangle;
                    newReportContainer.ParentControl = this;
                    this._ReportContainers[newReportType] = newReportContainer;
                }

            }

            // The new container is started and made current before the old one is released, then
            // the layout is recomputed so it fills the report area.
            if (newReportContainer != null)
            {
                newReportContainer.StartWorkThread();
                _CurrentReportFormContainer = newReportContainer;
                this.ControlBases.Add(newReportContainer);
                this.CurrentControlBase = newReportContainer;
                this.SetClientRectangle();
            }

            // The previous container is stopped, unsubscribed and removed from ControlBases but
            // stays in the cache for reuse.
            if (_ReportContainers.ContainsKey(oldReportType))
            {
                _ReportContainers[oldReportType].StopWorkThread();
                _ReportContainers[oldReportType].CancelSubscribeData();
                this.ControlBases.Remove(_ReportContainers[oldReportType]);
            }


        }

        /// <summary>
        /// Set once the charts are lazily built and never cleared, so each chart is built at most
        /// once per control.
        /// </summary>
        bool kLineContainerCreated = false;
        bool mTrendContainerCreated = false;
        void newReportContainer_MultiStock(object sender, EventArgs e)
        {
            // Builds an in-app navigation URL that opens the multi-stock list view for the current
            // sector; e.g. sector "BK0001" gives "...sectorid=BK0001&reporttype=multiStockList".
            string url = string.Format("EM://quoteloader?view=quotereportformview&sectorid={0}&reporttype=multiStockList", this.BlockID);
            this._CurrentReportFormContainer.GotoPage(url);
        }

        /// <summary>
        /// Fires on every selection change from the active report. The first call builds both
        /// charts, even for code 0.
        /// </summary>
        void _ReportContainer_CodeSelectChanged(int codeSelect)
        {
            if (!this.mTrendContainerCreated)
            {
                this.CreareTrend(codeSelect);
            }
            if (!this.kLineContainerCreated)
            {
                this.CreareKline();
            }

            // Code 0 means no selection: the charts are built but not pointed at anything, and
            // subscribers are not notified.
            if (codeSelect == 0)
                return;

            // The charts are only updated while registered in ControlBases, that is, while the
            // bottom strip is visible. The second argument is false while a navigation key is
            // held, and key-up then requests and subscribes the final code once.
            if (this.ControlBases.Contains(this.mTrendContainer))
            {
                this.mTrendContainer.SetCode(codeSelect, !this._KeyRequset);
            }

            //如果开启了个股K线，则需要显示设置其股票代码
            if (this.ControlBases.Contains(this.kLineContainer))
            {
                this.kLineContainer.SetCode(codeSelect, !this._KeyRequset);
            }

            if (this.CodeSelectChanged != null)
                this.CodeSelectChanged(codeSelect);
        }

        void _ReportContainer_SectorElementCopy(List<int> unicode)
        {
            if(this.SectorElementCopy != null)
                this.SectorElementCopy(unicode);
        }

        void _SectorBarContainer_SectorSelected(object sender, SectorSelectedEventArgs sectorSelected)
        {
            // Switching sector clears the report's selection before the event is raised.
            this._CurrentReportFormContainer.SelectedCode = 0;
            if (this.SectorSelected != null)
                this.SectorSelected(this, sectorSelected);
        }

        /// <summary>
        /// 隐藏按钮的点击事件，用于调整板块条上F3和F5按钮相对应的控件显示与否
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void _SectorBarContainer_HideButtonClick(object sender, MouseEventArgs e)
        {
            // HideCondition false means the strip is currently shown, so this branch hides it. In
            // both branches each slot uses the real chart if built, otherwise its placeholder.
            if (this._SectorBarContainer.ButContainer.HideCondition == false)
            {
                if (mTrendContainerCreated && this.ControlBases.Contains(this.mTrendContainer))
                {
                    this.ControlBases.Remove(this.mTrendContainer);
                }
                else if (!mTrendContainerCreated && this.ControlBases.Contains(this.mTrendMarginContainer))
                {
                    this.ControlBases.Remove(this.mTrendMarginContainer);
                }
                if (kLineContainerCreated && this.ControlBases.Contains(this.kLineContainer))
                {
                    this.ControlBases.Remove(this.kLineContainer);
                }
                else if (!kLineContainerCreated && this.ControlBases.Contains(this.kLineMarginContainer))
                {
                    this.ControlBases.Remove(this.kLineMarginContainer);
                }
                this._SectorBarContainer.ButContainer.HideCondition = true;

            }
            else
            {
                // Charts that come back get the report's current selection again, since changes
                // made while they were hidden were not sent to them.
                if (mTrendContainerCreated && !this.ControlBases.Contains(this.mTrendContainer))
                {
                    this.ControlBases.Add(this.mTrendContainer);
                    this.mTrendContainer.SetCode(this._CurrentReportFormContainer.SelectedCode, true);
                }
                else if (!mTrendContainerCreated && !this.ControlBases.Contains(this.mTrendMarginContainer))
                {
                    this.ControlBases.Add(this.mTrendMarginContainer);
                }
                if (kLineContainerCreated && !this.ControlBases.Contains(this.kLineContainer))
                {
                    this.ControlBases.Add(this.kLineContainer);
                    this.kLineContainer.SetCode(this._CurrentReportFormContainer.SelectedCode, true);
                }
                else if (!kLineContainerCreated  && !this.ControlBases.Contains(this.kLineMarginContainer))
                {
                    this.ControlBases.Add(this.kLineMarginContainer);
                }
                this._SectorBarContainer.ButContainer.HideCondition = false;

            }
            // The layout must be recomputed because the report area grows or shrinks by the strip
            // height.
            this.SetClientRectangle();
            this.InvalidateAll();
        }



        private void SetClientRectangle()
        {
            // Skips layout while the control has no size yet or nothing is registered. The
            // constructor registers three parts, so the count check only matters if they are
            // removed elsewhere.
            if (this.ClientRectangle.Width == 0 || this.ClientRectangle.Height == 0 || this.ControlBases.Count == 0)
                return;

            if (this._SectorBarContainer.ButContainer.HideCondition == false)
            {          
                // Strip shown: the bottom 245 px holds trend on the left half and K-line on the
                // rest, with a 1 px gap. For an 800x600 control: trend (0,355,400,245), K-line
                // (401,355,399,245), sector bar (0,334,800,20), and the report fills the space
                // above the bar.
                Rectangle trendRec = new Rectangle(0, this.ClientRectangle.Height - 245, this.Width/2, 245);
                Rectangle kLineRec = new Rectangle(trendRec.Right + 1, trendRec.Top, this.ClientRectangle.Width - trendRec.Width - 1, trendRec.Height);

                if (mTrendContainerCreated)
                {
                    this.mTrendContainer.ClientRectangle = trendRec;
                }
                else
                {
                    mTrendMarginContainer.ClientRectangle = trendRec;
                }
                if (kLineContainerCreated)
                {
                    this.kLineContainer.ClientRectangle = kLineRec;
                }
                else
                {
                    kLineMarginContainer.ClientRectangle = kLineRec;
                }

                // The bar's rectangle is set before the report rectangle, which reads the bar's
                // Top.
                this._SectorBarContainer.ClientRectangle = new Rectangle(0, trendRec.Top - 20 - 1, this.Width, 20);

                this._CurrentReportFormContainerRectangle = new Rectangle(0, 0, this.Width, this._SectorBarContainer.Top - 1);

            }
            else
            {
                // Strip hidden: for an 800x600 control the report is (0,0,800,579) and the bar
                // sits just below at (0,580,800,20).
                this._CurrentReportFormContainerRectangle = new Rectangle(0, 0, this.Width, this.ClientRectangle.Height-20 - 1);
                this._SectorBarContainer.ClientRectangle = new Rectangle(0, this._CurrentReportFormContainerRectangle.Bottom+1, this.Width, 20);
            }

            if (this._CurrentReportFormContainer != null)
            {
                this._CurrentReportFormContainer.ClientRectangle = this._CurrentReportFormContainerRectangle;
            }
        }
        void CreareTrend(int codeSelect)
        {
            // The trend variant is chosen from the market type of the first selected code and is
            // not rebuilt for later codes from other markets.
            MarketType type = Dc.GetMarketType(codeSelect);
            this.mTrendContainer = CreateTrendContainerInstance.CreateTrendInstance(type, 2, true, true, true, false, false, false, true, false);
            this.mTrendContainer.ParentControl = this;
            this.mTrendContainer.IsSaveImg = false;
            this.mTrendContainer.HasBorder = true;
            this.mTrendContainer.HasFullBorder = false;
            this.mTrendContainer.JumpAfterDoubleClick = true;
            mTrendContainerCreated = true;        
            // Same geometry as the trend slot in SetClientRectangle, so the chart appears in place
            // before the next layout pass.
            this.mTrendContainer.ClientRectangle = new Rectangle(0, this.ClientRectangle.Height - 245, this.Width / 2, 245);
            // Only shown if the strip is visible; otherwise the hide-button handler adds it when
            // the strip is shown again. The placeholder is dropped in both cases.
            if (this._SectorBarContainer.ButContainer.HideCondition == false)
            {
                this.ControlBases.Add(this.mTrendContainer);
            }
            
            if (this.ControlBases.Contains(this.mTrendMarginContainer))
            {
                this.ControlBases.Remove(this.mTrendMarginContainer);
            }
        }
        void CreareKline()
        {
            this.kLineContainer = new TinyKlineContainerConstructor(2);
            this.kLineContainer.HasCoordinateX = true;
            this.kLineContainer.HasTitle = true;
            this.kLineContainer.HasCoordinateY = true;
            this.kLineContainer.HideLastData = true;
            this.kLineContainer.ParentControl = this;
            this.kLineContainer.HasBorder = true;
            this.kLineContainer.HasFullBorder = false;
            this.kLineContainerCreated = true;
            // Right half minus a 1 px gap. For an even width this matches SetClientRectangle's
            // K-line rectangle; for an odd width it is 1 px narrower until the next layout.
            this.kLineContainer.ClientRectangle = new Rectangle(this.Width/2+1, this.ClientRectangle.Height - 245, this.Width / 2-1, 245);
            if (this._SectorBarContainer.ButContainer.HideCondition == false)
            {
                this.ControlBases.Add(this.kLineContainer);
            }
            // The placeholder leaves for good once the real K-line exists.
            if (this.ControlBases.Contains(this.kLineMarginContainer))
            {
                this.ControlBases.Remove(this.kLineMarginContainer);
            }
        }

        #endregion

        #region - 响应键盘按键逻辑 - 

        /// <summary>
        /// True from the first navigation-key press until key-up. Chart SetCode calls in between
        /// get false for their second argument.
        /// </summary>
        bool _KeyRequset = false;
        /// <summary>
        /// The control base that was current when a navigation key went down; key-up refreshes the
        /// charts only if this was the report.
        /// </summary>
        QuoteControlBase _ControlKeyDownOn = null;
        bool _FirstTimeKeyDown = true;
        /// <summary>
        /// 当前控件及下级子控件OnKeyDown事件处理
        /// </summary>
        /// <param name="e">键盘事件</param>
        /// <returns>事件是否已被响应，true为已被响应，false为未响应</returns>
        public override bool CtrlCommon_OnKeyDown(KeyEventArgs e)
        {
            // Only Up, Down, PageUp and PageDown count as navigation. Auto-repeat sends more
            // key-downs, but _FirstTimeKeyDown lets only the first one set the flag.
            if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down || e.KeyCode == Keys.PageUp || e.KeyCode == Keys.PageDown)
            {
                this._ControlKeyDownOn = this.CurrentControlBase;

                if (this._FirstTimeKeyDown)
                {
                    this._KeyRequset = true;
                    this._FirstTimeKeyDown = false;
                }
            }
            return base.CtrlCommon_OnKeyDown(e);
        }

        public override bool DoCtrlCommonOnKeyUp(KeyEventArgs e)
        {
            // Any key-up ends the held-key state, whichever key it was.
            this._KeyRequset = false;
            this._FirstTimeKeyDown = true;
            if (this._ControlKeyDownOn == _CurrentReportFormContainer)
            {
                if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down || e.KeyCode == Keys.PageUp || e.KeyCode == Keys.PageDown)
                {
                    // Charts with code 0 have nothing to show and are skipped; the rest request
                    // data and subscribe for the code the report settled on.
                    if (this.mTrendContainerCreated && this.mTrendContainer.Code != 0)
                    {
                        this.mTrendContainer.RequestData();
                        this.mTrendContainer.SubscribeData();
                    }
                    if (this.kLineContainerCreated && this.kLineContainer.Code != 0)
                    {
                        this.kLineContainer.RequestData();
                        this.kLineContainer.SubscribeData();
                    }
                }
            }
            return base.DoCtrlCommonOnKeyUp(e);
        }

        #endregion

        #region - 响应激活事件 - 

        /// <summary>
        /// 控件被激活时的响应逻辑
        /// </summary>
        protected override void OnActive()
        {
            // For customer-defined blocks the element list may have changed while inactive, so it
            // is reloaded before requests go out.
            if (DataCenterCore.IsCustomerBlock(this._CurrentReportFormContainer.SectorID))
            {
                this._CurrentReportFormContainer.RefreshSectorElementCache();
            }
            // Subscribes to incoming data while active. OnDeactive removes it with a new delegate
            // to the same method, which C# delegate equality matches.
            Cm.DoCMReceiveData += new EventHandler<CMRecvDataEventArgs>(Cm_DoCMReceiveData);
            this.RequestAll();

            this._CurrentReportFormContainer.StartWorkThread();
        }

        /// <summary>
        /// 控件被反激活时的响应逻辑
        /// </summary>
        protected override void OnDeactive()
        {
            // Reverses OnActive: stops the report worker, detaches the data handler and cancels
            // subscriptions.
            this._CurrentReportFormContainer.StopWorkThread();
            Cm.DoCMReceiveData -= new EventHandler<CMRecvDataEventArgs>(Cm_DoCMReceiveData);
            this.CancelSubscribeData();
        }

        #endregion

        #region - 响应界面相关事件 - 
        /// <summary>
        /// 响应板块元素更改事件
        /// </summary>
        /// <param name="blockId">发生元素更改的板块ID</param>
        /// <param name="lstUpdCodes">修改的证券Unicode列表</param>
        /// <param name="lstDelCodes">删除的证券Unicode列表</param>
        protected override void OnCustomBlockElementUpdated(string blockId, List<string> lstUpdCodes, List<string> lstDelCodes)
        {
            // Only reacts while active and when the edited block is the one shown; inactive
            // controls pick up changes on the next OnActive. The base handler runs in every case.
            if (this.Active && this._CurrentReportFormContainer.SectorID == blockId)
            {
                this._CurrentReportFormContainer.RefreshSectorElementCache();
                this._CurrentReportFormContainer.RequestData();
            }

            base.OnCustomBlockElementUpdated(blockId, lstUpdCodes, lstDelCodes);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);

            SetClientRectangle();
        }

        #endregion

        /// <summary>
        /// On a sector change, the charts are cleared with code 0 because the old selection may not
        /// belong to the new sector. The report redraws for the new sector. The bar is synced even
        /// when the sector is unchanged.
        /// </summary>
        public void SetMarketContainerID(string sectorID)
        {
            if (this._CurrentReportFormContainer.SectorID != sectorID)
            {
                if (this.mTrendContainerCreated)
                {
                    this.mTrendContainer.SetCode(0);
                }
                if (this.kLineContainerCreated)
                {
                    this.kLineContainer.SetCode(0);
                }
                this._CurrentReportFormContainer.SectorID = sectorID;
                this._CurrentReportFormContainer.DrawReportForm();
            }
            this._SectorBarContainer.SetSectorID(sectorID);
        }

        /// <summary>
        /// 显示报表列设置窗口
        /// </summary>
        public void OpenSetGridColumnForm()
        {
            // Safe to call before any report is shown; it then does nothing.
            if (this._CurrentReportFormContainer != null)
            {
                this._CurrentReportFormContainer.OpenSetGridColumnForm();
            }
        }

        /// <summary>
        /// 将当前报表数据导出到Excel
        /// </summary>
        public void ExportDataToExcel()
        {
            if (this._CurrentReportFormContainer != null)
            {
                this._CurrentReportFormContainer.ExportDataToExcel();
            }
        }

        #region - 资源释放逻辑 -

        public void DestroyWorkThread()
        {
            // Acts only on the current container; cached ones are not touched here.
            _CurrentReportFormContainer.DestroyWorkThread();
        }

        /// <summary>
        /// 释放内存资源
        /// </summary>
        /// <param name="disposing">是否要释放托管资源</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes every cached container except the current one, which is left to the base
            // disposal through ControlBases.
            if (_ReportContainers != null)
            {
                foreach (ReportFormContainer reportContainer in _ReportContainers.Values)
                {
                    if (reportContainer != this._CurrentReportFormContainer)
                    {
                        reportContainer.Dispose();
                    }
                }
            }

            // Clearing the public events drops references to outside subscribers.
            this.SectorSelected = null; 
            this.CodeSelectChanged = null;
            this.SectorElementCopy = null;

            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }

        #endregion
    }
}
