/*
 * A container control that shows one of three trade-detail views for the current code: per-trade
 * deals ("zhubideal"), time-share deals ("fenshi") or order detail ("order"). Setting CurrentTab
 * removes the shown child from Charts, looks it up in a cache or creates and caches it, then adds
 * it back, syncs the bottom tab strip, lays out and pushes Code into it. OnMarketChanged rebuilds
 * the strip's captions from the market's level-2 membership and may force the tab back to
 * "fenshi". Clicks on the strip map tab indexes 0, 1 and 2 back onto CurrentTab.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using LorreNor;
using SolveZa.Base;
using SolveZa.CommonControls;
using SolveZa.ZhubiChengJiao;

namespace SolveZa.DealDetail
{
    public class FenShiZhuBiContainer : QuoteControlBase
    {
        HTabContainerNew hTabStockContainer;
        /// <summary>
        /// Captions shown for the current market, rebuilt on every market change; their order
        /// (detail, fenshi, order) must match the index mapping in
        /// hTabStockContainer_ActiveChangedHandle and SetHTabActiveIndex.
        /// </summary>
        List<HButtonItemTabContainer> captionsHTab;
        HButtonItemTabContainer tabcontainerDetail;
        HButtonItemTabContainer tabcontainerFenShi;
        HButtonItemTabContainer tabcontainerOrder;
        /// <summary>
        /// Time-share views cached under "ffenshi" (SZ and HK markets) or "afenshi" (all others). A
        /// view is created with the market in force at first use and is then reused for every
        /// market that maps to the same key.
        /// </summary>
        Dictionary<string,QuoteControlBase> fenshiDictionary;

        //横向Tab上的容器界面
        bool _hasHTab = false;
        /// <summary>
        /// Per-trade and order views cached under their tab name, so each is created once and keeps
        /// its state across tab switches.
        /// </summary>
        Dictionary<string, QuoteControlBase> ContainerDictionary;
        private QuoteControlBase _currentContainer;

        private string _currentTab;
        public string CurrentTab
        {
            get { return _currentTab; }
            set
            {
                _currentTab = value;
                if (_currentContainer != null)
                {
                    // The old child is removed first so that only one detail view sits in Charts
                    // at a time.
                    Charts.Remove(_currentContainer);
                }
                // A value other than the three known names leaves _currentContainer unchanged, so
                // the view that was just removed is added back.
                switch (_currentTab)
                {
                    case "fenshi":
                        string key = string.Empty;
                        if (Market == MarketType.SZ || Market == MarketType.HK)
                        {
                            key = "ffenshi";
                        }
                        else
                        {
                            key = "afenshi";
                        }
                        if (fenshiDictionary.ContainsKey(key))
                        {
                            _currentContainer = fenshiDictionary[key];
                        }
                        else
                        {
                            QuoteControlBase qcd = CreateDealDeatilContainerInstance.CreateDealDetailInstance(Market);
                            qcd.ParentControl = this.ParentControl;
                            fenshiDictionary.Add(key, qcd);
                            _currentContainer = qcd;
                        }
                        break;
                    case "zhubideal":
                        if (ContainerDictionary.ContainsKey(_currentTab))
                        {
                            _currentContainer = ContainerDictionary[_currentTab];
                        }
                        else
                        {
                            ZhubiDealContainer zhubiContainer = new ZhubiDealContainer();
                            zhubiContainer.ParentControl = this.ParentControl;
                            ContainerDictionary.Add(_currentTab, zhubiContainer);
                            _currentContainer = zhubiContainer;
                        }
                        break;
                    case "order":
                        if (ContainerDictionary.ContainsKey(_currentTab))
                        {
                            _currentContainer = ContainerDictionary[_currentTab];
                        }
                        else
                        {
                            ZhuBiWeiTuo.ZhuBiEntrustContainer orderDetail = new ZhuBiWeiTuo.ZhuBiEntrustContainer();
                            orderDetail.ParentControl = this.ParentControl;
                            ContainerDictionary.Add(_currentTab, orderDetail);
                            _currentContainer = orderDetail;
                        }
                        break;
                }
                
                // Order matters: the child must be in Charts and sized by LayOut before SetCode,
                // so it loads data into its final rectangle.
                Charts.Add(_currentContainer);
                SetHTabActiveIndex();
                LayOut();
                if (_currentContainer != null)
                {
                    _currentContainer.SetCode(Code, true);
                }
            }
        }
        public FenShiZhuBiContainer()
        {
            fenshiDictionary = new Dictionary<string, QuoteControlBase>(0);
            ContainerDictionary = new Dictionary<string, QuoteControlBase>(0);
            hTabStockContainer = new HTabContainerNew();
            hTabStockContainer.HasDownLine = true;
            Charts.Add(hTabStockContainer);
            captionsHTab = new List<HButtonItemTabContainer>(0);
            tabcontainerDetail = new HButtonItemTabContainer();
            tabcontainerDetail.Text = "逐笔成交";
            tabcontainerFenShi = new HButtonItemTabContainer();
            tabcontainerFenShi.Text = "分时成交";
            tabcontainerOrder = new HButtonItemTabContainer();
            tabcontainerOrder.Text = "委托明细";
            // Runs before the tab handler is subscribed and while captionsHTab is empty, so
            // SetHTabActiveIndex does nothing here and only the time-share view is created.
            CurrentTab = "fenshi";
            hTabStockContainer.TabItemWidth = QuoteFontManager.Caculate_Dpi_PX(37);
            hTabStockContainer.DrawTheBottomSpliter = true;
            hTabStockContainer.ActiveChangedHandle += new ActiveChanged(hTabStockContainer_ActiveChangedHandle);
        }
        protected override void OnCodeChanged()
        {
            base.OnCodeChanged();
            InvalidateRegion(this);
        }
        protected override void OnMarketChanged()
        {
            // SH level-2 markets get two tabs and SZ level-2 markets get three. Any other market
            // gets no strip and can show only the time-share view.
            captionsHTab.Clear();
            _hasHTab = true;
            if (LorreNor.SecurityAttribute.SHL2MarketType.ContainsKey(Market))
            {
                captionsHTab.Add(tabcontainerDetail);
                captionsHTab.Add(tabcontainerFenShi);
                tabcontainerFenShi.DrawBackSpliterLine = false;
                // SH level-2 has no order tab, so an open order view is replaced by the time-share
                // view.
                if (CurrentTab == "order")
                {
                    CurrentTab = "fenshi";
                }
            }
            else if (LorreNor.SecurityAttribute.SZL2MarketType.ContainsKey(Market))
            {
                captionsHTab.Add(tabcontainerDetail);
                captionsHTab.Add(tabcontainerFenShi);
                captionsHTab.Add(tabcontainerOrder);
                tabcontainerOrder.DrawBackSpliterLine = false;
            }
            else
            {
                _hasHTab = false;
                if (CurrentTab != "fenshi")
                {
                    CurrentTab = "fenshi";
                }
            }
            if (_hasHTab)
            {
                hTabStockContainer.SetTabCaption(captionsHTab.ToArray());
                // When the strip reports index 0, the per-trade tab, the current tab is re-applied
                // so that a "fenshi" or "order" selection is the one highlighted.
                if (hTabStockContainer.ActiveIndex == 0)
                {
                    SetHTabActiveIndex();
                }
            }
            // Runs even if the tab did not change, because the new market may map to the other
            // fenshi key. For example, moving from an SH stock to an SZ stock swaps the "afenshi"
            // view for "ffenshi".
            if (_currentTab == "fenshi")
            {
                string key = string.Empty;
                if (Market == MarketType.SZ || Market == MarketType.HK)
                {
                    key = "ffenshi";
                }
                else
                {
                    key = "afenshi";
                }

                if (_currentContainer != null)
                {
                    Charts.Remove(_currentContainer);
                }
                if (fenshiDictionary.ContainsKey(key))
                {
                    _currentContainer = fenshiDictionary[key];
                }
                else
                {
                    QuoteControlBase qcd = CreateDealDeatilContainerInstance.CreateDealDetailInstance(Market);
                    qcd.ParentControl = this.ParentControl;
                    fenshiDictionary.Add(key, qcd);
                    _currentContainer = qcd;
                }
                Charts.Add(_currentContainer);
            }
            // The base handler runs after the child has been swapped, then the new arrangement is
            // laid out and repainted.
            base.OnMarketChanged();
            
            LayOut();
            InvalidateRegion(this);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            LayOut();
        }
        private void LayOut()
        {
            if (_currentContainer == null)
                return;
            if (_hasHTab)
            {
                // The strip takes a DPI-scaled 20-pixel band at the bottom. If that scale returns
                // 20, a client area at Y=0 with height 300 puts the strip at Y=280 and gives the
                // child a height of 280.
                int stockTabHeight = QuoteFontManager.Caculate_Dpi_PX(20);

                hTabStockContainer.ClientRectangle = new Rectangle(ClientRectangle.X, ClientRectangle.Top + ClientRectangle.Height -
                    stockTabHeight,
                    ClientRectangle.Width, stockTabHeight);
                _currentContainer.ClientRectangle = new Rectangle(ClientRectangle.X, ClientRectangle.Y,
                    ClientRectangle.Width, ClientRectangle.Height - stockTabHeight);
            }
            else
            {
                // Without level-2 tabs the strip is collapsed to an empty rectangle and the child
                // fills the whole client area.
                hTabStockContainer.ClientRectangle = new Rectangle(0, 0, 0, 0);
                //Current Container
                _currentContainer.ClientRectangle = new Rectangle(ClientRectangle.X, ClientRectangle.Y, ClientRectangle.Width, ClientRectangle.Height);
                
            }
        }
        void hTabStockContainer_ActiveChangedHandle(int old, int active)
        {
            switch (active)
            {
                case 0:
                    CurrentTab = "zhubideal";
                    break;
                case 1:
                    CurrentTab = "fenshi";
                    break;
                case 2:
                    CurrentTab = "order";
                    break;
            }
            InvalidateRegion(this);
        }

        /// <summary>
        /// Each case checks the caption count so the strip is never given an index past its last
        /// tab. For example, "order" on a two-tab SH market leaves the index untouched.
        /// </summary>
        private void SetHTabActiveIndex()
        {
            switch (_currentTab)
            {
                case "zhubideal":
                    if (captionsHTab.Count > 0)
                    {
                        hTabStockContainer.ActiveIndex = 0;
                    }
                    break;
                case "fenshi":
                    if (captionsHTab.Count > 1)
                    {
                        hTabStockContainer.ActiveIndex = 1;
                    }
                    break;
                case "order":
                    if (captionsHTab.Count > 2)
                    {
                        hTabStockContainer.ActiveIndex = 2;
                    }
                    break;
            }
        }
    }
}
