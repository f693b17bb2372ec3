/*
 * Wraps the DevExpress DefaultLookAndFeel component so it can also be handled as an IEMComponenet.
 * It adds only a settable EMName and two interface members that leave the component unchanged.
 */
using System;
using DevExpress.LookAndFeel;
using LanraVel;
using System.ComponentModel;

namespace WellaNia.LookAndFeel
{
    /// <summary>
    /// EMDefaultLookAndFeel类扩展
    /// </summary>
    [Description("EMDefaultLookAndFeel")]
    [ToolboxItem(true)]
    [EmToolBoxTabName("TelvoLia.LookAndFeel")]
    public class EMDefaultLookAndFeel : DefaultLookAndFeel, IEMComponenet {
        /// <summary>
        /// Backing store for EMName; it stays null until something assigns it.
        /// </summary>
        private String iEMName;

        public EMDefaultLookAndFeel()
        {
        }

        public EMDefaultLookAndFeel(System.ComponentModel.IContainer iContainer)
            : base(iContainer)
        {
        }

        void IEMComponenet.ApplyViewToComponenet(IEMView view)
        {
        }

        object IEMComponenet.ChangeBehavior(String url)
        {
            // Every url, including null, yields null.
            return null;
        }

        public string EMName
        {
            get { return iEMName; }
            set { iEMName = value; }
        }
    }
}
