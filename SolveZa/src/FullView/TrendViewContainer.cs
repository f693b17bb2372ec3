/*
 * Shows one index trend chart below a row of six tabs. The constructor builds _hTabData and the
 * tab button captions in the same order, so a tab's index picks its entry in _hTabData. A trend
 * control is built only for the first tab, "ifindex". Switching tabs maps the tab's id to a code
 * through GetCurrentCode and calls SetCode(code, true) on that same control instead of creating a
 * new one. OnSizeChanged gives the tabs the top row of height RowHeight and gives the chart the
 * rest of the area.
 */
using SolveZa.CommonControls;
using DalsaVexDataIO;
using System;
using System.Collections.Generic;
using System.Drawing;

namespace SolveZa.FullView
{
    /// <summary>
    /// 指数走势图块
    /// </summary>
    class TrendViewContainer : SolveZa.Base.QuoteControlBase
    {
        /// <summary>
        /// The tab strip drawn in the top row; its ActiveChangedHandle event drives the switch
        /// between indexes.
        /// </summary>
        HTabContainerNew _hTab;

        /// <summary>
        /// A list position must equal the matching button's index in param, because
        /// HTab_ActiveChangedHandle reads _hTabData[active] directly.
        /// </summary>
        List<TabData> _hTabData;

        //缓存当前的选项卡控件
        SolveZa.Base.QuoteControlBase _currentControl;
        //key为id的控件字典
        Dictionary<string, SolveZa.Base.QuoteControlBase> _containerControls;

        public TrendViewContainer()
        {
            _hTabData = new List<TabData>(6);
            // Each Index value equals the entry's list position, and each Id must match a case in
            // SetCurrentControl and GetCurrentCode.
            this._hTabData.Add(new TabData { Id = "ifindex", Index = 0, Name = "期指" });
            this._hTabData.Add(new TabData { Id = "hsindex", Index = 1, Name = "恒指" });
            this._hTabData.Add(new TabData { Id = "dindex", Index = 2, Name = "道指" });
            this._hTabData.Add(new TabData { Id = "nindex", Index = 3, Name = "纳指" });
            this._hTabData.Add(new TabData { Id = "fsindex", Index = 4, Name = "富时" });
            this._hTabData.Add(new TabData { Id = "rindex", Index = 5, Name = "日经" });

            var param = new SolveZa.CommonControls.HButtonItemContainerBase[6];
            param[0] = new SolveZa.CommonControls.HButtonItemTabContainer() { Text = "期指" };
            param[1] = new SolveZa.CommonControls.HButtonItemTabContainer() { Text = "恒指" };
            param[2] = new SolveZa.CommonControls.HButtonItemTabContainer() { Text = "道指" };
            param[3] = new SolveZa.CommonControls.HButtonItemTabContainer() { Text = "纳指" };
            param[4] = new SolveZa.CommonControls.HButtonItemTabContainer() { Text = "富时" };
            // The last button has no splitter line behind it, since no button follows it.
            param[5] = new SolveZa.CommonControls.HButtonItemTabContainer() { Text = "日经", DrawBackSpliterLine = false };

            _hTab = new SolveZa.CommonControls.HTabContainerNew();
            _hTab.TabButtonStyle = HTabContainerNew.TABNEWSTYLE.TAB_WithBottomLine;            
            _hTab.SetTabCaption(param);
            // ActiveIndex is set before the handler is attached on the next line, so the handler
            // cannot run for this first selection.
            _hTab.ActiveIndex = 0;
            _hTab.ActiveChangedHandle += new SolveZa.CommonControls.ActiveChanged(HTab_ActiveChangedHandle);
            _containerControls = new Dictionary<string, SolveZa.Base.QuoteControlBase>();
            Charts.Add(_hTab);
            // SetCurrentControl assigns _currentControl, so it must run before the next line adds
            // that control to Charts.
            SetCurrentControl("ifindex");
            Charts.Add(_currentControl);
        }

        /// <summary>
        /// Worked example: with ClientRectangle (0,0,400,300) and RowHeight 20, the tabs get
        /// (0,0,400,20) and the chart gets (0,20,400,280). Both rectangles are set before
        /// base.OnSizeChanged runs.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            //设置tab控件的位置
            this._hTab.ClientRectangle = new Rectangle(ClientRectangle.X, ClientRectangle.Y, ClientRectangle.Width, this.RowHeight);
            //设置控件的坐标
            if (this._currentControl != null)
                this._currentControl.ClientRectangle = new Rectangle(ClientRectangle.X, ClientRectangle.Y + this.RowHeight, ClientRectangle.Width, ClientRectangle.Height - this.RowHeight);

            base.OnSizeChanged(e);
        }

        /// <summary>
        /// Each case creates a trend control for its market type, with the same remaining
        /// arguments. It copies this container's ParentControl, turns on the jump after a double
        /// click, sets the index code and stores the control in _containerControls under the id. An
        /// id with no case leaves _currentControl unchanged. Calling twice with the same id throws,
        /// because Dictionary.Add rejects a duplicate key.
        /// </summary>
        private void SetCurrentControl(string id)
        {
            switch (id)
            {
                case "ifindex":
                    _currentControl = SolveZa.TrendWidgets.CreateTrendContainerInstance.CreateTrendInstance(LorreNor.MarketType.IndexFuture, 2, true, true, true, false, false, false, true, false);
                    _currentControl.ParentControl = this.ParentControl;
                    (_currentControl as SolveZa.TrendWidgets.TrendContainer).JumpAfterDoubleClick = true;
                    _currentControl.SetCode(1000141996);
                    _containerControls.Add("ifindex", _currentControl);
                    break;
                case "hsindex":
                    _currentControl = SolveZa.TrendWidgets.CreateTrendContainerInstance.CreateTrendInstance(LorreNor.MarketType.HKIndex, 2, true, true, true, false, false, false, true, false);
                    _currentControl.ParentControl = this.ParentControl;
                    (_currentControl as SolveZa.TrendWidgets.TrendContainer).JumpAfterDoubleClick = true;
                    _currentControl.SetCode(1000163977);
                    _containerControls.Add("hsindex", _currentControl);
                    break;
                case "dindex":
                    _currentControl = SolveZa.TrendWidgets.CreateTrendContainerInstance.CreateTrendInstance(LorreNor.MarketType.USIndex, 2, true, true, true, false, false, false, true, false);
                    _currentControl.ParentControl = this.ParentControl;
                    (_currentControl as SolveZa.TrendWidgets.TrendContainer).JumpAfterDoubleClick = true;
                    _currentControl.SetCode(1000163972);
                    _containerControls.Add("dindex", _currentControl);
                    break;
                case "nindex":
                    _currentControl = SolveZa.TrendWidgets.CreateTrendContainerInstance.CreateTrendInstance(LorreNor.MarketType.USIndex, 2, true, true, true, false, false, false, true, false);
                    _currentControl.ParentControl = this.ParentControl;
                    (_currentControl as SolveZa.TrendWidgets.TrendContainer).JumpAfterDoubleClick = true;
                    _currentControl.SetCode(1000163978);
                    _containerControls.Add("nindex", _currentControl);
                    break;
                case "fsindex":
                    _currentControl = SolveZa.TrendWidgets.CreateTrendContainerInstance.CreateTrendInstance(LorreNor.MarketType.EuropeIndex, 2, true, true, true, false, false, false, true, false);
                    _currentControl.ParentControl = this.ParentControl;
                    (_currentControl as SolveZa.TrendWidgets.TrendContainer).JumpAfterDoubleClick = true;
                    _currentControl.SetCode(1000163974);
                    _containerControls.Add("fsindex", _currentControl);
                    break;
                case "rindex":
                    _currentControl = SolveZa.TrendWidgets.CreateTrendContainerInstance.CreateTrendInstance(LorreNor.MarketType.AsiaIndex, 2, true, true, true, false, false, false, true, false);
                    _currentControl.ParentControl = this.ParentControl;
                    (_currentControl as SolveZa.TrendWidgets.TrendContainer).JumpAfterDoubleClick = true;
                    _currentControl.SetCode(1000163984);
                    _containerControls.Add("rindex", _currentControl);
                    break;
            }
        }

        /// <summary>
        /// Returns the same codes that SetCurrentControl sets for each id, so the two switches must
        /// be changed together. An unknown id gives 0.
        /// </summary>
        private int GetCurrentCode(string tabid)
        {
            switch (tabid)
            {
                case "ifindex":
                    return 1000141996;
                case "hsindex":
                    return 1000163977;
                case "dindex":
                    return 1000163972;
                case "nindex":
                    return 1000163978;
                case "fsindex":
                    return 1000163974;
                case "rindex":
                    return 1000163984;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Example: choosing tab 3 reads "nindex", maps it to 1000163978 and calls
        /// SetCode(1000163978, true) on the existing control. An active value outside 0 to 5 throws
        /// when _hTabData is indexed.
        /// </summary>
        private void HTab_ActiveChangedHandle(int old, int active)
        {
            string id = _hTabData[active].Id;
            int code = GetCurrentCode(id);

            // A new control is built only when none exists. Otherwise the current control is
            // reused, and only its code changes.
            if (this._currentControl == null)
            {
                SetCurrentControl(id);
            }
            else
            {
                this._currentControl.SetCode(code, true);
            }
            
            // Repaints the whole container, tabs and chart, after the switch.
            InvalidateRegion(this);
        }

        /// <summary>
        /// Disposes the current control and the tab strip, then clears and drops both collections.
        /// Controls held in _containerControls are cleared from the dictionary, not disposed here.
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
