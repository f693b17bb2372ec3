/*
 * Builds the market analysis screen: a quote report on top, a sector tab bar beneath it, and a
 * bottom strip split between a trend chart on the left and a mixed-minute K-line on the right.
 * Both charts are created lazily on the first code notification from the report; until then
 * MarginContainer placeholders hold their slots in ControlBases. A code picked in the report goes
 * to both charts and out through CodeSelectChanged, while a sector pick resets the report and
 * charts. The sector bar's hide button removes or restores the bottom strip, and held navigation
 * keys defer chart data requests until key-up.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using LorreNor;
using SolveZa.Base;
using SolveZa.ReportForm;
using SolveZa.SectorCtrl;
using SolveZa.TrendWidgets;
using SolveZa.CommonControls;
using SolveZa.KlineTinyComponent;
using EmQTCP;
using DalsaVexDataCore;

namespace SolveZa.Controls
{
	/// <summary>
	/// MarketQuotationCtrl (沪市，深市，港股‘分析’界面)
	/// </summary>
	public class CtrlMarketQuotation : CtrlCommon
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Index 0 of ControlBases and so the starting CurrentControlBase; every public property
        /// below reads straight from it.
        /// </summary>
        private MarketQuoteReportContainer _ReportContainer = null;
		private SectorBarContainer _SectorBarContainer = null;
        /// <summary>
        /// Null until the first code notification; CreareKline builds it.
        /// </summary>
        private TinyKlineContainerConstructor kLineContainer = null;
		private TrendContainer mTrendContainer = null;
        /// <summary>
        /// Placeholder filling the K-line slot until the real chart exists; the trend placeholder
        /// on the next line does the same for the left half.
        /// </summary>
        private MarginContainer kLineMarginContainer = null;
        private MarginContainer mTrendMarginContainer = null;
        private SectorSelectedHandler _sectorSelectedHandler;
        private CodeSelectChangedHandler _CodeSelectChangedHandler;
        private SectorElementCopyHandler _SectorElementCopyHandler;
        /// <summary>
        /// Once set, these flags stay true, and they choose between the real chart and its
        /// placeholder in layout and hide handling. The K-line is always built before the trend, so
        /// a true trend flag implies a true K-line flag.
        /// </summary>
        private bool kLineContainerCreated = false;
        private bool mTrendContainerCreated = false;
        /// <summary>
        /// True from the first navigation key-down until key-up; while it is true, codes are pushed
        /// to the charts without an immediate request.
        /// </summary>
        bool _keyRequset = false;
        /// <summary>
        /// The control that had focus when the navigation key sequence began; key-up triggers chart
        /// requests only if this was the report.
        /// </summary>
        QuoteControlBase ControlBaseKeyDownOn;
        /// <summary>
        /// Last non-zero code shown, kept so that restoring the hidden strip can repopulate the
        /// charts; zeroed on sector change.
        /// </summary>
        private int keyUpSelectedCode = 0;
		/// <summary>
		/// Handlers, the timer and the block-service subscription are released whether or not
		/// disposing is true; only the designer container depends on it.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
            _sectorSelectedHandler = null;
            _CodeSelectChangedHandler = null;
            _SectorElementCopyHandler = null;
			if (MouseDownAndUpTimer.Enabled)
			{
				MouseDownAndUpTimer.Stop();
			}
			MouseDownAndUpTimer.Tick -= MouseDownAndUpTimer_Tick;
			MouseDownAndUpTimer.Dispose();

			_blockService.OnBlockElementUpdated -= OnCustomBlockElementUpdated;

			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			// 
			// CtrlMarketQuotation
			//
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		}
		#endregion

        /// <summary>
        /// These properties forward to the report container, which is created in the constructor
        /// and so is never null here.
        /// </summary>
        public string Sectorid
        {
            get
            {
                return _ReportContainer.SectorID;
            }
        }
        public string SectorType
        {
            get
            {
                return _ReportContainer.SectorType;
            }
        }
        public string ReportType
        {
            get
            {
                return _ReportContainer.ReportType;
            }
        }
        public int SelectedCode
        {
            get 
            { 
                return _ReportContainer.SelectedCode; }
            set
            {
                _ReportContainer.SelectedCode = value;
            }
        }

        /// <summary>
        /// Each accessor retries a compare-and-swap until no other thread has replaced the delegate
        /// between the read and the write, so concurrent add or remove calls cannot lose a handler.
        /// </summary>
        public event SectorSelectedHandler SectorSelected
        {
            add
            {
                SectorSelectedHandler _old;
                SectorSelectedHandler _assumed;
                do
                {
                    _old = this._sectorSelectedHandler;
                    _assumed = (SectorSelectedHandler)Delegate.Combine(_old, value);
                }
                while (_old !=
                System.Threading.Interlocked.CompareExchange(ref this._sectorSelectedHandler, _assumed, _old));
            }
            remove
            {
                SectorSelectedHandler _old;
                SectorSelectedHandler _assumed;
                do
                {
                    _old = this._sectorSelectedHandler;
                    _assumed = (SectorSelectedHandler)Delegate.Remove(_old, value);
                }
                while (_old !=
                System.Threading.Interlocked.CompareExchange(ref this._sectorSelectedHandler, _assumed, _old));
            }
        }

        public event CodeSelectChangedHandler CodeSelectChanged
        {
            add
            {
                CodeSelectChangedHandler _old;
                CodeSelectChangedHandler _assumed;
                do
                {
                    _old = this._CodeSelectChangedHandler;
                    _assumed = (CodeSelectChangedHandler)Delegate.Combine(_old, value);
                }
                while (_old !=
                System.Threading.Interlocked.CompareExchange(ref this._CodeSelectChangedHandler, _assumed, _old));
            }
            remove
            {
                CodeSelectChangedHandler _old;
                CodeSelectChangedHandler _assumed;
                do
                {
                    _old = this._CodeSelectChangedHandler;
                    _assumed = (CodeSelectChangedHandler)Delegate.Remove(_old, value);
                }
                while (_old !=
                System.Threading.Interlocked.CompareExchange(ref this._CodeSelectChangedHandler, _assumed, _old));
            }
        }

        public event SectorElementCopyHandler SectorElementCopy
        {
            add
            {
                SectorElementCopyHandler _old;
                SectorElementCopyHandler _assumed;
                do
                {
                    _old = this._SectorElementCopyHandler;
                    _assumed = (SectorElementCopyHandler)Delegate.Combine(_old, value);
                }
                while (_old !=
                System.Threading.Interlocked.CompareExchange(ref this._SectorElementCopyHandler, _assumed, _old));
            }
            remove
            {
                SectorElementCopyHandler _old;
                SectorElementCopyHandler _assumed;
                do
                {
                    _old = this._SectorElementCopyHandler;
                    _assumed = (SectorElementCopyHandler)Delegate.Remove(_old, value);
                }
                while (_old !=
                System.Threading.Interlocked.CompareExchange(ref this._SectorElementCopyHandler, _assumed, _old));
            }
        }

		/// <summary>
		/// Lets only the first key-down of an auto-repeating sequence record state; key-up sets it
		/// back.
		/// </summary>
		private bool _firsttimekeydown = true;
		/// <summary>
		/// Time stamp compared by the timer tick; OnActive sets it to the activation time.
		/// </summary>
		DateTime dt = new DateTime();		
		/// <summary>
		/// Ticks every 50 ms once started, and stops itself after its first request.
		/// </summary>
		System.Windows.Forms.Timer MouseDownAndUpTimer = new System.Windows.Forms.Timer();
		/// <summary>
		/// The containers must exist before the block-service handler is attached, because that
		/// handler reads the report's SectorID.
		/// </summary>
		public CtrlMarketQuotation()
		{
			InitializeComponent();
			InitContainers();

            MouseDownAndUpTimer.Interval = 50;
            MouseDownAndUpTimer.Tick += MouseDownAndUpTimer_Tick;

			#region 添加消息响应
			_blockService.OnBlockElementUpdated += OnCustomBlockElementUpdated;			
			#endregion
		}

		/// <summary>
		/// Adds the report first so that ControlBases[0] is the report; the two placeholders take
		/// the bottom slots until the charts are built.
		/// </summary>
		void InitContainers()
		{
            _ReportContainer = new MarketQuoteReportContainer(MarketType.MARKET_DOMESTICK, ReportConfigDefines.Rep_MarketQuote, true, true);
            _ReportContainer.ParentControl = this;
			_ReportContainer.CodeSelectChanged += _ReportContainer_CodeSelectChanged;
			_ReportContainer.ReportElementCopy += _ReportContainer_SectorElementCopy;

            _SectorBarContainer = new SectorBarContainer();
            _SectorBarContainer.ParentControl = this;
            _SectorBarContainer.SectorSelected += _SectorBarContainer_SectorSelected;
            _SectorBarContainer.Has_HideButton = true;//设置需要自己隐藏板块
            _SectorBarContainer.ButContainer.HideButtonClick += butContainer_HideButtonClick;
            
            kLineMarginContainer = new MarginContainer();
            kLineMarginContainer.ParentControl = this;
            kLineMarginContainer.MarginContainerStyle = MarginContainer.MarginStyle.MARGINKLINE;
            mTrendMarginContainer = new MarginContainer();
            mTrendMarginContainer.ParentControl = this;
            mTrendMarginContainer.MarginContainerStyle = MarginContainer.MarginStyle.MARGINTREND;

            ControlBases.Add(_ReportContainer);
            ControlBases.Add(_SectorBarContainer);
            ControlBases.Add(kLineMarginContainer);
            ControlBases.Add(mTrendMarginContainer);
            CurrentControlBase = ControlBases[0];     
		}

		/// <summary>
		/// Passes the report's copied codes to outside subscribers unchanged.
		/// </summary>
		void _ReportContainer_SectorElementCopy(List<int> unicode)
		{
			if (_SectorElementCopyHandler != null)
			{
				_SectorElementCopyHandler(unicode);
			}
		}

		/// <summary>
		/// For Up, Down, PageUp or PageDown, only the first repeat records the focused control and
		/// raises _keyRequset; later repeats only reach the base handler.
		/// </summary>
		public override bool CtrlCommon_OnKeyDown(System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down || e.KeyCode == Keys.PageUp || e.KeyCode == Keys.PageDown)
			{
				if (this._firsttimekeydown)
				{
					ControlBaseKeyDownOn = CurrentControlBase;
					this._keyRequset = true;
					this._firsttimekeydown = false;
				}
			}
			return base.CtrlCommon_OnKeyDown(e);
		}

        /// <summary>
        /// Key-up always clears the key state first, so a key-up for any other key still ends a
        /// navigation sequence.
        /// </summary>
        public override bool DoCtrlCommonOnKeyUp(KeyEventArgs e)
        {
            _keyRequset = false;
			this._firsttimekeydown = true;
			// Requests are skipped unless the sequence began on the report and a trend chart holds
			// a code. Because the K-line exists whenever the trend does, the K-line calls below
			// are reached only with it built.
			if ((ControlBaseKeyDownOn == _ReportContainer) && mTrendContainerCreated && (mTrendContainer.Code != 0))
			{
				if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down || e.KeyCode == Keys.PageUp || e.KeyCode == Keys.PageDown)
				{
					mTrendContainer.RequestData();
					mTrendContainer.SubscribeData();
                    kLineContainer.RequestData();
                    kLineContainer.SubscribeData();
				}
			}
            return base.DoCtrlCommonOnKeyUp(e);
        }

		#region 滚动条按下和抬起处理 
		/// <summary>
		/// Requests chart data once more than 0.2 s has passed since dt and no navigation key is
		/// held, then stops. For example, a tick 0.15 s after dt does nothing and the timer keeps
		/// running.
		/// </summary>
		void MouseDownAndUpTimer_Tick(object sender, EventArgs e)
		{
			if (((DateTime.Now - dt).TotalSeconds > 0.2)  && !_keyRequset)//超过0.2s且不是按键请求时，发送请求
			{
				mTrendContainer.RequestData();
				kLineContainer.RequestData();
				MouseDownAndUpTimer.Stop();
			}			
		}
		#endregion 

        /// <summary>
        /// HideCondition false means the strip is visible and this click hides it; for each slot,
        /// the real chart or its placeholder is removed or added, whichever currently fills that
        /// slot.
        /// </summary>
        private void butContainer_HideButtonClick(object sender, MouseEventArgs e)
        {
            if (_SectorBarContainer.ButContainer.HideCondition == false)
            {
                if (mTrendContainerCreated && ControlBases.Contains(mTrendContainer))
                {
                    ControlBases.Remove(mTrendContainer);
                }

                if (!mTrendContainerCreated && ControlBases.Contains(mTrendMarginContainer))
                {
                    ControlBases.Remove(mTrendMarginContainer);
                }

                if (kLineContainerCreated && ControlBases.Contains(kLineContainer))
                {
                    ControlBases.Remove(kLineContainer);
                }

                if (!kLineContainerCreated && ControlBases.Contains(kLineMarginContainer))
                {
                    ControlBases.Remove(kLineMarginContainer);
                }

                // The flag flips only after ControlBases is updated, because SetClientRectangle
                // below reads it to pick a layout.
                _SectorBarContainer.ButContainer.HideCondition = true;
            }
            else
            {
                if (mTrendContainerCreated && !ControlBases.Contains(mTrendContainer))
                {
                    ControlBases.Add(mTrendContainer);
                }

                if (!mTrendContainerCreated && !ControlBases.Contains(mTrendMarginContainer))
                {
                    ControlBases.Add(mTrendMarginContainer);
                }

                if (kLineContainerCreated && !ControlBases.Contains(kLineContainer))
                {
                    ControlBases.Add(kLineContainer);
                }

                if (!kLineContainerCreated && !ControlBases.Contains(kLineMarginContainer))
                {
                    ControlBases.Add(kLineMarginContainer);
                }

                // A positive code is only stored after both charts exist, so the trend chart is
                // non-null here; codes selected while the strip was hidden are applied now.
                if (keyUpSelectedCode > 0)
                {
                    mTrendContainer.SetCode(keyUpSelectedCode, true);
                    if (kLineContainerCreated)
                    {
                        kLineContainer.SetCode(keyUpSelectedCode, true);
                    }
                }
                _SectorBarContainer.ButContainer.HideCondition = false;
            }

            // Layout is recomputed for the new mode before repainting.
            SetClientRectangle();
            InvalidateAll();
        }
        
		/// <summary>
		/// Clears the report selection before switching sector, then forwards the same event
		/// arguments to subscribers.
		/// </summary>
		void _SectorBarContainer_SectorSelected(object sender, SectorSelectedEventArgs sectorSelected)
		{
            _ReportContainer.SelectedCode = 0;
			SetMarketContainerID(sectorSelected.SectorID);
			if (_sectorSelectedHandler != null)
			{
				_sectorSelectedHandler(this, sectorSelected);
			}
		}

        /// <summary>
        /// 报价表的排序（多股同列沿用）：只在报价表显示的正是 sectorID 时给出，否则保留调用方的缺省。
        /// </summary>
        public void GetGridSortInfo(string sectorID, ref FieldIndex sortField, ref SortMode sortMode)
        {
            // The ref arguments stay as the caller passed them unless the report is currently
            // showing sectorID.
            if (_ReportContainer != null && _ReportContainer.SectorID == sectorID)
            {
                _ReportContainer.GetGridSortInfo(out sortField, out sortMode);
            }
        }

        /// <summary>
        /// Does nothing when the sector is unchanged. Otherwise it clears the stored code and both
        /// charts, then switches the report and the bar to the new sector.
        /// </summary>
        public void SetMarketContainerID(string sectorID)
        {
            if (_ReportContainer.SectorID != sectorID)
            {
                keyUpSelectedCode = 0;
                if (mTrendContainerCreated)
                {
                    mTrendContainer.SetCode(0);
                }

                if (kLineContainerCreated)
                {
                    kLineContainer.SetCode(0);
                }

                _ReportContainer.SectorID = sectorID;

                _SectorBarContainer.SetSectorID(sectorID);

                _ReportContainer.DrawReportForm();
                // While inactive the report is only redrawn; OnActive requests the data later.
                if (Active)
                {
                    _ReportContainer.RequestData();
                }
            }
        }
        
        /// <summary>
        /// Places the K-line in the right half of the bottom strip with the same arithmetic as
        /// SetClientRectangle, and replaces the placeholder.
        /// </summary>
        void CreareKline()
        {
            kLineContainer = new TinyKlineContainerConstructor(KlineCycle.MixMinute);
            kLineContainer.HasCoordinateX = true;
            kLineContainer.HasTitle = true;
            kLineContainer.HasCoordinateY = true;
            kLineContainer.HideLastData = true;
            kLineContainer.ParentControl = this;
            kLineContainer.HasBorder = true;
            kLineContainer.HasFullBorder = false;
            kLineContainerCreated = true;
            kLineContainer.ClientRectangle = new Rectangle(this.Width / 2 + 1, this.ClientRectangle.Height - 245, this.Width / 2 - 1, 245);
            // While the strip is hidden the chart is left out of ControlBases; the hide toggle
            // adds it when the strip is shown.
            if (_SectorBarContainer.ButContainer.HideCondition == false)//隐藏时判断是否把容器添加到ControlBases中
            {
                ControlBases.Add(kLineContainer);  
            }
            // The placeholder is removed even while hidden, since kLineContainerCreated is now
            // true and the toggle will add the real chart instead.
            if (ControlBases.Contains(kLineMarginContainer))
            {
                ControlBases.Remove(kLineMarginContainer);
            }
        }

        /// <summary>
        /// Collapses the Shanghai sub-markets listed to the name of MARKET_SHSH and the Shenzhen
        /// ones to MARKET_SZSE; any other market returns its own enum name.
        /// </summary>
        string GetMarketRepresent(MarketType marketType)
        {
            string _representMarket = marketType.ToString();
            if (marketType == MarketType.MARKET_SHSH || marketType == MarketType.MARKET_SHA ||
                marketType == MarketType.MARKET_SHB || marketType == MarketType.MARKET_SHZZ || marketType == MarketType.MARKET_SHZS ||
                marketType == MarketType.MARKET_SH50ETF || marketType == MarketType.MARKET_SH180ETF
                || marketType == MarketType.MARKET_SH_FUND || marketType == MarketType.MARKET_SH_LOF
                || marketType == MarketType.MARKET_SH_CONVERT_BOND)//根据marketType的不同，来代表沪深的市场
            {
                _representMarket = MarketType.MARKET_SHSH.ToString();
            }
            else if (marketType == MarketType.MARKET_SZSE || marketType == MarketType.MARKET_SZSA ||
                marketType == MarketType.MARKET_SZSZ || marketType == MarketType.MARKET_SZZS)
            {
                _representMarket = MarketType.MARKET_SZSE.ToString();
            }
            return _representMarket;
        }

        /// <summary>
        /// The trend chart's class comes from the market type of the first code selected, so a
        /// later code from another market reuses this instance.
        /// </summary>
        void CreareTrend(int codeSelect)
        {
			MarketType marketType = Dc.GetMarketType(codeSelect);

            mTrendContainer = CreateTrendContainerInstance.CreateTrendInstance(marketType, KlineCycle.MixMinute, true, true, true, false, false, false, true, false);
            mTrendContainer.ParentControl = this;
            mTrendContainer.IsSaveImg = false;
            mTrendContainer.HasBorder = true;
            mTrendContainer.HasFullBorder = false;
            mTrendContainer.JumpAfterDoubleClick = true;
            mTrendContainerCreated = true;
            // Left half of the bottom strip, 245 pixels high, matching SetClientRectangle.
            mTrendContainer.ClientRectangle = new Rectangle(0, this.ClientRectangle.Height - 245, this.Width / 2, 245);
            if (_SectorBarContainer.ButContainer.HideCondition == false)//隐藏时判断是否把容器添加到ControlBases中
            {
                ControlBases.Add(mTrendContainer);
            }
            if (ControlBases.Contains(mTrendMarginContainer))
            {
                ControlBases.Remove(mTrendMarginContainer);
            }
        }

		/// <summary>
		/// Builds both charts on the first notification even when codeSelect is 0, so the
		/// placeholders are swapped out from then on.
		/// </summary>
		void _ReportContainer_CodeSelectChanged(int codeSelect)
		{
            if (kLineContainerCreated == false)
            {
                CreareKline();              
            }
            if (mTrendContainerCreated == false)
            {
                CreareTrend(codeSelect);
            }
            // Zero means no selection; charts and subscribers are left untouched.
            if (codeSelect == 0)
            {
                return;
            }

            keyUpSelectedCode = codeSelect;
            // Membership shows the strip is visible; while hidden, the code waits in
            // keyUpSelectedCode for the hide toggle.
            if (ControlBases.Contains(mTrendContainer))
            {
                // The second argument is false while a navigation key is held, so browsing with
                // arrows does not fetch on each row; key-up requests once.
                mTrendContainer.SetCode(codeSelect, !this._keyRequset);
                kLineContainer.SetCode(codeSelect, !this._keyRequset);
            }

            if (_CodeSelectChangedHandler != null)
            {
                _CodeSelectChangedHandler(codeSelect);
            }
		}
        
        /// <summary>
        /// Sets dt for the timer, refreshes the cache for a customer block, then attaches the
        /// receive handler before requesting and subscribing, so replies can arrive only once the
        /// handler is in place.
        /// </summary>
        protected override void OnActive()
        {
            dt = DateTime.Now;
			if (!string.IsNullOrEmpty(_ReportContainer.SectorID) && DataCenterCore.IsCustomerBlock(_ReportContainer.SectorID))
			{
				_ReportContainer.RefreshSectorElementCache();
			}
            Cm.DoCMReceiveData += Cm_DoCMReceiveData;			
            RequestData();
            SubscribeData();
            _ReportContainer.StartWorkThread();
        }

        /// <summary>
        /// Reverses OnActive: stops the report worker, detaches the receive handler, and cancels
        /// subscriptions.
        /// </summary>
        protected override void OnDeactive()
        {
            _ReportContainer.StopWorkThread();
            Cm.DoCMReceiveData -= Cm_DoCMReceiveData;
            CancelSubscribeData();
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            SetClientRectangle();
        }

        void SetClientRectangle()
        {
            // A zero-sized client area would give negative heights, so layout waits for a real
            // size.
            if (this.ClientRectangle.Width == 0 || this.ClientRectangle.Height == 0 || ControlBases.Count == 0)
            {
                return;
            }

            if (_SectorBarContainer.ButContainer.HideCondition == false)
            {                
                _ReportContainer.ClientRectangle = new Rectangle(0, 0, this.Width, this.ClientRectangle.Height - 264);

                _SectorBarContainer.ClientRectangle = new Rectangle(0, this.ClientRectangle.Height - 263, this.Width, 18);

                if (mTrendContainerCreated)
                {
                    mTrendContainer.ClientRectangle = new Rectangle(0, this.ClientRectangle.Height - 245, this.Width / 2, 245);
                }
                else
                {
                    mTrendMarginContainer.ClientRectangle = new Rectangle(0, this.ClientRectangle.Height - 245, this.Width / 2, 245);
                }

                if (kLineContainerCreated)
                {
                    kLineContainer.ClientRectangle = new Rectangle(this.Width / 2 + 1, this.ClientRectangle.Height - 245, this.Width / 2 - 1, 245);
                }
                else
                {
                    kLineMarginContainer.ClientRectangle = new Rectangle(this.Width / 2 + 1, this.ClientRectangle.Height - 245, this.Width / 2 - 1, 245);
                }
            }
            else
            {
                _SectorBarContainer.ClientRectangle = new Rectangle(0, this.ClientRectangle.Height - 17, this.Width, 18);

                _ReportContainer.ClientRectangle = new Rectangle(0, 0, this.Width, this.ClientRectangle.Height - 18);                
            }
        }

        public void DestroyWorkThread()
        {
            _ReportContainer.DestroyWorkThread();
        }

        public void ExportDataToExcel()
        {
            _ReportContainer.ExportDataToExcel();
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
        }

        /// <summary>
        /// Reloads only when active and the changed block is the one on display; inactive screens
        /// pick up the change through OnActive.
        /// </summary>
        protected override void OnCustomBlockElementUpdated(string blockId, System.Collections.Generic.List<string> lstUpdCodes, System.Collections.Generic.List<string> lstDelCodes)
        {
            if (Active && _ReportContainer.SectorID == blockId)
            {
                _ReportContainer.RefreshSectorElementCache();
                _ReportContainer.RequestData();
            }
            base.OnCustomBlockElementUpdated(blockId, lstUpdCodes, lstDelCodes);
        }
	}
}
