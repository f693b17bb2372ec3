/*
 * Builds framework forms that show a web page. The page is either a browser control created by
 * reflection from a separately loaded assembly or, when that type is unavailable, a note and a
 * link that opens the address in the system browser.
 */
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
            // The browser assembly is loaded by name when the service is constructed. Without it
            // webViewType stays null and GetWebViewForm shows the address instead.
            try
            {
                EMWebBrowserAssembly = Assembly.Load("LorreLio");
                webViewType = EMWebBrowserAssembly.GetType("LorreLio.EMWebView");
            }
            catch (System.IO.FileNotFoundException)
            {
                webViewType = null;
            }
        }
        public EMBaseForm GetWebViewForm(string title, string url)
        {
            EMBaseForm form = new EMBaseForm();
            form.Text = title;
            if (webViewType == null)
            {
                // 没有网页组件：显示地址，点击用系统浏览器打开
                LinkLabel link = new LinkLabel();
                link.Text = url;
                link.LinkClicked += delegate { System.Diagnostics.Process.Start(url); };
                link.Dock = DockStyle.Top;
                Label note = new Label();
                note.Text = "网页组件(LorreLio)未安装，点击下面的地址用浏览器打开:";
                note.Dock = DockStyle.Top;
                note.Height = 40;
                // Both controls dock to the top and the later-added note is docked first, so it
                // sits above the link.
                form.Controls.Add(link);
                form.Controls.Add(note);
                return form;
            }

            // The control is built with the address as its only constructor argument, and its
            // parameterless CreateWebView is called before it fills the form.
            Control ctl = Activator.CreateInstance(webViewType,new object[]{url}) as Control;
            ctl.GetType().GetMethod("CreateWebView").Invoke(ctl, null);
            ctl.Dock = DockStyle.Fill;
            form.Controls.Add(ctl);
            return form;
        }
    }
}
