using System.Windows.Forms;
using CefSharp;
using CefSharp.WinForms;

namespace SolveZa.F10
{
    /// <summary>
    /// F9/F10 页面的浏览器控件：CreateWebView 建好内嵌浏览器，RefreshWebView 打开一个地址（同一地址不重复打开）
    /// </summary>
    public class F10WebBrowser : UserControl
    {
        private WebView _webView;
        private string _url = string.Empty;

        /// <summary>建内嵌浏览器（只建一次）</summary>
        public void CreateWebView()
        {
            if (_webView != null)
            {
                return;
            }
            _webView = new WebView(string.IsNullOrEmpty(_url) ? "about:blank" : _url, new BrowserSettings()) { Dock = DockStyle.Fill };
            Controls.Add(_webView);
        }

        /// <summary>打开 url</summary>
        public void RefreshWebView(string url)
        {
            if (string.IsNullOrEmpty(url) || url == _url)
            {
                return;
            }
            _url = url;
            CreateWebView();
            _webView.Load(url);
        }
    }
}
