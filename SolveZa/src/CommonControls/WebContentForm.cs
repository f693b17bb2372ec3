using CefSharp;
using CefSharp.WinForms;
using CyriTo;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SolveZa.CommonControls
{
    /// <summary>
    /// A fixed-size popup that shows a URL in a CefSharp WebView and closes when Esc is pressed,
    /// whether the Form or the embedded browser has focus.
    /// </summary>
    public class WebContentForm : EMBaseForm, IKeyboardHandler
    {
        private readonly WebView _webView;

        private delegate void CloseForm();
       
        public WebContentForm(string title, string url)
        {
            // The title tells the user to press Esc to close this window.
            this.Text = title + "  [按Esc关闭本窗口]";
            this.Size = new Size(810, 480);
            this.FormBorderStyle = FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;   //不在任务栏上显示
             
            _webView = new WebView(url, new BrowserSettings());
            // The browser's key events are routed to OnKeyEvent, because keys typed inside the
            // page do not reach ProcessCmdKey.
            _webView.KeyboardHandler = this;
            _webView.Dock = DockStyle.Fill;
            _webView.BringToFront();
            Controls.Add(_webView);
        }
         
        /// <summary>
        /// 键盘事件入口
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="keyData"></param>
        /// <returns></returns>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.Escape)
            { 
                // The close is queued with BeginInvoke, so the form is not torn down while it is
                // still inside the key-handling call.
                this.BeginInvoke(new CloseForm(this.Close));
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Called by CefSharp, possibly on a thread other than the UI thread, so the close is
        /// marshalled through BeginInvoke. Only Esc is marked as handled; other keys go on to the page.
        /// </summary>
        public bool OnKeyEvent(IWebBrowser browser, KeyType type, int code, int modifiers, bool isSystemKey, bool isAfterJavaScript)
        {
            if (code == Convert.ToInt32(Keys.Escape))
            {
                this.BeginInvoke(new CloseForm(this.Close));
                return true;
            }

            return false;
        }
    }
}
