// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraNavBar
{
    /// <summary>Groups with headers (click to expand/collapse) and their item links (click raises LinkClicked).</summary>
    public class NavBarControl : FlowLayoutPanel
    {
        readonly List<NavBarGroup> groups = new List<NavBarGroup>();

        public NavBarControl() { FlowDirection = FlowDirection.TopDown; WrapContents = false; AutoScroll = true; }

        public event NavBarLinkEventHandler LinkClicked;

        public IList<NavBarGroup> Groups { get { return groups; } }

        /// <summary>Rebuilds the headers and links from Groups.</summary>
        public void RefreshGroups()
        {
            SuspendLayout();
            Controls.Clear();
            foreach (var g in groups)
            {
                if (!g.Visible) continue;
                var group = g;
                var header = new Button { Text = g.Caption, Width = Width - 8, FlatStyle = FlatStyle.Flat, TextAlign = ContentAlignment.MiddleLeft };
                header.Click += delegate { group.Expanded = !group.Expanded; RefreshGroups(); };
                Controls.Add(header);
                if (!g.Expanded) continue;
                foreach (var i in g.ItemLinks)
                {
                    if (!i.Visible) continue;
                    var item = i;
                    var link = new LinkLabel { Text = i.Caption, Enabled = i.Enabled, AutoSize = true, Margin = new Padding(16, 2, 2, 2) };
                    link.LinkClicked += delegate
                    {
                        var e = new NavBarLinkEventArgs(item);
                        item.RaiseLinkClicked(this, e);
                        var h = LinkClicked; if (h != null) h(this, e);
                    };
                    Controls.Add(link);
                }
            }
            ResumeLayout();
        }
    }
}
