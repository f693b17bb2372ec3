/*
 * Hosts a bottom tab strip and one content container above it, and swaps that container when the
 * tab or the requested view type changes. Tab definitions come from Dc under the "DefaultView"
 * key, and each tab's Id selects the container class to build. Containers are created on first use
 * and cached by Id, so switching back reuses the same instance, which is stopped and unsubscribed
 * while hidden. Setting ContainerType is the path every switch takes: it moves the tab strip,
 * calls OnContainerTypeChanged with the new and old Ids, and records the new Id. ContainerLoadIn
 * and ContainerLoadOut start and stop the current container's data flow.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SolveZa.Base;
using System.Drawing;
using SolveZa.CommonControls;
using System.Windows.Forms;
using LorreNor;
using DalsaVexDataIO;
using EmQTCP;

namespace SolveZa.QuoteMain
{
    class QM_DefaultView : QuoteControlBase
    {
        #region 变量

        /// <summary>
        /// The container shown in the middle area; while shown it is also a member of Charts.
        /// </summary>
        private QuoteControlBase _CurrentContainer;
        /// <summary>
        /// Containers built so far, keyed by tab Id; hidden ones stay here after being removed from
        /// Charts.
        /// </summary>
        private Dictionary<string, QuoteControlBase> _Containers;
        /// <summary>
        /// Tab definitions in the same order as the captions given to _HTabContainer, so a tab
        /// index is also an index into this list.
        /// </summary>
        private List<TabData> _HTabData;

        #endregion
        //当前类型
        private string ContainerType
        {
            get { return _ContainerType; }
            set
            {
                // Setting the same Id in other casing does nothing. An Id that matches no tab
                // falls back to tab 0, so ContainerType ends up as a real tab Id. The final check
                // re-reads the Id through ActiveIndex, which relies on each TabData.Index equaling
                // its position in _HTabData.
                if (!_ContainerType.Equals(value, StringComparison.OrdinalIgnoreCase))
                {
                    TabData tdata = null;
                    foreach (TabData item in _HTabData)
                    {
                        if (item.Id.Equals(value, StringComparison.OrdinalIgnoreCase))
                        {
                            tdata = item;
                            break;
                        }
                    }
                    if (tdata != null)
                    {
                        _HTabContainer.SetIndexOnly(tdata.Index);
                    }
                    else
                    {
                        _HTabContainer.SetIndexOnly(0);
                    }

                    if (_ContainerType != _HTabData[_HTabContainer.ActiveIndex].Id)
                    {
                        // OnContainerTypeChanged needs the old Id to find and stop the previous
                        // container, so _ContainerType is overwritten only after the call.
                        OnContainerTypeChanged(_HTabData[_HTabContainer.ActiveIndex].Id, _ContainerType);
                        _ContainerType = _HTabData[_HTabContainer.ActiveIndex].Id;//赋值放这
                    }
                }
            }
        }

        private void OnContainerTypeChanged(string newId, string oldId)
        {
            QuoteControlBase newContainer = null;
            // A cache hit skips creation; on a miss the lowercased Id picks the class, and an Id
            // not listed leaves newContainer null so the current container stays.
            _Containers.TryGetValue(newId, out newContainer);
            if (newContainer == null)
            {
                try
                {
                    switch (newId.ToLower())
                    {
                        case "stockmarketview":
                            newContainer = new SolveZa.FullView.StockFullViewContainer();
                            //init
                            newContainer.ParentControl = ParentControl;
                            _Containers[newId] = newContainer;
                            break;
                        case "sys_usa":
                            newContainer = new QM_USAMainView();
                            //init
                            newContainer.ParentControl = ParentControl;
                            _Containers[newId] = newContainer;
                            break;
                        case "sys_stockindexfuture":
                            newContainer = new QM_StockIndexFutureMainView();
                            //init
                            newContainer.ParentControl = ParentControl;
                            _Containers[newId] = newContainer;
                            break;
                        case "sys_indexfuture":
                            newContainer = new QM_IndexFutureMainView();
                            //init
                            newContainer.ParentControl = ParentControl;
                            _Containers[newId] = newContainer;
                            break;
                        case "sys_option":
                            newContainer = new QM_OptionMainView();
                            //init
                            newContainer.ParentControl = ParentControl;
                            _Containers[newId] = newContainer;
                            break;
                        case "sys_future":
                            newContainer = new QM_FutureMainView();
                            //init
                            newContainer.ParentControl = ParentControl;
                            _Containers[newId] = newContainer;
                            break;
                        case "sys_sh_hk_circulation_fullview":
                            newContainer = new SH_HK_CirculationFullView();
                            //init
                            newContainer.ParentControl = ParentControl;
                            _Containers[newId] = newContainer;
                            break;
                        case "sys_a_h_stockpriceratio":
                            newContainer = new QM_AHStockPriceRatio();
                            newContainer.ParentControl = ParentControl;
                            _Containers[newId] = newContainer;
                            break;
                        case "sys_a_b_stockpriceratio":
                            newContainer = new QM_ABStockPriceRatio();
                            newContainer.ParentControl = ParentControl;
                            _Containers[newId] = newContainer;
                            break;
                    }
                }
                catch (Exception ex1)
                {
                    // Creation errors are logged, not rethrown; if no container was assigned, the
                    // previous view stays in place.
                    LogUtilities.LogMessage(ex1.Message);
                }
            }
            if (newContainer != null)
            {
                QuoteControlBase oldContainer = null;
                _Containers.TryGetValue(oldId, out oldContainer);
                if (oldContainer != null)
                {
                    oldContainer.StopWorkThread();
                    oldContainer.CancelSubscribeData();
                    this.Charts.Remove(oldContainer);
                }
                _CurrentContainer = newContainer;
                newContainer.StartWorkThread();
                this.Charts.Add(newContainer);
                // Takes the middle area from SetClientRectangle, which is an empty rectangle until
                // the first non-zero resize.
                newContainer.ClientRectangle = _MiddleContainerRectangle;
            }
        }
        /// <summary>
        /// Starts empty, so the first non-empty assignment always counts as a change.
        /// </summary>
        private string _ContainerType = string.Empty;
        /// <summary>
        /// 构造
        /// </summary>
        public QM_DefaultView()
        {
            // The cache must exist before any type is set, though InitContainers builds only the
            // tab strip.
            _Containers = new Dictionary<string, QuoteControlBase>(0);
            InitContainers();
        }


        private HTabContainerNew _HTabContainer;
        private void InitContainers()
        {
            // The strip is wired and captioned before it joins Charts.
            _HTabContainer = new HTabContainerNew();
            _HTabContainer.TabButtonStyle = HTabContainerNew.TABNEWSTYLE.TAB_CERTAINSTYLE;
            _HTabContainer.ActiveChangedHandle += new ActiveChanged(_HTabContainer_ActiveChangedHandle);
            InitHTableContainer();
            Charts.Add(_HTabContainer);
        }

        private void InitHTableContainer()
        {
            // Captions are added in list order, so tab i shows the name of _HTabData[i].
            _HTabData = Dc.GetDefaultViewTabData()["DefaultView"];
            List<HButtonItemContainerBase> hButtonItem = new List<HButtonItemContainerBase>(_HTabData.Count);
            for (int i = 0; i < _HTabData.Count; i++)
            {
                HButtonItemTabContainer item = new HButtonItemTabContainer();
                item.Text = _HTabData[i].Name;
                hButtonItem.Add(item);
            }
            _HTabContainer.SetTabCaption(hButtonItem.ToArray());
        }

        /// <summary>
        /// 页面切换
        /// </summary>
        /// <param name="old"></param>
        /// <param name="active"></param>
        private void _HTabContainer_ActiveChangedHandle(int old, int active)
        {
            // Clicks on the tab already shown are ignored. The params stack is updated with false
            // while _ContainerType still holds the old Id, then with true after the switch,
            // carrying the new Id. Data is requested only if the parent CtrlCommon is active.
            if (string.Equals(ContainerType, _HTabData[active].Id, StringComparison.OrdinalIgnoreCase)) { return;}
            UpdateParamsStack(false);
            ContainerType = _HTabData[active].Id;
            ShowCurrentContainer(ParentControl is CtrlCommon && ((CtrlCommon)ParentControl).Active);
            UpdateParamsStack(true);
        }

        public override void ContainerLoadIn(System.Collections.Hashtable param)
        {
            // Without a viewtype entry the stock market view is used; the value is cast directly,
            // so a non-string entry throws.
            if (param.ContainsKey("viewtype"))
            {
                ContainerType = (string)param["viewtype"];
            }
            else
            {
                ContainerType = "StockMarketView";
            }
            // Stays empty only when nothing was selected yet and an empty viewtype is passed,
            // because the setter ignores a value equal to the current one.
            if (string.IsNullOrEmpty(ContainerType))
            {
                return;
            }

            ShowCurrentContainer(ParentControl is CtrlCommon && ((CtrlCommon)ParentControl).Active);
            _CurrentContainer.StartWorkThread();
        }

        public override void ContainerLoadOut()
        {
            // Only the current container needs stopping; hidden ones were stopped when swapped
            // out.
            _CurrentContainer.StopWorkThread();
            _CurrentContainer.CancelSubscribeData();
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            SetClientRectangle();
        }

        #region 重排大小

        private void SetClientRectangle()
        {

            // Zero width or height, as before the first layout, keeps the previous rectangles.
            if (ClientRectangle.Width == 0 || ClientRectangle.Height == 0)
            {
                return;
            }
            // The bottom 21 scaled pixels hold a 1 pixel gap and the 20 pixel strip; with height
            // 600 and no scaling, the middle area is 579 high and the strip runs from Y + 580 to Y
            // + 600.
            _MiddleContainerRectangle = new Rectangle(ClientRectangle.X, ClientRectangle.Y, Width, ClientRectangle.Height - QuoteFontManager.Caculate_Dpi_PX(21));
            _HTabContainer.ClientRectangle = new Rectangle(ClientRectangle.X, _MiddleContainerRectangle.Bottom + QuoteFontManager.Caculate_Dpi_PX(1), Width, QuoteFontManager.Caculate_Dpi_PX(20));

            if (_CurrentContainer != null)
            {
                _CurrentContainer.ClientRectangle = _MiddleContainerRectangle;
            }
        }
        private Rectangle _MiddleContainerRectangle;
        #endregion

        //选择后调用
        private void ShowCurrentContainer(bool request)
        {
            // Re-entering a view resets it: the stock full view refreshes its blocks and main
            // views return to their default view. Data is requested and subscribed only when
            // request is true, so an inactive parent shows the container without loading.
            if (_CurrentContainer is SolveZa.FullView.StockFullViewContainer)
            {
                SolveZa.FullView.StockFullViewContainer stockFullViewContainer = (SolveZa.FullView.StockFullViewContainer)_CurrentContainer;
                stockFullViewContainer.RefreshBlockView();
            }
            else if (_CurrentContainer is QM_BaseMainView)
            {
                ((QM_BaseMainView)_CurrentContainer).SetDefault();//再次进入刷新到默认视图
            }

            if (request)
            {
                _CurrentContainer.RequestData();
                _CurrentContainer.SubscribeData();
            }
        }

        #region 页面堆栈处理
        /// <summary>
        /// 压入或弹出,此方法主要为了判断第一次加载时，焦点设定和之后页面的返回操作下不把相关参数压入堆栈中
        /// </summary>
        /// <param name="pushStack"></param>
        private void UpdateParamsStack(bool pushStack)
        {

            // "viewtype" is the key ContainerLoadIn reads, so the stored entry names the tab to
            // reopen.
            Hashtable param = new Hashtable();
            param.Add("viewtype", _ContainerType);
            if (ParentControl is CtrlCommon)
            {
                ((CtrlCommon)ParentControl).UpdateParamsStack(pushStack, param);
            }
        }

        #endregion
        public override void Dispose()
        {
            // Hidden cached containers are no longer in Charts, so they are disposed here; the
            // cache is cleared only after base.Dispose.
            foreach (QuoteControlBase item in _Containers.Values)
            {
                if (item != _CurrentContainer)
                {
                    item.Dispose();
                }
            }
            base.Dispose();
            _Containers.Clear();
        }
    }
}
