// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace DevExpress.XtraTabbedMdi
{
    /// <summary>Shows the MDI children of MdiParent as tabs across its top; picking a tab activates that child.</summary>
    public class XtraTabbedMdiManager : Component
    {
        Form mdiParent;
        readonly TabControl tabs = new TabControl { Dock = DockStyle.Top, Height = 24 };

        public XtraTabbedMdiManager() { tabs.SelectedIndexChanged += delegate { var f = tabs.SelectedTab == null ? null : tabs.SelectedTab.Tag as Form; if (f != null && !f.IsDisposed) f.Activate(); }; }
        public XtraTabbedMdiManager(IContainer container) : this() { if (container != null) container.Add(this); }

        public Form MdiParent
        {
            get { return mdiParent; }
            set
            {
                if (mdiParent != null) { mdiParent.MdiChildActivate -= OnChildActivate; mdiParent.Controls.Remove(tabs); }
                mdiParent = value;
                if (mdiParent != null) { mdiParent.Controls.Add(tabs); mdiParent.MdiChildActivate += OnChildActivate; }
            }
        }

        public Form SelectedPage { get { return mdiParent == null ? null : mdiParent.ActiveMdiChild; } }

        void OnChildActivate(object sender, EventArgs e)
        {
            tabs.TabPages.Clear();
            foreach (var child in mdiParent.MdiChildren)
            {
                var page = new TabPage(child.Text) { Tag = child };
                tabs.TabPages.Add(page);
                if (child == mdiParent.ActiveMdiChild) tabs.SelectedTab = page;
            }
            tabs.Visible = tabs.TabPages.Count > 0;
        }
    }
}
