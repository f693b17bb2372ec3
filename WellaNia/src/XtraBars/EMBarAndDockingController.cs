/*
 * Wraps the bar and docking controller as a toolbox component carrying an EMName label. Both
 * constructors defer entirely to the base class; the only state added is the name string exposed
 * through IEMComponenet, whose other two members are reachable only through that interface.
 */
using System;
using DevExpress.XtraBars;
using LanraVel;
using System.ComponentModel;

namespace WellaNia.XtraBars
{
    [ToolboxItem(true)]
    [EmToolBoxTabName("EMExpress.NavigationAndLauOut")]
    [Description("BarAndDockingController")]
    public class EMBarAndDockingController : BarAndDockingController, IEMComponenet
    {
        public EMBarAndDockingController()
        { }
        /// <summary>
        /// The container overload forwards unchanged to the base constructor.
        /// </summary>
        public EMBarAndDockingController(IContainer iContainer)
            : base(iContainer)
        { }
        /// <summary>
        /// Plain backing field for EMName with no validation or change notification.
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
