/*
 * Shows a quote table for the user's custom sectors, with a tab strip under it holding one tab per
 * sector from Dc.UserBlock. Tab index i maps to _Blocks[i]: its Key becomes the table's SectorID
 * and its Value becomes the tab caption. Switching tabs retargets the table. While the parent
 * control is active, the switch also redraws the table, requests data and subscribes at once. When
 * the sector list changes, the tabs are rebuilt and the current sector is kept if it still exists,
 * while row selections and element copies from the table are re-raised outward.
 */
using LorreNor;
using SolveZa.Base;
using SolveZa.CommonControls;
using SolveZa.ReportForm;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace SolveZa
{
    /// <summary>
    /// 沙盘行情
    /// </summary>
    class CHSM_QuoteReportContainer : QuoteControlBase
    {
        /// <summary>
        /// Sector key/caption pairs in tab order. This is the list returned by Dc.UserBlock, and
        /// OnCustomBlockUpdated reloads it from there.
        /// </summary>
        List<KeyValuePair<string, string>> _Blocks;

        MarketQuoteReportContainer _ReportContainer;

        /// <summary>
        /// 表格
        /// </summary>
        public MarketQuoteReportContainer ReportContainer { get { return _ReportContainer; } }

        HTabContainerNew htabUserStockContainer;

        public CHSM_QuoteReportContainer()
            :base()
        {
            _Blocks = this.Dc.UserBlock;
            InitContainers();
        }

        private void InitContainers()
        {
            htabUserStockContainer = new HTabContainerNew();
            htabUserStockContainer.DrawTheLastSpliter = true;
            htabUserStockContainer.TabButtonStyle = HTabContainerNew.TABNEWSTYLE.TAB_CERTAINSTYLE;
            var lstTabs = new List<HButtonItemTabContainer>();
            // Precondition: Dc.UserBlock must not be null here, because this loop runs before the
            // null check used for SectorID below.
            foreach (var b in _Blocks)
            {
                var tab = new HButtonItemTabContainer();
                tab.Text = b.Value.ToString();
                lstTabs.Add(tab);
            }
            htabUserStockContainer.SetTabCaption(lstTabs.ToArray());
            htabUserStockContainer.ActiveIndex = 0;
            htabUserStockContainer.HasHideButton = false;
            htabUserStockContainer.ActiveChangedHandle+=new ActiveChanged(htabUserStockContainer_ActiveChangedHandle);

            //初始化表格区域
            _ReportContainer = new MarketQuoteReportContainer(MarketType.LDZS, ReportConfigDefines.Rep_MarketQuote, true, true);
            _ReportContainer.CodeSelectChanged += new SolveZa.ReportForm.CodeSelectChangedHandler(_ReportContainer_CodeSelectChanged);
            _ReportContainer.ReportElementCopy += new SolveZa.ReportForm.SectorElementCopyHandler(_ReportContainer_SectorElementCopy);
            // With no sectors, the strip has no tabs and the table keeps its default SectorID.
            if (_Blocks != null&&_Blocks.Count>0)
                _ReportContainer.SectorID = _Blocks[0].Key;

            Charts.Add(htabUserStockContainer);
            Charts.Add(_ReportContainer);
        }

        /// <summary>
        /// Maps the newly active tab index to a sector key and retargets the table only when that
        /// key is non-empty and differs from the current one.
        /// </summary>
        void htabUserStockContainer_ActiveChangedHandle(int old, int active)
        {
            // Raises OnCustSectorSelected through ParentControl.Invoke so listeners run on its UI
            // thread, before the table is retargeted.
            this.ParentControl.Invoke((Action<int>)((i) =>
                {
                    CustSectorSelected();
                }), new object[] { 0 });
            string activeKey = string.Empty;
            // An index outside _Blocks, such as the -1 passed by OnCustomBlockUpdated when no
            // sectors remain, leaves activeKey empty, and an empty key never changes the table.
            if (_Blocks != null && active >= 0 && active < _Blocks.Count)
                activeKey = _Blocks[active].Key;
            if (_ReportContainer.SectorID != activeKey&&!string.IsNullOrEmpty(activeKey))
            {
                _ReportContainer.SectorID = activeKey;
                // Resets the row selection for the new sector; 0 means no selection, and
                // _ReportContainer_CodeSelectChanged drops it before forwarding.
                _ReportContainer.SelectedCode = 0;
                // An inactive parent only gets the new SectorID stored, and drawing and data
                // traffic wait. The cast requires ParentControl to be a CtrlCommon.
                if (((CtrlCommon)ParentControl).Active)
                {
                    _ReportContainer.DrawReportForm();
                    _ReportContainer.RequestData();
                    _ReportContainer.SubscribeData();
                }
            }
        }
        public event CodeSelectChangedHandler CodeSelectChanged;
        /// <summary>
        /// A code of 0 stands for no selected row and is not passed on.
        /// </summary>
        void _ReportContainer_CodeSelectChanged(int codeSelect)
        {
            if (codeSelect == 0)
                return;
            if (CodeSelectChanged != null)
                CodeSelectChanged(codeSelect);
        }

        public event SectorElementCopyHandler SectorElementCopy;
        void _ReportContainer_SectorElementCopy(List<int> unicode)
        {
            if (SectorElementCopy != null)
                SectorElementCopy(unicode);
        }

        public event EventHandler OnCustSectorSelected;
        private void CustSectorSelected()
        {
            if (OnCustSectorSelected != null)
            {
                OnCustSectorSelected(this, null);
            }
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            // A zero-sized client area would give the table a negative height of -19, so layout
            // waits until a real size arrives.
            if (ClientRectangle.Width == 0 || ClientRectangle.Height == 0)
                return;

            // The table takes all but the bottom 19 px and the tab strip takes the last 18,
            // leaving a 1 px gap. For example, with Y 0 and height 300, the table is 281 px tall
            // from Y 0 and the strip is 18 px tall from Y 282.
            _ReportContainer.ClientRectangle = new Rectangle(ClientRectangle.X, ClientRectangle.Y, ClientRectangle.Width, ClientRectangle.Height - 19);
            htabUserStockContainer.ClientRectangle = new System.Drawing.Rectangle(ClientRectangle.X, ClientRectangle.Y + ClientRectangle.Height - 18, ClientRectangle.Width, 18);

            base.OnSizeChanged(e);
        }

        /// <summary>
        /// Rebuilds the tabs from the current Dc.UserBlock and looks for the tab whose key matches
        /// the table's SectorID.
        /// </summary>
        public override void OnCustomBlockUpdated()
        {
            _Blocks = this.Dc.UserBlock;
            int selIndex = -1;
            List<HButtonItemTabContainer> lstTabs;
            lstTabs = new List<HButtonItemTabContainer>();
            for (int i = 0; i < _Blocks.Count; i++)
            {
                var tab = new HButtonItemTabContainer();
                tab.Text = _Blocks[i].Value.ToString();
                lstTabs.Add(tab);

                if (_Blocks[i].Key.Equals(_ReportContainer.SectorID))
                    selIndex = i;
            }
            htabUserStockContainer.SetTabCaption(lstTabs.ToArray());
            // If the shown sector still exists, only the tab highlight moves to its new index.
            if (selIndex != -1)
                htabUserStockContainer.SetIndexOnly(selIndex);
            else
            {
                // Otherwise the first tab is selected and the change handler is called directly
                // with old index -1, which retargets the table to the first sector.
                htabUserStockContainer.SetIndexOnly(0);
                htabUserStockContainer_ActiveChangedHandle(-1, 0);
                CustSectorSelected();
            }
            base.OnCustomBlockUpdated();
        }
        public override void OnCustomBlockElementUpdated(string blockId, List<string> lstUpdCodes, List<string> lstDelCodes)
        {
            // Only an active view that shows the changed sector reloads. The sector's member cache
            // is refreshed first so the request covers the updated codes.
            if (((CtrlCommon)this.ParentControl).Active&&_ReportContainer.SectorID == blockId)
            {
                _ReportContainer.RefreshSectorElementCache();
                _ReportContainer.RequestData();
            }
            base.OnCustomBlockElementUpdated(blockId, lstUpdCodes, lstDelCodes);
        }

        public override void Dispose()
        {
            // Dropping all subscribers releases references to outside listeners before the base
            // class is disposed.
            CodeSelectChanged = null;
            SectorElementCopy = null;
            OnCustSectorSelected = null;
            _Blocks.Clear();
            _Blocks = null;
            base.Dispose();
        }
    }
}
