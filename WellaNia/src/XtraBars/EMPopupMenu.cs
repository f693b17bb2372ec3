/*
 * Subclasses the bar popup menu as a toolbox component with an EMName label for IEMComponenet. It
 * can be constructed bare, bound to a BarManager, or placed in a container, each overload
 * deferring directly to the base class.
 */
using System;
using DevExpress.XtraBars;
using LanraVel;
using System.ComponentModel;

namespace WellaNia.XtraBars
{
    [ToolboxItem(true)]
    [Description("PopupMenu")]
    [EmToolBoxTabName("EMExpress.NavigationAndLauOut")]
    public class EMPopupMenu : PopupMenu, IEMComponenet
    {
        public EMPopupMenu()
        { }
         /// <summary>
         /// Passes the bar manager to the base constructor; nothing else is stored here.
         /// </summary>
         public EMPopupMenu(BarManager barManager)
            : base(barManager)
        { }
        public EMPopupMenu(IContainer icontainer)
            : base(icontainer)
        { }
        /// <summary>
        /// Backing field for EMName; holds any string, including null.
        /// </summary>
        string _emName;
        #region IEMComponenet 成员

        void IEMComponenet.ApplyViewToComponenet(IEMView view)
        {
            throw new NotImplementedException();
        }

        object IEMComponenet.ChangeBehavior(string url)
        {
            throw new NotImplementedException();
        }

        public string EMName
        {
            get { return _emName; }
            set { _emName = value; }
        }
        #endregion
    }
}
