/*
 * Wraps the DevExpress DefaultBarAndDockingController component so it can also be used as an
 * IEMComponenet. It adds a settable EMName and two interface members whose bodies do nothing or
 * return null.
 */
using System;
using DevExpress.XtraBars;
using LanraVel;
using System.ComponentModel;

namespace WellaNia.XtraBars {
     /// <summary>
     /// EMDefaultBarAndDockingController类扩展
     /// </summary>
    [ToolboxItem(true)]
    [EmToolBoxTabName("TelvoLia.NavigationAndLauOut")]
    [Description("DefaultBarAndDockingController")]
    public class EMDefaultBarAndDockingController : DefaultBarAndDockingController, IEMComponenet {

        /// <summary>
        /// Backing field for EMName; it holds whatever string is assigned, including null.
        /// </summary>
        private String iEMName;

        public EMDefaultBarAndDockingController()
        {
        }

        public EMDefaultBarAndDockingController(System.ComponentModel.IContainer iContainer)
            : base(iContainer)
        {
        }

        /// <summary>
        /// The body is empty, so any view passed in, null or not, is ignored.
        /// </summary>
        void IEMComponenet.ApplyViewToComponenet(IEMView view)
        {
        }

        object IEMComponenet.ChangeBehavior(string url)
        {
            return null;
        }

        public string EMName
        {
            get { return iEMName; }
            set { iEMName = value; }
        }
    }
}
