// Stand-in for CefSharp's WinForms browser control (CefSharp is not available here and mono's WebBrowser has no
// engine): a page of this machine (file, 127.0.0.1/localhost address) is fetched on a worker thread and shown as its
// title and text, the HTML reduced to lines; scripts and styles are dropped, nothing runs. Any other address is only
// shown, nothing is loaded from the network. Keys typed in it go to the KeyboardHandler.
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web;
using System.Windows.Forms;

namespace CefSharp.WinForms
{
    /// <summary>A browser control showing the page at an address.</summary>
    public class WebView : Control, IWebBrowser
    {
        private readonly TextBox view;
        private int loadNumber;

        public WebView(string address, BrowserSettings settings)
        {
            view = new TextBox();
            view.Multiline = true;
            view.ReadOnly = true;
            view.ScrollBars = ScrollBars.Vertical;
            view.BackColor = System.Drawing.Color.White;
            view.Dock = DockStyle.Fill;
            view.KeyDown += new KeyEventHandler(View_KeyDown);
            Controls.Add(view);
            Load(address);
        }

        /// <summary>Sees the keys typed in the page.</summary>
        public IKeyboardHandler KeyboardHandler { get; set; }

        /// <summary>Shows the page at url (the previous load, if still running, is dropped).</summary>
        public void Load(string url)
        {
            int number = Interlocked.Increment(ref loadNumber);
            Uri uri;
            if (Uri.TryCreate(url, UriKind.Absolute, out uri) && !uri.IsFile && !uri.IsLoopback)
            {
                view.Text = url;
                return;
            }
            view.Text = url + Environment.NewLine + Environment.NewLine + "正在打开…";
            ThreadPool.QueueUserWorkItem(delegate
            {
                string text;
                try
                {
                    text = ToText(Fetch(url));
                }
                catch (Exception ex)
                {
                    text = "无法打开此页面: " + ex.Message;
                }
                Show(number, url + Environment.NewLine + Environment.NewLine + text);
            });
        }

        private void Show(int number, string text)
        {
            if (IsDisposed || !IsHandleCreated)
            {
                if (!IsDisposed && number == loadNumber)
                {
                    HandleCreated += delegate { Show(number, text); };
                }
                return;
            }
            BeginInvoke((MethodInvoker)delegate
            {
                if (number != loadNumber || IsDisposed)
                {
                    return;
                }
                view.Text = text;
            });
        }

        private static string Fetch(string url)
        {
            Uri uri = new Uri(url);
            if (uri.IsFile)
            {
                return File.ReadAllText(uri.LocalPath);
            }
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(uri);
            request.Proxy = null;
            request.Timeout = 30000;
            using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
            using (Stream stream = response.GetResponseStream())
            using (MemoryStream body = new MemoryStream())
            {
                stream.CopyTo(body);
                byte[] bytes = body.ToArray();
                Encoding encoding = Encoding.UTF8;
                string charset = response.CharacterSet;
                Match meta = Regex.Match(Encoding.ASCII.GetString(bytes), "<meta[^>]+charset=[\"']?([A-Za-z0-9_-]+)", RegexOptions.IgnoreCase);
                if (meta.Success)
                {
                    charset = meta.Groups[1].Value;
                }
                try
                {
                    if (!string.IsNullOrEmpty(charset))
                    {
                        encoding = Encoding.GetEncoding(charset);
                    }
                }
                catch (ArgumentException)
                {
                }
                return encoding.GetString(bytes);
            }
        }

        /// <summary>The page's title and text: block elements end lines, tags go, entities are decoded.</summary>
        private static string ToText(string html)
        {
            string title = string.Empty;
            Match t = Regex.Match(html, "<title[^>]*>(.*?)</title>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            if (t.Success)
            {
                title = HttpUtility.HtmlDecode(t.Groups[1].Value).Trim();
                html = html.Remove(t.Index, t.Length);
            }
            string s = Regex.Replace(html, "<(script|style|head)[^>]*>.*?</\\1>", string.Empty, RegexOptions.IgnoreCase | RegexOptions.Singleline);
            s = Regex.Replace(s, "<!--.*?-->", string.Empty, RegexOptions.Singleline);
            s = Regex.Replace(s, "<(br|/p|/div|/h[1-6]|/li|/tr|/table|hr)[^>]*>", "\n", RegexOptions.IgnoreCase);
            s = Regex.Replace(s, "</t[dh]>", "\t", RegexOptions.IgnoreCase);
            s = Regex.Replace(s, "<[^>]+>", string.Empty);
            s = HttpUtility.HtmlDecode(s);
            StringBuilder text = new StringBuilder();
            if (title.Length > 0)
            {
                text.Append(title).Append(Environment.NewLine).Append(Environment.NewLine);
            }
            foreach (string line in s.Split('\n'))
            {
                string trimmed = Regex.Replace(line, "[ \\r\\u00a0]+", " ").Trim();
                if (trimmed.Length > 0)
                {
                    text.Append(trimmed).Append(Environment.NewLine);
                }
            }
            return text.ToString();
        }

        private void View_KeyDown(object sender, KeyEventArgs e)
        {
            IKeyboardHandler handler = KeyboardHandler;
            if (handler != null && handler.OnKeyEvent(this, KeyType.RawKeyDown, (int)e.KeyCode, (int)e.Modifiers >> 16, false, false))
            {
                e.Handled = true;
            }
        }
    }
}
