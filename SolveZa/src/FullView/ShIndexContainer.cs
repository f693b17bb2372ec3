/*
 * Shows a four-tab strip of index names above a single trend chart, and changes the chart's code
 * when the active tab changes. The constructor builds the tab data, the captions and the first
 * chart. OnSizeChanged stacks the strip, RowHeight tall, over the chart. On a tab switch,
 * HTab_ActiveChangedHandle maps the tab index to an id through _hTabData and the id to a code
 * through GetCurrentCode. It then either retargets the existing chart with SetCode or, if there is
 * no chart, builds one with SetCurrentControl.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using LorreNor;
using DalsaVexDataIO;
using SolveZa.Base;
using SolveZa.CommonControls;
using SolveZa.FullView;
using SolveZa.TrendWidgets;
namespace SolveZa.FullView
{
    internal class ShIndexContainer : QuoteControlBase
    {
        HTabContainerNew _hTab;
        /// <summary>
        /// Holds the tab ids in display order. The active tab index is used directly as an index
        /// into this list, so the list must hold one entry per caption, in the same order.
        /// </summary>
        List<TabData> _hTabData;
        /// <summary>
        /// The single trend chart shown under the tabs; it is reused across tabs rather than
        /// replaced.
        /// </summary>
        QuoteControlBase _currentControl;
        /// <summary>
        /// Holds the charts built by SetCurrentControl, keyed by tab id; Dictionary.Add throws if
        /// the same id is added twice.
        /// </summary>
        Dictionary<string, QuoteControlBase> _containerControls;

        public ShIndexContainer()
        {
            // The capacity of 6 is only a hint; four entries are added below.
            _hTabData = new List<TabData>(6);
            TabData data1 = new TabData();
            data1.Id = "shindex";
            data1.Index = 0;
            data1.Name = "上证指数";
            TabData data2 = new TabData();
            data2.Id = "hs300index";
            data2.Index = 1;
            data2.Name = "沪深300";
            TabData data3 = new TabData();
            data3.Id = "sh50index";
            data3.Index = 2;
            data3.Name = "上证50";
            TabData data4 = new TabData();
            data4.Id = "shbindex";
            data4.Index = 3;
            data4.Name = "B股指数";

            _hTabData.Add(data1);
            _hTabData.Add(data2);
            _hTabData.Add(data3);
            _hTabData.Add(data4);
            // The caption order must match _hTabData, because the handler uses the tab index to
            // look up the id.
            HButtonItemContainerBase[] captions = new HButtonItemContainerBase[]
                {
                    new HButtonItemTabContainer(){Text = "上证指数"},
                    new HButtonItemTabContainer(){Text = "沪深300"},
                    new HButtonItemTabContainer(){Text = "上证50"},
                    new HButtonItemTabContainer(){Text = "B股指数",DrawBackSpliterLine = false}
                };

            _hTab = new HTabContainerNew();
            _hTab.TabButtonStyle = HTabContainerNew.TABNEWSTYLE.TAB_WithBottomLine;
            _hTab.SetTabCaption(captions);
            // Tab 0 starts active, matching the shindex chart created below.
            _hTab.ActiveIndex = 0;
            _hTab.ActiveChangedHandle += HTab_ActiveChangedHandle;

            // This must exist before SetCurrentControl runs, because SetCurrentControl adds the
            // new chart to it.
            _containerControls = new Dictionary<string, QuoteControlBase>();

            // The strip is added before the chart. SetCurrentControl has to run first so that
            // _currentControl is not null when it is added to Charts.
            Charts.Add(_hTab);
            SetCurrentControl("shindex");
            Charts.Add(_currentControl);

            

        }

        protected override void OnSizeChanged(System.EventArgs e)
        {
            // The strip takes the top RowHeight pixels and the chart takes the rest. With Height
            // 300 and RowHeight 24, the chart starts 24 px lower and is 276 px tall.
            _hTab.ClientRectangle = new Rectangle(ClientRectangle.X, ClientRectangle.Y, ClientRectangle.Width, RowHeight);
            if (_currentControl != null)
            {
                _currentControl.ClientRectangle = new
                 Rectangle(ClientRectangle.X, ClientRectangle.Y + RowHeight, ClientRectangle.Width, ClientRectangle.Height - RowHeight);
            }
            base.OnSizeChanged(e);
        }
        /// <summary>
        /// Builds a new trend chart for a tab id, sets its code, makes it current and records it in
        /// _containerControls. Every case uses the same factory arguments and differs only in code
        /// and key. An unknown id leaves _currentControl unchanged.
        /// </summary>
        void SetCurrentControl(string id)
        {
            switch (id)
            {
                case "shindex":
                    _currentControl = CreateTrendContainerInstance.CreateTrendInstance(MarketType.MkCSI, 2, true, true, true, false, false, false, true, false);
                    // ParentControl is copied at creation time, so the chart gets whatever parent
                    // this container has at that moment.
                    _currentControl.ParentControl = ParentControl;
                    (_currentControl as TrendContainer).JumpAfterDoubleClick = true;
                    _currentControl.SetCode(1000158679);
                    _containerControls.Add("shindex", _currentControl);
                    break;
                case "hs300index":
                    _currentControl = CreateTrendContainerInstance.CreateTrendInstance(MarketType.MkCSI, 2, true, true, true, false, false, false, true, false);
                    _currentControl.ParentControl = ParentControl;
                    (_currentControl as TrendContainer).JumpAfterDoubleClick = true;
                    _currentControl.SetCode(1000157500);
                    _containerControls.Add("hs300index", _currentControl);
                    break;
                case "sh50index":
                    _currentControl = CreateTrendContainerInstance.CreateTrendInstance(MarketType.MkCSI, 2, true, true, true, false, false, false, true, false);
                    _currentControl.ParentControl = ParentControl;
                    (_currentControl as TrendContainer).JumpAfterDoubleClick = true;
                    _currentControl.SetCode(1000158550);
                    _containerControls.Add("sh50index", _currentControl);
                    break;
                case "shbindex":
                    _currentControl = CreateTrendContainerInstance.CreateTrendInstance(MarketType.MkCSI, 2, true, true, true, false, false, false, true, false);
                    _currentControl.ParentControl = ParentControl;
                    (_currentControl as TrendContainer).JumpAfterDoubleClick = true;
                    _currentControl.SetCode(1000158681);
                    _containerControls.Add("shbindex", _currentControl);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Must return the same code that SetCurrentControl passes for each id; an unknown id gives
        /// 0.
        /// </summary>
        int GetCurrentCode(string tabid)
        {
            switch (tabid)
            {
                case "shindex":
                    return 1000158679;
                case "hs300index":
                    return 1000157500;
                case "sh50index":
                    return 1000158550;
                case "shbindex":
                    return 1000158681;
            }
            return 0;
        }

        /// <summary>
        /// The old index is not used; only the newly active index decides the chart's code.
        /// </summary>
        void HTab_ActiveChangedHandle(int old, int active)
        {
            string tabid = _hTabData[active].Id;
            int code = GetCurrentCode(tabid);
            if (_currentControl == null)
            {
                SetCurrentControl(tabid);
            }
            else
            {
                // The existing chart is retargeted in place through the two-argument SetCode
                // rather than rebuilt, so one control serves all four tabs.
                _currentControl.SetCode(code, true);
            }
            // A repaint is requested after either path so that the strip and the chart both
            // redraw.
            InvalidateRegion(this);


        }
        /// <summary>
        /// Entries in _containerControls are only cleared here, not disposed one by one; the
        /// current chart is disposed through _currentControl.
        /// </summary>
        public override void Dispose()
        {
            if (_hTabData != null)
            {
                _hTabData.Clear();
                _hTabData = null;
            }
            if (_currentControl != null)
            {
                _currentControl.Dispose();
                _currentControl = null;
            }
            if (_hTab != null)
            {
                _hTab.Dispose();
                _hTab = null;
            }
            if (_containerControls != null)
            {
                _containerControls.Clear();
                _containerControls = null;
            }
            base.Dispose();
        }
    }
}
