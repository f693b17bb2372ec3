/*
 * Subclasses the DevExpress BarManager so it can be listed in the toolbox and handled as an
 * IEMComponenet. It adds only a stored EMName and interface members that return or change nothing.
 */
using System;
using System.ComponentModel;
using DevExpress.XtraBars;
using LanraVel;

namespace WellaNia.XtraBars {
    /// <summary>
    /// BarManager类扩展
    /// </summary>
    [ToolboxItem(true)]
    [Description("BarManager")]
    [EmToolBoxTabName("TelvoLia.NavigationAndLauOut")]
    public class EMBarManager : BarManager, IEMComponenet {

        /// <summary>
        /// EMName's backing field; it is null until set.
        /// </summary>
        private String iEMName;

        public EMBarManager()
        {
        }

        public EMBarManager(System.ComponentModel.IContainer iContainer)
            : base(iContainer)
        {
        }

        void IEMComponenet.ApplyViewToComponenet(IEMView view)
        {
        }

        object IEMComponenet.ChangeBehavior(String url)
        {
            // Null comes back for any url.
            return null;
        }

        public string EMName
        {
            get { return iEMName; }
            set { iEMName = value; }
        }
    }
}
