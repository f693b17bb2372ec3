using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using CyriTo;
using LorreLio;
using Client.Tests.CyriTo;

namespace Client.Tests.LorreLio
{
    /// <summary>
    /// The program as the shell runs LorreLio's screens: the main window (IApp) over a fresh install folder holding
    /// LorreLio's data, a fresh signed-in user (the data stand-in keeps each user's searches and favourites apart),
    /// and pages served by a loopback HTTP server.
    /// </summary>
    public static class LorreLioApp
    {
        public static ControlBaseForm Start(out string root)
        {
            ControlBaseForm main = CyriToApp.Start(out root);
            Copy(TestFiles.BinPath("data"), Path.Combine(root, "data"));
            Authentication.UserID = "t" + Guid.NewGuid().ToString("N").Substring(0, 12);
            Authentication.UserName = Authentication.UserID;
            return main;
        }

        /// <summary>The module-table rows of LorreLio's screens (as in the shell's config/ModuleTable.xml).</summary>
        public const string ModuleRows = "<Module key=\"InfoSearch\" type=\"LorreLio.InfoSearchPage, LorreLio\" />"
            + "<Module key=\"InfoFavorite\" type=\"LorreLio.InfoFavoritePage, LorreLio\" />"
            + "<Module key=\"FavMenuManage\" type=\"LorreLio.PopWindows.FavMenuManageForm, LorreLio\" />"
            + "<Module key=\"FundIndicator\" type=\"LorreLio.PopWindows.IndicatorSettingForm, LorreLio\" />";

        /// <summary>Start with LorreLio's rows in the module table.</summary>
        public static ControlBaseForm StartShell(out string root)
        {
            ControlBaseForm main = Start(out root);
            File.WriteAllText(Path.Combine(root, "config", "ModuleTable.xml"), "<Modules>" + ModuleRows + "</Modules>");
            return main;
        }

        /// <summary>
        /// Opens the advanced-search panel of the search page (modal) and, once its saved searches are loaded,
        /// lets fill set the conditions and then presses press (a method of the panel, e.g. searchButton_Click).
        /// </summary>
        public static void WithPanel(Action open, Action<AdvancedSearchForm> fill, string press)
        {
            Answering(dialog =>
            {
                AdvancedSearchForm panel = dialog.Controls.OfType<AdvancedSearchForm>().FirstOrDefault();
                if (panel == null)
                    return false;
                KButton button = Field<KButton>(panel, "resetButton");
                if (button == null || !button.Enable)
                    return false;
                fill(panel);
                Call(panel, press, null, null);
                return true;
            }, open);
        }

        /// <summary>A left click on the drawing board at p, as the mouse gives it (move, down, up).</summary>
        public static void Click(KDrawingBoard board, Point p)
        {
            foreach (string handler in new[] { "OnMouseMove", "OnMouseDown", "OnMouseUp" })
            {
                typeof(KDrawingBoard).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(board, new object[] { new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0) });
            }
        }

        /// <summary>Centre of the first drawn element (in a container at any depth) whose text is text.</summary>
        public static Point Find(IEnumerable<KControlBase> controls, string text)
        {
            foreach (KControlBase control in controls)
            {
                if (control.Visible && control.Text == text)
                    return new Point(control.Rectangle.X + control.Rectangle.Width / 2, control.Rectangle.Y + control.Rectangle.Height / 2);
                KDiv div = control as KDiv;
                if (div != null && div.Visible)
                {
                    Point inner = Find(div.GetObjectsNeedToBeDraw(), text);
                    if (inner != Point.Empty)
                        return new Point(inner.X, inner.Y - div.ScrollOffset);
                }
            }
            return Point.Empty;
        }

        /// <summary>Presses the message box's 确定 (its accept button) and returns its text.</summary>
        public static string Confirm(Form box)
        {
            string text = string.Join("|", All(box).OfType<Label>().Select(l => l.Text));
            box.AcceptButton.PerformClick();
            return text;
        }

        /// <summary>Types text into the panel's keyword box (its grey hint goes on focus).</summary>
        public static void Keyword(AdvancedSearchForm panel, string text)
        {
            DevExpress.XtraEditors.TextEdit box = Field<DevExpress.XtraEditors.TextEdit>(panel, "textEdit1");
            Call(panel, "textEdit1_GotFocus", box, EventArgs.Empty);
            box.Text = text;
        }

        private static void Copy(string from, string to)
        {
            foreach (string file in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
            {
                string target = Path.Combine(to, file.Substring(from.Length + 1));
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(file, target, true);
            }
        }

        /// <summary>Serves each path of pages (e.g. "/a.html") with its body, then stops after requests answers.</summary>
        public static string Serve(IDictionary<string, string> pages, int requests)
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            string prefix = "http://127.0.0.1:" + port + "/";
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(prefix);
            listener.Start();
            Thread worker = new Thread(() =>
            {
                for (int i = 0; i < requests; i++)
                {
                    HttpListenerContext ctx = listener.GetContext();
                    string body;
                    ctx.Response.StatusCode = pages.TryGetValue(ctx.Request.Url.AbsolutePath, out body) ? 200 : 404;
                    byte[] answer = Encoding.UTF8.GetBytes(body ?? "not found");
                    ctx.Response.ContentType = "text/html; charset=utf-8";
                    ctx.Response.KeepAlive = false;
                    ctx.Response.ContentLength64 = answer.Length;
                    if (ctx.Request.HttpMethod != "HEAD")
                        ctx.Response.OutputStream.Write(answer, 0, answer.Length);
                    ctx.Response.Close();
                }
                listener.Stop();
            });
            worker.IsBackground = true;
            worker.Start();
            return prefix;
        }

        /// <summary>Pumps the message loop until done() holds (or 10 s pass).</summary>
        public static bool PumpUntil(Func<bool> done)
        {
            DateTime end = DateTime.Now.AddSeconds(60);
            while (!done())
            {
                if (DateTime.Now > end)
                    return false;
                Application.DoEvents();
                Thread.Sleep(20);
            }
            return true;
        }

        /// <summary>All controls under c.</summary>
        public static IEnumerable<Control> All(Control c)
        {
            foreach (Control child in c.Controls)
            {
                yield return child;
                foreach (Control inner in All(child))
                    yield return inner;
            }
        }

        public static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public).GetValue(owner);
        }

        public static object Call(object owner, string method, params object[] args)
        {
            return owner.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public).Invoke(owner, args);
        }

        /// <summary>
        /// Runs action while a timer answers each modal window that opens with answer (which returns false to leave it
        /// open for now); a window still unanswered after 10 s is closed and the run fails naming it.
        /// </summary>
        public static void Answering(Func<Form, bool> answer, Action action)
        {
            HashSet<Form> answered = new HashSet<Form>();
            // a modal window open before the action (a dialog-type module the shell shows) is not one of its windows
            HashSet<Form> before = new HashSet<Form>(Application.OpenForms.Cast<Form>());
            Dictionary<Form, DateTime> seen = new Dictionary<Form, DateTime>();
            List<string> stuck = new List<string>();
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible && !before.Contains(f)).ToList())
                {
                    if (!seen.ContainsKey(form))
                        seen[form] = DateTime.Now;
                    else if (DateTime.Now - seen[form] > TimeSpan.FromSeconds(10))
                    {
                        stuck.Add(form.GetType().Name + " " + form.Text + " " + string.Join("|", All(form).OfType<Label>().Select(l => l.Text)));
                        form.Close();
                        return;
                    }
                }
                Form top = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible && !answered.Contains(f) && !before.Contains(f));
                if (top == null)
                    return;
                try
                {
                    if (answer(top))
                        answered.Add(top);
                }
                catch (Exception ex)
                {
                    stuck.Add(top.GetType().Name + ": " + ex.Message);
                    answered.Add(top);
                    top.Close();
                }
            };
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                timer.Dispose();
            }
            if (stuck.Count > 0)
                throw new InvalidOperationException("unanswered: " + string.Join("; ", stuck));
        }
    }
}
