/*
 * Wraps a quote-main control that fills the view and relays its events to the host. Title changes
 * go to the app control base, parameter updates go to the view loader, and copied report elements
 * become the loader's current block stocks. Load-in deactivates the control, reloads it with the
 * parameters, marks it as created and redraws it on the UI thread. Load-out unloads the control
 * and then saves the customer report configuration.
 */
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SolveZa.QuoteMain;
using SolveZa;
using LorreNor;
using SolveZa.Base;
namespace AlnoRa
{
    public class QuoteMainView : QuoteBaseView
    {
        private SolveZa.QuoteMain.CtrlQuoteMain _CtrlQuoteMain;

        private System.ComponentModel.IContainer components = null;

        public QuoteMainView()
        {
            InitializeComponent();
            // These subscriptions are the only route by which the control's parameter, copy and
            // title changes reach the host.
            _CtrlQuoteMain.OnUpdateParamsStack += new CtrlCommon.UpdateParametersHandle(_CtrlQuoteMain_UpdateParamsStack);
            _CtrlQuoteMain.OnReportElementCopy += new SolveZa.Base.CtrlCommon.ReportElementCopyHandler(_CtrlQuoteMain_ReportElementCopy);
            _CtrlQuoteMain.OnSetPageTitle += new CtrlCommon.SetPageTilteHandler(_CtrlQuoteMain_OnSetPageTitle);
        }

        private void _CtrlQuoteMain_OnSetPageTitle(string title)
        {
            // Without an app control base the title is dropped silently.
            if (AppControlBase != null)
            {
                AppControlBase.SetPageTitle(GetControlBaseHandle(), title);
            }
        }

        private void _CtrlQuoteMain_ReportElementCopy(List<int> unicode)
        {
            ViewLoader.CurrentBlockStocks = unicode;
        }



        public override void OnViewLoadIn(Hashtable parameters)
        {
            // A control left active from an earlier load is switched off before it is reloaded
            // with the new parameters.
            if (_CtrlQuoteMain.Active)
                _CtrlQuoteMain.Active = false;

            _CtrlQuoteMain.CtrlLoadIn(parameters);
            base.OnViewLoadIn(parameters);
            // The control is flagged as created only after both its own load-in and the base
            // load-in have run.
            _CtrlQuoteMain.IsInstanceCreated = true;

            CtrlCommon.SafeDrawAll safedraw = new CtrlCommon.SafeDrawAll(_CtrlQuoteMain.InvalidateAll);
            // Invoke needs a window handle and runs InvalidateAll on the thread that owns it;
            // before the handle exists, the redraw is skipped.
            if (this.IsHandleCreated)
            {
                this.Invoke(safedraw);
            }
        }
        public override void OnViewLoadOut()
        {
            _CtrlQuoteMain.CtrlLoadOut();
            // The customer configuration is saved after the control has unloaded, so it reflects
            // the control's final state.
            ReportConfigMananger.GetInstance().SaveCustomerConfig();
            base.OnViewLoadOut();
        }

        void _CtrlQuoteMain_UpdateParamsStack(bool pushStack, Hashtable param)
        {
            // The control raises (pushStack, param), while the loader takes them in the opposite
            // order.
            ViewLoader.UpdateParameters(param, pushStack);
        }

        protected override void SetPageTitle()
        {
            base.SetPageTitle();
        }

        internal void SetMultiStockCodeFromKeyBoard(int code)
        {
            _CtrlQuoteMain.SetMultiStockCodeFromKeyBoard(code);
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
            this._CtrlQuoteMain = new SolveZa.QuoteMain.CtrlQuoteMain();
            this.SuspendLayout();
            // 
            // _CtrlQuoteMain
            // 
            this._CtrlQuoteMain.BackColor = System.Drawing.Color.DarkRed;
            this._CtrlQuoteMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this._CtrlQuoteMain.Location = new System.Drawing.Point(0, 0);
            this._CtrlQuoteMain.Name = "_CtrlQuoteMain";
            this._CtrlQuoteMain.Size = new System.Drawing.Size(316, 318);
            this._CtrlQuoteMain.TabIndex = 0;
            // 
            // QuoteMainView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._CtrlQuoteMain);
            this.Name = "QuoteMainView";
            this.Size = new System.Drawing.Size(316, 318);
            this.ResumeLayout(false);

        }
    }
}
