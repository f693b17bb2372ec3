/*
 * Declares delegate types, nested in one class, for tree-list events: refreshing from a list of
 * BindingType, a filter click with keywords, a filter text change, and mouse events.
 */
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using LanraVel;
using PelveNor.Comm;
using System.Collections.Generic;
using System.Windows.Forms;

namespace PelveNor.AnalysisEvent
{
    public class TreeListCustomEvent
    {
        public delegate void TreeListReflash(List<BindingType> bindingType);

        public delegate void TreeListFilterClickEventHandle(string keyWords);

        public delegate void FilterTextChangedEventHandle();

        /// <summary>
        /// The double-click and single-click delegates have the same signature, so one handler
        /// method can be attached to either.
        /// </summary>
        public delegate void TreeListDoubleClickEventHandle(object sender, MouseEventArgs e, BindingType rows);

        public delegate void TreeListOnceClickEventHandle(object sender, MouseEventArgs e, BindingType rows);

        public delegate void TreeListMouseUpEventHandle(object sender, MouseEventArgs e);


    }
}
