/*
 * Hosts a switchable stock report table above a sector bar inside one control. Setting
 * CurrentReportFormID runs OnReportContainerChanged. On first use it builds a report container for
 * a known type name and caches it under that name. It then starts the new container's work thread,
 * makes it the current control base, and stops and unsubscribes the previous one. Layout is
 * recomputed on resize and after each switch, with the report area placed above the bar strip.
 * Child selection, copy and sector events are forwarded through this control's own events, and
 * most public members delegate to the current container, so a report type must be chosen first.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using LanraVel;
using DalsaVexDataCore;
using LorreNor;
using EmQTCP;
using SolveZa.CommonControls;
using SolveZa.Base;
using SolveZa.SectorCtrl;
using System.ComponentModel;

namespace SolveZa.ReportForm
{
    /// <summary>    
    /// 报表显示画面
    /// </summary>  
    public class CtrlReportForm_V2 : CtrlCommon
    {
        #region 容器定义

        /// <summary>
        /// 控件容器（成员变量定义）
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// Backing field for the shown report type; empty until the first assignment, so the first
        /// non-empty value always triggers a switch.
        /// </summary>
        private string _CurrentReportFormID = string.Empty;

        /// <summary>
        /// 当前显示的报表
        /// </summary>
        public string CurrentReportFormID
        {
            get
            {
                return _CurrentReportFormID;
            }
            set
            {
                if (_CurrentReportFormID != value)
                {
                    // The switch runs before the new ID is stored. The ID is stored even when the
                    // name matches no report type, and in that case the previous container stays
                    // on screen.
                    OnReportContainerChanged(_CurrentReportFormID, value);
                    _CurrentReportFormID = value;
                }
            }
        }

        /// <summary>
        /// Cache of built containers, keyed by the type string exactly as given. The switch
        /// lowercases the name but the key does not, so "MoneyFlow" and "moneyflow" would each
        /// build a separate container.
        /// </summary>
        Dictionary<string, ReportFormContainer> _ReportContainers;
        /// <summary>
        /// Report area computed by SetClientRectangle; newly built containers copy it before they
        /// are resized.
        /// </summary>
        Rectangle _CurrentReportFormContainerRectangle;
        /// <summary>
        /// Button that is added to a market-quote report's Charts only while a customer block is
        /// shown; a click applies the customer order to the current container.
        /// </summary>
        ImageButtonContainer _InitCustOrderBtn;

        /// <summary>
        /// Null until the first successful switch; most members below dereference it without a
        /// check.
        /// </summary>
        ReportFormContainer _CurrentReportFormContainer;
        SectorBarContainer _SectorBarContainer;

        /// <summary>
        /// 自选股选择改变
        /// </summary>
        SectorSelectedHandler SectorSelectedHandle;
        /// <summary>
        /// 选中品种改变
        /// </summary>
        CodeSelectChangedHandler CodeSelectChangedHandle;
        /// <summary>
        /// 复制品种到栏目内
        /// </summary>
        SectorElementCopyHandler SectorElementCopyHandle;

        /// <summary>
        /// 构造函数
        /// </summary>
        public CtrlReportForm_V2()
        {
            _ReportContainers = new Dictionary<string, ReportFormContainer>();

            InitializeComponent();
            InitContainers();

            // Hooks block element updates so the OnCustomBlockElementUpdated override below sees
            // changes to customer blocks.
            _blockService.OnBlockElementUpdated += new BlockElementUpdateEventHandle(OnCustomBlockElementUpdated);
        }

        #region 组件方法

        /// <summary>
        /// 释放所有正在使用的资源
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false</param>
        protected override void Dispose(bool disposing)
        {
            if (_ReportContainers != null)
            {
                // Every cached container except the current one is disposed here; the current one
                // is left alone by this loop.
                foreach (var rc in _ReportContainers.Values)
                {
                    if (rc != _CurrentReportFormContainer)
                        rc.Dispose();
                }
            }

            // Clearing the delegate fields drops all outside subscribers of the three forwarded
            // events.
            SectorSelectedHandle = null;
            CodeSelectChangedHandle = null;
            SectorElementCopyHandle = null;
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();

            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }

        #endregion

        #endregion//容器定义

        void InitContainers()
        {
            _InitCustOrderBtn = new ImageButtonContainer("btnInitCustOrder");
            _InitCustOrderBtn.ParentControl = this;
            _InitCustOrderBtn.BtnImageCommon = Dc.InitCustBlockOrderImg;
            _InitCustOrderBtn.BtnImageEnabled = Dc.InitCustBlockOrderImg;
            _InitCustOrderBtn.BtnImageMouseOn = Dc.InitCustBlockOrder_MouseOnImg;
            // The click only works once a report container exists, since the handler calls into
            // the current container.
            _InitCustOrderBtn.Click += new EventHandler(_InitCustOrderBtn_Click);

            _SectorBarContainer = new SectorBarContainer();
            _SectorBarContainer.ParentControl = this;
            _SectorBarContainer.SectorSelected += new SectorSelectedHandler(_SectorBarContainer_SectorSelected);
            _SectorBarContainer.Has_HideButton = false;
            // The sector bar is the first control base and stays current until a report container
            // is switched in.
            this.ControlBases.Add(_SectorBarContainer);
            CurrentControlBase = ControlBases[0];
        }

        void _InitCustOrderBtn_Click(object sender, EventArgs e)
        {
            this._CurrentReportFormContainer.UseCustomerOrder();
        }

        void OnReportContainerChanged(string oldReportType, string newReportType)
        {
            ReportFormContainer oldReportContainer = _CurrentReportFormContainer;
            ReportFormContainer newReportContainer = null;
            // A cached container is reused as is, with its event subscriptions already in place;
            // only newly built containers are wired below, so handlers are never attached twice.
            if (_ReportContainers.ContainsKey(newReportType))
            {
                newReportContainer = _ReportContainers[newReportType];
            }
            else
            {
                // Names outside these six cases leave newReportContainer null, so nothing is
                // cached, started or switched.
                switch (newReportType.ToLower())
                {
                    case "marketquotation":
                        newReportContainer = new MarketQuoteReportContainer(MarketType.SH_SZ_A, ReportConfigDefines.Rep_MarketQuote, true, true);
                        break;
                    case "positionchange":
                        newReportContainer = new PositionChangeReportContainer(MarketType.SH_SZ_A, ReportConfigDefines.Rep_PositionChange, true, true);
                        break;
                    case "moneyflow":
                        newReportContainer = new MoneyFlowReportContainer(MarketType.SH_SZ_A, ReportConfigDefines.Rep_MoneyFlow, true, true);
                        break;
                    case "ddedecision":
                        newReportContainer = new DDEReportContainer(MarketType.SH_SZ_A, ReportConfigDefines.Rep_DDEDecision, true, true);
                        break;
                    case "profitforecast":
                        newReportContainer = new ProfitForecastReportContainer(MarketType.SH_SZ_A, ReportConfigDefines.Rep_ProfitForecast, true, true);
                        break;
                    case "financialdata":
                        newReportContainer = new FinancialDataReportContainer(MarketType.SH_SZ_A, ReportConfigDefines.Rep_FinancialData, true, true);
                        break;
                }

                if (newReportContainer != null)
                {
                    newReportContainer.CodeSelectChanged += _ReportContainer_CodeSelectChanged;
                    newReportContainer.ReportElementCopy += _ReportContainer_SectorElementCopy;
                    newReportContainer.MultiStock += new EventHandler(newReportContainer_MultiStock);
                    // This rectangle can still be empty if no layout has run yet;
                    // SetClientRectangle further down gives the container its real size.
                    newReportContainer.ClientRectangle = _CurrentReportFormContainerRectangle;
                    newReportContainer.ParentControl = this;
                    _ReportContainers[newReportType] = newReportContainer;
                }
            }

            if (newReportContainer != null)
            {
                // The new container starts its work thread before it becomes current, even when it
                // came from the cache and had been stopped by an earlier switch.
                newReportContainer.StartWorkThread();
                _CurrentReportFormContainer = newReportContainer;
                // Added here and the old one removed below, so after each switch ControlBases
                // holds the sector bar plus the one shown report.
                this.ControlBases.Add(newReportContainer);
                CurrentControlBase = newReportContainer;

                // Runs after the assignment above, so the resize reaches the new container and not
                // the old one.
                SetClientRectangle();
            }

            // On the first switch there is no previous container, so nothing is stopped.
            if (newReportContainer != null && oldReportContainer != null && oldReportContainer != newReportContainer)
            {
                oldReportContainer.StopWorkThread();
                oldReportContainer.CancelSubscribeData();
                this.ControlBases.Remove(oldReportContainer);
            }
        }

        void newReportContainer_MultiStock(object sender, EventArgs e)
        {
            // The command names the current sector through BlockID, which reads the current
            // container's SectorID.
            string orders = string.Format("EM://quoteloader?view=quotereportformview_v2&sectorid={0}&reporttype=multiStockList", BlockID);
            _CurrentReportFormContainer.GotoPage(orders);
        }

        /// <summary>
        /// 报表区域选中品种改变时
        /// </summary>
        /// <param name="codeSelect">品种</param>
        void _ReportContainer_CodeSelectChanged(int codeSelect)
        {
            // A code of 0 means nothing is selected and is not forwarded to subscribers.
            if (codeSelect == 0)
                return;
            if (CodeSelectChangedHandle != null)
                CodeSelectChangedHandle(codeSelect);
        }

        /// <summary>
        /// 报表区域选中品种复制到自选股中
        /// </summary>
        /// <param name="unicode">品种代码</param>
        void _ReportContainer_SectorElementCopy(List<int> unicode)
        {
            if (SectorElementCopyHandle != null)
                SectorElementCopyHandle(unicode);
        }

        void _SectorBarContainer_SectorSelected(object sender, SectorSelectedEventArgs sectorSelected)
        {
            // The selection is reset to 0 before forwarding, so a code picked in the previous
            // sector is not kept after the sector changes.
            _CurrentReportFormContainer.SelectedCode = 0;
            if (SectorSelectedHandle != null)
                SectorSelectedHandle(this, sectorSelected);
        }

        #region 栏目事件定义

        /// <summary>
        /// 栏目内板块选择事件处理
        /// </summary>
        public event SectorSelectedHandler SectorSelected
        {
            add
            {
                // Lock-free subscribe: read the delegate, combine, and swap it in only if no other
                // thread replaced it in the meantime; otherwise retry with the newer value.
                SectorSelectedHandler originalValue = SectorSelectedHandle;
                SectorSelectedHandler comparand;
                do
                {
                    comparand = originalValue;
                    SectorSelectedHandler updatedValue = (SectorSelectedHandler)Delegate.Combine(comparand, value);
                    originalValue = System.Threading.Interlocked.CompareExchange<SectorSelectedHandler>(ref SectorSelectedHandle, updatedValue, comparand);
                }
                while (originalValue != comparand);
            }
            remove
            {
                // Same retry loop as the add accessor, but removing the handler; the two events
                // below use this pattern too.
                SectorSelectedHandler originalValue = SectorSelectedHandle;
                SectorSelectedHandler comparand;
                do
                {
                    comparand = originalValue;
                    SectorSelectedHandler updatedValue = (SectorSelectedHandler)Delegate.Remove(comparand, value);
                    originalValue = System.Threading.Interlocked.CompareExchange<SectorSelectedHandler>(ref SectorSelectedHandle, updatedValue, comparand);
                }
                while (originalValue != comparand);
            }
        }

        /// <summary>
        /// 报表选中品种改变事件
        /// </summary>
        public event CodeSelectChangedHandler CodeSelectChanged
        {
            add
            {
                CodeSelectChangedHandler originalValue = CodeSelectChangedHandle;
                CodeSelectChangedHandler comparand;
                do
                {
                    comparand = originalValue;
                    CodeSelectChangedHandler updatedValue = (CodeSelectChangedHandler)Delegate.Combine(comparand, value);
                    // CompareExchange returns the value it found; a mismatch with comparand means
                    // another thread won the race and the loop combines again.
                    originalValue = System.Threading.Interlocked.CompareExchange(ref CodeSelectChangedHandle, updatedValue, comparand);
                }
                while (originalValue != comparand);
            }
            remove
            {
                CodeSelectChangedHandler originalValue = CodeSelectChangedHandle;
                CodeSelectChangedHandler comparand;
                do
                {
                    comparand = originalValue;
                    CodeSelectChangedHandler updatedValue = (CodeSelectChangedHandler)Delegate.Remove(comparand, value);
                    originalValue = System.Threading.Interlocked.CompareExchange(ref CodeSelectChangedHandle, updatedValue, comparand);
                }
                while (originalValue != comparand);
            }
        }
        /// <summary>
        /// 报表品种复制到栏目事件
        /// </summary>
        public event SectorElementCopyHandler SectorElementCopy
        {
            add
            {
                SectorElementCopyHandler originalValue = SectorElementCopyHandle;
                SectorElementCopyHandler comparand;
                do
                {
                    comparand = originalValue;
                    SectorElementCopyHandler updatedValue = (SectorElementCopyHandler)Delegate.Combine(comparand, value);
                    originalValue = System.Threading.Interlocked.CompareExchange(ref SectorElementCopyHandle, updatedValue, comparand);
                }
                while (originalValue != comparand);
            }
            remove
            {
                SectorElementCopyHandler originalValue = SectorElementCopyHandle;
                SectorElementCopyHandler comparand;
                do
                {
                    comparand = originalValue;
                    SectorElementCopyHandler updatedValue = (SectorElementCopyHandler)Delegate.Remove(comparand, value);
                    originalValue = System.Threading.Interlocked.CompareExchange(ref SectorElementCopyHandle, updatedValue, comparand);
                }
                while (originalValue != comparand);
            }
        }
        #endregion

        /// <summary>
        /// 获取当前板块ID
        /// </summary>
        public String BlockID
        {
            // Reads straight from the current container, so it is valid only after a report type
            // has been selected; the properties below follow the same rule.
            get { return _CurrentReportFormContainer.SectorID; }
        }

        /// <summary>
        /// 获取/设置报表当前选中品种
        /// </summary>
        public int SelectedCode
        {
            get { return _CurrentReportFormContainer.SelectedCode; }
            set { _CurrentReportFormContainer.SelectedCode = value; }
        }

        /// <summary>
        /// 获取当前报表的序号编号
        /// </summary>
        public int SerialNumber
        {
            get { return _CurrentReportFormContainer.SerialNumber; }
        }

        /// <summary>
        /// 获取当前报表的排序列名
        /// </summary>
        public string SortColumnName
        {
            get { return _CurrentReportFormContainer.SortColumnName; }
        }

        /// <summary>
        /// 获取当前报表的排序方式
        /// </summary>
        public string SortType
        {
            get { return _CurrentReportFormContainer.SortType; }
        }

        #region 方法定义

        #region 尺寸设置处理

        /// <summary>
        /// 设置报表控件尺寸
        /// </summary>
        void SetClientRectangle()
        {
            // Layout is skipped while the control has zero width or height, or has no child
            // containers, for example before its first real size.
            if (this.ClientRectangle.Width == 0 || this.ClientRectangle.Height == 0 || ControlBases.Count == 0)
                return;

            // Worked example: with height 400 and Caculate_Dpi_PX returning its argument
            // unchanged, the report area is 0,0 with height 379, and the bar starts at y 380 with
            // height 20, filling the control.
            _CurrentReportFormContainerRectangle = new Rectangle(0, 0, Width, ClientRectangle.Height - QuoteFontManager.Caculate_Dpi_PX(21));
            // Button is inset 1 scaled pixel from the top-left corner and sized 31 by 18 scaled
            // pixels, so it sits over the report's top-left corner.
            _InitCustOrderBtn.ClientRectangle = new Rectangle(ClientRectangle.X + QuoteFontManager.Caculate_Dpi_PX(1), ClientRectangle.Y + QuoteFontManager.Caculate_Dpi_PX(1), QuoteFontManager.Caculate_Dpi_PX(31), QuoteFontManager.Caculate_Dpi_PX(18));
            // The bar sits 1 scaled pixel below the report area and spans the full control width.
            _SectorBarContainer.ClientRectangle = new Rectangle(0, _CurrentReportFormContainerRectangle.Bottom + QuoteFontManager.Caculate_Dpi_PX(1), this.Width, QuoteFontManager.Caculate_Dpi_PX(20));
            // Null check needed because this also runs from OnSizeChanged before any report has
            // been chosen.
            if (_CurrentReportFormContainer != null)
                _CurrentReportFormContainer.ClientRectangle = _CurrentReportFormContainerRectangle;
        }

        #endregion

        #region Activity

        /// <summary>
        /// Ons the active.
        /// </summary>
        protected override void OnActive()
        {
            // For a customer block, the container's element cache is reloaded before RequestAll,
            // so data is requested for the block's current members.
            if (DalsaVexDataCore.DataCenterCore.IsCustomerBlock(_CurrentReportFormContainer.SectorID))
                _CurrentReportFormContainer.RefreshSectorElementCache();

            // Each activation adds this handler and each deactivation removes it. OnActive and
            // OnDeactive must alternate, or the handler ends up attached more than once.
            Cm.DoCMReceiveData += new EventHandler<CMRecvDataEventArgs>(Cm_DoCMReceiveData);
            this.RequestAll();
            _CurrentReportFormContainer.StartWorkThread();
        }
        /// <summary>
        /// Ons the deactive.
        /// </summary>
        protected override void OnDeactive()
        {
            _CurrentReportFormContainer.StopWorkThread();
            // A new delegate for the same target and method compares equal, so this removes the
            // instance added in OnActive.
            Cm.DoCMReceiveData -= new EventHandler<CMRecvDataEventArgs>(Cm_DoCMReceiveData);
            CancelSubscribeData();
        }

        protected override void OnCustomBlockElementUpdated(string blockId, List<string> lstUpdCodes, List<string> lstDelCodes)
        {
            // Updates are handled only while this control is active and only for the block that
            // the current container is showing.
            if (Active && _CurrentReportFormContainer.SectorID == blockId)
            {
                // Added or deleted codes change the member list, so the cache is rebuilt and data
                // requested again. With no code changes, only a market-quote report in customer
                // order refreshes its cache, which picks up a new ordering.
                if ((lstUpdCodes != null && lstUpdCodes.Count > 0) || (lstDelCodes != null && lstDelCodes.Count > 0))
                {
                    _CurrentReportFormContainer.RefreshSectorElementCache();
                    _CurrentReportFormContainer.RequestData();
                }
                else if (_CurrentReportFormContainer is MarketQuoteReportContainer && _CurrentReportFormContainer.CustomerOrder)
                {
                    _CurrentReportFormContainer.RefreshSectorElementCache();
                }
            }
            // The base handler runs in every case, whether or not this control reacted.
            base.OnCustomBlockElementUpdated(blockId, lstUpdCodes, lstDelCodes);
        }

        #endregion//Activity

        #region 大小变化时间

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // Layout is recomputed after the base has applied the new size, so ClientRectangle
            // already holds the new values.
            SetClientRectangle();
        }

        #endregion//大小变化时间

        #region 排序相关

        /// <summary>
        /// 获取表格排序状态信息
        /// </summary>
        /// <param name="sortField">排序字段</param>
        /// <param name="sortMode">排序方式</param>
        public void GetGridSortInfo(out FieldIndex sortField, out SortMode sortMode)
        {
            _CurrentReportFormContainer.GetGridSortInfo(out sortField, out sortMode);
        }

        /// <summary>
        /// 设置序号编号
        /// </summary>
        public void SetSerialNumber(int serialNumber)
        {
            _CurrentReportFormContainer.SetSerialNumber(serialNumber);
        }

        /// <summary>
        /// 设置表格排序状态信息
        /// </summary>
        /// <param name="sortColumn">排序列</param>
        /// <param name="sortMode">排序方式</param>
        public void SetGridSortInfo(string sortColumn, SortMode sortMode)
        {
            _CurrentReportFormContainer.SetGridSortInfo(sortColumn, sortMode);
        }

        #endregion//排序相关

        #region 切换当前显示的市场容器

        /// <summary>
        /// 切换当前显示的市场容器
        /// </summary>
        /// <param name="sectorID">板块ID</param>
        public void SetMarketContainerID(string sectorID)
        {
            // A real sector change may add or remove the customer-order button. Choosing the same
            // customer block again only reloads its element cache.
            if (_CurrentReportFormContainer.SectorID != sectorID)
            {
                _CurrentReportFormContainer.SectorID = sectorID;

                if (DalsaVexDataCore.DataCenterCore.IsCustomerBlock(sectorID))
                {
                    // Only market-quote reports get the button. The Contains check stops a second
                    // copy from being added when moving between two customer blocks.
                    if (_CurrentReportFormContainer is MarketQuoteReportContainer && !_CurrentReportFormContainer.Charts.Contains(_InitCustOrderBtn))
                    {
                        // In customer-block mode the SerialNumber column is passed as the single
                        // hidden column.
                        List<string> hideColumns = new List<string>(1);
                        hideColumns.Add("SerialNumber");
                        _CurrentReportFormContainer.HideGridTitle(hideColumns);
                        _CurrentReportFormContainer.Charts.Add(_InitCustOrderBtn);
                    }
                }
                else if (_CurrentReportFormContainer is MarketQuoteReportContainer && _CurrentReportFormContainer.Charts.Contains(_InitCustOrderBtn))
                {
                    // Leaving a customer block passes null in place of the hide list and takes the
                    // button back out of Charts.
                    _CurrentReportFormContainer.HideGridTitle(null);
                    _CurrentReportFormContainer.Charts.Remove(_InitCustOrderBtn);
                }
            }
            else if (DalsaVexDataCore.DataCenterCore.IsCustomerBlock(sectorID))
            {
                _CurrentReportFormContainer.RefreshSectorElementCache();
            }
            // The sector bar is synced on every call, including when the sector did not change.
            _SectorBarContainer.SetSectorID(sectorID);
        }

        #endregion

        /// <summary>
        /// 打开设置表格显示列窗体
        /// </summary>
        public void OpenSetGridColumnForm()
        {
            // Unlike most delegating members, this one and ExportDataToExcel tolerate having no
            // current container.
            if (_CurrentReportFormContainer != null)
                _CurrentReportFormContainer.OpenSetGridColumnForm();
        }

        /// <summary>
        /// 导出数据到excel文件
        /// </summary>
        public void ExportDataToExcel()
        {
            if (_CurrentReportFormContainer != null)
                _CurrentReportFormContainer.ExportDataToExcel();
        }

        /// <summary>
        /// 注销工作线程
        /// </summary>
        public void DestroyWorkThread()
        {
            // Only the current container's thread is destroyed; other cached containers are not
            // touched here.
            _CurrentReportFormContainer.DestroyWorkThread();
        }
        #endregion
    }
}
