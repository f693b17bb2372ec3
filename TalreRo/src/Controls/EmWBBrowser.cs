using System;
using System.Windows.Forms;
using CefSharp;
using CefSharp.WinForms;

namespace TalreRo.Controls
{
    /// <summary>
    /// 专题网页: the embedded browser that shows the topics mapped to a web page (CommonContant.SpecialCodeToWebMap).
    /// </summary>
    public class EmWBBrowser : UserControl
    {
        private WebView _webView;

        /// <summary>
        /// Creates the browser view (once).
        /// </summary>
        public void CreateWebView()
        {
            if (_webView != null) return;
            _webView = new WebView("about:blank", new BrowserSettings());
            _webView.Dock = DockStyle.Fill;
            Controls.Add(_webView);
        }

        /// <summary>
        /// Opens the address in the view.
        /// </summary>
        public void RefreshWebView(string url)
        {
            CreateWebView();
            _webView.Load(url);
        }

        /// <summary>
        /// Gives the view the size of its panel.
        /// </summary>
        public void SetRec(int width, int height)
        {
            Size = new System.Drawing.Size(width, height);
            if (_webView != null) _webView.Size = Size;
        }
    }
}
