using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CyriTo;
using LanraVel;

namespace Client.Tests.CyriTo
{
    /// <summary>
    /// The program as the shell starts it: a fresh install folder (config, temp, data) registered as the
    /// IPathHelper, and the main window ControlBaseForm, which registers itself as IApp.
    /// </summary>
    public static class CyriToApp
    {
        public const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;

        public static ControlBaseForm Start(out string root)
        {
            root = TestFiles.NewDir() + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(Path.Combine(root, "config"));
            Directory.CreateDirectory(Path.Combine(root, "temp"));
            PathHelper pathHelper = new PathHelper();
            pathHelper.AppDir = root;
            ServiceHelper.Register<IPathHelper>(pathHelper);
            ControlBaseForm main = new ControlBaseForm();
            main.Show();
            Application.DoEvents();
            return main;
        }

        public static object Call(object owner, string method, params object[] args)
        {
            return owner.GetType().GetMethod(method, Private | BindingFlags.Public).Invoke(owner, args);
        }

        public static T Field<T>(object owner, string field)
        {
            return (T)owner.GetType().GetField(field, Private).GetValue(owner);
        }

        public static void Pump(int times = 5)
        {
            for (int i = 0; i < times; i++)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
        }

        /// <summary>
        /// Runs action, which opens modal windows; each one is closed by a timer and its text kept
        /// (mono's MessageBox or the framework's EMMessageBoxForm).
        /// </summary>
        public static List<string> WithDialogs(Action action)
        {
            var messages = new List<string>();
            Form last = null;
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                Form top = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible);
                if (top == null || top == last)
                {
                    return;
                }
                last = top;
                FieldInfo text = top.GetType().GetField("msgbox_text", Private);
                messages.Add(text != null ? (string)text.GetValue(top) : string.Join("|", top.Controls.OfType<Label>().Select(l => l.Text)));
                top.BeginInvoke(top.Close);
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
            return messages;
        }

        /// <summary>
        /// A left press at a point of the screen as mono hands it on: its loop first tells an open drop-down of the click
        /// outside it (AppClicked), then the pressed control gets it (press, may be null).
        /// </summary>
        public static void PressAsMono(System.Drawing.Point screen, Action press)
        {
            Cursor.Position = screen;
            FieldInfo mouse = typeof(Control).Assembly.GetType("System.Windows.Forms.XplatUIX11").GetField("MouseState", BindingFlags.NonPublic | BindingFlags.Static);
            mouse.SetValue(null, MouseButtons.Left);
            try
            {
                typeof(ToolStripManager).GetMethod("FireAppClicked", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
                press?.Invoke();
            }
            finally { mouse.SetValue(null, MouseButtons.None); }
        }

        /// <summary>
        /// Runs open, which shows a modal window of type T (as the shell shows its dialog-type modules); body gets the
        /// window while it is open (from a timer, stopped first), then the window is closed. Returns the window, null
        /// when open showed none modally.
        /// </summary>
        public static T WhileOpen<T>(Action open, Action<T> body) where T : Form
        {
            T shown = null;
            Exception error = null;
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                T form = Application.OpenForms.OfType<T>().LastOrDefault(f => f.Modal && f.Visible);
                if (form == null)
                {
                    return;
                }
                timer.Stop();
                shown = form;
                try { body(form); }
                catch (Exception ex) { error = ex; }
                finally { if (!form.IsDisposed && form.Visible && form.DialogResult == DialogResult.None) form.Close(); }
            };
            timer.Start();
            try
            {
                open();
            }
            finally
            {
                timer.Dispose();
            }
            if (error != null)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(error).Throw();
            }
            return shown;
        }
    }
}
