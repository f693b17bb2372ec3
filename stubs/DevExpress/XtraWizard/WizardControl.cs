// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraWizard
{
    /// <summary>Shows one WizardPage at a time with Back / Next (Finish on the last) / Cancel buttons.</summary>
    public class WizardControl : Control
    {
        readonly List<WizardPage> pages = new List<WizardPage>();
        readonly Panel buttonBar = new Panel { Dock = DockStyle.Bottom, Height = 36 };
        readonly Button back = new Button { Text = "< Back" }, next = new Button { Text = "Next >" }, cancel = new Button { Text = "Cancel" };
        int index = -1;

        public WizardControl()
        {
            buttonBar.Controls.AddRange(new Control[] { back, next, cancel });
            Controls.Add(buttonBar);
            back.Click += delegate { var e = new WizardCommandButtonClickEventArgs(SelectedPage); var h = PrevClick; if (h != null) h(this, e); if (!e.Handled) SelectedPageIndex = index - 1; };
            next.Click += delegate
            {
                var e = new WizardCommandButtonClickEventArgs(SelectedPage);
                if (index == pages.Count - 1) { var f = FinishClick; if (f != null) f(this, new CancelEventArgs()); return; }
                var h = NextClick; if (h != null) h(this, e); if (!e.Handled) SelectedPageIndex = index + 1;
            };
            cancel.Click += delegate { var h = CancelClick; if (h != null) h(this, new CancelEventArgs()); };
            buttonBar.Resize += delegate { cancel.Location = new Point(buttonBar.Width - 85, 6); next.Location = new Point(buttonBar.Width - 170, 6); back.Location = new Point(buttonBar.Width - 250, 6); };
        }

        public event WizardCommandButtonClickEventHandler NextClick;
        public event WizardCommandButtonClickEventHandler PrevClick;
        public event CancelEventHandler CancelClick;
        public event CancelEventHandler FinishClick;
        public event WizardPageChangedEventHandler SelectedPageChanged;

        public IList<WizardPage> Pages { get { return pages; } }
        public WizardPage SelectedPage { get { return index >= 0 && index < pages.Count ? pages[index] : null; } set { SelectedPageIndex = pages.IndexOf(value); } }

        public int SelectedPageIndex
        {
            get { return index; }
            set
            {
                if (value < 0 || value >= pages.Count || value == index) return;
                var prev = SelectedPage;
                index = value;
                foreach (var p in pages) { if (p.Parent != this) { p.Dock = DockStyle.Fill; Controls.Add(p); p.BringToFront(); } p.Visible = p == SelectedPage; }
                back.Enabled = index > 0 && SelectedPage.AllowBack;
                next.Text = index == pages.Count - 1 ? "Finish" : "Next >";
                next.Enabled = SelectedPage.AllowNext;
                var h = SelectedPageChanged; if (h != null) h(this, new WizardPageChangedEventArgs(prev, SelectedPage));
            }
        }
    }
}
