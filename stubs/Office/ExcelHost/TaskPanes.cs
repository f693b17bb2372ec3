// Stand-in for Excel's custom task panes: CreateCTP(progId, title) creates the control registered under progId and
// shows it in a pane with a title bar, docked left or right of the grid while Visible is true.
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Office.Core;

namespace ExcelHost
{
    public sealed class PaneFactory : ICTPFactory
    {
        readonly ComRegistry registry;
        readonly HostWindow window;

        public PaneFactory(ComRegistry registry, HostWindow window)
        {
            this.registry = registry;
            this.window = window;
        }

        public CustomTaskPane CreateCTP(string CTPAxID, string CTPTitle, object CTPParentWindow = null)
        {
            var content = registry.Create(CTPAxID) as Control;
            if (content == null) throw new System.Runtime.InteropServices.COMException("The control " + CTPAxID + " is not a WinForms control", unchecked((int)0x80004002));
            return new TaskPane(window, content, CTPTitle);
        }
    }

    public sealed class TaskPane : CustomTaskPane
    {
        readonly HostWindow window;
        internal readonly Panel Frame = new Panel { Width = 300, Padding = new Padding(2) };
        readonly Control content;
        bool visible;
        MsoCTPDockPosition dock = MsoCTPDockPosition.msoCTPDockPositionRight;

        internal TaskPane(HostWindow window, Control content, string title)
        {
            this.window = window;
            this.content = content;
            var bar = new Panel { Dock = DockStyle.Top, Height = 24, BackColor = SystemColors.ActiveCaption };
            var close = new Button { Text = "×", Dock = DockStyle.Right, Width = 24, FlatStyle = FlatStyle.Flat };
            close.Click += delegate { Visible = false; };
            bar.Controls.Add(new Label { Text = title, Dock = DockStyle.Fill, ForeColor = SystemColors.ActiveCaptionText, TextAlign = ContentAlignment.MiddleLeft });
            bar.Controls.Add(close);
            content.Dock = DockStyle.Fill;
            Frame.Controls.Add(content);
            Frame.Controls.Add(bar);
        }

        internal string Title { get { return Frame.Controls[1].Controls[0].Text; } }

        public bool Visible
        {
            get { return visible; }
            set { visible = value; window.ShowPane(this, value); }
        }

        public object ContentControl { get { return content; } }

        public int Width
        {
            get { return Frame.Width; }
            set { Frame.Width = value; }
        }

        public MsoCTPDockPosition DockPosition
        {
            get { return dock; }
            set { dock = value; if (visible) window.ShowPane(this, true); }
        }

        public void Delete()
        {
            visible = false;
            window.ShowPane(this, false);
            Frame.Dispose();
        }
    }
}
