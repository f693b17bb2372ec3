using System.Windows.Forms;
using CefSharp;
using CefSharp.WinForms;

namespace LorreLio
{
    /// <summary>
    /// 网页窗口的内容：内嵌浏览器显示地址为url的网页，网页脚本可调用的外部对象为WebViewExternalObject。
    /// 由CyriTo.WebViewService按名称创建(构造参数url)，再调用CreateWebView
    /// </summary>
    public class EMWebView : UserControl
    {
        private readonly string url;
        private readonly IWebViewExternalObject externalObject;
        private WebView webView;

        public EMWebView(string url)
        {
            this.url = url;
            this.externalObject = OwWebViewCommon.GetWebViewExternalObject();
        }

        /// <summary>
        /// 建立浏览器并打开网页(只建一次)
        /// </summary>
        public void CreateWebView()
        {
            if (webView != null)
            {
                return;
            }
            OwWebViewCommon.RegisterJsObject("external", externalObject);
            webView = new WebView(url, new BrowserSettings());
            webView.Dock = DockStyle.Fill;
            this.Controls.Add(webView);
        }
    }
}
