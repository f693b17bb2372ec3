/*
 * Hosts an F10WebBrowser page for the current security inside the parent control. A code change
 * creates the browser once, wires its key event and builds its web view, then SetContent either
 * adds it to ParentControl at this control's position with the page from Url or, if it is already
 * there, just reloads that page. Escape and Backspace pressed inside the page are sent back to the
 * selected module as WM_KEYDOWN messages queued on the main form's thread. Remove detaches the
 * browser but keeps it for reuse; Dispose releases it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SolveZa;
using SolveZa.Base;
using System.Drawing;
using CyriTo;
using LorreNor;
using DalsaVexDataCore;

namespace SolveZa.F10
{
    //NOTE:F9依托
    class F9Container : QuoteControlBase
    {
        /// <summary>
        /// Windows message id passed to SendMessage so the module receives the forwarded key as an
        /// ordinary key press.
        /// </summary>
        private const int WM_KEYDOWN = 0x0100;

        private F10WebBrowser _webBrowser = null;
        /// <summary>
        /// Cached page path; it holds the default path until a non-zero Code replaces it, and it is
        /// recomputed on every Url read while Code is non-zero.
        /// </summary>
        private string _lastUrl = string.Empty;
        IApp app = ServiceHelper.GetService<IApp>();
        
        public F9Container()
        {
            
        }

        public void SetContent()
        {
            // Nothing can be shown until OnCodeChanged has created the browser.
            if (_webBrowser == null || string.IsNullOrEmpty(Url))
            {
                return;
            }

            // On first display the browser is positioned and sized over this control's area before
            // it is added, so later calls only need to reload.
            if (!ParentControl.Controls.Contains(_webBrowser))
            {
                this._webBrowser.Location = new Point(this.Left, this.Top);
                _webBrowser.Size = new Size(this.ClientRectangle.Width, this.ClientRectangle.Height);
                _webBrowser.RefreshWebView(Url);
                ParentControl.Controls.Add(_webBrowser);
            }
            else
            {
                _webBrowser.RefreshWebView(Url);
            }

        }

        public delegate void DelegateSendMessage(int code);
        private void F9SendMessage(int code)
        {
            if (app != null && app.MainForm != null)
            {
                CastleServiceHelper.SendMessage(app.SelectedModule.Handle, WM_KEYDOWN, code, 0);
            }
        }

        /// <summary>
        /// Only Escape and Backspace are forwarded, and only when the parent is a stock quote
        /// control; BeginInvoke queues the send onto the main form's message loop without waiting
        /// for it.
        /// </summary>
        private void _webBrowser_WebKeyDown(int code)
        {
            if (code == (int)Keys.Escape || (code == (int)Keys.Back))
            {
                if (ParentControl is SolveZa.Controls.CtrlQuoteStock)
                {
                    DelegateSendMessage a = new DelegateSendMessage(F9SendMessage);
                    app.MainForm.BeginInvoke(a, code);
                }
            }
        }

        /// <summary>
        /// 展示F10界面的URL地址
        /// </summary>
        private string Url
        {
            get
            {
                if (_lastUrl == string.Empty)
                {
                    _lastUrl = "/f10_v2/OperationsRequired.aspx";
                }
                // With a code set, the path comes from F9Uitlity.GetPathHide, and the returned
                // psName is discarded.
                if (Code != 0)
                {
                    string psName = "";
                    _lastUrl = F9Uitlity.GetPathHide(Code,  out psName);
                }
                return _lastUrl;
            }
        }

        protected override void OnCodeChanged()
        {
            base.OnCodeChanged();

            // The browser is built only once; later code changes reuse it and only reload the
            // page.
            if (_webBrowser == null)
            {
                this._webBrowser = new F10WebBrowser();
                this._webBrowser.BackColor = Color.Black;
                this._webBrowser.Location = new Point(0, 0);
                this._webBrowser.Size = new Size(this.ClientRectangle.Width, this.ClientRectangle.Height);
                this._webBrowser.WebKeyDown += _webBrowser_WebKeyDown;
                this._webBrowser.CreateWebView();
            }
            
            SetContent();
            
            InvalidateRegion(this);
        }

        /// <summary>
        /// The browser instance is kept, so a later SetContent can add it back and reload it.
        /// </summary>
        public void Remove()
        {
            if (_webBrowser != null)
            {
                if (ParentControl.Controls.Contains(_webBrowser))
                {
                    ParentControl.Controls.Remove(_webBrowser);
                }
            }
        }

        /// <summary>
        /// The field is nulled after disposal so that SetContent and Remove skip the disposed
        /// browser.
        /// </summary>
        public override void Dispose()
        {
            if (_webBrowser != null)
            {
                _webBrowser.Dispose();
                _webBrowser = null;
            }
            base.Dispose();
        }

    }
}
