using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace Client.Tests.TorroVan
{
    /// <summary>Answers the modal windows that an action opens, as a user would, from a WinForms timer.</summary>
    internal static class Dialogs
    {
        private const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

        /// <summary>
        /// Runs action; each time another modal window comes on top (a new one, or one uncovered again) it goes to the
        /// next answer, which is called on every tick until it returns true. Windows past the answers are closed.
        /// Returns the text of each window in that order.
        /// </summary>
        public static List<string> Answer(Action action, params Func<Form, bool>[] answers)
        {
            List<string> texts = new List<string>();
            Queue<Func<Form, bool>> queue = new Queue<Func<Form, bool>>(answers);
            Form current = null;
            bool answered = false;
            Func<Form, bool> answer = null;
            // a modal window open before the action (the block manager itself) is not one of its windows
            HashSet<Form> before = new HashSet<Form>(Application.OpenForms.Cast<Form>());
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                Form top = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible && !before.Contains(f));
                if (top == null)
                {
                    return;
                }
                // 顶层窗口变了(新开的，或关掉上面的窗口后又回到它)：交给下一个回答
                if (top != current)
                {
                    current = top;
                    answered = false;
                    texts.Add(Text(top));
                    answer = queue.Count > 0 ? queue.Dequeue() : (f => { f.Close(); return true; });
                }
                if (!answered)
                {
                    answered = answer(top);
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
            return texts;
        }

        /// <summary>A message box's text (mono's MessageBox or the framework's), else the window title.</summary>
        public static string Text(Form form)
        {
            FieldInfo text = form.GetType().GetField("msgbox_text", Any);
            if (text != null)
            {
                return (string)text.GetValue(form);
            }
            string labels = string.Join("|", form.Controls.OfType<Label>().Where(l => l.GetType() == typeof(Label)).Select(l => l.Text));
            return form is global::CyriTo.EMMessageBoxForm ? labels : form.Text;
        }

        public static T Field<T>(object owner, string name)
        {
            for (Type t = owner.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, Any | BindingFlags.DeclaredOnly);
                if (f != null)
                {
                    return (T)f.GetValue(owner);
                }
            }
            throw new MissingFieldException(owner.GetType().Name, name);
        }

        public static object Call(object owner, string method, params object[] args)
        {
            return owner.GetType().GetMethod(method, Any).Invoke(owner, args);
        }

        /// <summary>Clicks the named button of a window (posted, so a window the click opens gets its own answer).</summary>
        public static bool Click(Form form, string button)
        {
            Control control = Field<Control>(form, button);
            form.BeginInvoke((Action)(() => control.GetType().GetMethod("OnClick", Any).Invoke(control, new object[] { EventArgs.Empty })));
            return true;
        }

        public static void Pump(int times = 5)
        {
            for (int i = 0; i < times; i++)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
        }

        /// <summary>Pumps messages until condition holds (or the time is up).</summary>
        public static bool PumpUntil(Func<bool> condition, int timeout = 30000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(timeout);
            while (!condition())
            {
                if (DateTime.Now > end)
                {
                    return false;
                }
                Pump(1);
            }
            return true;
        }
    }
}
