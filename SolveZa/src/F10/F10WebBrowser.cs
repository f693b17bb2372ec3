using System.Windows.Forms;
using CefSharp;
using CefSharp.WinForms;

namespace SolveZa.F10
{
    /// <summary>
    /// F9/F10 页面的浏览器控件：CreateWebView 建好内嵌浏览器，RefreshWebView 打开一个地址（同一地址不重复打开）
    /// </summary>
    public class F10WebBrowser : UserControl, IKeyboardHandler
    {
        public delegate void WebKeyDownEventHandler(int code);

        /// <summary>页面里按下一个键（code 为键码）</summary>
        public event WebKeyDownEventHandler WebKeyDown;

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
            _webView.KeyboardHandler = this;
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

        /// <summary>把页面里按下的键交给 WebKeyDown；键仍留给页面</summary>
        public bool OnKeyEvent(IWebBrowser browser, KeyType type, int code, int modifiers, bool isSystemKey, bool isAfterJavaScript)
        {
            WebKeyDownEventHandler handler = WebKeyDown;
            if (type == KeyType.RawKeyDown && handler != null)
            {
                handler(code);
            }
            return false;
        }
    }
}
