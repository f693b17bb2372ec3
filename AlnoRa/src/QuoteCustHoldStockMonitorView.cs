/*
 * Hosts a hold-stock monitor control that fills the view, and keeps two values, the custom block
 * id and the selected code, in step with the view loader's parameters. When the control reports a
 * new sector id, the id is stored and the parameters are sent with pushStack set to true. When the
 * control reports a new selected code, they are sent with pushStack set to false. On load-in, a
 * "custblockid" parameter, if present, replaces the stored id, and the control receives the stored
 * code and block before the base load-in runs. Load-out marks the control inactive.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using SolveZa;
using LorreNor;
using SolveZa.Controls;
using SolveZa.CommonControls;

namespace AlnoRa
{
    public class QuoteCustHoldStockMonitorView : QuoteBaseView
    {
        private SolveZa.Controls.CtrlCustHoldStockMonitor _holdStockMonitor;
        /// <summary>
        /// Stays 0 until the control's first selection event, so a load-in before any selection
        /// passes 0 to the control.
        /// </summary>
        private int _CodeSelected = 0;
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Stays empty until a sector change or load-in parameters supply an id; it is the value
        /// written under "custblockid".
        /// </summary>
        private string _CustBlockID = string.Empty;

        public QuoteCustHoldStockMonitorView()
        {
            InitializeComponent();
            _holdStockMonitor = new CtrlCustHoldStockMonitor();
            _holdStockMonitor.Dock = DockStyle.Fill;
            // All three control events are wired before the control is added, so no event from the
            // control is missed once it is shown.
            _holdStockMonitor.CustStockSectorIdChanged += new CustStockIdChangedHandler(QuoteBlockMonitorView_CustStockSectorIdChanged);
            _holdStockMonitor.ReportCodeSelectChanged += new SolveZa.ReportForm.CodeSelectChangedHandler(QuoteBlockMonitorView_ReportCodeSelectChanged);
            _holdStockMonitor.SectorElementCopy += new SolveZa.ReportForm.SectorElementCopyHandler(MarketQuoteReport_SectorElementCopy);
            this.Controls.Add(_holdStockMonitor);
        }

        private void QuoteBlockMonitorView_CustStockSectorIdChanged(string sectorid)
        {
            _CustBlockID = sectorid;
            // A sector change sends the parameters with pushStack set to true.
            UpdateParameters(true);
        }
        private void QuoteBlockMonitorView_ReportCodeSelectChanged(int codeSelect)
        {
            _CodeSelected = codeSelect;
            // A selection change sends the same two parameters but with pushStack set to false.
            UpdateParameters(false);
        }

        private void MarketQuoteReport_SectorElementCopy(List<int> unicode)
        {
            // The list from the control is assigned to the loader as it is, with no copy made
            // here.
            ViewLoader.CurrentBlockStocks = unicode;
        }

        void _holdStockMonitor_OnModelViewChanged(object sender, EventArgs e)
        {
            HButtonItemTabContainer tabcontainer = (HButtonItemTabContainer)sender;
            UpdateParameters(true);

        }

        protected override void SetPageTitle()
        {
            string title = "自选股监控";

            if (AppControlBase != null)
            {
                AppControlBase.SetPageTitle(GetControlBaseHandle(), title);
            }
        }

        public override void OnViewLoadIn(Hashtable parameters)
        {
            // With the key absent, the id from an earlier sector change or load-in is kept and
            // reloaded.
            if (parameters.ContainsKey("custblockid"))
            {
                _CustBlockID = (string)parameters["custblockid"];
            }

            // The code is set before SetUserStockData, so the control has the last recorded
            // selection when it loads the block's data.
            _holdStockMonitor.ReportContainerSelectedCode = this._CodeSelected;
            _holdStockMonitor.SetUserStockData(_CustBlockID);
            base.OnViewLoadIn(parameters);

        }
        public override void OnViewLoadOut()
        {
            _holdStockMonitor.Active = false;
            base.OnViewLoadOut();
        }

        public override void OnInstanceCreated()
        {
            _holdStockMonitor.IsInstanceCreated = true;
            base.OnInstanceCreated();
        }

        /// <summary>
        /// Both handlers rebuild this two-entry table from the fields; of its keys only
        /// "custblockid" is read back by OnViewLoadIn.
        /// </summary>
        private void UpdateParameters(bool pushStack)
        {
            Hashtable hs = new Hashtable();

            hs.Add("custblockid", this._CustBlockID);
            hs.Add("codeselected", this._CodeSelected);
            ViewLoader.UpdateParameters(hs, pushStack);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }
    }
}
