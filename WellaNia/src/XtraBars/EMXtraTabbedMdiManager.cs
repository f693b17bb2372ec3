/*
 * Wraps the tabbed MDI manager as a toolbox component with an EMName label for IEMComponenet. The
 * container constructor hands its argument to the base class; the manager adds no other state or
 * behavior of its own.
 */
using System;
using DevExpress.XtraBars;
using LanraVel;
using System.ComponentModel;
using DevExpress.XtraTabbedMdi;

namespace WellaNia.XtraBars
{[ToolboxItem(true)]
    [EmToolBoxTabName("EMExpress.NavigationAndLauOut")]
    [Description("XtraTabbedMdiManager")]
    public class EMXtraTabbedMdiManager : XtraTabbedMdiManager, IEMComponenet
    {
        public EMXtraTabbedMdiManager()
        { }
        /// <summary>
        /// Forwards the container to the base overload unchanged.
        /// </summary>
        public EMXtraTabbedMdiManager(IContainer icontainer)
            : base(icontainer)
        { }
        /// <summary>
        /// Backing field for EMName; null until set.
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
