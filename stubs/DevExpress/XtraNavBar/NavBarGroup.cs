// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using System.Collections.Generic;
using System.ComponentModel;

namespace DevExpress.XtraNavBar
{
    /// <summary>A group (header plus item links) of a NavBarControl.</summary>
    [ToolboxItem(false)]
    public class NavBarGroup : Component
    {
        public NavBarGroup() : this(string.Empty) { }
        public NavBarGroup(string caption) { Caption = caption; Expanded = true; Visible = true; }
        public string Caption { get; set; }
        public string Name { get; set; }
        public bool Expanded { get; set; }
        public bool Visible { get; set; }
        public List<NavBarItem> ItemLinks { get; } = new List<NavBarItem>();
    }
}
