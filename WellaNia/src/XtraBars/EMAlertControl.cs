/*
 * Subclasses the alert control so it appears in the designer toolbox with a tab name and
 * description, and pairs it with an EMName string through IEMComponenet. Unlike most sibling
 * wrappers, its interface members are declared public, so they are callable on the class itself.
 */
using System;
using DevExpress.XtraBars.Alerter;
using LanraVel;
using System.ComponentModel;

namespace WellaNia.XtraBars
{
    [ToolboxItem(true)]
    [EmToolBoxTabName("EMExpress.NavigationAndLauOut")]
    [Description("AlertControl")]
    public class EMAlertControl : AlertControl, IEMComponenet
    {
        public EMAlertControl() { }
        /// <summary>
        /// Hands the container to the base class overload unchanged.
        /// </summary>
        public EMAlertControl(IContainer iContainer) : base(iContainer) { }
        /// <summary>
        /// Backing store for EMName, null until a caller assigns it; no checks are applied.
        /// </summary>
        string _emName;
        #region IEMComponenet Members

        public void ApplyViewToComponenet(IEMView view)
        {
            throw new NotImplementedException();
        }
        public object ChangeBehavior(string url)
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
