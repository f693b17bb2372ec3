// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using System;

namespace DevExpress.XtraNavBar
{
    /// <summary>A NavBar link was clicked.</summary>
    public class NavBarLinkEventArgs : EventArgs
    {
        public NavBarLinkEventArgs(NavBarItem item) { Item = item; }
        public NavBarItem Item { get; private set; }
    }
    public delegate void NavBarLinkEventHandler(object sender, NavBarLinkEventArgs e);
}
