// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using System;
using System.ComponentModel;
using System.Drawing;

namespace DevExpress.XtraNavBar
{
    /// <summary>A link of a NavBarControl group.</summary>
    [ToolboxItem(false)]
    public class NavBarItem : Component
    {
        public NavBarItem() : this(string.Empty) { }
        public NavBarItem(string caption) { Caption = caption; Visible = true; Enabled = true; }
        public event NavBarLinkEventHandler LinkClicked;
        public string Caption { get; set; }
        public string Name { get; set; }
        public Image SmallImage { get; set; }
        public bool Visible { get; set; }
        public bool Enabled { get; set; }
        public object Tag { get; set; }
        internal void RaiseLinkClicked(object sender, NavBarLinkEventArgs e) { var h = LinkClicked; if (h != null) h(sender, e); }
    }
}
