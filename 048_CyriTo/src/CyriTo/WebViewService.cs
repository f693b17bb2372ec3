using System;
using System.Reflection;
using System.Windows.Forms;

namespace CyriTo
{
    public class WebViewService: IWebViewService
    {
        Assembly EMWebBrowserAssembly;
        Type webViewType;

        public WebViewService()
        {
            // The browser assembly is loaded by name when the service is constructed, so a missing
            // assembly fails here.
            EMWebBrowserAssembly = Assembly.Load("LorreLio");
            webViewType = EMWebBrowserAssembly.GetType("LorreLio.EMWebView");
        }
        public EMBaseForm GetWebViewForm(string title, string url)
        {
            EMBaseForm form = new EMBaseForm();
            form.Text = title;

            // EMWebView must have a constructor that takes the url string and a public
            // parameterless CreateWebView method.
            Control ctl = Activator.CreateInstance(webViewType,new object[]{url}) as Control;
            ctl.GetType().GetMethod("CreateWebView").Invoke(ctl, null);
            ctl.Dock = DockStyle.Fill;
            form.Controls.Add(ctl);
            return form;
        }
    }
}
